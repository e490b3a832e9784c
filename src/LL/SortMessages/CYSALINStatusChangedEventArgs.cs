/*
 * Base payload for status events: phase description and number, progress, sort index, a cancel
 * flag and a 64-bit total record count. The empty constructor leaves everything at defaults so
 * callers can fill properties one by one. The parameterised one sets all six at once.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    public class CYSALINStatusChangedEventArgs : EventArgs
    {
        private string phaseDescription;
        private int phase;
        private int progress;
        private int sortIndex; 
        private bool cancelled;
        /// <summary>
        /// A long rather than int, so record totals above int.MaxValue (2,147,483,647) fit.
        /// </summary>
        private long totalRecords;

        public CYSALINStatusChangedEventArgs()
        {
           
        }

        /// <summary>
        /// Sets all six fields; the argument order matches the field declarations.
        /// </summary>
        public CYSALINStatusChangedEventArgs(string phaseDescription, int phase, int progress, int sortIndex,
                                         bool cancelled, long totalRecords)
        {
            this.phaseDescription = phaseDescription;
            this.phase = phase;
            this.progress = progress;
            this.sortIndex = sortIndex;
            this.cancelled = cancelled;
            this.totalRecords = totalRecords;
        }

        public string PhaseDescription
        {
            get { return phaseDescription; }
            set { phaseDescription = value; }
        }

        public int Phase
        {
            get { return phase; }
            set { phase = value; }
        }
        public int Progress
        {
            get { return progress; }
            set { progress = value; }
        }

        public int SortIndex
        {
            get { return sortIndex; }
            set { sortIndex = value; }
        }


        public bool Cancelled
        {
            get { return cancelled; }
            set { cancelled = value; }
        }

        public long TotalRecords
        {
            get => totalRecords;
            set => totalRecords = value;
        }
    }

    /// <summary>
    /// Carries one warning text; it mirrors CYSALINMessageEventArgs but is a separate type so
    /// handlers can tell the two apart.
    /// </summary>
    public class CYSALINWarningEventArgs : EventArgs
    {
        private string str;


        public CYSALINWarningEventArgs(string str)
        {
            this.str = str;
        }

        public string Str
        {
            get { return str; }
            set { str = value; }
        }


    }
}
