/*
 * Holds the inputs and running state of one download run on a BackgroundWorker. HttpDownloaderArgs
 * names the source Uri, a temp file to write and a final directory. The worker keeps the proxy
 * settings, the open temp FileStream, the response Stream, a percentage and a running byte count.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SydaVan.Library.Utility;
using SydaVan.LL;
using SydaVan.LL.DpsEngine;
using SydaVan.LL.UpdateHelper;
using SydaVan.Util.Http;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public class HttpDownloaderArgs
    {
        public string DestFinalDir { get; set; }
        public Uri SourceUri { get; set; }
        public string DestTempFile { get; set; }
        /// <summary>
        /// An int, so it holds at most int.MaxValue (about 2 GiB), while the downloader counts
        /// bytes in a long.
        /// </summary>
        public int Size { get; set; }
    }

    public class HttpDownloader : BackgroundWorker
    {
        private Guid guid;
        private HttpDownloaderArgs httpArgs;
        private DownloadAction varAction;
        private ProxyArgs varProxySettings;
        private bool varCancelled;
        private decimal varPercent;
        private Uri varSourceUri;
        private string varTempFile;
        private FileStream varTempFileInfo;
        private Stream varResponseStream;
        private long varTotalBytesDownloaded;
        private static readonly string str1;
        private static readonly string str2;
        private static readonly string str3;
        private static readonly string str4;
        private static readonly string str5;
        private static readonly string str6;
        private static readonly string str7;
        private static readonly string str8;
        private bool blRunOnce;

        public decimal percent { get; }
        public bool Cancelled { set { varCancelled = value; } }
        /// <summary>
        /// Id, HttpArgs, Action and TotalBytesDownloaded are auto-properties with their own
        /// storage; setting them leaves guid, httpArgs, varAction and varTotalBytesDownloaded
        /// untouched.
        /// </summary>
        public Guid Id { get; set; }
        public HttpDownloaderArgs HttpArgs { get; set; }
        public DownloadAction Action { get; set; }
        public ProxyArgs ProxySettings { get; set; }
        public long TotalBytesDownloaded { get; set; }
    }
}
