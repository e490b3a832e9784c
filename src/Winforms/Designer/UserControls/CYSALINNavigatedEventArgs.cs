/*
 * Carries a record number and its DataRecord row as the payload of a navigation event.
 */
using System;
using SydaVan.LL.kbCsv;

namespace SydaVan.Winforms.Designer.UserControls
{
    public class CYSALINNavigatedEventArgs : EventArgs
    {
        private long currentRecordNumber;
        private DataRecord row;

        /// <summary>
        /// Both values stay writable after construction, so a handler can change what later
        /// handlers see.
        /// </summary>
        public CYSALINNavigatedEventArgs(long recordNumber, DataRecord row)
        {
            this.currentRecordNumber = recordNumber;
            this.Row = row;
        }

        public DataRecord Row
        {
            get { return row; }
            set { row = value; }
        }

        public long CurrentRecordNumber
        {
            get { return currentRecordNumber; }
            set { currentRecordNumber = value; }
        }
    }
}
