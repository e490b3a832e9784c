/*
 * Mutable record of a Paf stage's status: phase, progress, sort index, file position,
 * cancellation, and a message with job id and count.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    /// <summary>
    /// There is no explicit constructor, so callers set each property and any left unset stays
    /// null, 0 or false.
    /// </summary>
    public class CYSALINPafStatusChangedEventArgs
    {
        public string Message { get; set; }
        public int JobId { get; set; }
        public int Count { get; set; }
        string _phaseDescription;
        int _phase;
        int _progress;
        int _sortIndex;
        string _filename;
        int _fileIndex;
        int _numberFiles;
        public string PhaseDescription { get => _phaseDescription; set => _phaseDescription = value; }
        public int Phase { get => _phase; set => _phase = value; }
        public int Progress { get => _progress; set => _progress = value; }
        public int SortIndex { get => _sortIndex; set => _sortIndex = value; }
        bool _cancelled;
        public bool Cancelled { get => _cancelled; set => _cancelled = value; }
        public int FileIndex { get => _fileIndex; set => _fileIndex = value; }
        public int NumberFiles { get => _numberFiles; set => _numberFiles = value; }

    }
}
