/*
 * Holds the state and settings of a user control whose grid lists update items and whose buttons
 * update, cancel, delete temp files, clear history and hide completed rows. It keeps an update
 * source, an Updater, proxy settings, a DataTable, a pause list of UpdateItem entries and a list
 * of aborted download Guids. Callers configure it through setters for the product, colours, update
 * file and location. AutoClose reads the designer's checkbox directly, and ByteDescriptors
 * supplies unit names for sizes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.UpdateHelper;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater : UserControl
    {
        #region Variables & Fields

        private UpdateSource dpsUpdateSource;
        private string appDir;
        private string dataDir;
        /// <summary>
        /// Separate from the designer's timerUpgradeCheck, whose Interval is fixed at 50 ms in
        /// InitializeComponent.
        /// </summary>
        private int upgradeCheckInterval;
        private Updater dpsUpdater;
        private ProxyArgs objProxyArgs;
        private string varAlreadyDownloadedColor;
        private string varExeVersion;
        private string varHideCompleted;
        private string varMode;
        private string varNotDownloaded;
        private string varPartDownloaded;
        private string varProduct;
        private string varShowCompleted;
        private string varUpdateFile;
        private string varUpdateLocation;
        private DpsSystemSettings dpsSystemSettings;
        private string intDialogBoxText;
        private string intDialogBoxTitle;
        private List<UpdateItem> pauseList;
        /// <summary>
        /// Holds Guid values, the same type as the Id on HttpDownloader and LocalDownloader.
        /// </summary>
        private List<Guid> programAbortsList;
        private DataTable table;
        private bool upgradeCheckNow;
        private FileStream varTempFileInfo;
        private static readonly string str0;
        private bool bolCancelDownloadForAll;
        private string varCompletedMode;
        private bool bolRunOnce;
        private bool bolStartupDone;
        private Cursor cursor;
        private static readonly string str1;
        private static readonly string str2;
        private static readonly string str3;
        private static readonly string str4;
        private static readonly string str5;
        private static readonly string str6;
        private static readonly string str7;
        private static readonly string str8;
        private static readonly string str9;
        private static readonly string str10;
        private static readonly string str11;
        private static readonly string str12;
        private static readonly string str13;
        private static readonly string str14;
        private static readonly string str15;
        private static readonly string str16;
        private static readonly string str17;
        private static readonly string str18;
        private static readonly string str19;
        private static readonly string str20;
        private static readonly string str21;
        private static readonly string str22;
        private static readonly string str23;
        private static readonly string str24;
        private static readonly string str25;
        private static readonly string str26;
        private static readonly string str27;
        private static readonly string str28;
        private static readonly string str29;
        private static readonly string str30;
        private static readonly string str31;
        private static readonly string str32;
        private static readonly string str33;
        private static readonly string str34;
        private static readonly string str35;
        private static readonly string str36;
        private static readonly string str37;
        private static readonly string str38;
        private static readonly string str39;
        private static readonly string str40;
        private static readonly string str41;
        private static readonly string str42;
        private static readonly string str43;
        private const string CancelCaption = "Cancel";
        private const string ClearCaption = "Clear";
        private const string UpdateCaption = "Update";

        #endregion




        #region Util

        /// <summary>
        /// Static and settable, so one array is shared by every instance and replacing it changes
        /// all of them. Up to YiB at index 8, index n is the IEC name for 1024^n bytes: 5,242,880
        /// bytes is 5 × 1024², which pairs with index 2, "MiB".
        /// </summary>
        public static string[] ByteDescriptors { get; set; } = new[] { "Bytes", "KiB", "MiB", "GiB", "TiB", "PiB", "EiB", "ZiB", "YiB", "WiB", "VuB", "UiB", "SiB", "DiB" };

        #endregion


        #region Properties

        /// <summary>
        /// Write-only: the value goes into objProxyArgs and can't be read back through this
        /// property.
        /// </summary>
        public ProxyArgs ProxySettings { set { objProxyArgs = value; } }
        /// <summary>
        /// Product, HideCompleted, ShowCompleted and the other auto-properties below keep their own
        /// storage; setting them doesn't change varProduct, varHideCompleted, varShowCompleted or
        /// the matching var fields.
        /// </summary>
        public string Product { get; set; }
        public string HideCompleted { get; set; }
        public string ShowCompleted { get; set; }

        /// <summary>
        /// Read from cbClose each time, so it reflects the current tick on the checkbox labelled to
        /// close the updater when updating completes; reading it before InitializeComponent creates
        /// cbClose would throw.
        /// </summary>
        public bool AutoClose => cbClose.Checked;

        public string AlreadyDownloadedColor { get; set; }
        public string NotDownloaded { get; set; }
        public string PartDownloaded { get; set; }
        public string UpdateFile { get; set; }
        public string UpdateLocation { get; set; }
        public string ExeVersion { get; set; }



        #endregion
    }
}
