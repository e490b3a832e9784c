using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SydaVan.Core;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.LL;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.TSBdataReader;
using SydaVan.Winforms.Designer.UserControls;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
    public partial class ucFixedFieldDelimited : UserControl
    {
        #region Class fields
        private bool IncreaseWidthFlag;
        private BindingList<FixedFieldDelimitedDataRow> FixedFieldDelimitedDataList
            = new BindingList<FixedFieldDelimitedDataRow>();

        private FileDefinitionInput fModifiedFileDefinition = new FileDefinitionInput();

        #endregion
        #region Construction

        ///<remarks>A constructor for the class ucFixedFieldDelimited</remarks>
        public ucFixedFieldDelimited()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        ///<remarks>Validates the current definition as being viable for data extraction using the current settings</remarks>
        ///<param name="reasonWhyNot">Text describing why the current setting is not viable</param>
        ///<returns>true if data extraction with the current definition is viable; otherwise false</returns>
        public bool DefinitionOK(out string reasonWhyNot)
        {
            reasonWhyNot = "";
            return true;
        }

        ///<remarks>Appends a field after the last field of the list</remarks>
        ///<param name="field">Name of the field</param>
        ///<param name="len">Length of the field</param>
        ///<param name="data">Data of the field in the current record</param>
        ///<returns>FixedFieldDelimitedDataRow appended, or null on failure</returns>
        public FixedFieldDelimitedDataRow AppendField(string field, int len, string data)
        {
            FixedFieldDelimitedDataRow returnVar = default(FixedFieldDelimitedDataRow);
            try
            {
                FixedFieldDelimitedDataRow lastFixedFieldData;

                //start position of new field is the end of the last field
                int startPosition = 1;
                // The first field starts at position 1. Each later field starts right after the
                // previous one, at position plus length.
                if(FixedFieldDelimitedDataList.Count > 0)
                {
                    lastFixedFieldData = FixedFieldDelimitedDataList[FixedFieldDelimitedDataList.Count-1];
                    startPosition = lastFixedFieldData.FieldPosition+lastFixedFieldData.FieldLength;
                }
                // The new field is added to the list but not to the file definition.
                FixedFieldDelimitedDataRow fieldData = new FixedFieldDelimitedDataRow(field, startPosition, len, StringTable.LookupString(87996), data);
                FixedFieldDelimitedDataList.Add(fieldData);
                returnVar = fieldData;
            }
            catch
            {
                SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(75980));
                returnVar = null;
            }
            return returnVar;
        }

        ///<remarks>Puts the values of the record passed into the data of the fields; fields without a value get an empty text</remarks>
        ///<param name="record">Data record of <see cref="DataRecord">DataRecord</see> type</param>
        public void DisplayData(DataRecord record)
        {
            try
            {
                if(record != null)
                {
                    for(int index=0; index<FixedFieldDelimitedDataList.Count; index++)
                    {
                        // Record values are matched to fields by index; fields with no value get
                        // an empty text.
                        if(index<record.Values.Count)
                        {
                            // convert blank to "-" when btnDelete is checked
                            if(btnDelete.Checked)
                                FixedFieldDelimitedDataList[index].FieldData = record[index].ToString().Replace(' ', '-');
                            else
                                FixedFieldDelimitedDataList[index].FieldData = record[index].ToString();
                        }
                        else
                            FixedFieldDelimitedDataList[index].FieldData = "";
                    }
                }
            }
            catch
            {
                SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(76488));
            }
        }

        ///<remarks>Builds the list of fields from the file definition and binds it to the grid</remarks>
        ///<param name="record">Data record for cell value population</param>
        ///<param name="displayData">True populates cells with data</param>
        public void DisplayRecord(DataRecord record, bool displayData)
        {
            int startPos;
            int index;
            BindingSource fixedFieldDelimitedDataSource;
            try
            {
                FixedFieldDelimitedDataList.Clear();
                startPos = 1;
                index = 0;
                // Positions start at 1 and follow from the lengths. Example: lengths 5 and 3 give
                // positions 1 and 6.
                foreach(FileDefinitionField field in InputFileDefinition.Fields)
                {
                    FixedFieldDelimitedDataRow fieldData;
                    if(displayData)
                    {
                        // With displayData set, each field needs a value in the record at the same
                        // index.
                        fieldData = new FixedFieldDelimitedDataRow(field.FieldName,
                            startPos, field.Length, StringTable.LookupString(77508),
                            record.Values[index]);
                    }

                    else
                    {
                        fieldData = new FixedFieldDelimitedDataRow(field.FieldName,
                            startPos, field.Length, StringTable.LookupString(77508), "");
                    }
                    index = index+1;
                    startPos = startPos+field.Length;
                    FixedFieldDelimitedDataList.Add(fieldData);
                }
                // Unbinding first makes the grid rebuild its columns from the new source.
                dataGridViewX1.DataSource = null;

                fixedFieldDelimitedDataSource = new BindingSource();
                fixedFieldDelimitedDataSource.DataSource = FixedFieldDelimitedDataList;

                dataGridViewX1.DataSource = fixedFieldDelimitedDataSource;

                // Only the third column, the length, can be edited; the fixed column indexes
                // depend on the property order of FixedFieldDelimitedDataRow.
                dataGridViewX1.Columns[0].ReadOnly = true;
                dataGridViewX1.Columns[1].ReadOnly = true;
                dataGridViewX1.Columns[2].ReadOnly = false;
                dataGridViewX1.Columns[3].ReadOnly = true;
                dataGridViewX1.Columns[4].ReadOnly = true;
            }
            catch
            {
                SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(77517));
            }
        }

        ///<remarks>Displays the definition, optionally with data</remarks>
        ///<param name="displayData">True to display data</param>
        public void DisplayFileDefinition(bool displayData)
        {
            CysalinDataReader dataReader = default(CysalinDataReader);
            // Nothing can be read without a file name.
            if((InputFileDefinition.FileName==null) || (InputFileDefinition.FileName==""))
                return;

            try
            {
                dataGridViewX1.DataSource = null;
                dataGridViewX1.Rows.Clear();
                // A new reader is built from the definition, so the grid shows the file split by
                // the current fields.
                dataReader = DataReaderFactory.GetDataReader(InputFileDefinition.FileName, InputFileDefinition);
                navigatorSupervisor1.SetReader(dataReader);
                navigatorSupervisor1.MoveFirst();
                DisplayRecord(navigatorSupervisor1.CurrentRecord, displayData);
            }
            catch
            {
                if((InputFileDefinition==null))
                    SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(77393));
                else if(InputFileDefinition.FileName!=null)
                    SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(77348) + InputFileDefinition.FileName);
                else
                    SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(77702));
            }
        }

        #endregion

        #region Properties

        ///<remarks>Returns the InputFileDefinition specified by the user</remarks>
        ///<returns>InputFileDefinition</returns>
        public FileDefinitionInput InputFileDefinition
        {
            get
            {
                return this.fModifiedFileDefinition;
            }
        }


        ///<remarks>Sets the InputFileDefinition property and displays the definition when it names a file</remarks>
        ///<param name="inputFileDefinition">Definition to display</param>
        public void SetInputFileDefinition(FileDefinitionInput inputFileDefinition)
        {
            this.fModifiedFileDefinition = inputFileDefinition;
            // The file is displayed with data whenever it has a name.
            if((InputFileDefinition != null) && (InputFileDefinition.FileName!=null) && (InputFileDefinition.FileName!=""))
                DisplayFileDefinition(InputFileDefinition.FileName!="");
        }

        #endregion
        #region Private methods

        private bool IsLastColHeaderRow(int row)
        {
            try
            {
                bool returnVar = default(bool);
                // This also matches -1 for an empty list.
                returnVar = (row == FixedFieldDelimitedDataList.Count-1);
                return returnVar;

            }
            catch
            {
                SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(77597));
                return false;
            }
        }


        ///<remarks>Increases the length of a field by one character taken from the following field</remarks>
        ///<param name="rowIndex">Row to have its length increased</param>
        public void IncreaseFieldLength(int rowIndex)
        {
            // As in SetFieldLength, each sample value is first padded back to its field's length.
            foreach(FixedFieldDelimitedDataRow fieldData in FixedFieldDelimitedDataList)
                fieldData.FieldData = fieldData.FieldData.PadRight(fieldData.FieldLength);

            bool isLast = IsLastColHeaderRow(rowIndex);

            // The last field has no following field to take a character from.
            if((isLast))
            {
                Console.Beep();
                return;
            }
            // Takes the first character of the following field.
            FixedFieldDelimitedDataList[rowIndex].FieldData = FixedFieldDelimitedDataList[rowIndex].FieldData + FixedFieldDelimitedDataList[rowIndex+1].FieldData.Substring(0, 1);
            FixedFieldDelimitedDataList[rowIndex].FieldLength = FixedFieldDelimitedDataList[rowIndex].FieldLength + 1;
            // A following field of one character is used up and removed.
            if(FixedFieldDelimitedDataList[rowIndex+1].FieldLength == 1)
                FixedFieldDelimitedDataList.RemoveAt(rowIndex+1);
            else
            {
                FixedFieldDelimitedDataList[rowIndex+1].FieldData = FixedFieldDelimitedDataList[rowIndex+1].FieldData.Substring(1);
                FixedFieldDelimitedDataList[rowIndex+1].FieldPosition = FixedFieldDelimitedDataList[rowIndex+1].FieldPosition + 1;
                FixedFieldDelimitedDataList[rowIndex+1].FieldLength = FixedFieldDelimitedDataList[rowIndex+1].FieldLength - 1;
            }
        }

        private string LastCharacter(string s)
        {
            if(s.Length <= 0)
                throw new ArgumentException(StringTable.LookupString(77610));
            return s.Substring(s.Length-1, 1);
        }

        ///<remarks>Gets a new field name: the name prefix followed by the highest number found after it in the first column, plus one</remarks>
        ///<param name="gridview">Grid holding the field names</param>
        private string Getmax(DataGridView gridview)
        {
            string returnVar = default(string);
            string cellText;
            int width;
            int maxwidth;

            // initialize the string..
            maxwidth = 0;
            returnVar = StringTable.LookupString(73939);
            // Field names longer than 6 characters in the first row switch to the other name
            // prefix.
            if(gridview.Rows.Count > 0 && gridview.Rows[0].Cells[0].Value.ToString().Length > 6)
                returnVar = StringTable.LookupString(73949);

            foreach(DataGridViewRow gridViewRow in gridview.Rows)
            {
                cellText = gridViewRow.Cells[0].Value.ToString();
                if(cellText.StartsWith(returnVar, StringComparison.Ordinal))
                {
                    try
                    {
                        // Names whose text after the prefix is not a number are skipped.
                        width = int.Parse(cellText.Substring(returnVar.Length).Trim());
                        if((width>maxwidth))
                            maxwidth = width;
                    }
                    catch
                    {
                    }
                }
            }
            // The highest number is increased by one, so a new name does not repeat an existing
            // one. With no match the number is 1.
            maxwidth = maxwidth+1;
            returnVar = (returnVar+maxwidth.ToString());
            return returnVar;
        }

        ///<remarks>Decreases the length of a field by one character, which moves to the following field or to a new last field</remarks>
        ///<param name="rowIndex">Row to have its length decreased</param>
        public void DecreaseFieldLength(int rowIndex)
        {
            // As in SetFieldLength, each sample value is first padded back to its field's length.
            foreach(FixedFieldDelimitedDataRow fieldData in FixedFieldDelimitedDataList)
                fieldData.FieldData = fieldData.FieldData.PadRight(fieldData.FieldLength);

            // Beeping does not stop the operation, but a single field of one character has no
            // character to spare and no previous field to join, so it is left as it is.
            if(FixedFieldDelimitedDataList.Count <= 1)
            {
                Console.Beep();
                if(FixedFieldDelimitedDataList[rowIndex].FieldLength == 1)
                    return;
            }

            // This is the character that moves out of the field.
            string whatIsLeft = LastCharacter(FixedFieldDelimitedDataList[rowIndex].FieldData);
            FixedFieldDelimitedDataRow field;
            int startPos;

            if(IsLastColHeaderRow(rowIndex))
            {
                // The last field cannot give its only character to a following field, so that
                // character joins the previous field and the row is removed below.
                if(FixedFieldDelimitedDataList[rowIndex].FieldLength == 1) // join to the previous field
                {
                    FixedFieldDelimitedDataList[rowIndex-1].FieldLength = FixedFieldDelimitedDataList[rowIndex-1].FieldLength + 1;
                    FixedFieldDelimitedDataList[rowIndex-1].FieldData = FixedFieldDelimitedDataList[rowIndex-1].FieldData + FixedFieldDelimitedDataList[rowIndex].FieldData;
                }
                else // new one character field after the last one
                {
                    string currentText = Getmax(dataGridViewX1);
                    // The new field starts at the last character of the shortened field. Example:
                    // position 21 and length 4 give 24.
                    startPos = FixedFieldDelimitedDataList[rowIndex].FieldPosition +
                        FixedFieldDelimitedDataList[rowIndex].FieldLength - 1;
                    field = new FixedFieldDelimitedDataRow(currentText, startPos, 1, StringTable.LookupString(73958), whatIsLeft);
                    FixedFieldDelimitedDataList.Add(field);
                }
            }
            else // last character moves to the start of the following field
            {
                // The following field grows by one character at its left and starts one position
                // earlier.
                FixedFieldDelimitedDataList[rowIndex + 1].FieldData = whatIsLeft + FixedFieldDelimitedDataList[rowIndex + 1].FieldData;
                FixedFieldDelimitedDataList[rowIndex + 1].FieldPosition = FixedFieldDelimitedDataList[rowIndex + 1].FieldPosition - 1;
                FixedFieldDelimitedDataList[rowIndex + 1].FieldLength = FixedFieldDelimitedDataList[rowIndex + 1].FieldLength + 1;
            }
            // A field of one character has nothing left after giving one away, so its row is
            // removed.
            if(FixedFieldDelimitedDataList[rowIndex].FieldLength == 1)
            {
                FixedFieldDelimitedDataList.RemoveAt(rowIndex);
                if(rowIndex == FixedFieldDelimitedDataList.Count)
                    dataGridViewX1.Rows[rowIndex-1].Selected = true;
            }
            else
            {
                FixedFieldDelimitedDataList[rowIndex].FieldData = FixedFieldDelimitedDataList[rowIndex].FieldData
                    .Substring(0, FixedFieldDelimitedDataList[rowIndex].FieldLength - 1);
                FixedFieldDelimitedDataList[rowIndex].FieldLength = FixedFieldDelimitedDataList[rowIndex].FieldLength - 1;
            }
        }

        ///<remarks>Widens the selected field by one character</remarks>
        ///<param name="sender">Initiating control</param>
        ///<param name="e">Event arguments</param>
        private void btnAddField_Click(object sender, EventArgs e)
        {
            if(dataGridViewX1.SelectedRows.Count > 0)
            {
                // Only the first selected row is used; with full-row selection that is the
                // selected field.
                IncreaseFieldLength(dataGridViewX1.SelectedRows[0].Index);
                UpdateFileDefinition();
            }
        }

        ///<remarks>Narrows the selected field by one character</remarks>
        ///<param name="sender">Initiating control</param>
        ///<param name="e">Event arguments</param>
        private void btnJoin_Click(object sender, EventArgs e)
        {
            if(dataGridViewX1.SelectedRows.Count > 0)
            {
                DecreaseFieldLength(dataGridViewX1.SelectedRows[0].Index);
                UpdateFileDefinition();
            }
        }

        ///<remarks>Rebuilds the fields of the file definition from the list of fields and reloads the data reader at the current position</remarks>
        private void UpdateFileDefinition()
        {
            CysalinDataReader dataReader = default(CysalinDataReader);
            FileDefinitionField field = default(FileDefinitionField);
            try
            {
                // The definition's field list is rebuilt from the grid's list, so names, lengths
                // and order follow the grid; descriptions are set to the names.
                FileDefinitionFieldCollection fields = InputFileDefinition.Fields;
                fields.Clear();
                foreach(FixedFieldDelimitedDataRow fieldData in FixedFieldDelimitedDataList)
                {
                    field = new FileDefinitionField();
                    field.Description = fieldData.FieldName;
                    field.FieldName = fieldData.FieldName;
                    field.Length = fieldData.FieldLength;
                    InputFileDefinition.Fields.Add(field);
                }
                // The reader position is kept across the rebuild, so the user stays on the same
                // record.
                long position = navigatorSupervisor1.DataReader.Position;
                dataReader = DataReaderFactory.GetDataReader(InputFileDefinition.FileName, InputFileDefinition);
                dataReader.Open();
                dataReader.Position = position;
                navigatorSupervisor1.SetReader(dataReader);
            }
            catch(Exception exc)
            {
                SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(73967) + exc);
            }
        }

        ///<remarks>Redisplays the current record when the display of blanks is switched</remarks>
        ///<param name="sender">Initiating control</param>
        ///<param name="e">Event arguments</param>
        private void btnDelete_CheckedChanged(object sender, EventArgs e)
        {
            DisplayData(navigatorSupervisor1.CurrentRecord);
        }

        ///<remarks>Validates the length entered in the grid and resets the field length accordingly</remarks>
        ///<param name="sender">Initiating control</param>
        ///<param name="e">Event arguments</param>
        private void dataGridViewX1_CellValidating(object sender,
            DataGridViewCellValidatingEventArgs e)
        {
            int length = default(int);
            try
            {
                if((e.ColumnIndex != 2))
                    return;

                DataGridViewRow gridViewRow = dataGridViewX1.Rows[e.RowIndex];
                string errorText = "";
                gridViewRow.ErrorText = errorText;
                if(dataGridViewX1.Rows[e.RowIndex].IsNewRow)
                    return;

                // Non-numeric or negative lengths are refused and the cell stays in edit mode with
                // the row's error text set.
                if(!int.TryParse(e.FormattedValue.ToString(), out length) || length < 0)
                {
                    e.Cancel = true;
                    dataGridViewX1.Rows[e.RowIndex].ErrorText = StringTable.LookupString(74236);
                    return;
                }

                this.SetFieldLength(e.RowIndex, length);
            }
            catch(Exception exc)
            {
                SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(74156) + exc.Message);
            }
        }

        ///<remarks>Resizes the specified row so that it has the specified length; a length of 0 removes the field</remarks>
        ///<param name="rowIndex">Index of the grid row wanting to be resized</param>
        ///<param name="length">New length of the field</param>
        public void SetFieldLength(int rowIndex, int length)
        {
            // A sample value can be shorter than its field (the reader trims it, or the record
            // has none), so each is padded back to its field's length before the lengths are
            // compared and characters move between fields.
            foreach(FixedFieldDelimitedDataRow fieldData in FixedFieldDelimitedDataList)
                fieldData.FieldData = fieldData.FieldData.PadRight(fieldData.FieldLength);

            if(length == 0)
            {
                if(IsLastColHeaderRow(rowIndex) && FixedFieldDelimitedDataList.Count > 1)
                {
                    // the last field joins the previous one; its row is removed once the value has changed
                    FixedFieldDelimitedDataList[rowIndex-1].FieldData = FixedFieldDelimitedDataList[rowIndex-1].FieldData + FixedFieldDelimitedDataList[rowIndex].FieldData;
                    FixedFieldDelimitedDataList[rowIndex-1].FieldLength = FixedFieldDelimitedDataList[rowIndex-1].FieldLength + FixedFieldDelimitedDataList[rowIndex].FieldLength;
                    IncreaseWidthFlag = true;
                    return;
                }
                if(FixedFieldDelimitedDataList.Count > 1)
                    RemoveField(rowIndex);
                else
                {
                    Console.Beep();
                    // The only field cannot be removed, so its length goes back to the length of
                    // its data and the grid cell shows it again.
                    FixedFieldDelimitedDataList[rowIndex].FieldLength = FixedFieldDelimitedDataList[rowIndex].FieldData.Length;
                    dataGridViewX1.Rows[rowIndex].Cells[2].Value = FixedFieldDelimitedDataList[rowIndex].FieldData.Length;
                    return;
                }
            }
            else if(length > FixedFieldDelimitedDataList[rowIndex].FieldData.Length) // increase
                IncreaseFieldLength(rowIndex, length);
            else if(length != FixedFieldDelimitedDataList[rowIndex].FieldData.Length) // decrease
                DecreaseFieldLength(rowIndex, length);
            UpdateFileDefinition();
        }

        ///<remarks>Increases the length of a field to the supplied length, taking the data from the following fields</remarks>
        ///<param name="rowIndex">Index of row in gridview</param>
        ///<param name="length">New length of field</param>
        public void IncreaseFieldLength(int rowIndex, int length)
        {
            System.Collections.Generic.List<int> shrinkToEmptyFieldRows;
            int index;

            bool isLa =
                IsLastColHeaderRow(rowIndex);

            if((isLa))
            {
                Console.Beep();
                return;
            }

            int totallength =
                length-FixedFieldDelimitedDataList[rowIndex].FieldLength;

            shrinkToEmptyFieldRows = new List<int>();

            // The loop takes data from the following fields until the data of this field reaches
            // the requested length or the list runs out. totallength is the number of characters
            // still wanted and is reduced by each field taken whole.
            for(index=rowIndex+1; index<FixedFieldDelimitedDataList.Count
                && FixedFieldDelimitedDataList[rowIndex].FieldData.Length < length; index++)
            {
                // A following field longer than the wanted count gives up only its leading
                // characters and moves its start right by that count. Example: wanting 3 more from
                // a field at position 11 with length 5 leaves it at position 14 with length 2.
                if(FixedFieldDelimitedDataList[index].FieldLength > totallength)
                {
                    FixedFieldDelimitedDataList[rowIndex].FieldData =
                        FixedFieldDelimitedDataList[rowIndex].FieldData +
                        FixedFieldDelimitedDataList[index].FieldData.Substring(0, totallength);

                    FixedFieldDelimitedDataList[index].FieldData =
                        FixedFieldDelimitedDataList[index].FieldData.Substring(
                        totallength);
                    FixedFieldDelimitedDataList[index].FieldPosition =
                        FixedFieldDelimitedDataList[index].FieldPosition + totallength;
                    FixedFieldDelimitedDataList[index].FieldLength =
                        FixedFieldDelimitedDataList[index].FieldLength - totallength;

                    continue;
                }
                FixedFieldDelimitedDataList[rowIndex].FieldData =
                    FixedFieldDelimitedDataList[rowIndex].FieldData +
                    FixedFieldDelimitedDataList[index].FieldData;
                totallength =
                    totallength-FixedFieldDelimitedDataList[index].FieldLength;

                // A field whose data is taken whole is only recorded here; removing it now would
                // shift the indexes the loop is still using.
                shrinkToEmptyFieldRows.Add(index);
            }

            // The new length comes from the data actually gathered, so it can be shorter than
            // requested when the following fields run out.
            FixedFieldDelimitedDataList[rowIndex].FieldLength =
                FixedFieldDelimitedDataList[rowIndex].FieldData.Length;

            if((shrinkToEmptyFieldRows.Count == 1))
            {
                FixedFieldDelimitedDataList.RemoveAt(shrinkToEmptyFieldRows[0]);
            }
            else if((shrinkToEmptyFieldRows.Count > 0))
            {
                // The rows to drop are collected by index in a new list, so removing one does not
                // shift the indexes of the others.
                List<FixedFieldDelimitedDataRow> restOfList = new List<FixedFieldDelimitedDataRow>();
                for(index=0; index<FixedFieldDelimitedDataList.Count; index++)
                {
                    if((!shrinkToEmptyFieldRows.Contains(index)))
                        restOfList.Add(FixedFieldDelimitedDataList[index]);
                }
                // Don't move this line before restOfList has been populated
                FixedFieldDelimitedDataList.Clear();
                for(index=0; index<restOfList.Count; index++)
                {
                    FixedFieldDelimitedDataList.Add(restOfList[index]);
                }
            }
        }

        ///<remarks>Decreases the length of a field to the supplied length; the cut off data moves to the following field or to a new last field</remarks>
        ///<param name="rowIndex">Index of row in gridview</param>
        ///<param name="length">New length of field</param>
        public void DecreaseFieldLength(int rowIndex, int length)
        {
            string topasteoff = default(string);
            FixedFieldDelimitedDataRow field;
            // The number of characters cut off. Example: length 8 cut to 5 gives 3, and those 3
            // characters move to the following field or to a new last field.
            int positionOfSplit = FixedFieldDelimitedDataList[rowIndex].FieldLength - length;

            // A length equal to or larger than the current one cuts nothing.
            if(positionOfSplit <= 0)
                return;

            topasteoff = FixedFieldDelimitedDataList[rowIndex].FieldData.Substring(length);
            if(IsLastColHeaderRow(rowIndex)) // new field after the last one
            {
                string beforeAllJoined = Getmax(dataGridViewX1);
                // The new last field starts right after the shortened one.
                int firstroolposition = FixedFieldDelimitedDataList[rowIndex].FieldPosition + length;
                field = new FixedFieldDelimitedDataRow(beforeAllJoined, firstroolposition,
                    FixedFieldDelimitedDataList[rowIndex].FieldLength - length, StringTable.LookupString(74060), topasteoff);
                FixedFieldDelimitedDataList.Add(field);
            }
            else // widen the following field at its left
            {
                FixedFieldDelimitedDataList[rowIndex + 1].FieldData = topasteoff + FixedFieldDelimitedDataList[rowIndex + 1].FieldData;
                // The following field now starts positionOfSplit characters earlier and is longer
                // by the same amount, so the total width of the record stays the same.
                FixedFieldDelimitedDataList[rowIndex + 1].FieldPosition = FixedFieldDelimitedDataList[rowIndex + 1].FieldPosition - positionOfSplit;
                FixedFieldDelimitedDataList[rowIndex + 1].FieldLength = FixedFieldDelimitedDataList[rowIndex + 1].FieldLength + positionOfSplit;
            }
            // The length is still the old one here, so a field with length 0 gets its row removed
            // and the selection moves up when it was the last row.
            if(FixedFieldDelimitedDataList[rowIndex].FieldLength == 0)
            {
                FixedFieldDelimitedDataList.RemoveAt(rowIndex);
                if(rowIndex == FixedFieldDelimitedDataList.Count)
                    dataGridViewX1.Rows[rowIndex-1].Selected = true;
            }
            else
            {
                FixedFieldDelimitedDataList[rowIndex].FieldData = FixedFieldDelimitedDataList[rowIndex].FieldData.Substring(0, length);

                // and reduce the column width
                FixedFieldDelimitedDataList[rowIndex].FieldLength = length;
            }
        }

        ///<remarks>Removes a field; its data joins the previous field, or the following field for the first one</remarks>
        ///<param name="rowIndex">Index of the field to remove</param>
        private void RemoveField(int rowIndex)
        {
            try
            {
                // The first field has no previous field, so its data goes to the following field,
                // whose length becomes the length of the joined data.
                if(rowIndex == 0)
                {
                    FixedFieldDelimitedDataList[rowIndex + 1].FieldData = FixedFieldDelimitedDataList[rowIndex].FieldData +
                        FixedFieldDelimitedDataList[rowIndex + 1].FieldData;
                    FixedFieldDelimitedDataList[rowIndex + 1].FieldLength = FixedFieldDelimitedDataList[rowIndex + 1].FieldData.Length;
                }
                else
                {
                    // The previous field takes the data and the length of the removed one.
                    FixedFieldDelimitedDataList[rowIndex - 1].FieldData = FixedFieldDelimitedDataList[rowIndex - 1].FieldData +
                        FixedFieldDelimitedDataList[rowIndex].FieldData;
                    FixedFieldDelimitedDataList[rowIndex - 1].FieldLength = FixedFieldDelimitedDataList[rowIndex - 1].FieldLength +
                        FixedFieldDelimitedDataList[rowIndex].FieldLength;
                }
                FixedFieldDelimitedDataList.RemoveAt(rowIndex);
                UpdateFileDefinition();
                dataGridViewX1.Invalidate();
            }
            catch(Exception exc)
            {
                SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(74059) + exc.Message);
            }
        }

        ///<remarks>Resets the length of a single field to its data, and removes the last row once it has been joined to the previous field</remarks>
        ///<param name="sender">Initiating control</param>
        ///<param name="e">Event arguments</param>
        private void dataGridViewX1_CellValueChanged(object sender,
            DataGridViewCellEventArgs e)
        {
            try
            {
                // Only a single remaining field is reset to its data length, so the layout keeps
                // at least one field.
                if(e.ColumnIndex == 2 && e.RowIndex == 0 && FixedFieldDelimitedDataList.Count == 1
                    && dataGridViewX1.Rows[0].Cells[2].Value.ToString() == StringTable.LookupString(73991))
                {
                    FixedFieldDelimitedDataList[0].FieldLength = FixedFieldDelimitedDataList[0].FieldData.Length;
                    dataGridViewX1.Rows[0].Cells[2].Value = FixedFieldDelimitedDataList[0].FieldData.Length;
                    UpdateFileDefinition();
                }

                // Set by SetFieldLength when the last field was given length 0; its data already
                // sits in the previous field, so only its row remains to be removed.
                if(IncreaseWidthFlag)
                {
                    IncreaseWidthFlag = false;
                    // The last grid row is taken as the last field in the list, which holds while
                    // the grid is bound to that list.
                    FixedFieldDelimitedDataList.RemoveAt(dataGridViewX1.Rows.Count - 1); // remove last col
                    UpdateFileDefinition();
                    dataGridViewX1.Invalidate();
                }
            }
            catch(Exception exc)
            {
                SBExceptionManager.ManageExceptionAcceptDefault(StringTable.LookupString(74344) + exc.Message);
            }
        }

        private void dataGridViewX1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        ///<remarks>Displays the record navigated to</remarks>
        ///<param name="sender">Initiating control</param>
        ///<param name="e">Event arguments</param>
        private void navigatorSupervisor1_Navigated(object sender, CYSALINNavigatedEventArgs e)
        {
            DisplayData(e.Record);
        }

        ///<remarks>Splits the field clicked in the data column at the character clicked</remarks>
        ///<param name="sender">Initiating control</param>
        ///<param name="e">Event arguments</param>
        private void dataGridViewX1_MouseDown(object sender, MouseEventArgs e)
        {
            string text2Lft = default(string);
            DataGridView.HitTestInfo hti = dataGridViewX1.HitTest(e.X, e.Y);
            if(hti.ColumnIndex != 4)
                return;
            bool wasRowIndexPositive = hti.ColumnIndex >= 0 & hti.RowIndex >= 0;

            if(!wasRowIndexPositive)
                return;
            if(e.X <= hti.ColumnX)
                return;

            // Maps the click's x offset inside the data column to a character index, assuming 7
            // pixels per character. Example: ColumnX 100 and a click at x 116 give (116 - 101 - 1)
            // / 7 = 2, so the split falls before the third character.
            int idx = (e.X - (hti.ColumnX + 1) - 1) / 7;

            text2Lft = dataGridViewX1[hti.ColumnIndex, hti.RowIndex].Value.ToString();
            if(idx > text2Lft.Length - 1)
            {
                Console.Beep();
                return;
            }

            // Index 0 would leave an empty left part, so nothing is split there; only a left click
            // splits.
            if(idx <= 0 || e.Button != MouseButtons.Left)
                return;

            string newFieldName = Getmax(dataGridViewX1);
            int pos = FixedFieldDelimitedDataList[hti.RowIndex].FieldPosition + idx;
            int currlen = FixedFieldDelimitedDataList[hti.RowIndex].FieldLength - idx;
            string rightText = text2Lft.Substring(idx);

            FixedFieldDelimitedDataRow newRow =
                new FixedFieldDelimitedDataRow(newFieldName, pos, currlen, StringTable.LookupString(73837), rightText);
            // The new field goes directly after the clicked one, so the positions stay in file
            // order.
            FixedFieldDelimitedDataList.Insert((hti.RowIndex + 1), newRow);

            FixedFieldDelimitedDataList[hti.RowIndex].FieldData = FixedFieldDelimitedDataList[hti.RowIndex].FieldData.Substring(0, idx);
            // FieldLength - currlen leaves exactly idx, so the left part keeps its first idx
            // characters and the new row takes the rest from position FieldPosition + idx.
            FixedFieldDelimitedDataList[hti.RowIndex].FieldLength = FixedFieldDelimitedDataList[hti.RowIndex].FieldLength - currlen;
            UpdateFileDefinition();

            // perform some checks on the info that has been split
            if(FixedFieldDelimitedDataList[hti.RowIndex].FieldData.Length == 0)
            {
                SBExceptionManager.ManageExceptionAcceptDefault(string.Format(StringTable.LookupString(73844),
                    hti.RowIndex, FixedFieldDelimitedDataList[hti.RowIndex].FieldLength));
            }
            if(FixedFieldDelimitedDataList[hti.RowIndex + 1].FieldData.Length == 0)
            {
                SBExceptionManager.ManageExceptionAcceptDefault(string.Format(StringTable.LookupString(73844),
                    hti.RowIndex + 1, FixedFieldDelimitedDataList[hti.RowIndex + 1].FieldLength));
            }
        }

        ///<remarks>Joins the selected field to the field before it</remarks>
        ///<param name="sender">Initiating control</param>
        ///<param name="e">Event arguments</param>
        private void btnSplit_Click(object sender, EventArgs e)
        {
            if(dataGridViewX1.SelectedRows.Count == 0)
            {
                Console.Beep();
                return;
            }
            DataGridViewRow current = dataGridViewX1.SelectedRows[0];
            // The first field has no previous field to join.
            if(current.Index == 0)
            {
                Console.Beep();
                return;
            }
            int previousIndex = current.Index - 1;
            // The selected field joins the previous one. Its length is added, so the total width
            // does not change.
            FixedFieldDelimitedDataList[previousIndex].FieldData = FixedFieldDelimitedDataList[previousIndex].FieldData
                + FixedFieldDelimitedDataList[current.Index].FieldData;
            FixedFieldDelimitedDataList[previousIndex].FieldLength = FixedFieldDelimitedDataList[previousIndex].FieldLength
                + FixedFieldDelimitedDataList[current.Index].FieldLength;
            FixedFieldDelimitedDataList.RemoveAt(current.Index);
            UpdateFileDefinition();
        }

        #endregion
    }
}
