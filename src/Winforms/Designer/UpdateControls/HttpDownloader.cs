/*
 * Downloads a file over HTTP on a background worker thread, then moves it into a final folder or
 * extracts it there as an archive. OnDoWork takes the source URL and temp path from the
 * HttpDownloaderArgs given as the worker argument and starts an asynchronous WebClient download.
 * It then polls every 100 ms until the completion handler sets a shared flag or cancellation is
 * requested. WebClient progress events are turned into percentages for ReportProgress. An .msi or
 * .exe download is moved whole; any other file is extracted with SevenZipExtractor and the temp
 * file deleted.
 */
using System;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Xml.Serialization;
using SydaVan.LL.UpdateHelper;
using SydaVan.LL;
using SydaVan.SwiftSort.Updates;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public class HttpDownloader : BackgroundWorker
    {
        Guid _id;
        public Guid Id { get { return _id; } set { _id = value; } }

        HttpDownloaderArgs args;
        public HttpDownloaderArgs HttpArgs { get { return args; } set { args = value; } }

        DownloadAction _action;
        public DownloadAction Action { get { return _action; } set { _action = value; } }

        ProxyArgs proxySettings;
        public ProxyArgs ProxySettings { get { return proxySettings; } set { proxySettings = value; } }

        /// <summary>
        /// When set to true, progress percentage reports stop, though stage messages are still
        /// sent.
        /// </summary>
        bool _cancelled = false;
        public bool Cancelled { set { _cancelled = value; } }

        decimal _percent;
        public decimal percent { get { return _percent; } }

        long _totalbytesDownloaded;

        public long TotalBytesDownloaded { get { return _totalbytesDownloaded; } set { _totalbytesDownloaded = value; } }

        Uri downloadUrl;

        string destinationFile;

        readonly static string downloadProgressMessage = @"Downloading File. Version {0} ({1:n}%)";
        readonly static string saveFileMessage = @"Saving the file...";
        readonly static string unZipFilesMessage = @"Uncompressing the downloaded update..";
        readonly static string downloadLatestMessage = @"Latest version of {0} has been downloaded and saved as {1}";
        readonly static string dowloadFileFinishedMessage = @"Version {0} Download Completed.";
        readonly static string downloadErrorMessage = @"Error Downloading the File.. ({0:n}%)";
        readonly static string msiExtension = ".msi";
        readonly static string exeExtension = ".exe";

        FileStream fileStream = null;
        Stream remoteStream;

        bool downloadCompleted;

        Exception downloadError;

        /// <summary>
        /// OnDoWork replaces downloadUrl and destinationFile with the values from its argument, so
        /// the ones given here only last until the worker runs.
        /// </summary>
        internal HttpDownloader(Guid id, string downloadURL, string destinationFile)
        {
            _id = id;
            downloadUrl = new Uri(downloadURL);
            this.destinationFile = destinationFile;
            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;
        }
        /// <summary>
        /// The parameter receives the total byte count, so the percent is downloaded over total
        /// times 100: 2,500 of 10,000 bytes gives 25. A total of zero makes the decimal division
        /// throw.
        /// </summary>
        void OnProgressChange(long bytesRead)
        {
            decimal totalBytes = (new decimal(TotalBytesDownloaded));
            decimal totalbytesdownload = new decimal(bytesRead);

            _percent = (totalBytes / totalbytesdownload) * 100;

            int pc = (int)Math.Round(_percent);

            if (!_cancelled)
            {
                OnWorkChange(pc, downloadProgressMessage);
            }
        }

        void OnWorkChange(int percentProgress, string message)
        {
            ReportProgress(percentProgress, message);
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            downloadCompleted = false;
            downloadError = null;

            // This cast sits outside the try blocks, so an argument of another type ends the
            // worker with an error rather than setting Result.
            HttpArgs = (HttpDownloaderArgs)e.Argument;

            downloadUrl = HttpArgs.SourceUri;
            destinationFile = HttpArgs.DestTempFile;

            Action = DownloadAction.DownloadActionDownload;

            // Message templates are passed unformatted, so their {0} and {1} placeholders reach
            // the ProgressChanged handler as they are.
            OnWorkChange(0, downloadProgressMessage);

            try
            {
                try
                {
                    var proxyUse = GetWebProxy();

                    WebClient webClient = new WebClient();

                    webClient.Proxy = proxyUse;

                    webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(webClient_DownloadFileCompleted);

                    webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(WebClient_DownloadProgressChanged);

                    webClient.DownloadFileAsync(downloadUrl, destinationFile);

                    // downloadCompleted is set by the WebClient completion handler on another
                    // thread. On cancellation the download is aborted and the method returns
                    // before the move or extract step, though the finally block still runs.
                    while (!downloadCompleted == true)
                    {
                        if (CancellationPending)
                        {
                            webClient.CancelAsync();
                            e.Cancel = true;
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                    }

                    // Rethrowing the error stored by the completion handler sends it to the outer
                    // catch, which hands it back as the worker's Result.
                    if (downloadError != null)
                    {
                        throw downloadError;
                    }

                    OnWorkChange(100, saveFileMessage);
                    e.Result = true;
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }

                // Reaching this line means nothing above threw, so Result has just been set to
                // true.
                if ((bool)e.Result == true)
                {
                    // Lower-casing the extension lets ".MSI" or ".EXE" take the move path too.
                    if ((Path.GetExtension(HttpArgs.DestTempFile).ToLower() == msiExtension) ||
                        (Path.GetExtension(HttpArgs.DestTempFile).ToLower() == exeExtension))
                    {
                        DownloadComplete();
                    }
                    else
                    {
                        UnZipFiles();
                    }
                }

                // Action goes from Download to Move to AllDone, and each value is set before its
                // report so handlers can read the current stage.
                Action = DownloadAction.DownloadActionAllDone;
                OnWorkChange(0, dowloadFileFinishedMessage);
            }
            catch (Exception ex)
            {
                OnWorkChange(0, downloadErrorMessage);
                e.Result = ex;
            }
        }

        /// <summary>
        /// Returns null when there are no proxy settings or the server is empty; a null
        /// WebClient.Proxy makes the request go without a proxy.
        /// </summary>
        WebProxy GetWebProxy()
        {
            WebProxy wp = null;
            if (proxySettings != null)
            {
                if (!(String.IsNullOrEmpty(proxySettings.Server)))
                {
                    wp = new WebProxy(proxySettings.Server);
                    wp.Credentials = CredentialCache.DefaultCredentials;
                }
            }
            return wp;
        }

        void DownloadComplete()
        {
            Action = DownloadAction.DownloadActionMove;

            OnWorkChange(0, downloadLatestMessage);

            // The final path keeps the temp file's name: temp C:\Temp\setup.msi with final folder
            // D:\App gives D:\App\setup.msi. Any existing file there is deleted first, because
            // File.Move throws when the target exists.
            string destinationfile = Path.Combine(HttpArgs.DestFinalDir,
                Path.GetFileName(HttpArgs.DestTempFile));

            if (File.Exists(destinationfile))
            {
                File.Delete(destinationfile);
            }

            File.Move(HttpArgs.DestTempFile, destinationfile);
        }

        void UnZipFiles()
        {
            Action = DownloadAction.DownloadActionMove;
            OnWorkChange(0, unZipFilesMessage);

            using (SevenZip.SevenZipExtractor sextract = new SevenZip.SevenZipExtractor(HttpArgs.DestTempFile))
            {
                sextract.ExtractArchive(HttpArgs.DestFinalDir);
            }

            // The temp archive is deleted only after extraction succeeds; if extraction throws, it
            // stays and the error goes to the outer catch.
            File.Delete(HttpArgs.DestTempFile);

        }

        void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Progress is only recalculated when the byte count is a multiple of 10 or the
            // download is complete: 1,230 bytes updates it, 1,234 does not.
            if (((e.BytesReceived % 10) == 0) || (e.BytesReceived == e.TotalBytesToReceive))
            {
                _totalbytesDownloaded = e.BytesReceived;
                OnProgressChange(e.TotalBytesToReceive);
            }
        }

        void webClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // The error is stored before the flag is set, so the polling loop finds it once it
            // sees completion.
            downloadError = e.Error;
            downloadCompleted = true;
        }
    }
}
