/*
 * Plain mutable record of a match stage's status: phase, progress, current file and file counts,
 * cancellation, plus a message, job id and count. Unlike the other status payloads it does not
 * derive from EventArgs.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    public class CYSALINMatchStatusChangedEventArgs
    {
        public string Message { get; set; }
        public int JobId { get; set; }
        public int Count { get; set; }
        string _phaseDescription;
        int _phase;
        string _filename;
        public string PhaseDescription { get { return _phaseDescription; } set { _phaseDescription = value; } }
        public int Phase { get { return _phase; } set { _phase = value; } }
        int _progress;
        public int Progress { get => _progress; set => _progress = value; }
        bool _cancelled;
        public bool Cancelled { get => _cancelled; set => _cancelled = value; }
        int _fileIndex;
        public int FileIndex { get => _fileIndex; set => _fileIndex = value; }
        int _numberFiles;
        public int NumberFiles { get => _numberFiles; set => _numberFiles = value; }
        int _fileQty;
        public int FileQty { get => _fileQty; set => _fileQty = value; }
        public string Filename { get => _filename; set => _filename = value; }

        public CYSALINMatchStatusChangedEventArgs()
        {
        }
        /// <summary>
        /// Sets every field except Message, JobId and Count, which stay null and 0. Note the
        /// mapping: fileQuantity goes to FileQty and totalfiles to NumberFiles, so swapping those
        /// two arguments swaps the properties silently.
        /// </summary>
        public CYSALINMatchStatusChangedEventArgs(string phaseDescription, int phase, string filename, int fileIndex, int progress, int fileQuantity, int totalfiles, bool cancelled)
        {
            this._phaseDescription = phaseDescription;
            this._phase = phase;
            this._filename = filename;
            this._fileIndex = fileIndex;
            this._progress = progress;
            this._fileQty = fileQuantity;
            this._numberFiles = totalfiles;
            this._cancelled = cancelled;
        }
    }
}
