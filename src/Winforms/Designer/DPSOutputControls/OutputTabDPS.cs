/*
 * Hosts three child panels in one scrollable tab for a DPS output: a file format panel, a report
 * info panel and a field selector. Most properties forward straight to a child panel. The
 * ObjectToDisplay and DisplayToObject pairs pass an Output, or its parts, to each panel in turn,
 * starting with the field selector. The constructor links the format panel's merge-output event to
 * the field selector, so toggling merging there reaches the selector. ObjectIsValid checks the
 * edited Output in a fixed order, prompts for a missing file root, and shows a message box at the
 * first rule that fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SydaVan.IO.Options;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.LL.Swift.Options.OutputOptions;
using SydaVan.UI.Dialogs;
using SydaVan.Winforms.Designer.OutputControls;

namespace SydaVan.Winforms.Designer.DPSOutputControls
{
    public class OutputTabDPS : UserControl
    {
        #region Properties

        /// <summary>
        /// Forwards to the format panel, which InitializeComponent seeds from the string table, so
        /// reading it before any assignment returns that seeded text.
        /// </summary>
        public string DataOutputFolder
        {
            get => FileFormat.DataOutputFolder;
            set => FileFormat.DataOutputFolder = value;
        }
        /// <summary>
        /// Determines if the "Display source file fields?" radio button is visible/hidden
        /// </summary> 
        public bool DisplaySourceFieldsRadioButton
        {
            get => DPSFieldSelector.ShowSourceFieldRadioButton;
            set => DPSFieldSelector.ShowSourceFieldRadioButton = value;
        }
        /// <summary>
        /// Determines if the "Merge outputs into one file" is visible/hidden
        /// </summary> 
        public bool DisplayMergeOutputsButton
        {
            get => FileFormat.DisplayMergeOutputsButton;
            set => FileFormat.DisplayMergeOutputsButton = value;
        }

        #endregion

        private IContainer components = null;
        private FileFormat FileFormat;
        private ReportInfo ReportInfo;
        private DPSFieldSelector DPSFieldSelector;

        /// <summary>
        /// InitializeComponent must run first because it creates FileFormat and DPSFieldSelector;
        /// subscribing before it would dereference null fields.
        /// </summary>
        public OutputTabDPS()
        {
            InitializeComponent();

            // Each merge-output toggle in the format panel is handed to the field selector's
            // handler as a bool, keeping the two panels in step.
            FileFormat.MergeOutputChanged += new BoolChangedEvent(DPSFieldSelector.OnMergeOutputFilesChanged);

            // Lets the fixed 693 by 524 layout scroll when the hosting tab is smaller.
            AutoScroll = true;
        }

        /// <summary>
        /// Shows the given values in this item's controls
        /// </summary> 
        public void ObjectToDisplay(List<OutputField> outputFields, Project project, DataFileOptions dataOptions)
        {
            DPSFieldSelector.ObjectToDisplay(outputFields);

            FileFormat.ObjectToDisplay(dataOptions);

            ReportInfo.ObjectToDisplay(project);
        }

        /// <summary>
        /// Shows the given values in this item's controls
        /// </summary> 
        public void ObjectToDisplay(Output output)
        {
            if (output == null)
            {
                // A null Output becomes three null arguments, so each panel receives null for its
                // own part.
                ObjectToDisplay(null, null, null);
            }
            else
            {
                // OutputOptions supplies both the field list and the DataFileOptions argument, so
                // fields and file settings come from one object.
                ObjectToDisplay(output.OutputOptions.OutputFields, output.Project,
                    output.OutputOptions);
            }
        }

        /// <summary>
        /// Sets the user's selected values in the parent object
        /// </summary> 
        public void DisplayToObject(List<OutputField> outputFields, Project project, DataFileOptions dataOptions)
        {
            DPSFieldSelector.DisplayToObject(outputFields);

            FileFormat.DisplayToObject(dataOptions);

            ReportInfo.DisplayToObject(project);
        }

        /// <summary>
        /// Sets the user's selected values in the parent object
        /// </summary> 
        public void DisplayToObject(Output output)
        {
            // There is no null branch here, so output and its OutputOptions must be non-null or a
            // NullReferenceException is thrown.
            DPSFieldSelector.DisplayToObject(output.OutputOptions.OutputFields);

            FileFormat.DisplayToObject(output.OutputOptions);

            ReportInfo.DisplayToObject(output.Project);
        }

        public void Initialise(bool clearSelected, List<InputDataFile> inputFiles)
        {
            // Only the field selector is reinitialised; the format and report panels keep whatever
            // they currently show.
            DPSFieldSelector.InitialiseOutputAvailableFields(clearSelected, inputFiles);
        }

        /// <summary>
        /// Settings the hosting window passes on: whether a summary and the DPS options are shown with the output.
        /// </summary>
        public bool ShowSummary { get; set; }

        public bool ShowDpsOptions { get; set; }

        public string FileRoot
        {
            get => FileFormat.FileRoot;
            set => FileFormat.FileRoot = value;
        }

        #region public methods

        /// <summary>
        /// Checks run in the order shown and stop at the first failure, after its message box, so
        /// the user sees one problem at a time. Only an empty file root leads to a prompt; every
        /// other failure just returns false.
        /// </summary>
        public bool ObjectIsValid(Output output)
        {
            if (output.OutputOptions.FileRoot == "")
            {
                InputBoxDialog form = FileFormat.ProposeOutputFile(StringTable.Lookup(125339),
                    StringTable.Lookup(125366), StringTable.Lookup(125304), "");

                // Cancelling the dialog and confirming an empty name both count as failure.
                if (form.Value == "" || form.DialogResult != DialogResult.OK)
                {
                    MessageBox.Show(StringTable.Lookup(125221), StringTable.Lookup(125304),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                // The accepted name goes into both the options and the format panel, so the object
                // and the display show the same root.
                output.OutputOptions.FileRoot = form.Value;
                FileFormat.FileRoot = form.Value;
            }

            if (output.OutputOptions.Folder == "")
            {
                MessageBox.Show(StringTable.Lookup(125656), StringTable.Lookup(125689),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (output.OutputOptions.Format == OutputFileFormat.None)
            {
                MessageBox.Show(StringTable.Lookup(125570), StringTable.Lookup(125689),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // A delimiter is required only for the delimited format; other formats pass with an
            // empty delimiter.
            if (output.OutputOptions.Format == OutputFileFormat.Delimited &&
                output.OutputOptions.FieldDelimiter == "")
            {
                MessageBox.Show(StringTable.Lookup(125520), StringTable.Lookup(125689),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (output.OutputOptions.OutputFields.Count == 0)
            {
                MessageBox.Show(StringTable.Lookup(125497), StringTable.Lookup(125689),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (!AllFieldsAreFromSameSourceFile(output.OutputOptions.OutputFields))
            {
                MessageBox.Show(StringTable.Lookup(125869), StringTable.Lookup(125689),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (!OutputFieldsToBothSourceFilesExist(output.OutputOptions.OutputFields))
            {
                MessageBox.Show(StringTable.Lookup(125759), StringTable.Lookup(125689),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true as soon as any field's upper-cased Description equals one of three
        /// looked-up strings. It returns false for an empty list or when nothing matches. Only the
        /// field side is upper-cased before comparing.
        /// </summary>
        private bool AllFieldsAreFromSameSourceFile(List<OutputField> outputFields)
        {
            foreach (OutputField field in outputFields)
            {
                if (field.Description.ToUpper() == StringTable.Lookup(126456) ||
                    field.Description.ToUpper() == StringTable.Lookup(126336) ||
                    field.Description.ToUpper() == StringTable.Lookup(126344))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Passes when both looked-up descriptions are present or both are absent. For example, a
        /// list holding only the first fails, while an empty list passes.
        /// </summary>
        private bool OutputFieldsToBothSourceFilesExist(List<OutputField> outputFields)
        {
            bool firstFieldPresent = false;
            bool secondFieldPresent = false;

            foreach (OutputField field in outputFields)
            {
                if (field.Description.ToUpper() == StringTable.Lookup(126363)) firstFieldPresent = true;
                if (field.Description.ToUpper() == StringTable.Lookup(126381)) secondFieldPresent = true;
            }

            // Comparing the two flags for equality covers both-present and both-absent in a single
            // test.
            return firstFieldPresent == secondFieldPresent;
        }

        #endregion

        public string GetDefaultProjectDefinitionFilename()
        {
            return ReportInfo.DefaultFilename();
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
        /// Field selector and format panel are created before this method returns, which the
        /// constructor relies on. The top row is 143 high: FileFormat is 410 wide at x 0 and
        /// ReportInfo 278 wide at x 412. The field selector starts at y 144 and is 380 high, so 144
        /// + 380 = 524, the control's own height.
        /// </summary>
        private void InitializeComponent()
        {
            FileFormat = new FileFormat();
            ReportInfo = new ReportInfo();
            DPSFieldSelector = new DPSFieldSelector();
            SuspendLayout();

            FileFormat.DataOutputFolder = StringTable.Lookup(126708);
            FileFormat.DisplayMergeOutputsButton = true;
            FileFormat.FileRoot = "";
            FileFormat.Location = new Point(0, 0);
            FileFormat.Name = StringTable.Lookup(126238);
            FileFormat.Size = new Size(410, 143);
            FileFormat.TabIndex = 0;

            ReportInfo.Location = new Point(412, 0);
            ReportInfo.Name = StringTable.Lookup(126704);
            ReportInfo.Size = new Size(278, 143);
            ReportInfo.TabIndex = 1;

            DPSFieldSelector.Location = new Point(0, 144);
            DPSFieldSelector.Name = StringTable.Lookup(126601);
            DPSFieldSelector.Size = new Size(693, 380);
            DPSFieldSelector.TabIndex = 2;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(DPSFieldSelector);
            Controls.Add(ReportInfo);
            Controls.Add(FileFormat);
            Name = StringTable.Lookup(126596);
            Size = new Size(693, 524);
            ResumeLayout(false);
        }
    }
}
