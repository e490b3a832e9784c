/*
 * Runs a local install step on a BackgroundWorker thread. OnDoWork takes a LocalDownloaderArgs
 * from the RunWorkerAsync argument, then either moves the source file into DestFinalDir or
 * extracts it there with SevenZipExtractor and deletes it. Action is set before each progress
 * report, so ProgressChanged handlers can read the current stage alongside the looked-up message
 * passed as user state. Failures are caught and handed back as the DoWork result. A separate
 * handler pair turns System.Net download progress events into the same percent and progress
 * reporting.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using SevenZip;

#endregion

namespace  SydaVan.Winforms.Designer.UpdateControls
{
    /// <summary>
    /// Summary description for Downloader.
    /// </summary>
    public class LocalDownloader : BackgroundWorker
    {
        #region Class-Level Declarations

        /// <summary>
        /// Message strings passed as user state with ReportProgress calls; the static constructor
        /// fills each one once, before any instance exists.
        /// </summary>
        private static readonly string SevenzipNativeMissingFileString;
        private static readonly string ExtractErrorString;
        private static readonly string DownloadCompleteString;
        private static readonly string ExtractCompleteString;
        private static readonly string CopyCompleteString;
        private static readonly string MoveCompleteString;
        private static readonly string CopyCompleteOldVersionString;
        private static readonly string MoveCompleteOldVersionString;

        private Guid id;
        private bool completed;
        private bool cancelled;
        private LocalDownloaderArgs downloadArgs;

        private DownloadAction action;
        private decimal percentComplete;

        private string requestedSourceFile;

        #endregion

        #region Constructor

        static LocalDownloader()
        {
            DownloadCompleteString = StringTable.Lookup(69087);
            SevenzipNativeMissingFileString = StringTable.Lookup(69037);
            CopyCompleteString = StringTable.Lookup(69361);
            CopyCompleteOldVersionString = StringTable.Lookup(68943);
            ExtractCompleteString = StringTable.Lookup(69241);
            ExtractErrorString = StringTable.Lookup(69198);
            MoveCompleteString = StringTable.Lookup(69359);
            MoveCompleteOldVersionString = StringTable.Lookup(69364);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalDownloader"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="sourceFile">The source file.</param>
        /// <param name="destinationFile">The destination file.</param>
        public LocalDownloader(Guid id, string sourceFile, string destinationFile)
        {
            // ReportProgress throws InvalidOperationException unless WorkerReportsProgress is
            // true, and OnDoWork calls it on every path.
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            // OnDoWork works from DownloadArgs.SourceFile, taken from the worker argument, not
            // from these fields.
            requestedSourceFile = sourceFile;
            this.sourceFile = sourceFile;
            this.id = id;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the download args.
        /// </summary>
        /// <value>The download args.</value>
        public LocalDownloaderArgs DownloadArgs
        {
            get { return downloadArgs; }
            set { downloadArgs = value; }
        }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The action.</value>
        public DownloadAction Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// Gets the percent.
        /// </summary>
        /// <value>The percent.</value>
        public decimal percent
        {
            get { return percentComplete; }
        }

        /// <summary>
        /// Sets the cancelled.
        /// </summary>
        /// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
        public bool Cancelled
        {
            // Only suppresses the progress report in UpdateProgress; it does not stop OnDoWork or
            // set the BackgroundWorker cancellation flag.
            set { cancelled = value; }
        }

        private string sourceFile;  //the file to be downloaded (from some website for instance)
        private long bytesDownloaded;

        /// <summary>
        /// Gets or sets the total bytes downloaded.
        /// </summary>
        /// <value>The total bytes downloaded.</value>
        public long TotalBytesDownloaded
        {
            get { return bytesDownloaded; }
            set { bytesDownloaded = value; }
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Derives both the integer percentage for ReportProgress and the decimal percent from
        /// bytesDownloaded over size, so size must be nonzero; for 1 of 3 bytes the integer is
        /// (100*1)/3 = 33 while percentComplete is 33.333.
        /// </summary>
        private void UpdateProgress(long size)
        {
            var intProgressPercentage = (int) ((100*bytesDownloaded)/size);
            var Current = (decimal) bytesDownloaded;
            var Total = (decimal) size;
            percentComplete = (Current/Total)*100;
            if (!cancelled)
                ReportProgress(intProgressPercentage, DownloadCompleteString);
        }

        #endregion

        #region Event Overrided

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            completed = false;

            action = DownloadAction.DownloadActionDownload;
            // The cast sits outside the try, so an argument that is not a LocalDownloaderArgs
            // escapes OnDoWork and reaches RunWorkerCompleted as Error, while failures inside the
            // try come back as Result.
            DownloadArgs = (LocalDownloaderArgs) e.Argument;

            ReportProgress(0, DownloadCompleteString);

            try
            {
                // Path.GetExtension keeps the leading dot and the result is lowercased, so "a.ZIP"
                // gives ".zip"; only an extension equal to one of the two move strings takes Move,
                // and anything else is extracted as an archive.
                if (string.Equals(Path.GetExtension(DownloadArgs.SourceFile).ToLower(), MoveCompleteString) ||
                    string.Equals(Path.GetExtension(DownloadArgs.SourceFile).ToLower(),
                        MoveCompleteOldVersionString)) Move();
                else Copy();
                // Reached only when Move or Copy returned without throwing.
                action = DownloadAction.DownloadActionAllDone;
                ReportProgress(0, ExtractCompleteString);
            }
            catch (Exception ex)
            {
                ReportProgress(0, ExtractErrorString);
                // Because the exception is returned as Result, RunWorkerCompleted sees Error as
                // null and must check the type of Result to detect failure; action stays at the
                // Move or Extract stage.
                e.Result = ex;
            }
        }

        #endregion


        /// <summary>
        /// Moves this instance.
        /// </summary>
        private void Move()
        {
            action = DownloadAction.DownloadActionMove;

            #region move Code

            ReportProgress(0, CopyCompleteOldVersionString);

            // Keeps the source file name and places it under DestFinalDir, so DestFinalDir must
            // name a directory.
            var destinationFilePath = Path.Combine(DownloadArgs.DestFinalDir, Path.GetFileName(DownloadArgs.SourceFile));

            // File.Move in this two-argument form will not overwrite an existing file, so an
            // earlier copy at the destination is removed first.
            if (File.Exists(destinationFilePath)) File.Delete(destinationFilePath);

            File.Move(DownloadArgs.SourceFile, destinationFilePath);

            #endregion
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        private void Copy()
        {
            action = DownloadAction.DownloadActionExtract;

            ReportProgress(0, CopyCompleteString);
            using (
                var extractor = new SevenZipExtractor(DownloadArgs.SourceFile))
            {
                extractor.ExtractArchive(DownloadArgs.DestFinalDir);
            }
            // Runs only after extraction returns, so a failed extraction leaves the source archive
            // in place.
            File.Delete(DownloadArgs.SourceFile);
        }

        private void DownloadProgressChangedHandler(object sender, DownloadProgressChangedEventArgs e)
        {
            // Updates only on byte counts that are multiples of 10, plus the final count; 1230 is
            // reported, while 1234 is reported only when it is the total.
            if (0L == e.BytesReceived % 10 || e.BytesReceived == e.TotalBytesToReceive)
            {
                bytesDownloaded = e.BytesReceived;
                UpdateProgress(e.TotalBytesToReceive);
            }
        }

        private void DownloadCompletedHandler(object sender, AsyncCompletedEventArgs e)
        {
            completed = true;
        }
    }
}
