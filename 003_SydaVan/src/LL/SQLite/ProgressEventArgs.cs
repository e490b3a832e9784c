using System;

namespace SydaVan.LL.SQLite
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int processed)
        {
            this.processed = processed;
        }

        /// <summary>
        /// This is a public writable field, so a handler can change the count that later handlers
        /// see.
        /// </summary>
        public int processed;
    }
}
