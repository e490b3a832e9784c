/*
 * Starts and tracks per-row file downloads in the update grid and builds that grid's column
 * layout. DownloadSelectedRows locks the buttons and turns off sorting on grid columns 2–4. It
 * then walks every row whose id is not yet in SelectedIds and that is checked: it calls
 * StartDownload unless updateSource is Local, in which case it calls StartFileDownload.
 * StartDownload resolves the target folder through GetPathFor, stamps the row with a new Guid
 * recorded in SelectedIds, and runs an HttpDownloader in the background with progress and
 * completion handlers. ConfigureColumns hides unlisted bound columns, adds image, checkbox,
 * button, progress and text columns, sets widths, and leaves only the checkbox editable.
 * FormatRows, FillColumn and NormalizeRowData prepare the bound data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.Engine.Dps.Params;
using DataGridViewProgressBar = DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;

#pragma warning disable 1591
namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater : UserControl
    {
        #region methods

        #region prvt

        #region shared

        /// <summary>
        /// Requires the size cell to hold text that int.Parse accepts and the file-name cell to be
        /// non-null. Sizes above int.MaxValue throw here, although FormatRows reads the same cell
        /// as a long.
        /// </summary>
        private void StartDownload(
            DataGridViewRow row,
            DownloadFileType fileType)
        {
            var path = GetPathFor(fileType);
            // GetPathFor returns "" for unmapped types, so those types, like an unset folder
            // field, take this branch. No id is assigned, so a later DownloadSelectedRows pass
            // still treats the row as new.
            if (string.IsNullOrEmpty(path))
            {
                var actionCell = row.Cells[ActionColumn];
                var style = new DataGridViewCellStyle();
                style.ForeColor = Color.Red;
                actionCell.Style = style;
                row.Cells[ActionColumn].Value = PendingText;
                // In automatic mode the failure is only logged, so no modal dialog interrupts the
                // run.
                if (autoDownload)
                {
                    WriteLog(string.Format(StringTable.Lookup(124686), fileType));
                    return;
                }

                MessageBox.Show(
                    string.Format(StringTable.Lookup(124840), fileType),
                    StringTable.Lookup(124796),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            row.Tag = false;
            // The Guid links the row to its downloader; DownloadSelectedRows compares idColumn
            // against SelectedIds to skip rows already started.
            var id = Guid.NewGuid();
            SelectedIds.Add(id);
            row.Cells[ColumnSelected].Value = "";
            row.Cells[idColumn].Value = id.ToString();
            var size = int.Parse(row.Cells[sizeBytesColumn].Value.ToString());
            var fileName = row.Cells[ColumnFileName].Value.ToString();
            // The base is joined to the name with no separator, so it must end with one. For
            // example, a base ending in "/" plus "a.zip" gives ".../a.zip".
            var url = string.Concat(downloadFolder2, fileName);

            var downloader = new HttpDownloader(id, url, fileName);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // The file is first written under downloadFolder plus the file name, falling back to
            // the system temp folder; path is passed separately as the final destination.
            if (downloadFolder == null)
            {
                downloadFolder = Path.GetTempPath();
            }

            row.Cells[ColumnProgress].Value = StringTable.Lookup(129245);
            // new Uri throws UriFormatException when the joined text is not an absolute URI.
            var downloadArgs = new HttpDownloaderArgs(new Uri(url), string.Concat(downloadFolder, fileName), path, size);
            downloader.ProxySettings = proxyArgs;
            // Both handlers are attached before RunWorkerAsync, so no progress or completion event
            // can fire before they are subscribed.
            downloader.RunWorkerCompleted += OnDownloadCompleted;
            downloader.ProgressChanged += OnDownloadProgressChanged;
            downloader.RunWorkerAsync(downloadArgs);
        }

        private void DownloadSelectedRows()
        {
            startButton.Enabled = false;
            stopButton.Enabled = true;
            browseButton.Enabled = false;
            cancelButton.Enabled = false;
            // After this call, header clicks no longer sort columns at collection indices 2–4.
            ApplySortMode(DataGridViewColumnSortMode.NotSortable);
            foreach (DataGridViewRow row in updateGrid.Rows)
            {
                var isNew = true;
                // A row counts as new unless its id cell text equals any Guid in SelectedIds; rows
                // that were never started have a null id.
                foreach (var selectedId in SelectedIds)
                    if (row.Cells[idColumn].Value != null &&
                        row.Cells[idColumn].Value.ToString() == selectedId.ToString())
                    {
                        isNew = false;
                        break;
                    }
                if (isNew)
                {
                    var fileTypeText = row.Cells[FileTypeColumn].Value.ToString();
                    // Case-insensitive parse; text that names no DownloadFileType member throws
                    // ArgumentException.
                    var fileType = (DownloadFileType)Enum.Parse(typeof(DownloadFileType),
                        fileTypeText, true);
                    // The unboxing cast needs the check cell to hold a bool; FormatRows sets it to
                    // true for every row.
                    if ((bool)row.Cells[CheckColumn].Value)
                    {
                        if (updateSource !=
                            UpdateSource.Local)
                        {
                            this.StartDownload(
                                row,
                                fileType);
                        }
                        else
                        {
                            this.StartFileDownload(row, fileType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each type to its folder field (Xsl uses mainFolderName). Any other type yields "".
        /// </summary>
        private string GetPathFor(
            DownloadFileType fileType)
        {
            var empty = "";
            string path = empty;
            switch (fileType)
            {
                case DownloadFileType.Paf:
                    path = pafPath;
                    break;
                case DownloadFileType.Xsl:
                    path = mainFolderName;
                    break;
                case DownloadFileType.Help:
                    path = helpPath;
                    break;
                default:
                    break;
            }

            return path;
        }

        /// <summary>
        /// Fills each row's display size from the raw byte count, parsed as a long, and pre-checks
        /// every row for download.
        /// </summary>
        private void FormatRows(DataGridViewRowCollection rows)
        {
            foreach (DataGridViewRow row in rows)
            {
                var size = long.Parse(row.Cells[sizeBytesColumn].Value.ToString());
                row.Cells[SizeColumn].Value = FormatByteSize(size);
                row.Cells[CheckColumn].Value = true;
            }
        }

        /// <summary>
        /// Writes value into one lookup-named column of every row matching the filter combined with
        /// a localized suffix.
        /// </summary>
        private void FillColumn(
            DataTable table,
            string filter,
            string value)
        {
            // Changing RowFilter only affects the DefaultView; the loop below walks a snapshot of
            // the rows that match the same filter.
            table.DefaultView.RowFilter = string.Concat(filter, Localize(StringTable.Lookup(129167)));
            foreach (DataRow row in table.Select(table.DefaultView.RowFilter))
            {
                row[StringTable.Lookup(129189)] = value;
            }
        }

        /// <summary>
        /// Sorts the default view by orderColumn, then overwrites that column in each row with
        /// GetSortKey of its file name, so view order follows the derived key.
        /// </summary>
        private void NormalizeRowData(ref DataTable table)
        {
            table.DefaultView.Sort = orderColumn;
            foreach (DataRow row in table.Rows)
            {
                row[orderColumn] = GetSortKey(row[ColumnFileName].ToString());
            }
        }

        private void ConfigureColumns(
            DataGridViewColumnCollection columns)
        {
            var imageColumn = default(DataGridViewImageColumn);
            var checkColumn = default(DataGridViewCheckBoxColumn);
            var buttonColumn = default(DataGridViewButtonColumn);
            var textColumn = default(DataGridViewColumn);
            // Hiding runs before the new columns are added; all of their names are in the visible
            // list anyway.
            HideUnlistedColumns(columns);

            imageColumn = new DataGridViewImageColumn();
            imageColumn.Image = GetColumnImage();
            imageColumn.HeaderText = iconHeaderText;
            imageColumn.Name = ImageColumn;
            columns.Add(imageColumn);

            checkColumn = new DataGridViewCheckBoxColumn(false);
            checkColumn.HeaderText = checkHeaderText;
            checkColumn.Name = CheckColumn;
            columns.Add(checkColumn);

            buttonColumn = new DataGridViewButtonColumn();
            buttonColumn.HeaderText = buttonHeaderText;
            buttonColumn.Name = ColumnProgress;
            columns.Add(buttonColumn);

            progressGridColumn = this.CreateProgressColumn();
            columns.Add(progressGridColumn);
            // The button column is stored as SelectColumn, the checkbox column as StatusColumn and
            // the image column as ActionColumn2.
            SelectColumn = columns[ColumnProgress];
            StatusColumn = columns[CheckColumn];
            ActionColumn2 = columns[ImageColumn];

            SetHeaderText(columns, SizeColumn, sizeHeaderText);
            SetHeaderText(columns, ActionColumn, nameDisplayText);
            SetHeaderText(columns, ColumnSelected, localPathDisplayText);
            SetHeaderText(columns, idColumn, idDisplayText);

            textColumn = new DataGridViewTextBoxColumn();
            textColumn.HeaderText = actionHeaderText;
            textColumn.Name = ColumnStatus;
            textColumn.CellTemplate = new DataGridViewTextBoxCell();
            columns.Add(textColumn);
            columns[idColumn].Visible = false;

            columns[ActionColumn].Width = 120;
            columns[SizeColumn].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns[SizeColumn].Width = 90;
            columns[ActionColumn].Width = 100;
            columns[FileTypeColumn].Width = 65;
            columns[orderColumn].Width = 110;
            columns[ColumnProgress].Width = 50;
            // descriptionColumn may be absent from the bound data, so its width is set only when
            // present.
            if (columns.Contains(descriptionColumn))
            {
                columns[descriptionColumn].Width = 185;
            }

            columns[ColumnStatus].Width = 70;
            columns[SizeColumn].SortMode = DataGridViewColumnSortMode.NotSortable;
            columns[SizeColumn].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

            // Every column becomes read-only first, then the checkbox column alone is reopened, so
            // ticking a row is the only in-grid edit.
            foreach (DataGridViewColumn column in columns)
            {
                column.ReadOnly = true;
            }

            columns[CheckColumn].ReadOnly = false;
            SetColumnWidths(columns);
        }


        /// <summary>
        /// Builds the DevComponents progress-bar column. It is named ActionTextColumn, which is in
        /// the visible list, and its painting is hooked through OnBeforeCellPaint.
        /// </summary>
        private DataGridViewProgressBar CreateProgressColumn()
        {
            var progressColumn = new DataGridViewProgressBar();
            progressColumn.ProgressBarColor =
                DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            progressColumn.TextVisible = true;
            progressColumn.BeforeCellPaint += OnBeforeCellPaint;
            progressColumn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            progressColumn.HeaderText = progressHeaderText;
            progressColumn.Name = ActionTextColumn;
            progressColumn.Width = 98;
            progressColumn.SortMode =
                DataGridViewColumnSortMode.NotSortable;
            progressColumn.HeaderCell.Style.Alignment =
                DataGridViewContentAlignment.MiddleLeft;
            return progressColumn;
        }

        /// <summary>
        /// Any column whose name is outside this fixed list, such as the raw byte-size column, is
        /// hidden.
        /// </summary>
        private void HideUnlistedColumns(
            DataGridViewColumnCollection columns)
        {
            var visibleColumns = new List<string>(new[]
            {
                descriptionColumn, FileTypeColumn, CheckColumn, ColumnProgress, SizeColumn, ActionTextColumn,
                ActionColumn, ImageColumn, ColumnSelected, ColumnStatus, orderColumn
            });

            foreach (DataGridViewColumn column in columns)
            {
                if (!visibleColumns.Contains(column.Name))
                {
                    column.Visible = false;
                }
            }
        }

        /// <summary>
        /// Despite its name, this sets display order, not widths. Assigning a DisplayIndex shifts
        /// other columns, so later assignments win. With 18 columns, lastIndex is 17: ActionColumn
        /// goes to 15, ColumnSelected to 16 and ColumnStatus to 17. At least 14 columns are needed,
        /// or index 13 is out of range.
        /// </summary>
        private void SetColumnWidths(
            DataGridViewColumnCollection columns)
        {
            columns[orderColumn].DisplayIndex = 0;
            columns[ImageColumn].DisplayIndex = 9;
            columns[CheckColumn].DisplayIndex = 10;
            columns[ColumnProgress].DisplayIndex = 11;
            columns[ActionTextColumn].DisplayIndex = 12;
            columns[SizeColumn].DisplayIndex = 13;
            var lastIndex = columns.Count - 1;
            columns[ColumnSelected].DisplayIndex = lastIndex - 1;
            columns[ActionColumn].DisplayIndex = lastIndex - 2;
            columns[ColumnStatus].DisplayIndex = lastIndex;
        }

        /// <summary>
        /// Selects columns by collection index, not by name, so the grid must have at least five
        /// columns.
        /// </summary>
        private void ApplySortMode(
            DataGridViewColumnSortMode sortMode)
        {
            var columnIndex = 2;
            while (columnIndex < 5)
            {
                updateGrid.Columns[columnIndex].SortMode =
                    sortMode;
                columnIndex++;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
