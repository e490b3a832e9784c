/*
 * Fetches an XML list of updates, locally or over the web through an optional proxy, turns it into
 * a DataTable and narrows it to rows that fit the chosen source and the running major version. The
 * filtered table is bound to the grid, where each row is coloured and labelled by comparing its
 * file name with the items in changedRows and with files already in baseFolder. The load handler
 * drives this path and always ends with CompleteLoad. The refresh handler recolours the existing
 * rows without reloading the list, after making sure baseFolder exists.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;

using SydaVan.Engine.Dps.Params;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater : UserControl
    {
        /// <summary>
        /// Loads the list of updates from the update source
        /// </summary>
        /// <returns></returns>
        private DataTable LoadUpdates()
        {
            // Starts as an empty list, so in silent mode a failed download still yields a table
            // built from no items instead of null.
            Updates loc_Updates = new Updates();
            DataTable table = new DataTable();
            string url;
            try
            {
                // The proxy stays null unless proxyArgs carries a non-empty address; such a proxy
                // authenticates with the current user's default credentials.
                System.Net.WebProxy loc_Proxy = null;
                if (this.proxyArgs != null)
                {
                    if (!string.IsNullOrEmpty(this.proxyArgs.Address))
                    {
                        loc_Proxy = new WebProxy(this.proxyArgs.Address);
                        loc_Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    }
                }
                WebClient client = new WebClient();
                client.Proxy = loc_Proxy;
                url = Path.Combine(this.baseFolder2, this.updateFileName);
                Stream readStream = client.OpenRead(url);
                System.IO.StreamReader readStreamReader = new StreamReader(readStream);
                loc_Updates = (Updates)new XmlSerializer(typeof(Updates)).Deserialize(readStreamReader);
                readStreamReader.Close();
                readStream.Close();
            } catch (Exception ex)
            {
                // Silent mode reports the error and falls through with the empty list; interactive
                // mode shows a message box and returns null, which the load handler treats as
                // nothing to display.
                if (this.isSilent)
                {
                    this.ReportError(Metadata.MSG_ERROR_ON_LOAD_PACKAGES + ex.Message);
                } else
                {
                    MessageBox.Show(Metadata.MSG_ERROR_ON_LOAD_PACKAGES + ex.Message, Metadata.TITLE_ERROR_ON_LOAD_PACKAGES, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }

            // Source filtering runs before the version-range filter; both rewrite the table's rows
            // in place.
            table = this.CreateUpdateTable(loc_Updates);
            this.CopyRowsBySource(ref table);
            this.CopyRowsInRange(ref table);

            return table;
        }

        private void CopyRowsBySource(ref DataTable tb)
        {
            // The clone copies only the schema, giving an empty table that collects the kept rows.
            DataTable innerDataTable = tb.Clone();

            // Without the tag column, or when the beta source is chosen, every row stays.
            if (!tb.Columns.Contains(LabelText20))
            {
                return;
            }
            if (this.updateSource == UpdateSource.Beta)
            {
                return;
            }

            foreach (DataRow row in tb.Rows)
            {
                // The cell is lowercased before it is compared with the beta tag constant; a
                // DBNull cell converts to an empty string and so is kept.
                if (Convert.ToString(row[LabelText20]).ToLower() != Metadata.VERSION_TAG_BETA)
                {
                    innerDataTable.Rows.Add(row.ItemArray);
                }
            }
            // Rows are cleared and re-added, so the caller's table object keeps its schema and
            // identity.
            tb.Rows.Clear();
            foreach (DataRow row in innerDataTable.Rows)
            {
                tb.Rows.Add(row.ItemArray);
            }
        }

        private void CopyRowsInRange(ref DataTable tb)
        {
            // The running version text, once the major marker is removed, must parse as a plain
            // integer; otherwise int.Parse throws, and because LoadUpdates calls this outside its
            // try block, the exception leaves LoadUpdates.
            int majorVersion = int.Parse(this.exeVersionText.Replace(Metadata.SCRIPT_MAJOR, ""));
            DataTable innerDataTable = tb.Clone();
            bool excluded = false;
            int maxVersion = 0;
            int minVersion = 0;

            // A row is kept only when the running major version lies within its optional inclusive
            // bounds: with major 5, a row with maximum 4 or minimum 6 is dropped, while a row with
            // maximum 7 and minimum 3, or with both cells empty, is kept.
            foreach (DataRow row in tb.Rows)
            {
                excluded = false;
                if (tb.Columns.Contains(LabelText23))
                {
                    string versionTagBeta = Convert.ToString(row[LabelText23]);
                    // An empty cell means no upper bound for this row.
                    if (versionTagBeta != "")
                    {
                        versionTagBeta = versionTagBeta.Replace(Metadata.SCRIPT_MAJOR, "");
                        maxVersion = int.Parse(versionTagBeta);
                        if (majorVersion > maxVersion)
                        {
                            excluded = true;
                        }
                    }
                }

                if (tb.Columns.Contains(LabelText22))
                {
                    string versionTagBetaNext = Convert.ToString(row[LabelText22]);
                    // An empty cell means no lower bound for this row.
                    if (versionTagBetaNext != "")
                    {
                        versionTagBetaNext = versionTagBetaNext.Replace(Metadata.SCRIPT_MAJOR, "");
                        minVersion = int.Parse(versionTagBetaNext);
                        if (majorVersion < minVersion)
                        {
                            excluded = true;
                        }
                    }
                }

                if (!excluded)
                {
                    innerDataTable.Rows.Add(row.ItemArray);
                }
            }
            tb.Rows.Clear();
            foreach (DataRow row in innerDataTable.Rows)
            {
                tb.Rows.Add(row.ItemArray);
            }
        }

        private bool TryGetUpdateDate(string fileName, ref DateTime date)
        {
            // Linear search over changedRows by the file-name part of each item's Name; the first
            // match supplies the date.
            foreach (UpdateItem item in this.changedRows)
            {
                if (Path.GetFileName(item.Name) == fileName)
                {
                    date = item.Date;
                    return true;
                }
            }
            return false;
        }

        private bool ContainsUpdate(string fileName)
        {
            foreach (UpdateItem item in this.changedRows)
            {
                if (Path.GetFileName(item.Name) == fileName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the downloaded file of an update, if it exists
        /// </summary>
        /// <returns></returns>
        private FileInfo GetLocalUpdateFile(string dwnUrl)
        {
            // baseFolder is filled in lazily with the default folder, and later calls reuse it.
            if (this.baseFolder == null)
            {
                this.baseFolder = GetDefaultFolder();
            }
            // Only the last segment of the URL is used, so updates with the same file name under
            // different URLs map to one local file.
            string downloadFile = Path.Combine(this.baseFolder, Path.GetFileName(dwnUrl));
            if (File.Exists(downloadFile))
            {
                return new FileInfo(downloadFile);
            }
            return null;
        }

        /// <summary>
        /// Set Width
        /// Align the statuses with colours
        /// </summary>
        /// <param name="tb"></param>
        private void FormatGridRows(DataTable tb)
        {
            this.PrepareTable(ref tb);
            this.updateGrid.DataSource = tb;
            this.updateGrid.ClearSelection();
            this.FormatColumns(this.updateGrid.Columns);
            this.FormatRows(this.updateGrid.Rows);

            // Each row first gets the update status and an empty progress cell. Items already in
            // changedRows then get the already-downloaded status, their release date in local time
            // and a false LabelText16 cell. Rows whose file exists locally get the outdated
            // colour, and the rest get the complete colour.
            foreach (DataGridViewRow row in this.updateGrid.Rows)
            {
                row.Cells[FileNameColumn].Value = Metadata.STATUS_UPDATE;
                row.Cells[progressColumn].Value = "";
                string fileName = Convert.ToString(row.Cells[fileNameColumn].Value);
                DateTime releaseDate = default(DateTime);
                if (this.TryGetUpdateDate(fileName, ref releaseDate))
                {
                    row.DefaultCellStyle.BackColor = this.successColor;
                    row.Cells[LabelText16].Value = false;
                    row.Cells[progressColumn].Value = releaseDate.ToLocalTime().ToString();
                    row.Cells[FileNameColumn].Value = Metadata.STATUS_ALREADY_DOWNLOADED;
                    continue;
                }

                if (this.GetLocalUpdateFile(fileName) != null)
                {
                    row.DefaultCellStyle.BackColor = this.outdatedColor;
                    row.Cells[FileNameColumn].Value = Metadata.STATUS_UPDATE;
                }
                else
                {
                    row.DefaultCellStyle.BackColor = this.completeColor;
                }
            }
            this.updateGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // The summary is refreshed only after every row has been coloured.
            this.UpdateSummary();
        }

        /// <summary>
        /// Recolours rows the same way as FormatGridRows but leaves the status and progress text
        /// untouched.
        /// </summary>
        private void RefreshRowStates()
        {
            foreach (DataGridViewRow row in this.updateGrid.Rows)
            {
                string fileName = Convert.ToString(row.Cells[fileNameColumn].Value);
                if (this.ContainsUpdate(fileName))
                {
                    row.DefaultCellStyle.BackColor = this.successColor;
                    row.Cells[LabelText16].Value = false;
                    continue;
                }

                if (this.GetLocalUpdateFile(fileName) != null)
                {
                    row.DefaultCellStyle.BackColor = this.outdatedColor;
                }
                else
                {
                    row.DefaultCellStyle.BackColor = this.completeColor;
                }
            }
        }

        private void HandleFormLoad(object sender, EventArgs e)
        {
            DataTable tb = new DataTable();
            if (this.updateSource == UpdateSource.Local)
            {
                tb = this.LoadLocalUpdates();
            }
            else
            {
                tb = this.LoadUpdates();
            }
            // A null table means the interactive load failed; the grid and buttons are left as
            // they are, but CompleteLoad still runs.
            if (tb != null)
            {
                this.FormatGridRows(tb);
                this.UpdateButtons();
            }
            this.CompleteLoad();
        }

        private void HandleRefreshClick(object sender, EventArgs e)
        {
            if (this.baseFolder == null)
            {
                this.baseFolder = GetDefaultFolder();
            }
            // Ensures the folder exists before rows are checked against it again.
            if (!Directory.Exists(this.baseFolder))
            {
                Directory.CreateDirectory(this.baseFolder);
            }
            this.RefreshRowStates();
            // The download button stays disabled after a refresh until other code enables it.
            this.downloadButton.Enabled = false;
        }
    }
}
