/*
 * Handles the update grid's clicks and selection, and saves and restores its row values to and
 * from a DataTable. When a select cell is clicked, the row's progress text picks what happens:
 * start a download, mark the row, or remove its update. Rows are copied out to UpdateDataTable by
 * SaveRowsToTable when the dialog closes, and copied back by LoadRowsFromTable on load, matched by
 * file name. IsLoading is set during loading so that CommitPendingEdit skips committing edits
 * while rows are being filled.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using SydaVan.Engine.Dps;
using SydaVan.Engine.Dps.Params;
using SydaVan.SwiftSort.Updates;
using DataRow = System.Data.DataRow;
using DataTable = System.Data.DataTable;
using DataGridViewRow = System.Windows.Forms.DataGridViewRow;
namespace SydaVan.Winforms.Designer.UpdateControls;
public partial class UcDpsUpdater
{
    private void GridCellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.ColumnIndex == SelectColumn.Index)
        {
            // Clicks on the header row come with a row index of -1 and are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            string? title = Convert.ToString(updateGrid.Rows[e.RowIndex].Cells[ColumnProgress].Value);

            // The progress cell text acts as the row's state, and it is compared against three
            // lookup strings.
            if (title == StringTable.Lookup(129739))
            {
                string? downloadFileType = Convert.ToString(updateGrid.Rows[e.RowIndex].Cells[FileTypeColumn].Value);

                // The file type text from the row is parsed into DownloadFileType without regard
                // to case.
                var downFT = (DownloadFileType)Enum.Parse(typeof(DownloadFileType), downloadFileType, true);

                // The progress text is changed before the download starts. A later click on the
                // same row then takes the next branch, which only marks the row, and does not
                // start a second download.
                updateGrid.Rows[e.RowIndex].Cells[ColumnProgress].Value = StringTable.Lookup(129746);

                // Live sources use StartDownload and the local source uses StartFileDownload.
                // Both are given the same row and file type.
                if (updateSource != UpdateSource.Local)
                {
                    StartDownload(updateGrid.Rows[e.RowIndex], downFT);
                }
                else
                {
                    StartFileDownload(updateGrid.Rows[e.RowIndex], downFT);
                }
            }
            else if (title == StringTable.Lookup(129746))
            {
                // The Tag is set to true here, the same flag that CheckAllRows sets on every row.
                updateGrid.Rows[e.RowIndex].Tag = true;
            }
            else if (title == StringTable.Lookup(129753))
            {
                RemoveUpdateForRow(e.RowIndex);
            }

            // This return keeps a select-column click from also reaching the action-column check
            // below.
            return;
        }

        if (e.ColumnIndex == ActionColumn2.Index && e.RowIndex >= 0)
        {
            ExecuteRowAction(e.RowIndex);
        }
    }

    private void CheckAllRows(object sender, EventArgs e)
    {
        // Walks every row with an explicit enumerator and disposes it afterwards, which behaves
        // the same as a foreach loop.
        IEnumerator datagridViewRowEnumerator = ((IEnumerable)updateGrid.Rows).GetEnumerator();
        try
        {
            while (datagridViewRowEnumerator.MoveNext())
            {
                var row = (DataGridViewRow)datagridViewRowEnumerator.Current;
                row.Tag = true;
            }
        }
        finally
        {
            IDisposable disposable = datagridViewRowEnumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    ///     Check whether any checkboxes are activated so that the okay button can be enabled/disabled.
    /// </summary>
    private void UpdateApplyState(object sender, DataGridViewCellEventArgs e)
    {
        // While SelectedIds holds any entries, the start button state is left as it is.
        if (SelectedIds.Count != 0)
        {
            return;
        }

        if (e.ColumnIndex != StatusColumn.Index)
        {
            return;
        }

        var bOkButtonEnabled = false;

        // The button is enabled as soon as one row has a check cell value of true; a null value
        // counts as unchecked.
        foreach (DataGridViewRow row in updateGrid.Rows)
        {
            if (row.Cells[CheckColumn].Value != null && (bool)row.Cells[CheckColumn].Value)
            {
                bOkButtonEnabled = true;
                break;
            }
        }

        startButton.Enabled = bOkButtonEnabled;
    }

    private void CommitPendingEdit(object sender, EventArgs e)
    {
        if (IsLoading)
        {
            return;
        }

        if (updateGrid.IsCurrentRowDirty)
        {
            // The pending edit in the current row is pushed into the cell value so that a checkbox
            // change is seen at once.
            updateGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }

    private void NotifyMessage(string strMessage)
    {
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        IsLoading = true;

        // LoadRowsFromTable only changes rows already in the grid, so it runs after OnUpdateLoad.
        OnUpdateLoad(sender, e);

        LoadRowsFromTable();

        IsLoading = false;
    }

    private void SaveRowsToTable()
    {
        // The table is rebuilt on each save, so only the grid's current rows are kept.
        BuildUpdateTable();

        foreach (DataGridViewRow row in updateGrid.Rows)
        {
            DataRow dataRow = UpdateDataTable.NewRow();

            if (row.Cells[CheckColumn].Value != null)
            {
                dataRow[CheckColumn] = row.Cells[CheckColumn].Value;
            }
            else
            {
                dataRow[CheckColumn] = false;
            }

            dataRow[ColumnFileName] = row.Cells[ColumnFileName].Value;
            dataRow[SizeColumn] = row.Cells[SizeColumn].Value;
            dataRow[ActionColumn] = row.Cells[ActionColumn].Value;
            dataRow[ActionTextColumn] = row.Cells[ActionTextColumn].Value;
            dataRow[ColumnProgress] = row.Cells[ColumnProgress].Value;
            dataRow[ColumnStatus] = row.Cells[ColumnStatus].Value;

            UpdateDataTable.Rows.Add(dataRow);
        }
    }

    private void BuildUpdateTable()
    {
        UpdateDataTable = new DataTable();

        // Only the check column is typed as bool; the other columns take the DataColumn default
        // type of string.
        UpdateDataTable.Columns.Add(CheckColumn, typeof(bool));

        UpdateDataTable.Columns.Add(ColumnFileName);

        UpdateDataTable.Columns.Add(SizeColumn);

        UpdateDataTable.Columns.Add(ActionColumn);

        UpdateDataTable.Columns.Add(ActionTextColumn);

        UpdateDataTable.Columns.Add(ColumnProgress);

        UpdateDataTable.Columns.Add(ColumnStatus);
    }

    private void LoadRowsFromTable()
    {
        foreach (DataGridViewRow row in updateGrid.Rows)
        {
            // Every grid row is checked against every table row. If two table rows share a file
            // name, the later one overwrites the values.
            foreach (DataRow dataRow in UpdateDataTable.Rows)
            {
                // The file names are compared by value.
                if (!object.Equals(row.Cells[ColumnFileName].Value, dataRow[ColumnFileName]))
                {
                    continue;
                }

                if (dataRow[CheckColumn] != null)
                {
                    // A stored true becomes "True" through Convert.ToString, and bool.Parse turns
                    // it back into true.
                    row.Cells[CheckColumn].Value = bool.Parse(Convert.ToString(dataRow[CheckColumn]));
                }
                else
                {
                    row.Cells[CheckColumn].Value = false;
                }

                // The file name is not written back, because it is the key used to match the rows.
                row.Cells[SizeColumn].Value = Convert.ToString(dataRow[SizeColumn]);
                row.Cells[ActionColumn].Value = Convert.ToString(dataRow[ActionColumn]);
                row.Cells[ActionTextColumn].Value = Convert.ToString(dataRow[ActionTextColumn]);
                row.Cells[ColumnProgress].Value = Convert.ToString(dataRow[ColumnProgress]);
                row.Cells[ColumnStatus].Value = Convert.ToString(dataRow[ColumnStatus]);
            }
        }
    }

    private void CloseDialog(object sender, EventArgs e)
    {
        // The grid state is saved before the download folder is scanned.
        SaveRowsToTable();
        ClearDownloadFolder();
    }

    private void ShowHelpTopic(object sender, EventArgs e)
    {
        // The product title is compared in upper case, and the help namespace is switched only on
        // a match.
        if (ProductTitle.ToUpper() == StringTable.Lookup(129555))
        {
            HelpLinkProvider.HelpNamespace = StringTable.Lookup(129985);
        }

        Help.ShowHelp(this, HelpLinkProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(130006));
    }

    private void ApplyUpdates(object sender, EventArgs e)
    {
        try
        {
            // The path is BasePath joined with a lookup prefix followed by ProductTitle.
            string fileName = Path.Combine(BasePath, StringTable.Lookup(130012) + ProductTitle);

            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            updateItems.Clear();

            for (int i = 0; i < updateGrid.Rows.Count; i++)
            {
                // Every row is reformatted by index after updateItems has been cleared.
                FormatRowCells(i);
            }

            Refresh();

            MessageBox.Show(StringTable.Lookup(130029), StringTable.Lookup(129923) + ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
        }
        catch (Exception)
        {
            // Any exception in the steps above skips the rest and shows this error message
            // instead.
            MessageBox.Show(StringTable.Lookup(129979), StringTable.Lookup(129923) + ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
