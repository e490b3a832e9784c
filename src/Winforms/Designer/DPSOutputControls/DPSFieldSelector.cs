/*
 * Lets a user choose output fields and set their order using two list views. The left list offers
 * fields not yet chosen, and the right list holds the chosen ones in output order. The caller
 * supplies input files through the public InitialiseOutputAvailableFields, loads a saved selection
 * with ObjectToDisplay and reads it back with DisplayToObject. Two radio-style boxes decide
 * whether the left list shows fields from the input files' definitions or the standard names from
 * DPSOutputFieldNames. chkMergeFiles chooses between alphabetical order and the order held in each
 * item's integer Tag. Each rebuild of the left list skips names already on the right, and items
 * removed from the right are reinserted where their Tag or text places them.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SydaVan.IO.Options;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.Swift.Options.Inputs;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using InputDataFile = SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Indexes;

namespace SydaVan.Winforms.Designer.DPSOutputControls
{
    /// <summary>
    /// Item Tags are int positions. In source mode a Tag is the index of the upper-cased name in
    /// mvarSelectedFields, and in standard mode it is the index in
    /// DPSOutputFieldNames.FieldNames(); it is -1 where the name is not found. ItemValueComparer
    /// and IndexNumericalLoworder both unbox these tags, so an item without an int Tag makes them
    /// throw or report.
    /// </summary>
    public class DPSFieldSelector : UserControl
    {
        #region Properties

        /// <summary>
        /// Caption for the message boxes shown when a move button is pressed without exactly one
        /// selected row.
        /// </summary>
        private string mvarToken = "DPSFieldSelector";

        /// <summary>
        /// Shared sorter that orders the left list by each item's int Tag; it is installed only
        /// when files are not merged.
        /// </summary>
        private ItemValueComparer mvarComparer = new ItemValueComparer();
        /// <summary>
        /// Upper-cased, de-duplicated field names from all input files, in the order
        /// GetFileDefinitionFields builds. An item's index here becomes its Tag in source mode. The
        /// list is rebuilt on every call of the public InitialiseOutputAvailableFields.
        /// </summary>
        private List<string> mvarSelectedFields = new List<string>();
        /// <summary>
        /// Input files whose definitions feed the source-field list. The public initialiser
        /// replaces this with the caller's list reference, so later changes the caller makes to
        /// that list are seen here.
        /// </summary>
        private List<InputDataFile> mvarInputFiles = new List<InputDataFile>();
        /// <summary>
        /// Written into the third column of every source-field item, and so passed as the third
        /// OutputField argument by DisplayToObject.
        /// </summary>
        private string mvarSourceFieldToken = "$SourceField";
        #endregion
        #region Constructor

        public DPSFieldSelector()
        {
            InitializeComponent();

        }

        #endregion
        #region Events

        /// <summary>
        /// Hiding the source option while it is checked first checks the standard-output option,
        /// whose CheckedChanged handler rebuilds the left list with the standard names.
        /// </summary>
        public bool ShowSourceFieldRadioButton
        {
            get
            {
                return rdoSourceField.Visible;
            }
            set
            {
                if (value == false && rdoSourceField.Checked == true)
                {
                    rdoDPSOutputField.Checked = true;
                }
                rdoSourceField.Visible = value;
            }
        }

        /// <summary>
        /// Rebuilds the available list, using the new value to choose alphabetical or input order.
        /// When merging is turned off, input file fields are first taken out of the selection, so
        /// the rebuilt list offers them again.
        /// </summary>
        public void OnMergeOutputFilesChanged(bool value)
        {
            if (value == false)
            {
                RemoveSourceFieldsFromSelection();
            }

            // The new value is passed on rather than read from chkMergeFiles, so the ordering
            // follows the argument whatever the box currently shows.
            InitialiseOutputAvailableFields(value);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads a saved selection into the right list, then rebuilds the left list so those names
        /// are not offered twice. A null list just empties the selection before the rebuild. Each
        /// row gets the name, the length as text and the description as its three columns.
        /// </summary>
        public void ObjectToDisplay(List<OutputField> outputFields)
        {
            ListViewItem NewItem;

            if (outputFields == null)
            {
                lstRightList.Items.Clear();
                this.InitialiseOutputAvailableFields();
                return;
            }
            else
            {
                lstRightList.Items.Clear();
            }

            foreach (OutputField ooField in outputFields)
            {
                NewItem = new ListViewItem(ooField.FieldName);

                NewItem.SubItems.Add(ooField.Len.ToString());

                NewItem.SubItems.Add(ooField.Description);

                // Its place in the standard list, as AddSelectedEvents gives it, so it sorts back there if removed.
                NewItem.Tag = DPSOutputFieldNames.FieldNames().IndexOf(ooField.FieldName);

                lstRightList.Items.Add(NewItem);
            }

            // This must run after the right list is filled, because the rebuild skips every name
            // found there. In source mode it also retags matching right-list items with their
            // mvarSelectedFields index.
            this.InitialiseOutputAvailableFields();
        }

        /// <summary>
        /// Rebuilds the left list for whichever mode is checked, reading the merge choice from
        /// chkMergeFiles. If neither box is checked, the left list is left as it was.
        /// </summary>
        private void InitialiseOutputAvailableFields()
        {
            if (rdoSourceField.Checked == true)
            {
                InitialiseSourceFields();
                return;
            }

            if (rdoDPSOutputField.Checked == true)
            {
                AddSelectedEvents(DPSOutputFieldNames.FieldNames());
            }
        }

        /// <summary>
        /// Same as the parameterless overload, except the caller supplies the merge flag instead of
        /// chkMergeFiles.
        /// </summary>
        private void InitialiseOutputAvailableFields(bool mergeFiles)
        {
            if (rdoSourceField.Checked == true)
            {
                InitialiseSourceFields(mergeFiles);
                return;
            }

            if (rdoDPSOutputField.Checked == true)
            {
                AddSelectedEvents(DPSOutputFieldNames.FieldNames(), mergeFiles);
            }
        }

        /// <summary>
        /// Removes from the right list every name that ConfirmFieldCanBeUsed finds in any input
        /// file's definition; names found in no input file stay. ConfirmFieldCanBeUsed throws if
        /// any file in mvarInputFiles has no definition.
        /// </summary>
        private void RemoveSourceFieldsFromSelection()
        {
            int iIndex;

            foreach (InputDataFile ooFileOptions in mvarInputFiles)
            {
                if (ooFileOptions == null)
                {
                    throw (new NullReferenceException(PayloadLoader.GetString(66942)));
                }

                if (ooFileOptions.Definition == null)
                {
                    continue;
                }

                iIndex = 0;
                // The index advances only when nothing is removed, because RemoveAt shifts the
                // next item into the current slot.
                while (iIndex < lstRightList.Items.Count)
                {
                    if (this.ConfirmFieldCanBeUsed(lstRightList.Items[iIndex].Text) == true)
                    {
                        lstRightList.Items.RemoveAt(iIndex);
                    }
                    else
                    {
                        iIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Case-insensitive lookup that upper-cases both sides and returns the first match's
        /// position, or -1. It keeps names already selected out of the left list.
        /// </summary>
        private int IndexOfRightListItem(string fieldName)
        {
            string searchName = fieldName.ToUpper();

            foreach (ListViewItem oItem in lstRightList.Items)
            {
                if (oItem.Text.ToUpper() == searchName)
                {
                    return oItem.Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// The same case-insensitive search over the left list. It lets InitialiseSourceFields spot
        /// a field that an earlier input file already added.
        /// </summary>
        private int IndexOfLeftListItem(string fieldName)
        {
            string searchName = fieldName.ToUpper();

            foreach (ListViewItem oItem in lstLeftList.Items)
            {
                if (oItem.Text.ToUpper() == searchName)
                {
                    return oItem.Index;
                }
            }

            return -1;
        }

        private void InitialiseSourceFields()
        {
            InitialiseSourceFields(chkMergeFiles.Checked);
        }

        private void InitialiseSourceFields(bool mergeFiles)
        {
            FileDefinitionField ooField;
            int rightIndex;
            int leftIndex;
            ListViewItem fItem;

            // Sorting is turned off so items keep their input order while being added; it is
            // turned back on after the loop.
            lstLeftList.Sorting = SortOrder.None;
            lstLeftList.Items.Clear();

            // With no input file list, the user is told and the left list stays empty.
            if (mvarInputFiles == null)
            {
                MessageBox.Show(PayloadLoader.GetString(66847));
                return;
            }

            foreach (InputDataFile ooFileOptions in mvarInputFiles)
            {
                // A null entry is treated as an error, while a file without a definition just
                // contributes nothing.
                if (ooFileOptions == null)
                {
                    throw (new NullReferenceException(PayloadLoader.GetString(67415)));
                }

                if (ooFileOptions.Definition == null)
                {
                    continue;
                }

                for (int iIndex = 0; iIndex < ooFileOptions.Definition.fields.Count; iIndex++)
                {
                    ooField = ooFileOptions.Definition.fields[iIndex];

                    rightIndex = this.IndexOfRightListItem(ooField.name);
                    // An already selected field is not offered again, but its Tag is refreshed to
                    // its mvarSelectedFields position so that, once removed, it is reinserted in
                    // the right place.
                    if (rightIndex != -1)
                    {
                        lstRightList.Items[rightIndex].Tag = mvarSelectedFields.IndexOf(ooField.name.ToUpper());
                        continue;
                    }

                    leftIndex = this.IndexOfLeftListItem(ooField.name);
                    if (leftIndex != -1)
                    {
                        fItem = lstLeftList.Items[leftIndex];
                        // The second column holds a file position. It is left alone once it holds
                        // the resource string 67328; otherwise it is parsed as an int and replaced
                        // by the larger position. For example, a field in files 0 and 2 ends up
                        // showing 2.
                        if (fItem.SubItems[1].Text != PayloadLoader.GetString(67328))
                        {
                            if (mvarInputFiles.IndexOf(ooFileOptions) == -1)
                            {
                                fItem.SubItems[1].Text = PayloadLoader.GetString(67328);
                            }
                            else
                            {
                                fItem.SubItems[1].Text = this.Max(int.Parse(fItem.SubItems[1].Text), mvarInputFiles.IndexOf(ooFileOptions)).ToString();
                            }
                        }
                    }
                    else
                    {
                        fItem = new ListViewItem(ooField.name);
                        if (mvarInputFiles.IndexOf(ooFileOptions) == -1)
                        {
                            fItem.SubItems.Add(PayloadLoader.GetString(67328));
                        }
                        else
                        {
                            fItem.SubItems.Add(mvarInputFiles.IndexOf(ooFileOptions).ToString());
                        }
                        fItem.SubItems.Add(mvarSourceFieldToken);
                        lstLeftList.Items.Add(fItem);
                        // The Tag is -1 when the name is absent from mvarSelectedFields, which
                        // sorts it ahead of every listed field in Tag order.
                        fItem.Tag = mvarSelectedFields.IndexOf(ooField.name.ToUpper());
                    }
                }
            }

            lstLeftList.Sorting = SortOrder.Ascending;

            // With merging, the list is sorted using its current settings. Without merging, the
            // Tag comparer is installed, so for example tags 3, 0 and 1 display as 0, 1, 3.
            if (mergeFiles == true)
            {
                lstLeftList.Sort();
                return;
            }

            lstLeftList.ListViewItemSorter = mvarComparer;
            lstLeftList.Sort();
        }

        /// <summary>
        /// The merge choice comes from chkMergeFiles.
        /// </summary>
        private void AddSelectedEvents(List<string> fieldNames)
        {
            this.AddSelectedEvents(fieldNames, this.chkMergeFiles.Checked);
        }

        /// <summary>
        /// Rebuilds the left list from fieldNames, skipping names already on the right. Each name's
        /// Tag is its position in fieldNames, counted whether or not the name is skipped, so tags
        /// stay stable as items move between lists. When clearSelected is true the list is sorted
        /// by text; otherwise ItemValueComparer restores the fieldNames order.
        /// </summary>
        private void AddSelectedEvents(List<string> fieldNames, bool clearSelected)
        {
            int iIndex;
            ListViewItem fItem;

            // The sorter is cleared first so that the ascending sort below compares item text
            // rather than Tags.
            lstLeftList.ListViewItemSorter = null;
            lstLeftList.Sorting = SortOrder.None;
            lstLeftList.Items.Clear();

            // A null list leaves the left list empty.
            if (fieldNames == null)
            {
                return;
            }

            iIndex = 0;
            foreach (string ooField in fieldNames)
            {
                if (this.IndexOfRightListItem(ooField) == -1)
                {
                    fItem = new ListViewItem(ooField);
                    fItem.SubItems.Add("");
                    fItem.SubItems.Add(ooField);
                    lstLeftList.Items.Add(fItem);
                    fItem.Tag = iIndex;
                }
                iIndex++;
            }

            lstLeftList.Sorting = SortOrder.Ascending;

            if (clearSelected == true)
            {
                lstLeftList.Sort();
                return;
            }

            lstLeftList.ListViewItemSorter = mvarComparer;
            lstLeftList.Sort();
        }

        /// <summary>
        /// Returns the larger of the two values; on a tie it returns the second, which is equal
        /// anyway.
        /// </summary>
        private int Max(int fieldIndex, int idx)
        {
            if ((fieldIndex > idx))
            {
                return fieldIndex;
            }

            return idx;
        }

        /// <summary>
        /// This is a list of the FileDefinitionField names from the input files.
        /// </summary>
        /// <returns></returns>
        private List<string> GetFileDefinitionFields()
        {
            // Builds the order used for source-field Tags. Each upper-cased name appears once, in
            // file order, except that names reported by
            // MasterInputExportDesignerInputFieldNames.MasterNames are kept together: the first
            // such name is appended and each later one goes directly after the previous one. For
            // example, fields A, M1, B, M2, with M1 and M2 as master names, build A; then A, M1;
            // then A, M1, B; then A, M1, M2, B.
            List<MapList> mapLists = new List<MapList>();

            foreach (InputDataFile ooFileOptions in mvarInputFiles)
            {
                if (ooFileOptions == null)
                {
                    throw (new NullReferenceException(PayloadLoader.GetString(67250)));
                }

                if (ooFileOptions.Mapping != null)
                {
                    mapLists.Add(ooFileOptions.Mapping);
                }
            }

            List<string> masterNames = MasterInputExportDesignerInputFieldNames.MasterNames(mapLists);

            List<string> fieldNames = new List<string>();

            // Position of the most recently placed master name, or -1 before the first one.
            int deDupeMasterIndex = -1;

            foreach (InputDataFile ooFileOptions in mvarInputFiles)
            {
                if (ooFileOptions == null)
                {
                    throw (new NullReferenceException(PayloadLoader.GetString(67250)));
                }

                if (ooFileOptions.Definition == null)
                {
                    continue;
                }

                for (int iIndex = 0; iIndex < ooFileOptions.Definition.fields.Count; iIndex++)
                {
                    string item = ooFileOptions.Definition.fields[iIndex].name.ToUpper();

                    // The first occurrence wins, so a name repeated in a later file keeps its
                    // earlier position.
                    if (fieldNames.IndexOf(item) != -1)
                    {
                        continue;
                    }

                    if (masterNames.IndexOf(item) == -1)
                    {
                        fieldNames.Add(item);
                    }
                    else
                    {
                        if (deDupeMasterIndex == -1)
                        {
                            fieldNames.Add(item);
                        }
                        else
                        {
                            fieldNames.Insert(deDupeMasterIndex + 1, item);
                        }

                        // The position is looked up again because the insert shifts the list; this
                        // keeps the next master name landing directly after this one.
                        deDupeMasterIndex = fieldNames.IndexOf(item);
                    }
                }
            }

            return fieldNames;
        }

        private int GetSourceFileIndex(string sourceFileName)
        {
            // Reads the second column back into a file position. The resource string 67121 or
            // blank text gives -1; anything else must parse as an int, or int.Parse throws.
            if (sourceFileName == PayloadLoader.GetString(67121))
            {
                return -1;
            }

            if (sourceFileName.Trim() == "")
            {
                return -1;
            }

            return int.Parse(sourceFileName);
        }

        // Public Method  ****************************************************************************************
        /// <summary>
        /// This is designed to extract the output fields.
        /// </summary>
        public void DisplayToObject(List<OutputField> outputFields)
        {
            // Clears the caller's list first, so it ends up holding exactly the right list's rows
            // in their displayed order; a null list throws here.
            outputFields.Clear();

            foreach (ListViewItem item in lstRightList.Items)
            {
                outputFields.Add(
                    new OutputField(item.SubItems[0].Text, this.GetSourceFileIndex(item.SubItems[1].Text), item.SubItems[2].Text));
            }
        }

        /// <summary>
        /// Used by the primary form to pass back available fields that have been selected for output.
        /// </summary>
        /// <param name="clearSelected">When true will clear the selected fields</param>
        /// <param name="inputFiles"></param>
        public void InitialiseOutputAvailableFields(bool clearSelected, List<InputDataFile> inputFiles)
        {
            // The input files must be stored and mvarSelectedFields rebuilt before the left list
            // is rebuilt, since the source-field rebuild reads both for its columns and Tags.
            this.mvarInputFiles = inputFiles;

            this.mvarSelectedFields = GetFileDefinitionFields();

            // Emptying the selection first means the rebuild offers every field again.
            if (clearSelected == true)
            {
                lstRightList.Items.Clear();
            }

            this.InitialiseOutputAvailableFields();
        }

        public string SourceFieldToken { get=>mvarSourceFieldToken; set => mvarSourceFieldToken = value; }
        #endregion


        # region Private Methods

        // Private Methods ****************************************************************************************

        private int IndexNumericalLoworder(ListViewItem a)
        {
            // Returns the insertion position that keeps the left list in ascending Tag order by
            // counting items up to the first one with a greater Tag, so an equal Tag goes after
            // existing ones. For example, tags 0, 2, 5 and an item tagged 3 give 2.
            int idx = 0;

            foreach (ListViewItem Item in lstLeftList.Items)
            {
                try
                {
                    // A failed cast on a null or non-int Tag is reported in a message box; that
                    // item is not counted and the scan carries on.
                    if ((int)Item.Tag > (int)a.Tag) break;
                    idx++;
                }
                catch
                {
                    if (Item.Tag == null)
                    {
                        MessageBox.Show(Item.Text + "\t invalid index");
                    }
                    else if (a.Tag == null)
                    {
                        MessageBox.Show(a.Text + "\t invalid index");
                    }
                    else
                    {
                        MessageBox.Show(PayloadLoader.GetString(68067) + a.Text);
                    }
                }
            }
            return idx;
        }

        private int IndexAlphabeticalLoworder(ListViewItem a)
        {
            // Insertion position for text order, found by counting items up to the first whose
            // text sorts after the item's text under string.Compare. For example, ADDR, NAME and a
            // new CITY give 1.
            int idx = 0;

            foreach (ListViewItem Item in lstLeftList.Items)
            {
                if (string.Compare(a.Text, Item.Text) < 0) break;
                idx++;
            }
            return idx;
        }

        private int DisplaySelectListIndex(ListViewItem item)
        {
            // Follows how the left list was sorted: text order when merging, Tag order otherwise.
            if (chkMergeFiles.Checked == true)
            {
                return IndexAlphabeticalLoworder(item);
            }

            return IndexNumericalLoworder(item);
        }

        private bool InputFileContainsField(string fieldName, FileDefinitionFieldCollection fields)
        {
            // FindFieldByName returns -1 when no field matches.
            return !(fields.FindFieldByName(fieldName) == -1);
        }

        private bool ConfirmFieldCanBeUsed(string item)
        {
            // A null list, null file or file without a definition throws; otherwise the result is
            // true as soon as one file defines the name.
            if (mvarInputFiles == null)
            {
                throw (new NullReferenceException($"{nameof(mvarInputFiles)} cannot be null"));
            }

            foreach (InputDataFile ooFileOptions in mvarInputFiles)
            {
                if (ooFileOptions == null)
                {
                    throw (new NullReferenceException($"{nameof(ooFileOptions)} cannot be null"));
                }


                if (ooFileOptions.Definition == null)
                {
                    throw (new NullReferenceException($"{nameof(ooFileOptions)} internal property cannot be null"));
                }

                if (this.InputFileContainsField(item, ooFileOptions.Definition.fields) == true)
                {
                    return true;
                }
            }

            return false;

        }

        private void PositionItemInLeftList(ListViewItem item)
        {
            // Inserts the item where the left list's current ordering puts it, so a removed field
            // returns to the spot a full rebuild would give it.
            int idx = DisplaySelectListIndex(item);

            lstLeftList.Items.Insert(idx, item);
        }

        private void PositionListViewItem(ListViewItem itemToBePositioned)
        {
            // A name defined in any input file counts as a source field even if it is also a
            // standard name. An item returns to the left list only when its kind matches the mode
            // shown; otherwise it leaves the right list and reappears only at the next rebuild.
            if (this.ConfirmFieldCanBeUsed(itemToBePositioned.Text) == true)
            {
                if (rdoSourceField.Checked == true)
                {
                    PositionItemInLeftList(itemToBePositioned);
                }
                return;
            }

            if (DPSOutputFieldNames.FieldNames().IndexOf(itemToBePositioned.Text) != -1)
            {
                if (rdoDPSOutputField.Checked == true)
                {
                    PositionItemInLeftList(itemToBePositioned);
                }
            }
        }

        private void btnAddSelected_Click(object sender, EventArgs e)
        {
            ListViewItem nextItem = null;

            // Items are taken from the selection one at a time because removing an item changes
            // SelectedItems, and a ListViewItem must leave one ListView before it can be added to
            // another.
            while (lstLeftList.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = lstLeftList.SelectedItems[0];

                // Remembers the row after the one being moved, so that row can be selected and
                // focused when the loop ends.
                if (lstLeftList.Items.Count - 1 > selectedItem.Index)
                {
                    nextItem = lstLeftList.Items[selectedItem.Index + 1];
                }

                lstLeftList.Items.Remove(selectedItem);
                lstRightList.Items.Add(selectedItem);
            }

            if (nextItem != null)
            {
                nextItem.Selected = true;
                lstLeftList.Focus();
            }
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {
            // Moves every available item to the end of the selection, in displayed order.
            while (lstLeftList.Items.Count > 0)
            {
                ListViewItem lItem = lstLeftList.Items[0];
                lstLeftList.Items.Remove(lItem);
                lstRightList.Items.Add(lItem);
            }
        }

        private void btnRemoveSelected_Click(object sender, EventArgs e)
        {
            ListViewItem nextItem = null;

            // Each removed item goes to PositionListViewItem, which may put it back in the left
            // list or drop it.
            while (lstRightList.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = lstRightList.SelectedItems[0];

                if (lstRightList.Items.Count - 1 > selectedItem.Index)
                {
                    nextItem = lstRightList.Items[selectedItem.Index + 1];
                }

                lstRightList.Items.Remove(selectedItem);
                this.PositionListViewItem(selectedItem);
            }

            if (nextItem != null)
            {
                nextItem.Selected = true;
                lstRightList.Focus();
            }
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            // Each item is removed first and then offered back to the left list one at a time.
            while (lstRightList.Items.Count > 0)
            {
                ListViewItem lItem = lstRightList.Items[0];
                lstRightList.Items.Remove(lItem);

                this.PositionListViewItem(lItem);
            }
        }

        private void btnMoveItemTop_Click(object sender, EventArgs e)
        {
            // Reordering works on a single row only; any other count shows a message captioned
            // with mvarToken.
            if (lstRightList.SelectedItems.Count != 1)
            {
                MessageBox.Show(PayloadLoader.GetString(68393), this.mvarToken);
                return;
            }

            if (lstRightList.SelectedItems[0].Index == 0)
            {
                return;
            }

            ListViewItem selectedItem = lstRightList.SelectedItems[0];

            // Removing the row and inserting it at 0 moves it to the top; the same item object
            // keeps its Tag and columns.
            lstRightList.Items.Remove(selectedItem);
            lstRightList.Items.Insert(0, selectedItem);
            lstRightList.Focus();
        }

        private void btnMoveItemUp_Click(object sender, EventArgs e)
        {
            if (lstRightList.SelectedItems.Count != 1)
            {
                MessageBox.Show(PayloadLoader.GetString(68994), this.mvarToken);
                return;
            }

            if (lstRightList.SelectedItems[0].Index == 0)
            {
                return;
            }

            // The index is read before Remove, since a removed item no longer has a position. For
            // example, B at 1 in A, B, C is removed to leave A, C, then inserted at 0 to give B,
            // A, C.
            int itemIndex = lstRightList.SelectedItems[0].Index;
            ListViewItem selectedItem = lstRightList.SelectedItems[0];

            lstRightList.Items.Remove(selectedItem);
            lstRightList.Items.Insert(itemIndex - 1, selectedItem);
            lstRightList.Focus();
        }

        private void btnMoveItemDown_Click(object sender, EventArgs e)
        {
            if (lstRightList.SelectedItems.Count != 1)
            {
                MessageBox.Show(PayloadLoader.GetString(68873), this.mvarToken);
                return;
            }

            if (lstRightList.SelectedItems[0].Index == lstRightList.Items.Count - 1)
            {
                return;
            }

            // After removal the list is one shorter, so inserting at the old index plus one puts
            // the row after its former successor: B at 1 in A, B, C gives A, C, B.
            int itemIndex = lstRightList.SelectedItems[0].Index;
            ListViewItem selectedItem = lstRightList.SelectedItems[0];

            lstRightList.Items.Remove(selectedItem);
            lstRightList.Items.Insert(itemIndex + 1, selectedItem);
            lstRightList.Focus();
        }

        private void btnMoveItemBottom_Click(object sender, EventArgs e)
        {
            if (lstRightList.SelectedItems.Count != 1)
            {
                MessageBox.Show(PayloadLoader.GetString(68860), this.mvarToken);
                return;
            }

            // The guard leaves the last row alone; after removal, Count is the end position.
            if (lstRightList.SelectedItems[0].Index >= lstRightList.Items.Count - 1)
            {
                return;
            }

            ListViewItem selectedItem = lstRightList.SelectedItems[0];

            lstRightList.Items.Remove(selectedItem);
            lstRightList.Items.Insert(lstRightList.Items.Count, selectedItem);
            lstRightList.Focus();
        }

        private void rdoDPSOutputField_CheckedChanged(object sender, EventArgs e)
        {
            // Acting only when this box is checked means a switch of mode rebuilds the left list
            // once, even though the other box also raises CheckedChanged.
            if (rdoDPSOutputField.Checked == true)
            {
                AddSelectedEvents(DPSOutputFieldNames.FieldNames());
            }
        }

        private void rdoSourceField_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoSourceField.Checked == true)
            {
                InitialiseSourceFields();
            }
        }

        private void lstLeftList_DoubleClick(object sender, EventArgs e)
        {
            // A double-click moves the row only when exactly one is selected, reusing the add
            // button's logic.
            if (lstLeftList.SelectedItems.Count == 1)
            {
                btnAddSelected_Click(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Methods - Regions


        internal class ItemValueComparer : IComparer

        {
            public ItemValueComparer() : base() { }

            /// <summary>
            /// Orders items by their unboxed int Tags in ascending order; a null or non-int Tag
            /// throws.
            /// </summary>
            public int Compare(object a, object b)
            {
                int sValue;
                int sj;

                ListViewItem i = (ListViewItem)a;
                ListViewItem j = (ListViewItem)b;

                sValue = (int)i.Tag;
                sj = (int)j.Tag;

                if (sValue > sj)
                {
                    return 1;
                }
                else if (sj > sValue)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        private enum Choice
        {
            Primary = 0,
            Secondary = 1,
            Tertiary = 2
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Builds and lays out the controls. chkMergeFiles and rdoSourceField start checked, so the
        /// left list begins in source mode with merging on. No handler is attached to chkMergeFiles
        /// here; merge changes arrive through OnMergeOutputFilesChanged. btnAddOne and btnRemoveOne
        /// are wired to the selected-item handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPSFieldSelector));
            this.ListHeadElement1 = new ColumnHeader();
            this.ListHeadElement2 = new ColumnHeader();
            this.ListHeadElement3 = new ColumnHeader();
            this.ListHeadElement4 = new ColumnHeader();
            this.ListHeadElement5 = new ColumnHeader();
            this.ListHeadElement6 = new ColumnHeader();
            this.ListHeadElement7 = new ColumnHeader();
            this.ListHeadElement8 = new ColumnHeader();
            this.ListHeadElement9 = new ColumnHeader();
            this.ListHeadElement10 = new ColumnHeader();
            this.ListHeadElement11 = new ColumnHeader();
            this.ListHeadElement12 = new ColumnHeader();
            this.GroupPanel3 = new GroupPanel();
            this.GroupPanel5 = new GroupPanel();
            this.chkMergeFiles = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.rdoDPSOutputField = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.rdoSourceField = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.GroupPanel4 = new GroupPanel();
            this.btnMoveItemTop = new DevComponents.DotNetBar.ButtonX();
            this.btnMoveItemUp = new DevComponents.DotNetBar.ButtonX();
            this.btnMoveItemBottom = new DevComponents.DotNetBar.ButtonX();
            this.btnMoveItemDown = new DevComponents.DotNetBar.ButtonX();
            this.btnRemoveAll = new DevComponents.DotNetBar.ButtonX();
            this.btnRemoveOne = new DevComponents.DotNetBar.ButtonX();
            this.btnAddAll = new DevComponents.DotNetBar.ButtonX();
            this.btnAddOne = new DevComponents.DotNetBar.ButtonX();
            this.lstRightList = new ListViewEx();
            this.colSelectedFieldName = new ColumnHeader();
            this.colSelectedIndex = new ColumnHeader();
            this.colSelectedSource = new ColumnHeader();
            this.lstLeftList = new ListViewEx();
            this.colAvailableFieldName = new ColumnHeader();
            this.colAvailableIndex = new ColumnHeader();
            this.colAvailableSource = new ColumnHeader();
            this.lblSelectedFields = new DevComponents.DotNetBar.LabelX();
            this.lblAvailableFields = new DevComponents.DotNetBar.LabelX();
            this.lblFields = new DevComponents.DotNetBar.LabelX();
            this.DPSFieldSelectorHelpProvider = new HelpProvider();
            this.GroupPanel3.SuspendLayout();
            this.GroupPanel5.SuspendLayout();
            this.GroupPanel4.SuspendLayout();
            this.SuspendLayout();
            //
            // ListHeadElement1
            //
            this.ListHeadElement1.Text = PayloadLoader.GetString(68678);
            this.ListHeadElement1.Width = 85;
            //
            // ListHeadElement2
            //
            this.ListHeadElement2.Text = PayloadLoader.GetString(68649);
            this.ListHeadElement2.TextAlign = HorizontalAlignment.Right;
            this.ListHeadElement2.Width = 40;
            //
            // ListHeadElement3
            //
            this.ListHeadElement3.Text = PayloadLoader.GetString(68609);
            this.ListHeadElement3.Width = 120;
            //
            // ListHeadElement4
            //
            this.ListHeadElement4.Text = PayloadLoader.GetString(68678);
            this.ListHeadElement4.Width = 85;
            //
            // ListHeadElement5
            //
            this.ListHeadElement5.Text = PayloadLoader.GetString(68649);
            this.ListHeadElement5.TextAlign = HorizontalAlignment.Right;
            this.ListHeadElement5.Width = 40;
            //
            // ListHeadElement6
            //
            this.ListHeadElement6.Text = PayloadLoader.GetString(68609);
            this.ListHeadElement6.Width = 186;
            //
            // ListHeadElement7
            //
            this.ListHeadElement7.Text = PayloadLoader.GetString(68678);
            this.ListHeadElement7.Width = 85;
            //
            // ListHeadElement8
            //
            this.ListHeadElement8.Text = PayloadLoader.GetString(68649);
            this.ListHeadElement8.TextAlign = HorizontalAlignment.Right;
            this.ListHeadElement8.Width = 40;
            //
            // ListHeadElement9
            //
            this.ListHeadElement9.Text = PayloadLoader.GetString(68609);
            this.ListHeadElement9.Width = 120;
            //
            // ListHeadElement10
            //
            this.ListHeadElement10.Text = PayloadLoader.GetString(68678);
            this.ListHeadElement10.Width = 85;
            //
            // ListHeadElement11
            //
            this.ListHeadElement11.Text = PayloadLoader.GetString(68649);
            this.ListHeadElement11.TextAlign = HorizontalAlignment.Right;
            this.ListHeadElement11.Width = 40;
            //
            // ListHeadElement12
            //
            this.ListHeadElement12.Text = PayloadLoader.GetString(68609);
            this.ListHeadElement12.Width = 186;
            //
            // GroupPanel3
            //
            this.GroupPanel3.BackColor = Color.FromArgb(245, 252, 254);
            this.GroupPanel3.CanvasColor = SystemColors.Control;
            this.GroupPanel3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.GroupPanel3.Controls.Add(this.GroupPanel5);
            this.GroupPanel3.Controls.Add(this.GroupPanel4);
            this.GroupPanel3.Controls.Add(this.btnRemoveAll);
            this.GroupPanel3.Controls.Add(this.btnRemoveOne);
            this.GroupPanel3.Controls.Add(this.btnAddAll);
            this.GroupPanel3.Controls.Add(this.btnAddOne);
            this.GroupPanel3.Controls.Add(this.lstRightList);
            this.GroupPanel3.Controls.Add(this.lstLeftList);
            this.GroupPanel3.Controls.Add(this.lblSelectedFields);
            this.GroupPanel3.Controls.Add(this.lblAvailableFields);
            this.GroupPanel3.Controls.Add(this.lblFields);
            this.GroupPanel3.Location = new Point(0, 0);
            this.GroupPanel3.Name = PayloadLoader.GetString(68637);
            this.GroupPanel3.Size = new Size(693, 380);
            this.GroupPanel3.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.GroupPanel3.Style.BackColorGradientAngle = 90;
            this.GroupPanel3.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.GroupPanel3.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel3.Style.BorderBottomWidth = 1;
            this.GroupPanel3.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.GroupPanel3.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel3.Style.BorderLeftWidth = 1;
            this.GroupPanel3.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel3.Style.BorderRightWidth = 1;
            this.GroupPanel3.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel3.Style.BorderTopWidth = 1;
            this.GroupPanel3.Style.CornerDiameter = 4;
            this.GroupPanel3.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.GroupPanel3.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.GroupPanel3.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.GroupPanel3.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.GroupPanel3.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.GroupPanel3.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.GroupPanel3.TabIndex = 0;
            //
            // GroupPanel5
            //
            this.GroupPanel5.BackColor = Color.FromArgb(252, 252, 252);
            this.GroupPanel5.CanvasColor = SystemColors.Control;
            this.GroupPanel5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.GroupPanel5.Controls.Add(this.chkMergeFiles);
            this.GroupPanel5.Controls.Add(this.rdoDPSOutputField);
            this.GroupPanel5.Controls.Add(this.rdoSourceField);
            this.GroupPanel5.Location = new Point(0, 321);
            this.GroupPanel5.Name = PayloadLoader.GetString(69560);
            this.GroupPanel5.Size = new Size(329, 50);
            this.GroupPanel5.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.GroupPanel5.Style.BackColorGradientAngle = 90;
            this.GroupPanel5.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.GroupPanel5.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel5.Style.BorderBottomWidth = 1;
            this.GroupPanel5.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.GroupPanel5.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel5.Style.BorderLeftWidth = 1;
            this.GroupPanel5.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel5.Style.BorderRightWidth = 1;
            this.GroupPanel5.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel5.Style.BorderTopWidth = 1;
            this.GroupPanel5.Style.CornerDiameter = 4;
            this.GroupPanel5.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.GroupPanel5.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.GroupPanel5.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.GroupPanel5.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.GroupPanel5.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.GroupPanel5.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.GroupPanel5.TabIndex = 26;
            this.GroupPanel5.Text = PayloadLoader.GetString(69528);
            //
            // chkMergeFiles
            //
            this.chkMergeFiles.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkMergeFiles.Checked = true;
            this.chkMergeFiles.CheckState = CheckState.Checked;
            this.chkMergeFiles.CheckValue = PayloadLoader.GetString(69535);
            this.chkMergeFiles.Location = new Point(243, 3);
            this.chkMergeFiles.Name = PayloadLoader.GetString(69480);
            this.chkMergeFiles.Size = new Size(68, 23);
            this.chkMergeFiles.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkMergeFiles.TabIndex = 5;
            this.chkMergeFiles.Text = PayloadLoader.GetString(69499);
            //
            // rdoDPSOutputField
            //
            this.rdoDPSOutputField.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rdoDPSOutputField.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rdoDPSOutputField.Location = new Point(89, 3);
            this.rdoDPSOutputField.Name = PayloadLoader.GetString(69495);
            this.rdoDPSOutputField.Size = new Size(66, 23);
            this.rdoDPSOutputField.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rdoDPSOutputField.TabIndex = 4;
            this.rdoDPSOutputField.Text = PayloadLoader.GetString(69444);
            this.rdoDPSOutputField.CheckedChanged += new EventHandler(this.rdoDPSOutputField_CheckedChanged);
            //
            // rdoSourceField
            //
            this.rdoSourceField.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rdoSourceField.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rdoSourceField.Checked = true;
            this.rdoSourceField.CheckState = CheckState.Checked;
            this.rdoSourceField.CheckValue = PayloadLoader.GetString(69535);
            this.rdoSourceField.Location = new Point(12, 3);
            this.rdoSourceField.Name = PayloadLoader.GetString(69469);
            this.rdoSourceField.Size = new Size(66, 23);
            this.rdoSourceField.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rdoSourceField.TabIndex = 3;
            this.rdoSourceField.Text = PayloadLoader.GetString(69411);
            this.rdoSourceField.CheckedChanged += new EventHandler(this.rdoSourceField_CheckedChanged);
            //
            // GroupPanel4
            //
            this.GroupPanel4.BackColor = Color.FromArgb(252, 252, 252);
            this.GroupPanel4.CanvasColor = SystemColors.Control;
            this.GroupPanel4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.GroupPanel4.Controls.Add(this.btnMoveItemTop);
            this.GroupPanel4.Controls.Add(this.btnMoveItemUp);
            this.GroupPanel4.Controls.Add(this.btnMoveItemBottom);
            this.GroupPanel4.Controls.Add(this.btnMoveItemDown);
            this.GroupPanel4.Location = new Point(419, 325);
            this.GroupPanel4.Name = PayloadLoader.GetString(69425);
            this.GroupPanel4.Size = new Size(268, 47);
            this.GroupPanel4.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.GroupPanel4.Style.BackColorGradientAngle = 90;
            this.GroupPanel4.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.GroupPanel4.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel4.Style.BorderBottomWidth = 1;
            this.GroupPanel4.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.GroupPanel4.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel4.Style.BorderLeftWidth = 1;
            this.GroupPanel4.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel4.Style.BorderRightWidth = 1;
            this.GroupPanel4.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel4.Style.BorderTopWidth = 1;
            this.GroupPanel4.Style.CornerDiameter = 4;
            this.GroupPanel4.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.GroupPanel4.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.GroupPanel4.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.GroupPanel4.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.GroupPanel4.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.GroupPanel4.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.GroupPanel4.TabIndex = 25;
            this.GroupPanel4.Text = PayloadLoader.GetString(69355);
            //
            // btnMoveItemTop
            //
            this.btnMoveItemTop.AccessibleRole = AccessibleRole.PushButton;
            this.btnMoveItemTop.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.DPSFieldSelectorHelpProvider.SetHelpKeyword(this.btnMoveItemTop, PayloadLoader.GetString(69368));
            this.DPSFieldSelectorHelpProvider.SetHelpNavigator(this.btnMoveItemTop, HelpNavigator.TopicId);
            this.btnMoveItemTop.Image = (Image)resources.GetObject(PayloadLoader.GetString(69375));
            this.btnMoveItemTop.ImageFixedSize = new Size(40, 32);
            this.btnMoveItemTop.Location = new Point(17, 3);
            this.btnMoveItemTop.Name = PayloadLoader.GetString(69329);
            this.DPSFieldSelectorHelpProvider.SetShowHelp(this.btnMoveItemTop, true);
            this.btnMoveItemTop.Size = new Size(40, 20);
            this.btnMoveItemTop.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMoveItemTop.TabIndex = 0;
            this.btnMoveItemTop.Tooltip = PayloadLoader.GetString(69309);
            this.btnMoveItemTop.Click += new EventHandler(this.btnMoveItemTop_Click);
            //
            // btnMoveItemUp
            //
            this.btnMoveItemUp.AccessibleRole = AccessibleRole.PushButton;
            this.btnMoveItemUp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.DPSFieldSelectorHelpProvider.SetHelpKeyword(this.btnMoveItemUp, PayloadLoader.GetString(69368));
            this.DPSFieldSelectorHelpProvider.SetHelpNavigator(this.btnMoveItemUp, HelpNavigator.TopicId);
            this.btnMoveItemUp.Image = (Image)resources.GetObject(PayloadLoader.GetString(69257));
            this.btnMoveItemUp.ImageFixedSize = new Size(40, 32);
            this.btnMoveItemUp.Location = new Point(65, 3);
            this.btnMoveItemUp.Name = PayloadLoader.GetString(69212);
            this.DPSFieldSelectorHelpProvider.SetShowHelp(this.btnMoveItemUp, true);
            this.btnMoveItemUp.Size = new Size(40, 20);
            this.btnMoveItemUp.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMoveItemUp.TabIndex = 1;
            this.btnMoveItemUp.Tooltip = PayloadLoader.GetString(69169);
            this.btnMoveItemUp.Click += new EventHandler(this.btnMoveItemUp_Click);
            //
            // btnMoveItemBottom
            //
            this.btnMoveItemBottom.AccessibleRole = AccessibleRole.PushButton;
            this.btnMoveItemBottom.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.DPSFieldSelectorHelpProvider.SetHelpKeyword(this.btnMoveItemBottom, PayloadLoader.GetString(69368));
            this.DPSFieldSelectorHelpProvider.SetHelpNavigator(this.btnMoveItemBottom, HelpNavigator.TopicId);
            this.btnMoveItemBottom.Image = (Image)resources.GetObject(PayloadLoader.GetString(69124));
            this.btnMoveItemBottom.ImageFixedSize = new Size(40, 32);
            this.btnMoveItemBottom.Location = new Point(209, 3);
            this.btnMoveItemBottom.Name = PayloadLoader.GetString(78330);
            this.DPSFieldSelectorHelpProvider.SetShowHelp(this.btnMoveItemBottom, true);
            this.btnMoveItemBottom.Size = new Size(40, 20);
            this.btnMoveItemBottom.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMoveItemBottom.TabIndex = 3;
            this.btnMoveItemBottom.Tooltip = PayloadLoader.GetString(78291);
            this.btnMoveItemBottom.Click += new EventHandler(this.btnMoveItemBottom_Click);
            //
            // btnMoveItemDown
            //
            this.btnMoveItemDown.AccessibleRole = AccessibleRole.PushButton;
            this.btnMoveItemDown.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.DPSFieldSelectorHelpProvider.SetHelpKeyword(this.btnMoveItemDown, PayloadLoader.GetString(69368));
            this.DPSFieldSelectorHelpProvider.SetHelpNavigator(this.btnMoveItemDown, HelpNavigator.TopicId);
            this.btnMoveItemDown.Image = (Image)resources.GetObject(PayloadLoader.GetString(78240));
            this.btnMoveItemDown.ImageFixedSize = new Size(40, 32);
            this.btnMoveItemDown.Location = new Point(161, 3);
            this.btnMoveItemDown.Name = PayloadLoader.GetString(78211);
            this.DPSFieldSelectorHelpProvider.SetShowHelp(this.btnMoveItemDown, true);
            this.btnMoveItemDown.Size = new Size(40, 20);
            this.btnMoveItemDown.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMoveItemDown.TabIndex = 2;
            this.btnMoveItemDown.Tooltip = PayloadLoader.GetString(78188);
            this.btnMoveItemDown.Click += new EventHandler(this.btnMoveItemDown_Click);
            //
            // btnRemoveAll
            //
            this.btnRemoveAll.AccessibleRole = AccessibleRole.PushButton;
            this.btnRemoveAll.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.DPSFieldSelectorHelpProvider.SetHelpKeyword(this.btnRemoveAll, PayloadLoader.GetString(78182));
            this.DPSFieldSelectorHelpProvider.SetHelpNavigator(this.btnRemoveAll, HelpNavigator.TopicId);
            this.btnRemoveAll.Location = new Point(335, 198);
            this.btnRemoveAll.Name = PayloadLoader.GetString(78205);
            this.DPSFieldSelectorHelpProvider.SetShowHelp(this.btnRemoveAll, true);
            this.btnRemoveAll.Size = new Size(75, 23);
            this.btnRemoveAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRemoveAll.TabIndex = 24;
            this.btnRemoveAll.Text = PayloadLoader.GetString(78144);
            this.btnRemoveAll.Tooltip = PayloadLoader.GetString(78149);
            this.btnRemoveAll.Click += new EventHandler(this.btnRemoveAll_Click);
            //
            // btnRemoveOne
            //
            this.btnRemoveOne.AccessibleRole = AccessibleRole.PushButton;
            this.btnRemoveOne.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.DPSFieldSelectorHelpProvider.SetHelpKeyword(this.btnRemoveOne, PayloadLoader.GetString(78182));
            this.DPSFieldSelectorHelpProvider.SetHelpNavigator(this.btnRemoveOne, HelpNavigator.TopicId);
            this.btnRemoveOne.Location = new Point(335, 169);
            this.btnRemoveOne.Name = PayloadLoader.GetString(78136);
            this.DPSFieldSelectorHelpProvider.SetShowHelp(this.btnRemoveOne, true);
            this.btnRemoveOne.Size = new Size(75, 23);
            this.btnRemoveOne.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRemoveOne.TabIndex = 23;
            this.btnRemoveOne.Text = PayloadLoader.GetString(78111);
            this.btnRemoveOne.Tooltip = PayloadLoader.GetString(78097);
            this.btnRemoveOne.Click += new EventHandler(this.btnRemoveSelected_Click);
            //
            // btnAddAll
            //
            this.btnAddAll.AccessibleRole = AccessibleRole.PushButton;
            this.btnAddAll.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.DPSFieldSelectorHelpProvider.SetHelpKeyword(this.btnAddAll, PayloadLoader.GetString(78182));
            this.DPSFieldSelectorHelpProvider.SetHelpNavigator(this.btnAddAll, HelpNavigator.TopicId);
            this.btnAddAll.Location = new Point(335, 116);
            this.btnAddAll.Name = PayloadLoader.GetString(78048);
            this.DPSFieldSelectorHelpProvider.SetShowHelp(this.btnAddAll, true);
            this.btnAddAll.Size = new Size(75, 23);
            this.btnAddAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAddAll.TabIndex = 22;
            this.btnAddAll.Text = PayloadLoader.GetString(78029);
            this.btnAddAll.Tooltip = PayloadLoader.GetString(78040);
            this.btnAddAll.Click += new EventHandler(this.btnAddAll_Click);
            //
            // btnAddOne
            //
            this.btnAddOne.AccessibleRole = AccessibleRole.PushButton;
            this.btnAddOne.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.DPSFieldSelectorHelpProvider.SetHelpKeyword(this.btnAddOne, PayloadLoader.GetString(78182));
            this.DPSFieldSelectorHelpProvider.SetHelpNavigator(this.btnAddOne, HelpNavigator.TopicId);
            this.btnAddOne.Location = new Point(335, 87);
            this.btnAddOne.Name = PayloadLoader.GetString(78001);
            this.DPSFieldSelectorHelpProvider.SetShowHelp(this.btnAddOne, true);
            this.btnAddOne.Size = new Size(75, 23);
            this.btnAddOne.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAddOne.TabIndex = 21;
            this.btnAddOne.Text = PayloadLoader.GetString(77923);
            this.btnAddOne.Tooltip = PayloadLoader.GetString(78742);
            this.btnAddOne.Click += new EventHandler(this.btnAddSelected_Click);
            //
            // lstRightList
            //
            this.lstRightList.BackColor = Color.White;
            this.lstRightList.Border.Class = PayloadLoader.GetString(78692);
            this.lstRightList.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lstRightList.Columns.AddRange(new ColumnHeader[] { this.colSelectedFieldName, this.colSelectedIndex, this.colSelectedSource });
            this.lstRightList.ForeColor = Color.Black;
            this.lstRightList.FullRowSelect = true;
            this.lstRightList.Location = new Point(416, 78);
            this.lstRightList.Name = PayloadLoader.GetString(78709);
            this.lstRightList.Size = new Size(268, 238);
            this.lstRightList.TabIndex = 20;
            this.lstRightList.UseCompatibleStateImageBehavior = false;
            this.lstRightList.View = View.Details;
            //
            // colSelectedFieldName
            //
            this.colSelectedFieldName.Text = PayloadLoader.GetString(68678);
            this.colSelectedFieldName.Width = 85;
            //
            // colSelectedIndex
            //
            this.colSelectedIndex.Text = PayloadLoader.GetString(68649);
            this.colSelectedIndex.TextAlign = HorizontalAlignment.Right;
            this.colSelectedIndex.Width = 40;
            //
            // colSelectedSource
            //
            this.colSelectedSource.Text = PayloadLoader.GetString(68609);
            this.colSelectedSource.Width = 120;
            //
            // lstLeftList
            //
            this.lstLeftList.BackColor = Color.White;
            this.lstLeftList.Border.Class = PayloadLoader.GetString(78692);
            this.lstLeftList.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lstLeftList.Columns.AddRange(new ColumnHeader[] { this.colAvailableFieldName, this.colAvailableIndex, this.colAvailableSource });
            this.lstLeftList.ForeColor = Color.Black;
            this.lstLeftList.FullRowSelect = true;
            this.lstLeftList.Location = new Point(0, 78);
            this.lstLeftList.Name = PayloadLoader.GetString(78600);
            this.lstLeftList.Size = new Size(329, 238);
            this.lstLeftList.TabIndex = 19;
            this.lstLeftList.UseCompatibleStateImageBehavior = false;
            this.lstLeftList.View = View.Details;
            this.lstLeftList.DoubleClick += new EventHandler(this.lstLeftList_DoubleClick);
            //
            // colAvailableFieldName
            //
            this.colAvailableFieldName.Text = PayloadLoader.GetString(68678);
            this.colAvailableFieldName.Width = 85;
            //
            // colAvailableIndex
            //
            this.colAvailableIndex.Text = PayloadLoader.GetString(68649);
            this.colAvailableIndex.TextAlign = HorizontalAlignment.Right;
            this.colAvailableIndex.Width = 40;
            //
            // colAvailableSource
            //
            this.colAvailableSource.Text = PayloadLoader.GetString(68609);
            this.colAvailableSource.Width = 186;
            //
            // lblSelectedFields
            //
            this.lblSelectedFields.BackColor = Color.FromArgb(252, 252, 252);
            this.lblSelectedFields.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSelectedFields.Location = new Point(416, 49);
            this.lblSelectedFields.Name = PayloadLoader.GetString(78580);
            this.lblSelectedFields.Size = new Size(265, 23);
            this.lblSelectedFields.TabIndex = 18;
            this.lblSelectedFields.Text = PayloadLoader.GetString(79298);
            this.lblSelectedFields.TextAlignment = StringAlignment.Center;
            //
            // lblAvailableFields
            //
            this.lblAvailableFields.BackColor = Color.FromArgb(252, 252, 252);
            this.lblAvailableFields.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAvailableFields.Location = new Point(0, 48);
            this.lblAvailableFields.Name = PayloadLoader.GetString(79073);
            this.lblAvailableFields.Size = new Size(290, 23);
            this.lblAvailableFields.TabIndex = 17;
            this.lblAvailableFields.Text = PayloadLoader.GetString(79021);
            this.lblAvailableFields.TextAlignment = StringAlignment.Center;
            //
            // lblFields
            //
            this.lblFields.BackColor = Color.FromArgb(255, 255, 192);
            this.lblFields.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFields.Dock = DockStyle.Top;
            this.lblFields.Location = new Point(0, 0);
            this.lblFields.Name = PayloadLoader.GetString(79003);
            this.lblFields.Size = new Size(687, 41);
            this.lblFields.TabIndex = 2;
            this.lblFields.Text = PayloadLoader.GetString(78911);
            this.lblFields.TextAlignment = StringAlignment.Center;
            //
            // DPSFieldSelectorHelpProvider
            //
            this.DPSFieldSelectorHelpProvider.HelpNamespace = PayloadLoader.GetString(79698);
            //
            // DPSFieldSelector
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.GroupPanel3);
            this.Name = PayloadLoader.GetString(79615);
            this.Size = new Size(693, 380);
            this.GroupPanel3.ResumeLayout(false);
            this.GroupPanel5.ResumeLayout(false);
            this.GroupPanel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private ColumnHeader ListHeadElement1;
        private ColumnHeader ListHeadElement2;
        private ColumnHeader ListHeadElement3;
        private ColumnHeader ListHeadElement4;
        private ColumnHeader ListHeadElement5;
        private ColumnHeader ListHeadElement6;
        private ColumnHeader ListHeadElement7;
        private ColumnHeader ListHeadElement8;
        private ColumnHeader ListHeadElement9;
        private ColumnHeader ListHeadElement10;
        private ColumnHeader ListHeadElement11;
        private ColumnHeader ListHeadElement12;
        private GroupPanel GroupPanel3;
        private DevComponents.DotNetBar.LabelX lblFields;
        private GroupPanel GroupPanel4;
        private DevComponents.DotNetBar.ButtonX btnMoveItemTop;
        private DevComponents.DotNetBar.ButtonX btnMoveItemUp;
        private DevComponents.DotNetBar.ButtonX btnMoveItemBottom;
        private DevComponents.DotNetBar.ButtonX btnMoveItemDown;
        private DevComponents.DotNetBar.ButtonX btnRemoveAll;
        private DevComponents.DotNetBar.ButtonX btnRemoveOne;
        private DevComponents.DotNetBar.ButtonX btnAddAll;
        private DevComponents.DotNetBar.ButtonX btnAddOne;
        /// <summary>
        /// Selected fields, in the order DisplayToObject writes them out.
        /// </summary>
        private ListViewEx lstRightList;
        private ColumnHeader colSelectedFieldName;
        private ColumnHeader colSelectedIndex;
        private ColumnHeader colSelectedSource;
        /// <summary>
        /// Available fields for the current mode, minus anything already selected.
        /// </summary>
        private ListViewEx lstLeftList;
        private ColumnHeader colAvailableFieldName;
        private ColumnHeader colAvailableIndex;
        private ColumnHeader colAvailableSource;
        private DevComponents.DotNetBar.LabelX lblSelectedFields;
        private DevComponents.DotNetBar.LabelX lblAvailableFields;
        private GroupPanel GroupPanel5;
        /// <summary>
        /// When checked, the left list is in text order and removed items are placed
        /// alphabetically; when unchecked, Tag order is used.
        /// </summary>
        private DevComponents.DotNetBar.Controls.CheckBoxX chkMergeFiles;
        private DevComponents.DotNetBar.Controls.CheckBoxX rdoDPSOutputField;
        private DevComponents.DotNetBar.Controls.CheckBoxX rdoSourceField;
        private HelpProvider DPSFieldSelectorHelpProvider;

        #endregion
    }
}
