/*
 * Hosts three child controls (file format settings, report information and a field selector) and
 * keeps no settings of its own, passing each value through to one of them. ObjectToDisplay copies
 * an Output's fields, data options and project into the children, and DisplayToObject reads them
 * back. Before saving, ObjectIsValid checks the Output and shows one message box for the first
 * problem it finds. The constructor wires fileFormat's merge-outputs event to fieldSelector, so
 * changing the merge setting in one child reaches the other.
 */
using SydaVan.IO.Options;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.LL.Swift.Options.OutputOptions;
using SydaVan.UI.Dialogs;
using SydaVan.Winforms.Designer.OutputControls;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace SydaVan.Winforms.Designer.DPSOutputControls
{
    public class OutputTabDPS : UserControl
    {
        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public OutputTabDPS()
        {
            InitializeComponent();

            // Subscribed only after InitializeComponent because both child controls are created
            // there.
            this.fileFormat.OnMergeOutputFilesChanged += new BoolChangedEvent(fieldSelector.OnMergeOutputFilesChanged);
            UIUtilities.AlertUserIfFontIsOverSeventySix(this, true);
        }

        #region properties
        /// <summary>
        /// Pass-through to fileFormat. ObjectIsValid also writes this when the user picks a folder.
        /// </summary>
        public string DataOutputFolder
        {
            get { return fileFormat.DataOutputFolder; }
            set { fileFormat.DataOutputFolder = value; }
        }

        public bool DisplaySourceFieldsRadioButton
        {
            get { return fieldSelector.DisplaySourceFieldsRadioButton; }
            set { fieldSelector.DisplaySourceFieldsRadioButton = value; }
        }

        public bool DisplayMergeOutputsButton
        {
            get { return fileFormat.DisplayMergeOutputsButton; }
            set { fileFormat.DisplayMergeOutputsButton = value; }
        }
        #endregion

        /// <summary>
        /// Each child receives its own part: fieldSelector the field list, fileFormat the file
        /// options and reportInfo the project.
        /// </summary>
        public void ObjectToDisplay(List<OutputField> outputFields, Project project, DataFileOptions dataOptions)
        {
            this.fieldSelector.ObjectToDisplay(outputFields);
            this.fileFormat.ObjectToDisplay(dataOptions);
            this.reportInfo.ObjectToDisplay(project);
        }

        public void ObjectToDisplay(Output output)
        {
            // A null Output sends null to all three children rather than leaving their previous
            // contents.
            if (output == null)
                this.ObjectToDisplay(null, null, null);
            else
                this.ObjectToDisplay(output.DataOptions.Fields, output.Project, output.DataOptions);
        }

        /// <summary>
        /// Does the reverse of ObjectToDisplay, with each child writing its values into the object
        /// it is given.
        /// </summary>
        public void DisplayToObject(List<OutputField> outputFields, Project project, DataFileOptions dataOptions)
        {
            this.fieldSelector.DisplayToObject(outputFields);
            this.fileFormat.DisplayToObject(dataOptions);
            this.reportInfo.DisplayToObject(project);
        }

        /// <summary>
        /// Reads output.DataOptions and output.Project directly, so output and both members must be
        /// non-null.
        /// </summary>
        public void DisplayToObject(Output output)
        {
            this.fieldSelector.DisplayToObject(output.DataOptions.Fields);
            this.fileFormat.DisplayToObject(output.DataOptions);
            this.reportInfo.DisplayToObject(output.Project);
        }


        public void Initialise(bool clearSelected, List<InputDataFile> inputFiles)
        {
            // Only the field selector needs the input files. clearSelected is passed through
            // unchanged.
            this.fieldSelector.Initialise(clearSelected, inputFiles);
        }

        public string FileRoot
        {
            get { return this.fileFormat.FileRoot; }
            set { this.fileFormat.FileRoot = value; }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, showing one message box, so
        /// the user only ever sees one problem at a time. The folder check comes first because it
        /// can fill in output.DataOptions.Directory and the output folder before the later checks run.
        /// </summary>
        public bool ObjectIsValid(Output output)
        {
            // Only an exact empty string triggers the folder prompt.
            if (output.DataOptions.Directory == "")
            {
                InputBoxDialog ibd = UIUtilities.OpenFolderDialog("Please choose the folder to save the project into", "Choose Folder", "Results Error", "");
                // Cancelling the dialog and confirming with an empty path are both treated as
                // failure.
                if (ibd.DialogResult != DialogResult.OK || ibd.txtInput.Text == "")
                {
                    MessageBox.Show("Results are not compatible with Click Route Assembly. Project details revert to the Samples folder.", "Results Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    // The chosen path goes into both the Output and the control, so the display
                    // matches what will be saved.
                    output.DataOptions.Directory = ibd.txtInput.Text;
                    this.fileFormat.DataOutputFolder = ibd.txtInput.Text;
                }
            }

            if (output.DataOptions.FileRoot == "")
            {
                MessageBox.Show("Please enter the name for the created file", "Output Field Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (output.DataOptions.OutputFormat == OutputFileFormat.NotSelected)
            {
                MessageBox.Show("Please select the required output format", "Output Field Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // A separator is needed only for delimited output. Other formats pass with an empty
            // Delimiter.
            if (output.DataOptions.OutputFormat == OutputFileFormat.Delimited && output.DataOptions.Delimiter == "")
            {
                MessageBox.Show("Please select or enter the separator to use", "Output Field Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!output.DataOptions.Fields.Any())
            {
                MessageBox.Show("Please select at least one field for the output", "Output Field Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Fails when exactly one of PersistentScore and OutputResults is selected. For
            // example, fields {PersistentScore, Name} fail, while {PersistentScore, OutputResults}
            // or {Name} pass.
            if (!ValidateOutputSettings(output.DataOptions.Fields))
            {
                MessageBox.Show("You cannot mix Persistent Scores and Full Scoring outputs. Please remove either Persistent Scores or Results fields.", "Output Field Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Passes only if at least one field is named PersistentScore, ScoringVersion or
            // OutputResults. For example, {Name, Address} fails and shows the sequence ID message.
            if (!HasConflictingScoringAndPersistentScore(output.DataOptions.Fields))
            {
                MessageBox.Show("You must select at least one field to use as a unique sequence ID. Please select one or more output fields to act as the sequence ID.", "Output Field Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true at the first field whose trimmed name, compared case-sensitively, is one of
        /// the three scoring names, and false for an empty list.
        /// </summary>
        private bool HasConflictingScoringAndPersistentScore(List<OutputField> fields)
        {
            foreach (OutputField of in fields)
            {
                if (of.FieldName.Trim() == "PersistentScore" || of.FieldName.Trim() == "ScoringVersion")
                    return true;

                if (of.FieldName.Trim() == "OutputResults")
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The default name comes from whatever the report information control currently holds.
        /// </summary>
        public string GetDefaultProjectDefinitionFilename()
        {
            return reportInfo.FileName;
        }

        /// <summary>
        /// Names are trimmed before comparison, so " PersistentScore " counts as PersistentScore,
        /// while a different letter case does not.
        /// </summary>
        private bool ValidateOutputSettings(List<OutputField> fields)
        {
            bool hasPersistentScore = false;
            bool hasFullResults = false;

            foreach (OutputField field in fields)
            {
                if (field.FieldName.Trim() == "PersistentScore")
                    hasPersistentScore = true;

                if (field.FieldName.Trim() == "OutputResults")
                    hasFullResults = true;
            }

            // The inequality acts as exclusive-or: both flags true or both false returns true. For
            // example, {OutputResults} gives false for hasPersistentScore and true for
            // hasFullResults, so it fails.
            if (hasFullResults != hasPersistentScore)
            {
                return false;
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base call disposes the child controls added to Controls.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fileFormat = new FileFormat();
            this.reportInfo = new ReportInfo();
            this.fieldSelector = new DPSFieldSelector();
            this.SuspendLayout();
            // 
            // fileFormat
            // 
            this.fileFormat.DataOutputFolder = "C:\\Users\\JohnDoe\\Desktop\\results.txt";
            this.fileFormat.DisplayMergeOutputsButton = true;
            this.fileFormat.FileRoot = "";
            this.fileFormat.Location = new System.Drawing.Point(0, 0);
            this.fileFormat.Name = "fileFormat";
            this.fileFormat.Size = new System.Drawing.Size(410, 143);
            this.fileFormat.TabIndex = 0;
            // 
            // reportInfo
            // 
            this.reportInfo.Location = new System.Drawing.Point(412, 0);
            this.reportInfo.Name = "reportInfo";
            this.reportInfo.Size = new System.Drawing.Size(278, 143);
            this.reportInfo.TabIndex = 1;
            // 
            // fieldSelector
            // 
            this.fieldSelector.Location = new System.Drawing.Point(0, 144);
            this.fieldSelector.Name = "fieldSelector";
            this.fieldSelector.Size = new System.Drawing.Size(693, 380);
            this.fieldSelector.TabIndex = 2;
            // 
            // OutputTabDPS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fieldSelector);
            this.Controls.Add(this.reportInfo);
            this.Controls.Add(this.fileFormat);
            this.Name = "OutputTabDPS";
            this.Size = new System.Drawing.Size(693, 524);
            this.TabStop = false;

        }
        #endregion

        /// <summary>
        /// Created in InitializeComponent: fileFormat at top left, reportInfo to its right and
        /// fieldSelector below both.
        /// </summary>
        private FileFormat fileFormat;
        private ReportInfo reportInfo;
        private DPSFieldSelector fieldSelector;
    }
}
