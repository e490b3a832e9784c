/*
 * Downloads one update file over HTTP on a background worker and then installs it into a final
 * directory. OnDoWork reads source, temp file and target folder from its HttpDownloaderArgs
 * argument and starts an asynchronous WebClient download. It then polls every 100 ms until
 * DownloadCompletedHandler sets the completion flag and stores any error. Progress events update
 * the byte count and report a rounded percentage. After a successful download, a file whose name
 * ends in .cmd or .dll goes through the 7-Zip extractor, and any other file is moved into place.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using SydaVan.LL.UpdateHelper;

namespace SydaVan.Winforms.Designer.UpdateControls
{
	public class HttpDownloader : BackgroundWorker
	{
		#region Variables
		
        private Guid             _id;
        private HttpDownloaderArgs _httpArguments;
        private DownloadAction   _downloadAction;
        private ProxyArgs        _proxyArgs;
        /// <summary>
        /// Set from outside through Cancelled; while true it only suppresses the percentage reports
        /// from resetStarusReport, and it does not stop the download.
        /// </summary>
        private Boolean          _cancelled;
        private Decimal _percent;
        private Uri              _uri;
        private String            _filePath;
        private FileStream       _fileStream;
        private Stream           _httpStream;
        private Int64            _totalBytesDownloaded;
        #endregion

        #region Constants

        private static readonly String status_ReadyForUpdate      = "Checking to see If there are any updates for installation.. on [status_ReadyForUpdate]";
        private static readonly String status_DownloadAllDone     = "Update is fully downloaded on [status_DownloadAllDone]";
        private static readonly String status_WaitingForDownload  = "File fully downloaded waiting for Main Application to download on [status_WaitingForDownload]";
        private static readonly String status_WaitingForExtractor = "Zip file Found (extracting and installing). on backupDB on [status_WaitingForExtractor]";
        private static readonly String status_WaitingForMove      = "This is usually the first update download on [status_WaitingForMove]";
        private static readonly String status_UnexpectedError     = "There was An Unexpected Error on [status_UnexpectedError]";
       
        private static readonly String scriptFileExtension = ".cmd";
        private static readonly String dllFileExtension = ".dll";
        #endregion

        #region Private Fields

        /// <summary>
        /// Written by DownloadCompletedHandler and read by the polling loop in OnDoWork, which runs
        /// until this becomes true.
        /// </summary>
        private bool _downloadCompleted;
        private Exception _downloadError;

        #endregion

        #region Public Properties

        public Guid Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public HttpDownloaderArgs HttpArgs
		{
			get { return _httpArguments; }
			set { _httpArguments = value; }
		}

		public DownloadAction Action
		{
			get { return _downloadAction; }
			set { _downloadAction = value; }
		}

		public ProxyArgs ProxySettings
		{
			get { return _proxyArgs; }
			set { _proxyArgs = value; }
		}

		public Boolean Cancelled
		{
			set { _cancelled = value; }
		}

		public Decimal percent
		{
			get { return _percent; }
		}

		public Int64 TotalBytesDownloaded
		{
			get { return _totalBytesDownloaded; }
			set { _totalBytesDownloaded = value; }
		}

        #endregion

        #region Constructor

        /// <summary>
        /// OnDoWork replaces the uri and file name given here with SourceUri and DestTempFile from
        /// its argument.
        /// </summary>
        internal HttpDownloader(Guid id, String uri, String fileName)
		{
			WorkerReportsProgress      = true;
			WorkerSupportsCancellation = true;
			_id                        = id;
			_uri                       = new Uri(uri);
			_filePath                  = fileName;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Computes the percentage from the stored byte count, so the caller must update
		/// _totalBytesDownloaded first. For example, 250 of 1000 bytes gives 25.
		/// </summary>
		private void resetStarusReport(Int64 totalBytesToReceive)
		{
			var totalBytesReceived = (Decimal)_totalBytesDownloaded;
            var totalBytesExpected = (decimal)totalBytesToReceive;
            int reportPercentage;

            _percent = totalBytesReceived / totalBytesExpected * 100;
            reportPercentage = (int)Math.Round(_percent);
            
            if (!_cancelled)
            {
	            ReportProgress(reportPercentage, status_ReadyForUpdate);
            }
		}

		#endregion

		#region Overide Methods

		protected override void OnDoWork(DoWorkEventArgs e)
		{
            _downloadCompleted = false;
            _downloadError = null;

			// Throws if the worker was started without an HttpDownloaderArgs argument, and the
			// outer catch does not cover this cast.
			_httpArguments = (HttpDownloaderArgs)e.Argument;
			_downloadAction = DownloadAction.DownloadActionDownload;
			_filePath = _httpArguments.DestTempFile;
			_uri = _httpArguments.SourceUri;
                
			ReportProgress(0, status_ReadyForUpdate);

			try
			{
				try
				{
					// If the proxy arguments are not null, set the proxy server and credentials
					var proxy = getProxySettings();

					var websClient = new WebClient();

					websClient.DownloadProgressChanged += DownloadProgressHandler;
					websClient.DownloadFileCompleted   += DownloadCompletedHandler;
					websClient.Proxy               =  proxy;
					// Returns at once; completion is seen only through the flag set by
					// DownloadCompletedHandler.
					websClient.DownloadFileAsync(_uri, _filePath);

					while (!_downloadCompleted)
					{
						// On cancellation the method returns from inside the try, which skips
						// extraction and moving and leaves e.Result unset.
						if (CancellationPending)
						{
							e.Cancel = true;
							websClient.Dispose();
							return;
						}

						Thread.Sleep(100);
					}

					if (_downloadError != null)
					{
						// Rethrows the download failure so the outer catch reports
						// status_UnexpectedError and returns the exception as e.Result.
						throw _downloadError;
					}

					ReportProgress(100, status_DownloadAllDone);

					e.Result = true;
				}
				finally
				{
					if (_fileStream != null)
					{
						_fileStream.Close();
					}
				}

				// Only reached after e.Result was set to true, because every failure above either
				// returns or throws.
				if ((bool)e.Result)
				{
					var fileName = Path.GetFileName(_httpArguments.DestTempFile).ToLower();

					// The lowercased name makes the check case-insensitive, so both "Patch.CMD"
					// and "lib.dll" are extracted.
					if (fileName.EndsWith(scriptFileExtension) || fileName.EndsWith(dllFileExtension))
					{
						ExtractDownload();
					}
					else
					{
						MoveUpcomingDownload();
					}
				}

				_downloadAction = DownloadAction.DownloadActionAllDone;
				ReportProgress(0, status_WaitingForDownload);
			}
			catch (Exception ex)
			{
				ReportProgress(0, status_UnexpectedError);
				e.Result = ex;
			}
		}

		private WebProxy getProxySettings()
		{
			WebProxy returnValue = null;
			
			if (_proxyArgs != null && !String.IsNullOrWhiteSpace(_proxyArgs.Server))
			{
				var proxy = new WebProxy(_proxyArgs.Server);
				
				// Uses the current user's default credentials, so the proxy authenticates as the
				// account running the process.
				proxy.Credentials = CredentialCache.DefaultCredentials;
				returnValue = proxy;
			}

			return returnValue;
		}

		private void MoveUpcomingDownload()
		{
			_downloadAction = DownloadAction.DownloadActionMove;

			ReportProgress(0, status_WaitingForMove);

			var src = _httpArguments.DestTempFile;

			var file = Path.Combine(_httpArguments.DestFinalDir, Path.GetFileName(src));
			
            // The existing target is deleted first because File.Move will not overwrite an
            // existing file.
            if (File.Exists(file))
            {
                File.Delete(file);
            }

            File.Move(src, file);
		}

		private void ExtractDownload()
		{
			_downloadAction = DownloadAction.DownloadActionUnzip;

			ReportProgress(0, status_WaitingForExtractor);
			
			var extractor = new SevenZip.SevenZipExtractor(_httpArguments.DestTempFile);
			
			try
			{
				extractor.ExtractArchive(_httpArguments.DestFinalDir);
			}
			finally
			{
				if (extractor != null)
				{
					extractor.Dispose();
				}
			}

			// Runs only if extraction did not throw, so a failed extraction leaves the temp file
			// in place.
			File.Delete(_httpArguments.DestTempFile);
		}

		private void DownloadProgressHandler(object sender, DownloadProgressChangedEventArgs e)
		{
			// Only updates when the byte count is a multiple of 10 or the download is complete.
			// For example, 4,090 updates but 4,091 does not, which thins out the reports.
			if (e.BytesReceived % 10 == 0 || e.BytesReceived == e.TotalBytesToReceive)
			{
				_totalBytesDownloaded = e.BytesReceived;

				resetStarusReport(e.TotalBytesToReceive);
			}
		}
		
		private void DownloadCompletedHandler(object sender, AsyncCompletedEventArgs e)
		{
			// The error is stored before the flag is set, so the polling loop sees it as soon as
			// it leaves the wait.
			_downloadError = e.Error;
			_downloadCompleted = true;
		}
		#endregion

     
    }
}
