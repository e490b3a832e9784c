/*
 * Part of the update-list user control: it keeps the update grid, its pending-change list and the
 * control's own size in step, and it loads the update list from an XML file. LoadUpdateTable
 * checks the updater folder with ValidateDirectory, deserializes an Updates object and turns it
 * into a DataTable through FillDataTable. The fields logFilePath and isSilent are shared state:
 * SetLogfileName must run before WriteLog writes anything, and SetAutoDownload decides whether
 * load errors are logged and end the process or are shown in a message box. The remaining handlers
 * open links, paint progress cells, close the host form and refresh the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.Core;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater : UserControl
    {
        #region DataGridView methods

        /// <summary>
        /// Looks up the row's file name, removes only the first changedRows entry whose Name
        /// matches it, and resets the row's display even when there is no match.
        /// </summary>
        private void RemoveUpdateRow(int rowIndex)
        {
            var f = updateGrid.Rows[rowIndex].Cells[fileNameColumn].Value.ToString();
            var a = -1;
            for (var i = 0; i < changedRows.Count; i++)
            {
                if (changedRows[i].Name == f)
                {
                    a = i;
                    break;
                }
            }

            if (a > -1)
                changedRows.RemoveAt(a);
            ResetRowDisplay(rowIndex);
        }

        /// <summary>
        /// Sets the row back to its idle look: completeColor background, blank id and progress
        /// text, the LabelText16 cell set to true, and a fixed caption in the file name column.
        /// </summary>
        private void ResetRowDisplay(int rowIndex)
        {
            updateGrid.Rows[rowIndex].DefaultCellStyle.BackColor = completeColor;
            updateGrid.Rows[rowIndex].Cells[LabelText11].Value = "";
            updateGrid.Rows[rowIndex].Cells[IdColumn].Value = "";
            updateGrid.Rows[rowIndex].Cells[progressColumn].Value = "";
            updateGrid.Rows[rowIndex].Cells[LabelText16].Value = true;
            updateGrid.Rows[rowIndex].Cells[FileNameColumn].Value =
                PayloadLoader.GetString(82580);
        }

        /// <summary>
        /// usedWidth starts at zero, so for any positive grid width the progress column becomes 70
        /// plus the full grid width; for example, a 400-pixel grid gives a 470-pixel column.
        /// </summary>
        private void UpdateStatusColumn()
        {
            var usedWidth = 0;
            if (usedWidth < updateGrid.Width)
                updateGrid.Columns[progressColumn].Width =
                    70 + (updateGrid.Width - usedWidth);
            else
                updateGrid.Columns[progressColumn].Width = 70;
        }

        private void OnActionCellClick(
            object sender,
            DataGridViewCellEventArgs e
        )
        {
            // Only clicks in the action column raise the row action; OpenCellPopup below raises it
            // for a click in any cell.
            if (e.ColumnIndex == updateGrid.Columns.IndexOf(actionColumn))
                RaiseRowAction(new EventArgs());
        }

        private void OpenCellPopup(
            object sender,
            DataGridViewCellEventArgs e
        )
        {
            RaiseRowAction(new EventArgs());
        }

        /// <summary>
        /// Sizes the grid to the visible rows and locks the control's minimum, maximum and current
        /// size to the result, so the host cannot resize it.
        /// </summary>
        private void LayoutControls()
        {
            var size = Size;
            var i = 0;
            foreach (DataGridViewRow row in updateGrid.Rows)
            {
                if (row.Visible)
                    i++;
            }

            // With 11 or more visible rows the grid height and button positions stay as they are,
            // and the control keeps its current size.
            if (i < 11)
            {
                // Each row is allowed 25 pixels, and the switch adds a per-count correction; for
                // example, 3 rows give 75 + 13 = 88 pixels, and the control becomes 88 + 120 = 208
                // pixels tall.
                updateGrid.Height = i * 25;
                switch (i)
                {
                    case 1:
                        updateGrid.Height += 16;
                        break;
                    case 2:
                        updateGrid.Height += 14;
                        break;
                    case 3:
                        updateGrid.Height += 13;
                        break;
                    case 4:
                        updateGrid.Height += 10;
                        break;
                    case 5:
                        updateGrid.Height += 8;
                        break;
                    case 6:
                        updateGrid.Height += 5;
                        break;
                    case 7:
                        updateGrid.Height += 4;
                        break;
                    case 8:
                        updateGrid.Height += 1;
                        break;
                    case 9:
                        updateGrid.Height -= 2;
                        break;
                    case 10:
                        updateGrid.Height -= 5;
                        break;
                }

                var num = updateGrid.Height + 120;
                size = new Size(Width, num);
                actionButton.Location = new Point(
                    actionButton.Location.X,
                    updateGrid.Bottom + 10
                );
                autoCloseCheckBox.Location = new Point(
                    autoCloseCheckBox.Location.X,
                    updateGrid.Bottom + 10
                );
            }

            // With no visible rows the grid height becomes 0 and the grid is hidden; only the
            // buttons remain.
            updateGrid.Visible = i > 0;
            SuspendLayout();
            MinimumSize = size;
            MaximumSize = size;
            Size = size;
            ResumeLayout();
        }

        /// <summary>
        /// Toggles between hiding rows whose progress cell holds text and showing every row again,
        /// and uses the button caption as the only record of which state is active.
        /// </summary>
        private void OnSelectAllClick(object sender, EventArgs e)
        {
            if (fifthButton.Text == hideCompletedLabel)
            {
                // Clears the current cell before rows are hidden, because the grid cannot hide the
                // row that holds the current cell.
                updateGrid.CurrentCell = null;
                foreach (DataGridViewRow row in updateGrid.Rows)
                {
                    if (row.Cells[progressColumn].Value.ToString() != "")
                        row.Visible = false;
                }

                fifthButton.Text = deselectAllLabel;
            }
            else
            {
                foreach (DataGridViewRow row in updateGrid.Rows)
                    row.Visible = true;
                fifthButton.Text = hideCompletedLabel;
            }

            Refresh();
        }

        /// <summary>
        /// Opens the log file, appends one timestamped line and closes the file on each call;
        /// nothing is written while logFilePath is empty.
        /// </summary>
        private void WriteLog(string message)
        {
            if (logFilePath != "")
            {
                var streamWriter = File.AppendText(logFilePath);
                streamWriter.WriteLine(string.Format(
                    PayloadLoader.GetString(82498), DateTime.Now, message));
                streamWriter.Close();
            }
        }

        /// <summary>
        /// Sets the LabelText16 cell to true on every row whose file name equals one of the
        /// messages; names with no matching row are ignored.
        /// </summary>
        private void MarkMatchingRows(List<string> messages)
        {
            foreach (var header in messages)
            {
                foreach (DataGridViewRow item in updateGrid.Rows)
                {
                    if (item.Cells[fileNameColumn].Value.ToString() == header)
                        item.Cells[LabelText16].Value = true;
                }
            }
        }

        /// <summary>
        /// An empty string turns logging off and returns true. Otherwise the directory is created
        /// if it is missing and logFilePath becomes a file inside it, named from productInfo. Any
        /// exception returns false, and logFilePath may then still hold the bare directory.
        /// </summary>
        public bool SetLogfileName(string logDirectory)
        {
            var result = true;
            logFilePath = logDirectory;
            try
            {
                if (logFilePath != "")
                {
                    if (!Directory.Exists(logFilePath))
                        Directory.CreateDirectory(logFilePath);
                    logFilePath = Path.Combine(
                        logDirectory,
                        string.Format(PayloadLoader.GetString(82491), productInfo));
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public void SetAutoDownload(bool autoDownload)
        {
            isSilent = autoDownload;
        }

        /// <summary>
        /// The updater counts as busy while any download id is still tracked.
        /// </summary>
        public bool UpdateInProgress()
        {
            return activeDownloadIds.Count > 0;
        }

        #endregion

        #region XML handling

        /// <summary>
        /// Returns the filled table on success and null on any failure, so callers must handle
        /// null. In silent mode a failure is logged and the process exits with code -6; otherwise a
        /// message box shows the error.
        /// </summary>
        private DataTable LoadUpdateTable()
        {
            var updates = new Updates();
            try
            {
                var filePath = updaterPath;
                if (ValidateDirectory(filePath))
                {
                    var textReader = new StreamReader(
                        Path.Combine(filePath, PayloadLoader.GetString(83395)));
                    updates =
                        (Updates)new XmlSerializer(typeof(Updates)).Deserialize(
                            textReader);
                    textReader.Close();
                    return FillDataTable(updates);
                }

                downloadButton.Enabled = false;
            }
            catch (Exception ex)
            {
                downloadButton.Enabled = false;
                if (isSilent)
                {
                    WriteLog(string.Format(PayloadLoader.GetString(83412), ex.Message));
                    Environment.Exit(-6);
                }
                else
                    MessageBox.Show(
                        string.Format(PayloadLoader.GetString(83412), ex.Message),
                        PayloadLoader.GetString(83342),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
            }

            return null;
        }

        /// <summary>
        /// Never returns false: a null or empty path, or a missing marker file inside the folder,
        /// throws, which sends LoadUpdateTable into its catch block.
        /// </summary>
        private bool ValidateDirectory(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new Exception(PayloadLoader.GetString(83356));
            var fileName = Path.Combine(path, PayloadLoader.GetString(83289));
            if (!File.Exists(fileName))
                throw new Exception(
                    string.Format(PayloadLoader.GetString(83242), fileName));
            return true;
        }

        #endregion

        #region Event Handling

        private void OpenUpdateLink(object sender, EventArgs e)
        {
            // Joins the base address and the file path, then hands the result to the shell to
            // open.
            Process.Start(baseUrl + pafFilePath);
        }

        private void OpenRowLink(int rowIndex)
        {
            Process.Start(GetRowLink(updateGrid.Rows[rowIndex]));
        }

        /// <summary>
        /// Shows no text for a value of zero; any other value is shown as formatted text with the
        /// normal bar colour.
        /// </summary>
        private void PaintProgressCell(
            object sender,
            BeforeCellPaintEventArgs e
        )
        {
            var pb = sender as DataGridViewProgressBarXColumn;
            if (pb == null)
                return;
            if (pb.Value == 0)
            {
                pb.ProgressBarText = "";
                return;
            }

            pb.ProgressBarText = string.Format(
                PayloadLoader.GetString(83440), pb.Value.ToString());
            pb.ProgressBarItemColor = eProgressBarItemColor.Normal;
        }

        /// <summary>
        /// Closes the form that hosts this control rather than opening anything.
        /// </summary>
        private void ShowDetails(object sender, EventArgs e)
        {
            FindForm().Close();
        }

        private void RefreshGrid(object sender, EventArgs e)
        {
            updateGrid.Refresh();
        }

        #endregion
    }
}
