/*
 * Extends the general sort status payload with the current file's name, its index, a file quantity
 * and a total number of files.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    public class CYSALINParserStatusChangedEventArgs : CYSALINStatusChangedEventArgs
    {
        string _fileName;
        public string FileName { get { return _fileName; } set { _fileName = value; } }

        int _fileIndex;
        public int FileIndex { get => _fileIndex; set => _fileIndex = value; }
        int _fileQty;
        public int FileQty { get => _fileQty; set => _fileQty = value; }

        int _numberFiles;

        public int NumberFiles { get => _numberFiles; set => _numberFiles = value; }

        public CYSALINParserStatusChangedEventArgs()
        {

        }
        /// <summary>
        /// The inherited values go through the base class's public setters because its fields are
        /// private. TotalRecords has no parameter here and stays 0, and p becomes Cancelled.
        /// </summary>
        public CYSALINParserStatusChangedEventArgs(string phaseDescription, int phase, int progress, int sortIndex, string fileName, int fileIndex, int fileQty, int numberFiles,  bool p)
        {
            PhaseDescription = phaseDescription;
            Phase = phase;
            Progress = progress;
            SortIndex = sortIndex;
            _fileName = fileName;
            _fileIndex = fileIndex;
            _fileQty = fileQty;
            _numberFiles = numberFiles;

            Cancelled = p;
        }
    }
}
