/*
 * Lets the user choose how a delimited text file splits into fields, writes that choice into a
 * FileDefinitionInput, and previews the first rows in a grid. The choice is comma, pipe, tab or
 * one typed delimiter, with an optional custom delimiter that overrides it. SetInputFileDefinition
 * loads an existing definition into the controls with their change handlers detached, then fills
 * the grid from the definition's own fields. After that, each control handler stores its setting,
 * rebuilds the field list as generic Column_n fields and reloads the grid. Cells holding
 * characters outside a fixed allowed set are painted red, and two buttons step to the next or
 * previous such row.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.Core;
using SydaVan.LL;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Swift.Fixed;
using SydaVan.LL.TSBdataReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
    public class ucXsvFieldDelimited : UserControl
    {

        #region " 'Variables' "

        /// <summary>
        /// Number of records read into the sample grid; passed as the count to both ReadDataRecords
        /// and GetAsDataTable.
        /// </summary>
        private int sampleSize = 20;
        /// <summary>
        /// Despite the name, this is the set of characters a cell value may hold without being
        /// flagged: A-Z, a-z, 0-9, comma, full stop, hyphen, slash, backslash, apostrophe and
        /// space. The painting and search code treat any other character, including '|' and tab, as
        /// invalid.
        /// </summary>
        private readonly List<char> validdelimiters;
        /// <summary>
        /// The definition every handler reads and writes; SetInputFileDefinition replaces it with
        /// the caller's object, so later edits mutate that object.
        /// </summary>
        private FileDefinitionInput inputDef;

        #endregion

        #region " 'Properties' "

        public int SampleSize { get => sampleSize; set => sampleSize = value; }
        #endregion

        #region " 'Constructors and Destructors / Overrides' "

        /// <summary>
        /// Builds the allowed-character list before InitializeComponent, so the list exists before
        /// the grid can paint any cell.
        /// </summary>
        public ucXsvFieldDelimited()
        {
            validdelimiters = new List<char>();

            validdelimiters.Add('A');
            validdelimiters.Add('B');
            validdelimiters.Add('C');
            validdelimiters.Add('D');
            validdelimiters.Add('E');
            validdelimiters.Add('F');
            validdelimiters.Add('G');
            validdelimiters.Add('H');
            validdelimiters.Add('I');
            validdelimiters.Add('J');
            validdelimiters.Add('K');
            validdelimiters.Add('L');
            validdelimiters.Add('M');
            validdelimiters.Add('N');
            validdelimiters.Add('O');
            validdelimiters.Add('P');
            validdelimiters.Add('Q');
            validdelimiters.Add('R');
            validdelimiters.Add('S');
            validdelimiters.Add('T');
            validdelimiters.Add('U');
            validdelimiters.Add('V');
            validdelimiters.Add('W');
            validdelimiters.Add('X');
            validdelimiters.Add('Y');
            validdelimiters.Add('Z');

            validdelimiters.Add('a');
            validdelimiters.Add('b');
            validdelimiters.Add('c');
            validdelimiters.Add('d');
            validdelimiters.Add('e');
            validdelimiters.Add('f');
            validdelimiters.Add('g');
            validdelimiters.Add('h');
            validdelimiters.Add('i');
            validdelimiters.Add('j');
            validdelimiters.Add('k');
            validdelimiters.Add('l');
            validdelimiters.Add('m');
            validdelimiters.Add('n');
            validdelimiters.Add('o');
            validdelimiters.Add('p');
            validdelimiters.Add('q');
            validdelimiters.Add('r');
            validdelimiters.Add('s');
            validdelimiters.Add('t');
            validdelimiters.Add('u');
            validdelimiters.Add('v');
            validdelimiters.Add('w');
            validdelimiters.Add('x');
            validdelimiters.Add('y');
            validdelimiters.Add('z');

            validdelimiters.Add('0');
            validdelimiters.Add('1');
            validdelimiters.Add('2');
            validdelimiters.Add('3');
            validdelimiters.Add('4');
            validdelimiters.Add('5');
            validdelimiters.Add('6');
            validdelimiters.Add('7');
            validdelimiters.Add('8');
            validdelimiters.Add('9');

            validdelimiters.Add(',');
            validdelimiters.Add('.');
            validdelimiters.Add('-');
            validdelimiters.Add('/');
            validdelimiters.Add('\\');
            validdelimiters.Add('\'');
            validdelimiters.Add(' ');

            // Starts with an empty definition so inputDef is not null before
            // SetInputFileDefinition is called.
            inputDef = new FileDefinitionInput();


            // Creates the controls and wires their handlers; nothing may touch a control field
            // before this call.
            this.InitializeComponent();
        }

        #endregion

        #region " 'Methods' "

        /// <summary>
        /// Fills txtCustomDelimiter from inputDef: the stored custom text when the custom flag is
        /// set, otherwise an empty box.
        /// </summary>
        private void pSetDelimiterText(bool dontChangeDelim, string delimiterCustomText)
        {

            // Detached so that setting Text does not run txtCustomDelimiter_TextChanged. That
            // handler would write the text back, reset the custom flag and regenerate the field
            // list.
            this.txtCustomDelimiter.TextChanged -= this.txtCustomDelimiter_TextChanged;

            try
            {

                if (this.inputDef.GetDelimiterIsCustom() == true)
                {
                    this.txtCustomDelimiter.Text = this.inputDef.GetDelimiterCustomText();
                }
                else
                {
                    this.txtCustomDelimiter.Text = "";
                }
            }

            finally
            {
                // Reattached in finally so the box still reacts to user edits even if a definition
                // getter throws.
                this.txtCustomDelimiter.TextChanged += this.txtCustomDelimiter_TextChanged;
            }

        }

        /// <summary>
        /// Order matters: delimiter box first, then the one radio matching the stored format name,
        /// then the grid. Each radio's handler is detached while it is checked, because the
        /// handlers call loadDefinitionDelimitedColumns. That call would discard the loaded fields
        /// and replace them with generic ones. A format matching none of the four names leaves
        /// every radio unchecked.
        /// </summary>
        public void SetInputFileDefinition(FileDefinitionInput inputFileDefinition)
        {

            this.inputDef = inputFileDefinition;

            this.pSetDelimiterText(this.inputDef.GetDelimiterIsCustom(), this.inputDef.GetDelimiterCustomText());

            // Formats are stored and compared as enum member names, for example the string
            // "TabDelimited".
            if (this.inputDef.GetFormat() == SydaVan.LL.Swift.Fixed.FileEnums.Format.TabDelimited.ToString())
            {
                this.rbnTab.CheckedChanged -= this.rbnTab_CheckedChanged;
                this.rbnTab.Checked = true;
                this.rbnTab.CheckedChanged += this.rbnTab_CheckedChanged;
            }
            else
            {

                if (this.inputDef.GetFormat() == SydaVan.LL.Swift.Fixed.FileEnums.Format.CSVDelimited.ToString())
                {
                    this.rbnCSV.CheckedChanged -= this.rbnCSV_CheckedChanged;
                    this.rbnCSV.Checked = true;
                    this.rbnCSV.CheckedChanged += this.rbnCSV_CheckedChanged;
                }
                else
                {

                    if (this.inputDef.GetFormat() == SydaVan.LL.Swift.Fixed.FileEnums.Format.PipeDelimited.ToString())
                    {
                        this.rbnPipe.CheckedChanged -= this.rbnPipe_CheckedChanged;
                        this.rbnPipe.Checked = true;
                        this.rbnPipe.CheckedChanged += this.rbnPipe_CheckedChanged;
                    }
                    else
                    {

                        // Both handlers are detached here, since writing txtQuote.Text would
                        // otherwise run txtQuote_TextChanged and rebuild the fields.
                        if (this.inputDef.GetFormat() == SydaVan.LL.Swift.Fixed.FileEnums.Format.Delimited.ToString())
                        {
                            this.rbnDelim.CheckedChanged -= this.rbnDelim_CheckedChanged;
                            this.txtQuote.TextChanged -= this.txtQuote_TextChanged;

                            this.rbnDelim.Checked = true;
                            this.txtQuote.Text = this.inputDef.GetDelimiter();

                            this.rbnDelim.CheckedChanged += this.rbnDelim_CheckedChanged;
                            this.txtQuote.TextChanged += this.txtQuote_TextChanged;
                        }
                    }


                }
            }

            // Uses updateSampleGrid, which keeps the definition's existing fields as grid columns,
            // rather than the reader-based refresh used by the handlers.
            this.updateSampleGrid();
        }

        /// <summary>
        /// Returns true when a fixed format is chosen, or when Other Delim is chosen with exactly
        /// one character typed; otherwise returns false with a coded message in reasonWhyNot.
        /// </summary>
        public bool DefinitionOK(out string reasonWhyNot)
        {

            // Non-short-circuit OR of the three fixed formats; any one checked is enough, and
            // txtQuote is then not examined.
            switch (this.rbnTab.Checked | this.rbnCSV.Checked | this.rbnPipe.Checked)
            {
                case true:
                    reasonWhyNot = "";
                    return true;
            }

            // Only reached when none of the fixed formats is checked.
            switch (this.rbnDelim.Checked)
            {
                case true:
                    // Exactly one character is required; an empty box gives error 70001.
                    switch (this.txtQuote.Text.Length)
                    {
                        case 1:
                            reasonWhyNot = "";
                            return true;
                        default:
                            reasonWhyNot = "[70001 - You must enter a single custom delimiter.]";
                            return false;
                    }
            }

            // Reached when no radio is checked at all.
            reasonWhyNot = "[70002 - You must select a format type.]";
            return false;
        }


        /// <summary>
        /// Maps the checked radio to a delimiter character, testing CSV, pipe, tab, then Other
        /// Delim in that order. Returns '\0' when Other Delim has no single character or when
        /// nothing is checked.
        /// </summary>
        private char getDelimiter()
        {
            switch (this.rbnCSV.Checked)
            {
                case true:
                    return ',';
                default:
                    switch (this.rbnPipe.Checked)
                    {
                        case true:
                            return '|';
                        default:
                            if (this.rbnTab.Checked)
                            {

                                return '\t';
                            }
                            else
                            {
                                switch (this.rbnDelim.Checked)
                                {
                                    case true:
                                        switch (this.txtQuote.Text.Length)
                                        {
                                            case 1:
                                                return this.txtQuote.Text[0];
                                            default:
                                                return '\0';
                                        }

                                }
                            }

                            // These breaks fall through to the final '\0' return.
                            break;
                    }

                    break;
            }

            return '\0';
        }


        /// <summary>
        /// Copies values into a new row by position. dt must have at least values.Count columns, or
        /// the int indexer throws; a record with fewer values leaves the remaining columns DBNull.
        /// </summary>
        private void loadRowIntoDataTable(DataTable dt, IList<string> values)
        {

            //Add a row to the DataTable holding each value of the record
            var row = dt.NewRow();

            for (int i = 0; i <= (values.Count - 1); i++)
            {
                row[i] = values[i];
            }

            dt.Rows.Add(row);

        }


        /// <summary>
        /// Reads the next record from reader and replaces the definition's fields with one field
        /// per value. With header lines, the value itself becomes the field name; without them, the
        /// name is headerLine plus the 1-based position. For example, prefix "Field" gives
        /// "Field1", "Field2".
        /// </summary>
        private HeaderRecord loadDefinitionFromHeaderLine(CsvReader reader, string headerLine)
        {

            //Read the first line - should be the header line
            var headerRecord = new HeaderRecord(reader.ReadDataRecord().Values);

            // Cleared first, so the field count equals this record's value count.
            this.inputDef.GetFields().Clear();

            for (int i = 0; i <= (headerRecord.Values.Count - 1); i++)
            {
                //Load each header column into the fields list
                var field = new FileDefinitionField();

                if (this.inputDef.GetHasHeaderLines() == true)
                {
                    field.SetFieldName(headerRecord.Values[i]);
                }
                else
                {
                    field.SetFieldName((headerLine + ((i + 1)).ToString()));
                }

                field.SetHeaderText(field.GetFieldName());
                // -1 here, whereas loadDefinitionDelimitedColumns stores the column index the
                // analyser returns.
                field.SetColumnIndex(-1);
                this.inputDef.GetFields().Add(field);
            }


            return headerRecord;
        }

        /// <summary>
        /// Like loadDefinitionFromHeaderLine but always uses generic names. It returns the record
        /// it consumed, because reader will not yield that record again.
        /// </summary>
        private DataRecord loadDefinitionFromRecordLine(CsvReader reader, string headerLine)
        {

            //Read the first data line

            var dataRecord = reader.ReadDataRecord();

            this.inputDef.GetFields().Clear();

            for (int i = 0; i <= (dataRecord.Values.Count - 1); i++)
            {
                //Load a generically named field for each column
                var field = new FileDefinitionField();

                field.SetFieldName((headerLine + ((i + 1)).ToString()));
                field.SetHeaderText(field.GetFieldName());
                field.SetColumnIndex(-1);
                this.inputDef.GetFields().Add(field);

            }


            return dataRecord;
        }



        /// <summary>
        /// Returns quietly when the definition has no file name. Otherwise it reads up to
        /// sampleSize records and binds them to the grid, with one column per definition field.
        /// </summary>
        private void updateSampleGrid()
        {

            //Update the example delimited result

            if (this.inputDef.GetFileName() == null)
            {
                return;
            }

            // Opens the file afresh on each refresh, so the sample always starts at the first
            // line.
            var reader = new CsvReader(new System.IO.StreamReader(this.inputDef.GetFileName()));

            reader.FieldDelimiter = this.getDelimiter();

            // A custom delimiter overrides the radio choice. The custom text must then be
            // non-empty, or the [0] index throws.
            if (this.inputDef.GetDelimiterIsCustom() == true)
            {
                reader.FieldDelimiter = this.inputDef.GetDelimiterCustomText()[0];
            }

            //Load a new DataTable with a column for each field in the definition
            var dt = new DataTable();

            // Column names come from the field names. DataTable rejects a duplicate name, so the
            // fields must have distinct names.
            for (var i = 0; i < this.inputDef.GetFields().Count; i++)
            {
                dt.Columns.Add(this.inputDef.GetFields()[i].GetFieldName());
            }

            //Now loop through and add the actual data...
            IEnumerator<DataRecord> records = reader.ReadDataRecords(this.sampleSize).GetEnumerator();

            // Rows are added in file order; each record's values must fit the field count, per
            // loadRowIntoDataTable.
            while (records.MoveNext())
            {
                this.loadRowIntoDataTable(dt, records.Current.Values);
            }


            //Wire DataTable to the grid
            this.dgvSampleTableDefinition.RowHeadersVisible = false;
            this.dgvSampleTableDefinition.DataSource = dt;

        }


        /// <summary>
        /// Refresh used after the field list is rebuilt. CysalinDataReader receives the whole
        /// definition (file, format, delimiter and fields) and returns up to sampleSize rows as a
        /// DataTable.
        /// </summary>
        private void updateSampleGridFromDefinition()
        {

            if (this.inputDef.GetFileName() == null)
            {
                return;
            }

            // Does nothing when there is no file name, leaving the previous grid contents in
            // place.
            var reader = new CysalinDataReader(this.inputDef.GetFileName(), this.inputDef);

            DataTable dt = reader.GetAsDataTable(this.sampleSize);

            //Wire DataTable to the grid
            this.dgvSampleTableDefinition.RowHeadersVisible = false;
            this.dgvSampleTableDefinition.DataSource = dt;

        }


        /// <summary>
        /// Configures a CsvReader the same way updateSampleGrid does, then has
        /// FileAnalyserAndReader scan the file and return a list of column indexes. The row count
        /// it fills in through rowCount is not used. Every shown caller passes this.inputDef, so
        /// the parameter and the field refer to the same definition.
        /// </summary>
        private IList<int> getCheckedDelimitedColumns(FileDefinitionInput inputDef)
        {
            var rowCount = default(long);

            var reader = new CsvReader(new System.IO.StreamReader(inputDef.GetFileName()));

            reader.FieldDelimiter = this.getDelimiter();

            if (this.inputDef.GetDelimiterIsCustom() == true)
            {
                reader.FieldDelimiter = this.inputDef.GetDelimiterCustomText()[0];
            }

            //We need to check each line for its number of columns (this is a DELIMITED file?  Columns may vary line to line)
            return new FileAnalyserAndReader(this.inputDef.GetFileName(), inputDef.GetDelimiterAsChar()).CountHeadersFromFile(reader, ref rowCount);
        }



        /// <summary>
        /// Rebuilds the field list from the analysed columns, one generic field per returned index.
        /// It returns without touching the fields when there is no file name.
        /// </summary>
        private void loadDefinitionDelimitedColumns(FileDefinitionInput inputDef)
        {
            if (inputDef.GetFileName() == null)
            {
                return;
            }

            Cursor previousCursor = this.Cursor;
            // The scan can read the whole file, so a wait cursor is shown; finally restores the
            // previous cursor even if the scan throws.
            this.Cursor = Cursors.WaitCursor;

            try
            {
                IList<int> columns = this.getCheckedDelimitedColumns(inputDef);

                // Cleared only after the scan succeeds, so an exception while scanning leaves the
                // old fields intact.
                this.inputDef.GetFields().Clear();

                for (int i = 0; i < columns.Count; i++)
                {
                    //Load a generically named field for each column
                    var field = new FileDefinitionField();

                    // Names are 1-based while column indexes come from the analyser; for example,
                    // returned indexes [0, 1, 2] give Column_1/0, Column_2/1 and Column_3/2.
                    field.SetFieldName("Column_" + (i + 1).ToString());
                    field.SetColumnIndex(columns[i]);
                    field.SetHeaderText(field.GetFieldName());
                    this.inputDef.GetFields().Add(field);
                }
            }
            finally
            {
                this.Cursor = previousCursor;
            }

        }


        /// <summary>
        /// Only adjusts the cell style and never sets Handled, so the grid still paints the cell,
        /// now with the changed colours.
        /// </summary>
        private void dgvSampleTableDefinition_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

            // DBNull cells pass this check but convert to "" and so are never flagged.
            if (e.Value == null)
            {
                return;
            }

            string text = Convert.ToString(e.Value);

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];

                //Highlight a value holding a character outside the allowed set
                if (this.validdelimiters.IndexOf(c) == -1 && c != '-')
                {
                    e.CellStyle.ForeColor = System.Drawing.Color.White;
                    e.CellStyle.BackColor = System.Drawing.Color.Red;
                    return;
                }
            }

        }

        /// <summary>
        /// True as soon as one character is missing from validdelimiters; an empty string returns
        /// false.
        /// </summary>
        private bool hasInvalidCharacters(string c)
        {
            int i = default;


            for (i = 0; i <= c.Length - 1; i++)
            {
                switch (this.validdelimiters.IndexOf(c[i]))
                {
                    case -1:
                        return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Wired to ButtonX1. Searches downward from the row after the current one, or from row 1
        /// when there is no current row. It selects the first offending cell of the first matching
        /// row. Only the row position is used, so repeated clicks move one matching row at a time.
        /// </summary>
        private void button2_Click(object a, System.EventArgs b)
        {
            //Move to the next cell holding characters outside the allowed set
            int rowIndex = 1;

            if (this.dgvSampleTableDefinition.CurrentRow != null)
            {
                rowIndex = this.dgvSampleTableDefinition.CurrentRow.Index + 1;
            }

            // When no later row matches, the selection and scroll position stay unchanged.
            while (rowIndex < this.dgvSampleTableDefinition.Rows.Count)
            {
                bool found = false;

                for (int cellIndex = 0; cellIndex < this.dgvSampleTableDefinition.Rows[rowIndex].Cells.Count; cellIndex++)
                {
                    DataGridViewCell cell = this.dgvSampleTableDefinition.Rows[rowIndex].Cells[cellIndex];

                    if (this.hasInvalidCharacters(Convert.ToString(cell.Value)))
                    {
                        // Scrolls the found row to the top before selecting, so the selected cell
                        // is visible.
                        this.dgvSampleTableDefinition.FirstDisplayedScrollingRowIndex = rowIndex;
                        this.dgvSampleTableDefinition.CurrentCell = cell;
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    break;
                }

                rowIndex++;
            }
        }

        /// <summary>
        /// Wired to ButtonX2. Searches upward from the row above the current one, or from the
        /// second-to-last row when there is no current row. It selects the first offending cell of
        /// the first matching row.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //Move to the previous cell holding characters outside the allowed set
            int rowIndex = this.dgvSampleTableDefinition.Rows.Count - 2;

            if (this.dgvSampleTableDefinition.CurrentRow != null)
            {
                rowIndex = this.dgvSampleTableDefinition.CurrentRow.Index - 1;
            }

            // From row 0 the start index is -1, so the loop does not run and nothing changes.
            while (rowIndex >= 0)
            {
                bool found = false;

                for (int cellIndex = 0; cellIndex < this.dgvSampleTableDefinition.Rows[rowIndex].Cells.Count; cellIndex++)
                {
                    DataGridViewCell cell = this.dgvSampleTableDefinition.Rows[rowIndex].Cells[cellIndex];

                    if (this.hasInvalidCharacters(Convert.ToString(cell.Value)))
                    {
                        this.dgvSampleTableDefinition.FirstDisplayedScrollingRowIndex = rowIndex;
                        this.dgvSampleTableDefinition.CurrentCell = cell;
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    break;
                }

                rowIndex--;
            }
        }
        #endregion


        #region " Region: 'Contained Controls Events' "

        /// <summary>
        /// MaxLength 1 limits typed input to zero or one character. The custom flag is set only
        /// when a character is present, which keeps the [0] index in the readers valid. Clearing
        /// the box turns the override off, and the fields and grid are still rebuilt.
        /// </summary>
        private void txtCustomDelimiter_TextChanged(object a, EventArgs b)
        {
            //Store the custom delimiter
            this.inputDef.SetDelimiterCustomText(this.txtCustomDelimiter.Text);

            //It is a custom delimiter only when one has been entered
            this.inputDef.SetDelimiterIsCustom(this.txtCustomDelimiter.Text != "");

            //Reload the columns and update the sample grid
            this.loadDefinitionDelimitedColumns(this.inputDef);
            this.updateSampleGridFromDefinition();
        }

        /// <summary>
        /// Also wired to the Leave event, so leaving the box rebuilds again. The delimiter is
        /// stored whichever radio is checked.
        /// </summary>
        private void txtQuote_TextChanged(object a, EventArgs b)
        {
            //Store the entered delimiter
            this.inputDef.SetDelimiter(this.txtQuote.Text);

            // An empty box only clears the stored delimiter; the fields and grid keep their
            // previous state.
            if (this.txtQuote.Text != "")
            {
                //Reload the columns and update the sample grid
                this.loadDefinitionDelimitedColumns(this.inputDef);
                this.updateSampleGridFromDefinition();
            }
        }

        /// <summary>
        /// Unchecking a radio also raises CheckedChanged; only the true case acts, so one switch of
        /// format triggers a single rebuild.
        /// </summary>
        private void rbnCSV_CheckedChanged(object a, EventArgs b)
        {
            switch (this.rbnCSV.Checked)
            {
                case true:

                    //Set the format to CSV
                    this.inputDef.SetFormat(SydaVan.LL.Swift.Fixed.FileEnums.Format.CSVDelimited.ToString());

                    //Reload the columns and update the sample grid
                    this.loadDefinitionDelimitedColumns(this.inputDef);
                    this.updateSampleGridFromDefinition();
                    break;

            }
        }

        /// <summary>
        /// Same pattern as the CSV handler, with the tab format name.
        /// </summary>
        private void rbnTab_CheckedChanged(object a, System.EventArgs b)
        {
            switch (this.rbnTab.Checked)
            {
                case true:

                    //Set the format to tab
                    this.inputDef.SetFormat(SydaVan.LL.Swift.Fixed.FileEnums.Format.TabDelimited.ToString());

                    //Reload the columns and update the sample grid
                    this.loadDefinitionDelimitedColumns(this.inputDef);
                    this.updateSampleGridFromDefinition();
                    break;

            }
        }

        /// <summary>
        /// Same pattern as the CSV handler, with the pipe format name.
        /// </summary>
        private void rbnPipe_CheckedChanged(object a, System.EventArgs b)
        {
            switch (this.rbnPipe.Checked)
            {
                case true:

                    //Set the format to pipe
                    this.inputDef.SetFormat(SydaVan.LL.Swift.Fixed.FileEnums.Format.PipeDelimited.ToString());

                    //Reload the columns and update the sample grid
                    this.loadDefinitionDelimitedColumns(this.inputDef);
                    this.updateSampleGridFromDefinition();
                    break;

            }
        }

        /// <summary>
        /// Copies txtQuote into the definition as well as the format, so both match the controls at
        /// the moment this option is chosen.
        /// </summary>
        private void rbnDelim_CheckedChanged(object a, EventArgs b)
        {
            switch (this.rbnDelim.Checked)
            {
                case true:

                    //Set the format to delimited
                    this.inputDef.SetFormat(SydaVan.LL.Swift.Fixed.FileEnums.Format.Delimited.ToString());

                    //Store the entered delimiter
                    this.inputDef.SetDelimiter(this.txtQuote.Text);

                    // With no delimiter typed yet, only the format and the empty delimiter are
                    // stored, and no rebuild happens.
                    if (this.txtQuote.Text != "")
                    {
                        //Reload the columns and update the sample grid
                        this.loadDefinitionDelimitedColumns(this.inputDef);
                        this.updateSampleGridFromDefinition();
                    }
                    break;
            }

        }

        private void ucXsvFieldDelimited_Load(object sender, EventArgs e)
        {
        }


        #endregion


        #region " [Generated Code] "

        /// <summary>
        /// Disposes the components container when disposing and it exists; base.Dispose runs in
        /// every case afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            
            switch (disposing)
            {
                case true:
                    switch (components != null)
                    {
                        case true:
                            components.Dispose();
                            break;
                    }

                    break;
            }

            base.Dispose(disposing);

        }


        /// <summary>
        /// Lays out the options panel docked at the top and the read-only sample grid filling the
        /// rest, with the radios as radio-styled CheckBoxX controls. ButtonX1 runs the downward
        /// search and ButtonX2 the upward one. The grid's CellPainting drives the red highlighting.
        /// </summary>
        private void InitializeComponent()
        {

            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.GroupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.ButtonX2 = new DevComponents.DotNetBar.ButtonX();
            this.ButtonX1 = new DevComponents.DotNetBar.ButtonX();
            this.txtCustomDelimiter = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.LabelX1 = new DevComponents.DotNetBar.LabelX();
            this.txtQuote = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.rbnDelim = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.rbnTab = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.rbnPipe = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.rbnCSV = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.LabelX13 = new DevComponents.DotNetBar.LabelX();
            this.ExpandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.dgvSampleTableDefinition = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.GroupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleTableDefinition)).BeginInit();
            this.SuspendLayout();
            //
            //GroupPanel1
            //
            this.GroupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.GroupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.GroupPanel1.Controls.Add(this.ButtonX2);
            this.GroupPanel1.Controls.Add(this.ButtonX1);
            this.GroupPanel1.Controls.Add(this.txtCustomDelimiter);
            this.GroupPanel1.Controls.Add(this.LabelX1);
            this.GroupPanel1.Controls.Add(this.txtQuote);
            this.GroupPanel1.Controls.Add(this.rbnDelim);
            this.GroupPanel1.Controls.Add(this.rbnTab);
            this.GroupPanel1.Controls.Add(this.rbnPipe);
            this.GroupPanel1.Controls.Add(this.rbnCSV);
            this.GroupPanel1.Controls.Add(this.LabelX13);
            this.GroupPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.GroupPanel1.Location = new System.Drawing.Point(0, 0);
            this.GroupPanel1.Name = "GroupPanel1";
            this.GroupPanel1.Size = new System.Drawing.Size(500, 121);
            //
            //
            //
            this.GroupPanel1.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.GroupPanel1.Style.BackColorGradientAngle = 90;
            this.GroupPanel1.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.GroupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel1.Style.BorderBottomWidth = 1;
            this.GroupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.GroupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel1.Style.BorderLeftWidth = 1;
            this.GroupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel1.Style.BorderRightWidth = 1;
            this.GroupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GroupPanel1.Style.BorderTopWidth = 1;
            this.GroupPanel1.Style.CornerDiameter = 4;
            this.GroupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.GroupPanel1.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.GroupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.GroupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            //
            //
            //
            this.GroupPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            //
            //
            //
            this.GroupPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.GroupPanel1.TabIndex = 4;
            this.GroupPanel1.Text = "Format Options";
            //
            //ButtonX2
            //
            this.ButtonX2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonX2.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.ButtonX2.Location = new System.Drawing.Point(462, 67);
            this.ButtonX2.Name = "ButtonX2";
            this.ButtonX2.Size = new System.Drawing.Size(26, 23);
            this.ButtonX2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ButtonX2.TabIndex = 25;
            this.ButtonX2.Text = "";
            this.ButtonX2.Tooltip = "Move the selected 'Got To' Data Type down";
            this.ButtonX2.Click += new System.EventHandler(this.button1_Click);
            //
            //ButtonX1
            //
            this.ButtonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.ButtonX1.Location = new System.Drawing.Point(430, 67);
            this.ButtonX1.Name = "ButtonX1";
            this.ButtonX1.Size = new System.Drawing.Size(26, 23);
            this.ButtonX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ButtonX1.TabIndex = 24;
            this.ButtonX1.Text = "";
            this.ButtonX1.Tooltip = "Move the selected 'Got To' Data Type up";
            this.ButtonX1.Click += new System.EventHandler(this.button2_Click);
            //
            //txtCustomDelimiter
            //
            //
            //
            //
            this.txtCustomDelimiter.Border.Class = "TextBoxBorder";
            this.txtCustomDelimiter.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCustomDelimiter.Location = new System.Drawing.Point(109, 67);
            this.txtCustomDelimiter.MaxLength = 1;
            this.txtCustomDelimiter.Name = "txtCustomDelimiter";
            this.txtCustomDelimiter.Size = new System.Drawing.Size(40, 20);
            this.txtCustomDelimiter.TabIndex = 23;
            this.txtCustomDelimiter.TextChanged += new System.EventHandler(this.txtCustomDelimiter_TextChanged);
            //
            //LabelX1
            //
            this.LabelX1.BackColor = System.Drawing.Color.Transparent;
            //
            //
            //
            this.LabelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelX1.Location = new System.Drawing.Point(42, 67);
            this.LabelX1.Name = "LabelX1";
            this.LabelX1.Size = new System.Drawing.Size(52, 23);
            this.LabelX1.TabIndex = 22;
            this.LabelX1.Text = "Use ";
            //
            //txtQuote
            //
            //
            //
            //
            this.txtQuote.Border.Class = "TextBoxBorder";
            this.txtQuote.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtQuote.Location = new System.Drawing.Point(442, 35);
            this.txtQuote.MaxLength = 1;
            this.txtQuote.Name = "txtQuote";
            this.txtQuote.Size = new System.Drawing.Size(48, 20);
            this.txtQuote.TabIndex = 21;
            this.txtQuote.Leave += new System.EventHandler(this.txtQuote_TextChanged);
            this.txtQuote.TextChanged += new System.EventHandler(this.txtQuote_TextChanged);
            //
            //rbnDelim
            //
            this.rbnDelim.BackColor = System.Drawing.Color.Transparent;
            //
            //
            //
            this.rbnDelim.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnDelim.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbnDelim.Location = new System.Drawing.Point(370, 35);
            this.rbnDelim.Name = "rbnDelim";
            this.rbnDelim.Size = new System.Drawing.Size(62, 23);
            this.rbnDelim.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbnDelim.TabIndex = 20;
            this.rbnDelim.Text = "Other Delim";
            this.rbnDelim.CheckedChanged += new System.EventHandler(this.rbnDelim_CheckedChanged);
            //
            //rbnTab
            //
            this.rbnTab.BackColor = System.Drawing.Color.Transparent;
            //
            //
            //
            this.rbnTab.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnTab.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbnTab.Location = new System.Drawing.Point(260, 38);
            this.rbnTab.Name = "rbnTab";
            this.rbnTab.Size = new System.Drawing.Size(54, 23);
            this.rbnTab.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbnTab.TabIndex = 18;
            this.rbnTab.Text = "Tab Delim";
            this.rbnTab.CheckedChanged += new System.EventHandler(this.rbnTab_CheckedChanged);
            //
            //rbnPipe
            //
            this.rbnPipe.BackColor = System.Drawing.Color.Transparent;
            //
            //
            //
            this.rbnPipe.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnPipe.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbnPipe.Location = new System.Drawing.Point(150, 38);
            this.rbnPipe.Name = "rbnPipe";
            this.rbnPipe.Size = new System.Drawing.Size(54, 23);
            this.rbnPipe.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbnPipe.TabIndex = 17;
            this.rbnPipe.Text = "Pipe Delim";
            this.rbnPipe.CheckedChanged += new System.EventHandler(this.rbnPipe_CheckedChanged);
            //
            //rbnCSV
            //
            this.rbnCSV.BackColor = System.Drawing.Color.Transparent;
            //
            //
            //
            this.rbnCSV.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbnCSV.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbnCSV.Location = new System.Drawing.Point(21, 38);
            this.rbnCSV.Name = "rbnCSV";
            this.rbnCSV.Size = new System.Drawing.Size(73, 23);
            this.rbnCSV.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbnCSV.TabIndex = 16;
            this.rbnCSV.Text = "CSV Delim";
            this.rbnCSV.CheckedChanged += new System.EventHandler(this.rbnCSV_CheckedChanged);
            //
            //LabelX13
            //
            this.LabelX13.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            //
            //
            //
            this.LabelX13.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelX13.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelX13.Location = new System.Drawing.Point(0, 0);
            this.LabelX13.Name = "LabelX13";
            this.LabelX13.Size = new System.Drawing.Size(494, 23);
            this.LabelX13.TabIndex = 4;
            this.LabelX13.Text = "Options";
            this.LabelX13.TextAlignment = System.Drawing.StringAlignment.Center;
            //
            //ExpandableSplitter1
            //
            this.ExpandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ExpandableSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ExpandableSplitter1.Expandable = false;
            this.ExpandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.ExpandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.ExpandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.ExpandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.ExpandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.ExpandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.ExpandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter1.Location = new System.Drawing.Point(0, 121);
            this.ExpandableSplitter1.Name = "ExpandableSplitter1";
            this.ExpandableSplitter1.Size = new System.Drawing.Size(500, 6);
            this.ExpandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.ExpandableSplitter1.TabIndex = 5;
            this.ExpandableSplitter1.TabStop = false;
            this.ExpandableSplitter1.Visible = false;
            //
            //dgvSampleTableDefinition
            //
            this.dgvSampleTableDefinition.AllowUserToAddRows = false;
            this.dgvSampleTableDefinition.AllowUserToDeleteRows = false;
            this.dgvSampleTableDefinition.AllowUserToOrderColumns = true;
            this.dgvSampleTableDefinition.AllowUserToResizeRows = false;
            this.dgvSampleTableDefinition.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSampleTableDefinition.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSampleTableDefinition.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSampleTableDefinition.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSampleTableDefinition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSampleTableDefinition.EnableHeadersVisualStyles = false;
            this.dgvSampleTableDefinition.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.dgvSampleTableDefinition.Location = new System.Drawing.Point(0, 127);
            this.dgvSampleTableDefinition.Name = "dgvSampleTableDefinition";
            this.dgvSampleTableDefinition.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSampleTableDefinition.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvSampleTableDefinition.Size = new System.Drawing.Size(500, 192);
            this.dgvSampleTableDefinition.TabIndex = 6;
            this.dgvSampleTableDefinition.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvSampleTableDefinition_CellPainting);
            //
            //ucXsvFieldDelimited
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvSampleTableDefinition);
            this.Controls.Add(this.ExpandableSplitter1);
            this.Controls.Add(this.GroupPanel1);
            this.Name = "ucXsvFieldDelimited";
            this.Size = new System.Drawing.Size(500, 319);
            this.Load += new System.EventHandler(this.ucXsvFieldDelimited_Load);
            this.GroupPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleTableDefinition)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        #region " [Contained Controls] "

        /// <summary>
        /// Stays null unless something assigns it, in which case Dispose disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GroupPanel GroupPanel1;
        private TextBoxX txtCustomDelimiter;
        private LabelX LabelX1;
        /// <summary>
        /// Holds the single Other Delim character; DefinitionOK and getDelimiter read its length
        /// and first character.
        /// </summary>
        private TextBoxX txtQuote;
        /// <summary>
        /// Radio-styled CheckBoxX for Other Delim; SetInputFileDefinition checks it when the stored
        /// format is Delimited.
        /// </summary>
        private CheckBoxX rbnDelim;
        private CheckBoxX rbnTab;
        private CheckBoxX rbnPipe;
        private CheckBoxX rbnCSV;
        private LabelX LabelX13;
        private ExpandableSplitter ExpandableSplitter1;
        /// <summary>
        /// Read-only grid whose DataSource both refresh paths replace with a new DataTable.
        /// </summary>
        private DataGridViewX dgvSampleTableDefinition;
        /// <summary>
        /// Clicking it runs button1_Click, the upward search.
        /// </summary>
        private ButtonX ButtonX2;
        /// <summary>
        /// Clicking it runs button2_Click, the downward search.
        /// </summary>
        private ButtonX ButtonX1;

        #endregion

    }

}
