/*
 * Lets a user lay fixed-width fields over sample records of a file. Each grid row holds a field
 * name, a 1-based start position, a length and the sample text that the field covers.
 * SetInputFileDefinition stores a definition, opens a reader on its file through the navigator and
 * builds one row per defined field; moving between records only refreshes each row's sample text.
 * Length edits, the Increase, Decrease and Delete buttons and clicks in the data column move
 * characters between neighbouring rows and shift start positions to match. UpdateFileDefinition
 * then writes the rows back into the definition's field list and reopens the reader at the same
 * record, so the reader sees each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.TSBdataReader;
using SydaVan.Winforms.Designer.UserControls;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
    public class ucFixedFieldDelimited : UserControl
    {
        #region Local Variables

        /// <summary>
        /// Rows bound to dgFields, in file order. The editing methods keep each row's StartIndex
        /// equal to the previous row's StartIndex plus its Length, with the first row starting at
        /// 1. Data is the sample text the row covers and can be shorter than Length until it is
        /// padded.
        /// </summary>
        private BindingList<FixedFieldDelimitedDataRow> m_fieldsCollection
            = new BindingList<FixedFieldDelimitedDataRow>();
        /// <summary>
        /// Definition whose field list is rebuilt from the rows by UpdateFileDefinition.
        /// SetInputFileDefinition replaces the whole object.
        /// </summary>
        private FileDefinitionInput m_inputFileDefinition
            = new FileDefinitionInput();
        /// <summary>
        /// Set by SetFieldLength when the last row's length is edited to zero; dgFields_CellEndEdit
        /// clears it and removes that row.
        /// </summary>
        private bool m_removeLastFieldPending = false;

        #endregion

        public ucFixedFieldDelimited()
        {
            InitializeComponent();
        }

        #region Implemented Interface
        /// <summary>
        /// Performs no checks: it always succeeds with an empty reason.
        /// </summary>
        public bool DefinitionOK(out string reasonWhyNot)
        {
            reasonWhyNot = "";
            return true;
        }

        /// <summary>
        /// Adds a row after the current last one. It does not touch the file definition, so a
        /// caller must run UpdateFileDefinition for the reader to see it. On any exception it shows
        /// a message and returns null.
        /// </summary>
        public FixedFieldDelimitedDataRow AppendField(string field, int len, string data)
        {
            FixedFieldDelimitedDataRow ffddr = null;
            try
            {
                int startIndex = 1;
                if (this.m_fieldsCollection.Count > 0)
                {
                    FixedFieldDelimitedDataRow lastRow = m_fieldsCollection[m_fieldsCollection.Count - 1];
                    // The new field starts right after the last one. For example, a last row at
                    // start 4 with length 5 gives start 9.
                    startIndex = lastRow.StartIndex + lastRow.Length;
                }

                ffddr = new FixedFieldDelimitedDataRow(field, startIndex, len, "FixedFieldDelimited", data);

                this.m_fieldsCollection.Add(ffddr);
            }
            catch (Exception)
            {
                MessageBox.Show("AppendField");
                ffddr = null;

            }
            return ffddr;

        }

        /// <summary>
        /// Refreshes only the Data of the existing rows from a record, matched by position. Names,
        /// starts and lengths stay as they are. Rows beyond the record's field count get empty
        /// data. A null record leaves the rows unchanged.
        /// </summary>
        public void DisplayData(DataRecord record)
        {
            try
            {
                if(record == null)
                {
                    return;
                }

                for (int i = 0; i < this.m_fieldsCollection.Count; i++)
                {
                    if (i < record.Fields.Count)
                    {
                        // When the Spaced button is checked, spaces are shown as '-' in the sample
                        // text. The string keeps its length, so the characters still line up with
                        // the field lengths.
                        if (this.pankSpacedDelimited.Checked == true)
                        {
                            m_fieldsCollection[i].Data = Convert.ToString(record[i]).Replace(' ', '-');
                        }
                        else
                        {
                            m_fieldsCollection[i].Data = Convert.ToString(record[i]);
                        }
                    }
                    else
                    {
                        m_fieldsCollection[i].Data = "";
                    }
                }
            }
            catch
            {
                MessageBox.Show("DisplayData");
            }
        }

        /// <summary>
        /// Rebuilds every row from the definition's field list. Starts are accumulated from 1; for
        /// example, lengths 3 and 5 give starts 1 and 4. When displayData is true, each field's
        /// sample is taken from the record at the same position, so the record needs at least as
        /// many fields as the definition.
        /// </summary>
        public void DisplayRecord(
            DataRecord record,
            bool displayData)
        {
            try
            {
                this.m_fieldsCollection.Clear();
                int startIndex = 1;
                int fieldIndex = 0;

                // make a temporary collection of Fields
                FileDefinitionFieldCollection fileDefinitionFieldCollection;
                fileDefinitionFieldCollection = m_inputFileDefinition.fields;

                //cycle through fieldCollection, adding a new row
                // to the collection for each displayed length..
                foreach (FileDefinitionField field in fileDefinitionFieldCollection)
                {
                    FixedFieldDelimitedDataRow ffddr;
                    if (displayData == true)
                    {
                        ffddr = new FixedFieldDelimitedDataRow(field.name, startIndex, field.Length, "FixedFieldDelimited",
                                record.Fields[fieldIndex]);
                    }
                    else
                    {
                        ffddr = new FixedFieldDelimitedDataRow(field.name, startIndex, field.Length, "FixedFieldDelimited",
                                "");
                    }

                    fieldIndex++;
                    startIndex = startIndex + field.Length;
                    m_fieldsCollection.Add(ffddr);
                }

                // The grid is detached before rebinding, so it regenerates its columns from the
                // row type.
                dgFields.DataSource = null;

                BindingSource bindingSource = new BindingSource();
                bindingSource.DataSource = m_fieldsCollection;
                this.dgFields.DataSource = bindingSource;

                // only the length column may be edited
                this.dgFields.Columns[0].ReadOnly = true;
                // Column 2 is the length column; dgFields_CellValidating and SetFieldLength handle
                // edits to it. Column 4 is the data column that dgFields_MouseClick uses for
                // splitting.
                this.dgFields.Columns[1].ReadOnly = true;
                this.dgFields.Columns[2].ReadOnly = false;
                this.dgFields.Columns[3].ReadOnly = true;
                this.dgFields.Columns[4].ReadOnly = true;
            }
            catch
            {
                MessageBox.Show("DisplayRecord");
            }
        }

        /// <summary>
        /// Needs a non-empty file path. It points the navigator at a new reader on the file, moves
        /// to the first record and builds the rows from that record. Any failure is reported with
        /// the path when there is one.
        /// </summary>
        public void DisplayFileDefinition(bool displayData)
        {
            CysalinDataReader cysalin = null;

            if (m_inputFileDefinition.filepath == null)
            {
                return;
            }

            if (m_inputFileDefinition.filepath == "")
            {
                return;
            }

            try
            {
                this.dgFields.DataSource = null;
                // The grid is unbound before its rows are cleared, because rows of a bound grid
                // cannot be cleared directly.
                this.dgFields.Rows.Clear();

                cysalin = new CysalinDataReader(m_inputFileDefinition.filepath, m_inputFileDefinition);
                this.navigator.SetTheFileReader(cysalin);
                this.navigator.GoFirst();

                this.DisplayRecord(this.navigator.CurrentRecord, displayData);
            }
            catch
            {
                if (m_inputFileDefinition == null)
                {
                    MessageBox.Show("DisplayFileDefinition");
                }
                else
                {
                    if (m_inputFileDefinition.filepath != null)
                    {
                        MessageBox.Show("DisplayFileDefinition: " + m_inputFileDefinition.filepath);
                    }
                    else
                    {
                        MessageBox.Show("DisplayFileDefinition");
                    }
                }
            }
        }
        #endregion
        #region PropertyImplementation

        public FileDefinitionInput InputFileDefinition
        {
            get
            {
                return m_inputFileDefinition;
            }
        }

        /// <summary>
        /// Stores the definition and displays it only when it has a non-empty file path. The
        /// argument passed is therefore always true, so the first record's data is shown.
        /// </summary>
        public void SetInputFileDefinition(FileDefinitionInput inputFileDefinition)
        {
            this.m_inputFileDefinition = inputFileDefinition;

            if (m_inputFileDefinition != null && m_inputFileDefinition.filepath != null && m_inputFileDefinition.filepath != "")
            {
                this.DisplayFileDefinition(m_inputFileDefinition.filepath != "");
            }

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// True when rowIndex is the last row. For an empty collection only -1 matches.
        /// </summary>
        private bool LastElement(int rowIndex)
        {
            try
            {
                return (rowIndex == this.m_fieldsCollection.Count - 1);
            }
            catch
            {
                MessageBox.Show("LastElement");
                return false;
            }

        }

        /// <summary>
        /// Returns the last character. Empty data throws.
        /// </summary>
        private string FieldChar(string field)
        {

            if (field.Length <= 0)
            {
                throw new Exception("FieldChar - zero length field");
            }

            return field.Substring(field.Length - 1, 1);
        }

        /// <summary>
        /// Builds a name not yet used in the grid's first column. The prefix is "Field", or
        /// "NewField" when the first row's name is longer than six characters. The number is one
        /// more than the highest numeric suffix found after that prefix; suffixes that fail to
        /// parse are skipped. For example, Field1, Field3 and FieldX give "Field4".
        /// </summary>
        private string NewFieldName(DataGridView dataGridView)
        {
            int highestNumber = 0;
            string prefix = "Field";

            if (dataGridView.Rows.Count > 0)
            {
                if (Convert.ToString(dataGridView.Rows[0].Cells[0].Value).Length > 6)
                {
                    prefix = "NewField";
                }
            }

            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                string value = Convert.ToString(row.Cells[0].Value);
                if (value.Length >= prefix.Length && value.Substring(0, prefix.Length) == prefix)
                {
                    try
                    {
                        int number = int.Parse(value.Substring(prefix.Length).Trim());
                        if (number > highestNumber)
                        {
                            highestNumber = number;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            highestNumber++;
            return prefix + highestNumber.ToString();
        }

        /// <summary>
        /// Copies each row's name and length into the definition's field list; start positions are
        /// not stored because they follow from order and length. It then reopens the file with the
        /// changed layout at the record the navigator was on. The record number is read before the
        /// reader is replaced, so the view stays on the same record. Errors are shown, not thrown.
        /// </summary>
        private void UpdateFileDefinition()
        {
            CysalinDataReader cysalin = null;
            FileDefinitionField fileDefinitionField = null;
            try
            {
                FileDefinitionFieldCollection fileDefinitionFieldCollection = m_inputFileDefinition.fields;
                // The list is cleared in place, so the same collection object inside the
                // definition is refilled rather than replaced.
                fileDefinitionFieldCollection.Clear();

                foreach (FixedFieldDelimitedDataRow row in this.m_fieldsCollection)
                {
                    fileDefinitionField = new FileDefinitionField();
                    fileDefinitionField.name = row.FieldName;
                    fileDefinitionField.originalName = row.FieldName;
                    fileDefinitionField.Length = row.Length;
                    m_inputFileDefinition.fields.Add(fileDefinitionField);
                }

                // reload the file with the new definition at the current record
                long recordNumber = this.navigator.GetTheFileReader().Current();
                cysalin = new CysalinDataReader(m_inputFileDefinition.filepath, m_inputFileDefinition);
                cysalin.Open();
                cysalin.GotoRecord(recordNumber);
                this.navigator.SetTheFileReader(cysalin);
            }
            catch (Exception ex)
            {
                MessageBox.Show("UpdateFileDefinition: " + ex);
            }
        }

        /// <summary>
        /// Merges the row into a neighbour so that no characters are lost. Row 0 merges into the
        /// next row; any other row merges into the previous one. The row is then removed and the
        /// definition updated. It needs at least two rows, since the neighbour is indexed directly.
        /// </summary>
        private void DeleteField(int rowIndex)
        {
            try
            {
                if (rowIndex == 0)
                {
                    this.m_fieldsCollection[rowIndex + 1].Data = this.m_fieldsCollection[rowIndex].Data + this.m_fieldsCollection[rowIndex + 1].Data;
                    this.m_fieldsCollection[rowIndex + 1].Length = this.m_fieldsCollection[rowIndex + 1].Data.Length;
                }
                else
                {
                    this.m_fieldsCollection[rowIndex - 1].Data = this.m_fieldsCollection[rowIndex - 1].Data + this.m_fieldsCollection[rowIndex].Data;
                    this.m_fieldsCollection[rowIndex - 1].Length = this.m_fieldsCollection[rowIndex - 1].Length + this.m_fieldsCollection[rowIndex].Length;
                }
                this.m_fieldsCollection.RemoveAt(rowIndex);
                this.UpdateFileDefinition();
                this.dgFields.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show("DeleteField: " + ex.Message);
            }
        }
        #endregion

        #region Field Lengths

        /// <summary>
        /// Moves the next row's first character onto the end of this row. If the next row had only
        /// that character, the next row is removed; otherwise its start moves right by one. For
        /// example, rows (1,3,"ABC") and (4,2,"DE") become (1,4,"ABCD") and (5,1,"E"). The last row
        /// has no neighbour to take from, so it only beeps.
        /// </summary>
        public void IncreaseFieldLength(int rowIndex)
        {
            // As in SetFieldLength, each sample value is first padded back to its field's length.
            foreach (FixedFieldDelimitedDataRow row in this.m_fieldsCollection)
            {
                row.Data = row.Data.PadRight(row.Length);
            }

            if (this.LastElement(rowIndex))
            {
                Console.Beep();
                return;
            }

            this.m_fieldsCollection[rowIndex].Data = this.m_fieldsCollection[rowIndex].Data
                + this.m_fieldsCollection[rowIndex + 1].Data.Substring(0, 1);
            this.m_fieldsCollection[rowIndex].Length = this.m_fieldsCollection[rowIndex].Length + 1;

            if (this.m_fieldsCollection[rowIndex + 1].Length == 1)
            {
                this.m_fieldsCollection.RemoveAt(rowIndex + 1);
                return;
            }

            this.m_fieldsCollection[rowIndex + 1].Data = this.m_fieldsCollection[rowIndex + 1].Data.Substring(1);
            this.m_fieldsCollection[rowIndex + 1].StartIndex = this.m_fieldsCollection[rowIndex + 1].StartIndex + 1;
            this.m_fieldsCollection[rowIndex + 1].Length = this.m_fieldsCollection[rowIndex + 1].Length - 1;
        }

        /// <summary>
        /// Moves this row's last character out. If there is a next row, the character goes to the
        /// front of that row. A last row of length 1 is merged into the previous row. Any other
        /// last row gets a new one-character row after it. A row left at length 1 is then removed
        /// instead of being shortened to zero.
        /// </summary>
        public void DecreaseFieldLength(int rowIndex)
        {
            // As in SetFieldLength, each sample value is first padded back to its field's length.
            foreach (FixedFieldDelimitedDataRow row in this.m_fieldsCollection)
            {
                row.Data = row.Data.PadRight(row.Length);
            }

            // The beep only signals the case. A single field of one character has no character to
            // spare and no previous field to join, so the method returns without changing it.
            if (this.m_fieldsCollection.Count <= 1)
            {
                Console.Beep();
                if (this.m_fieldsCollection[rowIndex].Length == 1)
                {
                    return;
                }
            }

            // Character that leaves this row; FieldChar throws on empty data, which the padding
            // above prevents when Length is positive.
            string text = this.FieldChar(this.m_fieldsCollection[rowIndex].Data);

            if (this.LastElement(rowIndex) == false)
            {
                this.m_fieldsCollection[rowIndex + 1].Data = text + this.m_fieldsCollection[rowIndex + 1].Data;
                this.m_fieldsCollection[rowIndex + 1].StartIndex = this.m_fieldsCollection[rowIndex + 1].StartIndex - 1;
                this.m_fieldsCollection[rowIndex + 1].Length = this.m_fieldsCollection[rowIndex + 1].Length + 1;
            }
            else if (this.m_fieldsCollection[rowIndex].Length == 1)
            {
                this.m_fieldsCollection[rowIndex - 1].Length = this.m_fieldsCollection[rowIndex - 1].Length + 1;
                this.m_fieldsCollection[rowIndex - 1].Data = this.m_fieldsCollection[rowIndex - 1].Data + this.m_fieldsCollection[rowIndex].Data;
            }
            else
            {
                string fieldName = this.NewFieldName(this.dgFields);
                // The new row covers the last position of the current field. For example, start 5
                // with length 4 gives start 8.
                int startIndex = this.m_fieldsCollection[rowIndex].StartIndex + this.m_fieldsCollection[rowIndex].Length - 1;
                FixedFieldDelimitedDataRow row = new FixedFieldDelimitedDataRow(fieldName, startIndex, 1, "FixedFieldDelimited", text);
                this.m_fieldsCollection.Add(row);
            }

            if (this.m_fieldsCollection[rowIndex].Length == 1)
            {
                this.m_fieldsCollection.RemoveAt(rowIndex);
                // When the removed row was the last one, selection moves to the new last grid row.
                if (rowIndex == this.m_fieldsCollection.Count)
                {
                    this.dgFields.Rows[rowIndex - 1].Selected = true;
                }
                return;
            }

            this.m_fieldsCollection[rowIndex].Data = this.m_fieldsCollection[rowIndex].Data.Substring(0, this.m_fieldsCollection[rowIndex].Length - 1);
            this.m_fieldsCollection[rowIndex].Length = this.m_fieldsCollection[rowIndex].Length - 1;
        }

        /// <summary>
        /// Called from dgFields_CellValidating with the typed length, before the grid commits it,
        /// so the row still holds the old Length. Zero merges or deletes the field. A larger value
        /// takes characters from the following rows, and a smaller value pushes the surplus onward.
        /// An unchanged value only refreshes the definition.
        /// </summary>
        public void SetFieldLength(int rowIndex, int length)
        {
            // A sample value can be shorter than its field (the reader trims it, or the record
            // has none), so each is padded back to its field's length before the lengths are
            // compared and characters move between fields.
            foreach (FixedFieldDelimitedDataRow row in this.m_fieldsCollection)
            {
                row.Data = row.Data.PadRight(row.Length);
            }

            if (length == 0)
            {
                // The edited row is the last one and is still being edited, so it is not removed
                // here; UpdateFileDefinition is also deferred to dgFields_CellEndEdit.
                if (this.LastElement(rowIndex) && this.m_fieldsCollection.Count > 1)
                {
                    // the last row is removed once editing has ended
                    this.m_fieldsCollection[rowIndex - 1].Data = this.m_fieldsCollection[rowIndex - 1].Data + this.m_fieldsCollection[rowIndex].Data;
                    this.m_fieldsCollection[rowIndex - 1].Length = this.m_fieldsCollection[rowIndex - 1].Length + this.m_fieldsCollection[rowIndex].Length;
                    this.m_removeLastFieldPending = true;
                    return;
                }

                if (this.m_fieldsCollection.Count > 1)
                {
                    this.DeleteField(rowIndex);
                }
                else
                {
                    // A single field cannot be deleted, so its length is restored from its padded
                    // data and written back into the cell.
                    Console.Beep();
                    this.m_fieldsCollection[rowIndex].Length = this.m_fieldsCollection[rowIndex].Data.Length;
                    this.dgFields.Rows[rowIndex].Cells[2].Value = this.m_fieldsCollection[rowIndex].Data.Length;
                    return;
                }
            }
            else if (length > this.m_fieldsCollection[rowIndex].Data.Length)
            {
                this.IncreaseFieldLength(rowIndex, length);
            }
            else if (length != this.m_fieldsCollection[rowIndex].Data.Length)
            {
                this.DecreaseFieldLength(rowIndex, length);
            }

            this.UpdateFileDefinition();
        }

        /// <summary>
        /// Grows the row to the requested length by taking characters from the following rows in
        /// order. Rows that are used up are queued for removal, and a partly used row gives up its
        /// first characters and moves its start right. The loop stops once the row's data reaches
        /// the length or the rows run out. It needs padded data, since it compares Length-based
        /// differences with Data lengths.
        /// </summary>
        public void IncreaseFieldLength(int rowIndex, int length)
        {
            if (this.LastElement(rowIndex))
            {
                Console.Beep();
                return;
            }

            int difference = length - this.m_fieldsCollection[rowIndex].Length;
            List<int> removeList = new List<int>();
            int fieldIndex = rowIndex + 1;

            // Example: lengths 3, 2 and 4, with row 0 set to 7, give a difference of 4. Row 1 (2
            // chars) is consumed whole, leaving a difference of 2. Row 2 gives 2 chars, moving
            // from start 6 to 8 with length 2.
            for (; fieldIndex < this.m_fieldsCollection.Count && this.m_fieldsCollection[rowIndex].Data.Length < length; fieldIndex++)
            {
                if (this.m_fieldsCollection[fieldIndex].Length > difference)
                {
                    this.m_fieldsCollection[rowIndex].Data = this.m_fieldsCollection[rowIndex].Data + this.m_fieldsCollection[fieldIndex].Data.Substring(0, difference);
                    this.m_fieldsCollection[fieldIndex].Data = this.m_fieldsCollection[fieldIndex].Data.Substring(difference);
                    this.m_fieldsCollection[fieldIndex].StartIndex = this.m_fieldsCollection[fieldIndex].StartIndex + difference;
                    this.m_fieldsCollection[fieldIndex].Length = this.m_fieldsCollection[fieldIndex].Length - difference;
                    continue;
                }

                this.m_fieldsCollection[rowIndex].Data = this.m_fieldsCollection[rowIndex].Data + this.m_fieldsCollection[fieldIndex].Data;
                difference = difference - this.m_fieldsCollection[fieldIndex].Length;
                removeList.Add(fieldIndex);
            }

            // Length is taken from the data, so a request beyond the end of the file's layout
            // stops at what the following rows held.
            this.m_fieldsCollection[rowIndex].Length = this.m_fieldsCollection[rowIndex].Data.Length;

            if (removeList.Count <= 0)
            {
                return;
            }

            if (removeList.Count == 1)
            {
                this.m_fieldsCollection.RemoveAt(removeList[0]);
                return;
            }

            // With several rows to drop, the kept rows are collected and re-added, because
            // removing by index one at a time would shift the later indexes in removeList.
            List<FixedFieldDelimitedDataRow> keptRows = new List<FixedFieldDelimitedDataRow>();
            for (int i = 0; i < this.m_fieldsCollection.Count; i++)
            {
                if (!removeList.Contains(i))
                {
                    keptRows.Add(this.m_fieldsCollection[i]);
                }
            }

            this.m_fieldsCollection.Clear();

            for (int i = 0; i < keptRows.Count; i++)
            {
                this.m_fieldsCollection.Add(keptRows[i]);
            }
        }

        /// <summary>
        /// Shortens the row to length and hands the cut-off tail on. The next row receives the tail
        /// at its front and moves its start left by the same amount. The last row instead gets a
        /// new row after it. For example, (1,5,"ABCDE") set to 3 moves "DE" onto a next row at
        /// start 6, which becomes start 4.
        /// </summary>
        public void DecreaseFieldLength(int rowIndex, int length)
        {
            int difference = this.m_fieldsCollection[rowIndex].Length - length;

            if (difference <= 0)
            {
                return;
            }

            // Substring(length) needs Data to be at least length long; callers pad it first.
            string text = this.m_fieldsCollection[rowIndex].Data.Substring(length);

            if (this.LastElement(rowIndex) == false)
            {
                this.m_fieldsCollection[rowIndex + 1].Data = text + this.m_fieldsCollection[rowIndex + 1].Data;
                this.m_fieldsCollection[rowIndex + 1].StartIndex = this.m_fieldsCollection[rowIndex + 1].StartIndex - difference;
                this.m_fieldsCollection[rowIndex + 1].Length = this.m_fieldsCollection[rowIndex + 1].Length + difference;
            }
            else
            {
                string fieldName = this.NewFieldName(this.dgFields);
                int startIndex = this.m_fieldsCollection[rowIndex].StartIndex + length;
                FixedFieldDelimitedDataRow row = new FixedFieldDelimitedDataRow(fieldName, startIndex, this.m_fieldsCollection[rowIndex].Length - length, "FixedFieldDelimited", text);
                this.m_fieldsCollection.Add(row);
            }

            this.m_fieldsCollection[rowIndex].Data = this.m_fieldsCollection[rowIndex].Data.Substring(0, length);
            this.m_fieldsCollection[rowIndex].Length = length;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Widening and narrowing by one are driven by the first selected row, and the file
        /// definition is rebuilt after each change.
        /// </summary>
        private void btnIncreaseWidth_Click(object sender, EventArgs e)
        {
            if (this.dgFields.SelectedRows.Count <= 0)
            {
                return;
            }
            this.IncreaseFieldLength(this.dgFields.SelectedRows[0].Index);
            this.UpdateFileDefinition();
        }

        private void btnDecreaseWidth_Click(object sender, EventArgs e)
        {
            if (this.dgFields.SelectedRows.Count <= 0)
            {
                return;
            }
            this.DecreaseFieldLength(this.dgFields.SelectedRows[0].Index);
            this.UpdateFileDefinition();
        }

        private void pankSpacedDelimited_CheckedChanged(object sender, EventArgs e)
        {
            this.DisplayData(this.navigator.CurrentRecord);
        }

        /// <summary>
        /// A left click inside a data cell splits that field at the clicked character. Everything
        /// from that character onward becomes a new row inserted directly after it, with a
        /// generated name.
        /// </summary>
        private void dgFields_MouseClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hitTest = this.dgFields.HitTest(e.X, e.Y);

            // only clicks on the data column split a field
            if (hitTest.ColumnIndex != 4)
            {
                return;
            }

            // RowIndex is -1 on the header row.
            if (!(hitTest.ColumnIndex >= 0 & hitTest.RowIndex >= 0))
            {
                return;
            }

            if (e.X <= hitTest.ColumnX)
            {
                return;
            }

            // Converts the click's pixel offset inside the column into a character index at a
            // fixed 7 pixels per character. For example, a click 30 pixels right of ColumnX gives
            // (30 - 2) / 7 = 4, so the split happens before the fifth character.
            int charIndex = (e.X - (hitTest.ColumnX + 1) - 1) / 7;
            string data = Convert.ToString(this.dgFields[hitTest.ColumnIndex, hitTest.RowIndex].Value);

            if (charIndex > data.Length - 1)
            {
                Console.Beep();
                return;
            }

            // A split at index 0 would leave the original field empty, so clicks on the first
            // character do nothing.
            if (charIndex <= 0)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            string fieldName = this.NewFieldName(this.dgFields);
            int startIndex = this.m_fieldsCollection[hitTest.RowIndex].StartIndex + charIndex;
            // For example, a field at start 10 with length 8 clicked at index 4 gets a new row at
            // start 14 with length 4, and keeps length 4 itself.
            int length = this.m_fieldsCollection[hitTest.RowIndex].Length - charIndex;
            string text = data.Substring(charIndex);
            FixedFieldDelimitedDataRow row = new FixedFieldDelimitedDataRow(fieldName, startIndex, length, "FixedFieldDelimited", text);

            this.m_fieldsCollection.Insert(hitTest.RowIndex + 1, row);
            this.m_fieldsCollection[hitTest.RowIndex].Data = this.m_fieldsCollection[hitTest.RowIndex].Data.Substring(0, charIndex);
            this.m_fieldsCollection[hitTest.RowIndex].Length = this.m_fieldsCollection[hitTest.RowIndex].Length - length;
            this.UpdateFileDefinition();

            if (this.m_fieldsCollection[hitTest.RowIndex].Data.Length == 0)
            {
                MessageBox.Show(string.Format("Field {0} has no data for length {1}", hitTest.RowIndex, this.m_fieldsCollection[hitTest.RowIndex].Length));
            }

            if (this.m_fieldsCollection[hitTest.RowIndex + 1].Data.Length == 0)
            {
                MessageBox.Show(string.Format("Field {0} has no data for length {1}", hitTest.RowIndex + 1, this.m_fieldsCollection[hitTest.RowIndex + 1].Length));
            }
        }

        /// <summary>
        /// Merges the selected row into the previous one, adding its data and length, and removes
        /// it. The first row has no previous row, so it only beeps.
        /// </summary>
        private void btnDelField_Click(object sender, EventArgs e)
        {
            if (this.dgFields.SelectedRows.Count == 0)
            {
                Console.Beep();
                return;
            }

            DataGridViewRow selectedRow = this.dgFields.SelectedRows[0];

            if (selectedRow.Index == 0)
            {
                Console.Beep();
                return;
            }

            int previousIndex = selectedRow.Index - 1;
            this.m_fieldsCollection[previousIndex].Data = this.m_fieldsCollection[previousIndex].Data + this.m_fieldsCollection[selectedRow.Index].Data;
            this.m_fieldsCollection[previousIndex].Length = this.m_fieldsCollection[previousIndex].Length + this.m_fieldsCollection[selectedRow.Index].Length;
            this.m_fieldsCollection.RemoveAt(selectedRow.Index);
            this.UpdateFileDefinition();
        }

        /// <summary>
        /// Navigation keeps the current layout and refreshes only each row's sample text.
        /// </summary>
        private void navigator_Navigated(object sender, CYSALINNavigatedEventArgs e)
        {
            this.DisplayData(e.Row);
        }

        /// <summary>
        /// Runs before the grid commits the edited value. A value that is not a whole number, or is
        /// negative, cancels the edit and keeps the editor open with an error. Otherwise the new
        /// length is applied to the rows at once.
        /// </summary>
        private void dgFields_CellValidating(object sender,
        System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                // Validate amendments to the length only.
                if (e.ColumnIndex != 2)
                {
                    return;
                }

                DataGridViewRow row = this.dgFields.Rows[e.RowIndex];
                row.ErrorText = "";

                if (this.dgFields.Rows[e.RowIndex].IsNewRow)
                {
                    return;
                }

                // check new value is an int
                int iNum;
                bool bIntegerTest = Int32.TryParse(Convert.ToString(e.FormattedValue), out iNum);

                if (bIntegerTest == false || iNum < 0)
                {
                    e.Cancel = true;
                    this.dgFields.Rows[e.RowIndex].ErrorText = "The field length must be a whole number";
                    return;
                }

                this.SetFieldLength(e.RowIndex, iNum);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("dgFields_CellValidating" + ex.Message);

            }
        }

        /// <summary>
        /// Finishes work that could not be done during validation. It resets a sole field whose
        /// cell still reads "0" after the commit, and it removes the last row merged away by
        /// SetFieldLength, then refreshes the definition.
        /// </summary>
        private void dgFields_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 2 && e.RowIndex == 0)
                {
                    if (this.m_fieldsCollection.Count == 1
                        && Convert.ToString(this.dgFields.Rows[0].Cells[2].Value) == "0")
                    {
                        this.m_fieldsCollection[0].Length = this.m_fieldsCollection[0].Data.Length;
                        this.dgFields.Rows[0].Cells[2].Value = this.m_fieldsCollection[0].Data.Length;
                        this.UpdateFileDefinition();
                    }
                }

                if (this.m_removeLastFieldPending)
                {
                    this.m_removeLastFieldPending = false;
                    // The row removed is the grid's last one, which is the row SetFieldLength
                    // merged into its predecessor.
                    this.m_fieldsCollection.RemoveAt(this.dgFields.Rows.Count - 1);
                    this.UpdateFileDefinition();
                    this.dgFields.Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("dgFields_CellEndEdit: " + ex.Message);
            }
        }

        private void dgFields_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tool panel, navigator, buttons and grid and wires their events to the
        /// handlers above. The grid allows full-row selection only and no user-added or
        /// user-deleted rows.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pankTools = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.navigator = new SydaVan.Winforms.Designer.UserControls.CYSALINNavigator();
            this.pankSpacedDelimited = new DevComponents.DotNetBar.ButtonX();
            this.btnDelField = new DevComponents.DotNetBar.ButtonX();
            this.btnDecreaseWidth = new DevComponents.DotNetBar.ButtonX();
            this.btnIncreaseWidth = new DevComponents.DotNetBar.ButtonX();
            this.delimiterString = new DevComponents.DotNetBar.LabelX();
            this.uiMainFixedFieldDelimitedSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.dgFields = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.pankTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).BeginInit();
            this.SuspendLayout();
            // 
            // pankTools
            // 
            this.pankTools.CanvasColor = System.Drawing.SystemColors.Control;
            this.pankTools.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pankTools.Controls.Add(this.navigator);
            this.pankTools.Controls.Add(this.pankSpacedDelimited);
            this.pankTools.Controls.Add(this.btnDelField);
            this.pankTools.Controls.Add(this.btnDecreaseWidth);
            this.pankTools.Controls.Add(this.btnIncreaseWidth);
            this.pankTools.Controls.Add(this.delimiterString);
            this.pankTools.Dock = System.Windows.Forms.DockStyle.Top;
            this.pankTools.Location = new System.Drawing.Point(0, 0);
            this.pankTools.Name = "pankTools";
            this.pankTools.Size = new System.Drawing.Size(500, 130);
            // 
            // 
            // 
            this.pankTools.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pankTools.Style.BackColorGradientAngle = 90;
            this.pankTools.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pankTools.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.pankTools.Style.BorderBottomWidth = 1;
            this.pankTools.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pankTools.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.pankTools.Style.BorderLeftWidth = 1;
            this.pankTools.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.pankTools.Style.BorderRightWidth = 1;
            this.pankTools.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.pankTools.Style.BorderTopWidth = 1;
            this.pankTools.Style.CornerDiameter = 4;
            this.pankTools.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.pankTools.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.pankTools.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pankTools.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.pankTools.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.pankTools.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pankTools.TabIndex = 0;
            this.pankTools.Text = "Create Fixed/Delimited";
            // 
            // navigator
            // 
            this.navigator.BackColor = System.Drawing.Color.Transparent;
            this.navigator.Location = new System.Drawing.Point(3, 29);
            this.navigator.Name = "navigator";
            this.navigator.Size = new System.Drawing.Size(421, 44);
            this.navigator.TabIndex = 8;
            this.navigator.Navigated += new SydaVan.Winforms.Designer.UserControls.NavigatedEventHandler(this.navigator_Navigated);
            // 
            // pankSpacedDelimited
            // 
            this.pankSpacedDelimited.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.pankSpacedDelimited.AutoCheckOnClick = true;
            this.pankSpacedDelimited.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.pankSpacedDelimited.Location = new System.Drawing.Point(348, 79);
            this.pankSpacedDelimited.Name = "pankSpacedDelimited";
            this.pankSpacedDelimited.Size = new System.Drawing.Size(75, 23);
            this.pankSpacedDelimited.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pankSpacedDelimited.TabIndex = 7;
            this.pankSpacedDelimited.Text = "Spaced";
            this.pankSpacedDelimited.CheckedChanged += new System.EventHandler(this.pankSpacedDelimited_CheckedChanged);
            // 
            // btnDelField
            // 
            this.btnDelField.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDelField.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnDelField.Location = new System.Drawing.Point(267, 79);
            this.btnDelField.Name = "btnDelField";
            this.btnDelField.Size = new System.Drawing.Size(75, 23);
            this.btnDelField.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDelField.TabIndex = 6;
            this.btnDelField.Text = "Delete";
            this.btnDelField.Click += new System.EventHandler(this.btnDelField_Click);
            // 
            // btnDecreaseWidth
            // 
            this.btnDecreaseWidth.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDecreaseWidth.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnDecreaseWidth.Location = new System.Drawing.Point(84, 79);
            this.btnDecreaseWidth.Name = "btnDecreaseWidth";
            this.btnDecreaseWidth.Size = new System.Drawing.Size(75, 23);
            this.btnDecreaseWidth.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDecreaseWidth.TabIndex = 5;
            this.btnDecreaseWidth.Text = "Decrease";
            this.btnDecreaseWidth.Click += new System.EventHandler(this.btnDecreaseWidth_Click);
            // 
            // btnIncreaseWidth
            // 
            this.btnIncreaseWidth.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnIncreaseWidth.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnIncreaseWidth.Location = new System.Drawing.Point(3, 79);
            this.btnIncreaseWidth.Name = "btnIncreaseWidth";
            this.btnIncreaseWidth.Size = new System.Drawing.Size(75, 23);
            this.btnIncreaseWidth.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnIncreaseWidth.TabIndex = 4;
            this.btnIncreaseWidth.Text = "Increase";
            this.btnIncreaseWidth.Click += new System.EventHandler(this.btnIncreaseWidth_Click);
            // 
            // delimiterString
            // 
            this.delimiterString.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            // 
            // 
            // 
            this.delimiterString.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.delimiterString.Dock = System.Windows.Forms.DockStyle.Top;
            this.delimiterString.Location = new System.Drawing.Point(0, 0);
            this.delimiterString.Name = "delimiterString";
            this.delimiterString.Size = new System.Drawing.Size(494, 23);
            this.delimiterString.TabIndex = 2;
            this.delimiterString.Text = "Field Lengths";
            this.delimiterString.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // uiMainFixedFieldDelimitedSplitter
            // 
            this.uiMainFixedFieldDelimitedSplitter.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.uiMainFixedFieldDelimitedSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.uiMainFixedFieldDelimitedSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.uiMainFixedFieldDelimitedSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiMainFixedFieldDelimitedSplitter.Expandable = false;
            this.uiMainFixedFieldDelimitedSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.uiMainFixedFieldDelimitedSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.uiMainFixedFieldDelimitedSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.uiMainFixedFieldDelimitedSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.uiMainFixedFieldDelimitedSplitter.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.uiMainFixedFieldDelimitedSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.uiMainFixedFieldDelimitedSplitter.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.uiMainFixedFieldDelimitedSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.uiMainFixedFieldDelimitedSplitter.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.uiMainFixedFieldDelimitedSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.uiMainFixedFieldDelimitedSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.uiMainFixedFieldDelimitedSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.uiMainFixedFieldDelimitedSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.uiMainFixedFieldDelimitedSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.uiMainFixedFieldDelimitedSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.uiMainFixedFieldDelimitedSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.uiMainFixedFieldDelimitedSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.uiMainFixedFieldDelimitedSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.uiMainFixedFieldDelimitedSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.uiMainFixedFieldDelimitedSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.uiMainFixedFieldDelimitedSplitter.Location = new System.Drawing.Point(0, 130);
            this.uiMainFixedFieldDelimitedSplitter.Name = "uiMainFixedFieldDelimitedSplitter";
            this.uiMainFixedFieldDelimitedSplitter.Size = new System.Drawing.Size(500, 6);
            this.uiMainFixedFieldDelimitedSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.uiMainFixedFieldDelimitedSplitter.TabIndex = 1;
            this.uiMainFixedFieldDelimitedSplitter.TabStop = false;
            this.uiMainFixedFieldDelimitedSplitter.Visible = false;
            // 
            // dgFields
            // 
            this.dgFields.AllowUserToAddRows = false;
            this.dgFields.AllowUserToDeleteRows = false;
            this.dgFields.AllowUserToOrderColumns = true;
            this.dgFields.AllowUserToResizeRows = false;
            this.dgFields.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgFields.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgFields.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgFields.EnableHeadersVisualStyles = false;
            this.dgFields.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgFields.Location = new System.Drawing.Point(0, 136);
            this.dgFields.Name = "dgFields";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgFields.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgFields.Size = new System.Drawing.Size(500, 183);
            this.dgFields.TabIndex = 2;
            this.dgFields.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFields_CellEndEdit);
            this.dgFields.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFields_CellEnter);
            this.dgFields.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgFields_CellValidating);
            this.dgFields.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgFields_MouseClick);
            // 
            // ucFixedFieldDelimited
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgFields);
            this.Controls.Add(this.uiMainFixedFieldDelimitedSplitter);
            this.Controls.Add(this.pankTools);
            this.Name = "ucFixedFieldDelimited";
            this.Size = new System.Drawing.Size(500, 319);
            this.pankTools.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).EndInit();
            this.ResumeLayout(false);

        }

        private IContainer components = null;

        private GroupPanel pankTools;

        private ButtonX pankSpacedDelimited;

        private ButtonX btnDelField;

        private ButtonX btnDecreaseWidth;

        private ButtonX btnIncreaseWidth;

        private LabelX delimiterString;

        private ExpandableSplitter uiMainFixedFieldDelimitedSplitter;

        private DataGridViewX dgFields;

        /// <summary>
        /// Holds the current file reader; DisplayFileDefinition and UpdateFileDefinition replace
        /// it, and its Navigated event drives DisplayData.
        /// </summary>
        private CYSALINNavigator navigator;

    }
}
