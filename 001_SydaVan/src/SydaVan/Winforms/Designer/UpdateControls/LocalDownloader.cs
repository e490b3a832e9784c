/*
 * Holds the inputs and running state of one local-file transfer run on a BackgroundWorker.
 * LocalDownloaderArgs names the source file, a temp file and a final directory, and the worker
 * keeps paths, a percentage, a cancel flag and a byte count.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public class LocalDownloaderArgs
    {
        public string DestFinalDir { get; set; }
        public string SourceFile { get; set; }
        public string DestTempFile { get; set; }
        public int Size { get; set; }
    }

    public class LocalDownloader : BackgroundWorker
    {
        private Guid guid;
        private LocalDownloaderArgs localArgs;
        private DownloadAction varAction;
        private decimal varPercent;
        private string varTempFile;
        private long varTotalBytesDownloaded;
        private bool varCancelled;
        private string varDestFile;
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
        /// <summary>
        /// Write-only: it stores into varCancelled and offers no getter.
        /// </summary>
        public bool Cancelled { set { varCancelled = value; } }
        /// <summary>
        /// An auto-property with its own storage, separate from guid; likewise DownloadArgs, Action
        /// and TotalBytesDownloaded don't touch localArgs, varAction or varTotalBytesDownloaded.
        /// </summary>
        public Guid Id { get; set; }
        public LocalDownloaderArgs DownloadArgs { get; set; }
        public DownloadAction Action { get; set; }
        public long TotalBytesDownloaded { get; set; }
    }
}
