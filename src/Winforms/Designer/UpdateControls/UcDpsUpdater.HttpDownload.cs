/*
 * Part of an update control that checks for updates and runs file copies and downloads, tracking
 * each one in a grid row. AutoCheckForUpdates loads the product settings, reads the update table
 * from a local or remote source and then ends the process with an exit code that reports whether a
 * mandatory update is still missing. Each started transfer gets a Guid, which is written into the
 * row's idColumn cell and added to SelectedIds. Progress and completion handlers find their row
 * again through FindRowByGuid. When SelectedIds becomes empty, the buttons are re-enabled, and in
 * automatic mode the process exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SydaVan.SwiftSort.Updates;
using System.Linq;
using System.IO;
using System.Threading;
using SydaVan.Engine.Dps;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.UpdateHelper;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater : UserControl
    {
        /// <summary>
        /// Never returns normally: the success path exits with 2 or 0, and a missing or unreadable
        /// settings file or any caught exception exits with ResourceUpdateResult.Failed. Exit code
        /// 2 means at least one mandatory update was not found by ContainsEntry.
        /// </summary>
        public void AutoCheckForUpdates()
        {
            string sSettingsFile = null;
            try
            {
                string sProgramDir = Path.GetDirectoryName(Application.ExecutablePath);
                // GetFullPath normalizes the directory, so GetFileName yields its last folder
                // name, e.g. "C:\Apps\Tool" gives "Tool".
                string sProgramFolderName = Path.GetFileName(Path.GetFullPath(sProgramDir));

                // The product title is lowercased before comparing, so the title's casing does not
                // change which of the two root subfolders is chosen.
                if (ProductTitle.ToLower() == StringTable.Lookup(125308))
                {
                    BasePath = Path.Combine(Path.Combine(sProgramDir, StringTable.Lookup(125187)), StringTable.Lookup(125655), StringTable.Lookup(125615));
                }
                else
                {
                    BasePath = Path.Combine(Path.Combine(sProgramDir, StringTable.Lookup(125628)), StringTable.Lookup(125655), StringTable.Lookup(125615));
                }

                // The settings folder ends with the install folder's name, so installs in
                // differently named folders get different BasePath values.
                BasePath = Path.Combine(BasePath, sProgramFolderName);
                // The settings file name is a fixed prefix joined directly to ProductTitle, with
                // no separator or extension added.
                sSettingsFile = Path.Combine(BasePath, string.Concat(StringTable.Lookup(125446), ProductTitle));

                if (File.Exists(sSettingsFile))
                {
                    try
                    {
                        // Both a failed load and a missing file show a message and exit, so no
                        // later step runs without settings.
                        settings = DpsSystemSettings.Load(sSettingsFile);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(string.Format(StringTable.Lookup(125811), sSettingsFile, e.Message));
                        Environment.Exit((int)ResourceUpdateResult.Failed);
                    }
                }
                else
                {
                    MessageBox.Show(string.Concat(StringTable.Lookup(125828), ProductTitle));
                    Environment.Exit((int)ResourceUpdateResult.Failed);
                }

                // Runs before the mandatory-update scan below, which uses ContainsEntry.
                LoadDownloaded();

                // Get xml data source
                DataTable dt;
                bool bHasMandatoryUpdate = false;
                // updateSource alone decides whether the table comes from LoadUpdateTable or
                // FetchUpdateTable.
                if (updateSource == UpdateSource.Local)
                {
                    dt = LoadUpdateTable();
                }
                else
                {
                    dt = FetchUpdateTable();
                }
                // A null or empty table leaves bHasMandatoryUpdate false, which leads to exit code
                // 0.
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // A row counts only if its lowercased flag matches. The loop stops at the
                        // first mandatory row that ContainsEntry does not report, because one such
                        // row is enough for exit code 2.
                        if (row[StringTable.Lookup(126106)].ToString().ToLower() == StringTable.Lookup(126123))
                        {
                            if (!ContainsEntry(row[StringTable.Lookup(126133)].ToString()))
                            {
                                bHasMandatoryUpdate = true;
                                break;
                            }
                        }
                    }
                }

                // Get module updates
                this.ApplyRowStyles();

                if (bHasMandatoryUpdate)
                {
                    Environment.Exit(2);
                }
                else
                {
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(StringTable.Lookup(126130), ex.Message));
                Environment.Exit((int)ResourceUpdateResult.Failed);
            }
        }

        /// <summary>
        /// Static, so every instance and FormatByteSize share the same descriptor array.
        /// </summary>
        public static string[] ByteDescriptors
        {
            get { return byteDescriptors; }
            set { byteDescriptors = value; }
        }

        private static string FormatByteSize(long iBytes)
        {
            string[] descriptors = byteDescriptors;
            // Descriptors run from the largest unit down. With five descriptors, unit starts at
            // 1024^4 and is divided by 1024 on each skipped step, reaching 1 at the last index.
            long unit = (long)Math.Pow(1024d, descriptors.Length - 1);

            int iStart = 0;
            int iEnd = descriptors.Length;

            for (int i = iStart; i < iEnd; i++)
            {
                // The first unit strictly below iBytes picks the descriptor. For 3,000,000 bytes
                // and five descriptors, indexes 0 and 1 are skipped, and index 2 uses a unit of
                // 1,048,576, giving about 2.86. Exactly 1024 bytes is skipped at unit 1024 because
                // the test is <=.
                if (iBytes <= unit)
                {
                    unit /= 1024L;
                    continue;
                }

                string sDescriptor = descriptors[i];
                decimal nSize = (decimal)iBytes / (decimal)unit;
                // At the last index the unit is 1, so the value is a plain byte count, formatted
                // without the culture argument.
                if (i == iEnd - 1)
                {
                    return string.Concat(sDescriptor, nSize.ToString(StringTable.Lookup(126360)));
                }
                return string.Concat(sDescriptor, nSize.ToString(StringTable.Lookup(126371), Thread.CurrentThread.CurrentCulture));
            }

            // Reached when iBytes is 1 or less, because the last pass compares against a unit of
            // 1. It prints the raw count.
            return string.Concat(byteDescriptors[4], iBytes);
        }

        private string SerializeSettings()
        {
            return settings.ToString();
        }

        /// <summary>
        /// Matches on the string form of the Guid. Rows whose id cell is null, i.e. rows never
        /// started, are skipped. Returns the first match, or null.
        /// </summary>
        private DataGridViewRow FindRowByGuid(Guid guid, DataGridView dgv)
        {
            IEnumerator<DataGridViewRow> rows = (from row in dgv.Rows.Cast<DataGridViewRow>()
                                                 where row.Cells[idColumn].Value != null
                                                 where row.Cells[idColumn].Value.ToString() == guid.ToString()
                                                 select row).GetEnumerator();

            if (rows.MoveNext())
            {
                return rows.Current;
            }

            return null;
        }

        /// <summary>
        /// Reacts to progress events according to the downloader's current Action. Any failure,
        /// including a missing row, is shown in a message box and not rethrown.
        /// </summary>
        private void OnDownloadProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                HttpDownloader hDownloader = (HttpDownloader)sender;
                DataGridViewRow row = FindRowByGuid(hDownloader.Id, updateGrid);
                if (row == null)
                {
                    throw new Exception(string.Concat(MissingDownloaderFormat, hDownloader.Id));
                }
                // row.Tag is the stop flag that StartFileDownload resets to false. The cast
                // expects that a bool is already stored there.
                bool downloadStopped = (bool)row.Tag;

                if (downloadStopped)
                {
                    // Cancelled is set alongside CancelAsync, and the method returns so the
                    // stopped row gets no further progress text.
                    hDownloader.CancelAsync();
                    hDownloader.Cancelled = true;
                    row.Cells[ColumnProgress].Value = StringTable.Lookup(126242);
                    return;
                }

                if (hDownloader.Action == DownloadAction.DownloadActionDownload)
                {
                    // Percent is truncated to an int before display.
                    row.Cells[ActionTextColumn].Value = Convert.ToInt32(hDownloader.percent);
                    return;
                }

                if (hDownloader.Action == DownloadAction.DownloadActionUnzip)
                {
                    row.Cells[ActionColumn].Value = Convert.ToString(e.UserState);
                    return;
                }

                if (hDownloader.Action == DownloadAction.DownloadActionMove)
                {
                    row.Cells[ActionColumn].Value = moveActionText;
                    return;
                }

                if (hDownloader.Action == DownloadAction.DownloadActionAllDone)
                {
                    row.Cells[ActionColumn].Value = allDoneActionText;
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Concat(DownloadErrorFormat, ex.Message));
                return;
            }
        }

        /// <summary>
        /// Completion handling: the downloader leaves SelectedIds first, then its row is updated
        /// for one of four outcomes: error, cancel, exception result or success.
        /// </summary>
        private void OnDownloadCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                HttpDownloader hDownloader = (HttpDownloader)sender;

                if (SelectedIds.Contains(hDownloader.Id))
                {
                    SelectedIds.Remove(hDownloader.Id);
                }

                // Only the last finishing download re-enables the buttons and restores automatic
                // column sorting.
                if (SelectedIds.Count == 0)
                {
                    startButton.Enabled = true;
                    stopButton.Enabled = false;
                    browseButton.Enabled = true;
                    cancelButton.Enabled = true;
                    ApplySortMode(DataGridViewColumnSortMode.Automatic);
                }

                var row = FindRowByGuid(hDownloader.Id, updateGrid);
                if (row == null)
                {
                    throw new Exception(string.Concat(MissingDownloaderFormat, hDownloader.Id));
                }

                if (e.Error != null)
                {
                    row.Cells[ColumnSelected].Value = e.Error.Message;
                }
                else if (e.Cancelled)
                {
                    row.Cells[ColumnSelected].Value = SuccessText;
                    // A cancelled row is colored only if some bytes had already arrived.
                    if (hDownloader.TotalBytesDownloaded > 0)
                    {
                        row.DefaultCellStyle.BackColor = ErrorRowColor;
                    }

                    if (autoDownload)
                    {
                        WriteLog(string.Concat(StringTable.Lookup(126524), row.Cells[ColumnFileName].Value));
                    }
                }
                else if (e.Result is Exception)
                {
                    Exception resultError = e.Result as Exception;
                    row.Cells[ColumnSelected].Value = resultError.Message;
                    row.Cells[ColumnProgress].Value = StringTable.Lookup(126806);
                    WriteLog(string.Format(StringTable.Lookup(126962), hDownloader.HttpArgs.SourceUri, resultError.Message));
                    // In automatic mode a failed download ends the whole process with Failed once
                    // the log entry is written.
                    if (autoDownload)
                    {
                        Environment.Exit((int)ResourceUpdateResult.Failed);
                    }
                }
                else
                {
                    row.Cells[ColumnSelected].Value = UnknownActionText;
                    row.Cells[CheckColumn].Value = false;

                    DateTime dtNow = DateTime.Now;
                    // The time part is cleared, so the status cell shows only the short date in
                    // the current culture.
                    dtNow = dtNow.Date;
                    row.Cells[ColumnStatus].Value = dtNow.ToShortDateString();

                    // Unlike the status cell, the record keeps the full current time together with
                    // the destination folder and source URI.
                    updateItems.Add(new UpdateRecord(hDownloader.HttpArgs.DestFinalDir, hDownloader.HttpArgs.SourceUri.ToString(), DateTime.Now));
                    row.DefaultCellStyle.BackColor = NewRowColor;
                    row.Cells[ColumnProgress].Value = StringTable.Lookup(126806);
                    WriteLog(string.Concat(StringTable.Lookup(126836), hDownloader.HttpArgs.SourceUri));
                    WriteLog(string.Concat(StringTable.Lookup(123010), hDownloader.HttpArgs.DestFinalDir));

                    // The form is closed after a success only when the auto checkbox is ticked and
                    // the control still exists.
                    if (autoCheckBox.Checked && !this.IsDisposed)
                    {
                        (this.TopLevelControl as Form).Close();
                    }
                }

                this.ApplyRowStyles();
            }
            catch (Exception ex)
            {
                // Automatic mode logs and exits with Failed, while interactive mode only shows the
                // message.
                if (autoDownload)
                {
                    WriteLog(string.Concat(UpdateErrorFormat, ex.Message));
                    Environment.Exit((int)ResourceUpdateResult.Failed);
                }
                else
                {
                    MessageBox.Show(string.Concat(UpdateErrorFormat, ex.Message));
                }
            }

            // Placed outside the try so it still runs after a handled exception. Once no downloads
            // remain, automatic mode or the ticked checkbox ends the process with code 0.
            if (SelectedIds.Count == 0)
            {
                if (autoDownload || autoCheckBox.Checked)
                {
                    Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// When no target folder is configured, the row is marked pending in red and the method
        /// returns before a Guid is assigned, so the row is never tracked.
        /// </summary>
        private void StartFileDownload(DataGridViewRow row, DownloadFileType downloadFileType)
        {
            string sTargetFolder = GetPathFor(downloadFileType);

            if (string.IsNullOrEmpty(sTargetFolder))
            {
                row.Cells[ColumnProgress].Value = StringTable.Lookup(124109);

                DataGridViewCell actionCell = row.Cells[ActionColumn];
                DataGridViewCellStyle actionStyle = new DataGridViewCellStyle();
                actionStyle.ForeColor = Color.Red;
                actionCell.Style = actionStyle;

                row.Cells[ActionColumn].Value = PendingText;

                if (autoDownload == false)
                {
                    MessageBox.Show(string.Concat(StringTable.Lookup(124195), downloadFileType), StringTable.Lookup(124648), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                WriteLog(string.Concat(StringTable.Lookup(124548), downloadFileType));
                return;
            }

            // Resets the stop flag before any progress event can read row.Tag.
            row.Tag = false;
            row.Cells[ColumnSelected].Value = "";
            // The size cell must hold integer text within int range, or int.Parse throws.
            int iFileSize = int.Parse(row.Cells[sizeBytesColumn].Value.ToString());
            String FilenameForInstall = row.Cells[ColumnFileName].Value.ToString();
            String SourceFileForInstall = Path.Combine(GetSourceFolder(), FilenameForInstall);

            // A missing source file also returns before a Guid is assigned. Interactive mode shows
            // the path in the row and in a message box, and automatic mode only logs it.
            if (!File.Exists(SourceFileForInstall))
            {
                if (autoDownload == false)
                {
                    row.Cells[ColumnSelected].Value = string.Concat(StringTable.Lookup(124501), SourceFileForInstall);
                    row.Cells[ActionColumn].Value = pendingText;
                    row.Cells[ColumnProgress].Value = StringTable.Lookup(124435);
                    MessageBox.Show(string.Concat(StringTable.Lookup(124516), SourceFileForInstall), StringTable.Lookup(124648), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                WriteLog(string.Concat(StringTable.Lookup(124516), SourceFileForInstall));
                return;
            }

            // The Guid is stored in the row and in SelectedIds before the worker starts, so the
            // completion handler can find the row and the count can fall back to zero.
            Guid guid = System.Guid.NewGuid();
            row.Cells[idColumn].Value = guid.ToString();
            SelectedIds.Add(guid);
            row.Cells[ColumnProgress].Value = StringTable.Lookup(124460);

            // Create a thread to copy the file
            LocalDownloader hDownloader = new LocalDownloader(guid, SourceFileForInstall, FilenameForInstall);
            // Creates the target folder if it is missing, before the copy starts.
            if (!Directory.Exists(sTargetFolder))
            {
                Directory.CreateDirectory(sTargetFolder);
            }
            LocalDownloaderArgs downloaderArgs = new LocalDownloaderArgs(SourceFileForInstall, SourceFileForInstall, sTargetFolder, iFileSize);
            hDownloader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnLocalDownloadCompleted);
            hDownloader.ProgressChanged += new ProgressChangedEventHandler(OnLocalDownloadProgressChanged);
            // Both handlers are attached before RunWorkerAsync, so no progress or completion event
            // is missed.
            hDownloader.RunWorkerAsync(downloaderArgs);
        }
    }
}
