/*
 * Event argument classes that carry status from long-running jobs to handlers: match and PAF
 * progress, parser progress, plain messages and warnings. Each is only fields behind get/set
 * properties, so the code that raises an event fills the values and handlers read them; nothing
 * here checks ranges or keeps counts consistent. The parser arguments extend the general status
 * class, while the match and PAF classes stand alone with their own copies of the phase, progress
 * and cancel fields.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    /// <summary>
    /// Reports match progress for one job, with FileIndex, NumberFiles, FileQty and Filename
    /// describing the file being worked; all start at 0 or null.
    /// </summary>
    public class CYSALINMatchStatusChangedEventArgs
    {
        string msg;

        public string Message
        {
            get { return msg; }
            set { msg = value; }
        }
        int id;

        public int JobId
        {
            get { return id; }
            set { id = value; }
        }
        int cnt;

        public int Count
        {
            get { return cnt; }
            set { cnt = value; }
        }
        string ph;

        public string PhaseDescription
        {
            get { return ph; }
            set { ph = value; }
        }
        int phase;

        public int Phase
        {
            get { return phase; }
            set { phase = value; }
        }
        /// <summary>
        /// Progress is a plain int; no clamping to a percentage range happens here.
        /// </summary>
        int progress;

        public int Progress
        {
            get { return progress; }
            set { progress = value; }
        }
        /// <summary>
        /// Cancelled has a public setter, so any holder of the object can change it.
        /// </summary>
        bool cancelled;

        public bool Cancelled
        {
            get { return cancelled; }
            set { cancelled = value; }
        }
        int fi;

        public int FileIndex
        {
            get { return fi; }
            set { fi = value; }
        }
        int numberFiles;
        public int NumberFiles { get { return numberFiles; } set { numberFiles = value; } }
        int fileQty;
        /// <summary>
        /// FileQty and NumberFiles are separate counts, set independently; nothing here keeps them
        /// equal.
        /// </summary>
        public int FileQty { get { return fileQty; } set { fileQty = value; } }
        string fn;
        public string Filename { get { return fn; } set { fn = value; } }

    }



    public class CYSALINMessageEventArgs : EventArgs
    {
        string str;
        public string Str
        {
            get { return str; }
            set { str = value; }
        }

    }
    /// <summary>
    /// Same shape as the match arguments, with SortIndex in place of FileQty and Filename.
    /// </summary>
    public class CYSALINPafStatusChangedEventArgs
    {
        string msg;
        public string Message
        {
            get { return msg; }
            set { msg = value; }
        }
        int id;
        public int JobId
        {
            get { return id; }
            set { id = value; }
        }
        int cnt;
        public int Count
        {
            get { return cnt; }
            set { cnt = value; }
        }
        string ph;
        public string PhaseDescription
        {
            get { return ph; }
            set { ph = value; }
        }
        int phase;
        public int Phase
        {
            get { return phase; }
            set { phase = value; }
        }
        int progress;
        public int Progress
        {
            get { return progress; }
            set { progress = value; }
        }
        int so;
        public int SortIndex
        {
            get { return so; }
            set { so = value; }
        }
        bool cancelled;
        public bool Cancelled
        {
            get { return cancelled; }
            set { cancelled = value; }
        }
        int fi;
        public int FileIndex
        {
            get { return fi; }
            set { fi = value; }
        }
        int numberFiles;
        public int NumberFiles { get { return numberFiles; } set { numberFiles = value; } }
    }
    /// <summary>
    /// The parser arguments take phase, progress, sort index, cancellation and total records from
    /// CYSALINStatusChangedEventArgs.
    /// </summary>
    public class CYSALINParserStatusChangedEventArgs : CYSALINStatusChangedEventArgs
    {
        int fileQty;
        public int FileQty
        {
            get { return fileQty; }
            set { fileQty = value; }
        }
        string fn;
        /// <summary>
        /// Spelled FileName here but Filename in the match arguments, so code that reads either by
        /// name must use each class's own spelling.
        /// </summary>
        public string FileName
        {
            get { return fn; }
            set { fn = value; }
        }
        int fi;
        public int FileIndex { get { return fi; } set { fi = value; } }
        int numberFiles;
        public int NumberFiles { get { return numberFiles; } set { numberFiles = value; } }
    }
    public class CYSALINStatusChangedEventArgs : EventArgs
    {
        string ph;
        public string PhaseDescription
        {
            get { return ph; }
            set { ph = value; }
        }
        int phase;
        public int Phase
        {
            get { return phase; }
            set { phase = value; }
        }
        int progress;
        public int Progress
        {
            get { return progress; }
            set { progress = value; }
        }
        int so;
        public int SortIndex
        {
            get { return so; }
            set { so = value; }
        }
        bool cancelled;
        public bool Cancelled
        {
            get { return cancelled; }
            set { cancelled = value; }
        }
        /// <summary>
        /// A long, so a record total above int.MaxValue (2,147,483,647) still fits, unlike the int
        /// Count in the match and PAF arguments.
        /// </summary>
        long totalRecords;
        public long TotalRecords { get { return totalRecords; } set { totalRecords = value; } }

    }
    /// <summary>
    /// Holds the same single string as the message arguments but is a separate type, so a handler
    /// typed for one does not take the other.
    /// </summary>
    public class CYSALINWarningEventArgs : EventArgs
    {
        string str;
        public string Str
        {
            get { return str; }
            set { str = value; }
        }
    }
}
