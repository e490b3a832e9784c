/*
 * A user control that keeps two field lists for building an output file layout:
 * listViewExPerformance1 holds fields still available, and listViewExSource holds the chosen
 * output fields in output order. The host first calls InitialiseOutputAvailableFields with the
 * input files and transfer list, then ObjectToDisplay to load a saved layout, and later
 * DisplayToObject to write the layout back. Whenever the output list or an option changes,
 * OutputFieldsSet rebuilds the available list, leaving out any name already in the output list.
 * Items are ordered either by their integer Tag through mSorter or by name, and the button
 * handlers move ListViewItem objects between the two lists.
 */
using SydaVan.IO.Options;
using SydaVan.IO.Columns.LegacyFields;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using SydaVan.LL.Swift.Options.Inputs;
using SydaVan.LL.FileAnalyserObjects;

namespace SydaVan.Winforms.Designer.OutputControls
{
    public partial class FieldSelector : UserControl
    {
        /// <summary>
        /// Set only by InitialiseOutputAvailableFields; while it is null, AddAllFields shows a
        /// message and FieldHasBeenDefined throws.
        /// </summary>
        private List<InputDataFile> _inputFiles;

        /// <summary>
        /// Field names in display order, built by BuildOutperformanceFieldList; a field's position
        /// here becomes its Tag in AddAllFields, so it has to be rebuilt before the available list
        /// is.
        /// </summary>
        private List<string> _outperformanceFieldList = new List<string>();

        public FieldSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Orders ListView items by the boxed int in their Tag, ascending; both Tags must hold
        /// ints, since unboxing a null or a non-int Tag throws.
        /// </summary>
        internal class ListViewItemComparer : IComparer
        {
            public ListViewItemComparer()
            {
            }

            public int Compare(object a, object b)
            {
                ListViewItem i0 = (ListViewItem)a;
                ListViewItem i1 = (ListViewItem)b;

                int order0 = (int)i0.Tag;
                int order1 = (int)i1.Tag;

                if (order0 > order1)
                    return 1;
                if (order1 > order0)
                    return -1;
                return 0;
            }
        }

        private string mProgramName = "SWIFT Converter";
        /// <summary>
        /// Used as the caption of the message boxes shown by the output-order buttons.
        /// </summary>
        public string ProgramName
        {
            get { return mProgramName; }
            set { mProgramName = value; }
        }

        /// <summary>
        /// One comparer instance, assigned as listViewExPerformance1's ListViewItemSorter when
        /// items are ordered by Tag rather than by name.
        /// </summary>
        private ListViewItemComparer mSorter = new ListViewItemComparer();

        /// <summary>
        /// Returns the index of the first output-list item whose trimmed text equals the trimmed
        /// name, or -1. The match is exact and case-sensitive, so "Amount " matches "Amount" but
        /// "amount" does not.
        /// </summary>
        private int FieldExists(string fieldName)
        {
            string trimName = fieldName.Trim();
            
            foreach (ListViewItem lvItem in listViewExSource.Items)
            {
                if (lvItem.Text.Trim().Equals(trimName))
                {
                    return lvItem.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same search as FieldExists, run over the available list instead of the output list.
        /// </summary>
        private int InOutFieldExists(string fieldName)
        {
            string trimName = fieldName.Trim();

            foreach (ListViewItem lvItem in listViewExPerformance1.Items)
            {
                if (lvItem.Text.Trim().Equals(trimName))
                {
                    return lvItem.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Rebuilds the available list from every input file definition, merging fields that share
        /// a name across files. For fields already in the output list, it only refreshes their Tag.
        /// </summary>
        private void AddAllFields()
        {
            // Sorting is switched off before items are added, so adding them does not trigger a
            // sort while their Tag is still unset.
            listViewExPerformance1.Sorting = SortOrder.None;
            listViewExPerformance1.Items.Clear();

            if (_inputFiles == null)
            {
                MessageBox.Show("You need to add an input file before you can progress with the configuration.");
                return;
            }
            
            foreach (InputDataFile inputFile in _inputFiles)
            {
                if (null == inputFile)
                {
                    throw new Exception("Unexpected NULL for input file index");
                }

                if (null == inputFile.Definition)
                {
                    // A file without a definition adds no fields; it is skipped here, not treated
                    // as an error.
                    continue;
                }

                for (int lp = 0; lp < inputFile.Definition.fields.Count; lp++)
                {
                    FileDefinitionField field = inputFile.Definition.fields[lp];

                    int sourceIndex = FieldExists(field.name);
                    if (sourceIndex != -1)
                    {
                        // The output item gets its position in the order list, or -1 if the
                        // trimmed name is not in that list.
                        listViewExSource.Items[sourceIndex].Tag = _outperformanceFieldList.IndexOf(field.name.Trim());
                        continue;
                    }

                    int index = InOutFieldExists(field.name);
                    if (index != -1)
                    {
                        ListViewItem existing = listViewExPerformance1.Items[index];
                        // When several files define the same field, the widest length wins and
                        // "END OF RECORD" is never replaced. For example, an existing "10" and a
                        // new length of 25 become "25", while an existing "END OF RECORD" stays as
                        // it is.
                        if (existing.SubItems[1].Text != "END OF RECORD")
                        {
                            if (field.Length == -1)
                            {
                                existing.SubItems[1].Text = "END OF RECORD";
                            }
                            else
                            {
                                existing.SubItems[1].Text = MaxInt(int.Parse(existing.SubItems[1].Text), field.Length).ToString();
                            }
                        }
                    }
                    else
                    {
                        ListViewItem lvItem = new ListViewItem(field.name);

                        if (field.Length == -1)
                        {
                            lvItem.SubItems.Add("END OF RECORD");
                        }
                        else
                        {
                            lvItem.SubItems.Add(field.Length.ToString());
                        }
                        // The third column holds the current SourceFieldToken.
                        lvItem.SubItems.Add(_sourceFieldToken);

                        listViewExPerformance1.Items.Add(lvItem);
                        lvItem.Tag = _outperformanceFieldList.IndexOf(field.name.Trim());
                    }
                }
            }
            
            // When checkBoxSortable is checked, Sort runs without this method assigning mSorter;
            // otherwise mSorter orders the items by Tag.
            listViewExPerformance1.Sorting = SortOrder.Ascending;

            if (checkBoxSortable.Checked)
            {
                listViewExPerformance1.Sort();
                return;
            }
            listViewExPerformance1.ListViewItemSorter = mSorter;
            listViewExPerformance1.Sort();
        }

        /// <summary>
        /// Returns the larger of two ints, or b when they are equal.
        /// </summary>
        private int MaxInt(int a, int b)
        {
            if (a>b)
            {
                return a;
            }
            return b;
        }

        /// <summary>
        /// Rebuilds the available list from the transfer list instead of the input definitions,
        /// leaving out transfers whose source field is already in the output list.
        /// </summary>
        private void ReloadAllSelectedSourceFields()
        {
            // The sorter is cleared along with Sorting, so adding items cannot call mSorter before
            // their Tag is set.
            listViewExPerformance1.ListViewItemSorter = null;
            listViewExPerformance1.Sorting = SortOrder.None;
            listViewExPerformance1.Items.Clear();

            if (null == outputSourceFields)
                return;

            // order counts every transfer, including skipped ones, so each Tag is the transfer's
            // original position. For transfers A, B, C with B already in the output list, A gets
            // Tag 0 and C gets Tag 2.
            int order = 0;
            foreach (Transfer t in outputSourceFields.Items)
            {
                ListViewItem lvItem;

                if (FieldExists(t.Source.Field) == -1)
                {
                    lvItem = new ListViewItem(t.Source.Field);
                    // A source's length and token are those of its kind (SourceWithLen, SourceWithToken);
                    // a plain source runs to the end of its field (-1).
                    lvItem.SubItems.Add((t.Source is SourceWithLen withLen ? withLen.Len : -1).ToString());
                    lvItem.SubItems.Add(t.Source is SourceWithToken withToken ? withToken.Token.ToString() : _sourceFieldToken);

                    listViewExPerformance1.Items.Add(lvItem);
                    lvItem.Tag = order;
                }
                order++;
            }
            listViewExPerformance1.Sorting = SortOrder.Ascending;
            if (checkBoxSortable.Checked)
            {
                listViewExPerformance1.Sort();
                return;
            }
            listViewExPerformance1.ListViewItemSorter = mSorter;
            listViewExPerformance1.Sort();
        }

        /// <summary>
        /// Picks how the available list is filled from the two radio-style check boxes; if neither
        /// is checked, the list is left as it is.
        /// </summary>
        private void OutputFieldsSet()
        {
            if (checkBoxSetAll.Checked)
            {
                AddAllFields();
            }
            else if (checkBoxOutput.Checked)
            {
                ReloadAllSelectedSourceFields();
            }
        }

        /// <summary>
        /// Builds the display order for field names: all definition fields, de-duplicated by
        /// trimmed name in the order they are met. Names found in the input mappings are kept
        /// together just after the first mapped name. For fields A, M1, B, M2 where only M1 and M2
        /// are mapped, the result is A, M1, M2, B.
        /// </summary>
        private List<string> BuildOutperformanceFieldList()
        {
            List<MapList> mapLists = new List<MapList>();

            // With no input files the order is empty, so every IndexOf lookup in AddAllFields
            // gives -1.
            if (_inputFiles == null)
            {
                return new List<string>();
            }

            foreach (InputDataFile inputFile in _inputFiles)
            {
                if (null == inputFile)
                {
                    throw new Exception("Unexpected NULL input file in list of input files");
                }
                if (null != inputFile.Mapping)
                {
                    mapLists.Add(inputFile.Mapping);
                }
            }

            List<string> mapFields = MapList.GetFieldNames(mapLists);
            List<string> fieldList = new List<string>();
            // index is the position of the last mapped name placed; -1 means none has been placed
            // yet.
            int index = -1;

            foreach (InputDataFile inputFile in _inputFiles)
            {
                if (null == inputFile)
                {
                    throw new Exception("Unexpected NULL input file in list of input files");
                }
                if (null == inputFile.Definition)
                {
                    continue;
                }

                for (int lp = 0; lp < inputFile.Definition.fields.Count; lp++)
                {
                    string name = inputFile.Definition.fields[lp].name.Trim();

                    if (fieldList.IndexOf(name) != -1)
                    {
                        continue;
                    }

                    if (mapFields.IndexOf(name) != -1)
                    {
                        if (index == -1)
                        {
                            fieldList.Add(name);
                        }
                        else
                        {
                            fieldList.Insert(index + 1, name);
                        }
                        // The position is looked up again after the insert, so the next mapped
                        // name goes right after this one.
                        index = fieldList.IndexOf(name);
                    }
                    else
                    {
                        fieldList.Add(name);
                    }
                }
            }

            return fieldList;
        }

        /// <summary>
        /// Loads a saved layout into the output list, with name, length and description as the
        /// three columns. It then rebuilds the available list, which has to come after loading so
        /// the loaded names are left out of it. A null list only clears the output list.
        /// </summary>
        public void ObjectToDisplay(List<OutputField> outputFields)
        {
            if (null == outputFields)
            {
                listViewExSource.Items.Clear();
                OutputFieldsSet();
                return;
            }

            listViewExSource.Items.Clear();

            foreach (OutputField of in outputFields)
            {
                OutputField f = of;

                ListViewItem item = new ListViewItem(f.FieldName);

                item.SubItems.Add(f.Len.ToString());
                item.SubItems.Add(f.Description);
                listViewExSource.Items.Add(item);
            }
            OutputFieldsSet();
        }

        /// <summary>
        /// Returns the insertion index that keeps the available list in Tag order: it counts items
        /// from the top until one has a larger Tag than src. For Tags 0, 2, 5 and a src Tag of 3,
        /// the result is 2.
        /// </summary>
        private int PositionOfLagestLessThanEqual(ListViewItem src)
        {
            int intResult = 0;

            foreach (ListViewItem i in listViewExPerformance1.Items)
            {
                try
                {
                    if ((int)i.Tag > (int)src.Tag)
                        break;
                    intResult = intResult + 1;
                }
                catch
                {
                    if (null == i.Tag)
                    {
                        MessageBox.Show(i.Text + " does not have a Tag defined - and is null");
                    }
                    else if (null == src.Tag)
                    {
                        MessageBox.Show(src.Text + " does not have a Tag defined - and is null");
                    }
                    else
                    {
                        MessageBox.Show("Unexpected field: " + src.Text);
                    }
                }
            }

            return intResult;
        }

        /// <summary>
        /// The same insertion search, comparing item text with String.CompareTo, which is
        /// culture-sensitive. For items "A", "C", "E" and src "D", the result is 2.
        /// </summary>
        private int PositionOfLagestLessThanEqualString(ListViewItem src)
        {
            int intResult = 0;

            foreach (ListViewItem i in listViewExPerformance1.Items)
            {
                if (i.Text.CompareTo(src.Text) > 0)
                    break;
                intResult = intResult + 1;
            }

            return intResult;
        }

        /// <summary>
        /// Uses the name order when sorting by name is on, and the Tag order otherwise, matching
        /// how AddAllFields and ReloadAllSelectedSourceFields sort the list.
        /// </summary>
        private int FindPositionOfItemInOutperformance(ListViewItem src)
        {
            if (checkBoxSortable.Checked)
            {
                return PositionOfLagestLessThanEqualString(src);
            }
            else
            {
                return PositionOfLagestLessThanEqual(src);
            }
        }

        /// <summary>
        /// FindFieldByName gives -1 when the name is absent.
        /// </summary>
        private bool HelperFieldHasBeenDefined(string value, FileDefinitionFieldCollection fieldList)
        {
            return fieldList.FindFieldByName(value) != -1;
        }

        /// <summary>
        /// Reports whether any input file defines the field. Unlike AddAllFields, it throws when a
        /// file or its definition is null, and it throws when no input files have been set.
        /// </summary>
        private bool FieldHasBeenDefined(string value)
        {
            if (_inputFiles == null)
            {
                throw new Exception("Unexpected NULL input files");
            }

            foreach (InputDataFile inputFile in _inputFiles)
            {
                if (null == inputFile)
                {
                    throw new Exception("Unexpected NULL input file in array of input files");
                }
                if (null == inputFile.Definition)
                {
                    throw new Exception("Unexpected NULL input file definition in array of input files");
                }

                if (HelperFieldHasBeenDefined(value, inputFile.Definition.fields))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Puts an item taken out of the output list back into the available list at its ordered
        /// position. Defined fields go back only in "Use all fields" mode, and undefined ones only
        /// in "Order output file" mode. In any other case the callers have already removed the
        /// item, so it ends up in neither list.
        /// </summary>
        private void AddTransfer(ListViewItem src)
        {
            if (FieldHasBeenDefined(src.Text))
            {
                if (checkBoxSetAll.Checked)
                {
                    int position = FindPositionOfItemInOutperformance(src);
                    listViewExPerformance1.Items.Insert(position, src);
                }
            }
            else if (checkBoxOutput.Checked)
            {
                int position = FindPositionOfItemInOutperformance(src);
                listViewExPerformance1.Items.Insert(position, src);
            }
        }

        /// <summary>
        /// Moves the single selected output field to the top of the output list; selecting none or
        /// several fields shows a message instead.
        /// </summary>
        private void ButtonOutperformanceAdd_Click(object sender, EventArgs e)
        {
            if (listViewExSource.SelectedItems.Count != 1)
            {
                MessageBox.Show("Please select one field in the output file layout to move to the top.", mProgramName);
                return;
            }
            if (listViewExSource.SelectedItems[0].Index == 0)
            {
                return;
            }

            ListViewItem selectedItem = listViewExSource.SelectedItems[0];
            listViewExSource.Items.Remove(selectedItem);
            listViewExSource.Items.Insert(0, selectedItem);
            listViewExSource.Focus();
        }

        /// <summary>
        /// Moves the single selected output field up by one. The index is read before the removal:
        /// with A, B, C and C selected, removing C gives A, B, and inserting at 1 gives A, C, B.
        /// </summary>
        private void ButtonOutperformanceRemove_Click(object sender, EventArgs e)
        {
            if (listViewExSource.SelectedItems.Count != 1)
            {
                MessageBox.Show("Please select one field in the output file layout to move up.", mProgramName);
                return;
            }
            if (listViewExSource.SelectedItems[0].Index == 0)
            {
                return;
            }

            int index = listViewExSource.SelectedItems[0].Index;
            ListViewItem selectedItem = listViewExSource.SelectedItems[0];
            listViewExSource.Items.Remove(selectedItem);
            listViewExSource.Items.Insert(index - 1, selectedItem);
            listViewExSource.Focus();
        }

        /// <summary>
        /// Moves the single selected output field down by one: with A, B, C and A selected,
        /// removing A gives B, C, and inserting at 1 gives B, A, C.
        /// </summary>
        private void ButtonOutperformanceUp_Click(object sender, EventArgs e)
        {
            if (listViewExSource.SelectedItems.Count != 1)
            {
                MessageBox.Show("Please select one field in the output file layout to move down.", mProgramName);
                return;
            }
            if (listViewExSource.SelectedItems[0].Index == listViewExSource.Items.Count - 1)
            {
                return;
            }

            int index = listViewExSource.SelectedItems[0].Index;
            ListViewItem selectedItem = listViewExSource.SelectedItems[0];
            listViewExSource.Items.Remove(selectedItem);
            listViewExSource.Items.Insert(index + 1, selectedItem);
            listViewExSource.Focus();
        }

        /// <summary>
        /// Moves the single selected output field to the end. Items.Count is read after the
        /// removal, so the insert lands at the last position.
        /// </summary>
        private void ButtonOutperformanceDown_Click(object sender, EventArgs e)
        {
            if (listViewExSource.SelectedItems.Count != 1)
            {
                MessageBox.Show("Please select one field in the output file layout to move to the bottom.", mProgramName);
                return;
            }
            if (listViewExSource.SelectedItems[0].Index >= listViewExSource.Items.Count - 1)
            {
                return;
            }

            ListViewItem selectedItem = listViewExSource.SelectedItems[0];
            listViewExSource.Items.Remove(selectedItem);
            listViewExSource.Items.Insert(listViewExSource.Items.Count, selectedItem);
            listViewExSource.Focus();
        }

        /// <summary>
        /// Moves every selected available item to the end of the output list. Removing an item also
        /// drops it from SelectedItems, which is what ends the loop.
        /// </summary>
        private void ButtonRemoveFromOutput_Click(object sender, EventArgs e)
        {
            ListViewItem nextItem = null;

            while (listViewExPerformance1.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = listViewExPerformance1.SelectedItems[0];

                // Remembers the item after the one being moved, so it can be selected afterwards
                // and the user can keep stepping down the list.
                if (listViewExPerformance1.Items.Count - 1 > selectedItem.Index)
                {
                    nextItem = listViewExPerformance1.Items[selectedItem.Index + 1];
                }

                listViewExPerformance1.Items.Remove(selectedItem);
                listViewExSource.Items.Add(selectedItem);
            }

            if (nextItem != null)
            {
                nextItem.Selected = true;
                listViewExPerformance1.Focus();
            }
        }

        /// <summary>
        /// Moves every available item to the output list. Taking Items[0] each time keeps their
        /// order.
        /// </summary>
        private void ButtonMoveSourceUp_Click(object sender, EventArgs e)
        {
            while (listViewExPerformance1.Items.Count > 0)
            {
                ListViewItem selectedItem = listViewExPerformance1.Items[0];
                listViewExPerformance1.Items.Remove(selectedItem);
                listViewExSource.Items.Add(selectedItem);
            }
        }

        /// <summary>
        /// Sends each selected output item back through AddTransfer, then selects the item that
        /// followed the last one moved.
        /// </summary>
        private void ButtonMoveSourceDown_Click(object sender, EventArgs e)
        {
            ListViewItem nextItem = null;

            while (listViewExSource.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = listViewExSource.SelectedItems[0];

                if (listViewExSource.Items.Count - 1 > selectedItem.Index)
                {
                    nextItem = listViewExSource.Items[selectedItem.Index + 1];
                }

                listViewExSource.Items.Remove(selectedItem);
                AddTransfer(selectedItem);
            }

            if (nextItem != null)
            {
                nextItem.Selected = true;
                listViewExSource.Focus();
            }
        }

        /// <summary>
        /// Sends every output item back through AddTransfer, emptying the output list.
        /// </summary>
        private void ButtonAddToOutput_Click(object sender, EventArgs e)
        {
            while (listViewExSource.Items.Count > 0)
            {
                ListViewItem selectedItem = listViewExSource.Items[0];
                listViewExSource.Items.Remove(selectedItem);
                AddTransfer(selectedItem);
            }
        }

        /// <summary>
        /// Converts a length column back to a number: "END OF RECORD" becomes -1, and any other
        /// text must parse as an int or int.Parse throws.
        /// </summary>
        private int ParseLength(string length)
        {
            if (length.Equals("END OF RECORD"))
            {
                return -1;
            }
            return int.Parse(length);
        }

        /// <summary>
        /// Appends one OutputField per output-list item in display order, without clearing
        /// outputFields first. For items moved in from the available list, the third column holds
        /// the source token rather than a description.
        /// </summary>
        public void DisplayToObject(List<OutputField> outputFields)
        {
            // outputFields is passed to CIDoNotUseListHasReturnedNull.Throw before any item is
            // added.
            CIDoNotUseListHasReturnedNull.Throw(outputFields);
            foreach (ListViewItem i in listViewExSource.Items)
            {
                outputFields.Add(new OutputField(i.SubItems[0].Text, ParseLength(i.SubItems[1].Text), i.SubItems[2].Text));
            }
        }

        public void InitialiseOutputAvailableFields(bool clearSelected, List<InputDataFile> inputFiles, TransferList transferList)
        {
            _inputFiles = inputFiles;
            outputSourceFields = transferList;
            // The order list is rebuilt before OutputFieldsSet, because AddAllFields reads it to
            // set each item's Tag.
            _outperformanceFieldList = BuildOutperformanceFieldList();
            if (clearSelected)
            {
                listViewExSource.Items.Clear();
            }
            OutputFieldsSet();
        }

        /// <summary>
        /// The default third-column value for available items that have no token of their own.
        /// </summary>
        private string _sourceFieldToken = "dbf_";
        public string SourceFieldToken
        {
            get { return _sourceFieldToken; }
            set { _sourceFieldToken = value; }
        }

        /// <summary>
        /// Rebuilds the available list so a change to the name-sorting option takes effect at once.
        /// </summary>
        private void CheckBoxSortable_Click(object sender, EventArgs e)
        {
            OutputFieldsSet();
        }
    }
}
