/*
 * Drives the grid of downloadable updates in this control: cell clicks start, queue or finish
 * per-row work, checkbox edits toggle the download button, and an apply step runs every row
 * through ApplyRowUpdate. The FileNameColumn cell holds each row's action text, which is compared
 * with strings from PayloadLoader to pick a branch. RefreshDisplay copies the grid into
 * pendingTable before fetching a new list, and RefreshGridState later rebuilds the grid and copies
 * matching rows back while isLoading is set.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SydaVan.Engine.Dps.Params;

namespace SydaVan.Winforms.Designer.UpdateControls
{
	public partial class UcDpsUpdater : UserControl
	{
		private void GridCellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == this.updateGrid.Columns.IndexOf(this.checkColumn))
			{
				// A click on the column header arrives with RowIndex -1, so it is ignored here.
				if (e.RowIndex < 0) return;

				DataGridViewRow row = this.updateGrid.Rows[e.RowIndex];
				string action = Convert.ToString(row.Cells[FileNameColumn].Value);

				if (action == PayloadLoader.GetString(81967))
				{
					string fileTypeName = Convert.ToString(row.Cells[LabelText18].Value);
					// Parsing ignores case but throws if the cell text names no DownloadFileType
					// member.
					DownloadFileType fileType = (DownloadFileType)Enum.Parse(typeof(DownloadFileType), fileTypeName, true);
					// The action text is changed before the download begins, so a second click on
					// this row takes the next branch and makes the row read-only.
					row.Cells[FileNameColumn].Value = PayloadLoader.GetString(81933);

					if (this.updateSource == UpdateSource.WebSite)
					{
						this.StartDownload(row, fileType);
					}
					else
					{
						this.QueueDownload(row, fileType);
					}
				}
				else if (action == PayloadLoader.GetString(81933))
				{
					row.ReadOnly = true;
				}
				else if (action == PayloadLoader.GetString(81940))
				{
					this.ProcessRowAction(e.RowIndex);
				}
			}
			else if (e.ColumnIndex == this.updateGrid.Columns.IndexOf(this.actionColumn) && e.RowIndex >= 0)
			{
				this.ProcessActionColumn(e.RowIndex);
			}
		}

		private void SetAllRowsVisible(object sender, EventArgs e)
		{
			foreach (DataGridViewRow row in this.updateGrid.Rows)
			{
				row.ReadOnly = true;
			}
		}

		private void UpdateApplyButton(object sender, DataGridViewCellEventArgs e)
		{
			// While any download is active the button state is left as it is.
			if (this.activeDownloadIds.Count != 0) return;
			if (e.ColumnIndex != this.updateGrid.Columns.IndexOf(this.checkColumn2)) return;

			bool anyChecked = false;
			foreach (DataGridViewRow row in this.updateGrid.Rows)
			{
				// The null check comes first because casting a null cell value to bool would
				// throw.
				if (row.Cells[LabelText16].Value != null && (bool)row.Cells[LabelText16].Value)
				{
					anyChecked = true;
					break;
				}
			}
			this.downloadButton.Enabled = anyChecked;
		}

		private void CommitGridEdits(object sender, EventArgs e)
		{
			// Nothing is committed while the grid is being filled by RefreshGridState.
			if (this.isLoading) return;
			if (this.updateGrid.IsCurrentCellDirty)
			{
				// Committing the dirty cell right away stores the pending value in the cell, so
				// code reading it does not have to wait for focus to leave the cell.
				this.updateGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		private void NoOpStatusHandler(string op)
		{
		}

		private void RefreshGridState(object sender, EventArgs e)
		{
			// The flag is held for the whole rebuild so CommitGridEdits ignores the edits made by
			// code.
			this.isLoading = true;
			this.PopulateGrid();
			this.LoadRowsFromTable();
			this.isLoading = false;
		}

		private void CopyRowsToTable()
		{
			// Each call replaces pendingTable, so only the newest snapshot is kept.
			this.BuildTableColumns();
			foreach (DataGridViewRow dew in this.updateGrid.Rows)
			{
				DataRow row = this.pendingTable.NewRow();
				if (dew.Cells[LabelText16].Value != null)
				{
					row[LabelText16] = dew.Cells[LabelText16].Value;
				}
				else
				{
					// An unchecked cell with no value is stored as false, so the column always
					// holds a bool.
					row[LabelText16] = false;
				}
				row[fileNameColumn] = dew.Cells[fileNameColumn].Value;
				row[DescriptionColumn] = dew.Cells[DescriptionColumn].Value;
				row[IdColumn] = dew.Cells[IdColumn].Value;
				row[SizeColumn] = dew.Cells[SizeColumn].Value;
				row[FileNameColumn] = dew.Cells[FileNameColumn].Value;
				row[progressColumn] = dew.Cells[progressColumn].Value;
				this.pendingTable.Rows.Add(row);
			}
		}

		private void BuildTableColumns()
		{
			this.pendingTable = new DataTable();
			this.pendingTable.Columns.Add(LabelText16, typeof(bool));
			this.pendingTable.Columns.Add(fileNameColumn);
			this.pendingTable.Columns.Add(DescriptionColumn);
			this.pendingTable.Columns.Add(IdColumn);
			this.pendingTable.Columns.Add(SizeColumn);
			this.pendingTable.Columns.Add(FileNameColumn);
			this.pendingTable.Columns.Add(progressColumn);
		}

		private void LoadRowsFromTable()
		{
			foreach (DataGridViewRow row in this.updateGrid.Rows)
			{
				foreach (DataRow datarow in this.pendingTable.Rows)
				{
					// Rows are matched by the fileNameColumn value; with several matching table
					// rows, the last one wins, and grid rows with no match keep their values.
					object cellKey = row.Cells[fileNameColumn].Value;
					object rowKey = datarow[fileNameColumn];
					if (object.Equals(cellKey, rowKey))
					{
						if (datarow[LabelText16] == null)
						{
							row.Cells[LabelText16].Value = false;
						}
						else
						{
							// The value goes through a string, so true becomes "True" and then
							// true again.
							row.Cells[LabelText16].Value = Convert.ToBoolean(Convert.ToString(datarow[LabelText16]));
						}
						row.Cells[DescriptionColumn].Value = Convert.ToString(datarow[DescriptionColumn]);
						row.Cells[IdColumn].Value = Convert.ToString(datarow[IdColumn]);
						row.Cells[SizeColumn].Value = Convert.ToString(datarow[SizeColumn]);
						row.Cells[FileNameColumn].Value = Convert.ToString(datarow[FileNameColumn]);
						row.Cells[progressColumn].Value = Convert.ToString(datarow[progressColumn]);
					}
				}
			}
		}

		private void RefreshDisplay(object sender, EventArgs e)
		{
			// The grid is saved before FetchUpdateList so its checks and progress can be restored
			// after the reload.
			this.CopyRowsToTable();
			this.FetchUpdateList();
		}

		private void ShowHelp(object sender, EventArgs e)
		{
			// For one product name, compared in upper case, a different help file is used before
			// the topic is shown.
			if (this.product.ToUpper() == PayloadLoader.GetString(82806))
			{
				this.helpProvider.HelpNamespace = PayloadLoader.GetString(82783);
			}
			Help.ShowHelp(this, this.helpProvider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(82749));
		}

		private void ApplyUpdates(object sender, EventArgs e)
		{
			try
			{
				string path = Path.Combine(this.baseFolder3, string.Concat(PayloadLoader.GetString(82739), this.product));
				if (File.Exists(path))
				{
					File.Delete(path);
				}

				// changedRows is cleared before each row index, from 0 to the row count, goes
				// through ApplyRowUpdate.
				this.changedRows.Clear();
				for (int i = 0; i < this.updateGrid.Rows.Count; i++)
				{
					this.ApplyRowUpdate(i);
				}
				this.Refresh();

				MessageBox.Show(PayloadLoader.GetString(82666), string.Concat(PayloadLoader.GetString(82677), this.product), MessageBoxButtons.OK, MessageBoxIcon.None);
			}
			catch (Exception)
			{
				MessageBox.Show(PayloadLoader.GetString(82571), string.Concat(PayloadLoader.GetString(82677), this.product), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
