/*
 * Declares two progress payloads built from auto-properties. The Paf type has no base class and no
 * constructor. The parser type extends CYSALINStatusChangedEventArgs with file-position data.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    /// <summary>
    /// Every property starts at its default (null, 0 or false) until a caller sets it.
    /// </summary>
    public class CYSALINPafStatusChangedEventArgs
    {
        public string Message { get; set; }

        public int JobId { get; set; }

        public int Count { get; set; }

        public string PhaseDescription { get; set; }
        
        public int Phase { get; set; }

        public int Progress { get; set; }

        public int SortIndex { get; set; }
        public bool Cancelled { get; set; }
         public int FileIndex { get; set; }

        public int NumberFiles { get; set; }

    }

    /// <summary>
    /// Adds file name and file counts to the inherited phase, progress, sort index, cancel flag and
    /// total records.
    /// </summary>
    public class CYSALINParserStatusChangedEventArgs : CYSALINStatusChangedEventArgs
    {
        public int FileQty { get; set; }

        public string FileName { get; set; }

        public int FileIndex { get; set; }

        public int NumberFiles { get; set; }

        public CYSALINParserStatusChangedEventArgs() { }

        /// <summary>
        /// Inherited values are set through the base-class setters. TotalRecords is not a parameter
        /// and stays 0 unless set. The last argument, p, becomes Cancelled.
        /// </summary>
        public CYSALINParserStatusChangedEventArgs(string phaseDescription, int phase, int progress,
                                               int sortIndex, string fileName, int fileIndex, int fileQty, 
                                               int numberFiles, bool p)
        {
            this.PhaseDescription = phaseDescription;
            this.Phase = phase;
            this.Progress = progress;
            this.SortIndex = sortIndex;
            this.FileQty = fileQty;
            this.FileName = fileName;
            this.FileIndex = fileIndex;
            this.NumberFiles = numberFiles;
            this.Cancelled = p;

        }
    }
    
}
