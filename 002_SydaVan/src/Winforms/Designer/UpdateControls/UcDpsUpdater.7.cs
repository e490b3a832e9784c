/*
 * Builds and drives a grid of available updates and reacts to the background downloads started
 * from it. LoadUpdateTable merges up to three tables from an Updates set into one grid source, and
 * ApplyRowStyles marks rows whose update file already exists on disk. Each LocalDownloader reports
 * progress and completion through the two event handlers, which find the grid row by the
 * downloader's UpdateId and write status, progress and colours into it. The activeDownloadIds
 * collection is shared by both handlers: when it becomes empty the buttons are re-enabled and, in
 * silent or auto-close mode, the parent form is closed.
 */
namespace SydaVan.Winforms.Designer.UpdateControls
{
    #region

    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    #endregion

    public partial class UcDpsUpdater : UserControl
    {
        #region Public Methods and Operators

        /// <summary>
        /// Returns null, and sets loadFailed, when the first cell of the table keyed by
        /// PayloadLoader.GetString(83214) matches PayloadLoader.GetString(83177) after lowercasing;
        /// otherwise it returns the merged update table, or null if none of the three source tables
        /// exists.
        /// </summary>
        private DataTable LoadUpdateTable(Updates updates)
        {
            var resultTable = updates.Tables[PayloadLoader.GetString(83214)];
            // A missing status table or one with zero rows skips this check and goes straight to
            // merging.
            if (resultTable != null && resultTable.Rows.Count > 0)
            {
                string str = resultTable.Rows[0][0].ToString().ToLower();
                if (string.Equals(str, PayloadLoader.GetString(83177)))
                {
                    if (!isSilent)
                    {
                        // The message box is suppressed in silent mode so an unattended run is not
                        // blocked; the status line is still written.
                        MessageBox.Show(PayloadLoader.GetString(83179), PayloadLoader.GetString(83073), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    this.ShowStatus(PayloadLoader.GetString(83088));
                    this.loadFailed = true;
                    return null;
                }
            }

            // This empty table is always replaced below, so the caller never receives it.
            var dataTableUpdate = new DataTable();

            var dataTable = updates.Tables[LabelText01];
            if (dataTable != null)
            {
                // Each source table gets the LabelText07 column before merging, and SetColumnValue
                // receives the LabelText18 column name with a different label per table.
                dataTable.Columns.Add(LabelText07);
                this.SetColumnValue(dataTable, LabelText18, LabelText02);
            }

            var dataTableList = updates.Tables[LabelText03];

            if (dataTableList != null)
            {
                dataTableList.Columns.Add(LabelText07);
                this.SetColumnValue(dataTableList, LabelText18, LabelText04);
            }

            DataTable dataTable3 = updates.Tables[LabelText05];

            if (dataTable3 != null)
            {
                dataTable3.Columns.Add(LabelText07);
                this.SetColumnValue(dataTable3, LabelText18, LabelText06);
            }

            // The first table that exists becomes the result and the later ones are merged into it
            // in order. For example, if only the LabelText03 and LabelText05 tables exist, the
            // LabelText05 rows are merged into the LabelText03 table and that table is returned.
            if (dataTable != null)
            {
                if (dataTableList != null)
                {
                    dataTable.Merge(dataTableList);
                }

                if (dataTable3 != null)
                {
                    dataTable.Merge(dataTable3);
                }

                dataTableUpdate = dataTable;
            }
            else
            {
                if (dataTableList != null)
                {
                    if (dataTable3 != null)
                    {
                        dataTableList.Merge(dataTable3);
                    }

                    dataTableUpdate = dataTableList;
                }
                else
                {

                    if (dataTable3 != null)
                    {
                        dataTableUpdate = dataTable3;
                    }
                    else
                    {
                        dataTableUpdate = null;
                    }
                }
            }

            return dataTableUpdate;
        }

        /// <summary>
        /// Needs the grid already bound, since every row must have a LabelText18 cell holding a
        /// DownloadFileType name.
        /// </summary>
        private void ApplyRowStyles()
        {
            string downloadFile = default(string);
            DownloadFileType downloadFileType;
            foreach (DataGridViewRow dataGridViewRow in updateGrid.Rows)
            {
                // A null cell value or a name that is not a DownloadFileType member makes this
                // throw, and nothing here catches it.
                downloadFile = dataGridViewRow.Cells[LabelText18].Value.ToString();
                downloadFileType =
                    (DownloadFileType)
                    Enum.Parse(typeof(DownloadFileType), downloadFile, true);

                // Rows whose file is not on disk keep their current text and style.
                if (!File.Exists(this.GetUpdateFilePath(downloadFileType)))
                {
                    continue;
                }

                dataGridViewRow.Cells[IdColumn].Value = LabelText41;

                DataGridViewCell cell = dataGridViewRow.Cells[IdColumn];
                DataGridViewCellStyle style = new DataGridViewCellStyle();
                style.ForeColor = Color.Green;
                cell.Style = style;
            }
        }

        /// <summary>
        /// Runs once per finished LocalDownloader, whether it succeeded, failed, was cancelled or
        /// returned an exception as its result.
        /// </summary>
        private void OnDownloadCompleted2(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                LocalDownloader localDownloader = (LocalDownloader)sender;

                if (activeDownloadIds.Contains(localDownloader.UpdateId))
                {
                    activeDownloadIds.Remove(localDownloader.UpdateId);
                }

                // The buttons are re-enabled as soon as the last download ends, before the row
                // lookup, so a missing row still leaves the UI usable.
                if (activeDownloadIds.Count == 0)
                {
                    downloadButton.Enabled = true;
                    browseButton.Enabled = true;
                    clearButton.Enabled = true;
                    clearButton2.Enabled = true;
                    this.OnDownloadsFinished();
                }

                DataGridViewRow downloadRow = this.FindRow(localDownloader.UpdateId, updateGrid);

                if (downloadRow == null)
                {
                    // Caught by the handler below, which shows the message or, in silent mode,
                    // exits the process.
                    throw new ArgumentException(LabelText10 + localDownloader.UpdateId);
                }

                if (e.Error != null)
                {
                    downloadRow.Cells[LabelText11].Value = e.Error.Message;
                }
                else if (e.Cancelled)
                {
                    downloadRow.Cells[LabelText11].Value = LabelText40;
                    // A cancelled download that already received bytes gets the outdatedColor
                    // background; one cancelled before any data keeps its style.
                    if (localDownloader.BytesReceived > 0L)
                    {
                        downloadRow.DefaultCellStyle.BackColor = outdatedColor;
                    }

                    if (isSilent)
                    {
                        this.ShowStatus(PayloadLoader.GetString(82955) + downloadRow.Cells[fileNameColumn].Value);
                    }
                }
                else if (e.Result is Exception)
                {
                    Exception error = e.Result as Exception;
                    downloadRow.Cells[LabelText11].Value = error.Message;
                    downloadRow.Cells[FileNameColumn].Value = PayloadLoader.GetString(83928);
                    this.ShowStatus(PayloadLoader.GetString(83964) + localDownloader.UpdateFile.FileName + error.Message);
                    if (isSilent)
                    {
                        // A silent run ends with exit code -1 on the first download whose result
                        // is an exception.
                        Environment.Exit(-1);
                    }
                }
                else
                {
                    downloadRow.Cells[LabelText11].Value = LabelText43;
                    downloadRow.Cells[LabelText16].Value = false;
                    // The progress column is reused to show the date the update was installed.
                    downloadRow.Cells[progressColumn].Value = DateTime.Now.Date.ToShortDateString();
                    // Each successful download is recorded in changedRows with its type, file name
                    // and finish time.
                    changedRows.Add(new UpdateItem(localDownloader.UpdateFile.FileType, localDownloader.UpdateFile.FileName, DateTime.Now));
                    downloadRow.DefaultCellStyle.BackColor = successColor;
                    downloadRow.Cells[FileNameColumn].Value = PayloadLoader.GetString(83928);
                    this.ShowStatus(PayloadLoader.GetString(83934) + localDownloader.UpdateFile.FileName);
                    this.ShowStatus(PayloadLoader.GetString(83897) + localDownloader.UpdateFile.Description);
                }

                this.RefreshStatus();
            }
            catch (Exception ex)
            {
                if (isSilent)
                {
                    this.ShowStatus(LabelText08 + ex.Message);
                    Environment.Exit(-1);
                }
                else
                {
                    MessageBox.Show(LabelText08 + ex.Message);
                }
            }

            // This check sits outside the try block so the form can still close after a handled
            // error in interactive mode; in silent mode the catch has already exited the process.
            if (activeDownloadIds.Count == 0)
            {
                if (isSilent || autoCloseCheckBox.Checked)
                {
                    this.ParentForm.Close();
                }
            }
        }

        /// <summary>
        /// Runs for each progress report; the meaning of the report depends on the downloader's
        /// current DownladAction.
        /// </summary>
        private void OnDownloadProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                LocalDownloader localDownload = (LocalDownloader)sender;
                DataGridViewRow dataGridViewRow = this.FindRow(localDownload.UpdateId, updateGrid);
                if (dataGridViewRow == null)
                {
                    throw new ArgumentException(LabelText10 + localDownload.UpdateId);
                }

                // The row Tag must hold a bool; a null or non-bool Tag makes this cast throw,
                // which the catch below reports.
                bool isProgressChangeAvailable = (bool)dataGridViewRow.Tag;

                // A true Tag stops this download and drops its id from activeDownloadIds, but
                // unlike the completion handler it does not re-enable the buttons or close the
                // form.
                if (isProgressChangeAvailable)
                {
                    localDownload.ResetTimer();
                    localDownload.IsStopped = true;
                    dataGridViewRow.Cells[FileNameColumn].Value = PayloadLoader.GetString(83618);
                    if (activeDownloadIds.Contains(localDownload.UpdateId))
                    {
                        activeDownloadIds.Remove(localDownload.UpdateId);
                    }
                }
                else if (localDownload.DownladAction == DownloadAction.Download)
                {
                    // During the download phase the numeric progress is written to the SizeColumn
                    // cell as an integer.
                    dataGridViewRow.Cells[SizeColumn].Value = Convert.ToInt32(localDownload.DownloadProgress);
                }
                else if (localDownload.DownladAction == DownloadAction.DownloadActionUnzip)
                {
                    // During unzipping the reporter's UserState text is shown as is, so it must
                    // not be null.
                    dataGridViewRow.Cells[IdColumn].Value = e.UserState.ToString();
                }
                else if (localDownload.DownladAction == DownloadAction.DownloadActionMove)
                {
                    dataGridViewRow.Cells[IdColumn].Value = LabelText38;
                }
                else if (localDownload.DownladAction == DownloadAction.DownloadActionAllDone)
                {
                    dataGridViewRow.Cells[IdColumn].Value = LabelText39;
                }
            }
            catch (Exception ex)
            {
                if (isSilent)
                {
                    this.ShowStatus(LabelText09 + ex.Message);
                    Environment.Exit(-1);
                }
                else
                {
                    MessageBox.Show(LabelText09 + ex.Message);
                }
            }
        }

        /// <summary>
        /// Disposes the designer components container when called from Dispose(), then lets the
        /// base control release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
