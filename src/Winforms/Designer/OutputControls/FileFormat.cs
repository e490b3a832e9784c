/*
 * Lets the user edit a DataFileOptions object: output folder, file prefix, output format, field
 * delimiter for delimited output, a header-row flag and a merge flag. ObjectToDisplay copies an
 * options object into the controls, and DisplayToObject copies the controls back, so a caller
 * loads with the first and saves with the second. Delimiters pass through two parallel arrays: a
 * display name for each combo item, and a one-letter stored code at the same index. The last combo
 * item also serves as the slot for a custom delimiter typed in a side text box. Toggling the merge
 * check box raises MergeOutputChanged with its new state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SydaVan.UI.Dialogs;
using System.Drawing;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

using SydaVan.IO.Options;

namespace SydaVan.Winforms.Designer.OutputControls
{
    public class FileFormat : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupPanel groupPanel;
        private CheckBoxX chkSQLite;
        private CheckBoxX chkMicrosoftXml;
        private CheckBoxX chkdBaseIII;
        private TextBoxX txtFilePrefix;
        private LabelX lblFilePrefix;
        private ButtonX cmdSavePath;
        private LabelX lblTitle;
        private CheckBoxX chkIncludeHeaders;
        private ComboBoxEx cboCommaSeparated;
        private ComboItem comboItem1;
        private ComboItem comboItem2;
        private CheckBoxX chkFixedWidth;
        private CheckBoxX chkCommaSeparated;
        private LabelX lblFileFormat;
        private TextBoxX txtFileRootName;
        private LabelX lblOutputFolder;
        private FolderBrowserDialog folderBrowser;
        private CheckBoxX chkMergeOutputs;
        private TextBoxX txtDelimitedCustom;
        private HelpProvider helpProvider;

        public FileFormat()
        {
            // InitializeComponent fills the combo with two designer items. These are cleared and
            // replaced by the four display names, so combo index i lines up with index i of
            // DelimitedDataValues, and index 3 is the last item.
            InitializeComponent();

            cboCommaSeparated.Items.Clear();
            foreach (string displayValue in DelimitedDisplayValues)
            {
                cboCommaSeparated.Items.Add(displayValue);
            }
        }

        /// <summary>
        /// Folder shown when ObjectToDisplay gets null, and the folder where the browser starts;
        /// callers may replace it through DataOutputFolder.
        /// </summary>
        private string _dataOutputFolder = StringTable.Lookup(118067);
        public string DataOutputFolder
        {
            get { return _dataOutputFolder; }
            set { _dataOutputFolder = value; }
        }

        /// <summary>
        /// Combo text for each delimiter, in combo order; ObjectToDisplay assigns these strings to
        /// the combo's Text to select an item.
        /// </summary>
        private string[] DelimitedDisplayValues = new[]
        {
            "Tab",
            "Comma",
            "Semi",
            "Pipe"
        };

        /// <summary>
        /// Stored FieldDelimiter codes, parallel to DelimitedDisplayValues: index 1 is shown as
        /// Comma and saved as "c". DisplayToObject indexes this array with the combo's
        /// SelectedIndex.
        /// </summary>
        private string[] DelimitedDataValues = new[]{
            "t",
            "c",
            "s",
            "p"
        };


        /// <summary>
        /// Opens the browser at DataOutputFolder rather than at the folder currently typed, and
        /// writes the chosen path into the folder text box; cancelling leaves the box unchanged.
        /// </summary>
        private void cmdSavePath_Click(object sender, EventArgs e)
        {
            // Set the default path
            folderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;
            folderBrowser.SelectedPath = DataOutputFolder;

            // Starting the Folder Browser
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                // Dislay the Folder
                this.txtFileRootName.Text = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Gives the text boxes "" instead of null when the options carry no folder or file root.
        /// </summary>
        private string EmptyIfNull(string val)
        {
            if (val is null)
                return "";
            else
                return val;
        }

        /// <summary>
        /// With null, resets the controls to defaults (delimited on, headers off, merge on) and
        /// returns before reading anything. Otherwise it copies each field across. Format buttons
        /// for formats not named are left as they were, except that None clears the fixed-width and
        /// delimited buttons.
        /// </summary>
        public void ObjectToDisplay(DataFileOptions dataOptions)
        {
            if (dataOptions == null)
            {
                txtFileRootName.Text = DataOutputFolder;
                txtFilePrefix.Text = "";
                chkCommaSeparated.Checked = true;
                cboCommaSeparated.Text = StringTable.Lookup(114935);
                chkIncludeHeaders.Checked = false;
                chkMergeOutputs.Checked = true;
                return;
            }

            txtFileRootName.Text = EmptyIfNull(dataOptions.Folder);
            txtFilePrefix.Text = EmptyIfNull(dataOptions.FileRoot);

            // File Format
            switch (dataOptions.Format)
            {
                case OutputFileFormat.None:
                    {
                        chkCommaSeparated.Checked = false;
                        chkFixedWidth.Checked = false;
                        break;
                    }

                case OutputFileFormat.FixedWidth:
                    {
                        chkFixedWidth.Checked = true;
                        break;
                    }

                case OutputFileFormat.Delimited:
                    {
                        chkCommaSeparated.Checked = true;
                        // Codes "t", "c" and "s" select their named item. Any other non-empty
                        // code, including "p", selects the last item and puts the code in the
                        // custom box, so "|" shows as Pipe with "|" beside it.
                        if (dataOptions.FieldDelimiter == "")
                        {
                            cboCommaSeparated.Text = "";
                        }
                        else if (dataOptions.FieldDelimiter == DelimitedDataValues[0])
                        {
                            cboCommaSeparated.Text = DelimitedDisplayValues[0];
                        }
                        else if (dataOptions.FieldDelimiter == DelimitedDataValues[1])
                        {
                            cboCommaSeparated.Text = DelimitedDisplayValues[1];
                        }
                        else if (dataOptions.FieldDelimiter == DelimitedDataValues[2])
                        {
                            cboCommaSeparated.Text = DelimitedDisplayValues[2];
                        }
                        else
                        {
                            cboCommaSeparated.Text = DelimitedDisplayValues[3];
                            txtDelimitedCustom.Text = dataOptions.FieldDelimiter;
                        }
                        break;
                    }

                case OutputFileFormat.Dbf:
                    {
                        chkdBaseIII.Checked = true;
                        break;
                    }

                case OutputFileFormat.Sqlite:
                    {
                        chkSQLite.Checked = true;
                        break;
                    }

                case OutputFileFormat.Xml:
                    {
                        chkMicrosoftXml.Checked = true;
                        break;
                    }
            }

            chkIncludeHeaders.Checked = dataOptions.IncludeFieldHeaderRow;
            chkMergeOutputs.Checked = dataOptions.MergeInputs;
        }

        /// <summary>
        /// Reads the format buttons in a fixed priority: delimited, fixed width, dBase, SQLite,
        /// XML, else None. The first checked one wins even if several are checked.
        /// </summary>
        public void DisplayToObject(DataFileOptions dataOptions)
        {
            dataOptions.Folder = txtFileRootName.Text;
            // Only the saved file root is trimmed; the FileRoot property returns the text as
            // typed.
            dataOptions.FileRoot = txtFilePrefix.Text.Trim();

            //File Format
            if (chkCommaSeparated.Checked == true)
            {
                dataOptions.Format = OutputFileFormat.Delimited;
                // No selection stores an empty delimiter. The last item stores the custom text
                // when there is some and otherwise falls through to its code. For example, Pipe
                // with "|" typed saves "|", while Pipe with the box empty saves "p".
                // ObjectToDisplay reads "p" back as Pipe with "p" in the custom box, which saves
                // as "p" again.
                if ((cboCommaSeparated.SelectedIndex == -1))
                {
                    dataOptions.FieldDelimiter = "";
                }
                else if ((cboCommaSeparated.SelectedIndex == cboCommaSeparated.Items.Count - 1) && (txtDelimitedCustom.Text != ""))
                {
                    dataOptions.FieldDelimiter = txtDelimitedCustom.Text;
                }
                else
                {
                    dataOptions.FieldDelimiter = DelimitedDataValues[cboCommaSeparated.SelectedIndex];
                }

            }
            else if (chkFixedWidth.Checked == true)
            {
                dataOptions.Format = OutputFileFormat.FixedWidth;
            }
            else if (chkdBaseIII.Checked == true)
            {
                dataOptions.Format = OutputFileFormat.Dbf;
            }
            else if (chkSQLite.Checked == true)
            {
                dataOptions.Format = OutputFileFormat.Sqlite;
            }
            else if (chkMicrosoftXml.Checked == true)
            {
                dataOptions.Format = OutputFileFormat.Xml;
            }
            else
            {
                dataOptions.Format = OutputFileFormat.None;
            }

            dataOptions.IncludeFieldHeaderRow = chkIncludeHeaders.Checked;

            //Merge Output Files
            dataOptions.MergeInputs = chkMergeOutputs.Checked;
        }

        /// <summary>
        /// Asks for the output file name, proposing the one typed here or else the given proposal, and returns the
        /// closed dialog.
        /// </summary>
        public InputBoxDialog ProposeOutputFile(string prompt, string proposal, string title, string fileRoot)
        {
            var form = new InputBoxDialog(prompt, title, fileRoot != "" ? fileRoot : proposal);
            form.ShowDialog(this);
            return form;
        }

        public string FileRoot
        {
            get { return txtFilePrefix.Text; }
            set { txtFilePrefix.Text = value; }
        }

        // Event internal to the object
        public event BoolChangedEvent MergeOutputChanged;
        /// <summary>
        /// Fires on every change of the box, including changes made by ObjectToDisplay, and passes
        /// the new Checked state; with no subscribers nothing happens.
        /// </summary>
        private void chkMergeOutputs_CheckedChanged(object sender, EventArgs e)
        {

            if (chkMergeOutputs.Checked == true)
            {
                // event handler for the control exists?
                if (MergeOutputChanged != null)
                {
                    MergeOutputChanged(true);
                }
            }
            else
            {
                // event handler for the control exists?
                if (MergeOutputChanged != null)
                {
                    MergeOutputChanged(false);
                }
            }
        }

        /// <summary>
        /// Hiding the check box does not change its Checked value, so DisplayToObject still saves
        /// MergeInputs.
        /// </summary>
        public bool DisplayMergeOutputsButton
        {
            get { return chkMergeOutputs.Visible; }
            set { chkMergeOutputs.Visible = value; }
        }

        /// <summary>
        /// Shows the custom delimiter box only while the last item is selected, and clears it when
        /// another item is picked. Returning to the last item then starts with an empty box, which
        /// saves as "p" unless something is typed.
        /// </summary>
        private void cboCommaSeparated_SelectedIndexChanged(object sender, EventArgs e)
        {
            TextBoxX delimiter = txtDelimitedCustom;
            delimiter.Visible = cboCommaSeparated.SelectedIndex == cboCommaSeparated.Items.Count - 1;
            if (!txtDelimitedCustom.Visible)
            {
                txtDelimitedCustom.Text = "";
            }
        }

        private void txtFieldName_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets the base
        /// class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the child controls inside one group panel. The two combo items added
        /// here are removed again by the constructor. Several format buttons start out checked, and
        /// the dBase button starts hidden and disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupPanel = new GroupPanel();
            this.txtDelimitedCustom = new TextBoxX();
            this.chkMergeOutputs = new CheckBoxX();
            this.chkSQLite = new CheckBoxX();
            this.chkMicrosoftXml = new CheckBoxX();
            this.chkdBaseIII = new CheckBoxX();
            this.txtFilePrefix = new TextBoxX();
            this.lblFilePrefix = new LabelX();
            this.cmdSavePath = new ButtonX();
            this.lblTitle = new LabelX();
            this.chkIncludeHeaders = new CheckBoxX();
            this.cboCommaSeparated = new ComboBoxEx();
            this.comboItem1 = new ComboItem();
            this.comboItem2 = new ComboItem();
            this.chkFixedWidth = new CheckBoxX();
            this.chkCommaSeparated = new CheckBoxX();
            this.lblFileFormat = new LabelX();
            this.txtFileRootName = new TextBoxX();
            this.lblOutputFolder = new LabelX();
            this.folderBrowser = new FolderBrowserDialog();
            this.helpProvider = new HelpProvider();
            this.groupPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupPanel
            // 
            this.groupPanel.CanvasColor = Color.White;
            this.groupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel.Controls.Add(this.txtDelimitedCustom);
            this.groupPanel.Controls.Add(this.chkMergeOutputs);
            this.groupPanel.Controls.Add(this.chkSQLite);
            this.groupPanel.Controls.Add(this.chkMicrosoftXml);
            this.groupPanel.Controls.Add(this.chkdBaseIII);
            this.groupPanel.Controls.Add(this.txtFilePrefix);
            this.groupPanel.Controls.Add(this.lblFilePrefix);
            this.groupPanel.Controls.Add(this.cmdSavePath);
            this.groupPanel.Controls.Add(this.lblTitle);
            this.groupPanel.Controls.Add(this.chkIncludeHeaders);
            this.groupPanel.Controls.Add(this.cboCommaSeparated);
            this.groupPanel.Controls.Add(this.chkFixedWidth);
            this.groupPanel.Controls.Add(this.chkCommaSeparated);
            this.groupPanel.Controls.Add(this.lblFileFormat);
            this.groupPanel.Controls.Add(this.txtFileRootName);
            this.groupPanel.Controls.Add(this.lblOutputFolder);
            this.groupPanel.Location = new Point(0, 0);
            this.groupPanel.Name = StringTable.Lookup(115135);
            this.groupPanel.Size = new Size(410, 143);
            this.groupPanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel.Style.BackColorGradientAngle = 90;
            this.groupPanel.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel.Style.BorderBottomWidth = 1;
            this.groupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel.Style.BorderLeftWidth = 1;
            this.groupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel.Style.BorderRightWidth = 1;
            this.groupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel.Style.BorderTopWidth = 1;
            this.groupPanel.Style.CornerDiameter = 4;
            this.groupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel.TabIndex = 0;
            // 
            // txtDelimitedCustom
            // 
            this.txtDelimitedCustom.Border.Class = StringTable.Lookup(115027);
            this.txtDelimitedCustom.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.helpProvider.SetHelpKeyword(this.txtDelimitedCustom, StringTable.Lookup(115058));
            this.helpProvider.SetHelpNavigator(this.txtDelimitedCustom, HelpNavigator.TopicId);
            this.txtDelimitedCustom.Location = new Point(304, 90);
            this.txtDelimitedCustom.Name = StringTable.Lookup(115067);
            this.helpProvider.SetShowHelp(this.txtDelimitedCustom, true);
            this.txtDelimitedCustom.Size = new Size(55, 20);
            this.txtDelimitedCustom.TabIndex = 40;
            // 
            // chkMergeOutputs
            // 
            this.chkMergeOutputs.BackColor = Color.Transparent;
            this.chkMergeOutputs.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkMergeOutputs.Checked = true;
            this.chkMergeOutputs.CheckState = CheckState.Checked;
            this.chkMergeOutputs.CheckValue = StringTable.Lookup(114966);
            this.chkMergeOutputs.Location = new Point(198, 111);
            this.chkMergeOutputs.Name = StringTable.Lookup(114968);
            this.chkMergeOutputs.Size = new Size(67, 23);
            this.chkMergeOutputs.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkMergeOutputs.TabIndex = 39;
            this.chkMergeOutputs.Text = StringTable.Lookup(115394);
            this.chkMergeOutputs.CheckedChanged += new EventHandler(this.chkMergeOutputs_CheckedChanged);
            // 
            // chkSQLite
            // 
            this.chkSQLite.BackColor = Color.Transparent;
            this.chkSQLite.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkSQLite.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkSQLite.Checked = true;
            this.chkSQLite.CheckState = CheckState.Checked;
            this.chkSQLite.CheckValue = StringTable.Lookup(114966);
            this.chkSQLite.Location = new Point(274, 58);
            this.chkSQLite.Name = StringTable.Lookup(115429);
            this.chkSQLite.Size = new Size(53, 23);
            this.chkSQLite.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkSQLite.TabIndex = 38;
            this.chkSQLite.Text = StringTable.Lookup(115329);
            this.chkSQLite.CheckedChanged += new EventHandler(this.txtFieldName_TextChanged);
            // 
            // chkMicrosoftXml
            // 
            this.chkMicrosoftXml.BackColor = Color.Transparent;
            this.chkMicrosoftXml.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkMicrosoftXml.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkMicrosoftXml.Checked = true;
            this.chkMicrosoftXml.CheckState = CheckState.Checked;
            this.chkMicrosoftXml.CheckValue = StringTable.Lookup(114966);
            this.chkMicrosoftXml.Location = new Point(189, 58);
            this.chkMicrosoftXml.Name = StringTable.Lookup(115365);
            this.chkMicrosoftXml.Size = new Size(53, 23);
            this.chkMicrosoftXml.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkMicrosoftXml.TabIndex = 37;
            this.chkMicrosoftXml.Text = StringTable.Lookup(115390);
            // 
            // chkdBaseIII
            // 
            this.chkdBaseIII.BackColor = Color.Transparent;
            this.chkdBaseIII.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkdBaseIII.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkdBaseIII.Checked = true;
            this.chkdBaseIII.CheckState = CheckState.Checked;
            this.chkdBaseIII.CheckValue = StringTable.Lookup(114966);
            this.chkdBaseIII.Enabled = false;
            this.chkdBaseIII.Location = new Point(356, 58);
            this.chkdBaseIII.Name = StringTable.Lookup(115280);
            this.chkdBaseIII.Size = new Size(39, 23);
            this.chkdBaseIII.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkdBaseIII.TabIndex = 36;
            this.chkdBaseIII.Text = StringTable.Lookup(115306);
            this.chkdBaseIII.Visible = false;
            // 
            // txtFilePrefix
            // 
            this.txtFilePrefix.BackColor = Color.White;
            this.txtFilePrefix.Border.Class = StringTable.Lookup(115027);
            this.txtFilePrefix.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFilePrefix.ForeColor = Color.Black;
            this.txtFilePrefix.Location = new Point(74, 115);
            this.txtFilePrefix.Name = StringTable.Lookup(115318);
            this.txtFilePrefix.Size = new Size(83, 20);
            this.txtFilePrefix.TabIndex = 34;
            // 
            // lblFilePrefix
            // 
            this.lblFilePrefix.BackColor = Color.Transparent;
            this.lblFilePrefix.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFilePrefix.Location = new Point(4, 115);
            this.lblFilePrefix.Name = StringTable.Lookup(115322);
            this.lblFilePrefix.Size = new Size(73, 23);
            this.lblFilePrefix.TabIndex = 33;
            this.lblFilePrefix.Text = StringTable.Lookup(115202);
            // 
            // cmdSavePath
            // 
            this.cmdSavePath.AccessibleRole = AccessibleRole.PushButton;
            this.cmdSavePath.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.helpProvider.SetHelpKeyword(this.cmdSavePath, StringTable.Lookup(115220));
            this.helpProvider.SetHelpNavigator(this.cmdSavePath, HelpNavigator.TopicId);
            this.cmdSavePath.Location = new Point(375, 30);
            this.cmdSavePath.Name = StringTable.Lookup(115217);
            this.helpProvider.SetShowHelp(this.cmdSavePath, true);
            this.cmdSavePath.Size = new Size(20, 20);
            this.cmdSavePath.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cmdSavePath.TabIndex = 28;
            this.cmdSavePath.Text = StringTable.Lookup(115233);
            this.cmdSavePath.Tooltip = StringTable.Lookup(115256);
            this.cmdSavePath.Click += new EventHandler(this.cmdSavePath_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = Color.FromArgb(255, 255, 192);
            this.lblTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTitle.Location = new Point(1, -2);
            this.lblTitle.Name = StringTable.Lookup(115647);
            this.lblTitle.Size = new Size(403, 23);
            this.lblTitle.TabIndex = 25;
            this.lblTitle.Text = StringTable.Lookup(115561);
            this.lblTitle.TextAlignment = StringAlignment.Center;
            // 
            // chkIncludeHeaders
            // 
            this.chkIncludeHeaders.BackColor = Color.Transparent;
            this.chkIncludeHeaders.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkIncludeHeaders.Location = new Point(275, 111);
            this.chkIncludeHeaders.Name = StringTable.Lookup(115905);
            this.chkIncludeHeaders.Size = new Size(120, 23);
            this.chkIncludeHeaders.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkIncludeHeaders.TabIndex = 35;
            this.chkIncludeHeaders.Text = StringTable.Lookup(115943);
            // 
            // cboCommaSeparated
            // 
            this.cboCommaSeparated.DisplayMember = StringTable.Lookup(115859);
            this.cboCommaSeparated.DrawMode = DrawMode.OwnerDrawFixed;
            this.cboCommaSeparated.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCommaSeparated.FormattingEnabled = true;
            this.cboCommaSeparated.ItemHeight = 14;
            this.cboCommaSeparated.Items.AddRange(new object[] { this.comboItem1, this.comboItem2 });
            this.cboCommaSeparated.Location = new Point(179, 90);
            this.cboCommaSeparated.Name = StringTable.Lookup(115891);
            this.cboCommaSeparated.Size = new Size(106, 20);
            this.cboCommaSeparated.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cboCommaSeparated.TabIndex = 32;
            this.cboCommaSeparated.SelectedIndexChanged += new EventHandler(this.cboCommaSeparated_SelectedIndexChanged);
            // 
            // comboItem1
            // 
            this.comboItem1.Text = StringTable.Lookup(115819);
            // 
            // comboItem2
            // 
            this.comboItem2.Text = StringTable.Lookup(116206);
            // 
            // chkFixedWidth
            // 
            this.chkFixedWidth.BackColor = Color.Transparent;
            this.chkFixedWidth.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkFixedWidth.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkFixedWidth.Checked = true;
            this.chkFixedWidth.CheckState = CheckState.Checked;
            this.chkFixedWidth.CheckValue = StringTable.Lookup(114966);
            this.chkFixedWidth.Location = new Point(70, 58);
            this.chkFixedWidth.Name = StringTable.Lookup(116208);
            this.chkFixedWidth.Size = new Size(87, 23);
            this.chkFixedWidth.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkFixedWidth.TabIndex = 30;
            this.chkFixedWidth.Text = StringTable.Lookup(116124);
            // 
            // chkCommaSeparated
            // 
            this.chkCommaSeparated.BackColor = Color.Transparent;
            this.chkCommaSeparated.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkCommaSeparated.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkCommaSeparated.Location = new Point(70, 87);
            this.chkCommaSeparated.Name = StringTable.Lookup(116049);
            this.chkCommaSeparated.Size = new Size(93, 23);
            this.chkCommaSeparated.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkCommaSeparated.TabIndex = 31;
            this.chkCommaSeparated.Text = StringTable.Lookup(116072);
            // 
            // lblFileFormat
            // 
            this.lblFileFormat.BackColor = Color.Transparent;
            this.lblFileFormat.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFileFormat.Location = new Point(8, 58);
            this.lblFileFormat.Name = StringTable.Lookup(115977);
            this.lblFileFormat.Size = new Size(75, 23);
            this.lblFileFormat.TabIndex = 29;
            this.lblFileFormat.Text = StringTable.Lookup(116009);
            // 
            // txtFileRootName
            // 
            this.txtFileRootName.BackColor = Color.White;
            this.txtFileRootName.Border.Class = StringTable.Lookup(115027);
            this.txtFileRootName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFileRootName.ForeColor = Color.Black;
            this.txtFileRootName.Location = new Point(74, 30);
            this.txtFileRootName.Name = StringTable.Lookup(116422);
            this.txtFileRootName.Size = new Size(285, 20);
            this.txtFileRootName.TabIndex = 27;
            // 
            // lblOutputFolder
            // 
            this.lblOutputFolder.BackColor = Color.Transparent;
            this.lblOutputFolder.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblOutputFolder.Location = new Point(8, 27);
            this.lblOutputFolder.Name = StringTable.Lookup(116444);
            this.lblOutputFolder.Size = new Size(73, 23);
            this.lblOutputFolder.TabIndex = 26;
            this.lblOutputFolder.Text = StringTable.Lookup(116448);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = StringTable.Lookup(116463);
            // 
            // FileFormat
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupPanel);
            this.Name = StringTable.Lookup(116361);
            this.Size = new Size(410, 143);
            this.groupPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private enum DelimiterChoice
        {
            First = 0,
            Second = 1,
            Third = 2,
            Fourth = 3
        }
    }
}
