/*
 * Runs a batch job on a BackgroundWorker and keeps the form in step with it, and also loads, saves
 * and resets the options that feed the run. KickOffProcessing clears the status labels, creates
 * the output folder, prepares the output files and hands a SettingsBundle of userOptions and
 * systemSettings to the worker. OnWorkerDoWork builds a BatchProcessor, wires its status and audit
 * events and stores its exit code as the worker result. Progress reports are shown in
 * OnWorkerProgressChanged, and OnWorkerCompleted turns the exit code into a notification and a
 * summary, then unlocks the screen. The other handlers push options into the input, option and
 * output controls and pick a tab while OnTabChanging is detached.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Collections.Generic;
using System.IO;
using SydaVan.Engine.Base;
using SydaVan.LL.Swift.Options.OutputOptions;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.Engine.Dps.Api;
using SydaVan.LL.SortMessages;
using SydaVan.Engine.Dps.Params;
using SydaVan.Winforms.Designer.DpsImportControls;
using SydaVan.Winforms.Designer.DPSOutputControls;
using SydaVan.Winforms.Designer.GenerateControls;

namespace SydaVan.NorneNia
{
    /// <summary>
    /// Main for this DPS Template.
    /// 
    /// This class is responsible for: 
    /// 1. Houses the Batch Processor and Calls it's processing methods
    /// 2. Manages the Input Controls
    /// 3. Manages the Output Controls
    /// 4. Manages the Default Settings and Loads and Saves Accordingly
    /// </summary>
    public partial class fmMain : Office2007Form
    {
        // Handles the background BatchProcessor progress reports.
        private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BaseAPI.DpsProcessingStage Stage;

            // The as cast yields null for any other UserState type, so a null here sends control
            // to the message-event branch below.
            CYSALINParserStatusChangedEventArgs s = e.UserState as CYSALINParserStatusChangedEventArgs;

            // Need to process data separately for events of each type
            if (s != null)
            {
                // Get a specific cast of the passed information parts
                CYSALINParserStatusChangedEventArgs CYSALIN_EvtArg = (CYSALINParserStatusChangedEventArgs)e.UserState;

                // Update the Current Step
                this.messageLabel.Text = CYSALIN_EvtArg.PhaseDescription;

                // Format "N0" gives group separators and no decimals, so a progress of 12345 shows
                // as "12,345" under an en-US culture.
                this.detailLabel.Text = CYSALIN_EvtArg.Progress.ToString("N0");

                // Update messages in the Feedback window
                try
                {
                    DateTime tfb = DateTime.Now;

                    // Casting an int to an enum does not throw for undefined values, so an unknown
                    // phase still yields a Stage value.
                    Stage = (BaseAPI.DpsProcessingStage)CYSALIN_EvtArg.Phase;

                    // The new line is put in front of the existing text, so the log reads newest
                    // first.
                    logTextBox.Text = String.Format(PayloadLoader.GetString(35370), tfb.ToLongTimeString(), CYSALIN_EvtArg.PhaseDescription, FormatPercentage(CYSALIN_EvtArg.Progress),
                        CYSALIN_EvtArg.FileName, CYSALIN_EvtArg.FileIndex, CYSALIN_EvtArg.TotalRecords) + Environment.NewLine + logTextBox.Text;

                    countLabel.Text = CYSALIN_EvtArg.FileName;

                    statusLabel.Text = String.Format(PayloadLoader.GetString(36331), CYSALIN_EvtArg.FileIndex, CYSALIN_EvtArg.TotalRecords,
                        CYSALIN_EvtArg.FileQty.ToString("N0"));

                    messageLabel.Text = Stage.ToString();

                    messageLabel.Text = CYSALIN_EvtArg.PhaseDescription;

                    UpdateProgress(CYSALIN_EvtArg.Progress);
                }
                catch
                {
                    // If anything in the try block throws, the update falls back to this simpler
                    // line with the raw timestamp and an "N0" progress value, and it is likewise
                    // put before the existing log.
                    logTextBox.Text = String.Format(PayloadLoader.GetString(36296), DateTime.Now, CYSALIN_EvtArg.PhaseDescription, CYSALIN_EvtArg.Progress.ToString("N0"),
                        Environment.NewLine, logTextBox.Text);

                    messageLabel.Text = CYSALIN_EvtArg.PhaseDescription;

                    UpdateProgress(CYSALIN_EvtArg.Progress);
                }
            }
            else
                if (e.UserState is CYSALINMessageEventArgs)
                {
                    // Get a specific cast of the passed information parts
                    CYSALINMessageEventArgs CYSALIN_EvtArg = (CYSALINMessageEventArgs)e.UserState;

                    // Audit messages take the same newest-first layout as status updates, with the
                    // Environment.NewLine argument passed to the format.
                    logTextBox.Text = String.Format(PayloadLoader.GetString(36254), DateTime.Now, CYSALIN_EvtArg.Str, Environment.NewLine, logTextBox.Text);
                }
        }

        // BatchProcessor work has completed. Processing complete.
        private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Reading e.Result throws if the worker ended with an exception or was cancelled,
                // which lands in the catch below so the screen is still unlocked.
                DpsExitCode ret = (DpsExitCode)(int)e.Result;

                string Message;

                // The literal 0 converts to any enum, so a zero exit code counts as success and
                // every other code counts as an error.
                if (ret == 0)
                {
                    Message = "Processing was completed Successfully";
                }
                else
                {
                    // The exit code is formatted by its enum name, or by its number when that
                    // value has no name.
                    Message = String.Format("Processing has completed with Error {0}", ret);
                }

                // The notification and messageLabel both show the same text, and both are set
                // before BuildSummary runs.
                ShowNotification(this, Notification.Create(100, Notification.Prepare(Message)));

                messageLabel.Text = Message;

                BuildSummary();

                // Unlock Screen
                UnlockForProcessing();
            }
            catch (Exception er)
            {
                ErrorNotify.Show(er);

                // After the error is shown the screen is unlocked so the form stays usable.
                UnlockForProcessing();
            }
        }

        // Background Thread for the processing work.
        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // This starting value is always overwritten by the Execute result before it is stored.
            int ret = 0;
            // This is the bundle that KickOffProcessing passed to RunWorkerAsync.
            SettingsBundle Options = (SettingsBundle)e.Argument;

            // Hook up to the Processor's Evt Log Listener for the Background Worker
            batchProcessor = new BatchProcessor(ProcessorContext);
            // A new BatchProcessor is built on every run, and its StatusChanged and
            // AuditMessageReceived events are wired to OnStatusChanged and OnMessageReceived.
            batchProcessor.StatusChanged += new StatusChangedEventHandler(OnStatusChanged);
            batchProcessor.AuditMessageReceived += new AuditMessageReceivedHandler(OnMessageReceived);

            // Run the process
            ret = (int)batchProcessor.Execute(Options.SystemSettings, Options.UserOptions, false, license);

            // Return this process exit code to the caller
            e.Result = ret;
        }

        // Main Processing starts here
        public void KickOffProcessing()
        {
            SettingsBundle bundle;

            logTextBox.Text = "";
            detailLabel.Text = "";
            messageLabel.Text = "";

            // CreateDirectory also creates any missing parent folders and does nothing if the
            // folder already exists.
            Directory.CreateDirectory(userOptions.Output.OutputOptions.Folder);
            OutputFiles.Prepare(userOptions.Output.OutputOptions.Folder, userOptions.Output.OutputOptions.FileRoot + PayloadLoader.GetString(35905));

            // The bundle carries the current userOptions and systemSettings objects to the worker
            // thread as e.Argument.
            bundle = new SettingsBundle(userOptions, systemSettings);

            // Start Work on independent thread.
            backgroundWorker.RunWorkerAsync(bundle);
        }

        private void ShowSummaryAndStart(object sender, EventArgs e)
        {
            // RunWorkerAsync throws while the worker is busy, so a second start is refused here
            // with an error message.
            if (backgroundWorker.IsBusy)
            {
                ErrorNotify.Show(PayloadLoader.GetString(35920));
                return;
            }

            summaryControl.Show();
            KickOffProcessing();
        }

        private void CancelProcessing(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending on the worker, and it throws unless the
            // worker supports cancellation; it does not abort the running thread.
            backgroundWorker.CancelAsync();
        }

        private void SaveOptionsToFile(object sender, EventArgs e)
        {
            // The dialog opens on the output folder with the saved-settings name filled in.
            saveDialog.FileName = systemSettings.SavedSettingsName;
            saveDialog.InitialDirectory = outputControl.DataOutputFolder;

            // Do the actual dialog
            if (DialogResult.OK == saveDialog.ShowDialog())
            {
                try
                {
                    // Serialize it to a file
                    UserOptions.ToXmlFile(userOptions, saveDialog.FileName);
                }
                catch (Exception ex)
                {
                    // On failure the options stay in memory unchanged, and the file name and
                    // exception message are shown.
                    DevComponents.DotNetBar.MessageBoxEx.Show(String.Format("Can't Save the options file '{0}'. \r\n{1}", saveDialog.FileName, ex.Message),
                        PayloadLoader.GetString(36832), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// The menu host that raised the click is hidden before the close request is sent.
        /// </summary>
        private void ExitApplication(object sender, EventArgs e)
        {
            ((ToolStripControlHost)sender).Owner.Visible = false;

            // Ask the window to close
            SendMessage(this.Handle, 0x0112, new IntPtr(61536), IntPtr.Zero);
        }

        // Sets up the input, rule and output controls from a set of options.
        private void ApplyInputsAndOutputs(List<InputDataFile> SourcesToRunValidation, ApplicationParams Params, Output output)
        {
            // Import Controls Setup
            defineInputsControl.SetInputs(SourcesToRunValidation);

            // Setting Rule Setup
            SetOptionsParams(Params);

            // Output Controls Setup
            outputControl.ObjectToDisplay(output);
        }

        private void InitializeControls()
        {
            MainFormRefresh();

            // The controls start from defaultOptions, not userOptions.
            ApplyInputsAndOutputs(defaultOptions.Inputs, defaultOptions.Params, defaultOptions.Output);

            outputControl.Initialise(false, defaultOptions.Inputs);
        }

        private void ConfirmNewProject(object sender, EventArgs e)
        {
            // Nothing is reset unless the user confirms with OK.
            if (DevComponents.DotNetBar.MessageBoxEx.Show(PayloadLoader.GetString(36820), "New Options File",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                // Switch tabs without firing the tab change handler
                mainTabControl.SelectedTabChanging -= new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(OnTabChanging);
                try
                {
                    // A new delegate for the same method and target compares equal, so the removal
                    // above works and no tab-change logic runs for this switch.
                    mainTabControl.SelectedTabIndex = 0;

                    if (exportMenuItem.Text == PayloadLoader.GetString(36742))
                        exportMenuItem.Text = PayloadLoader.GetString(36765);
                }
                finally
                {
                    // Reattaching in finally keeps OnTabChanging subscribed even if setting the
                    // tab or the menu text throws.
                    mainTabControl.SelectedTabChanging += new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(OnTabChanging);
                }

                this.Refresh();

                // The input list is emptied in place, and the same emptied list is then given to
                // the inputs control and the output control.
                userOptions.Inputs.Clear();
                defineInputsControl.SetInputs(userOptions.Inputs);
                outputControl.Initialise(true, userOptions.Inputs);
            }
        }

        private void OpenOptionsFile(object sender, EventArgs e)
        {
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Multiselect = false;
            openFileDialog.FileName = systemSettings.SavedSettingsName;
            openFileDialog.Filter = PayloadLoader.GetString(36627);

            // Do the actual dialog
            if (DialogResult.OK != openFileDialog.ShowDialog())
                return;

            try
            {
                // Load settings file specified into memory
                userOptions = UserOptions.FromXmlFile(openFileDialog.FileName);

                outputControl.Initialise(false, userOptions.Inputs);
                ApplyInputsAndOutputs(userOptions.Inputs, userOptions.Params, userOptions.Output);
            }
            catch (Exception ex)
            {
                ErrorNotify.Show(PayloadLoader.GetString(36591) + ex.Message);
            }

            // OKCount ends as 0 when the inputs are invalid, 1 when the inputs are valid but the
            // options or output are not, and 2 when all three are valid; it is then used as the
            // tab index.
            int OKCount = 0;
            if (defineInputsControl.InputsObjectIsValid())
            {
                OKCount++;

                if (optionsControl.DisplayOptionsValid() && outputControl.ObjectIsValid(userOptions.Output))
                {
                    OKCount++;

                    // The summary is filled only when all three checks pass.
                    summaryControl.DisplayOptionsSummary(userOptions.Inputs,
                        userOptions.Output,
                        userOptions.Params.DictionaryHeaders(),
                        userOptions.Params.ToDictionaries());

                    MainFormRefresh();
                }
            }

            // Switch tabs without firing the tab change handler
            mainTabControl.SelectedTabChanging -= new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(OnTabChanging);
            try
            {
                // For example, a file with valid inputs but an invalid output gives OKCount 1, so
                // the second tab opens.
                mainTabControl.SelectedTabIndex = OKCount;

                // The export menu text depends on whether the chosen tab is optionsTab.
                if (mainTabControl.SelectedTab == optionsTab)
                    exportMenuItem.Text = PayloadLoader.GetString(36484);
                else
                    exportMenuItem.Text = PayloadLoader.GetString(36504);
            }
            finally
            {
                mainTabControl.SelectedTabChanging += new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(OnTabChanging);
            }
        }

        private void OpenFileOrReportError(string path, string errorMessage)
        {
            // A missing file gets its own message, built from the path, instead of the caller's
            // errorMessage.
            if (File.Exists(path))
            {
                try
                {
                    // Any failure to start the path is caught, and the caller's errorMessage is
                    // shown in its place.
                    Process.Start(path);
                }
                catch
                {
                    ErrorNotify.Show(errorMessage);
                }
            }
            else
            {
                ErrorNotify.Show(String.Format(PayloadLoader.GetString(36497), path));
            }
        }

        private void ShowOptionsFilePath(object sender, EventArgs e)
        {
            string path = userOptions.OptionsFilePath;

            // A null path makes the click do nothing; any other path, even an empty one, goes
            // through the existence check.
            if (path != null)
                OpenFileOrReportError(path, PayloadLoader.GetString(36473));
        }

        private void OpenOutputFile(object sender, EventArgs e)
        {
            // Checking the folder first shows a resource message instead of letting Process.Start
            // fail on a missing folder.
            if (!Directory.Exists(userOptions.Output.OutputOptions.Folder))
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(Properties.Resources.OUTPUTFOLDERNOTFOUND);
                return;
            }

            Process.Start(userOptions.Output.OutputOptions.Folder);
        }
    }
}
