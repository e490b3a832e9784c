/*
 * Drives the main form's update, installer, diagnostics-upload and settings-save actions. The
 * update methods build a wyUpdate command line for the AutomaticUpdater control from the update
 * source in the settings, and add proxy arguments when a proxy server is set; a local source
 * instead asks the user for an update file and forces a check. RunInstallerWork runs the installer
 * on a background worker, waits for its exit code and sets downloadFinished, which the UI timer
 * polls to clear the wait cursor. DoUploadWork uploads a large diagnostics log in the background,
 * and OnUploadCompleted deletes a log file on success or reports the error. The remaining handlers
 * save dirty settings before closing, and check that an account profile file exists before
 * building its document.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.CIP;
using SydaVan.LL.Proxy;
using wyDay.Controls;

namespace SydaVan.NorneNia
{
    using UpdateType = SydaVan.Engine.Dps.Params.UpdateType;

    public partial class fmMain : Office2007Form
    {
        /// <summary>
        /// Checks for updates, either from the configured server or from a local update file chosen by the user.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnCheckUpdatesClick(object sender, EventArgs e)
        {
            // ApplyUpdateSettings disables the updater for a local source, so it is turned back on
            // here, before the local branch, which returns early.
            this.autoUpdater.Enabled = true;
            if (this.systemSettings.Update == UpdateSource.Local)
            {
                this.openFileDialog.InitialDirectory = this.systemSettings.UpdateLocalLocation;
                this.openFileDialog.FileName = "";
                this.openFileDialog.CheckFileExists = true;
                this.openFileDialog.Multiselect = false;
                this.openFileDialog.Filter = PayloadLoader.GetString(46364);
                // A cancelled dialog or an empty file name ends the handler without a check, but
                // the updater stays enabled.
                if (this.openFileDialog.ShowDialog() != DialogResult.OK
                    || this.openFileDialog.FileName == "")
                {
                    return;
                }

                string localServer = PayloadLoader.GetString(46315);
                // The format receives three values: a server string, the chosen file and that
                // file's folder, so wyUpdate is also told the file's own directory.
                this.autoUpdater.wyUpdateCommandline = string.Format(
                    PayloadLoader.GetString(46318),
                    localServer,
                    this.openFileDialog.FileName,
                    Path.GetDirectoryName(this.openFileDialog.FileName));
                // A false result means the check could not start, and only then is the error box
                // shown; the tool strip is redrawn first, before any dialog blocks.
                bool checkStarted = this.autoUpdater.ForceCheckForUpdate();
                this.toolStrip.Refresh();
                if (!checkStarted)
                {
                    MessageBox.Show(PayloadLoader.GetString(46300), PayloadLoader.GetString(46220), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                return;
            }

            // GetServerFile and GetUpdatePath throw NotSupportedException for any source other
            // than Beta or Live, so the local case must stay handled above.
            this.autoUpdater.wyUpdateCommandline = string.Concat(
                PayloadLoader.GetString(46215),
                this.GetServerFile(),
                PayloadLoader.GetString(46180),
                this.GetUpdatePath(),
                PayloadLoader.GetString(46196));
            ProxySettings proxy = this.systemSettings.Proxy;
            // A null proxy is treated like an empty server through the null-conditional, so no
            // proxy arguments are added.
            if (!string.IsNullOrEmpty(proxy?.Server))
            {
                AutomaticUpdater au = this.autoUpdater;
                au.wyUpdateCommandline = au.wyUpdateCommandline + PayloadLoader.GetString(46163) + this.systemSettings.Proxy.WyUpdate();
            }
            this.autoUpdater.Enabled = true;
        }

        /// <summary>
        /// Automatic in the settings maps to the control's Automatic mode, and every other value
        /// maps to OnlyCheck. A local source shows a status label and leaves the updater disabled
        /// with no command line. Beta shows a label and then falls through to build the same kind
        /// of server command line as the manual check.
        /// </summary>
        private void ApplyUpdateSettings()
        {
            if (this.systemSettings.UpdateType == UpdateType.Automatic)
            {
                this.autoUpdater.UpdateType = wyDay.Controls.UpdateType.Automatic;
            }
            else
            {
                this.autoUpdater.UpdateType = wyDay.Controls.UpdateType.OnlyCheck;
            }

            if (this.systemSettings.Update == UpdateSource.Local)
            {
                this.PositionStatusLabel();
                this.statusLabel2.Text = PayloadLoader.GetString(47531);
                this.autoUpdater.Enabled = false;
                return;
            }

            if (this.systemSettings.Update == UpdateSource.Beta)
            {
                this.PositionStatusLabel();
                this.statusLabel2.Text = PayloadLoader.GetString(47486);
            }

            this.autoUpdater.wyUpdateCommandline = string.Concat(
                PayloadLoader.GetString(47356),
                this.GetServerFile(),
                PayloadLoader.GetString(47350),
                this.GetUpdatePath(),
                PayloadLoader.GetString(47319));
            ProxySettings proxy = this.systemSettings.Proxy;
            if (!string.IsNullOrEmpty(proxy?.Server))
            {
                AutomaticUpdater au = this.autoUpdater;
                au.wyUpdateCommandline = au.wyUpdateCommandline + PayloadLoader.GetString(47293) + this.systemSettings.Proxy.WyUpdate();
            }
            this.autoUpdater.Enabled = true;
        }

        /// <summary>
        /// Both layouts use y = 6; the compact layout moves the label to x = 300, and the normal
        /// one keeps it at the left edge, x = 6.
        /// </summary>
        private void PositionStatusLabel()
        {
            this.statusLabel2.Visible = true;
            if (this.isCompactLayout)
            {
                this.statusLabel2.Location = new Point(300, 6);
                return;
            }
            this.statusLabel2.Location = new Point(6, 6);
        }

        /// <summary>
        /// Returns the server file string for Beta or Live; any other source, Local included,
        /// throws with the source value in the message.
        /// </summary>
        protected string GetServerFile()
        {
            switch (this.systemSettings.Update)
            {
                case UpdateSource.Beta:
                {
                    return PayloadLoader.GetString(47246);
                }
                case UpdateSource.Live:
                {
                    return PayloadLoader.GetString(47169);
                }
            }
            throw new NotSupportedException(string.Format(PayloadLoader.GetString(47104), this.systemSettings.Update));
        }

        /// <summary>
        /// Chooses the update path the same way GetServerFile chooses the server file, with the
        /// same exception for other sources.
        /// </summary>
        protected string GetUpdatePath()
        {
            switch (this.systemSettings.Update)
            {
                case UpdateSource.Beta:
                {
                    return PayloadLoader.GetString(48075);
                }
                case UpdateSource.Live:
                {
                    return PayloadLoader.GetString(48062);
                }
            }
            throw new NotSupportedException(string.Format(PayloadLoader.GetString(47973), this.systemSettings.Update));
        }

        /// <summary>
        /// Starts the installer only if its file exists and does not wait for it. Concatenating a
        /// null proxy result leaves the existing arguments unchanged.
        /// </summary>
        private void RunInstallerProcess(object sender, EventArgs e)
        {
            if (File.Exists(this.installerPath))
            {
                Process ps = new Process();
                ps.StartInfo.FileName = this.installerPath;
                ProcessStartInfo startInfo = ps.StartInfo;
                ProxySettings ps1 = this.systemSettings.Proxy;
                startInfo.Arguments = startInfo.Arguments + ps1?.CommandLine();
                ps.Start();
            }
        }

        #region BackgroundWorker

        /// <summary>
        /// The log path is CIPDirectory, a separator, a fixed prefix and the program id. Only logs
        /// larger than FiveMegaBytes are queued; a file of exactly that size stays where it is.
        /// </summary>
        private void UploadDiagnostics()
        {
            string logFile = string.Concat(
                this.systemSettings.CIPDirectory,
                Path.DirectorySeparatorChar.ToString(),
                PayloadLoader.GetString(47916),
                this.systemSettings.ContinuousImprovementProgram.Id.ToString());
            if (!File.Exists(logFile))
            {
                return;
            }
            if (new FileInfo(logFile).Length <= CIPUploader.FiveMegaBytes)
            {
                return;
            }

            TextPair arg = new TextPair();
            // The worker receives the folder, with its trailing separator, and the file name as
            // two separate parts.
            arg.Folder = this.systemSettings.CIPDirectory + Path.DirectorySeparatorChar.ToString();
            arg.FileName = PayloadLoader.GetString(47916) + this.systemSettings.ContinuousImprovementProgram.Id.ToString();
            this.licenceWorker.RunWorkerAsync(arg);
        }

        /// <summary>
        /// Exceptions are caught and stored in Result instead of being rethrown, so the worker
        /// never reports an Error, and the completion handler checks Result.
        /// </summary>
        private void DoUploadWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                TextPair arg = (TextPair)e.Argument;

                new CIPUploader().UploadIt(arg.Folder, arg.FileName, this.systemSettings.CIPDirectory, null, null);
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        private void OnUploadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Normal completion leaves Result null, which is not an Exception and so counts as
            // success.
            bool success = !(e.Result is Exception);

            if (success)
            {
                File.Delete(string.Concat(
                    this.systemSettings.CIPDirectory,
                    Path.DirectorySeparatorChar.ToString(),
                    PayloadLoader.GetString(47908),
                    this.systemSettings.ContinuousImprovementProgram.Id.ToString()));
                return;
            }

            Exception ex = (Exception)e.Result;
            // The failure message formats the file name and the exception text into one string.
            MessageBox.Show(string.Format(
                PayloadLoader.GetString(47931),
                PayloadLoader.GetString(47908) + this.systemSettings.ContinuousImprovementProgram.Id.ToString(),
                ex));
        }

        #endregion BackgroundWorker

        #region Installer

        /// <summary>
        /// Runs only when InstallOnStartup is set; the wait cursor stays on until OnUiTimerTick
        /// sees downloadFinished.
        /// </summary>
        private void InitializeUpdateUi()
        {
            if (!this.systemSettings.InstallOnStartup)
            {
                return;
            }
            this.UseWaitCursor = true;
            this.cleanupWorker.RunWorkerAsync();
            this.uiTimer.Enabled = true;
        }

        private void SetProgressVisible(bool value)
        {
            // The value is forced to 100 in both cases; only visibility, the enabled state and the
            // running state follow the flag.
            this.progressIndicator.Value = 100;
            this.progressIndicator.Visible = value;
            this.progressIndicator.Enabled = value;
            this.progressIndicator.IsRunning = value;
        }

        private void RunInstallerWork(object sender, DoWorkEventArgs e)
        {
            // A missing installer reports expectedExitCode as its result, so the completion
            // handler shows the same message as for that exit code.
            if (!File.Exists(this.installerPath))
            {
                e.Result = this.expectedExitCode;
                this.downloadFinished = true;
                return;
            }

            Process installer = new Process();
            installer.StartInfo.FileName = this.installerPath;
            installer.StartInfo.Arguments = PayloadLoader.GetString(47859);
            ProcessStartInfo startInfo = installer.StartInfo;
            ProxySettings proxy = this.systemSettings.Proxy;
            startInfo.Arguments = startInfo.Arguments + proxy?.CommandLine();
            installer.Start();
            // This blocks the worker thread until the installer exits. Both paths set
            // downloadFinished so that the UI timer can stop.
            installer.WaitForExit();
            e.Result = installer.ExitCode;
            this.downloadFinished = true;
        }

        private void OnInstallerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result holds a boxed int from RunInstallerWork, and the cast unboxes it.
            int exitCode = (int)e.Result;
            // For exit code 2 the user is asked first; on Yes the installer is started again with
            // only the proxy arguments, which are null when no proxy is set, and it is not waited
            // on.
            if (exitCode == 2)
            {
                if (MessageBox.Show(PayloadLoader.GetString(47812), PayloadLoader.GetString(47712), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                {
                    return;
                }

                Process installer = new Process();
                installer.StartInfo.FileName = this.installerPath;
                ProxySettings proxy = this.systemSettings.Proxy;
                installer.StartInfo.Arguments = proxy?.CommandLine();
                installer.Start();
                return;
            }

            // Exit codes other than 2 and expectedExitCode show nothing. The message names only
            // the installer's file name, not its full path.
            if ((int)e.Result == this.expectedExitCode)
            {
                MessageBox.Show(
                    string.Format(
                        PayloadLoader.GetString(47681) + Environment.NewLine + Environment.NewLine + PayloadLoader.GetString(47663),
                        Path.GetFileName(this.installerPath)),
                    PayloadLoader.GetString(47647),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        #endregion Installer

        private void OnPlaceholderClick(object sender, EventArgs e)
        {
        }

        private void OpenHelpPage(object sender, EventArgs e)
        {
            // Process.Start with a single string lets the shell open it with the program
            // associated with it.
            Process.Start(PayloadLoader.GetString(48617));
        }

        private void OnUiTimerTick(object sender, EventArgs e)
        {
            // downloadFinished is written on the worker thread; the timer polls it and disables
            // itself once it is true.
            if (!this.downloadFinished)
            {
                return;
            }
            this.UseWaitCursor = false;
            this.uiTimer.Enabled = false;
        }

        /// <summary>
        /// Saves changed settings to file and closes the form.
        /// </summary>
        private void CommitSettings(object sender, EventArgs e)
        {
            // The dirty flag is cleared before saving, and a failed save shows a message and exits
            // the application instead of closing the form.
            if (this.systemSettings.IsDirty)
            {
                this.systemSettings.IsDirty = false;
                try
                {
                    this.systemSettings.Save(this.dpsFilePath);
                    this.Close();
                }
                catch
                {
                    MessageBox.Show(PayloadLoader.GetString(48558), PayloadLoader.GetString(48357), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Application.Exit();
                }
            }
            else
            {
                this.Close();
            }
            // Set only after Close has returned, so code that runs while the form is closing still
            // sees the earlier value.
            this.isClosing = true;
        }

        private void ValidateCredentials(object sender, EventArgs e)
        {
            // The non-short-circuit | reads both properties; a null folder or a null name stops
            // here with a message.
            if (this.userOptions.Account.Profile.Folder == null | this.userOptions.Account.Profile.Name == null)
            {
                MessageBox.Show(PayloadLoader.GetString(48380), PayloadLoader.GetString(48266), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The profile file is the folder combined with the name plus a fixed suffix; if it is
            // missing, nothing is built.
            if (!File.Exists(Path.Combine(this.userOptions.Account.Profile.Folder, this.userOptions.Account.Profile.Name + PayloadLoader.GetString(48261))))
            {
                MessageBox.Show(PayloadLoader.GetString(48282), PayloadLoader.GetString(48266), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The confirmation box appears only after OpenAccountPage has returned, so an
            // exception thrown while building skips it.
            this.OpenAccountPage();
            MessageBox.Show(PayloadLoader.GetString(48207), PayloadLoader.GetString(48266), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void OpenAccountPage()
        {
            // Build receives the document path, the XSLT directory, a fixed string and the same
            // path with a different extension.
            string documentPath = Path.Combine(this.userOptions.Account.Profile.Folder, this.userOptions.Account.Profile.Name + PayloadLoader.GetString(48209));
            DocumentBuilder.Instance.Build(
                documentPath,
                this.systemSettings.XsltDirectory,
                PayloadLoader.GetString(48214),
                Path.ChangeExtension(documentPath, PayloadLoader.GetString(48163)));
        }
    }
}
