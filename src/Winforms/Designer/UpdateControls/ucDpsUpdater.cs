/*
 * Runs one product's resource update screen: assigning a recognized title to Product loads that
 * product's settings file, reads the list of updates already downloaded, and arms a timer whose
 * tick loads the update grid. When autoDownload is set, the tick picks the required update, marks
 * its row and starts it at once, and ends the process with a ResourceUpdateResult code instead of
 * waiting for the user. BasePath, downloadFolder and updateItems are shared state filled in by
 * LoadSettings, so the download list and folder methods depend on it having run first. Errors in
 * unattended mode are logged and exit the process; interactive errors show message boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using System.ComponentModel;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.UpdateHelper;


namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater : UserControl
    {

        #region Field Declarations

        SydaVan.LL.UpdateHelper.ProxyArgs proxyArgs;
        DpsSystemSettings settings;
        string pafPath;
        string mainFolderName;
        string helpPath;
        string remoteFileName = string.Empty;
        string downloadFolder2 = string.Empty;
        string xslSource = "DPServices.exe";
        /// <summary>
        /// Set only by LoadSettings; until then it is null and Path.Combine in LoadDownloaded and
        /// SaveDownloaded throws ArgumentNullException.
        /// </summary>
        string BasePath;

        DataTable UpdateDataTable;

        bool IsLoading;
        System.IO.FileStream logStream;
        static readonly string RecordFormat;


        /// <summary>
        /// When true, tick handling and ClearDownloadFolder log and call Environment.Exit instead
        /// of asking the user anything.
        /// </summary>
        bool autoDownload = false;


        string logFilePath = string.Empty;

        bool isRunning = false;
        bool hasLoadFailed = false;
        /// <summary>
        /// Saved by LoadSettings just before the wait cursor is shown, and put back by the timer
        /// tick once the grid has loaded.
        /// </summary>
        System.Windows.Forms.Cursor previousCursor;

        /// <summary>
        /// Updates already downloaded, one record each of Guid, name and size; LoadDownloaded
        /// appends to it and SaveDownloaded writes all of it back.
        /// </summary>
        List<UpdateRecord> updateItems = new List<UpdateRecord>();
        List<Guid> SelectedIds = new List<Guid>();
        private SydaVan.Engine.Dps.Params.UpdateSource updateSource = SydaVan.Engine.Dps.Params.UpdateSource.Local;
        private string downloadFolder = "";
        private string ProductTitle = "";
        /// <summary>
        /// Stays -1 until Product is given one of the two recognized titles, which set it to 5 or
        /// 4.
        /// </summary>
        private int filterMode = -1;
        private ApplicationKind applicationInfo = ApplicationKind.Show;
        private string deselectAllLabel = "Hide Completed";
        private string selectAllLabel = "Show Completed";
        private string alreadyDownloadedColor = "LightSkyBlue";
        private string notDownloadedColor = "Cyan";
        private string partDownloadedColor = "PowderBlue";
        Color NewRowColor = Color.LightSkyBlue;
        Color NormalRowColor = Color.Cyan;
        Color ErrorRowColor = Color.PowderBlue;

        private static string[] byteDescriptors;


        private const string CancelText = "Cancel";
        private const string ClearText = "Clear";
        private const string UpdateText = "Update";

        private static readonly string DpsTableKey;
        private static readonly string DpsNameColumn;
        private static readonly string DpsSecondTableKey;
        private static readonly string DpsSecondNameColumn;
        private static readonly string ThirdTableKey;
        private static readonly string ThirdNameColumn;
        private static readonly string ColumnMapping;
        private static readonly string UpdateErrorFormat;
        private static readonly string DownloadErrorFormat;
        private static readonly string MissingDownloaderFormat;
        private static readonly string ColumnSelected;
        private static readonly string ActionColumn;
        private static readonly string idColumn;
        private static readonly string sizeBytesColumn;
        private static readonly string SizeColumn;
        private static readonly string CheckColumn;
        private static readonly string ColumnFileName;
        private static readonly string FileTypeColumn;
        private static readonly string ColumnProgress;
        private static readonly string ReleaseColumn;
        private static readonly string ColumnStatus;
        private static readonly string LinkColumn;

        private static readonly string TypeColumn;
        private static readonly string descriptionColumn;
        private static readonly string ImageColumn;
        private static readonly string pio;
        private static readonly string orderColumn;
        private static readonly string ActionTextColumn;
        private static readonly string checkHeaderText;
        private static readonly string buttonHeaderText;
        private static readonly string sizeHeaderText;
        private static readonly string progressHeaderText;
        private static readonly string nameDisplayText;
        private static readonly string localPathDisplayText;
        private static readonly string idDisplayText;
        private static readonly string actionHeaderText;
        private static readonly string iconHeaderText;
        private static readonly string moveActionText;
        private static readonly string allDoneActionText;
        private static readonly string SuccessText;
        private static readonly string PendingText;
        private static readonly string pendingText;
        private static readonly string UnknownActionText;
        private System.Windows.Forms.DataGridViewColumn SelectColumn;
        private System.Windows.Forms.DataGridViewColumn StatusColumn;
        private System.Windows.Forms.DataGridViewColumn ActionColumn2;
        private DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn progressGridColumn;

        #endregion

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Controls.DataGridViewX updateGrid;
        private System.Windows.Forms.Timer refreshTimer;
        private System.Windows.Forms.HelpProvider HelpLinkProvider;
        private DevComponents.DotNetBar.ButtonX startButton;
        private DevComponents.DotNetBar.ButtonX stopButton;
        private DevComponents.DotNetBar.ButtonX browseButton;
        private DevComponents.DotNetBar.ButtonX cancelButton;
        private DevComponents.DotNetBar.ButtonX fifthButton;
        private DevComponents.DotNetBar.ButtonX bottomLeftButton;
        private DevComponents.DotNetBar.ButtonX secondLastButton;
        private DevComponents.DotNetBar.Controls.CheckBoxX autoCheckBox;
        private ButtonX bottomRightButton;
        private DevComponents.DotNetBar.ButtonX lastButton;


        public UcDpsUpdater()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only; the value is only stored here.
        /// </summary>
        public SydaVan.LL.UpdateHelper.ProxyArgs ProxySettings { set => proxyArgs = value; }

        /// <summary>
        /// Setting this is what starts loading, so it must be assigned after the control's
        /// components exist.
        /// </summary>
        public string Product
        {
            get => ProductTitle;

            set
            {
                ProductTitle = value;

                // An empty title is stored but nothing is loaded and the timer is not armed.
                if (ProductTitle == "")
                {
                    return;
                }

                // The title is uppercased before comparing it with the looked-up names; a title
                // matching neither throws, but ProductTitle already holds it.
                if (ProductTitle.ToUpper().Equals(StringTable.Lookup(70885)))
                {
                    filterMode = 5;
                    applicationInfo = ApplicationKind.Local;
                }
                else if (ProductTitle.ToUpper().Equals(StringTable.Lookup(70881)))
                {
                    filterMode = 4;
                    applicationInfo = ApplicationKind.Internet;
                }
                else
                {
                    throw new Exception(string.Format(StringTable.Lookup(70893), ProductTitle));
                }

                // Every accepted assignment runs LoadSettings again, which reloads the settings
                // file and re-enables the refresh timer.
                LoadSettings(ProductTitle);
            }
        }

        public string HideCompleted { get => deselectAllLabel; set => deselectAllLabel = value; }

        public string ShowCompleted { get => selectAllLabel; set => selectAllLabel = value; }

        /// <summary>
        /// Read straight from the checkbox, so it reflects what the user has ticked at the moment
        /// of reading.
        /// </summary>
        public bool AutoClose { get => autoCheckBox.Checked; }

        public string AlreadyDownloadedColor { get => alreadyDownloadedColor; set => alreadyDownloadedColor = value; }

        public string NotDownloaded { get => notDownloadedColor; set => notDownloadedColor = value; }

        public string PartDownloaded { get => partDownloadedColor; set => partDownloadedColor = value; }

        public string UpdateFile { get => remoteFileName; set => remoteFileName = value; }

        public string UpdateLocation { get => downloadFolder2; set => downloadFolder2 = value; }

        public string ExeVersion { get => xslSource; set => xslSource = value; }



        /// <summary>
        /// Each line of the list file is split on '|' into Guid, name and size; a line such as
        /// "&lt;guid&gt;|a.xsl|2048" adds a record named a.xsl with size 2048. A missing file adds
        /// nothing; a malformed line throws, and LoadSettings then shows the error and exits.
        /// </summary>
        private void LoadDownloaded()
        {
            string fileName = string.Format(StringTable.Lookup(70743), applicationInfo);
            string filePath = Path.Combine(BasePath, fileName);
            if (System.IO.File.Exists(filePath))
            {
                string line = null;

                string[] parts;

                using (System.IO.StreamReader reader = System.IO.File.OpenText(filePath))
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        parts = line.Split('|');
                        // Records are appended without clearing the list first.
                        updateItems.Add(new UpdateRecord(new Guid(parts[0]), parts[1], Convert.ToInt32(parts[2])));

                    }
                }
            }
        }

        /// <summary>
        /// File.CreateText truncates any existing file, so the whole list is rewritten from
        /// updateItems each time, one line per record in RecordFormat.
        /// </summary>
        public void SaveDownloaded()
        {
            string filePath = Path.Combine(BasePath, string.Format(StringTable.Lookup(70772), applicationInfo));
            using (System.IO.StreamWriter sw = System.IO.File.CreateText(filePath))
            {
                foreach (UpdateRecord record in updateItems)
                {
                    sw.WriteLine(string.Format(RecordFormat, record.Id, record.Name, record.Size));
                }
            }
        }

        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            // Disabled first so the timer acts as a one-shot: each LoadSettings call yields a
            // single tick.
            refreshTimer.Enabled = false;

            // Loads the grid through the normal load handler, passing null event arguments.
            OnUpdateLoad(this, null);
            this.Cursor = previousCursor;

            if (autoDownload)
            {
                // In unattended mode a failed load ends the process with code 2 before any update
                // is chosen.
                if (hasLoadFailed)
                {
                    WriteLog(StringTable.Lookup(70661));
                    Environment.Exit(2);
                }

                SelectRequiredUpdates();
            }
        }


        /// <summary>
        /// Gets the update table from the remote source when updateSource is Live or from the local
        /// source otherwise, then scans its rows for the first one whose flag column, uppercased,
        /// matches the looked-up value and whose name ContainsEntry does not find. That name is
        /// selected in the grid and the update starts; with no such row the process exits with
        /// NoUpdates, and any exception exits with Failed.
        /// </summary>
        void SelectRequiredUpdates()
        {
            try
            {
                System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();

                System.Data.DataTable dataTable = null;

                WriteLog(StringTable.Lookup(71115));

                if (updateSource != SydaVan.Engine.Dps.Params.UpdateSource.Local)
                {
                    dataTable = FetchUpdateTable();
                }
                else
                {
                    dataTable = LoadUpdateTable();
                }

                // A null or empty table leaves names empty, which leads to the NoUpdates exit
                // below.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow row in dataTable.Rows)
                    {
                        if (Convert.ToString(row[StringTable.Lookup(71145)]).ToUpper().Equals(StringTable.Lookup(71152)))
                        {
                            if (!ContainsEntry(Convert.ToString(row[StringTable.Lookup(71154)])))
                            {
                                names.Add(Convert.ToString(row[StringTable.Lookup(71154)]).Trim());
                                // The loop stops at the first match, so at most one update is
                                // queued per pass.
                                break;
                            }
                        }
                    }
                }

                if (names.Count > 0)
                {
                    SelectRowsByName(names);
                    // OnRefreshClick is called directly, so queuing and starting happen in the same
                    // pass.
                    OnRefreshClick(this, new EventArgs());
                }
                else
                {
                    WriteLog(StringTable.Lookup(71167));
                    Environment.Exit((int)ResourceUpdateResult.NoUpdates);
                }
            }
            catch (System.Exception exception)
            {
                WriteLog(string.Format(StringTable.Lookup(71066), exception.Message));
                Environment.Exit((int)ResourceUpdateResult.Failed);
            }
        }

        /// <summary>
        /// Builds BasePath, reads the per-product settings file, loads the downloaded list, makes
        /// sure the download folder exists, then arms the refresh timer. Any failure along the way
        /// reports and ends the process with Failed.
        /// </summary>
        private void LoadSettings(string product)
        {
            try
            {
                SetProductText(product.ToUpper());

                string programPath = Path.GetDirectoryName(Application.ExecutablePath);
                string folderName = new DirectoryInfo(programPath).Name;
                helpPath = programPath;

                // One product title picks one subfolder under the program directory and every
                // other title picks the other; the same string replacement is applied to the
                // result either way.
                if (product.ToUpper().Equals(StringTable.Lookup(70949)))
                    BasePath = Path.Combine(programPath, StringTable.Lookup(70945)).Replace(StringTable.Lookup(70961), StringTable.Lookup(70970));
                else
                    BasePath = Path.Combine(programPath, StringTable.Lookup(71375)).Replace(StringTable.Lookup(70961), StringTable.Lookup(70970));
                // The program directory's own name is appended, so a program in C:\Apps\Tool gives
                // a BasePath ending in \Tool.
                BasePath = Path.Combine(BasePath, folderName);

                // Cleared so a folder from an earlier product cannot carry over; only the settings
                // file or the temp path fallback below fill it.
                downloadFolder = null;
                string settingsFile = Path.Combine(BasePath, string.Format(StringTable.Lookup(71388), product));

                // Without a settings file there is nothing to configure, so the process exits with
                // Failed after telling the user.
                if (!System.IO.File.Exists(settingsFile))
                {
                    MessageBox.Show(string.Format(StringTable.Lookup(71402), settingsFile));
                    Environment.Exit((int)ResourceUpdateResult.Failed);
                }
                else
                {
                    try
                    {
                        // Folder paths come straight from the loaded settings; a load or parse
                        // error is reported with the file path and ends the process.
                        settings = DpsSystemSettings.Load(settingsFile);
                        mainFolderName = settings.XsltDirectory;
                        pafPath = settings.PathDatabase;
                        downloadFolder = settings.DownloadTempDirectory;

                        // ResourceUpdates Live (0) means Live. Any other value means Local.
                        if (settings.ResourceUpdates == 0)
                            updateSource = SydaVan.Engine.Dps.Params.UpdateSource.Live;
                        else
                            updateSource = SydaVan.Engine.Dps.Params.UpdateSource.Local;
                    }
                    catch (System.Exception exception)
                    {
                        MessageBox.Show(string.Format(StringTable.Lookup(71297), settingsFile, exception.Message));
                        Environment.Exit((int)ResourceUpdateResult.Failed);
                    }
                }

                // LoadDownloaded runs before the null fallback, so it may still see a null
                // downloadFolder.
                LoadDownloaded();
                // Settings that leave the folder empty of a value fall back to the user's temp
                // directory.
                if (downloadFolder == null) { downloadFolder = Path.GetTempPath(); }
                // An existing folder is left as it is; a failed create only warns, and loading
                // goes on with a folder that may not exist.
                if (System.IO.Directory.Exists(downloadFolder)) { }
                else
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(downloadFolder);
                    }
                    catch { MessageBox.Show(string.Concat(StringTable.Lookup(71356), downloadFolder, StringTable.Lookup(71263)), string.Format(StringTable.Lookup(71177), product), MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
                }

                // The wait cursor stays up until the timer tick has loaded the grid, because the
                // tick runs only after this method returns to the message loop.
                previousCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                refreshTimer.Enabled = true;
            }
            catch (System.Exception exception)
            {
                // Also catches errors thrown by LoadDownloaded, such as a bad Guid or size in the
                // list file.
                MessageBox.Show(string.Concat(StringTable.Lookup(71187), exception.Message));
                Environment.Exit((int)ResourceUpdateResult.Failed);
            }

        }

        /// <summary>
        /// Lists the files in the download folder and, for each one, sets the action text cell to 0
        /// on every grid row whose file name cell equals that file's name exactly, case included.
        /// No file is deleted or changed here.
        /// </summary>
        private void ClearDownloadFolder()
        {
            int index = 0;
            try
            {
                // Same temp path fallback as LoadSettings, so this works even if settings never
                // set a folder.
                if (downloadFolder == null)
                    downloadFolder = Path.GetTempPath();

                if (System.IO.Directory.Exists(downloadFolder))
                {
                    System.IO.FileInfo[] files = (new System.IO.DirectoryInfo(downloadFolder)).GetFiles();
                    // The index advances after the per-file try block, so one failing file does
                    // not stop the rest from being checked.
                    while (true)
                    {
                        if (index >= files.Length)
                            break;

                        System.IO.FileInfo file = files[index];
                        try
                        {
                            // Refreshes the cached file information, so a file removed since the
                            // listing throws here and goes to the per-file handler.
                            file.Refresh();

                            foreach (System.Windows.Forms.DataGridViewRow row in this.updateGrid.Rows)
                            {
                                if (Convert.ToString(row.Cells[ColumnFileName].Value).Equals(file.Name))
                                {
                                    row.Cells[ActionTextColumn].Value = 0;
                                }
                            }
                        }
                        catch (System.Exception exception)
                        {
                            // Unattended runs stop at the first per-file error with Failed;
                            // interactive runs show it and continue with the next file.
                            if (this.autoDownload)
                            {
                                WriteLog(string.Format(StringTable.Lookup(124948), exception.Message));
                                Environment.Exit((int)ResourceUpdateResult.Failed);
                            }
                            else
                            {
                                MessageBox.Show(string.Format(StringTable.Lookup(124948), exception.Message), String.Format(StringTable.Lookup(125382), ProductTitle), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                        index++;
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Errors from listing the folder itself always show a message box, even in
                // unattended mode, and do not exit.
                MessageBox.Show(string.Format(StringTable.Lookup(124948), exception.Message), string.Format(StringTable.Lookup(125382), Product), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
