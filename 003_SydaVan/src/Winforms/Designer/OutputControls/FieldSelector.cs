/*
 * Lets the user pick output fields by moving items between an available-fields list and an ordered
 * output list, then hands the choice back as OutputField objects. InitialiseOutputAvailableFields
 * must run first: it stores the input files and transfer list, builds field_mapping (the lowercase
 * field order across all files) and fills the available list. That list shows either the input
 * files' field definitions or the transfers' sources, chosen by two radio-style boxes. Each
 * available item's Tag holds its place in that order, or its transfer index, and ItemComparer
 * sorts by that Tag unless chk_OrderList is checked. ObjectToDisplay loads a saved selection into
 * the output list and DisplayToObject writes it back out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Metro.ColorTables;
using SydaVan.IO.Columns.LegacyFields;
using SydaVan.IO.Options;
using SydaVan.LL;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.Swift.Options.Inputs;

namespace SydaVan.Winforms.Designer.OutputControls
{
	public class FieldSelector : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Transfer list whose sources fill the available list in transfer view; it is null until
		/// InitialiseOutputAvailableFields sets it.
		/// </summary>
		private TransferList _Transfers;
		/// <summary>
		/// Input files whose field definitions fill the available list in source view; methods that
		/// enumerate it expect it to be set first.
		/// </summary>
		private List<InputDataFile> ep_inputfiles;
		private IContainer components;
		private GroupPanel gp_Main;
		private LabelX lbl_Instructions;
		private LabelX lbl_Output;
		private LabelX lbl_Available;
		/// <summary>
		/// Right-hand list of chosen fields, in the order they will be written out.
		/// </summary>
		private ListViewEx lv_Output;
		private ColumnHeader col_OutputName;
		private ColumnHeader col_OutputLength;
		private ColumnHeader col_OutputSource;
		/// <summary>
		/// Left-hand list of fields still available; its contents depend on which of
		/// rb_SourceFields and rb_Transfers is checked.
		/// </summary>
		private ListViewEx lv_FieldDetails;
		private ColumnHeader col_AvailableName;
		private ColumnHeader col_AvailableLength;
		private ColumnHeader col_AvailableSource;
		private StyleManager styleManager;
		private ButtonX btn_RemoveAll;
		private ButtonX btn_RemoveSelected;
		private ButtonX btn_AddAll;
		private ButtonX btn_AddSelected;
		private GroupPanel gp_Options;
		/// <summary>
		/// When checked, the available list uses ascending Sorting and returned items are placed by
		/// name rather than by Tag.
		/// </summary>
		private CheckBoxX chk_OrderList;
		private CheckBoxX rb_Transfers;
		private CheckBoxX rb_SourceFields;
		private GroupPanel gp_Order;
		private ButtonX btn_MoveTop;
		private ButtonX btn_MoveUp;
		private ButtonX btn_MoveBottom;
		private ButtonX btn_MoveDown;
		private string _ProgramName = StringTable.Lookup(128440);
		/// <summary>
		/// Orders available items by their integer Tag, so source fields keep the field_mapping
		/// order and transfers keep their list order.
		/// </summary>
		private FieldSelector.ItemComparer listView_ColumnSorter = new FieldSelector.ItemComparer();
		/// <summary>
		/// Lowercase field names of all input files in display order, built by
		/// obtain_inputfile_fieldnames; an item's Tag is its index here.
		/// </summary>
		private List<string> field_mapping = new List<string>();
		/// <summary>
		/// Text written into the third column of every source-field item, in place of a transfer's
		/// token.
		/// </summary>
		private string _SourceFieldToken = StringTable.Lookup(128335);

		public FieldSelector()
		{
			InitializeComponent();
		}

		public string ProgramName
		{
			get
			{
				return _ProgramName;
			}
			set
			{
				_ProgramName = value;
			}
		}

		public string SourceFieldToken
		{
			get
			{
				return _SourceFieldToken;
			}
			set
			{
				_SourceFieldToken = value;
			}
		}

		/// <summary>
		/// Case-insensitive linear search of the output list by item text, returning the item's
		/// index or -1; "Amount" matches "AMOUNT". The try/finally disposes the enumerator the way
		/// foreach would.
		/// </summary>
		private int Output_FieldAlreadyExists(System.String fieldname)
		{
			fieldname = fieldname.ToLower();
			IEnumerator enumFields = this.lv_Output.Items.GetEnumerator();
			try
			{
				while (enumFields.MoveNext())
				{
					ListViewItem tempListViewItem = (ListViewItem)enumFields.Current;
					if (tempListViewItem.Text.ToLower() == fieldname)
					{
						return tempListViewItem.Index;
					}
				}
			}
			finally
			{
				if (enumFields is IDisposable)
				{
					((IDisposable)enumFields).Dispose();
				}
			}

			return -1;
		}

		/// <summary>
		/// Same case-insensitive search as Output_FieldAlreadyExists, but over the available list.
		/// </summary>
		private int Available_FieldAlreadyExists(System.String fieldname)
		{
			fieldname = fieldname.ToLower();
			IEnumerator enumFields = this.lv_FieldDetails.Items.GetEnumerator();
			try
			{
				while (enumFields.MoveNext())
				{
					ListViewItem tempListViewItem = (ListViewItem)enumFields.Current;
					if (tempListViewItem.Text.ToLower() == fieldname)
					{
						return tempListViewItem.Index;
					}
				}
			}
			finally
			{
				if (enumFields is IDisposable)
				{
					((IDisposable)enumFields).Dispose();
				}
			}

			return -1;
		}

		/// <summary>
		/// Rebuilds the available list from every input file's field definition. A missing input
		/// list is reported and leaves the list empty, a null file throws, and a file without a
		/// definition is skipped.
		/// </summary>
		private void display_source_fields()
		{
			int outputIndex;
			// Sorting is switched off during the rebuild so items stay where they are added until
			// the sort at the end.
			this.lv_FieldDetails.Sorting = SortOrder.None;
			this.lv_FieldDetails.Items.Clear();
			if (this.ep_inputfiles == null)
			{
				ErrorMessages.HandleError(StringTable.Lookup(128342));
				return;
			}

			foreach (InputDataFile dataFileObject in this.ep_inputfiles)
			{
				if (dataFileObject == null)
				{
					throw new ArgumentException(StringTable.Lookup(128259));
				}

				if (dataFileObject.FileDefinition == null)
				{
					continue;
				}

				for (int fieldIndex = 0; fieldIndex < dataFileObject.FileDefinition.Fields.Count; fieldIndex++)
				{
					FileDefinitionField field = dataFileObject.FileDefinition.Fields[fieldIndex];
					// A field already chosen is not offered again; its output item only gets its
					// Tag refreshed from field_mapping.
					outputIndex = this.Output_FieldAlreadyExists(field.Name);
					if (outputIndex != -1)
					{
						this.lv_Output.Items[outputIndex].Tag = this.field_mapping.IndexOf(field.Name.ToLower());
						continue;
					}

					int availableIndex = this.Available_FieldAlreadyExists(field.Name);
					// The same name in a second file merges into one row holding the larger
					// length. For example, "Amt" of length 5 and "amt" of length 8 give one row of
					// 8, and a length of -1 anywhere sets the marker text, which then stays.
					if (availableIndex != -1)
					{
						ListViewItem existingItem = this.lv_FieldDetails.Items[availableIndex];
						if (existingItem.SubItems[1].Text != StringTable.Lookup(128310))
						{
							if (field.Length == -1)
							{
								existingItem.SubItems[1].Text = StringTable.Lookup(128310);
							}
							else
							{
								int length = this.getLargerValue(Convert.ToInt32(existingItem.SubItems[1].Text), field.Length);
								existingItem.SubItems[1].Text = length.ToString();
							}
						}
					}
					else
					{
						ListViewItem tempList = new ListViewItem(field.Name);
						if (field.Length == -1)
						{
							tempList.SubItems.Add(StringTable.Lookup(128310));
						}
						else
						{
							int length = field.Length;
							tempList.SubItems.Add(length.ToString());
						}

						tempList.SubItems.Add(this._SourceFieldToken);
						this.lv_FieldDetails.Items.Add(tempList);
						// Tag is set after Add so the item carries its field_mapping position for
						// ItemComparer and for later reinsertion; a name missing from
						// field_mapping gets -1.
						tempList.Tag = this.field_mapping.IndexOf(field.Name.ToLower());
					}
				}
			}

			this.lv_FieldDetails.Sorting = SortOrder.Ascending;
			if (this.chk_OrderList.Checked)
			{
				this.lv_FieldDetails.Sort();
				return;
			}

			this.lv_FieldDetails.ListViewItemSorter = this.listView_ColumnSorter;
			this.lv_FieldDetails.Sort();
		}

		/// <summary>
		/// Returns the larger of two ints; on a tie it returns the second, which is the same value.
		/// </summary>
		private int getLargerValue(int first, int second)
		{
			if (first > second)
			{
				return first;
			}

			return second;
		}

		/// <summary>
		/// Rebuilds the available list from the transfers' source fields, skipping any whose name
		/// is already in the output list.
		/// </summary>
		private void display_transfer_fields()
		{
			ListViewItem tempListViewItem = null;
			// The sorter is cleared here so the Sorting reset and the additions are not reordered
			// by ItemComparer partway through.
			this.lv_FieldDetails.ListViewItemSorter = null;
			this.lv_FieldDetails.Sorting = SortOrder.None;
			this.lv_FieldDetails.Items.Clear();
			if (this._Transfers == null)
			{
				return;
			}

			int position = 0;
			foreach (Transfer transfer in this._Transfers.Transfers)
			{
				if (this.Output_FieldAlreadyExists(transfer.Source.Name) == -1)
				{
					tempListViewItem = new ListViewItem(transfer.Source.Name);
					int length = transfer.Source.Length;
					tempListViewItem.SubItems.Add(length.ToString());
					tempListViewItem.SubItems.Add(transfer.Source.Token);
					this.lv_FieldDetails.Items.Add(tempListViewItem);
					// Tag is the transfer's index in the whole list, not in the displayed rows.
					// With transfers A, B, C and B already chosen, A gets 0 and C gets 2.
					tempListViewItem.Tag = position;
				}

				position++;
			}

			this.lv_FieldDetails.Sorting = SortOrder.Ascending;
			if (this.chk_OrderList.Checked)
			{
				this.lv_FieldDetails.Sort();
				return;
			}

			this.lv_FieldDetails.ListViewItemSorter = this.listView_ColumnSorter;
			this.lv_FieldDetails.Sort();
		}

		/// <summary>
		/// Rebuilds whichever view is checked; if neither box is checked nothing changes.
		/// </summary>
		private void display_available_fields()
		{
			if (this.rb_SourceFields.Checked)
			{
				this.display_source_fields();
				return;
			}

			if (this.rb_Transfers.Checked)
			{
				this.display_transfer_fields();
			}
		}

		/// <summary>
		/// Builds the ordered, duplicate-free list of lowercase field names across all input files.
		/// Names that any file's MapList reports as mapped are kept together: each new mapped name
		/// goes right after the previous one, and other names are appended. Fields x, m1, y, m2,
		/// with m1 and m2 mapped, give [x, m1, y] and then [x, m1, m2, y].
		/// </summary>
		private List<string> obtain_inputfile_fieldnames()
		{
			List<string> fieldNames;
			int lastMappedPosition;
			List<MapList> mapLists = new List<MapList>();
			// First pass only collects the MapLists so the mapped names are known before ordering
			// starts.
			foreach (InputDataFile dataFileObject in this.ep_inputfiles)
			{
				if (dataFileObject == null)
				{
					throw new ArgumentException(StringTable.Lookup(128304));
				}

				if (dataFileObject.MapList != null)
				{
					mapLists.Add(dataFileObject.MapList);
				}
			}

			List<string> mappedFieldNames = MapList.GetMappedFieldNames(mapLists);
			fieldNames = new List<string>();
			lastMappedPosition = -1;
			foreach (InputDataFile dataFileObject in this.ep_inputfiles)
			{
				if (dataFileObject == null)
				{
					throw new ArgumentException(StringTable.Lookup(128304));
				}

				if (dataFileObject.FileDefinition == null)
				{
					continue;
				}

				for (int fieldIndex = 0; fieldIndex < dataFileObject.FileDefinition.Fields.Count; fieldIndex++)
				{
					string fieldName = dataFileObject.FileDefinition.Fields[fieldIndex].Name.ToLower();
					if (fieldNames.IndexOf(fieldName) != -1)
					{
						continue;
					}

					if (mappedFieldNames.IndexOf(fieldName) != -1)
					{
						if (lastMappedPosition == -1)
						{
							fieldNames.Add(fieldName);
						}
						else
						{
							fieldNames.Insert(lastMappedPosition + 1, fieldName);
						}

						// Looked up again because later insertions can shift the earlier mapped
						// names.
						lastMappedPosition = fieldNames.IndexOf(fieldName);
					}
					else
					{
						fieldNames.Add(fieldName);
					}
				}
			}

			return fieldNames;
		}

		/// <summary>
		/// Recomputes field_mapping and redisplays with the stored inputs; clearSelected also
		/// empties the output list.
		/// </summary>
		private void refresh_fields(bool clearSelected)
		{
			this.field_mapping = this.obtain_inputfile_fieldnames();
			if (clearSelected)
			{
				this.lv_Output.Items.Clear();
			}

			this.display_available_fields();
		}

		/// <summary>
		/// Turns null into an empty string and returns any other text unchanged.
		/// </summary>
		private String returnStrippedText(String text)
		{
			if ((text == null))
			{
				return "";
			}

			return text;
		}

		/// <summary>
		/// Loads a saved selection into the output list as name, length and conversion string; a
		/// null list simply empties it. Lengths are written as digits, so -1 shows as "-1" and
		/// getFieldLength reads it back as -1. The available list is rebuilt afterwards so those
		/// fields are no longer offered.
		/// </summary>
		public void ObjectToDisplay(List<OutputField> outputFields)
		{
			ListViewItem tempList;

			if (outputFields == null)
			{
				this.lv_Output.Items.Clear();
				this.display_available_fields();
				return;
			}
			this.lv_Output.Items.Clear();
			foreach (var item in outputFields)
			{
				tempList = new ListViewItem(item.Name);
				int length = item.Length;
				tempList.SubItems.Add(length.ToString());
				tempList.SubItems.Add((item.ConversionString));
				this.lv_Output.Items.Add(tempList);
			}

			this.display_available_fields();
		}

		/// <summary>
		/// Returns an insert index that keeps the available list in Tag order: it counts items
		/// until the first one whose Tag is larger. With Tags [0, 2, 5] and a returning Tag of 3
		/// the result is 2.
		/// </summary>
		private int ReturnOutputPositionmapping_first_hit(ListViewItem listViewItem)
		{
			int position = 0;
			foreach (ListViewItem tempListViewItem in this.lv_FieldDetails.Items)
			{
				try
				{
					if ((int)tempListViewItem.Tag > (int)listViewItem.Tag)
					{
						break;
					}

					position++;
				}
				catch
				{
					if (tempListViewItem.Tag == null)
					{
						ErrorMessages.HandleError(tempListViewItem.Text + StringTable.Lookup(128740));
					}
					else if (listViewItem.Tag == null)
					{
						ErrorMessages.HandleError(listViewItem.Text + StringTable.Lookup(128740));
					}
					else
					{
						ErrorMessages.HandleError(StringTable.Lookup(128750) + listViewItem.Text);
					}
				}
			}

			return position;
		}

		/// <summary>
		/// Returns the index before the first available item whose text sorts after the returning
		/// item's text under String.Compare, so the item lands in name order.
		/// </summary>
		private int ReturnOutputPositionmapping_lowest_hit(ListViewItem listItem)
		{
			int position = 0;

			foreach (ListViewItem item in lv_FieldDetails.Items)
			{
				if (String.Compare(listItem.Text, item.Text) < 0)
				{
					break;
				}

				position++;
			}
			return position;
		}

		private int ReturnOutputPosition(ListViewItem listViewItem)
		{
			if (this.chk_OrderList.Checked)
			{
				return this.ReturnOutputPositionmapping_lowest_hit(listViewItem);
			}
			else
			{
				return this.ReturnOutputPositionmapping_first_hit(listViewItem);
			}
		}

		/// <summary>
		/// True when GetIndex finds the name in the field collection.
		/// </summary>
		private bool FieldNameExistsOnInputFile(String fieldname, FileDefinitionFieldCollection fileDefinition)
		{
			return fileDefinition.GetIndex(fieldname) == -1 ? false : true;
		}

		/// <summary>
		/// Reports whether any input file defines the given field name. Unlike
		/// display_source_fields, it throws ArgumentException for a missing input list, a null file
		/// or a file without a definition.
		/// </summary>
		private bool lookup_DestinationInSource(String destinationField)
		{
			if ((this.ep_inputfiles == null))
			{
				throw new ArgumentException(StringTable.Lookup(128649));
			}

			foreach (InputDataFile dataFileObject in this.ep_inputfiles)
			{
				if ((dataFileObject == null))
				{
					throw new ArgumentException(StringTable.Lookup(128703));
				}

				if ((dataFileObject.FileDefinition == null))
				{
					throw new ArgumentException(StringTable.Lookup(128603));
				}

				if (this.FieldNameExistsOnInputFile(destinationField, dataFileObject.FileDefinition.Fields))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Puts a field removed from the output back into the available list, but only when it
		/// belongs to the current view. A source field returns only in source view, and any other
		/// field only in transfer view. Otherwise it leaves both lists until the next rebuild lists
		/// it again.
		/// </summary>
		private void ReturnFieldToAvailable(ListViewItem listViewItem)
		{
			int index;
			bool blnDestinationFieldInSourceFile = this.lookup_DestinationInSource(listViewItem.Text);
			if (blnDestinationFieldInSourceFile)
			{
				if (this.rb_SourceFields.Checked)
				{
					index = this.ReturnOutputPosition(listViewItem);
					this.lv_FieldDetails.Items.Insert(index, listViewItem);
				}

				return;
			}

			if (this.rb_Transfers.Checked)
			{
				index = this.ReturnOutputPosition(listViewItem);
				this.lv_FieldDetails.Items.Insert(index, listViewItem);
			}
		}

		/// <summary>
		/// When exactly one item is selected, moves it across at once through the Add Selected
		/// handler.
		/// </summary>
		private void lv_FieldDetails_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lv_FieldDetails.SelectedItems.Count == 1)
			{
				this.btnSelected_Click(null, null);
			}
		}

		/// <summary>
		/// When exactly one item is selected, removes it at once through the Remove Selected
		/// handler.
		/// </summary>
		private void lv_Output_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lv_Output.SelectedItems.Count == 1)
			{
				this.btnRemove_Click(null, null);
			}
		}

		/// <summary>
		/// Maps the marker text back to -1 and parses anything else as an int; non-numeric text
		/// throws FormatException.
		/// </summary>
		private int getFieldLength(String lengthText)
		{
			if (lengthText == StringTable.Lookup(128522))
			{
				return -1;
			}

			return Convert.ToInt32(lengthText);
		}

		/// <summary>
		///   Copy the selected fields to the object.
		/// </summary>
		public void DisplayToObject(List<OutputField> outputFields)
		{
			// The list is cleared first, so it ends up holding exactly the output rows in their
			// displayed order.
			outputFields.Clear();
			foreach (ListViewItem lvI in lv_Output.Items)
			{
				outputFields.Add(new SydaVan.IO.Options.OutputField(lvI.SubItems[0].Text,
					getFieldLength(lvI.SubItems[1].Text),
					lvI.SubItems[2].Text));
			}
		}

		/// <summary>
		/// Must run before the user works the lists: it stores the inputs that the display and
		/// lookup methods read. It then rebuilds field_mapping and the available list, and empties
		/// the output list when clearSelected is true.
		/// </summary>
		public void InitialiseOutputAvailableFields(bool clearSelected, List<InputDataFile> inputFiles,
													 TransferList transferList)
		{
			this.ep_inputfiles = inputFiles;
			this._Transfers = transferList;
			this.field_mapping = this.obtain_inputfile_fieldnames();
			if (clearSelected)
			{
				this.lv_Output.Items.Clear();
			}

			this.display_available_fields();
		}

		#region "Button methods"

		/// <summary>
		/// Moves every selected available item to the end of the output list, then selects the row
		/// that followed the last one moved so repeated clicks walk down the list.
		/// </summary>
		private void btnSelected_Click(object sender, EventArgs e)
		{
			ListViewItem nextLineItem = null;
			while (this.lv_FieldDetails.SelectedItems.Count > 0)
			{
				ListViewItem tempLineItem = this.lv_FieldDetails.SelectedItems[0];
				int Highest = this.lv_FieldDetails.Items.Count - 1;
				if (Highest > tempLineItem.Index)
				{
					nextLineItem = this.lv_FieldDetails.Items[tempLineItem.Index + 1];
				}

				// A ListViewItem can belong to only one ListView, so it has to leave this list
				// before it is added to the other.
				this.lv_FieldDetails.Items.Remove(tempLineItem);
				this.lv_Output.Items.Add(tempLineItem);
			}

			if (nextLineItem != null)
			{
				nextLineItem.Selected = true;
				this.lv_FieldDetails.Focus();
			}
		}

		/// <summary>
		/// Always takes index 0 so the loop ends when the list is empty, and items arrive in the
		/// output in their current order.
		/// </summary>
		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			ListViewItem tempListViewItem1;
			while (this.lv_FieldDetails.Items.Count > 0)
			{
				tempListViewItem1 = this.lv_FieldDetails.Items[0];
				this.lv_FieldDetails.Items.Remove(tempListViewItem1);
				this.lv_Output.Items.Add(tempListViewItem1);
			}
		}

		/// <summary>
		/// Removes every selected output item, hands it to ReturnFieldToAvailable, then selects the
		/// row that followed the last one removed.
		/// </summary>
		private void btnRemove_Click(object sender, EventArgs e)
		{
			ListViewItem nextLineItem = null;
			while (this.lv_Output.SelectedItems.Count > 0)
			{
				ListViewItem tempLineItem = this.lv_Output.SelectedItems[0];
				int Highest = this.lv_Output.Items.Count - 1;
				if (Highest > tempLineItem.Index)
				{
					nextLineItem = this.lv_Output.Items[tempLineItem.Index + 1];
				}

				this.lv_Output.Items.Remove(tempLineItem);
				this.ReturnFieldToAvailable(tempLineItem);
			}

			if (nextLineItem != null)
			{
				nextLineItem.Selected = true;
				this.lv_Output.Focus();
			}
		}

		/// <summary>
		/// Empties the output list from the top, returning each item through
		/// ReturnFieldToAvailable.
		/// </summary>
		private void btnRemoveAll_Click(object sender, EventArgs e)
		{
			ListViewItem tempListViewItem1;
			while (this.lv_Output.Items.Count > 0)
			{
				tempListViewItem1 = this.lv_Output.Items[0];
				this.lv_Output.Items.Remove(tempListViewItem1);
				this.ReturnFieldToAvailable(tempListViewItem1);
			}
		}

		/// <summary>
		/// The move buttons need exactly one selected output item; otherwise they show a message
		/// captioned with ProgramName.
		/// </summary>
		private void ep_btnTop_Click(object sender, EventArgs e)
		{
			ListViewItem listViewItem;
			if (lv_Output.SelectedItems.Count != 1)
			{
				MessageBox.Show(StringTable.Lookup(128532), this.ProgramName);
				return;
			}

			if (lv_Output.SelectedItems[0].Index == 0)
			{
				return;
			}

			listViewItem = lv_Output.SelectedItems[0];
			this.lv_Output.Items.Remove(listViewItem);
			this.lv_Output.Items.Insert(0, listViewItem);
			this.lv_Output.Focus();
		}

		private void ep_btnUp_Click(object sender, EventArgs e)
		{
			ListViewItem listViewItem;
			int tempindex;
			if (lv_Output.SelectedItems.Count != 1)
			{
				MessageBox.Show(StringTable.Lookup(128560), this.ProgramName);
				return;
			}

			if (lv_Output.SelectedItems[0].Index == 0)
			{
				return;
			}

			tempindex = lv_Output.SelectedItems[0].Index;
			listViewItem = lv_Output.SelectedItems[0];
			this.lv_Output.Items.Remove(listViewItem);
			// Removing first shifts the rows above it down by none, so index - 1 is the slot just
			// above the old position.
			this.lv_Output.Items.Insert(tempindex - 1, listViewItem);
			this.lv_Output.Focus();
		}

		private void ep_btnDown_Click(object sender, EventArgs e)
		{
			ListViewItem listViewItem;
			int lowest;
			int highest;
			if (lv_Output.SelectedItems.Count != 1)
			{
				MessageBox.Show(StringTable.Lookup(128988), this.ProgramName);
				return;
			}

			lowest = lv_Output.SelectedItems[0].Index;
			highest = lv_Output.Items.Count - 1;
			if (lowest == highest)
			{
				return;
			}

			listViewItem = lv_Output.SelectedItems[0];
			this.lv_Output.Items.Remove(listViewItem);
			// After removal the old next row sits at the old index, so inserting at index + 1
			// places the item just below it. With [a, b, c], moving a gives [b, a, c].
			this.lv_Output.Items.Insert(lowest + 1, listViewItem);
			this.lv_Output.Focus();
		}

		private void ep_btnBottom_Click(object sender, EventArgs e)
		{
			ListViewItem listViewItem;
			int lowest;
			int highest;
			if (lv_Output.SelectedItems.Count != 1)
			{
				MessageBox.Show(StringTable.Lookup(129016), this.ProgramName);
				return;
			}

			lowest = lv_Output.SelectedItems[0].Index;
			highest = lv_Output.Items.Count - 1;
			if (lowest >= highest)
			{
				return;
			}

			listViewItem = lv_Output.SelectedItems[0];
			this.lv_Output.Items.Remove(listViewItem);
			// Inserting at Count after removal appends the item as the last row.
			this.lv_Output.Items.Insert(this.lv_Output.Items.Count, listViewItem);
			this.lv_Output.Focus();
		}

		/// <summary>
		/// CheckedChanged also fires when the box is cleared; the guard makes only the newly
		/// checked view rebuild.
		/// </summary>
		private void rb_SourceFields_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rb_SourceFields.Checked)
			{
				this.display_source_fields();
			}
		}

		private void rb_Transfers_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rb_Transfers.Checked)
			{
				this.display_transfer_fields();
			}
		}

		/// <summary>
		/// Rebuilds the available list so the new ordering choice takes effect.
		/// </summary>
		private void chk_OrderList_Click(object sender, EventArgs e)
		{
			this.display_available_fields();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls, with available fields on the left, output on the
		/// right and the move buttons between them. It wires the button, checkbox and radio events,
		/// and starts with rb_SourceFields checked so source view is the default.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FieldSelector));
			this.gp_Main = new GroupPanel();
			this.gp_Order = new GroupPanel();
			this.btn_MoveTop = new ButtonX();
			this.btn_MoveUp = new ButtonX();
			this.btn_MoveBottom = new ButtonX();
			this.btn_MoveDown = new ButtonX();
			this.gp_Options = new GroupPanel();
			this.chk_OrderList = new CheckBoxX();
			this.rb_Transfers = new CheckBoxX();
			this.rb_SourceFields = new CheckBoxX();
			this.btn_RemoveAll = new ButtonX();
			this.btn_RemoveSelected = new ButtonX();
			this.btn_AddAll = new ButtonX();
			this.btn_AddSelected = new ButtonX();
			this.lv_Output = new ListViewEx();
			this.col_OutputName = new ColumnHeader();
			this.col_OutputLength = new ColumnHeader();
			this.col_OutputSource = new ColumnHeader();
			this.lv_FieldDetails = new ListViewEx();
			this.col_AvailableName = new ColumnHeader();
			this.col_AvailableLength = new ColumnHeader();
			this.col_AvailableSource = new ColumnHeader();
			this.lbl_Output = new LabelX();
			this.lbl_Available = new LabelX();
			this.lbl_Instructions = new LabelX();
			this.styleManager = new StyleManager(this.components);
			this.gp_Main.SuspendLayout();
			this.gp_Order.SuspendLayout();
			this.gp_Options.SuspendLayout();
			this.SuspendLayout();
			// 
			// gp_Main
			// 
			this.gp_Main.CanvasColor = SystemColors.Control;
			this.gp_Main.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			this.gp_Main.Controls.Add(this.gp_Order);
			this.gp_Main.Controls.Add(this.gp_Options);
			this.gp_Main.Controls.Add(this.btn_RemoveAll);
			this.gp_Main.Controls.Add(this.btn_RemoveSelected);
			this.gp_Main.Controls.Add(this.btn_AddAll);
			this.gp_Main.Controls.Add(this.btn_AddSelected);
			this.gp_Main.Controls.Add(this.lv_Output);
			this.gp_Main.Controls.Add(this.lv_FieldDetails);
			this.gp_Main.Controls.Add(this.lbl_Output);
			this.gp_Main.Controls.Add(this.lbl_Available);
			this.gp_Main.Controls.Add(this.lbl_Instructions);
			this.gp_Main.Location = new Point(0, 0);
			this.gp_Main.Name = StringTable.Lookup(128932);
			this.gp_Main.Size = new Size(693, 380);
			this.gp_Main.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
			this.gp_Main.Style.BackColorGradientAngle = 90;
			this.gp_Main.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
			this.gp_Main.Style.BorderBottom = eStyleBorderType.Solid;
			this.gp_Main.Style.BorderBottomWidth = 1;
			this.gp_Main.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
			this.gp_Main.Style.BorderLeft = eStyleBorderType.Solid;
			this.gp_Main.Style.BorderLeftWidth = 1;
			this.gp_Main.Style.BorderRight = eStyleBorderType.Solid;
			this.gp_Main.Style.BorderRightWidth = 1;
			this.gp_Main.Style.BorderTop = eStyleBorderType.Solid;
			this.gp_Main.Style.BorderTopWidth = 1;
			this.gp_Main.Style.Class = "";
			this.gp_Main.Style.CornerDiameter = 4;
			this.gp_Main.Style.CornerType = eCornerType.Rounded;
			this.gp_Main.Style.TextAlignment = eStyleTextAlignment.Center;
			this.gp_Main.Style.TextColorSchemePart = eColorSchemePart.PanelText;
			this.gp_Main.Style.TextLineAlignment = eStyleTextAlignment.Near;
			this.gp_Main.StyleMouseDown.Class = "";
			this.gp_Main.StyleMouseDown.CornerType = eCornerType.Square;
			this.gp_Main.StyleMouseOver.Class = "";
			this.gp_Main.StyleMouseOver.CornerType = eCornerType.Square;
			this.gp_Main.TabIndex = 0;
			// 
			// gp_Order
			// 
			this.gp_Order.BackColor = Color.FromArgb(252, 252, 252);
			this.gp_Order.CanvasColor = SystemColors.Control;
			this.gp_Order.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			this.gp_Order.Controls.Add(this.btn_MoveTop);
			this.gp_Order.Controls.Add(this.btn_MoveUp);
			this.gp_Order.Controls.Add(this.btn_MoveBottom);
			this.gp_Order.Controls.Add(this.btn_MoveDown);
			this.gp_Order.Location = new Point(419, 324);
			this.gp_Order.Name = StringTable.Lookup(128936);
			this.gp_Order.Size = new Size(268, 47);
			this.gp_Order.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
			this.gp_Order.Style.BackColorGradientAngle = 90;
			this.gp_Order.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
			this.gp_Order.Style.BorderBottom = eStyleBorderType.Solid;
			this.gp_Order.Style.BorderBottomWidth = 1;
			this.gp_Order.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
			this.gp_Order.Style.BorderLeft = eStyleBorderType.Solid;
			this.gp_Order.Style.BorderLeftWidth = 1;
			this.gp_Order.Style.BorderRight = eStyleBorderType.Solid;
			this.gp_Order.Style.BorderRightWidth = 1;
			this.gp_Order.Style.BorderTop = eStyleBorderType.Solid;
			this.gp_Order.Style.BorderTopWidth = 1;
			this.gp_Order.Style.Class = "";
			this.gp_Order.Style.CornerDiameter = 4;
			this.gp_Order.Style.CornerType = eCornerType.Rounded;
			this.gp_Order.Style.TextAlignment = eStyleTextAlignment.Center;
			this.gp_Order.Style.TextColorSchemePart = eColorSchemePart.PanelText;
			this.gp_Order.Style.TextLineAlignment = eStyleTextAlignment.Near;
			this.gp_Order.StyleMouseDown.Class = "";
			this.gp_Order.StyleMouseDown.CornerType = eCornerType.Square;
			this.gp_Order.StyleMouseOver.Class = "";
			this.gp_Order.StyleMouseOver.CornerType = eCornerType.Square;
			this.gp_Order.TabIndex = 16;
			this.gp_Order.Text = StringTable.Lookup(128846);
			// 
			// btn_MoveTop
			// 
			this.btn_MoveTop.AccessibleRole = AccessibleRole.PushButton;
			this.btn_MoveTop.ColorTable = eButtonColor.OrangeWithBackground;
			this.btn_MoveTop.Image = (Image)resources.GetObject(StringTable.Lookup(128861));
			this.btn_MoveTop.ImageFixedSize = new Size(40, 32);
			this.btn_MoveTop.Location = new Point(17, 3);
			this.btn_MoveTop.Name = StringTable.Lookup(128895);
			this.btn_MoveTop.Size = new Size(40, 20);
			this.btn_MoveTop.Style = eDotNetBarStyle.StyleManagerControlled;
			this.btn_MoveTop.TabIndex = 0;
			this.btn_MoveTop.Tooltip = StringTable.Lookup(128787);
			this.btn_MoveTop.Click += new EventHandler(this.ep_btnTop_Click);
			// 
			// btn_MoveUp
			// 
			this.btn_MoveUp.AccessibleRole = AccessibleRole.PushButton;
			this.btn_MoveUp.ColorTable = eButtonColor.OrangeWithBackground;
			this.btn_MoveUp.Image = (Image)resources.GetObject(StringTable.Lookup(128807));
			this.btn_MoveUp.ImageFixedSize = new Size(40, 32);
			this.btn_MoveUp.Location = new Point(65, 3);
			this.btn_MoveUp.Name = StringTable.Lookup(116934);
			this.btn_MoveUp.Size = new Size(40, 20);
			this.btn_MoveUp.Style = eDotNetBarStyle.StyleManagerControlled;
			this.btn_MoveUp.TabIndex = 1;
			this.btn_MoveUp.Tooltip = StringTable.Lookup(116959);
			this.btn_MoveUp.Click += new EventHandler(this.ep_btnUp_Click);
			// 
			// btn_MoveBottom
			// 
			this.btn_MoveBottom.AccessibleRole = AccessibleRole.PushButton;
			this.btn_MoveBottom.ColorTable = eButtonColor.OrangeWithBackground;
			this.btn_MoveBottom.Image = (Image)resources.GetObject(StringTable.Lookup(116967));
			this.btn_MoveBottom.ImageFixedSize = new Size(40, 32);
			this.btn_MoveBottom.Location = new Point(209, 3);
			this.btn_MoveBottom.Name = StringTable.Lookup(116864);
			this.btn_MoveBottom.Size = new Size(40, 20);
			this.btn_MoveBottom.Style = eDotNetBarStyle.StyleManagerControlled;
			this.btn_MoveBottom.TabIndex = 3;
			this.btn_MoveBottom.Tooltip = StringTable.Lookup(116891);
			this.btn_MoveBottom.Click += new EventHandler(this.ep_btnBottom_Click);
			// 
			// btn_MoveDown
			// 
			this.btn_MoveDown.AccessibleRole = AccessibleRole.PushButton;
			this.btn_MoveDown.ColorTable = eButtonColor.OrangeWithBackground;
			this.btn_MoveDown.Image = (Image)resources.GetObject(StringTable.Lookup(116906));
			this.btn_MoveDown.ImageFixedSize = new Size(40, 32);
			this.btn_MoveDown.Location = new Point(161, 3);
			this.btn_MoveDown.Name = StringTable.Lookup(116811);
			this.btn_MoveDown.Size = new Size(40, 20);
			this.btn_MoveDown.Style = eDotNetBarStyle.StyleManagerControlled;
			this.btn_MoveDown.TabIndex = 2;
			this.btn_MoveDown.Tooltip = StringTable.Lookup(116846);
			this.btn_MoveDown.Click += new EventHandler(this.ep_btnDown_Click);
			// 
			// gp_Options
			// 
			this.gp_Options.BackColor = Color.FromArgb(252, 252, 252);
			this.gp_Options.CanvasColor = SystemColors.Control;
			this.gp_Options.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			this.gp_Options.Controls.Add(this.chk_OrderList);
			this.gp_Options.Controls.Add(this.rb_Transfers);
			this.gp_Options.Controls.Add(this.rb_SourceFields);
			this.gp_Options.Location = new Point(0, 321);
			this.gp_Options.Name = StringTable.Lookup(116848);
			this.gp_Options.Size = new Size(329, 50);
			this.gp_Options.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
			this.gp_Options.Style.BackColorGradientAngle = 90;
			this.gp_Options.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
			this.gp_Options.Style.BorderBottom = eStyleBorderType.Solid;
			this.gp_Options.Style.BorderBottomWidth = 1;
			this.gp_Options.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
			this.gp_Options.Style.BorderLeft = eStyleBorderType.Solid;
			this.gp_Options.Style.BorderLeftWidth = 1;
			this.gp_Options.Style.BorderRight = eStyleBorderType.Solid;
			this.gp_Options.Style.BorderRightWidth = 1;
			this.gp_Options.Style.BorderTop = eStyleBorderType.Solid;
			this.gp_Options.Style.BorderTopWidth = 1;
			this.gp_Options.Style.Class = "";
			this.gp_Options.Style.CornerDiameter = 4;
			this.gp_Options.Style.CornerType = eCornerType.Rounded;
			this.gp_Options.Style.TextAlignment = eStyleTextAlignment.Center;
			this.gp_Options.Style.TextColorSchemePart = eColorSchemePart.PanelText;
			this.gp_Options.Style.TextLineAlignment = eStyleTextAlignment.Near;
			this.gp_Options.StyleMouseDown.Class = "";
			this.gp_Options.StyleMouseDown.CornerType = eCornerType.Square;
			this.gp_Options.StyleMouseOver.Class = "";
			this.gp_Options.StyleMouseOver.CornerType = eCornerType.Square;
			this.gp_Options.TabIndex = 15;
			this.gp_Options.Text = StringTable.Lookup(116748);
			// 
			// chk_OrderList
			// 
			this.chk_OrderList.BackgroundStyle.Class = "";
			this.chk_OrderList.BackgroundStyle.CornerType = eCornerType.Square;
			this.chk_OrderList.Location = new Point(252, 3);
			this.chk_OrderList.Name = StringTable.Lookup(116745);
			this.chk_OrderList.Size = new Size(68, 23);
			this.chk_OrderList.Style = eDotNetBarStyle.StyleManagerControlled;
			this.chk_OrderList.TabIndex = 2;
			this.chk_OrderList.Text = StringTable.Lookup(116754);
			this.chk_OrderList.Click += new EventHandler(this.chk_OrderList_Click);
			// 
			// rb_Transfers
			// 
			this.rb_Transfers.BackgroundStyle.Class = "";
			this.rb_Transfers.BackgroundStyle.CornerType = eCornerType.Square;
			this.rb_Transfers.CheckBoxStyle = eCheckBoxStyle.RadioButton;
			this.rb_Transfers.Location = new Point(136, 3);
			this.rb_Transfers.Name = StringTable.Lookup(117150);
			this.rb_Transfers.Size = new Size(66, 23);
			this.rb_Transfers.Style = eDotNetBarStyle.StyleManagerControlled;
			this.rb_Transfers.TabIndex = 1;
			this.rb_Transfers.Text = StringTable.Lookup(117165);
			this.rb_Transfers.CheckedChanged += new EventHandler(this.rb_Transfers_CheckedChanged);
			// 
			// rb_SourceFields
			// 
			this.rb_SourceFields.BackgroundStyle.Class = "";
			this.rb_SourceFields.BackgroundStyle.CornerType = eCornerType.Square;
			this.rb_SourceFields.CheckBoxStyle = eCheckBoxStyle.RadioButton;
			this.rb_SourceFields.Checked = true;
			this.rb_SourceFields.CheckState = CheckState.Checked;
			this.rb_SourceFields.CheckValue = StringTable.Lookup(117172);
			this.rb_SourceFields.Location = new Point(20, 3);
			this.rb_SourceFields.Name = StringTable.Lookup(117176);
			this.rb_SourceFields.Size = new Size(66, 23);
			this.rb_SourceFields.Style = eDotNetBarStyle.StyleManagerControlled;
			this.rb_SourceFields.TabIndex = 0;
			this.rb_SourceFields.Text = StringTable.Lookup(117066);
			this.rb_SourceFields.CheckedChanged += new EventHandler(this.rb_SourceFields_CheckedChanged);
			// 
			// btn_RemoveAll
			// 
			this.btn_RemoveAll.AccessibleRole = AccessibleRole.PushButton;
			this.btn_RemoveAll.ColorTable = eButtonColor.OrangeWithBackground;
			this.btn_RemoveAll.Location = new Point(335, 197);
			this.btn_RemoveAll.Name = StringTable.Lookup(117114);
			this.btn_RemoveAll.Size = new Size(75, 23);
			this.btn_RemoveAll.Style = eDotNetBarStyle.StyleManagerControlled;
			this.btn_RemoveAll.TabIndex = 14;
			this.btn_RemoveAll.Text = StringTable.Lookup(117391);
			this.btn_RemoveAll.Tooltip = StringTable.Lookup(117386);
			this.btn_RemoveAll.Click += new EventHandler(this.btnRemoveAll_Click);
			// 
			// btn_RemoveSelected
			// 
			this.btn_RemoveSelected.AccessibleRole = AccessibleRole.PushButton;
			this.btn_RemoveSelected.ColorTable = eButtonColor.OrangeWithBackground;
			this.btn_RemoveSelected.Location = new Point(335, 168);
			this.btn_RemoveSelected.Name = StringTable.Lookup(117435);
			this.btn_RemoveSelected.Size = new Size(75, 23);
			this.btn_RemoveSelected.Style = eDotNetBarStyle.StyleManagerControlled;
			this.btn_RemoveSelected.TabIndex = 13;
			this.btn_RemoveSelected.Text = StringTable.Lookup(117252);
			this.btn_RemoveSelected.Tooltip = StringTable.Lookup(117254);
			this.btn_RemoveSelected.Click += new EventHandler(this.btnRemove_Click);
			// 
			// btn_AddAll
			// 
			this.btn_AddAll.AccessibleRole = AccessibleRole.PushButton;
			this.btn_AddAll.ColorTable = eButtonColor.OrangeWithBackground;
			this.btn_AddAll.Location = new Point(335, 115);
			this.btn_AddAll.Name = StringTable.Lookup(117271);
			this.btn_AddAll.Size = new Size(75, 23);
			this.btn_AddAll.Style = eDotNetBarStyle.StyleManagerControlled;
			this.btn_AddAll.TabIndex = 12;
			this.btn_AddAll.Text = StringTable.Lookup(117281);
			this.btn_AddAll.Tooltip = StringTable.Lookup(117292);
			this.btn_AddAll.Click += new EventHandler(this.btnSelectAll_Click);
			// 
			// btn_AddSelected
			// 
			this.btn_AddSelected.AccessibleRole = AccessibleRole.PushButton;
			this.btn_AddSelected.ColorTable = eButtonColor.OrangeWithBackground;
			this.btn_AddSelected.Location = new Point(335, 86);
			this.btn_AddSelected.Name = StringTable.Lookup(117300);
			this.btn_AddSelected.Size = new Size(75, 23);
			this.btn_AddSelected.Style = eDotNetBarStyle.StyleManagerControlled;
			this.btn_AddSelected.TabIndex = 11;
			this.btn_AddSelected.Text = StringTable.Lookup(117699);
			this.btn_AddSelected.Tooltip = StringTable.Lookup(117742);
			this.btn_AddSelected.Click += new EventHandler(this.btnSelected_Click);
			// 
			// lv_Output
			// 
			this.lv_Output.Border.Class = StringTable.Lookup(117756);
			this.lv_Output.Border.CornerType = eCornerType.Square;
			this.lv_Output.Columns.AddRange(new ColumnHeader[] { this.col_OutputName, this.col_OutputLength, this.col_OutputSource });
			this.lv_Output.FullRowSelect = true;
			this.lv_Output.Location = new Point(416, 77);
			this.lv_Output.Name = StringTable.Lookup(117635);
			this.lv_Output.Size = new Size(268, 238);
			this.lv_Output.TabIndex = 10;
			this.lv_Output.UseCompatibleStateImageBehavior = false;
			this.lv_Output.View = View.Details;
			// 
			// col_OutputName
			// 
			this.col_OutputName.Text = StringTable.Lookup(117660);
			this.col_OutputName.Width = 85;
			// 
			// col_OutputLength
			// 
			this.col_OutputLength.Text = StringTable.Lookup(117658);
			this.col_OutputLength.TextAlign = HorizontalAlignment.Right;
			this.col_OutputLength.Width = 40;
			// 
			// col_OutputSource
			// 
			this.col_OutputSource.Text = StringTable.Lookup(117670);
			this.col_OutputSource.Width = 120;
			// 
			// lv_FieldDetails
			// 
			this.lv_FieldDetails.Border.Class = StringTable.Lookup(117756);
			this.lv_FieldDetails.Border.CornerType = eCornerType.Square;
			this.lv_FieldDetails.Columns.AddRange(new ColumnHeader[] { this.col_AvailableName, this.col_AvailableLength, this.col_AvailableSource });
			this.lv_FieldDetails.FullRowSelect = true;
			this.lv_FieldDetails.Location = new Point(0, 77);
			this.lv_FieldDetails.Name = StringTable.Lookup(117680);
			this.lv_FieldDetails.Size = new Size(329, 238);
			this.lv_FieldDetails.TabIndex = 9;
			this.lv_FieldDetails.UseCompatibleStateImageBehavior = false;
			this.lv_FieldDetails.View = View.Details;
			// 
			// col_AvailableName
			// 
			this.col_AvailableName.Text = StringTable.Lookup(117660);
			this.col_AvailableName.Width = 85;
			// 
			// col_AvailableLength
			// 
			this.col_AvailableLength.Text = StringTable.Lookup(117658);
			this.col_AvailableLength.TextAlign = HorizontalAlignment.Right;
			this.col_AvailableLength.Width = 40;
			// 
			// col_AvailableSource
			// 
			this.col_AvailableSource.Text = StringTable.Lookup(117670);
			this.col_AvailableSource.Width = 186;
			// 
			// lbl_Output
			// 
			this.lbl_Output.BackColor = Color.FromArgb(252, 252, 252);
			this.lbl_Output.BackgroundStyle.Class = "";
			this.lbl_Output.BackgroundStyle.CornerType = eCornerType.Square;
			this.lbl_Output.Location = new Point(416, 48);
			this.lbl_Output.Name = StringTable.Lookup(117588);
			this.lbl_Output.Size = new Size(265, 23);
			this.lbl_Output.TabIndex = 4;
			this.lbl_Output.Text = StringTable.Lookup(117614);
			this.lbl_Output.TextAlignment = StringAlignment.Center;
			// 
			// lbl_Available
			// 
			this.lbl_Available.BackColor = Color.FromArgb(252, 252, 252);
			this.lbl_Available.BackgroundStyle.Class = "";
			this.lbl_Available.BackgroundStyle.CornerType = eCornerType.Square;
			this.lbl_Available.Location = new Point(0, 47);
			this.lbl_Available.Name = StringTable.Lookup(117509);
			this.lbl_Available.Size = new Size(290, 23);
			this.lbl_Available.TabIndex = 3;
			this.lbl_Available.Text = StringTable.Lookup(117541);
			this.lbl_Available.TextAlignment = StringAlignment.Center;
			// 
			// lbl_Instructions
			// 
			this.lbl_Instructions.BackColor = Color.FromArgb(255, 255, 192);
			this.lbl_Instructions.BackgroundStyle.Class = "";
			this.lbl_Instructions.BackgroundStyle.CornerType = eCornerType.Square;
			this.lbl_Instructions.Dock = DockStyle.Top;
			this.lbl_Instructions.Location = new Point(0, 0);
			this.lbl_Instructions.Name = StringTable.Lookup(117901);
			this.lbl_Instructions.Size = new Size(687, 41);
			this.lbl_Instructions.TabIndex = 1;
			this.lbl_Instructions.Text = StringTable.Lookup(117944);
			this.lbl_Instructions.TextAlignment = StringAlignment.Center;
			// 
			// styleManager
			// 
			this.styleManager.ManagerStyle = eStyle.Windows7Blue;
			this.styleManager.MetroColorParameters = new MetroColorGeneratorParameters(Color.White, Color.FromArgb(255, 163, 26));
			// 
			// FieldSelector
			// 
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.gp_Main);
			this.Name = StringTable.Lookup(118245);
			this.Size = new Size(693, 380);
			this.gp_Main.ResumeLayout(false);
			this.gp_Order.ResumeLayout(false);
			this.gp_Options.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Compares two ListViewItems by their int Tags, lower first; a null or non-int Tag makes
		/// the cast throw.
		/// </summary>
		internal class ItemComparer : IComparer
		{
			public ItemComparer()
			{
			}

			public int Compare(object x, object y)
			{
				ListViewItem firstItem = (ListViewItem)x;
				ListViewItem secondItem = (ListViewItem)y;
				int firstPosition = (int)firstItem.Tag;
				int secondPosition = (int)secondItem.Tag;
				if (firstPosition > secondPosition)
				{
					return 1;
				}

				if (secondPosition > firstPosition)
				{
					return -1;
				}

				return 0;
			}
		}

		/// <summary>
		/// Three sort states with explicit values 0, 1 and 2.
		/// </summary>
		private enum SortMode : int
		{
			Default = 0,
			Ascending = 1,
			Descending = 2,
		}
	}
}
