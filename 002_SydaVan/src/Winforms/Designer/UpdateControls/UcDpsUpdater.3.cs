/*
 * Fills and lays out a grid of files to update and downloads the rows the user has checked. The
 * grid columns are set up first: the data-bound columns are hidden or renamed, and image, check
 * box, button, progress and status columns are added. DownloadSelectedRows walks the grid and
 * skips any row whose stored id is still in activeDownloadIds. It then starts each checked row at
 * once through StartDownload2, or passes it to QueueDownload when updateSource is not None. Each
 * started row gets a new Guid, kept both in the row and in activeDownloadIds, and a background
 * HttpDownloader whose progress and completion events return to this control.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using SydaVan.LL.UpdateHelper;
using SydaVan.Update;
using SydaVan.Engine.Dps.Params;

namespace SydaVan.Winforms.Designer.UpdateControls {
  /// <summary>
  ///   User control allows the files that need updating to be downloaded
  /// </summary>
  public partial class UcDpsUpdater : UserControl {
    /// <summary>
    /// Starts the download of the file held in the <paramref name="row"/>.
    /// </summary>
    /// <param name="row">The row to download.</param>
    /// <param name="fileType">The type of the file.</param>
    private void StartDownload2(DataGridViewRow row,
                        DownloadFileType fileType) {
      // An empty folder means the file type has no target folder set, so the download cannot
      // start.
      string filePath = GetFilePath(fileType);
      if (string.IsNullOrEmpty(filePath) == true) {
        DataGridViewCell idCell = row.Cells[IdColumn];
        DataGridViewCellStyle style = new DataGridViewCellStyle();
        // The id cell's value is replaced by text, so the warning image is set through the style's
        // NullValue.
        style.NullValue = Properties.Resources.warning;
        idCell.Style = style;
        row.Cells[IdColumn].Value = LabelText41;
        // When silent, no message box is shown and the error goes to ReportError instead; both
        // branches leave the row without a download id.
        if (isSilent == false) {
          MessageBox.Show(string.Format(PayloadLoader.GetString(89184), fileType), PayloadLoader.GetString(89133), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        ReportError(string.Format(PayloadLoader.GetString(89151), fileType));
        return;
      }
      row.ReadOnly = false;
      Guid downloadId = Guid.NewGuid();
      // The id is stored both here and in the hidden LabelText13 cell, which lets
      // DownloadSelectedRows skip rows that already have a download.
      activeDownloadIds.Add(downloadId);
      row.Cells[LabelText11].Value = "";
      row.Cells[LabelText13].Value = downloadId.ToString();
      // The size cell must parse as an int, or int.Parse throws before any download starts.
      int fileSize = int.Parse(row.Cells[LabelText14].Value.ToString());
      string fileName = row.Cells[fileNameColumn].Value.ToString();
      // The name is appended to baseFolder2 directly, so baseFolder2 must already end with any
      // separator the URL needs.
      string url = baseFolder2 + fileName;
      HttpDownloader httpDownloader = new HttpDownloader(downloadId, url, fileName);
      if (Directory.Exists(filePath) == false) {
        Directory.CreateDirectory(filePath);
      }
      if (baseFolder == null) {
        // With no base folder set, the temporary file goes to the system temp path, and baseFolder
        // keeps that value for later calls.
        baseFolder = Path.GetTempPath();
      }
      row.Cells[FileNameColumn].Value = PayloadLoader.GetString(90060);
      // The file is fetched to baseFolder + fileName and handed filePath as its destination
      // folder, together with the expected size.
      HttpDownloaderArgs args = new HttpDownloaderArgs(new Uri(url), baseFolder + fileName,
                                                       filePath, fileSize);
      httpDownloader.Initialise(proxyArgs);
      // Handlers are attached before RunWorkerAsync so no progress or completion event is missed.
      httpDownloader.RunWorkerCompleted += OnDownloadCompleted;
      httpDownloader.ProgressChanged += OnDownloadProgress;
      httpDownloader.RunWorkerAsync(args);
    }
    /// <summary>
    /// Select and Download
    /// </summary>
    private void DownloadSelectedRows() {
      // Downloading stays disabled while this batch runs; only browsing remains available.
      downloadButton.Enabled = false;
      browseButton.Enabled = true;
      clearButton.Enabled = false;
      clearButton2.Enabled = false;
      // Sorting is turned off on grid columns 2 to 4 so rows cannot be reordered while downloads
      // update them.
      ApplySortMode(DataGridViewColumnSortMode.NotSortable);
      foreach (DataGridViewRow row in updateGrid.Rows) {
        bool isNew = true;
        // A row is skipped when its LabelText13 cell matches a Guid still in activeDownloadIds.
        foreach (Guid downloadId in activeDownloadIds) {
          if (row.Cells[LabelText13].Value != null &&
              row.Cells[LabelText13].Value.ToString() == downloadId.ToString()) {
            isNew = false;
            break;
          }
        }
        if (isNew == true) {
          string fileTypeText = row.Cells[LabelText18].Value.ToString();
          // The type text is matched case-insensitively, and text that names no DownloadFileType
          // makes Enum.Parse throw.
          DownloadFileType fileType = (DownloadFileType)Enum.Parse(typeof(DownloadFileType),
                  fileTypeText, true);
          // Only rows whose check box cell holds true are downloaded or queued.
          if ((bool)row.Cells[LabelText16].Value == true) {
            if (updateSource == UpdateSource.None) {
              StartDownload2(row, fileType);
            } else {
              QueueDownload(row, fileType);
            }
          }
        }
      }
    }
    /// <summary>
    /// Gets the folder for the specified type of file.
    /// </summary>
    /// <param name="fileType">The type of the file.</param>
    private string GetFilePath(DownloadFileType fileType) {
      // Any type without a case returns the empty string, which StartDownload2 reports as an
      // error.
      string path = "";
      switch (fileType) {
        case DownloadFileType.Paf:
          path = pafFilePath;
          break;
        case DownloadFileType.Xsl:
          // Xsl files use baseUrl as their folder rather than a separate file path field.
          path = baseUrl;
          break;
        case DownloadFileType.Help:
          path = helpFilePath;
          break;
      }
      return path;
    }
    /// <summary>
    /// Shows the size of each row and marks it for download.
    /// </summary>
    /// <param name="rows">The rows.</param>
    private void FormatRowSizes(DataGridViewRowCollection rows) {
      foreach (DataGridViewRow row in rows) {
        // The raw size is read as a long and shown formatted in DescriptionColumn, and every row
        // starts checked.
        long size = long.Parse(row.Cells[LabelText14].Value.ToString());
        row.Cells[DescriptionColumn].Value = FormatSize(size);
        row.Cells[LabelText16].Value = true;
      }
    }
    /// <summary>
    /// Adds a column to the table and sets the value in each row.
    /// </summary>
    private void SetColumnValues(DataTable table, string columnName, string value) {
      // The column type is resolved by name through Type.GetType from a loaded string.
      table.Columns.Add(new DataColumn(columnName, Type.GetType(PayloadLoader.GetString(90053))));
      foreach (DataRow row in table.Rows) {
        // The value is written to the column named by the loaded string, for every row.
        row[PayloadLoader.GetString(90067)] = value;
      }
    }
    /// <summary>
    /// Adds the column holding the name of each file.
    /// </summary>
    private void PrepareFileNameColumn(ref DataTable table) {
      table.Columns.Add(LabelText27);
      foreach (DataRow row in table.Rows) {
        // Only the bare name is kept, so "data.xml" becomes "data".
        row[LabelText27] = Path.GetFileNameWithoutExtension(row[fileNameColumn].ToString());
      }
    }
    /// <summary>initializes the default columns</summary>
    private void ConfigureColumns(DataGridViewColumnCollection columns) {
      // Hiding runs before the new columns are added, so it only affects the data-bound columns.
      HideOtherColumns(columns);
      DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
      imageColumn.CellTemplate = new DataGridViewImageCell();
      imageColumn.HeaderText = LabelText37;
      imageColumn.Name = LabelText25;
      columns.Add(imageColumn);
      DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn(false);
      checkBoxColumn.HeaderText = LabelText29;
      checkBoxColumn.Name = LabelText16;
      columns.Add(checkBoxColumn);
      DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn();
      buttonColumn.HeaderText = LabelText30;
      buttonColumn.Name = FileNameColumn;
      columns.Add(buttonColumn);
      progressBarColumn = CreateProgressColumn();
      columns.Add(progressBarColumn);
      // The stored references point at the button, check box and image columns by name.
      checkColumn = columns[FileNameColumn];
      checkColumn2 = columns[LabelText16];
      actionColumn = columns[LabelText25];
      // These lookups need the bound columns to already exist, since the string indexer gives null
      // for a missing name.
      columns[DescriptionColumn].HeaderText = LabelText31;
      columns[IdColumn].HeaderText = LabelText33;
      columns[LabelText11].HeaderText = LabelText34;
      columns[LabelText13].HeaderText = LabelText35;
      DataGridViewColumn statusColumn = new DataGridViewColumn();
      statusColumn.HeaderText = LabelText36;
      statusColumn.Name = progressColumn;
      statusColumn.CellTemplate = new DataGridViewTextBoxCell();
      columns.Add(statusColumn);
      columns[LabelText13].Visible = false;
      columns[IdColumn].Width = 120;
      columns[DescriptionColumn].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      columns[DescriptionColumn].Width = 90;
      // This later width assignment replaces the 120 set above, so the id column ends at 100.
      columns[IdColumn].Width = 100;
      columns[LabelText18].Width = 65;
      columns[LabelText27].Width = 110;
      columns[FileNameColumn].Width = 50;
      // LabelText24 is optional, so its width is set only when the column is present.
      if (columns.Contains(LabelText24) == true) {
        columns[LabelText24].Width = 185;
      }
      columns[progressColumn].Width = 70;
      columns[DescriptionColumn].SortMode = DataGridViewColumnSortMode.NotSortable;
      columns[DescriptionColumn].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
      // Every column is locked first, and then only the check box column is made editable again.
      foreach (DataGridViewColumn column in columns) {
        column.ReadOnly = true;
      }
      columns[LabelText16].ReadOnly = false;
      SetColumnDisplayOrder(columns);
    }
    /// <summary>
    /// Creates the progress bar column
    /// </summary>
    private DataGridViewProgressBarXColumn CreateProgressColumn() {
      DataGridViewProgressBarXColumn column = new DataGridViewProgressBarXColumn();
      column.ColorTable = eProgressBarItemColor.Normal;
      column.TextVisible = true;
      column.BeforeCellPaint += PaintProgressCell;
      column.Style = eDotNetBarStyle.Office2010;
      column.HeaderText = LabelText32;
      // The progress bar column takes the SizeColumn name.
      column.Name = SizeColumn;
      column.Width = 98;
      column.SortMode = DataGridViewColumnSortMode.NotSortable;
      column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
      return column;
    }
    /// <summary>
    /// Hides any columns not required
    /// </summary>
    private void HideOtherColumns(DataGridViewColumnCollection columns) {
      // Any column whose name is not in this list is hidden.
      List<string> names = new List<string>(new string[] { LabelText24, LabelText18, LabelText16, FileNameColumn,
                                                           DescriptionColumn, SizeColumn, IdColumn, LabelText25,
                                                           LabelText11, progressColumn, LabelText27 });
      foreach (DataGridViewColumn column in columns) {
        if (names.Contains(column.Name) == false) {
          column.Visible = false;
        }
      }
    }
    /// <summary>
    /// Sets the order in which the columns are shown
    /// </summary>
    private void SetColumnDisplayOrder(DataGridViewColumnCollection columns) {
      // Display indexes up to 13 are set, so the grid must have at least 14 columns. Each
      // assignment shifts the other columns' display indexes.
      columns[LabelText27].DisplayIndex = 0;
      columns[LabelText25].DisplayIndex = 9;
      columns[LabelText16].DisplayIndex = 10;
      columns[FileNameColumn].DisplayIndex = 11;
      columns[SizeColumn].DisplayIndex = 12;
      columns[DescriptionColumn].DisplayIndex = 13;
      // The last three slots are counted from the end; with 15 columns, progressColumn goes to 14,
      // LabelText11 to 13 and IdColumn to 12.
      int lastIndex = columns.Count - 1;
      columns[LabelText11].DisplayIndex = lastIndex - 1;
      columns[IdColumn].DisplayIndex = lastIndex - 2;
      columns[progressColumn].DisplayIndex = lastIndex;
    }
    /// <summary>
    /// Sets the sort mode of the grid's columns
    /// </summary>
    private void ApplySortMode(DataGridViewColumnSortMode sortMode) {
      // The columns are chosen by collection position 2 to 4, not by display order, so the grid
      // needs at least five columns.
      for (int index = 2; index < 5; index++) {
        updateGrid.Columns[index].SortMode = sortMode;
      }
    }
  }
}
