/*
 * Handles the local-download side of the update control. It builds the grid's data table from up
 * to three update tables, marks rows whose file type has no local path as pending, and reacts to
 * progress and completion events from LocalDownloader workers. Each worker is matched to its grid
 * row through FindRowByGuid and the worker's Id. The shared SelectedIds set tracks unfinished
 * downloads: when it empties, the buttons and column sorting come back, and in auto mode or with
 * the auto checkbox ticked the form closes. In auto-download mode, errors are written to the log
 * and the process exits with -1 instead of showing a message box.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SydaVan.SwiftSort.Updates;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    using System.ComponentModel;

    public partial class UcDpsUpdater : UserControl
    {
        /// <summary>
        /// Checks a status table first: if its first cell, lowercased, equals the looked-up value,
        /// the load counts as failed and null is returned. Otherwise each present table gets the
        /// mapping column, which is filled for all its rows, and the tables are merged into the
        /// first one found. Returns null when none of the three tables exists.
        /// </summary>
        private DataTable BuildUpdateTable(Updates updates)
        {
            DataTable check = updates.Tables[StringTable.Lookup(130527)];
            // The row-count guard keeps Rows[0][0] from throwing on an empty status table.
            if (check != null && check.Rows.Count > 0)
            {
                // Only the cell is lowercased, so the looked-up value must already be lowercase to
                // match.
                if (string.Equals(Convert.ToString(check.Rows[0][0]).ToLower(), StringTable.Lookup(130531)))
                {
                    if (autoDownload == false)
                        MessageBox.Show(StringTable.Lookup(130541), StringTable.Lookup(130379), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    WriteLog(StringTable.Lookup(130404));
                    // The flag records a failed load, because the null return alone looks the same
                    // as having no tables at all.
                    hasLoadFailed = true;
                    return null;
                }
            }
            DataTable result = updates.Tables[DpsTableKey];
            if (result != null)
            {
                // The column is added to each source table before merging, so merged rows keep
                // their own file-type values.
                result.Columns.Add(ColumnMapping);
                ColumnValueSetter.SetForAllRows(this, result, FileTypeColumn, DpsNameColumn);
            }
            DataTable tableT = updates.Tables[DpsSecondTableKey];
            if (tableT != null)
            {
                tableT.Columns.Add(ColumnMapping);
                ColumnValueSetter.SetForAllRows(this, tableT, FileTypeColumn, DpsSecondNameColumn);
            }
            DataTable tableK = updates.Tables[ThirdTableKey];
            if (tableK != null)
            {
                tableK.Columns.Add(ColumnMapping);
                ColumnValueSetter.SetForAllRows(this, tableK, FileTypeColumn, ThirdNameColumn);
            }
            // The first present table is the merge target and is changed in place. For example,
            // with only the second and third tables present, the second absorbs the third and is
            // returned.
            if (result != null)
            {
                if (tableT != null)
                    result.Merge(tableT);
                if (tableK != null)
                    result.Merge(tableK);
                return result;
            }
            else if( tableT != null)
            {
                if (tableK != null)
                    tableT.Merge(tableK);
                return tableT;
            }
            else if (tableK != null)
            {
                return tableK;
            }
            else return null;
        }

        /// <summary>
        /// Parses each row's file-type text into DownloadFileType, ignoring case. Any row whose
        /// type has no configured path gets the pending text in red.
        /// </summary>
        private void MarkPendingRows()
        {
            foreach (System.Windows.Forms.DataGridViewRow row in updateGrid.Rows)
            {
                string fileTypeText = Convert.ToString(row.Cells[FileTypeColumn].Value);
                // Enum.Parse throws on empty or unrecognised text, and nothing here catches it.
                DownloadFileType fileType = (DownloadFileType)Enum.Parse(typeof(DownloadFileType), fileTypeText, true);
                if (string.IsNullOrEmpty(GetPathFor(fileType)))
                {
                    row.Cells[ActionColumn].Value = PendingText;
                    System.Windows.Forms.DataGridViewCell cell = row.Cells[ActionColumn];
                    // A fresh style object replaces whatever style the cell had before.
                    System.Windows.Forms.DataGridViewCellStyle style = new DataGridViewCellStyle();
                    style.ForeColor = Color.Red;
                    cell.Style = style;
                }
            }
        }

        /// <summary>
        /// Runs when a worker finishes. It frees the worker's Id and updates its row according to
        /// the outcome. Once nothing is left selected, it restores the controls and may close the
        /// form.
        /// </summary>
        private void OnLocalDownloadCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                LocalDownloader downloader = (LocalDownloader)sender;
                // The Id is removed before the count check, so the last worker to finish is the
                // one that re-enables the controls.
                if (SelectedIds.Contains(downloader.Id))
                    SelectedIds.Remove(downloader.Id);
                if (SelectedIds.Count == 0)
                {
                    startButton.Enabled = true;
                    stopButton.Enabled = false;
                    browseButton.Enabled = true;
                    cancelButton.Enabled = true;
                    ApplySortMode(DataGridViewColumnSortMode.Automatic);
                }

                System.Windows.Forms.DataGridViewRow row = FindRowByGuid(downloader.Id, updateGrid);
                // This throws into the catch below, which logs and exits in auto mode or shows a
                // message box otherwise.
                if (row == null)
                    throw new Exception(string.Concat(MissingDownloaderFormat, downloader.Id));
                // Outcomes are checked in order: a thrown error, then cancellation, then an
                // exception returned as the result, and otherwise success.
                if (e.Error != null)
                {
                    row.Cells[ColumnSelected].Value = e.Error.Message;
                }
                else if (e.Cancelled == true)
                {
                    row.Cells[ColumnSelected].Value = SuccessText;
                    // A cancelled download that had already received bytes gets the error row
                    // colour.
                    if (downloader.TotalBytesDownloaded > 0)
                        row.DefaultCellStyle.BackColor = ErrorRowColor;
                    if (autoDownload == true)
                        WriteLog(string.Concat(StringTable.Lookup(130746), row.Cells[ColumnFileName].Value));
                }
                else if (e.Result is System.Exception)
                {
                    // Here the worker reported its failure through Result, not Error, so the Error
                    // check above does not catch it.
                    row.Cells[ColumnSelected].Value = (e.Result as System.Exception).Message;
                    row.Cells[ColumnProgress].Value = StringTable.Lookup(130614);
                    WriteLog(string.Format(StringTable.Lookup(130575), downloader.DownloadArgs.SourceFile, (e.Result as System.Exception).Message));
                    // In auto mode a failed file ends the process with -1, the same exit code the
                    // catch blocks use.
                    if (autoDownload == true)
                        Environment.Exit(-1);
                }
                else
                {
                    row.Cells[ColumnSelected].Value = UnknownActionText;
                    row.Cells[CheckColumn].Value = false;
                    DateTime now = DateTime.Now;
                    // The time part is dropped for the displayed status, while the update record
                    // below keeps the full DateTime.Now.
                    now = now.Date;
                    row.Cells[ColumnStatus].Value = now.ToShortDateString();
                    updateItems.Add(new UpdateRecord(downloader.DownloadArgs.DestFinalDir, downloader.DownloadArgs.SourceFile, DateTime.Now));
                    row.DefaultCellStyle.BackColor = NewRowColor;
                    row.Cells[ColumnProgress].Value = StringTable.Lookup(130614);
                    WriteLog(string.Concat(StringTable.Lookup(130620), downloader.DownloadArgs.SourceFile));
                    WriteLog(string.Concat(StringTable.Lookup(131029), downloader.DownloadArgs.DestFinalDir));
                }

                // Row styles are reapplied after every outcome, because each branch may have
                // changed cell values or colours.
                ApplyRowStyles();
            }
            catch (Exception ex)
            {
                if (autoDownload == true)
                {
                    WriteLog(string.Concat(UpdateErrorFormat, ex.Message));
                    Environment.Exit(-1);
                }
                else
                {
                    MessageBox.Show(string.Concat(UpdateErrorFormat, ex.Message));
                }
            }
            // This sits outside the try, so the form still closes after a non-auto error message
            // once no downloads remain.
            if ((SelectedIds.Count == 0) && ((autoDownload == true) || (autoCheckBox.Checked == true)))
            {
                FindForm().Close();
            }
        }

        /// <summary>
        /// Relays worker progress to the worker's row. A row whose Tag is true cancels its worker
        /// instead.
        /// </summary>
        private void OnLocalDownloadProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                LocalDownloader downloader = (LocalDownloader)sender;
                System.Windows.Forms.DataGridViewRow row = FindRowByGuid(downloader.Id, updateGrid);
                if (row == null)
                    throw new Exception(string.Concat(MissingDownloaderFormat, downloader.Id));
                // The Tag must hold a bool; unboxing any other value throws, and the catch below
                // handles it.
                if ((bool)row.Tag == true)
                {
                    downloader.CancelAsync();
                    downloader.Cancelled = true;
                    row.Cells[ColumnProgress].Value = StringTable.Lookup(127195);
                    if (SelectedIds.Contains(downloader.Id) == true)
                    {
                        // Only the Id is removed here; the completion handler that follows
                        // re-enables the buttons once the set is empty.
                        SelectedIds.Remove(downloader.Id);
                    }
                }
                else
                {
                    // A download writes its percentage to the text column, while the other actions
                    // write to the action column. Actions not listed leave the row unchanged.
                    switch (downloader.Action)
                    {
                        case DownloadAction.DownloadActionDownload:
                            row.Cells[ActionTextColumn].Value = Convert.ToInt32(downloader.percent);
                            break;
                        case DownloadAction.DownloadActionUnzip:
                            row.Cells[ActionColumn].Value = Convert.ToString(e.UserState);
                            break;
                        case DownloadAction.DownloadActionMove:
                            row.Cells[ActionColumn].Value = moveActionText;
                            break;
                        case DownloadAction.DownloadActionAllDone:
                            row.Cells[ActionColumn].Value = allDoneActionText;
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                if (autoDownload == true)
                {
                    WriteLog(string.Concat(DownloadErrorFormat, ex.Message));
                    Environment.Exit(-1);
                }
                else
                {
                    MessageBox.Show(string.Concat(DownloadErrorFormat, ex.Message));
                }
            }

        }
        /// <summary> 
        /// Gets called when user control is to be disposed. 
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is released only on an explicit dispose, not
            // from a finalizer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
