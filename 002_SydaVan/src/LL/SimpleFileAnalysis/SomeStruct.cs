/*
 * Holds the outcome of analysing one file. On success that is the detected format, record count,
 * per-field maximum lengths, CSV separator and qualifier settings, record length, header record,
 * and guessed encoding with its confidence. On failure it is a result code and an error message.
 * Each constructor chains to this(), so any field it does not assign keeps its default value.
 */
using SydaVan.LL.kbCsv;
using System;
using System.Collections.Generic;
using System.Text;

namespace SydaVan.LL.SimpleFileAnalysis
{
    public struct SomeStruct
    {
        private Guid id;
        private long recs;
        private IList<int> maxLengths;
        private KBFileFormat format;
        private char csvFieldSeperator;
        private bool csvQualified;
        private char csvQualifier;
        private int recordLength;
        private HeaderRecord headerRecord;
        private FileAnalysisResult analysisResult;
        private string errorMessage;
        private Encoding encodingGuessed;
        private float encodingConfidence;

        public Guid ID
        {
            get { return id; }
            set { id = value; }
        }

        public long Records
        {
            get { return recs; }
            set { recs = value; }
        }

        public IList<int> MaxLengths
        {
            get { return maxLengths; }
            set { maxLengths = value; }
        }

        public KBFileFormat Format
        {
            get { return format; }
            set { format = value; }
        }

        public char CsvFieldSeperator
        {
            get { return csvFieldSeperator; }
            set { csvFieldSeperator = value; }
        }

        public Boolean CsvQualified
        {
            get { return csvQualified; }
            set { csvQualified = value; }
        }

        public char CsvQualifier
        {
            get { return csvQualifier; }
            set { csvQualifier = value; }
        }

        public int RecordLength
        {
            get { return recordLength; }
            set { recordLength = value; }
        }

        public HeaderRecord Fields
        {
            get { return headerRecord; }
            set { headerRecord = value; }
        }

        public FileAnalysisResult AnalysisResult
        {
            get { return analysisResult; }
            set { analysisResult = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public Encoding EncodingGuessed
        {
            get { return encodingGuessed; }
            set { encodingGuessed = value; }
        }

        public float EncodingConfidence
        {
            get { return encodingConfidence; }
            set { encodingConfidence = value; }
        }

        /// <summary>
        /// Success constructor: AnalysisResult is always set to AnalysedOK and ErrorMessage stays
        /// null. The parameter order differs from the field order, with records after format and
        /// hearderRecord near the end, so positional callers must follow this signature.
        /// </summary>
        public SomeStruct(Guid id, IList<int> maxLengths, KBFileFormat format, long records, char csvFieldSeperator, bool csvQualified, char csvQualifier, int recordLength, HeaderRecord hearderRecord, Encoding encodingGuessed, float encodingConfidence) : this()
        {
            this.id = id;
            // Only the list reference is stored, so later changes the caller makes to that list
            // show through MaxLengths.
            this.maxLengths = maxLengths;
            this.format = format;
            recs = records;
            this.csvFieldSeperator = csvFieldSeperator;
            this.csvQualified = csvQualified;
            this.csvQualifier = csvQualifier;
            this.recordLength = recordLength;
            headerRecord = hearderRecord;
            analysisResult = FileAnalysisResult.AnalysedOK;
            this.encodingGuessed = encodingGuessed;
            this.encodingConfidence = encodingConfidence;
        }

        /// <summary>
        /// General failure constructor: the caller chooses the result code. Every analysis field
        /// keeps its default, so Records is 0, RecordLength is 0, MaxLengths and Fields are null,
        /// and EncodingGuessed is null.
        /// </summary>
        public SomeStruct(Guid id, FileAnalysisResult analysisResult, string errorMessage) : this()
        {
            this.id = id;
            this.analysisResult = analysisResult;
            this.errorMessage = errorMessage;
        }

        /// <summary>
        /// I/O failure shortcut: it behaves like the general failure constructor with the result
        /// fixed to FileAnalysisResult.IOError.
        /// </summary>
        public SomeStruct(Guid id, string ioErrorMessage) : this()
        {
            this.id = id;
            analysisResult = FileAnalysisResult.IOError;
            this.errorMessage = ioErrorMessage;
        }
    }
}
