/*
 * Runs a wizard dialog that edits one input file definition and its field-to-address mappings. The
 * caller passes a mapping list and a definition to SetFormatObjects, which works on their clones,
 * reads a 20-row sample into the format grid and arranges the pages for either a text-file format
 * or a database-like format. The column names page loads one FieldNameRecord per definition field
 * and lets the user rename fields by typing, function keys, buttons or a picker form. Leaving that
 * page for the mappings page, or finishing from it, validates the names and writes them back by
 * position. After OK the caller reads InputDefiniton and GetMaps.
 */
namespace SydaVan.Winforms.Designer.DpsImportControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.Editors;
    using SydaVan.Engine.Dps.Params;
    using SydaVan.LL.FileAnalyserObjects;
    using SydaVan.LL.kbCsv;
    using SydaVan.LL.Swift.Fixed;
    using SydaVan.LL.Swift.Options.Inputs;
    using SydaVan.LL.TSBdataReader;
    using SydaVan.Winforms.Designer.UserControls;

    /// <summary>
    /// Wizard form that takes one input file definition through format, layout, column naming and
    /// mapping pages, and hands back the edited definition and maps. It keeps exactly one
    /// definition, always read and written as _inputDefinition.inputs[0]. Pages are added and
    /// removed at run time, so a page's index is not fixed.
    /// </summary>
    public class frmFileFormatWizardDps : Office2007Form
    {
        private const int sampleRowCount = 1000;

        /// <summary>
        /// Whitelist used by ValidateRecord to flag cells in the format grid: ASCII letters,
        /// digits, comma, period, hyphen, both slashes, apostrophe and space. Any other character,
        /// such as an accented letter or a tab, marks the cell.
        /// </summary>
        private List<char> validChars = new List<char> { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z',
        'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o', 'p', 'q', 'r', 's', 't', 'u', 'v', 'w', 'x', 'y', 'z', '0','1', '2', '3', '4', '5', '6', '7', '8', '9', ',', '.', '-', '/', '\\', '\'', ' ' };
        /// <summary>
        /// Set through FilePath. LoadFieldNames opens its reader on this path, while the other
        /// readers use inputs[0].filepath.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// Null until SetFormatObjects runs. Most handlers read inputs[0] without a null check, so
        /// SetFormatObjects must be called before the form is used.
        /// </summary>
        private FileDefinitionInputList _inputDefinition;
        /// <summary>
        /// Parsed from the definition's format string in SetFormatObjects. It picks the header
        /// radio, the database or file page layout, and the write-back loop in ApplyFieldSettings.
        /// </summary>
        private FileEnums.Format _format;
        /// <summary>
        /// Replaced only through the AddressFields setter. GetDefaultFieldName takes the F1 to F9
        /// defaults from it by index.
        /// </summary>
        private List<string> _addressFields = new List<string>();
        /// <summary>
        /// These six fields point at the designer pages: delimited, fixed, preview, format, column
        /// names, mappings. The page-arranging code finds and moves the pages by reference through
        /// them.
        /// </summary>
        private WizardPage dataSelectPage;
        private WizardPage dataWrapperWizardPage1;
        private WizardPage dataWrapperWizardPage2;
        private WizardPage dataWrapperWizardPage3;
        private WizardPage dataWrapperWizardPage4;
        private WizardPage dataWrapperWizardPage5;
        /// <summary>
        /// Holds the 20 sample rows read in SetFormatObjects. It is the source for the preview grid
        /// and for the copy built by ReplaceBinaryColumns.
        /// </summary>
        private DataTable _SampleTable;
        private string _viewerApplication;
        /// <summary>
        /// With NamingConvention, BuildAutoMappings returns without mapping anything. Together with
        /// _userDefinedFieldNames, it also makes ArrangeFormatPages drop the mappings page.
        /// </summary>
        private AddressNameFieldMethod _addressMethod;
        /// <summary>
        /// Built by the AddressFields setter. BuildAutoMappings calls GetOfficialName on it, so
        /// AddressFields must be assigned before automatic mapping runs.
        /// </summary>
        private OfficialAddressFields mapAddressFields;
        /// <summary>
        /// Write-only from outside. It is read by ArrangeFormatPages and by the mappings page's
        /// BeforePageDisplay handler.
        /// </summary>
        private bool _userDefinedFieldNames;
        /// <summary>
        /// Set only by the owner constructor. dataGridViewX2_KeyDown casts it to Office2007Form and
        /// reads its Tag to decide whether F11 and F12 are restricted.
        /// </summary>
        private object _Owner;
        /// <summary>
        /// One record per definition field, in field order, bound to dataGridViewX2 so grid edits
        /// land in fieldName. Record i belongs to field i; ApplyFieldSettings copies names back by
        /// that position.
        /// </summary>
        private List<FieldNameRecord> fieldNameRecords = new List<FieldNameRecord>();
        /// <summary>
        /// Prefix for generated default names. Index 2 gives this text followed by "3".
        /// </summary>
        private string WordMarkup = StringTable.Lookup(73956);
        /// <summary>
        /// Names of 31 or more characters fail ValidateLength. The value is also passed into that
        /// failure message.
        /// </summary>
        private int MaxNameLength = 30;
        /// <summary>
        /// Used as a column index into dataGridViewX2. Column 1 holds the sample value; it is made
        /// read-only and is the source for the Use Sample button.
        /// </summary>
        private int leftPaneRowIndx = 1;
        /// <summary>
        /// Column index 0 of dataGridViewX2, the editable name column. The key, picker and button
        /// handlers act only on this column.
        /// </summary>
        private int theRow = 0;
        /// <summary>
        /// Background colour for cells that fail the whitelist in dataGridViewX1_CellPainting,
        /// paired with a salmon foreground.
        /// </summary>
        private Color BlockPair = Color.FromArgb(0xE7, 0xE7, 0xFF);

        private IContainer components;
        private Wizard wizardControl1;
        private WizardPage wizardPageFormat;
        private DataGridViewX dataGridViewX1;
        private ExpandableSplitter expandableSplitter1;
        private GroupPanel grpFileFormat;
        private LabelX lblViewFile;
        private CheckBoxX rdoNoHeaders;
        private CheckBoxX rdoHeaders;
        private WizardPage wizardPageDelimited;
        private WizardPage wizardPageFixed;
        private WizardPage wizardPageColumnNames;
        private DataGridViewX dataGridViewX2;
        private ExpandableSplitter expandableSplitter2;
        private GroupPanel grpColumnNames;
        private LabelX lblColumnNamesInfo;
        private WizardPage wizardPageMappings;
        private CheckBoxX chkRequiredFields;
        private ButtonX btnUseSample;
        private CYSALINNavigator cysalinNavigator1;
        private ucXsvFieldDelimited ucXsvFieldDelimited1;
        private ucFixedFieldDelimited ucFixedFieldDelimited1;
        private ucMappings winformsUcMappings;
        private ButtonX btnCleanNames;
        private ButtonX btnNumberNames;
        private WizardPage wizardPagePreview;
        private DataGridViewX dataGridViewX3;
        private ButtonX btnPickNames;
        private HelpProvider helpProvider1;
        private ComboBoxEx cboAddressMethod;
        private ComboItem comboItem1;
        private ComboItem comboItem2;
        private ButtonX btnPrevious;
        private ButtonX btnNext;
        private ucEncodingSelector ucEncodingSelector1;

        #region Constructor
        /// <summary>
        /// Without an owner, ApplyOwnerSettings is not run. The address method combo therefore
        /// stays visible, and F11/F12 are never restricted.
        /// </summary>
        public frmFileFormatWizardDps()
        {
            InitializeComponent();
            dataSelectPage = wizardPageDelimited;
            dataWrapperWizardPage1 = wizardPageFixed;
            dataWrapperWizardPage2 = wizardPagePreview;
            dataWrapperWizardPage3 = wizardPageFormat;
            dataWrapperWizardPage4 = wizardPageColumnNames;
            dataWrapperWizardPage5 = wizardPageMappings;
            // Changing lets CodingChanging veto a code page before it is applied. Changed then
            // re-reads the sample with the new encoding.
            ucEncodingSelector1.Changing = new ucEncodingSelector.CodingChanging(CodingChanging);
            ucEncodingSelector1.Changed = new ucEncodingSelector.CodingChanged(CodingChanged);
        }

        /// <summary>
        /// Same setup as the default constructor, plus an owner whose Tag can restrict F11/F12.
        /// ApplyOwnerSettings runs last because it touches controls created by InitializeComponent.
        /// </summary>
        public frmFileFormatWizardDps(object sender)
        {
            InitializeComponent();
            dataSelectPage = wizardPageDelimited;
            dataWrapperWizardPage1 = wizardPageFixed;
            dataWrapperWizardPage2 = wizardPagePreview;
            dataWrapperWizardPage3 = wizardPageFormat;
            dataWrapperWizardPage4 = wizardPageColumnNames;
            dataWrapperWizardPage5 = wizardPageMappings;
            ucEncodingSelector1.Changing = new ucEncodingSelector.CodingChanging(CodingChanging);
            ucEncodingSelector1.Changed = new ucEncodingSelector.CodingChanged(CodingChanged);
            _Owner = sender;
            ApplyOwnerSettings();
        }

        /// <summary>
        /// Gets or sets the Viewer Application
        /// </summary>
        public string ViewerApplication
        {
            get { return _viewerApplication; }
            set { _viewerApplication = value; }
        }

        /// <summary>
        /// A null mapping is ignored. Nothing happens before the mapping control exists, and
        /// duplicates are not checked here.
        /// </summary>
        public void AddExistingMapping(MapList mapping)
        {
            if (winformsUcMappings != null)
            {
                if (mapping != null)
                {
                    winformsUcMappings.ExistingMappings.Add(mapping);
                }
            }
        }

        public void ClearExistingMappings()
        {
            if (winformsUcMappings != null)
            {
                winformsUcMappings.ExistingMappings.Clear();
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the address field names for the file
        /// </summary>
        public List<string> AddressFields
        {
            get
            {
                return _addressFields;
            }
            // Only assignment rebuilds mapAddressFields and pushes it to the mapping control.
            // Changing the list returned by the getter in place does neither.
            set 
            { 
                _addressFields = value;
                mapAddressFields = new OfficialAddressFields(_addressFields);
                winformsUcMappings.SetAddressFields(mapAddressFields);
            }
        }
        public AddressNameFieldMethod AddressMethod
        {
            get { return _addressMethod; }
            // Setting SelectedIndex can raise cboAddressMethod_SelectedIndexChanged, which writes
            // _addressMethod again and adds or removes the mappings page.
            set 
            {
                _addressMethod = value;
                GetAddressMethod();
            }
        }

        public bool UserDefinedFieldNames
        {
            set { _userDefinedFieldNames = value; }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Called only from the owner constructor. It sets both help namespaces and hides the
        /// address method combo.
        /// </summary>
        private void ApplyOwnerSettings()
        {
            this.helpProvider1.HelpNamespace = StringTable.Lookup(73883);
            HideAddressMethod();
            winformsUcMappings.HelpNamespace = StringTable.Lookup(73896);
        }

        /// <summary>
        /// FieldMapping selects index 1 and every other value selects index 0. The change handler
        /// maps index 0 back to NamingConvention, so any third enum value becomes NamingConvention.
        /// </summary>
        private void GetAddressMethod()
        {
            if (_addressMethod == AddressNameFieldMethod.FieldMapping)
            {
                cboAddressMethod.SelectedIndex = 1;
            }
            else
            {
                cboAddressMethod.SelectedIndex = 0;
            }
        } 
        #endregion

        /// <summary>
        /// True only for the four variable-width delimited formats. FlatDelimited, database and XML
        /// formats return false.
        /// </summary>
        public static bool IsVariableFieldDelimitedFormat(FileEnums.Format format)
        {
            switch (format)
            {
                case FileEnums.Format.TabDelimited:
                case FileEnums.Format.CSVDelimited:
                case FileEnums.Format.PipeDelimited:
                case FileEnums.Format.Delimited:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsVariableFieldDelimitedFormat(string format)
        {
            // Enum.Parse here is case-sensitive, unlike the ignoreCase parse in SetFormatObjects.
            // An unknown name throws ArgumentException.
            return IsVariableFieldDelimitedFormat((FileEnums.Format)Enum.Parse(typeof(FileEnums.Format), format));
        }

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                // Only the window caption depends on this value. A null or empty path uses one
                // table caption with the file-name part appended; otherwise the full path is
                // formatted into another caption.
                _filePath = value;
                if (string.IsNullOrEmpty(value))
                {
                    this.Text = string.Concat(StringTable.Lookup(73905), Path.GetFileName(_filePath));
                }
                else
                {
                    this.Text = string.Format(StringTable.Lookup(73801), _filePath);    
                }
            }
        }

        /// <summary>
        /// Main entry point, to be called before the form is shown. Both arguments are cloned, so
        /// the wizard edits the Clone() results and the caller reads them back through
        /// InputDefiniton and GetMaps.
        /// </summary>
        public void SetFormatObjects(MapList maps, FileDefinitionInput definition)
        {
            MapList preMaps = maps.Clone();
            FileDefinitionInput fileInputDefinition = definition.Clone();

            winformsUcMappings.SetMapping(fileInputDefinition, preMaps);
            // The first call creates the list; later calls overwrite slot 0. The list therefore
            // never holds more than one input.
            if (_inputDefinition == null)
            {
                _inputDefinition = new FileDefinitionInputList { inputs = new List<FileDefinitionInput>() };
                _inputDefinition.inputs.Add(fileInputDefinition);
            }
            else
            {
                _inputDefinition.inputs[0] = fileInputDefinition;
            }

            // This parse ignores case. An unknown format string throws here, after the mapping
            // control has already received the clone.
            _format = (FileEnums.Format)Enum.Parse(typeof(FileEnums.Format), _inputDefinition.inputs[0].format, true);

            // Delimited formats check rdoHeaders and FlatDelimited checks rdoNoHeaders; other
            // formats leave both radios alone. The radio handlers read _inputDefinition.inputs[0],
            // which is why the list is filled above before this switch.
            switch (_format)
            {
                case FileEnums.Format.TabDelimited:
                case FileEnums.Format.CSVDelimited:
                case FileEnums.Format.PipeDelimited:
                case FileEnums.Format.Delimited:
                    rdoHeaders.Checked = true;
                    break;

                case FileEnums.Format.FlatDelimited:
                    rdoNoHeaders.Checked = true;
                    break;
            }

            // The first 20 rows are kept in _SampleTable for the preview page used by
            // database-like formats.
            CysalinDataReader dataWrapper = new CysalinDataReader(fileInputDefinition.filepath, fileInputDefinition);
            _SampleTable = dataWrapper.GetAsDataTable(20);
            dataGridViewX1.DataSource = _SampleTable;
            ucEncodingSelector1.SelectEncoding(fileInputDefinition.Encoding);

            // SQLite, XML, SQL and MySQL get the database page layout. Every other format re-reads
            // its sample through HandleOtherFormats.
            switch (_format)
            {
                case FileEnums.Format.SQLite:
                case FileEnums.Format.XML:
                case FileEnums.Format.SQL:
                case FileEnums.Format.MySQL:
                    SetSQLiteFormatObjects(definition);
                    break;

                default:
                    HandleOtherFormats(fileInputDefinition);
                    break;
            }
        }

        /// <summary>
        /// Re-reads 20 rows with the given definition and rebinds the format grid. ApplyEncoding
        /// calls it after an encoding change, so the grid shows text decoded with the new encoding.
        /// </summary>
        private void HandleOtherFormats(FileDefinitionInput inputDefinition)
        {
            DataTable data = new CysalinDataReader(inputDefinition.filepath, inputDefinition).GetAsDataTable(20);
            dataGridViewX1.DataSource = data;
            // A FlatDelimited file read as a single column is auto-sized to all cells so the whole
            // line is visible. Everything else keeps fixed widths.
            if (_format == FileEnums.Format.FlatDelimited && data.Columns.Count == 1)
            {
                dataGridViewX1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            }
            else
            {
                dataGridViewX1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            }
            dataGridViewX1.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Puts the preview page at the front, removes the format-related pages, then shows
        /// _SampleTable with ReplaceBinaryColumns applied.
        /// </summary>
        private void SetSQLiteFormatObjects(FileDefinitionInput inputDefinition)
        {
            ArrangeDatabasePages();
            dataGridViewX3.DataSource = _SampleTable;
            ReplaceBinaryColumns();
            dataGridViewX3.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
        }

        /// <summary>
        /// Gets the mappings.
        /// </summary>
        public MapList GetMaps()
        {
            // Returns whatever mapping the mapping control holds at the time of the call,
            // including maps set by BuildAutoMappings or the mappings page.
            return winformsUcMappings.GetMapping();
        }

        public FileDefinitionInput InputDefiniton
        {
            // Returns the wizard's edited clone, not the object passed to SetFormatObjects. It
            // throws NullReferenceException if SetFormatObjects has never run.
            get { return _inputDefinition.inputs[0]; }
        }

        private void wizardPageColumnNames_BeforePageDisplay(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Names are rebuilt from the definition's fields each time the page is shown. Only
            // edits already written back by ApplyFieldSettings survive a return to this page.
            LoadFieldNames();
        }

        private void ApplyMappings()
        {
            // Only forwards to BuildAutoMappings.
            BuildAutoMappings();
        }

        /// <summary>
        /// The grid is unbound before Rows.Clear because DataGridView refuses to clear rows on a
        /// bound grid. Records start with empty samples. GoFirst on the navigator raises Navigated,
        /// which fills the samples and binds the list. Any failure is shown as a message with the
        /// exception text.
        /// </summary>
        private void LoadFieldNames()
        {
            chkRequiredFields.Checked = _inputDefinition.inputs[0].AllRequired;
            try
            {
                dataGridViewX2.DataSource = null;
                dataGridViewX2.Rows.Clear();
                fieldNameRecords.Clear();

                foreach (FileDefinitionField field in _inputDefinition.inputs[0].fields)
                {
                    fieldNameRecords.Add(new FieldNameRecord("", field.name));
                }

                // This reader uses _filePath, so FilePath must be set before this page is
                // displayed.
                cysalinNavigator1.SetTheFileReader(new CysalinDataReader(_filePath, _inputDefinition.inputs[0]));
                cysalinNavigator1.GoFirst();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(StringTable.Lookup(73788), ex));
            }
        }

        /// <summary>
        /// Copies the navigated record's values into the sample column by position. With 5 fields
        /// and a record of 3 values, records 3 and 4 get "". A null record keeps the previous
        /// samples but still rebinds.
        /// </summary>
        private void cysalinNavigator1_Navigated(object sender, CYSALINNavigatedEventArgs e)
        {
            DataRecord record = e.Row;
            if (record != null)
            {
                for (int i = 0; i < fieldNameRecords.Count; i++)
                {
                    if (i < e.Row.Values.Count)
                    {
                        fieldNameRecords[i].sampleValue = e.Row.Values[i].ToString();
                    }
                    else
                    {
                        fieldNameRecords[i].sampleValue = "";
                    }
                }
            }
            dataGridViewX2.DataSource = fieldNameRecords;
            dataGridViewX2.Refresh();
            dataGridViewX2.AutoResizeColumns();
            // The read-only flag is set only once binding has produced column 1.
            if (dataGridViewX2.Columns.Count > leftPaneRowIndx)
            {
                dataGridViewX2.Columns[leftPaneRowIndx].ReadOnly = true;
            }
        }

        /// <summary>
        /// Moves the current cell one row down in the name column and stays put on the last row.
        /// Callers pass only dataGridViewX2 cells, since the new current cell is always set on that
        /// grid.
        /// </summary>
        private void MoveToNextNameCell(DataGridViewCell cellPtr)
        {
            DataGridView dataGrid = cellPtr.DataGridView;
            if (cellPtr.RowIndex + 1 < dataGrid.Rows.Count)
            {
                DataGridViewCell cell = dataGrid.Rows[cellPtr.RowIndex + 1].Cells[theRow];
                dataGridViewX2.CurrentCell = cell;
            }
        }

        /// <summary>
        /// The index is 0-based. With 3 address fields, index 1 returns the second field name, and
        /// index 4 returns the prefix followed by "5". The count check means the catch only repeats
        /// that same fallback.
        /// </summary>
        private string GetDefaultFieldName(int index)
        {
            if (_addressFields != null && _addressFields.Count > index)
            {
                string name;
                try
                {
                    name = _addressFields[index];
                }
                catch
                {
                    name = WordMarkup + (index + 1).ToString();
                }
                return name;
            }
            return WordMarkup + (index + 1).ToString();
        }

        /// <summary>
        /// Acts only while the grid has focus and the current cell is in the name column. Other
        /// keys return without setting Handled, so normal editing goes on. After a fill, the cursor
        /// drops to the next row, so repeated presses fill successive rows.
        /// </summary>
        private void dataGridViewX2_KeyDown(object sender, KeyEventArgs e)
        {
            if (!dataGridViewX2.Focused)
            {
                return;
            }
            DataGridViewCell cell = dataGridViewX2.CurrentCell;
            if (cell.ColumnIndex != theRow)
            {
                return;
            }
            bool restricted = false;
            if (_Owner != null)
            {
                if (((Office2007Form)_Owner).Tag != null)
                {
                    // Restricted when the owner's Tag text equals table entry 74215. A
                    // non-Office2007Form owner would fail this cast.
                    restricted = ((Office2007Form)_Owner).Tag.ToString() == StringTable.Lookup(74215);
                }
            }

            switch (e.KeyCode)
            {
                case Keys.F1:
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                    // Keys.F1 to Keys.F9 are consecutive enum values, so F1 gives index 0 and F9
                    // gives index 8.
                    cell.Value = GetDefaultFieldName(e.KeyCode - Keys.F1);
                    break;
                case Keys.F10:
                    cell.Value = StringTable.Lookup(74216);
                    break;
                case Keys.F11:
                    // For a restricted owner, F11 and F12 return before Handled is set. The key
                    // then reaches the grid's own handling and the cell does not move.
                    if (restricted)
                    {
                        return;
                    }
                    cell.Value = StringTable.Lookup(74224);
                    break;
                case Keys.F12:
                    if (restricted)
                    {
                        return;
                    }
                    cell.Value = StringTable.Lookup(74149);
                    break;
                default:
                    return;
            }
            e.Handled = true;
            MoveToNextNameCell(cell);
        }

        /// <summary>
        /// Copies AllRequired and the edited names back into the slot-0 definition, by position.
        /// For delimited formats the copy stops when the records run out, leaving any extra fields
        /// unchanged. The other branch expects a record for every field, as LoadFieldNames builds
        /// them.
        /// </summary>
        private void ApplyFieldSettings()
        {
            FileDefinitionInput inputDefinition = _inputDefinition.inputs[0];
            inputDefinition.AllRequired = chkRequiredFields.Checked;

            if (IsVariableFieldDelimitedFormat(_format))
            {
                // The previous cursor is restored in finally, even if a write-back throws.
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    if (_inputDefinition.inputs.Count > 0)
                    {
                        int j = 0;
                        foreach (FileDefinitionField field in _inputDefinition.inputs[0].fields)
                        {
                            if (fieldNameRecords.Count > j)
                            {
                                // A field is assigned only when its name differs from the record.
                                if (field.name != fieldNameRecords[j].fieldName)
                                {
                                    field.name = fieldNameRecords[j].fieldName;
                                }
                                j++;
                            }
                        }
                    }
                }
                finally
                {
                    Cursor.Current = currentCursor;
                }
            }
            else
            {
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    int j = 0;
                    foreach (FileDefinitionField field in _inputDefinition.inputs[0].fields)
                    {
                        if (field.name != fieldNameRecords[j].fieldName)
                        {
                            field.name = fieldNameRecords[j].fieldName;
                        }
                        j++;
                    }
                }
                finally
                {
                    Cursor.Current = currentCursor;
                }
            }
        }

        /// <summary>
        /// Copies each row's trimmed sample into its name, so " Town " becomes "Town". It also
        /// ticks the required checkbox.
        /// </summary>
        private void btnUseSample_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridViewX2.Rows)
            {
                row.Cells[theRow].Value = row.Cells[leftPaneRowIndx].Value.ToString().Trim();
            }
            if (!chkRequiredFields.Checked)
            {
                chkRequiredFields.Checked = true;
            }
        }

        /// <summary>
        /// Returns true at the first name containing a character that is not a letter, digit or
        /// underscore, and reports that name. "Post Code" fails on the space; an empty name passes.
        /// char.IsLetter also accepts non-ASCII letters.
        /// </summary>
        private bool ValidateChars(out string displayMessage)
        {
            for (int i = 0; i < fieldNameRecords.Count; i++)
            {
                string name = fieldNameRecords[i].fieldName;
                for (int j = 0; j < name.Length; j++)
                {
                    char ch = name[j];
                    if (!char.IsLetter(ch) && !char.IsNumber(ch) && ch != '_')
                    {
                        displayMessage = fieldNameRecords[i].fieldName;
                        return true;
                    }
                }
            }
            displayMessage = "";
            return false;
        }

        /// <summary>
        /// Returns true for the first name whose first character is a digit, such as "1stLine".
        /// Empty names are skipped.
        /// </summary>
        private bool ValidateNames(out string displayMessage)
        {
            for (int i = 0; i < fieldNameRecords.Count; i++)
            {
                if (fieldNameRecords[i].fieldName.Length > 0)
                {
                    if (char.IsDigit(fieldNameRecords[i].fieldName[0]))
                    {
                        displayMessage = fieldNameRecords[i].fieldName;
                        return true;
                    }
                }
            }
            displayMessage  = "";
            return false;
        }

        /// <summary>
        /// Compares every pair after ToUpper, so "Town" and "TOWN" clash and the earlier name is
        /// reported. Two empty names also count as duplicates.
        /// </summary>
        private bool ValidateDuplicates(out string displayMessage)
        {
            for (int i = 0; i < fieldNameRecords.Count; i++)
            {
                for (int j = i + 1; j < fieldNameRecords.Count; j++)
                {
                    if (fieldNameRecords[i].fieldName.ToUpper() == fieldNameRecords[j].fieldName.ToUpper())
                    {
                        displayMessage = fieldNameRecords[i].fieldName;
                        return true;
                    }
                }
            }
            displayMessage = "";
            return false;
        }

        /// <summary>
        /// Only lengths above MaxNameLength fail. A 30-character name passes, while 31 characters
        /// fail.
        /// </summary>
        private bool ValidateLength(out string displayMessage)
        {
            int i;
            int length;
            
            for (i = 0; i < fieldNameRecords.Count; i++)
            {
                length = fieldNameRecords[i].fieldName.Length;
                if (length > MaxNameLength)
                {
                    displayMessage = fieldNameRecords[i].fieldName;
                    return true;
                }
            }
            displayMessage  = "";
            return false;
        }

        /// <summary>
        /// Strips every character except letters, digits and underscore, so "Post-Code 1" becomes
        /// "PostCode1". This uses the same rule as ValidateChars, so cleaned names pass that check.
        /// One StringBuilder is cleared and reused for each row.
        /// </summary>
        private void btnCleanNames_Click(object sender, EventArgs e)
        {
            StringBuilder cleaned = new StringBuilder();
            foreach (DataGridViewRow row in dataGridViewX2.Rows)
            {
                string name = row.Cells[theRow].Value.ToString();
                cleaned.Clear();
                for (int i = 0; i < name.Length; i++)
                {
                    if (char.IsLetter(name[i]) || char.IsNumber(name[i]) || name[i] == '_')
                    {
                        cleaned.Append(name[i]);
                    }
                }
                row.Cells[theRow].Value = cleaned.ToString();
            }
        }

        /// <summary>
        /// Callback from the picker form. It is ignored when there is no current cell or the cell
        /// is outside the name column; otherwise it fills the cell and moves down like the function
        /// keys.
        /// </summary>
        public void FieldPickedHandler(string fieldName)
        {
            DataGridViewCell cell;
            cell = dataGridViewX2.CurrentCell;

            if (cell == null || cell.ColumnIndex != this.theRow)
            {
                return;
            }

            cell.Value = fieldName;
            MoveToNextNameCell(cell);
        }

        /// <summary>
        /// Each click opens a new non-modal, topmost picker wired to FieldPickedHandler. It goes to
        /// the left of this form, or to its right edge when that would be off-screen. With the form
        /// at X=100 and a picker 200 wide, newLeft=-100, so the picker goes to X = 100 + form
        /// width.
        /// </summary>
        private void btnPickNames_Click(object sender, EventArgs e)
        {
            int newLeft;
            Point location;
            frmFieldPicker frmPopupMenu = new frmFieldPicker();

            frmPopupMenu.CalledByDelegate = new FieldPickedDelegate(FieldPickedHandler);
            frmPopupMenu.StartPosition = FormStartPosition.Manual;
            frmPopupMenu.TopMost = true;
            location = this.Location;
            newLeft = location.X - frmPopupMenu.Width;
            if (newLeft < 0)
            {
                location = this.Location;
                newLeft = location.X + this.Size.Width;
            }
            location = this.Location;
            frmPopupMenu.Location = new Point(newLeft, location.Y + grpColumnNames.Top);
            frmPopupMenu.Show();
        }

        /// <summary>
        /// Does nothing under NamingConvention. Otherwise it writes the edited names back first so
        /// matching uses them. It then replaces the control's mapping with one map per field that
        /// has an official name or matches the DPS, weight or company token, ignoring case. Fields
        /// matching none are left out.
        /// </summary>
        private void BuildAutoMappings()
        {
            AddressNameFieldMethod method = _addressMethod;
            if (method == AddressNameFieldMethod.NamingConvention)
            {
                return;
            }
            ApplyFieldSettings();
            if (_inputDefinition.inputs.Count > 0)
            {
                MapList maps = new MapList { Maps = new List<Map>() };
                foreach (FileDefinitionField field in _inputDefinition.inputs[0].fields)
                {
                    string officialName = mapAddressFields.GetOfficialName(field.name);
                    // A non-empty official name wins over the token checks, so such a field is
                    // always mapped as an address field.
                    if (officialName != "")
                    {
                        maps.Maps.Add(new Map { SourceField = field.name, OfficialName = officialName, ExampleData = "", AddressField = field.name });
                    }
                    else if (field.name.ToUpper() == MapList.DPSToken.ToUpper())
                    {
                        maps.Maps.Add(new Map { SourceField = field.name, OfficialName = "", ExampleData = "", AddressField = MapList.DPSToken });
                    }
                    else if (field.name.ToUpper() == MapList.WeightToken.ToUpper())
                    {
                        maps.Maps.Add(new Map { SourceField = field.name, OfficialName = "", ExampleData = "", AddressField = MapList.WeightToken });
                    }
                    else if (field.name.ToUpper() == MapList.CompanyToken.ToUpper())
                    {
                        maps.Maps.Add(new Map { SourceField = field.name, OfficialName = "", ExampleData = "", AddressField = MapList.CompanyToken });
                    }
                }
                winformsUcMappings.SetMapping(_inputDefinition.inputs[0], maps);
            }
        }

        private void wizardControl1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // Finishing from the column names page checks and saves the edited names first.
            if (wizardControl1.WizardPages[wizardControl1.SelectedPageIndex] == wizardPageColumnNames)
            {
                if (ColumnNamesRejected())
                {
                    return;
                }
                ApplyFieldSettings();
            }
            string s;
            // This check runs whichever page Finish is pressed on. A failure shows the control's
            // message and leaves the dialog open.
            if (!winformsUcMappings.CheckClearOK(out s))
            {
                MessageBox.Show(s, StringTable.Lookup(74082), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void wizardPageFixed_BeforePageDisplay(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Hands the slot-0 definition to the fixed-width control each time the page is shown,
            // as long as a definition with a non-empty file path exists.
            if (_inputDefinition != null && _inputDefinition.inputs[0].filepath != null && _inputDefinition.inputs[0].filepath != "")
            {
                ucFixedFieldDelimited1.SetInputFileDefinition(_inputDefinition.inputs[0]);
            }
        }

        private void wizardPageDelimited_BeforePageDisplay(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Same as the fixed page, but for the delimited-field control.
            if (_inputDefinition != null && _inputDefinition.inputs[0].filepath != null && _inputDefinition.inputs[0].filepath != "")
            {
                ucXsvFieldDelimited1.SetInputFileDefinition(_inputDefinition.inputs[0]);
            }
        }

        /// <summary>
        /// Names are written back before the path check, so this handler needs _inputDefinition.
        /// Both branches give the control its own current mapping together with the updated
        /// definition.
        /// </summary>
        private void wizardPageMappings_BeforePageDisplay(object sender, WizardCancelPageChangeEventArgs e)
        {
            ApplyFieldSettings();
            if (_inputDefinition == null || _inputDefinition.inputs[0].filepath == null || _inputDefinition.inputs[0].filepath == "")
            {
                return;
            }
            if (_userDefinedFieldNames)
            {
                MapList maps = GetMaps();
                winformsUcMappings.SetMapping(_inputDefinition.inputs[0], maps);
            }
            else
            {
                winformsUcMappings.SetMapping(_inputDefinition.inputs[0], winformsUcMappings.GetMapping());
            }
        }

        /// <summary>
        /// Starting from Format, Delimited, Fixed, ColumnNames, Mappings, Preview, headers give
        /// Format, Delimited, ColumnNames, Mappings; no headers give Format, Fixed, ColumnNames,
        /// Mappings. Insert at index 1 assumes the format page sits at index 0. The preview page is
        /// always removed here.
        /// </summary>
        private void ArrangeFormatPages()
        {
            if (rdoHeaders.Checked)
            {
                if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage1) != -1)
                {
                    wizardControl1.WizardPages.Remove(dataWrapperWizardPage1);
                }
                if (wizardControl1.WizardPages.IndexOf(dataSelectPage) == -1)
                {
                    wizardControl1.WizardPages.Insert(1, dataSelectPage);
                }
            }
            else if (rdoNoHeaders.Checked)
            {
                if (wizardControl1.WizardPages.IndexOf(dataSelectPage) != -1)
                {
                    wizardControl1.WizardPages.Remove(dataSelectPage);
                }
                if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage1) == -1)
                {
                    wizardControl1.WizardPages.Insert(1, dataWrapperWizardPage1);
                }
            }
            if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage2) != -1)
            {
                wizardControl1.WizardPages.Remove(dataWrapperWizardPage2);
            }
            // User-defined names under NamingConvention need no mapping page, so it is removed.
            if (_userDefinedFieldNames && _addressMethod == AddressNameFieldMethod.NamingConvention)
            {
                if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage5) != -1)
                {
                    wizardControl1.WizardPages.Remove(dataWrapperWizardPage5);
                }
            }
        }

        /// <summary>
        /// Remove-then-insert leaves the preview page at index 0 whether or not it was present.
        /// From the designer order the result is Preview, ColumnNames, Mappings.
        /// </summary>
        private void ArrangeDatabasePages()
        {
            if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage2) != -1)
            {
                wizardControl1.WizardPages.Remove(dataWrapperWizardPage2);
            }
            if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage2) == -1)
            {
                wizardControl1.WizardPages.Insert(0, dataWrapperWizardPage2);
            }
            if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage1) != -1)
            {
                wizardControl1.WizardPages.Remove(dataWrapperWizardPage1);
            }
            if (wizardControl1.WizardPages.IndexOf(dataSelectPage) != -1)
            {
                wizardControl1.WizardPages.Remove(dataSelectPage);
            }
            if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage3) != -1)
            {
                wizardControl1.WizardPages.Remove(dataWrapperWizardPage3);
            }
        }

        /// <summary>
        /// Runs on both check and uncheck but arranges pages only when checked. FormatChanged is
        /// set when the choice disagrees with the format, and it is never reset to false. The
        /// string compare is case-sensitive: "TabDelimited" with headers checked sets it.
        /// </summary>
        private void rdoHeaders_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoHeaders.Checked)
            {
                ArrangeFormatPages();
            }
            FileDefinitionInput inputDefinition = _inputDefinition.inputs[0];
            if (inputDefinition.format != FileFormat.Delimited.ToString() && inputDefinition.format != FileFormat.CSVDelimited.ToString())
            {
                if (rdoHeaders.Checked)
                {
                    inputDefinition.FormatChanged = true;
                }
            }
            else
            {
                if (!rdoHeaders.Checked)
                {
                    inputDefinition.FormatChanged = true;
                }
            }
        }

        /// <summary>
        /// Arranges pages only on the checked transition.
        /// </summary>
        private void rdoNoHeaders_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoNoHeaders.Checked)
            {
                ArrangeFormatPages();
            }
        }

        /// <summary>
        /// Only two forward moves are checked: delimited to column names asks the control for
        /// DefinitionOK and beeps on failure, and column names to mappings runs
        /// ColumnNamesRejected. Every other move, including going back, passes through.
        /// </summary>
        private void wizardControl1_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            if (e.OldPage == wizardPageDelimited && e.NewPage == wizardPageColumnNames)
            {
                string message;
                if (!ucXsvFieldDelimited1.DefinitionOK(out message))
                {
                    e.Cancel = true;
                    Console.Beep();
                }
                return;
            }

            if (e.OldPage != wizardPageColumnNames || e.NewPage != wizardPageMappings)
            {
                return;
            }

            if (ColumnNamesRejected())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The checks run in a fixed order: characters, leading digit, duplicates, then length.
        /// Only the first failure is shown, and it rejects the names.
        /// </summary>
        private bool ColumnNamesRejected()
        {
            string displayMessage;
            if (ValidateChars(out displayMessage))
            {
                MessageBox.Show(string.Format(StringTable.Lookup(74091), displayMessage), StringTable.Lookup(73985), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
            }
            if (ValidateNames(out displayMessage))
            {
                MessageBox.Show(string.Format(StringTable.Lookup(73995), displayMessage), StringTable.Lookup(73985), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
            }
            if (ValidateDuplicates(out displayMessage))
            {
                MessageBox.Show(string.Format(StringTable.Lookup(74446), displayMessage), StringTable.Lookup(74370), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
            }
            if (ValidateLength(out displayMessage))
            {
                MessageBox.Show(string.Format(StringTable.Lookup(74376), displayMessage, MaxNameLength), StringTable.Lookup(74370), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
            }
            return false;
        }

        private void lblViewFile_Click(object sender, EventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // The file path is wrapped between two copies of the same table text.
            // ViewerApplication is used when it is not blank; otherwise a program name from the
            // table is used.
            startInfo.Arguments = string.Concat(StringTable.Lookup(74253), _inputDefinition.inputs[0].filepath, StringTable.Lookup(74253));
            if (ViewerApplication.Trim() != "")
            {
                startInfo.FileName = ViewerApplication;
            }
            else
            {
                startInfo.FileName = StringTable.Lookup(74255);
            }
            Process.Start(startInfo);
        }

        /// <summary>
        /// Overwrites every name with the table format string and a 1-based row number, from 1 to
        /// the row count.
        /// </summary>
        private void btnNumberNames_Click(object sender, EventArgs e)
        {
            int number = 1;
            foreach (DataGridViewRow row in dataGridViewX2.Rows)
            {
                row.Cells[theRow].Value = string.Format(StringTable.Lookup(74277), number);
                number++;
            }
        }

        private void wizardControl1_HelpButtonClick(object sender, CancelEventArgs e)
        {
            string topic = "";
            // The topic follows the page position, not the page, and the pages are rearranged at
            // run time. Indexes 5 and above leave the topic empty.
            switch (wizardControl1.SelectedPageIndex)
            {
                case 0:
                    topic = StringTable.Lookup(74711);
                    break;
                case 1:
                    topic = StringTable.Lookup(74720);
                    break;
                case 2:
                    topic = StringTable.Lookup(74733);
                    break;
                case 3:
                    topic = StringTable.Lookup(74730);
                    break;
                case 4:
                    topic = StringTable.Lookup(74743);
                    break;
            }
            Help.ShowHelp(this, helpProvider1.HelpNamespace, HelpNavigator.TopicId, topic);
        }

        /// <summary>
        /// Gives preview columns of the first looked-up type a display format and collects columns
        /// of the second type. If any are collected, the grid is rebound to a copy with every
        /// column of the type named by entry 74602, filled with each value's ToString text. Every
        /// cell of a collected column holds fixed table text.
        /// </summary>
        private void ReplaceBinaryColumns()
        {
            List<int> binaryColumns = new List<int>();
            for (int i = 0; i < dataGridViewX3.Columns.Count; i++)
            {
                if (dataGridViewX3.Columns[i].ValueType == Type.GetType(StringTable.Lookup(74676)))
                {
                    dataGridViewX3.Columns[i].DefaultCellStyle.Format = StringTable.Lookup(74572);
                }
                else if (dataGridViewX3.Columns[i].ValueType == Type.GetType(StringTable.Lookup(74596)))
                {
                    binaryColumns.Add(i);
                }
            }

            if (binaryColumns.Count > 0)
            {
                DataTable displayTable = new DataTable();
                foreach (DataColumn column in _SampleTable.Columns)
                {
                    displayTable.Columns.Add(column.ColumnName, Type.GetType(StringTable.Lookup(74602)));
                }
                foreach (DataRow sourceRow in _SampleTable.Rows)
                {
                    DataRow newRow = displayTable.NewRow();
                    for (int n = 0; n < _SampleTable.Columns.Count; n++)
                    {
                        // Each cell gets its text first and is then overwritten if its column is
                        // in the collected list.
                        newRow[n] = sourceRow[n].ToString();
                        foreach (int binaryColumn in binaryColumns)
                        {
                            if (n == binaryColumn)
                            {
                                newRow[n] = StringTable.Lookup(74616);
                            }
                        }
                    }
                    displayTable.Rows.Add(newRow);
                }
                dataGridViewX3.DataSource = null;
                dataGridViewX3.DataSource = displayTable;
            }
        }

        /// <summary>
        /// Handling DataError at all stops DataGridView from showing its default error dialog for
        /// values it cannot display.
        /// </summary>
        private void dataGridViewX3_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        public void AddNameMaps()
        {
            // Forwards to the mapping control, as do AddAddressMaps and the name-field properties
            // below.
            winformsUcMappings.AddNameMaps();
        }

        public void AddAddressMaps()
        {
            winformsUcMappings.AddAddressMaps();
        }

        /// <summary>
        /// These pass-through properties start with table values set in InitializeComponent.
        /// </summary>
        public string NameField
        {
            get { return winformsUcMappings.NameField; }
            set { winformsUcMappings.NameField = value; }
        }

        public string TitleField
        {
            get { return winformsUcMappings.TitleField; }
            set { winformsUcMappings.TitleField = value; }
        }

        public string ForenameField
        {
            get { return winformsUcMappings.ForenameField; }
            set { winformsUcMappings.ForenameField = value; }
        }

        public string SurnameField
        {
            get { return winformsUcMappings.SurnameField; }
            set { winformsUcMappings.SurnameField = value; }
        }

        public string AffixField
        {
            get { return winformsUcMappings.AffixField; }
            set { winformsUcMappings.AffixField = value; }
        }

        public string AddressFieldPrefix
        {
            get { return winformsUcMappings.AddressFieldPrefix; }
            set { winformsUcMappings.AddressFieldPrefix = value; }
        }

        public void ShowPickNames()
        {
            // The button is hidden by default in the designer.
            btnPickNames.Visible = true;
        }

        /// <summary>
        /// Called only by the owner constructor. It hides the combo and moves the four remaining
        /// controls to fixed X positions to fill the gap.
        /// </summary>
        private void HideAddressMethod()
        {
            cboAddressMethod.Visible = false;
            chkRequiredFields.Left = 70;
            btnUseSample.Left = 247;
            btnCleanNames.Left = 343;
            btnNumberNames.Left = 439;
        }

        /// <summary>
        /// Writes the field directly, so AddressMethod's setter does not run again. Index 1 ensures
        /// the mappings page exists; index 0 removes it.
        /// </summary>
        private void cboAddressMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboAddressMethod.SelectedIndex == 1)
            {
                _addressMethod = AddressNameFieldMethod.FieldMapping;
                if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage5) == -1)
                {
                    // Puts the mapping page just after the column names page, wherever that
                    // page currently sits.
                    wizardControl1.WizardPages.Insert(wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage4) + 1, dataWrapperWizardPage5);
                }
            }
            else
            {
                _addressMethod = AddressNameFieldMethod.NamingConvention;
                if (wizardControl1.WizardPages.IndexOf(dataWrapperWizardPage5) != -1)
                {
                    wizardControl1.WizardPages.Remove(dataWrapperWizardPage5);
                }
            }
        }

        private void ApplyEncoding(Encoding encoding)
        {
            _inputDefinition.inputs[0].Encoding = encoding;
            // Confidence 1 records the encoding as certain, because it was picked by hand. The
            // sample is then re-read with it.
            _inputDefinition.inputs[0].EncodingConfidence = 1f;
            HandleOtherFormats(_inputDefinition.inputs[0]);
        }

        public void CodingChanged(EncodingInfo newCoding)
        {
            // Converts the chosen EncodingInfo by code page before applying it.
            Encoding encoding = Encoding.GetEncoding(newCoding.CodePage);
            ApplyEncoding(encoding);
        }

        /// <summary>
        /// The returned Encoding is discarded; only whether GetEncoding throws matters. An
        /// unsupported or out-of-range code page cancels the change.
        /// </summary>
        public void CodingChanging(int newCodepage, ref bool cancel)
        {
            try
            {
                Encoding.GetEncoding(newCodepage);
            }
            catch
            {
                cancel = true;
            }
        }
    
        /// <summary>
        /// Returns true when any character is outside validChars. An empty string returns false.
        /// </summary>
        private bool ValidateRecord(string fieldName)
        {
            for (int i = 0; i < fieldName.Length; i++)
            {
                char ch = fieldName[i];
                if (!validChars.Contains(ch))
                {
                    return true;
                }
            }
            return false;
        }

        private void dataGridViewX1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only the style is changed and Handled is left false, so the grid still paints the
            // cell with the new colours.
            object value = e.Value;
            if (value != null)
            {
                string strValue = e.Value.ToString();
                if (ValidateRecord(strValue))
                {
                    e.CellStyle.ForeColor = Color.Salmon;
                    e.CellStyle.BackColor = BlockPair;
                }
            }
        }

        /// <summary>
        /// Searches forward from the row after the current one, or from row 1 when there is none.
        /// The first cell that fails ValidateRecord is scrolled to and made current. With no match,
        /// nothing changes. From current row 3, rows 4 onward are checked.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            int rowIndex = 1;
            if (dataGridViewX1.CurrentRow != null)
            {
                rowIndex = dataGridViewX1.CurrentRow.Index + 1;
            }
            while (rowIndex < dataGridViewX1.Rows.Count)
            {
                bool found = false;
                for (int i = 0; i < dataGridViewX1.Rows[rowIndex].Cells.Count; i++)
                {
                    if (ValidateRecord(dataGridViewX1.Rows[rowIndex].Cells[i].Value.ToString()))
                    {
                        dataGridViewX1.FirstDisplayedScrollingRowIndex = rowIndex;
                        dataGridViewX1.CurrentCell = dataGridViewX1.Rows[rowIndex].Cells[i];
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
        /// Searches backward from the row above the current one, or from index Rows.Count - 2 when
        /// there is none. It stops at the first failing cell, as btnNext_Click does.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            int rowIndex = dataGridViewX1.Rows.Count - 2;
            if (dataGridViewX1.CurrentRow != null)
            {
                rowIndex = dataGridViewX1.CurrentRow.Index - 1;
            }
            while (rowIndex >= 0)
            {
                bool found = false;
                for (int i = 0; i < dataGridViewX1.Rows[rowIndex].Cells.Count; i++)
                {
                    if (ValidateRecord(dataGridViewX1.Rows[rowIndex].Cells[i].Value.ToString()))
                    {
                        dataGridViewX1.FirstDisplayedScrollingRowIndex = rowIndex;
                        dataGridViewX1.CurrentCell = dataGridViewX1.Rows[rowIndex].Cells[i];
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. It creates the pages in the order Format, Delimited, Fixed, ColumnNames,
        /// Mappings, Preview, which the arranging methods later change. It also wires every event
        /// handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmFileFormatWizardDps));
            this.wizardControl1 = new Wizard();
            this.wizardPageFormat = new WizardPage();
            this.dataGridViewX1 = new DataGridViewX();
            this.expandableSplitter1 = new ExpandableSplitter();
            this.grpFileFormat = new GroupPanel();
            this.ucEncodingSelector1 = new ucEncodingSelector();
            this.btnPrevious = new ButtonX();
            this.btnNext = new ButtonX();
            this.lblViewFile = new LabelX();
            this.rdoNoHeaders = new CheckBoxX();
            this.rdoHeaders = new CheckBoxX();
            this.wizardPageDelimited = new WizardPage();
            this.ucXsvFieldDelimited1 = new ucXsvFieldDelimited();
            this.wizardPageFixed = new WizardPage();
            this.ucFixedFieldDelimited1 = new ucFixedFieldDelimited();
            this.wizardPageColumnNames = new WizardPage();
            this.dataGridViewX2 = new DataGridViewX();
            this.expandableSplitter2 = new ExpandableSplitter();
            this.grpColumnNames = new GroupPanel();
            this.cboAddressMethod = new ComboBoxEx();
            this.comboItem1 = new ComboItem();
            this.comboItem2 = new ComboItem();
            this.btnUseSample = new ButtonX();
            this.btnPickNames = new ButtonX();
            this.btnNumberNames = new ButtonX();
            this.btnCleanNames = new ButtonX();
            this.cysalinNavigator1 = new CYSALINNavigator();
            this.chkRequiredFields = new CheckBoxX();
            this.lblColumnNamesInfo = new LabelX();
            this.wizardPageMappings = new WizardPage();
            this.winformsUcMappings = new ucMappings();
            this.wizardPagePreview = new WizardPage();
            this.dataGridViewX3 = new DataGridViewX();
            this.helpProvider1 = new HelpProvider();
            this.wizardControl1.SuspendLayout();
            this.wizardPageFormat.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewX1)).BeginInit();
            this.grpFileFormat.SuspendLayout();
            this.wizardPageDelimited.SuspendLayout();
            this.wizardPageFixed.SuspendLayout();
            this.wizardPageColumnNames.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewX2)).BeginInit();
            this.grpColumnNames.SuspendLayout();
            this.wizardPageMappings.SuspendLayout();
            this.wizardPagePreview.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewX3)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.ButtonStyle = StringTable.Lookup(79929);
            this.wizardControl1.Cursor = Cursors.Default;
            this.wizardControl1.Dock = DockStyle.Fill;
            this.wizardControl1.FinishButtonTabIndex = 3;
            this.wizardControl1.FooterStyle.BackColor = SystemColors.Control;
            this.wizardControl1.FooterStyle.BackColorGradientAngle = 90;
            this.wizardControl1.FooterStyle.BorderBottomWidth = 1;
            this.wizardControl1.FooterStyle.BorderColor = SystemColors.Control;
            this.wizardControl1.FooterStyle.BorderLeftWidth = 1;
            this.wizardControl1.FooterStyle.BorderRightWidth = 1;
            this.wizardControl1.FooterStyle.BorderTop = eStyleBorderType.Etched;
            this.wizardControl1.FooterStyle.BorderTopColor = SystemColors.Control;
            this.wizardControl1.FooterStyle.BorderTopWidth = 1;
            this.wizardControl1.FooterStyle.CornerType = eCornerType.Square;
            this.wizardControl1.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
            this.wizardControl1.FooterStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            this.wizardControl1.FormAcceptButton = eWizardFormAcceptButton.FinishAndNext;
            this.wizardControl1.HeaderCaptionFont = new Font(StringTable.Lookup(80320), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.wizardControl1.HeaderDescriptionFont = new Font(StringTable.Lookup(80320), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.wizardControl1.HeaderDescriptionIndent = 16;
            this.wizardControl1.HeaderStyle.BackColor = Color.FromArgb(255, 255, 255);
            this.wizardControl1.HeaderStyle.BackColorGradientAngle = 90;
            this.wizardControl1.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
            this.wizardControl1.HeaderStyle.BorderBottomWidth = 1;
            this.wizardControl1.HeaderStyle.BorderColor = SystemColors.Control;
            this.wizardControl1.HeaderStyle.BorderLeftWidth = 1;
            this.wizardControl1.HeaderStyle.BorderRightWidth = 1;
            this.wizardControl1.HeaderStyle.BorderTopWidth = 1;
            this.wizardControl1.HeaderStyle.CornerType = eCornerType.Square;
            this.wizardControl1.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
            this.wizardControl1.HeaderStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            this.helpProvider1.SetHelpKeyword(this.wizardControl1, StringTable.Lookup(80269));
            this.helpProvider1.SetHelpNavigator(this.wizardControl1, HelpNavigator.TopicId);
            this.wizardControl1.LicenseKey = StringTable.Lookup(80835);
            this.wizardControl1.Location = new Point(0, 0);
            this.wizardControl1.Name = StringTable.Lookup(80872);
            this.helpProvider1.SetShowHelp(this.wizardControl1, false);
            this.wizardControl1.Size = new Size(592, 417);
            this.wizardControl1.TabIndex = 0;
            this.wizardControl1.WizardPages.AddRange(new WizardPage[] {
            this.wizardPageFormat,
            this.wizardPageDelimited,
            this.wizardPageFixed,
            this.wizardPageColumnNames,
            this.wizardPageMappings,
            this.wizardPagePreview});
            this.wizardControl1.FinishButtonClick += new CancelEventHandler(this.wizardControl1_FinishButtonClick);
            this.wizardControl1.HelpButtonClick += new CancelEventHandler(this.wizardControl1_HelpButtonClick);
            this.wizardControl1.WizardPageChanging += new WizardCancelPageChangeEventHandler(this.wizardControl1_WizardPageChanging);
            // 
            // wizardPageFormat
            // 
            this.wizardPageFormat.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.wizardPageFormat.AntiAlias = false;
            this.wizardPageFormat.Controls.Add(this.dataGridViewX1);
            this.wizardPageFormat.Controls.Add(this.expandableSplitter1);
            this.wizardPageFormat.Controls.Add(this.grpFileFormat);
            this.wizardPageFormat.InteriorPage = false;
            this.wizardPageFormat.Location = new Point(0, 0);
            this.wizardPageFormat.Name = StringTable.Lookup(80880);
            this.wizardPageFormat.PageDescription = StringTable.Lookup(80785);
            this.wizardPageFormat.PageTitle = StringTable.Lookup(80821);
            this.wizardPageFormat.Size = new Size(592, 371);
            this.wizardPageFormat.Style.CornerType = eCornerType.Square;
            this.wizardPageFormat.StyleMouseDown.CornerType = eCornerType.Square;
            this.wizardPageFormat.StyleMouseOver.CornerType = eCornerType.Square;
            this.wizardPageFormat.TabIndex = 7;
            // 
            // dataGridViewX1
            // 
            this.dataGridViewX1.AllowUserToAddRows = false;
            this.dataGridViewX1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font(StringTable.Lookup(80320), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGridViewX1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewX1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font(StringTable.Lookup(80320), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGridViewX1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewX1.EnableHeadersVisualStyles = false;
            this.dataGridViewX1.GridColor = Color.FromArgb(208, 215, 229);
            this.dataGridViewX1.Location = new Point(0, 152);
            this.dataGridViewX1.Name = StringTable.Lookup(80707);
            this.dataGridViewX1.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font(StringTable.Lookup(80320), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridViewX1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewX1.Size = new Size(592, 219);
            this.dataGridViewX1.TabIndex = 6;
            this.dataGridViewX1.CellPainting += new DataGridViewCellPaintingEventHandler(this.dataGridViewX1_CellPainting);
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.BackColor2SchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = eColorSchemePart.PanelBackground;
            this.expandableSplitter1.Dock = DockStyle.Top;
            this.expandableSplitter1.Expandable = false;
            this.expandableSplitter1.ExpandFillColor = Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = Color.FromArgb(0, 0, 0);
            this.expandableSplitter1.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = Color.FromArgb(0, 0, 0);
            this.expandableSplitter1.GripDarkColorSchemePart = eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = Color.FromArgb(227, 239, 255);
            this.expandableSplitter1.GripLightColorSchemePart = eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = Color.FromArgb(252, 151, 61);
            this.expandableSplitter1.HotBackColor2 = Color.FromArgb(255, 184, 94);
            this.expandableSplitter1.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = Color.FromArgb(0, 0, 0);
            this.expandableSplitter1.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = Color.FromArgb(227, 239, 255);
            this.expandableSplitter1.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new Point(0, 146);
            this.expandableSplitter1.Name = StringTable.Lookup(80732);
            this.expandableSplitter1.Size = new Size(592, 6);
            this.expandableSplitter1.Style = eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 5;
            this.expandableSplitter1.TabStop = false;
            this.expandableSplitter1.Visible = false;
            // 
            // grpFileFormat
            // 
            this.grpFileFormat.CanvasColor = SystemColors.Control;
            this.grpFileFormat.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            this.grpFileFormat.Controls.Add(this.ucEncodingSelector1);
            this.grpFileFormat.Controls.Add(this.btnPrevious);
            this.grpFileFormat.Controls.Add(this.btnNext);
            this.grpFileFormat.Controls.Add(this.lblViewFile);
            this.grpFileFormat.Controls.Add(this.rdoNoHeaders);
            this.grpFileFormat.Controls.Add(this.rdoHeaders);
            this.grpFileFormat.Dock = DockStyle.Top;
            this.grpFileFormat.Location = new Point(0, 0);
            this.grpFileFormat.Name = StringTable.Lookup(80652);
            this.grpFileFormat.Size = new Size(592, 146);
            this.grpFileFormat.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            this.grpFileFormat.Style.BackColorGradientAngle = 90;
            this.grpFileFormat.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
            this.grpFileFormat.Style.BorderBottom = eStyleBorderType.Solid;
            this.grpFileFormat.Style.BorderBottomWidth = 1;
            this.grpFileFormat.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
            this.grpFileFormat.Style.BorderLeft = eStyleBorderType.Solid;
            this.grpFileFormat.Style.BorderLeftWidth = 1;
            this.grpFileFormat.Style.BorderRight = eStyleBorderType.Solid;
            this.grpFileFormat.Style.BorderRightWidth = 1;
            this.grpFileFormat.Style.BorderTop = eStyleBorderType.Solid;
            this.grpFileFormat.Style.BorderTopWidth = 1;
            this.grpFileFormat.Style.CornerDiameter = 4;
            this.grpFileFormat.Style.CornerType = eCornerType.Rounded;
            this.grpFileFormat.Style.TextAlignment = eStyleTextAlignment.Center;
            this.grpFileFormat.Style.TextColorSchemePart = eColorSchemePart.PanelText;
            this.grpFileFormat.Style.TextLineAlignment = eStyleTextAlignment.Near;
            this.grpFileFormat.StyleMouseDown.CornerType = eCornerType.Square;
            this.grpFileFormat.StyleMouseOver.CornerType = eCornerType.Square;
            this.grpFileFormat.TabIndex = 4;
            this.grpFileFormat.Text = StringTable.Lookup(81033);
            // 
            // ucEncodingSelector1
            // 
            this.ucEncodingSelector1.BackColor = Color.Transparent;
            this.ucEncodingSelector1.Changed = null;
            this.ucEncodingSelector1.Changing = null;
            this.ucEncodingSelector1.Location = new Point(64, 30);
            this.ucEncodingSelector1.Name = StringTable.Lookup(81078);
            this.ucEncodingSelector1.Size = new Size(450, 26);
            this.ucEncodingSelector1.TabIndex = 11;
            // 
            // btnPrevious
            // 
            this.btnPrevious.AccessibleRole = AccessibleRole.PushButton;
            this.btnPrevious.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnPrevious.Location = new Point(551, 33);
            this.btnPrevious.Name = StringTable.Lookup(80962);
            this.btnPrevious.Size = new Size(26, 23);
            this.btnPrevious.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnPrevious.TabIndex = 10;
            this.btnPrevious.Text = StringTable.Lookup(81004);
            this.btnPrevious.Tooltip = StringTable.Lookup(81020);
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.AccessibleRole = AccessibleRole.PushButton;
            this.btnNext.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnNext.Location = new Point(519, 33);
            this.btnNext.Name = StringTable.Lookup(80915);
            this.btnNext.Size = new Size(26, 23);
            this.btnNext.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnNext.TabIndex = 9;
            this.btnNext.Text = StringTable.Lookup(80931);
            this.btnNext.Tooltip = StringTable.Lookup(80959);
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // lblViewFile
            // 
            this.lblViewFile.BackColor = Color.FromArgb(255, 255, 192);
            this.lblViewFile.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblViewFile.Dock = DockStyle.Top;
            this.lblViewFile.Location = new Point(0, 0);
            this.lblViewFile.Name = StringTable.Lookup(81358);
            this.lblViewFile.Size = new Size(586, 23);
            this.lblViewFile.TabIndex = 4;
            this.lblViewFile.Text = StringTable.Lookup(81402);
            this.lblViewFile.TextAlignment = StringAlignment.Center;
            this.lblViewFile.Click += new EventHandler(this.lblViewFile_Click);
            // 
            // rdoNoHeaders
            // 
            this.rdoNoHeaders.BackColor = Color.Transparent;
            this.rdoNoHeaders.BackgroundStyle.CornerType = eCornerType.Square;
            this.rdoNoHeaders.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            this.rdoNoHeaders.Location = new Point(64, 89);
            this.rdoNoHeaders.Name = StringTable.Lookup(81190);
            this.rdoNoHeaders.Size = new Size(361, 23);
            this.rdoNoHeaders.Style = eDotNetBarStyle.StyleManagerControlled;
            this.rdoNoHeaders.TabIndex = 3;
            this.rdoNoHeaders.Text = StringTable.Lookup(81615);
            this.rdoNoHeaders.CheckedChanged += new EventHandler(this.rdoNoHeaders_CheckedChanged);
            // 
            // rdoHeaders
            // 
            this.rdoHeaders.BackColor = Color.Transparent;
            this.rdoHeaders.BackgroundStyle.CornerType = eCornerType.Square;
            this.rdoHeaders.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            this.rdoHeaders.Location = new Point(64, 60);
            this.rdoHeaders.Name = StringTable.Lookup(81561);
            this.rdoHeaders.Size = new Size(361, 23);
            this.rdoHeaders.Style = eDotNetBarStyle.StyleManagerControlled;
            this.rdoHeaders.TabIndex = 2;
            this.rdoHeaders.TabStop = false;
            this.rdoHeaders.Text = StringTable.Lookup(81581);
            this.rdoHeaders.CheckedChanged += new EventHandler(this.rdoHeaders_CheckedChanged);
            // 
            // wizardPageDelimited
            // 
            this.wizardPageDelimited.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.wizardPageDelimited.AntiAlias = false;
            this.wizardPageDelimited.Controls.Add(this.ucXsvFieldDelimited1);
            this.wizardPageDelimited.InteriorPage = false;
            this.wizardPageDelimited.Location = new Point(0, 0);
            this.wizardPageDelimited.Name = StringTable.Lookup(81518);
            this.wizardPageDelimited.PageDescription = StringTable.Lookup(80785);
            this.wizardPageDelimited.PageTitle = StringTable.Lookup(80821);
            this.wizardPageDelimited.Size = new Size(592, 371);
            this.wizardPageDelimited.Style.CornerType = eCornerType.Square;
            this.wizardPageDelimited.StyleMouseDown.CornerType = eCornerType.Square;
            this.wizardPageDelimited.StyleMouseOver.CornerType = eCornerType.Square;
            this.wizardPageDelimited.TabIndex = 8;
            this.wizardPageDelimited.BeforePageDisplay += new WizardCancelPageChangeEventHandler(this.wizardPageDelimited_BeforePageDisplay);
            // 
            // ucXsvFieldDelimited1
            // 
            this.ucXsvFieldDelimited1.Dock = DockStyle.Fill;
            this.ucXsvFieldDelimited1.Location = new Point(0, 0);
            this.ucXsvFieldDelimited1.Margin = new Padding(4);
            this.ucXsvFieldDelimited1.Name = StringTable.Lookup(81411);
            this.ucXsvFieldDelimited1.SampleSize = 20;
            this.ucXsvFieldDelimited1.Size = new Size(592, 371);
            this.ucXsvFieldDelimited1.TabIndex = 0;
            // 
            // wizardPageFixed
            // 
            this.wizardPageFixed.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.wizardPageFixed.AntiAlias = false;
            this.wizardPageFixed.Controls.Add(this.ucFixedFieldDelimited1);
            this.helpProvider1.SetHelpKeyword(this.wizardPageFixed, StringTable.Lookup(81432));
            this.wizardPageFixed.InteriorPage = false;
            this.wizardPageFixed.Location = new Point(0, 0);
            this.wizardPageFixed.Name = StringTable.Lookup(81454);
            this.wizardPageFixed.PageDescription = StringTable.Lookup(80785);
            this.wizardPageFixed.PageTitle = StringTable.Lookup(80821);
            this.helpProvider1.SetShowHelp(this.wizardPageFixed, true);
            this.wizardPageFixed.Size = new Size(592, 371);
            this.wizardPageFixed.Style.CornerType = eCornerType.Square;
            this.wizardPageFixed.StyleMouseDown.CornerType = eCornerType.Square;
            this.wizardPageFixed.StyleMouseOver.CornerType = eCornerType.Square;
            this.wizardPageFixed.TabIndex = 9;
            this.wizardPageFixed.BeforePageDisplay += new WizardCancelPageChangeEventHandler(this.wizardPageFixed_BeforePageDisplay);
            // 
            // ucFixedFieldDelimited1
            // 
            this.ucFixedFieldDelimited1.Dock = DockStyle.Fill;
            this.ucFixedFieldDelimited1.Location = new Point(0, 0);
            this.ucFixedFieldDelimited1.Margin = new Padding(4);
            this.ucFixedFieldDelimited1.Name = StringTable.Lookup(81891);
            this.ucFixedFieldDelimited1.Size = new Size(592, 371);
            this.ucFixedFieldDelimited1.TabIndex = 0;
            // 
            // wizardPageColumnNames
            // 
            this.wizardPageColumnNames.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.wizardPageColumnNames.AntiAlias = false;
            this.wizardPageColumnNames.Controls.Add(this.dataGridViewX2);
            this.wizardPageColumnNames.Controls.Add(this.expandableSplitter2);
            this.wizardPageColumnNames.Controls.Add(this.grpColumnNames);
            this.wizardPageColumnNames.InteriorPage = false;
            this.wizardPageColumnNames.Location = new Point(0, 0);
            this.wizardPageColumnNames.Name = StringTable.Lookup(81914);
            this.wizardPageColumnNames.PageDescription = StringTable.Lookup(80785);
            this.wizardPageColumnNames.PageTitle = StringTable.Lookup(80821);
            this.wizardPageColumnNames.Size = new Size(592, 371);
            this.wizardPageColumnNames.Style.CornerType = eCornerType.Square;
            this.wizardPageColumnNames.StyleMouseDown.CornerType = eCornerType.Square;
            this.wizardPageColumnNames.StyleMouseOver.CornerType = eCornerType.Square;
            this.wizardPageColumnNames.TabIndex = 10;
            this.wizardPageColumnNames.BeforePageDisplay += new WizardCancelPageChangeEventHandler(this.wizardPageColumnNames_BeforePageDisplay);
            // 
            // dataGridViewX2
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font(StringTable.Lookup(80320), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dataGridViewX2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = SystemColors.Window;
            dataGridViewCellStyle5.Font = new Font(StringTable.Lookup(80320), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
            this.dataGridViewX2.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewX2.Dock = DockStyle.Fill;
            this.dataGridViewX2.EnableHeadersVisualStyles = false;
            this.dataGridViewX2.GridColor = Color.FromArgb(208, 215, 229);
            this.dataGridViewX2.Location = new Point(0, 136);
            this.dataGridViewX2.Name = StringTable.Lookup(81741);
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = SystemColors.Control;
            dataGridViewCellStyle6.Font = new Font(StringTable.Lookup(80320), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            this.dataGridViewX2.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewX2.Size = new Size(592, 235);
            this.dataGridViewX2.TabIndex = 2;
            this.dataGridViewX2.KeyDown += new KeyEventHandler(this.dataGridViewX2_KeyDown);
            // 
            // expandableSplitter2
            // 
            this.expandableSplitter2.BackColor2 = Color.FromArgb(101, 147, 207);
            this.expandableSplitter2.BackColor2SchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter2.BackColorSchemePart = eColorSchemePart.PanelBackground;
            this.expandableSplitter2.Dock = DockStyle.Top;
            this.expandableSplitter2.Expandable = false;
            this.expandableSplitter2.ExpandFillColor = Color.FromArgb(101, 147, 207);
            this.expandableSplitter2.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter2.ExpandLineColor = Color.FromArgb(0, 0, 0);
            this.expandableSplitter2.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
            this.expandableSplitter2.GripDarkColor = Color.FromArgb(0, 0, 0);
            this.expandableSplitter2.GripDarkColorSchemePart = eColorSchemePart.ItemText;
            this.expandableSplitter2.GripLightColor = Color.FromArgb(227, 239, 255);
            this.expandableSplitter2.GripLightColorSchemePart = eColorSchemePart.BarBackground;
            this.expandableSplitter2.HotBackColor = Color.FromArgb(252, 151, 61);
            this.expandableSplitter2.HotBackColor2 = Color.FromArgb(255, 184, 94);
            this.expandableSplitter2.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter2.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter2.HotExpandFillColor = Color.FromArgb(101, 147, 207);
            this.expandableSplitter2.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter2.HotExpandLineColor = Color.FromArgb(0, 0, 0);
            this.expandableSplitter2.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
            this.expandableSplitter2.HotGripDarkColor = Color.FromArgb(101, 147, 207);
            this.expandableSplitter2.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter2.HotGripLightColor = Color.FromArgb(227, 239, 255);
            this.expandableSplitter2.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
            this.expandableSplitter2.Location = new Point(0, 130);
            this.expandableSplitter2.Name = StringTable.Lookup(78051);
            this.expandableSplitter2.Size = new Size(592, 6);
            this.expandableSplitter2.Style = eSplitterStyle.Office2007;
            this.expandableSplitter2.TabIndex = 1;
            this.expandableSplitter2.TabStop = false;
            this.expandableSplitter2.Visible = false;
            // 
            // grpColumnNames
            // 
            this.grpColumnNames.CanvasColor = SystemColors.Control;
            this.grpColumnNames.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            this.grpColumnNames.Controls.Add(this.cboAddressMethod);
            this.grpColumnNames.Controls.Add(this.btnUseSample);
            this.grpColumnNames.Controls.Add(this.btnPickNames);
            this.grpColumnNames.Controls.Add(this.btnNumberNames);
            this.grpColumnNames.Controls.Add(this.btnCleanNames);
            this.grpColumnNames.Controls.Add(this.cysalinNavigator1);
            this.grpColumnNames.Controls.Add(this.chkRequiredFields);
            this.grpColumnNames.Controls.Add(this.lblColumnNamesInfo);
            this.grpColumnNames.Dock = DockStyle.Top;
            this.grpColumnNames.Location = new Point(0, 0);
            this.grpColumnNames.Name = StringTable.Lookup(78079);
            this.grpColumnNames.Size = new Size(592, 130);
            this.grpColumnNames.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            this.grpColumnNames.Style.BackColorGradientAngle = 90;
            this.grpColumnNames.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
            this.grpColumnNames.Style.BorderBottom = eStyleBorderType.Solid;
            this.grpColumnNames.Style.BorderBottomWidth = 1;
            this.grpColumnNames.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
            this.grpColumnNames.Style.BorderLeft = eStyleBorderType.Solid;
            this.grpColumnNames.Style.BorderLeftWidth = 1;
            this.grpColumnNames.Style.BorderRight = eStyleBorderType.Solid;
            this.grpColumnNames.Style.BorderRightWidth = 1;
            this.grpColumnNames.Style.BorderTop = eStyleBorderType.Solid;
            this.grpColumnNames.Style.BorderTopWidth = 1;
            this.grpColumnNames.Style.CornerDiameter = 4;
            this.grpColumnNames.Style.CornerType = eCornerType.Rounded;
            this.grpColumnNames.Style.TextAlignment = eStyleTextAlignment.Center;
            this.grpColumnNames.Style.TextColorSchemePart = eColorSchemePart.PanelText;
            this.grpColumnNames.Style.TextLineAlignment = eStyleTextAlignment.Near;
            this.grpColumnNames.StyleMouseDown.CornerType = eCornerType.Square;
            this.grpColumnNames.StyleMouseOver.CornerType = eCornerType.Square;
            this.grpColumnNames.TabIndex = 0;
            this.grpColumnNames.Text = StringTable.Lookup(77971);
            // 
            // cboAddressMethod
            // 
            this.cboAddressMethod.DisplayMember = StringTable.Lookup(77875);
            this.cboAddressMethod.DrawMode = DrawMode.OwnerDrawFixed;
            this.cboAddressMethod.FormattingEnabled = true;
            this.cboAddressMethod.ItemHeight = 14;
            this.cboAddressMethod.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2});
            this.cboAddressMethod.Location = new Point(419, 83);
            this.cboAddressMethod.Name = StringTable.Lookup(78277);
            this.cboAddressMethod.Size = new Size(121, 20);
            this.cboAddressMethod.Style = eDotNetBarStyle.StyleManagerControlled;
            this.cboAddressMethod.TabIndex = 9;
            this.cboAddressMethod.SelectedIndexChanged += new EventHandler(this.cboAddressMethod_SelectedIndexChanged);
            // 
            // comboItem1
            // 
            this.comboItem1.Text = StringTable.Lookup(78335);
            // 
            // comboItem2
            // 
            this.comboItem2.Text = StringTable.Lookup(78228);
            // 
            // btnUseSample
            // 
            this.btnUseSample.AccessibleRole = AccessibleRole.PushButton;
            this.btnUseSample.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnUseSample.Location = new Point(162, 83);
            this.btnUseSample.Name = StringTable.Lookup(78234);
            this.btnUseSample.Size = new Size(75, 23);
            this.btnUseSample.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnUseSample.TabIndex = 3;
            this.btnUseSample.Text = StringTable.Lookup(78259);
            this.btnUseSample.Click += new EventHandler(this.btnUseSample_Click);
            // 
            // btnPickNames
            // 
            this.btnPickNames.AccessibleRole = AccessibleRole.PushButton;
            this.btnPickNames.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnPickNames.Location = new Point(440, 38);
            this.btnPickNames.Name = StringTable.Lookup(78155);
            this.btnPickNames.Size = new Size(75, 23);
            this.btnPickNames.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnPickNames.TabIndex = 8;
            this.btnPickNames.Text = StringTable.Lookup(78191);
            this.btnPickNames.Visible = false;
            this.btnPickNames.Click += new EventHandler(this.btnPickNames_Click);
            // 
            // btnNumberNames
            // 
            this.btnNumberNames.AccessibleRole = AccessibleRole.PushButton;
            this.btnNumberNames.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnNumberNames.Location = new Point(334, 83);
            this.btnNumberNames.Name = StringTable.Lookup(78132);
            this.btnNumberNames.Size = new Size(75, 23);
            this.btnNumberNames.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnNumberNames.TabIndex = 7;
            this.btnNumberNames.Text = StringTable.Lookup(78406);
            this.btnNumberNames.Click += new EventHandler(this.btnNumberNames_Click);
            // 
            // btnCleanNames
            // 
            this.btnCleanNames.AccessibleRole = AccessibleRole.PushButton;
            this.btnCleanNames.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCleanNames.Location = new Point(248, 83);
            this.btnCleanNames.Name = StringTable.Lookup(78429);
            this.btnCleanNames.Size = new Size(75, 23);
            this.btnCleanNames.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnCleanNames.TabIndex = 6;
            this.btnCleanNames.Text = StringTable.Lookup(78340);
            this.btnCleanNames.Click += new EventHandler(this.btnCleanNames_Click);
            // 
            // cysalinNavigator1
            // 
            this.cysalinNavigator1.BackColor = Color.Transparent;
            this.cysalinNavigator1.Location = new Point(4, 29);
            this.cysalinNavigator1.Margin = new Padding(4);
            this.cysalinNavigator1.Name = StringTable.Lookup(78350);
            this.cysalinNavigator1.Size = new Size(378, 44);
            this.cysalinNavigator1.TabIndex = 5;
            this.cysalinNavigator1.Navigated += new NavigatedEventHandler(this.cysalinNavigator1_Navigated);
            // 
            // chkRequiredFields
            // 
            this.chkRequiredFields.BackColor = Color.Transparent;
            this.chkRequiredFields.BackgroundStyle.CornerType = eCornerType.Square;
            this.chkRequiredFields.Location = new Point(16, 82);
            this.chkRequiredFields.Name = StringTable.Lookup(78386);
            this.chkRequiredFields.Size = new Size(140, 24);
            this.chkRequiredFields.Style = eDotNetBarStyle.StyleManagerControlled;
            this.chkRequiredFields.TabIndex = 4;
            this.chkRequiredFields.Text = StringTable.Lookup(78708);
            // 
            // lblColumnNamesInfo
            // 
            this.lblColumnNamesInfo.BackColor = Color.FromArgb(255, 255, 192);
            this.lblColumnNamesInfo.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblColumnNamesInfo.Dock = DockStyle.Top;
            this.lblColumnNamesInfo.Location = new Point(0, 0);
            this.lblColumnNamesInfo.Name = StringTable.Lookup(78609);
            this.lblColumnNamesInfo.Size = new Size(586, 23);
            this.lblColumnNamesInfo.TabIndex = 1;
            this.lblColumnNamesInfo.Text = StringTable.Lookup(78641);
            this.lblColumnNamesInfo.TextAlignment = StringAlignment.Center;
            // 
            // wizardPageMappings
            // 
            this.wizardPageMappings.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.wizardPageMappings.AntiAlias = false;
            this.wizardPageMappings.Controls.Add(this.winformsUcMappings);
            this.helpProvider1.SetHelpKeyword(this.wizardPageMappings, StringTable.Lookup(78980));
            this.wizardPageMappings.InteriorPage = false;
            this.wizardPageMappings.Location = new Point(0, 0);
            this.wizardPageMappings.Name = StringTable.Lookup(78999);
            this.wizardPageMappings.PageDescription = StringTable.Lookup(80785);
            this.wizardPageMappings.PageTitle = StringTable.Lookup(80821);
            this.helpProvider1.SetShowHelp(this.wizardPageMappings, true);
            this.wizardPageMappings.Size = new Size(592, 371);
            this.wizardPageMappings.Style.CornerType = eCornerType.Square;
            this.wizardPageMappings.StyleMouseDown.CornerType = eCornerType.Square;
            this.wizardPageMappings.StyleMouseOver.CornerType = eCornerType.Square;
            this.wizardPageMappings.TabIndex = 11;
            this.wizardPageMappings.BeforePageDisplay += new WizardCancelPageChangeEventHandler(this.wizardPageMappings_BeforePageDisplay);
            // 
            // winformsUcMappings
            // 
            this.winformsUcMappings.AddressFieldPrefix = StringTable.Lookup(79463);
            this.winformsUcMappings.AffixField = StringTable.Lookup(79726);
            this.winformsUcMappings.Dock = DockStyle.Fill;
            this.winformsUcMappings.ForenameField = StringTable.Lookup(67585);
            this.winformsUcMappings.Location = new Point(0, 0);
            this.winformsUcMappings.Margin = new Padding(4);
            this.winformsUcMappings.Name = StringTable.Lookup(67634);
            this.winformsUcMappings.NameField = StringTable.Lookup(68033);
            this.winformsUcMappings.OrganisationField = StringTable.Lookup(68061);
            this.winformsUcMappings.Size = new Size(592, 371);
            this.winformsUcMappings.SurnameField = StringTable.Lookup(68089);
            this.winformsUcMappings.TabIndex = 0;
            this.winformsUcMappings.TitleField = StringTable.Lookup(67979);
            // 
            // wizardPagePreview
            // 
            this.wizardPagePreview.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.wizardPagePreview.AntiAlias = false;
            this.wizardPagePreview.Controls.Add(this.dataGridViewX3);
            this.wizardPagePreview.InteriorPage = false;
            this.wizardPagePreview.Location = new Point(0, 0);
            this.wizardPagePreview.Name = StringTable.Lookup(67952);
            this.wizardPagePreview.PageDescription = StringTable.Lookup(80785);
            this.wizardPagePreview.PageTitle = StringTable.Lookup(80821);
            this.wizardPagePreview.Size = new Size(592, 371);
            this.wizardPagePreview.Style.CornerType = eCornerType.Square;
            this.wizardPagePreview.StyleMouseDown.CornerType = eCornerType.Square;
            this.wizardPagePreview.StyleMouseOver.CornerType = eCornerType.Square;
            this.wizardPagePreview.TabIndex = 13;
            // 
            // dataGridViewX3
            // 
            this.dataGridViewX3.AllowUserToAddRows = false;
            this.dataGridViewX3.AllowUserToDeleteRows = false;
            this.dataGridViewX3.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = SystemColors.Control;
            dataGridViewCellStyle7.Font = new Font(StringTable.Lookup(80320), 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.True;
            this.dataGridViewX3.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewX3.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = SystemColors.Window;
            dataGridViewCellStyle8.Font = new Font(StringTable.Lookup(80320), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.False;
            this.dataGridViewX3.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewX3.Dock = DockStyle.Fill;
            this.dataGridViewX3.EnableHeadersVisualStyles = false;
            this.dataGridViewX3.GridColor = Color.FromArgb(208, 215, 229);
            this.dataGridViewX3.Location = new Point(0, 0);
            this.dataGridViewX3.Name = StringTable.Lookup(67879);
            this.dataGridViewX3.ReadOnly = true;
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = SystemColors.Control;
            dataGridViewCellStyle9.Font = new Font(StringTable.Lookup(80320), 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle9.WrapMode = DataGridViewTriState.True;
            this.dataGridViewX3.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewX3.Size = new Size(592, 371);
            this.dataGridViewX3.TabIndex = 0;
            this.dataGridViewX3.DataError += new DataGridViewDataErrorEventHandler(this.dataGridViewX3_DataError);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = StringTable.Lookup(68290);
            // 
            // frmFileFormatWizardDps
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(592, 417);
            this.Controls.Add(this.wizardControl1);
            this.DoubleBuffered = true;
            this.Icon = ((Icon)(resources.GetObject(StringTable.Lookup(68365))));
            this.MaximizeBox = false;
            this.MinimumSize = new Size(563, 456);
            this.Name = StringTable.Lookup(68387);
            this.Text = StringTable.Lookup(68815);
            this.wizardControl1.ResumeLayout(false);
            this.wizardPageFormat.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewX1)).EndInit();
            this.grpFileFormat.ResumeLayout(false);
            this.wizardPageDelimited.ResumeLayout(false);
            this.wizardPageFixed.ResumeLayout(false);
            this.wizardPageColumnNames.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewX2)).EndInit();
            this.grpColumnNames.ResumeLayout(false);
            this.wizardPageMappings.ResumeLayout(false);
            this.wizardPagePreview.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewX3)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Signature the picker form calls through CalledByDelegate; FieldPickedHandler matches it.
        /// </summary>
        public delegate void FieldPickedDelegate(string fieldName);
    }
}
