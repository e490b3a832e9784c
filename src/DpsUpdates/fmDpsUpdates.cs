using System;
using System.Drawing;
using System.Windows.Forms;
using SydaVan.DpsUpdates.Properties;
using SydaVan.LL.UpdateHelper;
using SydaVan.Winforms.Designer.UpdateControls;

namespace SydaVan.DpsUpdates
{
    /// <summary>
    /// Hosts the update control. Launcher builds one for each run style: the automatic check,
    /// the interactive window, and the silent run that writes a log.
    /// </summary>
    public partial class fmDpsUpdates
    {
        private readonly bool _autoCheck;
        private readonly bool _autoDownload;
        /// <summary>
        /// Set once the control has taken the product and loaded its settings; the download
        /// history is saved only then.
        /// </summary>
        private bool _productLoaded;

        public fmDpsUpdates(ProxyArgs proxy, bool autoCheck, bool autoDownload, string logDir)
        {
            InitializeComponent();
            _autoCheck = autoCheck;
            _autoDownload = autoDownload;
            _updater.ProxySettings = proxy;
            _updater.UpdateFile = Settings.Default.UpdateFile;
            _updater.UpdateLocation = Settings.Default.UpdateLocation;
            _updater.AlreadyDownloadedColor = Settings.Default.AlreadyDownloaded;
            _updater.NotDownloaded = Settings.Default.NotDownloaded;
            _updater.PartDownloaded = Settings.Default.PartDownloaded;
            // A log folder that can't be made ends the silent run before anything is fetched.
            if (logDir != null && !_updater.SetLogfileName(logDir))
            {
                Environment.Exit((int)ResourceUpdateResult.LoggingError);
            }
            _updater.SetAutoDownload(autoDownload);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _updater = new UcDpsUpdater();
            SuspendLayout();
            _updater.Dock = DockStyle.Fill;
            _updater.Name = "_updater";
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(900, 500);
            Controls.Add(_updater);
            Icon = Resources.Icon;
            Name = "fmDpsUpdates";
            StartPosition = FormStartPosition.CenterScreen;
            Load += OnLoad;
            FormClosing += OnFormClosing;
            ResumeLayout(false);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Setting the product loads the system settings and starts the first listing.
            try
            {
                _updater.Product = AppName;
            }
            catch (Exception) when (_autoCheck || _autoDownload)
            {
                // An unattended run ends with Failed rather than waiting on an error dialog.
                Environment.Exit((int)ResourceUpdateResult.Failed);
            }
            _productLoaded = true;
            if (_autoCheck)
            {
                // Ends the process with the result of the check.
                _updater.AutoCheckForUpdates();
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_productLoaded)
            {
                return;
            }
            if (_updater.UpdateInProgress() && MessageBox.Show(this, "An update is still in progress. Close anyway?", AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }
            _updater.SaveDownloaded();
        }
    }
}
