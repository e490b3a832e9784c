/*
 * Base EventArgs payload for sort-style status reports: phase text and number, progress, sort
 * index, cancellation and a record total. The fields are private, so derived payloads set them
 * through the public properties.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    public class CYSALINStatusChangedEventArgs : EventArgs
    {
        string _phaseDescription;
        int _phase;
        int _progress;
        int _sortIndex;
        bool _cancelled;
        /// <summary>
        /// Held as a long, so record counts above int.MaxValue still fit.
        /// </summary>
        long _totalRecords;
        public CYSALINStatusChangedEventArgs()
        {

        }
        /// <summary>
        /// The only constructor that sets TotalRecords. The parameterless one leaves every value
        /// null, 0 or false until properties are set.
        /// </summary>
        public CYSALINStatusChangedEventArgs(string phaseDescription, int phase, int progress, int sortIndex, bool cancelled, long totalRecords)
        {
            _phaseDescription = phaseDescription;
            _phase = phase;
            _progress = progress;
            _sortIndex = sortIndex;
            _cancelled = cancelled;
            _totalRecords = totalRecords;
        }
        public string PhaseDescription { get { return _phaseDescription; } set { _phaseDescription = value; } }
        public int Phase { get { return _phase; } set { _phase = value; } }
        public int Progress { get { return _progress; } set { _progress = value; } }
        public int SortIndex { get { return _sortIndex; } set { _sortIndex = value; } }
        public bool Cancelled { get { return _cancelled; } set { _cancelled = value; } }
        public long TotalRecords { get => _totalRecords; set => _totalRecords = value; }
    }
}
