/*
 * Holds the outcome of analysing one file, keyed by a Guid. It carries either the full
 * measurements (record count, field lengths, CSV settings, header fields and guessed encoding) or
 * an error result with a message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.LL.kbCsv;
using SydaVan.LL.SortMessages;
using System.Data.SqlClient;
using System.Data.SQLite;
using SydaVan.Core.Indexes;

namespace SydaVan.LL.SimpleFileAnalysis
{
	public struct SomeStruct
	{
        public Guid ID { get; set; }
        public long Records { get; set; }
        public IList<int> MaxLengths { get; set; }
        public KBFileFormat Format { get; set; }
        public char CsvFieldSeperator { get; set; }
        public bool CsvQualified { get; set; }
        public char CsvQualifier { get; set; }
        /// <summary>
        /// Stored as given; it is not recomputed from MaxLengths.
        /// </summary>
        public int RecordLength { get; set; }
        public HeaderRecord Fields { get; set; }
        public FileAnalysisResult AnalysisResult { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Only the success constructor sets these two; the error constructors leave them null and
        /// 0.
        /// </summary>
        public Encoding EncodingGuessed { get; set; }
        public float EncodingConfidence { get; set; }

        /// <summary>
        /// Success constructor: AnalysisResult is always AnalysedOK and ErrorMessage stays null.
        /// Chaining to this() zeroes every auto-property before the assignments.
        /// </summary>
        public SomeStruct(Guid id, IList<int> maxLengths, KBFileFormat format, long records, char csvFieldSeperator, bool csvQualified, char csvQualifier, int recordLength, HeaderRecord hearderRecord, Encoding encodingGuessed, float encodingConfidence) : this()
        {
            this.ID               = id;
            this.Records          = records;
            this.MaxLengths       = maxLengths;
            this.Format           = format;
            this.CsvFieldSeperator= csvFieldSeperator;
            this.CsvQualified     = csvQualified;
            this.CsvQualifier     = csvQualifier;
            this.RecordLength     = recordLength;
            this.Fields           = hearderRecord;
            this.AnalysisResult   = FileAnalysisResult.AnalysedOK;
            this.EncodingGuessed  = encodingGuessed;
            this.EncodingConfidence=encodingConfidence;
        }

        /// <summary>
        /// IO-failure constructor: only ID, result and message are set, so Records is 0 and
        /// MaxLengths and Fields are null.
        /// </summary>
        public SomeStruct(Guid id, String ioErrorMessage) : this()
        {
            ID = id;
            AnalysisResult = FileAnalysisResult.IOError;
            ErrorMessage = ioErrorMessage;
        }

        /// <summary>
        /// Lets the caller choose any result value to go with the message; the measurement
        /// properties stay at their defaults.
        /// </summary>
        public SomeStruct(Guid id, FileAnalysisResult analysisResult, String errorMessage) : this()
        {
            this.ID = id;
            this.AnalysisResult = analysisResult;
            this.ErrorMessage = errorMessage;
        }
    }
}
