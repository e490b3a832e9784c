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
using SydaVan.SwiftSort.Updates;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater : UserControl
    {
        /// <summary>
        /// Removes the first update item whose file name contains the file name of the row
        /// and resets the cells of that row.
        /// </summary>
        /// <param name="index">The row index in the grid.</param>
        private void RemoveUpdateForRow(int index)
        {
            // The match uses Contains, so a row name that is part of a longer item file name also
            // matches. Only the first such item is removed.
            string fileName = Convert.ToString(updateGrid.Rows[index].Cells[ColumnFileName].Value);
            int found = -1;
            for (int item = 0; item < updateItems.Count; item++)
            {
                if (updateItems[item].Name.Contains(fileName))
                {
                    found = item;
                    break;
                }
            }
            // When no item matches, the list stays as it is, but the row is still reset below.
            if (found > -1)
                updateItems.RemoveAt(found);
            FormatRowCells(index);
        }

        /// <summary>
        /// Sets the row back to its normal color and clears its status cells.
        /// </summary>
        /// <param name="index">The row index in the grid.</param>
        private void FormatRowCells(int index)
        {
            updateGrid.Rows[index].DefaultCellStyle.BackColor = NormalRowColor;
            updateGrid.Rows[index].Cells[ColumnSelected].Value = "";
            updateGrid.Rows[index].Cells[ActionColumn].Value = "";
            updateGrid.Rows[index].Cells[ColumnStatus].Value = "";
            // The check cell is set to true when the row is reset, while the other status cells
            // are cleared.
            updateGrid.Rows[index].Cells[CheckColumn].Value = true;
            updateGrid.Rows[index].Cells[ColumnProgress].Value = StringTable.Lookup(129794);
        }

        /// <summary>
        /// Sets the width of the status column.
        /// </summary>
        private void ReportSelectedCount()
        {
            // The status column is always 70 pixels wider than the grid. For example, a grid 400
            // pixels wide gives a column of 470.
            if (updateGrid.Width > 0)
                updateGrid.Columns[ColumnStatus].Width = 70 + updateGrid.Width;
            else
                updateGrid.Columns[ColumnStatus].Width = 70;
        }

        /// <summary>
        /// Hides the rows that already have a status or shows all rows again.
        /// </summary>
        private void OnToggleSelectAllClick(object sender, EventArgs e)
        {
            if (fifthButton.Text == deselectAllLabel)
            {
                // A DataGridView cannot hide the row that holds the current cell, so the current
                // cell is cleared before rows are hidden.
                updateGrid.CurrentCell = null;
                foreach (DataGridViewRow row in updateGrid.Rows)
                {
                    // Convert.ToString turns a null cell value into an empty string, so rows with
                    // no status stay visible.
                    if (Convert.ToString(row.Cells[ColumnStatus].Value) != "")
                        row.Visible = false;
                }
                fifthButton.Text = selectAllLabel;
            }
            else
            {
                foreach (DataGridViewRow row in updateGrid.Rows)
                    row.Visible = true;
                fifthButton.Text = deselectAllLabel;
            }
            // Hiding or showing rows changes the visible count, so the grid and control are
            // resized afterwards.
            LayoutControls();
        }

        /// <summary>
        /// Appends a line to the log file.
        /// </summary>
        /// <param name="message">The message to write.</param>
        private void WriteLog(string message)
        {
            // An empty path means logging is off, and nothing is written.
            if (logFilePath != "")
            {
                // The writer opens in append mode and creates the file if it does not exist. It is
                // opened and closed for each line.
                StreamWriter logfile = new StreamWriter(logFilePath, true);
                logfile.WriteLine(string.Format(StringTable.Lookup(129801), DateTime.Now, message));
                logfile.Close();
            }
        }

        /// <summary>
        /// Checks every row whose file name is in the list.
        /// </summary>
        /// <param name="names">The file names to check.</param>
        private void SelectRowsByName(List<string> names)
        {
            foreach (string name in names)
            {
                // Names must match exactly. Every matching row is checked, and repeated names just
                // check the same rows again.
                foreach (DataGridViewRow row in updateGrid.Rows)
                {
                    if (Convert.ToString(row.Cells[ColumnFileName].Value) == name)
                        row.Cells[CheckColumn].Value = true;
                }
            }
        }

        #region Public Methods ----------------------------------------------- "Public Methods"
        /// <summary>
        /// Set the path for the log file. This method appends a filename containing
        /// all loggging statements regarding updating and downloading of programs.
        /// </summary>
        /// <param name="logDirectory">The directory of the logfile.</param>
        /// <returns>true = valid filepath, false = exception catch, no logging!</returns>
        public bool SetLogfileName(string logDirectory)
        {
            bool result = true;
            logFilePath = logDirectory;
            try
            {
                // An empty directory leaves the path empty, which turns logging off without an
                // error.
                if (logFilePath != "")
                {
                    if (!Directory.Exists(logFilePath))
                        Directory.CreateDirectory(logFilePath);
                    // The file name comes from a format string filled with applicationInfo and is
                    // placed inside the given directory.
                    logFilePath = Path.Combine(logDirectory, string.Format(StringTable.Lookup(129816), applicationInfo));
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// AutoDownload can be set by external application to force the
        /// updater to download without UI.
        /// </summary>
        public void SetAutoDownload(bool autoDownload)
        {
            this.autoDownload = autoDownload;
        }

        public bool UpdateInProgress()
        {
            // This is true whenever any id is selected.
            return (SelectedIds.Count > 0) ? true : false;
        }
        #endregion ------------------------------------------------------------ "Public Methods"

        private void OnOpenFolderClick(object sender, EventArgs e)
        {
            Process.Start(Path.Combine(mainFolderName, pafPath));
        }

        private void OpenRowFile(int index)
        {
            Process.Start(Convert.ToString(updateGrid.Rows[index].Tag));
        }

        /// <summary>
        /// Shows the progress value as text on the progress bar column.
        /// </summary>
        private void OnBeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
        {
            DataGridViewProgressBarXColumn column = sender as DataGridViewProgressBarXColumn;
            if (column != null)
            {
                // A value of zero leaves the bar without text and returns before the color table
                // is set.
                if (column.Value == 0)
                {
                    column.Text = "";
                    return;
                }
                column.Text = string.Format(StringTable.Lookup(130240), column.Value.ToString());
                column.ColorTable = eProgressBarItemColor.Normal;
            }
        }

        private void OnViewLogClick(object sender, EventArgs e)
        {
            ParentForm.Close();
        }

        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The hand cursor is set only when a cell in the second action column is clicked. A
            // content click sets it back to the default.
            if (e.ColumnIndex == ActionColumn2.Index)
                Cursor = Cursors.Hand;
        }

        private void OnCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sizes the grid to its visible rows and moves the controls below it.
        /// </summary>
        private void LayoutControls()
        {
            // The current size is kept for 11 or more visible rows, so in that case only the grid
            // visibility changes.
            Size size = Size;
            int visibleRows = 0;
            foreach (DataGridViewRow row in updateGrid.Rows)
            {
                if (row.Visible)
                    visibleRows++;
            }
            // Each visible row takes 25 pixels, and the switch adds a correction for each count.
            // For example, 3 rows give 75 + 13 = 88 for the grid and 88 + 120 = 208 for the
            // control. With 0 rows the grid height is 0, the control is 120 high and the grid is
            // hidden.
            if (visibleRows < 11)
            {
                updateGrid.Height = visibleRows * 25;
                switch (visibleRows)
                {
                    case 1:
                        updateGrid.Height = updateGrid.Height + 16;
                        break;
                    case 2:
                        updateGrid.Height = updateGrid.Height + 14;
                        break;
                    case 3:
                        updateGrid.Height = updateGrid.Height + 13;
                        break;
                    case 4:
                        updateGrid.Height = updateGrid.Height + 10;
                        break;
                    case 5:
                        updateGrid.Height = updateGrid.Height + 8;
                        break;
                    case 6:
                        updateGrid.Height = updateGrid.Height + 5;
                        break;
                    case 7:
                        updateGrid.Height = updateGrid.Height + 4;
                        break;
                    case 8:
                        updateGrid.Height = updateGrid.Height + 1;
                        break;
                    case 9:
                        updateGrid.Height = updateGrid.Height - 2;
                        break;
                    case 10:
                        updateGrid.Height = updateGrid.Height - 5;
                        break;
                }
                // The 120 pixels below the grid leave room for the button and check box, which are
                // placed 10 pixels under the grid's bottom edge.
                int height = updateGrid.Height + 120;
                size = new Size(Width, height);
                bottomRightButton.Location = new Point(bottomRightButton.Location.X, updateGrid.Bottom + 10);
                autoCheckBox.Location = new Point(autoCheckBox.Location.X, updateGrid.Bottom + 10);
            }
            updateGrid.Visible = (visibleRows > 0);
            // Minimum, maximum and current size are set to the same value, which fixes the control
            // to exactly this size.
            SuspendLayout();
            MinimumSize = size;
            MaximumSize = size;
            Size = size;
            ResumeLayout();
        }

        private void OnGridResize(object sender, EventArgs e)
        {
            updateGrid.Invalidate();
        }

        /// <summary>
        /// Reads the update list from the source path and builds the table for the grid.
        /// </summary>
        /// <returns>The update table, or null on failure.</returns>
        private DataTable LoadUpdateTable()
        {
            Updates updates = new Updates();
            try
            {
                string sourcePath = GetSourceFolder();
                if (ValidateSourcePath(sourcePath))
                {
                    StreamReader reader = new StreamReader(Path.Combine(sourcePath, StringTable.Lookup(130182)));
                    updates.ReadXml(reader);
                    reader.Close();
                    return BuildUpdateTable(updates);
                }
                startButton.Enabled = false;
            }
            catch (Exception ex)
            {
                startButton.Enabled = false;
                // In auto download mode there is no user to see a message, so the error is logged
                // and the process exits with code -6.
                if (autoDownload)
                {
                    WriteLog(string.Format(StringTable.Lookup(130200), ex.Message));
                    Environment.Exit(-6);
                }
                else
                {
                    // In the interactive path the error is shown to the user and the caller gets
                    // null instead of a table.
                    MessageBox.Show(string.Format(StringTable.Lookup(130200), ex.Message), StringTable.Lookup(130141),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks that the source path is set and holds the expected file.
        /// </summary>
        /// <param name="path">The source path.</param>
        /// <returns>true when the path is valid; otherwise an exception is thrown.</returns>
        private bool ValidateSourcePath(string path)
        {
            // This method never returns false. Any invalid path throws, which the caller handles
            // in its catch block.
            if (string.IsNullOrEmpty(path))
                throw new Exception(StringTable.Lookup(130147));
            string file = Path.Combine(path, StringTable.Lookup(130080));
            if (!File.Exists(file))
                throw new Exception(string.Format(StringTable.Lookup(130099), file));
            return true;
        }
    }
}
