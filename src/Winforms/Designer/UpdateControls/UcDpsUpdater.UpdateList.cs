/*
 * Loads an update list, filters it and shows it in a grid whose row colours reflect earlier
 * records and files already on disk. OnUpdateLoad picks the source: a local table, or an XML list
 * read over the web into Updates and converted by BuildUpdateTable. A fetched table then passes
 * through CopyRowsForSource and then FilterRowsByColumns. PopulateGrid and ApplyRowStyles colour
 * rows from updateItems and downloadFolder, which becomes the temp path while it is null.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.UpdateHelper;
using SydaVan.SwiftSort.Updates;

namespace SydaVan.Winforms.Designer.UpdateControls;

public partial class UcDpsUpdater : UserControl
{
	/// <summary>
	/// On success returns the converted table trimmed by both filters. On a read failure it returns
	/// null, or, when autoDownload is set, logs the message and ends the process with exit code -8.
	/// </summary>
	private DataTable FetchUpdateTable()
	{
		Updates updates = new Updates();
		DataTable table = new DataTable();
		try
		{
			WebProxy webProxy = null;
			ProxyArgs args = proxyArgs;
			// A proxy is built only for a non-blank server; otherwise Proxy stays null and the
			// client connects without one.
			if (args != null && !string.IsNullOrWhiteSpace(proxyArgs.Server))
			{
				webProxy = new WebProxy(proxyArgs.Server);
				webProxy.Credentials = CredentialCache.DefaultCredentials;
			}
			WebClient webClient = new WebClient();
			webClient.Proxy = webProxy;
			string location = Path.Combine(downloadFolder2, remoteFileName);
			Stream stream = webClient.OpenRead(location);
			StreamReader streamReader = new StreamReader(stream);
			updates.ReadXml(streamReader);
			streamReader.Close();
			stream.Close();
		}
		catch (Exception exception)
		{
			if (autoDownload)
			{
				WriteLog(StringTable.Lookup(129201) + exception.Message);
				Environment.Exit(-8);
			}
			else
			{
				MessageBox.Show(StringTable.Lookup(129201) + exception.Message, StringTable.Lookup(129048), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return null;
			}
		}
		// Reached only after a successful read, because both failure branches leave the method.
		table = BuildUpdateTable(updates);
		if (table != null)
		{
			CopyRowsForSource(ref table);
			FilterRowsByColumns(ref table);
		}
		return table;
	}

	/// <summary>
	/// Drops rows whose trimmed release value equals lookup text 129524; with no such column, or
	/// for the Beta source, the table is left untouched. Survivors go to a clone and are copied
	/// back, so the caller's table object and schema are kept.
	/// </summary>
	private void CopyRowsForSource(ref DataTable table)
	{
		DataTable dataTable = table.Clone();
		if (!table.Columns.Contains(ReleaseColumn) || updateSource == UpdateSource.Beta)
		{
			return;
		}
		foreach (DataRow row in table.Rows)
		{
			if (Convert.ToString(row[ReleaseColumn]).Trim() != StringTable.Lookup(129524))
			{
				dataTable.Rows.Add(row.ItemArray);
			}
		}
		table.Rows.Clear();
		foreach (DataRow row2 in dataTable.Rows)
		{
			table.Rows.Add(row2.ItemArray);
		}
	}

	/// <summary>
	/// Each row is kept only while the current version lies within its limits. With current 5, a
	/// type value of 4 or a link value of 6 excludes the row, type 7 with link 3 keeps it, and a
	/// blank cell sets no limit. Versions are parsed after removing lookup text 129465.
	/// </summary>
	private void FilterRowsByColumns(ref DataTable table)
	{
		int maxVersion = 0;
		int minVersion = 0;
		int currentVersion = Convert.ToInt32(xslSource.Replace(StringTable.Lookup(129465), ""));
		bool excluded = false;
		DataTable dataTable = table.Clone();
		foreach (DataRow current in table.Rows)
		{
			excluded = false;
			if (table.Columns.Contains(TypeColumn))
			{
				string text = Convert.ToString(current[TypeColumn]);
				if (text != "")
				{
					text = text.Replace(StringTable.Lookup(129465), "");
					maxVersion = Convert.ToInt32(text);
					if (currentVersion > maxVersion)
					{
						excluded = true;
					}
				}
			}
			if (table.Columns.Contains(LinkColumn))
			{
				string text2 = Convert.ToString(current[LinkColumn]);
				if (text2 != "")
				{
					text2 = text2.Replace(StringTable.Lookup(129465), "");
					minVersion = Convert.ToInt32(text2);
					if (currentVersion < minVersion)
					{
						excluded = true;
					}
				}
			}
			if (!excluded)
			{
				dataTable.Rows.Add(current.ItemArray);
			}
		}
		table.Rows.Clear();
		foreach (DataRow row in dataTable.Rows)
		{
			table.Rows.Add(row.ItemArray);
		}
	}

	/// <summary>
	/// Compares only the file-name part of each record's Name and takes the first match; date is
	/// written only on a match.
	/// </summary>
	private bool TryFindEntryDate(string fileName, ref DateTime date)
	{
		foreach (UpdateRecord current in updateItems)
		{
			if (Path.GetFileName(current.Name) == fileName)
			{
				date = current.Timestamp;
				return true;
			}
		}
		return false;
	}

	private bool ContainsEntry(string fileName)
	{
		foreach (UpdateRecord current in updateItems)
		{
			if (Path.GetFileName(current.Name) == fileName)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Sets downloadFolder to the temp path as a lasting side effect when it is null, and returns
	/// null when the file is not there.
	/// </summary>
	private FileInfo GetLocalFile(string fileName)
	{
		if (downloadFolder == null)
		{
			downloadFolder = Path.GetTempPath();
		}
		string text = Path.Combine(downloadFolder, Path.GetFileName(fileName));
		if (!File.Exists(text))
		{
			return null;
		}
		return new FileInfo(text);
	}

	/// <summary>
	/// Colour precedence: a recorded entry wins (NewRowColor, unchecked, status shows its timestamp
	/// in local time), then an existing local file (ErrorRowColor), then NormalRowColor.
	/// </summary>
	private void PopulateGrid(DataTable table)
	{
		PrepareTable(ref table);
		updateGrid.DataSource = table;
		updateGrid.ClearSelection();
		ConfigureColumns(updateGrid.Columns);
		FormatRows(updateGrid.Rows);
		foreach (DataGridViewRow dataGridViewRow in updateGrid.Rows)
		{
			dataGridViewRow.Cells[ColumnProgress].Value = StringTable.Lookup(129363);
			dataGridViewRow.Cells[ColumnStatus].Value = "";
			string fileName = Convert.ToString(dataGridViewRow.Cells[ColumnFileName].Value);
			DateTime date = default(DateTime);
			if (TryFindEntryDate(fileName, ref date))
			{
				dataGridViewRow.DefaultCellStyle.BackColor = NewRowColor;
				dataGridViewRow.Cells[CheckColumn].Value = false;
				dataGridViewRow.Cells[ColumnStatus].Value = date.ToLocalTime().ToString();
				dataGridViewRow.Cells[ColumnProgress].Value = StringTable.Lookup(129286);
				continue;
			}
			if (GetLocalFile(fileName) != null)
			{
				dataGridViewRow.DefaultCellStyle.BackColor = ErrorRowColor;
				dataGridViewRow.Cells[ColumnProgress].Value = StringTable.Lookup(129363);
			}
			else
			{
				dataGridViewRow.DefaultCellStyle.BackColor = NormalRowColor;
			}
		}
		updateGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		ReportSelectedCount();
	}

	/// <summary>
	/// Applies the same colour precedence as PopulateGrid but leaves the status and progress cells
	/// alone.
	/// </summary>
	private void ApplyRowStyles()
	{
		foreach (DataGridViewRow dataGridViewRow in updateGrid.Rows)
		{
			string text = Convert.ToString(dataGridViewRow.Cells[ColumnFileName].Value);
			if (ContainsEntry(text))
			{
				dataGridViewRow.DefaultCellStyle.BackColor = NewRowColor;
				dataGridViewRow.Cells[CheckColumn].Value = false;
				continue;
			}
			if (GetLocalFile(text) != null)
			{
				dataGridViewRow.DefaultCellStyle.BackColor = ErrorRowColor;
			}
			else
			{
				dataGridViewRow.DefaultCellStyle.BackColor = NormalRowColor;
			}
		}
	}

	private void OnUpdateLoad(object sender, EventArgs e)
	{
		DataTable table = new DataTable();
		if (updateSource == UpdateSource.Local)
		{
			table = LoadUpdateTable();
		}
		else
		{
			table = FetchUpdateTable();
		}
		if (table != null)
		{
			PopulateGrid(table);
			UpdateSelectionState();
		}
		// Runs even when loading failed and the table is null.
		EndLoading();
	}

	private void OnRefreshClick(object sender, EventArgs e)
	{
		if (downloadFolder == null)
		{
			downloadFolder = Path.GetTempPath();
		}
		// The folder must exist before DownloadSelectedRows starts writing into it.
		if (!Directory.Exists(downloadFolder))
		{
			Directory.CreateDirectory(downloadFolder);
		}
		DownloadSelectedRows();
		startButton.Enabled = false;
	}
}
