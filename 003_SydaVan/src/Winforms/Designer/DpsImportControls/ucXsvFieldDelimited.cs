/*
 * Lets the user choose the field delimiter and text qualifier for a delimited import file and
 * previews the result in a grid. SetInputFileDefinition attaches a shared FileDefinitionInput and
 * sets the controls without firing their handlers, then loads a first preview. After that, each
 * delimiter or qualifier change writes into that same definition, calls BuildFields to rebuild its
 * field list from measured column lengths, and then calls RefreshPreview, which makes the grid's
 * columns from those fields. Preview cells holding characters outside an allowed set are
 * highlighted, and two buttons move to the next or previous row that holds such a character.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.LL;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Swift.Fixed;
using SydaVan.LL.TSBdataReader;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
  public class ucXsvFieldDelimited : UserControl
  {
    /// <summary>
    /// Record count used by both preview paths; 20 unless SampleSize is set.
    /// </summary>
    private int defaultSampleSize;
    /// <summary>
    /// Characters that count as expected in preview cells (letters, digits and a few punctuation
    /// marks); any other character marks a cell.
    /// </summary>
    private List<char> allowableListDelimiters;
    /// <summary>
    /// Shared with the caller through SetInputFileDefinition; every handler below changes this
    /// object in place.
    /// </summary>
    private FileDefinitionInput currentDefinitionInput;
    private IContainer components;
    private GroupPanel groupPanel1;
    private TextBoxX txtTextQualifier;
    private LabelX textBox_FriendlyFilename;
    private TextBoxX txtDelimiter;
    private CheckBoxX checkBoxX2;
    private CheckBoxX checkBoxX1;
    private CheckBoxX checkBoxX3;
    private CheckBoxX checkBoxX4;
    private LabelX textBoxX2;
    private ExpandableSplitter expandableSplitter1;
    private DataGridViewX Nested;
    private ButtonX buttonX2;
    private ButtonX buttonX1;

    public int SampleSize
    {
      get => defaultSampleSize;
      set => defaultSampleSize = value;
    }

    public ucXsvFieldDelimited()
    {
      defaultSampleSize = 20;
      List<char> charList = new List<char>();
      charList.Add('A');
      charList.Add('B');
      charList.Add('C');
      charList.Add('D');
      charList.Add('E');
      charList.Add('F');
      charList.Add('G');
      charList.Add('H');
      charList.Add('I');
      charList.Add('J');
      charList.Add('K');
      charList.Add('L');
      charList.Add('M');
      charList.Add('N');
      charList.Add('O');
      charList.Add('P');
      charList.Add('Q');
      charList.Add('R');
      charList.Add('S');
      charList.Add('T');
      charList.Add('U');
      charList.Add('V');
      charList.Add('W');
      charList.Add('X');
      charList.Add('Y');
      charList.Add('Z');
      charList.Add('a');
      charList.Add('b');
      charList.Add('c');
      charList.Add('d');
      charList.Add('e');
      charList.Add('f');
      charList.Add('g');
      charList.Add('h');
      charList.Add('i');
      charList.Add('j');
      charList.Add('k');
      charList.Add('l');
      charList.Add('m');
      charList.Add('n');
      charList.Add('o');
      charList.Add('p');
      charList.Add('q');
      charList.Add('r');
      charList.Add('s');
      charList.Add('t');
      charList.Add('u');
      charList.Add('v');
      charList.Add('w');
      charList.Add('x');
      charList.Add('y');
      charList.Add('z');
      charList.Add('0');
      charList.Add('1');
      charList.Add('2');
      charList.Add('3');
      charList.Add('4');
      charList.Add('5');
      charList.Add('6');
      charList.Add('7');
      charList.Add('8');
      charList.Add('9');
      charList.Add(',');
      charList.Add('.');
      charList.Add('-');
      charList.Add('/');
      charList.Add('\\');
      charList.Add('\'');
      charList.Add(' ');
      allowableListDelimiters = charList;
      currentDefinitionInput = new FileDefinitionInput();
      InitializeComponent();
    }

    /// <summary>
    /// Loads the qualifier box from the current definition with its TextChanged handler detached,
    /// so the load does not rebuild fields or refresh the preview; the finally block reattaches the
    /// handler even if the assignment throws.
    /// </summary>
    private void SetOptions(bool useTextQualifier, string textQualifier)
    {
      txtTextQualifier.TextChanged -= new EventHandler(txtTextQualifier_TextChanged);
      try
      {
        if (currentDefinitionInput.HasTextQualifier)
          txtTextQualifier.Text = currentDefinitionInput.TextQualifier;
        else
          txtTextQualifier.Text = "";
      }
      finally
      {
        txtTextQualifier.TextChanged += new EventHandler(txtTextQualifier_TextChanged);
      }
    }

    /// <summary>
    /// Checking each format's radio button with its handler detached keeps the supplied Fields
    /// unchanged: the handler would call BuildFields and replace them with measured columns.
    /// </summary>
    public void SetInputFileDefinition(
      FileDefinitionInput inputFileDefinition)
    {
      currentDefinitionInput = inputFileDefinition;
      SetOptions(currentDefinitionInput.HasTextQualifier, currentDefinitionInput.TextQualifier);
      if (currentDefinitionInput.Format == FileEnums.Format.TabDelimited.ToString())
      {
        checkBoxX1.CheckedChanged -= new EventHandler(checkBoxX1_CheckedChanged);
        checkBoxX1.Checked = true;
        checkBoxX1.CheckedChanged += new EventHandler(checkBoxX1_CheckedChanged);
      }
      else if (currentDefinitionInput.Format == FileEnums.Format.CSVDelimited.ToString())
      {
        checkBoxX4.CheckedChanged -= new EventHandler(checkBoxX4_CheckedChanged);
        checkBoxX4.Checked = true;
        checkBoxX4.CheckedChanged += new EventHandler(checkBoxX4_CheckedChanged);
      }
      else if (currentDefinitionInput.Format == FileEnums.Format.PipeDelimited.ToString())
      {
        checkBoxX3.CheckedChanged -= new EventHandler(checkBoxX3_CheckedChanged);
        checkBoxX3.Checked = true;
        checkBoxX3.CheckedChanged += new EventHandler(checkBoxX3_CheckedChanged);
      }
      else if (currentDefinitionInput.Format == FileEnums.Format.Delimited.ToString())
      {
        // For Other, both handlers are detached, because setting the delimiter text would
        // otherwise fire txtDelimiter_TextChanged and rebuild the fields.
        checkBoxX2.CheckedChanged -= new EventHandler(checkBoxX2_CheckedChanged);
        txtDelimiter.TextChanged -= new EventHandler(txtDelimiter_TextChanged);
        checkBoxX2.Checked = true;
        txtDelimiter.Text = currentDefinitionInput.Delimiter;
        checkBoxX2.CheckedChanged += new EventHandler(checkBoxX2_CheckedChanged);
        txtDelimiter.TextChanged += new EventHandler(txtDelimiter_TextChanged);
      }
      // The first preview goes through the definition's own reader, so it shows the fields the
      // definition already has.
      LoadPreview();
    }

    /// <summary>
    /// Tab, CSV and pipe are valid without further input; Other also needs exactly one delimiter
    /// character; with no format checked the definition is rejected.
    /// </summary>
    public bool DefinitionOK(out string reasonWhyNot)
    {
      if (checkBoxX1.Checked | checkBoxX4.Checked | checkBoxX3.Checked)
      {
        reasonWhyNot = "";
        return true;
      }
      if (checkBoxX2.Checked)
      {
        if (txtDelimiter.Text.Length == 1)
        {
          reasonWhyNot = "";
          return true;
        }
        reasonWhyNot = "Incorrect definition file name. Please use a valid file name.";
        return false;
      }
      reasonWhyNot = "Incorrect field specifications. Please select a delimiter.";
      return false;
    }

    /// <summary>
    /// Maps the checked format to its separator, checked in the order CSV, pipe, tab, Other; for
    /// example Other with "~" gives '~', and Other with an empty box or no format checked gives
    /// '\0'.
    /// </summary>
    private char FieldDelimiter()
    {
      if (checkBoxX4.Checked)
        return ',';
      if (checkBoxX3.Checked)
        return '|';
      if (checkBoxX1.Checked)
        return '\t';
      return checkBoxX2.Checked && txtDelimiter.Text.Length == 1 ? txtDelimiter.Text[0] : '\0';
    }

    /// <summary>
    /// Values are placed by position, so value i goes into column i; a record with more values than
    /// the table has columns makes the row indexer throw, and with fewer values the remaining cells
    /// stay DBNull.
    /// </summary>
    private void AddRecord(DataTable mdStore, IList<string> record)
    {
      DataRow row = mdStore.NewRow();
      for (int ordinal = 0; ordinal < record.Count; ++ordinal)
        row.SetField(ordinal, record[ordinal]);
      mdStore.Rows.Add(row);
    }

    /// <summary>
    /// Names come from the header values when the definition has a header, or else from
    /// columnNameFormat with a 1-based index; for example "Col {0}" at index 2 gives "Col 3".
    /// Length -1 marks the length as not measured.
    /// </summary>
    private HeaderRecord ReadHeader(CsvReader csv, string columnNameFormat)
    {
      HeaderRecord headerRecord = csv.ReadHeaderRecord();
      currentDefinitionInput.Fields.Clear();
      for (int index = 0; index < headerRecord.Values.Count; ++index)
      {
        FileDefinitionField field = new FileDefinitionField();
        if (currentDefinitionInput.HasHeader)
          field.Name = headerRecord.Values[index];
        else
          field.Name = string.Format(columnNameFormat, (index + 1).ToString());
        field.Description = field.Name;
        field.Length = -1;
        currentDefinitionInput.Fields.Add(field);
      }
      return headerRecord;
    }

    /// <summary>
    /// Always uses generated names, as in ReadHeader without a header row, and returns the data
    /// record it read.
    /// </summary>
    private DataRecord ReadRecord(CsvReader csv, string columnNameFormat)
    {
      DataRecord dataRecord = csv.ReadDataRecord();
      currentDefinitionInput.Fields.Clear();
      for (int index = 0; index < dataRecord.Values.Count; ++index)
      {
        FileDefinitionField field = new FileDefinitionField();
        field.Name = string.Format(columnNameFormat, (index + 1).ToString());
        field.Description = field.Name;
        field.Length = -1;
        currentDefinitionInput.Fields.Add(field);
      }
      return dataRecord;
    }

    /// <summary>
    /// Columns are taken from the definition's Fields, so BuildFields must run first; every handler
    /// calls the two in that order.
    /// </summary>
    private void RefreshPreview()
    {
      if (currentDefinitionInput.File == null)
        return;
      CsvReader csv = new CsvReader(currentDefinitionInput.File, currentDefinitionInput.Encoding);
      csv.ValueSeparator = FieldDelimiter();
      csv.UseValueDelimiter = currentDefinitionInput.HasTextQualifier;
      // TextQualifier[0] needs a non-empty qualifier; txtTextQualifier_TextChanged sets
      // HasTextQualifier only when the text is non-empty.
      if (currentDefinitionInput.HasTextQualifier)
        csv.ValueDelimiter = currentDefinitionInput.TextQualifier[0];
      DataTable preview = new DataTable();
      for (int index = 0; index < currentDefinitionInput.Fields.Count; ++index)
        preview.Columns.Add(currentDefinitionInput.Fields[index].Name);
      // Asks the reader for SampleSize records and copies each one's values into a row of the
      // preview table.
      foreach (DataRecord record in csv.ReadDataRecords(defaultSampleSize))
        AddRecord(preview, record.Values);
      Nested.RowHeadersVisible = false;
      Nested.DataSource = preview;
    }

    /// <summary>
    /// Unlike RefreshPreview, reads through the data reader built from the whole definition, so the
    /// delimiter radio buttons do not affect it.
    /// </summary>
    private void LoadPreview()
    {
      if (currentDefinitionInput.File == null)
        return;
      CysalinDataReader reader = new CysalinDataReader(currentDefinitionInput.File, currentDefinitionInput);
      DataTable preview = reader.ReadSample(defaultSampleSize);
      Nested.RowHeadersVisible = false;
      Nested.DataSource = preview;
    }

    /// <summary>
    /// The radio-style boxes also raise CheckedChanged when they are cleared; those calls return
    /// early, so only the newly checked box updates the definition.
    /// </summary>
    private void checkBoxX2_CheckedChanged(object sender, EventArgs e)
    {
      if (!checkBoxX2.Checked)
        return;
      currentDefinitionInput.Format = FileEnums.Format.Delimited.ToString();
      currentDefinitionInput.Delimiter = txtDelimiter.Text;
      // With an empty delimiter box the format and delimiter are still stored, but no fields are
      // built and the preview is left as it was.
      if (txtDelimiter.Text != "")
      {
        BuildFields(currentDefinitionInput);
        RefreshPreview();
      }
    }

    /// <summary>
    /// Also wired to the box's Leave event in InitializeComponent, so leaving the box runs the
    /// rebuild again.
    /// </summary>
    private void txtDelimiter_TextChanged(object sender, EventArgs e)
    {
      currentDefinitionInput.Delimiter = txtDelimiter.Text;
      if (txtDelimiter.Text != "")
      {
        BuildFields(currentDefinitionInput);
        RefreshPreview();
      }
    }

    private void checkBoxX1_CheckedChanged(object sender, EventArgs e)
    {
      if (!checkBoxX1.Checked)
        return;
      currentDefinitionInput.Format = FileEnums.Format.TabDelimited.ToString();
      BuildFields(currentDefinitionInput);
      RefreshPreview();
    }

    private void checkBoxX3_CheckedChanged(object sender, EventArgs e)
    {
      if (!checkBoxX3.Checked)
        return;
      currentDefinitionInput.Format = FileEnums.Format.PipeDelimited.ToString();
      BuildFields(currentDefinitionInput);
      RefreshPreview();
    }

    private void checkBoxX4_CheckedChanged(object sender, EventArgs e)
    {
      if (!checkBoxX4.Checked)
        return;
      currentDefinitionInput.Format = FileEnums.Format.CSVDelimited.ToString();
      BuildFields(currentDefinitionInput);
      RefreshPreview();
    }

    /// <summary>
    /// The reader is set up like the one in RefreshPreview, so the lengths are measured with the
    /// separator and qualifier shown on screen; the record count returned by the analyser is not
    /// used.
    /// </summary>
    private IList<int> GetFieldLengths(FileDefinitionInput definition)
    {
      long recordCount = 0;
      CsvReader csv = new CsvReader(definition.File, definition.Encoding);
      csv.ValueSeparator = FieldDelimiter();
      csv.UseValueDelimiter = currentDefinitionInput.HasTextQualifier;
      if (currentDefinitionInput.HasTextQualifier)
        csv.ValueDelimiter = currentDefinitionInput.TextQualifier[0];
      return new FileAnalyser(currentDefinitionInput.File, definition.Encoding).GetFieldLengths(csv, ref recordCount);
    }

    /// <summary>
    /// Replaces the definition's fields with one field per measured column, named "Column Number
    /// 1", "Column Number 2" and so on; for example lengths [5, 12, 3] give three fields with
    /// lengths 5, 12 and 3.
    /// </summary>
    private void BuildFields(FileDefinitionInput definition)
    {
      if (definition.File == null)
        return;
      // The old cursor is restored in finally so the wait cursor does not stay if the analysis
      // throws; because the lengths are read before Fields is cleared, a failure there leaves the
      // old fields in place.
      Cursor cursor = Cursor;
      Cursor = Cursors.WaitCursor;
      try
      {
        IList<int> fieldLengths = GetFieldLengths(definition);
        currentDefinitionInput.Fields.Clear();
        for (int index = 0; index < fieldLengths.Count; ++index)
        {
          FileDefinitionField field = new FileDefinitionField();
          field.Name = string.Format("Column Number {0}", (index + 1).ToString());
          field.Length = fieldLengths[index];
          field.Description = field.Name;
          currentDefinitionInput.Fields.Add(field);
        }
      }
      finally
      {
        Cursor = cursor;
      }
    }

    /// <summary>
    /// The qualifier box allows one character, so the definition holds either one qualifier with
    /// HasTextQualifier true or an empty one with it false.
    /// </summary>
    private void txtTextQualifier_TextChanged(object sender, EventArgs e)
    {
      currentDefinitionInput.TextQualifier = txtTextQualifier.Text;
      currentDefinitionInput.HasTextQualifier = txtTextQualifier.Text != "";
      BuildFields(currentDefinitionInput);
      RefreshPreview();
    }

    /// <summary>
    /// Checks the text of each painted cell and marks the whole cell red on yellow at the first
    /// character not found in the allowed list; null values are left with their normal style.
    /// </summary>
    private void Nested_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      if (e.Value == null)
        return;
      string text = e.Value.ToString();
      for (int index = 0; index < text.Length; ++index)
      {
        char character = text[index];
        if (allowableListDelimiters.IndexOf(character) == -1 && character != '-')
        {
          e.CellStyle.ForeColor = Color.Red;
          e.CellStyle.BackColor = Color.Yellow;
          return;
        }
      }
    }

    /// <summary>
    /// Returns true as soon as one character is missing from the allowed list; for example "AB-12"
    /// gives false and "A_B" gives true.
    /// </summary>
    private bool HasUnexpectedCharacter(string value)
    {
      for (int index = 0; index < value.Length; ++index)
      {
        if (allowableListDelimiters.IndexOf(value[index]) == -1)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Searches forward from the row after the current one; for example with current row 5 of 20 it
    /// checks rows 6 to 19. The first matching cell becomes current and its row is scrolled to the
    /// top, and if no row matches nothing changes.
    /// </summary>
    private void buttonX1_Click(object sender, EventArgs e)
    {
      int rowIndex = 1;
      if (Nested.CurrentRow != null)
        rowIndex = Nested.CurrentRow.Index + 1;
      for (; rowIndex < Nested.Rows.Count; ++rowIndex)
      {
        bool found = false;
        for (int cellIndex = 0; cellIndex < Nested.Rows[rowIndex].Cells.Count; ++cellIndex)
        {
          if (HasUnexpectedCharacter(Nested.Rows[rowIndex].Cells[cellIndex].Value.ToString()))
          {
            Nested.FirstDisplayedScrollingRowIndex = rowIndex;
            Nested.CurrentCell = Nested.Rows[rowIndex].Cells[cellIndex];
            found = true;
            break;
          }
        }
        if (found)
          break;
      }
    }

    /// <summary>
    /// Searches backward from the row before the current one, or from the second-to-last row when
    /// there is no current row; for example with current row 5 it checks rows 4 down to 0.
    /// </summary>
    private void buttonX2_Click(object sender, EventArgs e)
    {
      int rowIndex = Nested.Rows.Count - 2;
      if (Nested.CurrentRow != null)
        rowIndex = Nested.CurrentRow.Index - 1;
      for (; rowIndex >= 0; --rowIndex)
      {
        bool found = false;
        for (int cellIndex = 0; cellIndex < Nested.Rows[rowIndex].Cells.Count; ++cellIndex)
        {
          if (HasUnexpectedCharacter(Nested.Rows[rowIndex].Cells[cellIndex].Value.ToString()))
          {
            Nested.FirstDisplayedScrollingRowIndex = rowIndex;
            Nested.CurrentCell = Nested.Rows[rowIndex].Cells[cellIndex];
            found = true;
            break;
          }
        }
        if (found)
          break;
      }
    }

    private void ucXsvFieldDelimited_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Disposes the designer container only when called from Dispose(), not from the finalizer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: the options panel docks at the top above the read-only preview grid, both
    /// text boxes accept one character, and the four format boxes are drawn as radio buttons.
    /// </summary>
    private void InitializeComponent()
    {
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      this.groupPanel1 = new GroupPanel();
      this.buttonX2 = new ButtonX();
      this.buttonX1 = new ButtonX();
      this.txtTextQualifier = new TextBoxX();
      this.textBox_FriendlyFilename = new LabelX();
      this.txtDelimiter = new TextBoxX();
      this.checkBoxX2 = new CheckBoxX();
      this.checkBoxX1 = new CheckBoxX();
      this.checkBoxX3 = new CheckBoxX();
      this.checkBoxX4 = new CheckBoxX();
      this.textBoxX2 = new LabelX();
      this.expandableSplitter1 = new ExpandableSplitter();
      this.Nested = new DataGridViewX();
      this.groupPanel1.SuspendLayout();
      ((ISupportInitialize) this.Nested).BeginInit();
      this.SuspendLayout();
      this.groupPanel1.CanvasColor = SystemColors.Control;
      this.groupPanel1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
      this.groupPanel1.Controls.Add(this.buttonX2);
      this.groupPanel1.Controls.Add(this.buttonX1);
      this.groupPanel1.Controls.Add(this.txtTextQualifier);
      this.groupPanel1.Controls.Add(this.textBox_FriendlyFilename);
      this.groupPanel1.Controls.Add(this.txtDelimiter);
      this.groupPanel1.Controls.Add(this.checkBoxX2);
      this.groupPanel1.Controls.Add(this.checkBoxX1);
      this.groupPanel1.Controls.Add(this.checkBoxX3);
      this.groupPanel1.Controls.Add(this.checkBoxX4);
      this.groupPanel1.Controls.Add(this.textBoxX2);
      this.groupPanel1.Dock = DockStyle.Top;
      this.groupPanel1.Location = new Point(0, 0);
      this.groupPanel1.Name = "groupPanel1";
      this.groupPanel1.Size = new Size(500, 121);
      this.groupPanel1.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
      this.groupPanel1.Style.BackColorGradientAngle = 90;
      this.groupPanel1.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
      this.groupPanel1.Style.BorderBottom = eStyleBorderType.Solid;
      this.groupPanel1.Style.BorderBottomWidth = 1;
      this.groupPanel1.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
      this.groupPanel1.Style.BorderLeft = eStyleBorderType.Solid;
      this.groupPanel1.Style.BorderLeftWidth = 1;
      this.groupPanel1.Style.BorderRight = eStyleBorderType.Solid;
      this.groupPanel1.Style.BorderRightWidth = 1;
      this.groupPanel1.Style.BorderTop = eStyleBorderType.Solid;
      this.groupPanel1.Style.BorderTopWidth = 1;
      this.groupPanel1.Style.CornerDiameter = 4;
      this.groupPanel1.Style.CornerType = eCornerType.Rounded;
      this.groupPanel1.Style.TextAlignment = eStyleTextAlignment.Center;
      this.groupPanel1.Style.TextColorSchemePart = eColorSchemePart.PanelText;
      this.groupPanel1.Style.TextLineAlignment = eStyleTextAlignment.Near;
      this.groupPanel1.StyleMouseDown.CornerType = eCornerType.Square;
      this.groupPanel1.StyleMouseOver.CornerType = eCornerType.Square;
      this.groupPanel1.TabIndex = 4;
      this.groupPanel1.Text = "Options";
      this.buttonX2.AccessibleRole = AccessibleRole.PushButton;
      this.buttonX2.ColorTable = eButtonColor.OrangeWithBackground;
      this.buttonX2.Location = new Point(462, 67);
      this.buttonX2.Name = "buttonX2";
      this.buttonX2.Size = new Size(26, 23);
      this.buttonX2.Style = eDotNetBarStyle.StyleManagerControlled;
      this.buttonX2.TabIndex = 25;
      this.buttonX2.Text = "→";
      this.buttonX2.Tooltip = "Shift column plus 1";
      this.buttonX2.Click += new EventHandler(this.buttonX2_Click);
      this.buttonX1.AccessibleRole = AccessibleRole.PushButton;
      this.buttonX1.ColorTable = eButtonColor.OrangeWithBackground;
      this.buttonX1.Location = new Point(430, 67);
      this.buttonX1.Name = "buttonX1";
      this.buttonX1.Size = new Size(26, 23);
      this.buttonX1.Style = eDotNetBarStyle.StyleManagerControlled;
      this.buttonX1.TabIndex = 24;
      this.buttonX1.Text = "←";
      this.buttonX1.Tooltip = "Shift column minus 1";
      this.buttonX1.Click += new EventHandler(this.buttonX1_Click);
      this.txtTextQualifier.Border.Class = "TextBoxBorder";
      this.txtTextQualifier.Border.CornerType = eCornerType.Square;
      this.txtTextQualifier.Location = new Point(109, 67);
      this.txtTextQualifier.MaxLength = 1;
      this.txtTextQualifier.Name = "txtTextQualifier";
      this.txtTextQualifier.Size = new Size(40, 20);
      this.txtTextQualifier.TabIndex = 23;
      this.txtTextQualifier.TextChanged += new EventHandler(this.txtTextQualifier_TextChanged);
      this.textBox_FriendlyFilename.BackColor = Color.Transparent;
      this.textBox_FriendlyFilename.BackgroundStyle.CornerType = eCornerType.Square;
      this.textBox_FriendlyFilename.Location = new Point(42, 67);
      this.textBox_FriendlyFilename.Name = "textBox_FriendlyFilename";
      this.textBox_FriendlyFilename.Size = new Size(52, 23);
      this.textBox_FriendlyFilename.TabIndex = 22;
      this.textBox_FriendlyFilename.Text = "File Title";
      this.txtDelimiter.Border.Class = "TextBoxBorder";
      this.txtDelimiter.Border.CornerType = eCornerType.Square;
      this.txtDelimiter.Location = new Point(442, 35);
      this.txtDelimiter.MaxLength = 1;
      this.txtDelimiter.Name = "txtDelimiter";
      this.txtDelimiter.Size = new Size(48, 20);
      this.txtDelimiter.TabIndex = 21;
      this.txtDelimiter.Leave += new EventHandler(this.txtDelimiter_TextChanged);
      this.txtDelimiter.TextChanged += new EventHandler(this.txtDelimiter_TextChanged);
      this.checkBoxX2.BackColor = Color.Transparent;
      this.checkBoxX2.BackgroundStyle.CornerType = eCornerType.Square;
      this.checkBoxX2.CheckBoxStyle = eCheckBoxStyle.RadioButton;
      this.checkBoxX2.Location = new Point(370, 35);
      this.checkBoxX2.Name = "checkBoxX2";
      this.checkBoxX2.Size = new Size(62, 23);
      this.checkBoxX2.Style = eDotNetBarStyle.StyleManagerControlled;
      this.checkBoxX2.TabIndex = 20;
      this.checkBoxX2.Text = "Other";
      this.checkBoxX2.CheckedChanged += new EventHandler(this.checkBoxX2_CheckedChanged);
      this.checkBoxX1.BackColor = Color.Transparent;
      this.checkBoxX1.BackgroundStyle.CornerType = eCornerType.Square;
      this.checkBoxX1.CheckBoxStyle = eCheckBoxStyle.RadioButton;
      this.checkBoxX1.Location = new Point(260, 38);
      this.checkBoxX1.Name = "checkBoxX1";
      this.checkBoxX1.Size = new Size(54, 23);
      this.checkBoxX1.Style = eDotNetBarStyle.StyleManagerControlled;
      this.checkBoxX1.TabIndex = 18;
      this.checkBoxX1.Text = "Tab                  <TAB>";
      this.checkBoxX1.CheckedChanged += new EventHandler(this.checkBoxX1_CheckedChanged);
      this.checkBoxX3.BackColor = Color.Transparent;
      this.checkBoxX3.BackgroundStyle.CornerType = eCornerType.Square;
      this.checkBoxX3.CheckBoxStyle = eCheckBoxStyle.RadioButton;
      this.checkBoxX3.Location = new Point(150, 38);
      this.checkBoxX3.Name = "checkBoxX3";
      this.checkBoxX3.Size = new Size(54, 23);
      this.checkBoxX3.Style = eDotNetBarStyle.StyleManagerControlled;
      this.checkBoxX3.TabIndex = 17;
      this.checkBoxX3.Text = "Pipe              |";
      this.checkBoxX3.CheckedChanged += new EventHandler(this.checkBoxX3_CheckedChanged);
      this.checkBoxX4.BackColor = Color.Transparent;
      this.checkBoxX4.BackgroundStyle.CornerType = eCornerType.Square;
      this.checkBoxX4.CheckBoxStyle = eCheckBoxStyle.RadioButton;
      this.checkBoxX4.Location = new Point(21, 38);
      this.checkBoxX4.Name = "checkBoxX4";
      this.checkBoxX4.Size = new Size(73, 23);
      this.checkBoxX4.Style = eDotNetBarStyle.StyleManagerControlled;
      this.checkBoxX4.TabIndex = 16;
      this.checkBoxX4.Text = "CSV           ,";
      this.checkBoxX4.CheckedChanged += new EventHandler(this.checkBoxX4_CheckedChanged);
      this.textBoxX2.BackColor = Color.FromArgb(255, 255, 192);
      this.textBoxX2.BackgroundStyle.CornerType = eCornerType.Square;
      this.textBoxX2.Dock = DockStyle.Top;
      this.textBoxX2.Location = new Point(0, 0);
      this.textBoxX2.Name = "textBoxX2";
      this.textBoxX2.Size = new Size(494, 23);
      this.textBoxX2.TabIndex = 4;
      this.textBoxX2.Text = "Field Delimited File Options";
      this.textBoxX2.TextAlignment = StringAlignment.Center;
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
      this.expandableSplitter1.Location = new Point(0, 121);
      this.expandableSplitter1.Name = "expandableSplitter1";
      this.expandableSplitter1.Size = new Size(500, 6);
      this.expandableSplitter1.Style = eSplitterStyle.Office2007;
      this.expandableSplitter1.TabIndex = 5;
      this.expandableSplitter1.TabStop = false;
      this.expandableSplitter1.Visible = false;
      this.Nested.AllowUserToAddRows = false;
      this.Nested.AllowUserToDeleteRows = false;
      this.Nested.AllowUserToOrderColumns = true;
      this.Nested.AllowUserToResizeRows = false;
      this.Nested.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
      dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = SystemColors.Control;
      dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
      dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
      this.Nested.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.Nested.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = SystemColors.Window;
      dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
      this.Nested.DefaultCellStyle = dataGridViewCellStyle2;
      this.Nested.Dock = DockStyle.Fill;
      this.Nested.EnableHeadersVisualStyles = false;
      this.Nested.GridColor = Color.FromArgb(208, 215, 229);
      this.Nested.Location = new Point(0, 127);
      this.Nested.Name = "Nested";
      this.Nested.ReadOnly = true;
      dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = SystemColors.Control;
      dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle3.SelectionForeColor = SystemColors.ControlText;
      dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
      this.Nested.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this.Nested.Size = new Size(500, 192);
      this.Nested.TabIndex = 6;
      this.Nested.CellPainting += new DataGridViewCellPaintingEventHandler(this.Nested_CellPainting);
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.Nested);
      this.Controls.Add(this.expandableSplitter1);
      this.Controls.Add(this.groupPanel1);
      this.Name = "ucXsvFieldDelimited";
      this.Size = new Size(500, 319);
      this.Load += new EventHandler(this.ucXsvFieldDelimited_Load);
      this.groupPanel1.ResumeLayout(false);
      ((ISupportInitialize) this.Nested).EndInit();
      this.ResumeLayout(false);
    }
  }
}
