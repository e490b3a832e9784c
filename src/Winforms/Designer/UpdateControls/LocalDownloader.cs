/*
 * Runs one update step on a BackgroundWorker thread: OnDoWork takes a LocalDownloaderArgs from the
 * worker argument and either moves an .exe or .msi into DestFinalDir or extracts any other file
 * there with SevenZipExtractor and then deletes it. Each stage sets Action before reporting a
 * status string, so a ProgressChanged handler can read both together. Failures are reported as
 * "Error", and the exception is stored in the worker's Result instead of being rethrown.
 */
using NLog;
using SevenZip;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    /// <summary>
    /// Runs one local update job on a worker thread: .exe and .msi files are moved into the target
    /// folder, anything else is treated as a 7-Zip archive.
    /// </summary>
    public class LocalDownloader : BackgroundWorker
    {
        private Guid _id;
        private LocalDownloaderArgs _downloadArgs;
        private DownloadAction _action;
        private decimal _percent = 0;
        private string _destinationFile;
        private long _totalBytesDownloaded = 0;
        /// <summary>
        /// Set through Cancelled; while true, ClientProgressChanged still updates percent but sends
        /// no progress report.
        /// </summary>
        private bool _cancelled;
        private string _sourceFile;
        private bool _downloadCompleted;
        public Guid Id
        {
            get => _id; set => _id = value;
        }

        public LocalDownloaderArgs DownloadArgs { get => _downloadArgs; set => _downloadArgs = value; }
        public DownloadAction Action { get => _action; set => _action = value; }
        public decimal percent
        {
            get
            {
                return _percent;
            }

        }

        public bool Cancelled { set => _cancelled = value; }
        public long TotalBytesDownloaded { get => _totalBytesDownloaded; set => _totalBytesDownloaded = value; }

        public LocalDownloader(Guid id, string sourceFile, string destinationFile) : base()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            _id = id;
            _sourceFile = sourceFile;
            _destinationFile = sourceFile;

        }

        /// <summary>
        /// Works out progress from _totalBytesDownloaded twice: as a truncated integer for
        /// ReportProgress, and as an exact decimal kept in percent. For 250 of 1000 bytes,
        /// 100*250/1000 gives 25, and 250/1000*100 gives 25.0. A totalBytes of zero makes the long
        /// division throw.
        /// </summary>
        private void ClientProgressChanged(long totalBytes)
        {
            decimal bytesIn = _totalBytesDownloaded;
            decimal total = totalBytes;
            double ratio = 100L * _totalBytesDownloaded / totalBytes;
            _percent = bytesIn / total * 100;
            var percentage = (int)Math.Truncate(ratio);
            if (!_cancelled)
                ReportProgress(percentage, "Status...");
        }
        protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
        {
            _downloadCompleted = false;

            // The worker must be started with a LocalDownloaderArgs argument. Any other type fails
            // this cast before the try block, so that exception ends up in the worker's Error
            // rather than in Result.
            _downloadArgs = (LocalDownloaderArgs)e.Argument;
            _action = DownloadAction.DownloadActionDownload;
            ReportProgress(0, "Status...");

            try
            {
                // Lower-casing makes the extension test case-insensitive, so Setup.MSI is moved
                // rather than extracted.
                var fileName = Path.GetFileName(_downloadArgs.SourceFile).ToLower();

                if (fileName.EndsWith(".exe") || fileName.EndsWith(".msi"))
                    Move();
                else
                    DownloadPatch();

                _action = DownloadAction.DownloadActionAllDone;

                ReportProgress(0, "Done");

            }
            catch (Exception ex)
            {
                ReportProgress(0, "Error");

                // Because the exception is placed in Result, callers must inspect Result, not
                // Error, to detect a failure inside the try block.
                e.Result = ex;
            }
        }

        private void DownloadPatch()
        {

            _action = DownloadAction.DownloadActionUnzip;
            ReportProgress(0, "Extracting....");

            using (var extractor = new SevenZipExtractor(_downloadArgs.SourceFile))
            {
                // DestFinalDir is the folder that receives the archive's contents.
                extractor.ExtractArchive(_downloadArgs.DestFinalDir);
            }

            // The archive is deleted only after ExtractArchive returns, so a failed extraction
            // leaves it in place.
            File.Delete(_downloadArgs.SourceFile);

        }

        private void ClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            var bytes = e.BytesReceived;
            // Progress is updated only for byte counts divisible by 10 or for the final count:
            // 1234 of 5000 is skipped, while 1240 is reported.
            if ((bytes % 10) == 0 || bytes == e.TotalBytesToReceive)
            {
                _totalBytesDownloaded = bytes;
                ClientProgressChanged(e.TotalBytesToReceive);
            }
        }

        private void ClientDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _downloadCompleted = true;
        }

        private void Move()
        {
            _action = DownloadAction.DownloadActionMove;
            ReportProgress(0, "Moving....");

            string downloadTargetTemp =
                 Path.Combine(_downloadArgs.DestFinalDir, Path.GetFileName(_downloadArgs.SourceFile));

            // File.Move throws when the destination exists, so an existing file with the same name
            // is removed first.
            if (File.Exists(downloadTargetTemp))
                File.Delete(downloadTargetTemp);


            File.Move(_downloadArgs.SourceFile, downloadTargetTemp );


        }

    }
}
