/*
 * Drives a grid of table updates. AutoCheckForUpdates runs unattended: it loads system settings
 * from a folder derived from the executable's location, fetches a manifest from a local or remote
 * source, refreshes the flagged tables and ends the process with an exit code. StartDownload tags
 * a grid row with a fresh Guid, records it in activeDownloadIds and starts a worker.
 * OnDownloadProgress and OnDownloadCompleted find a downloader's row again by that key through
 * FindRowByGuid. The active-id set decides when buttons come back and when the process may exit,
 * and the row Tag carries a cancel flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.Engine.Dps.Params;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater : UserControl
    {
        #region Properties

        /// <summary>
        /// Shared by every instance because the backing array is static. FormatBytes reads it, and
        /// its fallback uses index 4, so a replacement array needs at least five entries.
        /// </summary>
        public static string[] ByteDescriptors
        {
            get { return byteUnits; }
            set { byteUnits = value; }
        }

        #endregion Properties

        #region Methods

        public void AutoCheckForUpdates()
        {
            try
            {
                // The settings folder is built from the executable's folder: one of two fixed
                // subfolders chosen by product, then a character substitution on the combined
                // path, then the executable folder's own name appended.
                var applicationFolder = Path.GetDirectoryName(Application.ExecutablePath);
                var folderName = new DirectoryInfo(applicationFolder).Name;
                // Only the product side is upper-cased, so the match ignores the case of product.
                if (string.Equals(product.ToUpper(), PayloadLoader.GetString(87259)))
                    baseFolder3 = Path.Combine(applicationFolder, PayloadLoader.GetString(87208)).Replace(PayloadLoader.GetString(87223), PayloadLoader.GetString(87195));
                else
                    baseFolder3 = Path.Combine(applicationFolder, PayloadLoader.GetString(87141)).Replace(PayloadLoader.GetString(87223), PayloadLoader.GetString(87195));

                baseFolder3 = Path.Combine(baseFolder3, folderName);
                var settingsPath = Path.Combine(baseFolder3, string.Format(PayloadLoader.GetString(87111), product));
                // A missing or unloadable settings file ends the process with -1 before any grid
                // work, so later steps can rely on dpsSettings.
                if (!File.Exists(settingsPath))
                {
                    MessageBox.Show(string.Format(PayloadLoader.GetString(87085), product));
                    Environment.Exit(-1);
                }
                else
                {
                    try
                    {
                        dpsSettings = DpsSystemSettings.Load(settingsPath);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(string.Format(PayloadLoader.GetString(87044), settingsPath, e.Message));
                        Environment.Exit(-1);
                    }
                }

                this.PrepareGrid();
                DataTable manifestTable;
                // updateSource picks whether the manifest comes from a local copy or from the
                // remote source. A null or empty table skips the loop and goes straight to
                // RefreshTableList.
                if (updateSource == UpdateSource.Local)
                    manifestTable = this.GetManifestTableFromLocal();
                else
                    manifestTable = this.GetManifestTableFromSource();

                var errorOccurred = false;
                if (manifestTable != null && manifestTable.Rows.Count > 0)
                {
                    foreach (DataRow tableRow in manifestTable.Rows)
                    {
                        // Only rows whose flag column upper-cases to the fixed marker are
                        // processed; the rest are skipped.
                        if (!string.Equals(Convert.ToString(tableRow[PayloadLoader.GetString(88009)]).ToUpper(), PayloadLoader.GetString(88014)))
                            continue;
                        var table = Convert.ToString(tableRow[PayloadLoader.GetString(88000)]);
                        // The first table that fails to refresh stops the loop, so later tables
                        // are not attempted and the exit code becomes 2.
                        if (!this.RefreshTableIfNotExists(table))
                        {
                            errorOccurred = true;
                            break;
                        }
                    }
                }

                // The table list is refreshed even after a failure. The process then exits with 0
                // on success or 2 on a failed table.
                this.RefreshTableList();
                if (errorOccurred)
                    Environment.Exit(2);
                else
                    Environment.Exit(0);
            }
            catch (Exception e)
            {
                // Any other exception is shown and ends the process with -1, so every path through
                // this method terminates the process.
                MessageBox.Show(string.Concat(PayloadLoader.GetString(88007), e.Message));
                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Scans from the biggest unit and picks the largest one whose size is strictly below
        /// byteCount. With five descriptors, 3,145,728 bytes fails against 1024^4 and 1024^3,
        /// passes 1024^2, and is formatted with descriptors[2] as 3. Exactly 1024 bytes fails
        /// against 1024 and is reported at the last scale, where the denominator is 1, as 1024.
        /// </summary>
        static string FormatBytes(long byteCount)
        {
            string[] descriptors = byteUnits;
            long denominator = (long)Math.Pow(1024d, descriptors.Length - 1);
            var reductionCount = descriptors.Length;
            for (var scale = 0; scale < reductionCount; scale++)
            {
                if (byteCount > denominator)
                {
                    string suffix = descriptors[scale];
                    var value = decimal.Divide(byteCount, denominator);
                    // The last scale divides by 1 and uses its own number format; earlier scales
                    // format with the current culture.
                    if (scale == reductionCount - 1)
                        return string.Format(suffix, value.ToString(PayloadLoader.GetString(87915)));
                    return string.Format(suffix, value.ToString(PayloadLoader.GetString(87916), CultureInfo.CurrentCulture));
                }
                denominator = denominator / 1024;
            }

            // Reached when byteCount is not above 1, including zero and negatives, because the
            // final denominator is 1.
            return string.Format(byteUnits[4], byteCount);
        }

        private string SerializeSettings() => dpsSettings.ToString();

        /// <summary>
        /// Does a linear scan, matching each row's key cell as text against the Guid's default
        /// string form, which is the form StartDownload writes. Rows with no key are skipped, and
        /// null means no row holds the key.
        /// </summary>
        private DataGridViewRow FindRowByGuid(Guid key, DataGridView hostView)
        {
            foreach (DataGridViewRow tableRow in hostView.Rows)
            {
                var keyValue = tableRow.Cells[LabelText13].Value;
                if (keyValue == null)
                    continue;
                if (string.Equals(Convert.ToString(keyValue), key.ToString()))
                    return tableRow;
            }

            return null;
        }

        /// <summary>
        /// Runs for each report from an HttpDownloader. A row Tag of true is treated as a cancel
        /// request: the worker is cancelled and flagged, and nothing else is updated. Otherwise
        /// plain progress updates the size column and returns. Unzip, move and done actions rewrite
        /// the status in IdColumn, and unzip uses the report's UserState.
        /// </summary>
        private void OnDownloadProgress(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                var updaterArguments = (HttpDownloader)sender;
                var uiRow = FindRowByGuid(updaterArguments.Key, updateGrid);
                if (uiRow == null)
                {
                    // Thrown so the catch shows it, since there is no row on which to display the
                    // problem.
                    throw new Exception(string.Format(LabelText10, updaterArguments.Key));
                }
                if ((bool)uiRow.Tag)
                {
                    updaterArguments.CancelAsync();
                    // Sets both the worker cancellation and the downloader's own CancelRequested
                    // flag.
                    updaterArguments.CancelRequested = true;
                    uiRow.Cells[FileNameColumn].Value = PayloadLoader.GetString(87883);
                    return;
                }

                if (updaterArguments.Action == DownloadAction.DownloadActionProgress)
                {
                    uiRow.Cells[SizeColumn].Value = Convert.ToInt32(updaterArguments.Progress);
                    return;
                }

                switch (updaterArguments.Action)
                {
                    case DownloadAction.DownloadActionUnzip:
                        uiRow.Cells[IdColumn].Value = Convert.ToString(e.UserState);
                        break;
                    case DownloadAction.DownloadActionMove:
                        uiRow.Cells[IdColumn].Value = LabelText38;
                        break;
                    case DownloadAction.DownloadActionAllDone:
                        uiRow.Cells[IdColumn].Value = LabelText39;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(LabelText09, ex.Message));
            }
        }

        /// <summary>
        /// Bookkeeping runs first: the finished key leaves activeDownloadIds, and when none remain
        /// the buttons and column sorting are restored. The outcome then picks one of four
        /// branches: error, cancelled, an Exception returned as the result, or success.
        /// </summary>
        private void OnDownloadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                var updaterArguments = (HttpDownloader)sender;
                // Removal happens only when the key is present, so a repeated completion for the
                // same key leaves the set unchanged.
                var downloaderFinished = activeDownloadIds.Contains(updaterArguments.Key);
                if (downloaderFinished)
                    activeDownloadIds.Remove(updaterArguments.Key);
                if (activeDownloadIds.Count == 0)
                {
                    downloadButton.Enabled = true;
                    browseButton.Enabled = false;
                    clearButton.Enabled = true;
                    clearButton2.Enabled = true;
                    this.SetColumnSort(DataGridViewColumnSortMode.Automatic);
                }

                var uiRow = FindRowByGuid(updaterArguments.Key, updateGrid);
                if (uiRow == null)
                {
                    throw new Exception(string.Format(LabelText10, updaterArguments.Key));
                }

                if (e.Error != null)
                {
                    uiRow.Cells[LabelText11].Value = e.Error.Message;
                }
                else if (e.Cancelled)
                {
                    uiRow.Cells[LabelText11].Value = LabelText40;
                    // A cancelled download that had already applied part of its update is marked
                    // with the outdated colour.
                    if (updaterArguments.UpdateApplied > 0L)
                        uiRow.DefaultCellStyle.BackColor = outdatedColor;
                    if (isSilent)
                        this.ReportError(string.Format(PayloadLoader.GetString(88506), uiRow.Cells[fileNameColumn].Value));
                }
                else if (e.Result is Exception)
                {
                    // A worker can report failure by returning an Exception as its Result instead
                    // of throwing. In silent mode this ends the process with -1.
                    var error = e.Result as Exception;
                    uiRow.Cells[LabelText11].Value = error.Message;
                    uiRow.Cells[FileNameColumn].Value = PayloadLoader.GetString(88476);
                    this.ReportError(string.Format(PayloadLoader.GetString(88466), updaterArguments.Arguments.Url, error.Message));
                    if (isSilent)
                        Environment.Exit(-1);
                }
                else
                {
                    uiRow.Cells[LabelText11].Value = LabelText43;
                    uiRow.Cells[LabelText16].Value = false;
                    uiRow.Cells[progressColumn].Value = DateTime.Now.Date.ToShortDateString();
                    // Only successful downloads are recorded in changedRows, with the file name,
                    // URL and completion time.
                    changedRows.Add(new UpdateItem(updaterArguments.Arguments.FileName, updaterArguments.Arguments.Url, DateTime.Now));
                    uiRow.DefaultCellStyle.BackColor = successColor;
                    uiRow.Cells[FileNameColumn].Value = PayloadLoader.GetString(88476);
                    this.ReportError(string.Format(PayloadLoader.GetString(88405), updaterArguments.Arguments.Url));
                    this.ReportError(string.Format(PayloadLoader.GetString(88446), updaterArguments.Arguments.TargetPath));
                    // Closing the form is skipped while it is already closing.
                    if (autoCloseCheckBox.Checked && !this.UiIsClosing())
                        (TopLevelControl as Form).Close();
                }

                this.RefreshTableList();
            }
            catch (Exception ex)
            {
                // A handler failure is fatal only in silent mode. Otherwise it is shown and the
                // grid stays open.
                if (isSilent)
                {
                    this.ReportError(string.Format(LabelText08, ex.Message));
                    Environment.Exit(-1);
                }
                else
                {
                    MessageBox.Show(string.Format(LabelText08, ex.Message));
                }
            }

            // Checked after the try block, so it also runs after a shown error. Once no downloads
            // remain, silent or auto-close mode ends the process with 0.
            if (activeDownloadIds.Count == 0 && (isSilent || autoCloseCheckBox.Checked))
                Environment.Exit(0);
        }

        /// <summary>
        /// Checks the download folder and the source file, then starts a LocalDownloader for the
        /// row. A missing folder or source file marks the row and reports by message box, or
        /// through ReportError when silent, and starts nothing.
        /// </summary>
        private void StartDownload(DataGridViewRow uiRow, DownloadFileType fileType)
        {
            var manifestDirectory = this.GetDownloadFolder(fileType);
            if (string.IsNullOrEmpty(manifestDirectory))
            {
                uiRow.Cells[FileNameColumn].Value = PayloadLoader.GetString(88214);
                var errorStyle = new DataGridViewCellStyle();
                errorStyle.ForeColor = Color.Red;
                uiRow.Cells[IdColumn].Style = errorStyle;
                uiRow.Cells[IdColumn].Value = LabelText41;
                if (!isSilent)
                    MessageBox.Show(string.Format(PayloadLoader.GetString(88175), fileType), PayloadLoader.GetString(88113), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    this.ReportError(string.Format(PayloadLoader.GetString(88070), fileType));
                return;
            }

            // Clears the cancel flag that OnDownloadProgress reads from the row Tag, and clears
            // the previous message.
            uiRow.Tag = false;
            uiRow.Cells[LabelText11].Value = "";
            // The version cell must hold integer text, or int.Parse throws here before anything
            // starts.
            var version = int.Parse(Convert.ToString(uiRow.Cells[LabelText14].Value));
            var downloadingTable = Convert.ToString(uiRow.Cells[fileNameColumn].Value);
            var sourcePath = Path.Combine(this.GetSourceFolder(), downloadingTable);
            if (!File.Exists(sourcePath))
            {
                if (!isSilent)
                {
                    uiRow.Cells[LabelText11].Value = string.Format(PayloadLoader.GetString(89047), sourcePath);
                    uiRow.Cells[IdColumn].Value = LabelText42;
                    uiRow.Cells[FileNameColumn].Value = PayloadLoader.GetString(89012);
                    MessageBox.Show(string.Format(PayloadLoader.GetString(88970), sourcePath), PayloadLoader.GetString(88113), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                this.ReportError(string.Format(PayloadLoader.GetString(88970), sourcePath));
                return;
            }

            // A fresh key is written to the row and added to activeDownloadIds before the worker
            // starts. Completion handlers can then find the row, and the active count already
            // includes it.
            var key = Guid.NewGuid();
            uiRow.Cells[LabelText13].Value = key.ToString();
            activeDownloadIds.Add(key);
            uiRow.Cells[FileNameColumn].Value = PayloadLoader.GetString(89542);

            var updater = new LocalDownloader(key, sourcePath, downloadingTable);
            if (!Directory.Exists(manifestDirectory))
                Directory.CreateDirectory(manifestDirectory);
            // The source path is passed as both of the first two arguments.
            var localDownloaderArgs = new LocalDownloaderArgs(sourcePath, sourcePath, manifestDirectory, version);
            // Handlers are attached before RunWorkerAsync so that no report or completion is
            // missed.
            updater.RunWorkerCompleted += OnDownloadCompleted2;
            updater.ProgressChanged += OnDownloadProgressChanged;
            updater.RunWorkerAsync(localDownloaderArgs);
        }

        #endregion Methods
    }
}
