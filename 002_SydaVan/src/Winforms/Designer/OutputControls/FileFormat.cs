/*
 * A settings panel that moves a DataFileOptions object into its controls (ObjectToDisplay) and
 * reads the edited values back into one (DisplayToObject). It covers the data folder, the file
 * root, the output format radio buttons, the extension choice, and the split and merge check
 * boxes. The constructor fills the extension combo from _extensions, and both _extensions and
 * _resxMainFileFormat are indexed by the same positions, named by ExportStep. Changes to the merge
 * check box are passed on to listeners through MergeOutputChanged.
 */
using DevComponents.DotNetBar;
using SydaVan.IO.Options;
using System;
using System.Data.SqlTypes;
using System.Text;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.OutputControls
{
    public partial class FileFormat : UserControl
    {
        /// <summary>
        /// Default data folder. ObjectToDisplay shows it when given null, and the folder browser
        /// opens at it.
        /// </summary>
        string           m_sOutputDataRoot   = PayloadLoader.GetString(97727);
        /// <summary>
        /// Order matters: combo positions, ExportStep values and _resxMainFileFormat entries must
        /// line up index for index.
        /// </summary>
        string[]         _extensions         = { ".txt", ".dbf", ".db", ".xml" };
        string[]         _resxMainFileFormat = { DBNFFIN.FixedWidth_STR, DBNFFIN.Delimited_STR, DBNFFIN.dBase3_STR, DBNFFIN.SQLite_STR };


        public FileFormat()
        { InitializeComponent();
          // Drops the designer's two combo items so the four entries of _extensions are the only
          // choices, at indexes 0 to 3.
          this.extensionComboEx.Items.Clear();
          foreach (string extension in _extensions)
              this.extensionComboEx.Items.Add(extension);
        }


        public string DataOutputFolder
        {
            get { return m_sOutputDataRoot; } set { m_sOutputDataRoot = value; }
        }
        /// <summary>
        /// The browser starts at m_sOutputDataRoot, not at the current text. Only an OK result
        /// writes to text2, so a cancel leaves the folder as it was.
        /// </summary>
        private void OpenFileDialog_Click(object sender, EventArgs e)
        {
            openFileDialog1.RootFolder = Environment.SpecialFolder.MyComputer;

            openFileDialog1.SelectedPath = m_sOutputDataRoot;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.text2.Text = openFileDialog1.SelectedPath;
            }
        }

        private string NullToEmpty(string value)
        {
            if (value == null)
                return "";
            return value;
        }


        /// <summary>
        /// With null, the controls are reset to defaults. Otherwise each option is copied into its
        /// control; null roots show as empty text.
        /// </summary>
        public void ObjectToDisplay(DataFileOptions dataOptions)
        {
            if (dataOptions == null)
            {
                this.text2.Text = m_sOutputDataRoot;
                this.text3.Text = "";
                this.radCsv.Checked = true;
                this.extensionComboEx.Text = PayloadLoader.GetString(97683);
                m_vSplitOutfiles.Checked = false;
                m_trMergeOutputs.Checked = true;
            }
            else
            {
                this.text2.Text = this.NullToEmpty(dataOptions.DataRoot);
                this.text3.Text = this.NullToEmpty(dataOptions.FileRoot);

                // FixedWidth, Dbf, Sqlite and Xml only check their own button. None unchecks just
                // the CSV and fixed-width buttons.
                var format = dataOptions.OutputFileFormat; switch (format)
                {
                    case OutputFileFormat.None       : this.radCsv.Checked = false; this.radFixedWidth.Checked = false;                                                                      break;
                    case OutputFileFormat.FixedWidth : this.radFixedWidth.Checked = true;                                                                                                      break;
                    case OutputFileFormat.Delimited  : this.radCsv       .Checked = true;
                        // A known file name selects its matching extension. For example, a name
                        // equal to _resxMainFileFormat[1] selects _extensions[1]. Any other
                        // non-empty name selects the last entry and is shown in the alternate name
                        // box.
                        if (dataOptions.FileName == "")
                            this.extensionComboEx.Text = "";
                        else if (dataOptions.FileName == _resxMainFileFormat[(int)ExportStep.OfflineStreet])
                            this.extensionComboEx.Text = _extensions[(int)ExportStep.OfflineStreet];
                        else if (dataOptions.FileName == _resxMainFileFormat[(int)ExportStep.OfflineSorted])
                            this.extensionComboEx.Text = _extensions[(int)ExportStep.OfflineSorted];
                        else if (dataOptions.FileName == _resxMainFileFormat[(int)ExportStep.OfflineUnsorted])
                            this.extensionComboEx.Text = _extensions[(int)ExportStep.OfflineUnsorted];
                        else
                        {
                            // The combo text is set before the alternate name. Changing the
                            // selection to the last item raises Extension_SelectedIndexChanged,
                            // which clears the name box, so the reverse order would erase the
                            // name.
                            this.extensionComboEx.Text = _extensions[(int)ExportStep.Alternate];
                            this.alternateNameTxtBox.Text = dataOptions.FileName;
                        }
                        break;
                    case OutputFileFormat.Dbf        : this.radDbf        .Checked = true;                                                                                                      break;
                    case OutputFileFormat.Sqlite     : this.radSQLite     .Checked = true;                                                                                                      break;
                    case OutputFileFormat.Xml        : this.radXml        .Checked = true;                                                                                                      break;
                }
                m_vSplitOutfiles.Checked = dataOptions.SplitOutputs;
                m_trMergeOutputs.Checked = dataOptions.AddUSPSattributeInCSVOutput;
            }
        }
        /// <summary>
        /// dataOptions must not be null. The buttons are tested in a fixed order, and the first
        /// checked one decides the format.
        /// </summary>
        public void DisplayToObject(DataFileOptions dataOptions)
        {
            dataOptions.DataRoot = this.text2.Text;
            dataOptions.FileRoot = this.text3.Text.Trim();

            if (this.radCsv.Checked == true)
            {
                dataOptions.OutputFileFormat = OutputFileFormat.Delimited;
                // FileName stays empty when no extension is selected (index -1).
                dataOptions.FileName = "";
                if (this.extensionComboEx.SelectedIndex != -1)
                {
                    // When the combo text matches the stored string, the typed alternate name is
                    // used. Otherwise the name comes from _resxMainFileFormat at the same index,
                    // e.g. index 0 gives DBNFFIN.FixedWidth_STR.
                    if (this.extensionComboEx.Text == PayloadLoader.GetString(97685))
                        dataOptions.FileName = this.alternateNameTxtBox.Text;
                    else
                        dataOptions.FileName = _resxMainFileFormat[this.extensionComboEx.SelectedIndex];
                }
            }
            else if (this.radFixedWidth.Checked == true) { dataOptions.OutputFileFormat = OutputFileFormat.FixedWidth; }
            else if (this.radDbf       .Checked == true) { dataOptions.OutputFileFormat = OutputFileFormat.Dbf;          }
            else if (this.radSQLite    .Checked == true) { dataOptions.OutputFileFormat = OutputFileFormat.Sqlite;       }
            else if (this.radXml       .Checked == true) { dataOptions.OutputFileFormat = OutputFileFormat.Xml;          }
            else                                            { dataOptions.OutputFileFormat = OutputFileFormat.None;         }

            dataOptions.SplitOutputs          = m_vSplitOutfiles.Checked;
            dataOptions.AddUSPSattributeInCSVOutput = m_trMergeOutputs.Checked;
        }

        /// <summary>
        /// Unlike DisplayToObject, this getter returns the text without trimming.
        /// </summary>
        public string FileRoot
        { get { return this.text3.Text; } set { this.text3.Text = value; } }


        public event BoolChangedEvent MergeOutputChanged;

        /// <summary>
        /// Raises MergeOutputChanged with the new checked state. This also happens when
        /// ObjectToDisplay changes the box, and nothing is raised when there are no subscribers.
        /// </summary>
        private void m_trMergeOutputs_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_trMergeOutputs.Checked == true)
            {
                if (MergeOutputChanged != null)
                    MergeOutputChanged(true);
            }
            else
            {
                if (MergeOutputChanged != null)
                    MergeOutputChanged(false);
            }
        }
        public bool DisplayMergeOutputsButton
        {
            get { return this.m_trMergeOutputs.Visible; } set { this.m_trMergeOutputs.Visible = value; }
        }

        private void Extension_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The name box is shown only for the last combo entry, which is ExportStep.Alternate
            // (index 3). Showing it clears any earlier text.
            this.alternateNameTxtBox.Visible = ( this.extensionComboEx.SelectedIndex == this.extensionComboEx.Items.Count -1);
            if (this.alternateNameTxtBox.Visible)
            { this.alternateNameTxtBox.Text = "";
            }
        }
        private void radSQLite_CheckedChanged(object sender, EventArgs e)
        {
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            { components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Indexes shared by _extensions and _resxMainFileFormat. Alternate must stay equal to the
        /// last combo index for the visibility test in Extension_SelectedIndexChanged to hold.
        /// </summary>
        enum ExportStep { OfflineStreet = 0, OfflineSorted = 1, OfflineUnsorted = 2, Alternate = 3 }
    }
}
