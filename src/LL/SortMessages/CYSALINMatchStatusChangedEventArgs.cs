/*
 * Holds event data for match progress and one message text. Both classes are plain property bags.
 * CYSALINMatchStatusChangedEventArgs does not derive from EventArgs, while CYSALINMessageEventArgs
 * does.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    /// <summary>
    /// Status snapshot for a match run: a phase, its progress, the current file's position and
    /// whether the run was cancelled.
    /// </summary>
    public class CYSALINMatchStatusChangedEventArgs
    {

        private string strMessage;
        private int intJobId;
        private int intCount;
        private string strPhaseDescription;
        private string strFilename;
        private int phase;
        private int progress;
        private int fileIndex;
        private int fileQty;
        private int numberFiles;
        private bool cancelled;



        public CYSALINMatchStatusChangedEventArgs()
        {

        }

        /// <summary>
        /// Fills eight of the eleven fields. Message, JobId and Count keep their defaults (null, 0,
        /// 0) unless set afterwards. The argument order (filename before fileIndex, progress after)
        /// differs from the field order, so callers must match positions. fileQuantity goes to
        /// FileQty and totalfiles to NumberFiles.
        /// </summary>
        public CYSALINMatchStatusChangedEventArgs(string phaseDescription, int phase, string filename, int fileIndex, int progress, int fileQuantity, int totalfiles, bool cancelled)
        {

            this.strPhaseDescription = phaseDescription;
            this.phase = phase;
            this.strFilename = filename;
            this.progress = progress;
            this.fileIndex = fileIndex;
            fileQty = fileQuantity;
            numberFiles = totalfiles;
            this.cancelled = cancelled;
        }

        public string Message
        {
            get { return strMessage; }
            set { strMessage = value; }
        }

        public int JobId
        {
            get { return intJobId; }
            set { intJobId = value; }
        }

        public int Count
        {
            get { return intCount; }
            set { intCount = value; }
        }

        public string PhaseDescription
        {
            get { return strPhaseDescription; }
            set { strPhaseDescription = value; }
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

        public bool Cancelled
        {
            get { return cancelled; }
            set { cancelled = value; }
        }
        public int FileIndex
        {
            get { return fileIndex; }
            set { fileIndex = value; }
        }

        public int NumberFiles
        {
            get { return numberFiles; }
            set { numberFiles = value; }
        }

        /// <summary>
        /// FileQty and NumberFiles are separate values, set from separate constructor arguments.
        /// </summary>
        public int FileQty { get { return fileQty; } set { fileQty = value; } }

        public string Filename
        {
            get { return strFilename; }
            set { strFilename = value; }
        }

    }

    /// <summary>
    /// Wraps a single free-text message; Str is settable after construction.
    /// </summary>
    public class CYSALINMessageEventArgs : EventArgs
    {
        private string str;


        public CYSALINMessageEventArgs(string str)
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
