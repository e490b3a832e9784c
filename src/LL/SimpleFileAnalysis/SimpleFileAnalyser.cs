/*
 * Inspects a text input to decide whether it is fixed width or delimited, then gathers the record
 * count and per-field maximum lengths for that layout. Analyse drives the whole pass in order: an
 * optional scan for characters above code 255, a check whether the first lines share one length,
 * then either a fixed-width record count or delimiter detection followed by a field-length scan
 * through CsvReader. Each stage reads the same input from the start, so ResetReader rewinds
 * between stages. A StreamReader's stream must be seekable for this, while any other reader is
 * buffered as text at construction. Results are left in properties such as FileFormat,
 * FieldSeperator, Qualified, TotalRecords, MaximumFieldLenghts and the two header records, and
 * StatusChanged handlers can cancel the long scans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using SydaVan.LL.SortMessages;
using SydaVan.LL.kbCsv;
using SydaVan.IO.Writers;

namespace SydaVan.LL.SimpleFileAnalysis
{
    public class SimpleFileAnalyser
    {
        /// <summary>
        /// Only exposed through RecordsToDetermineDelimited; the scans in this class use
        /// RECORDS_TO_DETERMINE_DELIMITER instead.
        /// </summary>
        private const int RECORDS_TO_DETERMINE_DELIMITED = 1000;
        /// <summary>
        /// Caps both the delimiter histogram scan and the equal-length check at the first 1000
        /// lines; later lines do not affect either decision.
        /// </summary>
        private const int RECORDS_TO_DETERMINE_DELIMITER = 1000;
        /// <summary>
        /// Upper bound on the number of fields a delimited file may have; Analyse throws once the
        /// widest record has more.
        /// </summary>
        private const int MAX_NON_FXD_FIELDS = 655;
        /// <summary>
        /// A delimited field longer than this after the qualified scan makes Analyse rescan the
        /// input with qualifiers turned off.
        /// </summary>
        private const int MAX_QUALIFIED_FIELD_LENGTH = 1000;

        /// <summary>
        /// Both flags start true, so by default a non-1252 input with any character above code 255
        /// makes Analyse throw before any layout is decided.
        /// </summary>
        private bool m_checkForUnicode = true;
        private bool m_rejectUnicode = true;
        /// <summary>
        /// Holds 1-based line numbers of lines with such characters, filled only when rejection is
        /// off. No shown code clears it, so repeated checks on one instance accumulate.
        /// </summary>
        private List<int> m_unicodeRecNums = new List<int>();
        private List<string> m_unicodeExamples = new List<string>();

        /// <summary>
        /// Code page 1252 makes CheckForUnicodeData skip its scan. Only the encoding-taking
        /// constructors replace it, so FromCsvString and the TextReader constructor keep it.
        /// </summary>
        private Encoding m_encoding = Encoding.GetEncoding(1252);

        public int RecordsToDetermineDelimited { get { return RECORDS_TO_DETERMINE_DELIMITED; } }
        public int RecordsToDetermineDelimiter { get { return RECORDS_TO_DETERMINE_DELIMITER; } }

        public bool CheckForUnicode { set { m_checkForUnicode = value; } }
        public List<int> UnicodeRecNums { get { return m_unicodeRecNums; } }
        public string UnicodeRejectsFilename {set { m_unicodeRejectsFilename = value; }}
        public List<string> UnicodeExamples { get { return m_unicodeExamples; } }
        public bool RejectUnicode { set { m_rejectUnicode = value; } }

        private TextReader m_reader;
        /// <summary>
        /// Whole text of a non-StreamReader input, read once at construction so ResetReader can
        /// start a fresh StringReader over it; stays null for a StreamReader.
        /// </summary>
        private string m_bufferedText;
        private string m_unicodeRejectsFilename;

        /// <summary>
        /// Candidate separators for DetectDelimiter, in the order used to break ties. The
        /// constructor replaces any contents with pipe, comma, tab and asterisk, and a caller may
        /// change the list before Analyse.
        /// </summary>
        public List<char> _possibleDelimiters = new List<char>();
        private KBFileFormat m_fileFormat;

        private long m_totalRecords;
        private IList<int> m_maxFieldLengths;
        /// <summary>
        /// Default separator and qualifier settings. Analyse overwrites the separator for delimited
        /// input and may clear Qualified, while Qualifier is passed to CsvReader unchanged.
        /// </summary>
        private char m_fieldSeperator = ',';
        private char m_qualifier = '"';
        private bool m_qualified = true;
        /// <summary>
        /// Set only when Analyse finds fixed width, to the length of the first line.
        /// </summary>
        private int m_recordLength;

        public char FieldSeperator
        {
            get { return m_fieldSeperator; }
            set { m_fieldSeperator = value; }
        }

        public bool Qualified
        {
            get { return m_qualified; }
            set { m_qualified = value; }
        }

        public char Qualifier
        {
            get { return m_qualifier; }
            set { m_qualifier = value; }
        }

        public KBFileFormat FileFormat
        {
            get { return m_fileFormat; }
            set { m_fileFormat = value; }
        }

        public long TotalRecords
        {
            get { return m_totalRecords; }
            set { m_totalRecords = value; }
        }

        public IList<int> MaximumFieldLenghts
        {
            get { return m_maxFieldLengths; }
            set { m_maxFieldLengths = value; }
        }

        public int RecordLength
        {
            get { return m_recordLength; }
            set { m_recordLength = value; }
        }

        private HeaderRecord _hRecord;

        public HeaderRecord HeaderRecord
        {
            get { return _hRecord; }
            set { _hRecord = value; }
        }
        /// <summary>
        /// Lengths here ignore the first record, while HeaderRecord includes it; see
        /// GetMaxFieldLengths.
        /// </summary>
        private HeaderRecord _hRecordData;

        public HeaderRecord HeaderRecordData
        {
            get { return _hRecordData; }
            set { _hRecordData = value; }
        }

        /// <summary>
        /// Builds an analyser over text in memory. The text is buffered through the TextReader
        /// constructor and the 1252 default encoding is kept, so no character scan runs.
        /// </summary>
        static public SimpleFileAnalyser FromCsvString(string csv)
        {
            if (csv==null)
                    throw new ArgumentException("Csv cannot be null");

            return new SimpleFileAnalyser(new StringReader(csv));
        }

        #region Constructors
        public SimpleFileAnalyser(Stream stream)
            : this(stream, Encoding.Default)
        { }

        public SimpleFileAnalyser(string path)
            : this(path, Encoding.Default)
        { }

        /// <summary>
        /// Passes a StreamReader, so later rewinds seek the given stream, which must therefore
        /// support seeking.
        /// </summary>
        public SimpleFileAnalyser(Stream stream, Encoding encoding)
            : this(new StreamReader(stream, encoding))
        {
            m_encoding = encoding;
        }

        public SimpleFileAnalyser(string path, Encoding encoding)
            : this(new StreamReader(path, encoding))
        {
            m_encoding = encoding;
        }

        /// <summary>
        /// Any reader other than a StreamReader is drained here into m_bufferedText because it
        /// cannot be rewound. A StreamReader is kept as it is and rewound by seeking.
        /// </summary>
        public SimpleFileAnalyser(TextReader reader)
        {
            m_reader = reader;
            if (reader != null && !(reader is StreamReader))
            {
                m_bufferedText = reader.ReadToEnd();
                m_reader = new StringReader(m_bufferedText);
            }
            _possibleDelimiters.Clear();
            _possibleDelimiters.Add('|');
            _possibleDelimiters.Add(',');
            _possibleDelimiters.Add('\t');
            _possibleDelimiters.Add('*');
        }
        #endregion

        #region event Status Changed
        public event AnalysisStatusChangedEventHandler StatusChanged;

        /// <summary>
        /// The handler receives userCancelled by reference; setting it true is how
        /// GetMaxFieldLengths and GetTotalRecords learn to stop.
        /// </summary>
        protected virtual void OnStatusChangedEvent(CYSALINStatusChangedEventArgs e, ref bool userCancelled)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, e, ref userCancelled);
            }
        }

        /// <summary>
        /// Wraps the status text, the passed frequency value and a record count into event args;
        /// the remaining args are zero and the current cancel flag.
        /// </summary>
        private void OnStatusChanged(string status,
            int statusUpdateFrequency, int totalRecs, ref bool userCancelled)
        {
            CYSALINStatusChangedEventArgs e = new CYSALINStatusChangedEventArgs(status, statusUpdateFrequency, totalRecs, 0, userCancelled, 0L);
            OnStatusChangedEvent(e, ref userCancelled);
        }
        #endregion

        /// <summary>
        /// Counts occurrences of the separator in one line and adds one to the histogram bucket for
        /// that count; for example "a,b,c" with a comma adds one to counts[2].
        /// </summary>
        private void CountAllDelimiters(string rec, char separator, int[] counts)
        {
            string p = default(string);
            int z = default(int);
            int w = 0;
            p = rec;
            for (z = 0; z <= p.Length - 1; z++)
            {
                if (p[z] == separator)
                    w = w + 1;
            }
            counts[w] = counts[w] + 1;
        }

        /// <summary>
        /// Picks the separator whose most common per-line count is high relative to how many
        /// different per-line counts it shows, over at most the first 1000 lines. For example, 100
        /// lines each with 4 commas give counts[4]=100, mode 4 and one distinct count, so the score
        /// is 4, while a pipe absent from all lines scores 0. If 90 lines had 4 commas and 10 had
        /// 5, the comma score would drop to 4 over 2, or 2. Reading starts at the reader's current
        /// position, so the caller rewinds first.
        /// </summary>
        private char DetectDelimiter()
        {
            List<int[]> counts = default(List<int[]>);
            List<int> maxCount = default(List<int>);
            List<int> appear = default(List<int>);
            int x = default(int);
            string t = default(string);
            bool userCancelled = false;
            OnStatusChanged("Finding current delimiter", 11, 0, ref userCancelled);
            #region Initialise counters
            counts = new List<int[]>();
            maxCount = new List<int>();
            appear = new List<int>();
            int[] count = null;
            foreach (char c in _possibleDelimiters)
            {
                // One histogram per candidate, indexed by how many times the separator appears on
                // a line.
                count = new int[9999]; //9999 is max counts...
                {
                    int withBlock = 0;
                    for (withBlock = 0; withBlock <= count.Length - 1; withBlock++)
                    {
                        count[withBlock] = 0;
                    }
                }
                counts.Add(count);
                // -1 marks that no bucket has been chosen yet for this candidate.
                maxCount.Add(-1);
                appear.Add(0);
            }
            #endregion

            #region count the delimiters
            t = m_reader.ReadLine();
            for (x = 0; x <= _possibleDelimiters.Count - 1; x++)
            {
                CountAllDelimiters(t, _possibleDelimiters[x], counts[x]);
            }
            if (t == null)
            {
                throw new ArgumentException("Streamreader Counted Zero Lines");
            }

            // x counts lines read. The first line is already counted, so the loop stops once 1000
            // lines have been tallied.
            x = 1;
            t = m_reader.ReadLine();
            while (!(t == null))
            {
                x = x + 1;
                for (int idx = 0; idx <= _possibleDelimiters.Count - 1; idx++)
                {
                    CountAllDelimiters(t, _possibleDelimiters[idx], counts[idx]);
                }
                if (x == RecordsToDetermineDelimiter)
                    break;
                t = m_reader.ReadLine();
            }
            #endregion

            #region find the maximum frequency
            for (int lineCount = 0; lineCount <= _possibleDelimiters.Count - 1; lineCount++)
            {
                for (int colCount = 0; colCount <= counts[lineCount].Length - 1; colCount++)
                {
                    // This looks at each separator count and keeps the count itself (the histogram
                    // index) that occurred on the most lines, so the result is the most frequent
                    // per-line separator count.
                    if (maxCount[lineCount] < 0 || counts[lineCount][colCount] > counts[lineCount][maxCount[lineCount]])
                        maxCount[lineCount] = colCount;
                    // appear ends as the number of distinct per-line counts seen, e.g. 2 if lines
                    // show either 4 or 5 commas.
                    if (counts[lineCount][colCount] > 0)
                        appear[lineCount] = appear[lineCount] + 1;
                }
            }
            #endregion

            #region Find Avergae Delimiter
            int idpos = -1;
            double avappear = -1;
            for (int ct = 0; ct <= _possibleDelimiters.Count - 1; ct++)
            {
                if (appear[ct] > 0)
                {
                    // The count is cast to double, so the division keeps its fraction. For
                    // example, a top count of 7 over 2 distinct counts gives 3.5; a tie keeps the
                    // earlier entry in _possibleDelimiters.
                    double avg = (double)maxCount[ct] / appear[ct];
                    if (avg > avappear)
                    {
                        idpos = ct;
                        avappear = avg;
                    }
                }
            }
            if (idpos == -1)
                return ',';
            #endregion

            return _possibleDelimiters[idpos];
        }

        /// <summary>
        /// A StreamReader is rewound over its seekable stream; DiscardBufferedData must follow the
        /// seek, or already-buffered text would be read again. Any other reader, such as the one
        /// FromCsvString builds, is read again from the text kept at construction.
        /// </summary>
        private void ResetReader()
        {
            var streamReader = this.m_reader as StreamReader;
            if (streamReader == null)
            {
                m_reader = new StringReader(m_bufferedText);
                return;
            }
            streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
            streamReader.DiscardBufferedData();
        }

        /// <summary>
        /// Reads every record through the given CsvReader, growing both header length lists to the
        /// widest record and keeping per-column maxima. HeadersRecord takes all records, while
        /// HeadersRecordData skips the first, which lets a header line be told apart. For example,
        /// a header Name,Age with rows Bob,42 and Alexandra,7 gives [9,3] and [9,2].
        /// </summary>
        public IList<int> GetMaxFieldLengths(CsvReader reader, out long records)
        {
            bool userCancelled = false;
            OnStatusChanged(@"Scanning Fields to Determine Maximum Field Lengths", 10, 0, ref userCancelled);
            DataRecord dr = default(DataRecord);
            int fieldcount = 0;
            if (reader.HeadersRecordData == null)
            {
                reader.HeadersRecordData = new HeaderRecord();
            }
            if (reader.HeadersRecord == null)
            {
                reader.HeadersRecord = new HeaderRecord();
            }
            // Zeroes lengths already present so a reused header starts from nothing.
            for (int i = 0; i <= reader.HeadersRecord.FieldLengths.Count - 1; i++)
            {
                reader.HeadersRecord.FieldLengths[i] = 0;
                reader.HeadersRecordData.FieldLengths[i] = 0;
            }
            // Whitespace is kept so leading and trailing spaces count toward field lengths.
            reader.PreserveLeadingWhiteSpace = true;
            reader.PreserveTrailingWhiteSpace = true;
            dr = reader.ReadDataRecord();
            fieldcount = 0;
            while (dr != null)
            {
                fieldcount = fieldcount + 1;
                // A record with more fields than seen so far adds zero entries to both lists, so
                // rows of uneven width are handled.
                while (dr.Fields.Count > reader.HeadersRecord.FieldLengths.Count)
                {
                    reader.HeadersRecord.FieldLengths.Add(0);
                    reader.HeadersRecordData.FieldLengths.Add(0);
                }
                for (int i = 0; i <= dr.Fields.Count - 1; i++)
                {
                    int fieldLength = dr.Fields[i].Length;
                    if (fieldLength > reader.HeadersRecord.FieldLengths[i])
                        reader.HeadersRecord.FieldLengths[i] = fieldLength;
                    if ((fieldcount > 1) && (fieldLength > reader.HeadersRecordData.FieldLengths[i]))
                        reader.HeadersRecordData.FieldLengths[i] = fieldLength;
                }
                // Every 25000 records the handler is asked for progress; if it sets userCancelled,
                // the reader is closed and an exception ends the scan.
                if (fieldcount % 25000 == 0)
                {
                    OnStatusChanged(@"Scanning Fields to Determine Maximum Field Lengths", 10, fieldcount, ref userCancelled);
                    if (userCancelled)
                    {
                        reader.Close();
                        throw new Exception("Failure reading record");
                    }
                }
                dr = reader.ReadDataRecord();
            }
            // records receives the number of records read, first line included.
            records = fieldcount;
            _hRecordData = reader.HeadersRecordData;
            return reader.HeadersRecord.FieldLengths;
        }


        /// <summary>
        /// Counts records only. It accepts Xsv or Fxd and throws for any other format before
        /// reading, and cancellation works as in GetMaxFieldLengths.
        /// </summary>
        public long GetTotalRecords(CsvReader reader, KBFileFormat fileformat)
        {
            bool userCancelled = false;
            OnStatusChanged("Counting number of records in input", 12, 0, ref userCancelled);
            DataRecord dr = default(DataRecord);
            bool flag = (fileformat == SydaVan.LL.kbCsv.KBFileFormat.Xsv) | (fileformat == SydaVan.LL.kbCsv.KBFileFormat.Fxd);
            if (!flag)
            {
                throw new ArgumentException(string.Format("fileformat is {0}", fileformat));
            }

            reader.PreserveLeadingWhiteSpace = true;
            reader.PreserveTrailingWhiteSpace = true;
            dr = reader.ReadDataRecord();
            int recordCount = 0;
            while (dr != null)
            {
                recordCount = recordCount + 1;
                dr = reader.ReadDataRecord();
                if (recordCount % 25000 == 0)
                {
                    OnStatusChanged("Counting number of records in input", 12, recordCount, ref userCancelled);
                    if (userCancelled)
                    {
                        reader.Close();
                        throw new Exception("Record count failure at record");
                    }
                }
            }
            return recordCount;
        }

        /// <summary>
        /// Reports true when the first line and every following line up to the 1000th share one
        /// length, which Analyse takes to mean fixed width; a one-line file therefore also counts
        /// as fixed width. largestVal is the first line's length. Empty input throws, and otherwise
        /// the reader is rewound before returning.
        /// </summary>
        private bool DetermineRecordLength(out int largestVal)
        {
            string record = this.m_reader.ReadLine();
            if (record == null)
            {
                throw new ArgumentException("Performing Fixed Width Analysis, stream reader has no record");
            }

            int rowlength = record.Length;
            largestVal = rowlength;
            int count = 1;
            // lError is true for equal lengths and turns false at the first mismatch.
            bool lError = true;
            record = this.m_reader.ReadLine();
            while (record != null)
            {
                count = count + 1;
                if (rowlength != record.Length)
                {
                    lError = false;
                    break;
                }

                if (count == RecordsToDetermineDelimiter)
                    break;
                record = this.m_reader.ReadLine();
            }
            ResetReader();
            return lError;
        }

        /// <summary>
        /// Runs the stages in a fixed order. Each stage that reads the input rewinds it afterwards,
        /// so the next one starts from the beginning.
        /// </summary>
        public void Analyse()
        {
            bool userCancelled = false;
            OnStatusChanged("Analysing input file", 13, 0, ref userCancelled);
            CheckForUnicodeData();

            int len = default(int);
            bool isValid = DetermineRecordLength(out len);
            if (isValid)
            {
                RecordLength = len;
            }

            // Fixed width is treated as one field spanning the whole line, so the field length
            // list holds only the record length.
            if (isValid)
            {
                m_fileFormat = SydaVan.LL.kbCsv.KBFileFormat.Fxd;
                ResetReader();
                CsvReader fixedReader = new CsvReader(m_reader, KBFileFormat.Fxd);
                fixedReader.HeadersRecord = new HeaderRecord();
                fixedReader.HeadersRecord.Fields.Add("");
                fixedReader.HeadersRecord.FieldLengths.Add(m_recordLength);
                m_maxFieldLengths = new List<int>();
                m_maxFieldLengths.Add(m_recordLength);
                m_totalRecords = GetTotalRecords(fixedReader, SydaVan.LL.kbCsv.KBFileFormat.Fxd);
                HeaderRecord = fixedReader.HeadersRecord;
                return;
            }

            // Delimited input needs a rewound reader for both the delimiter scan and the
            // field-length scan.
            m_fileFormat = SydaVan.LL.kbCsv.KBFileFormat.Xsv;
            ResetReader();
            m_fieldSeperator = DetectDelimiter();
            ResetReader();
            CsvReader temp = new CsvReader(m_reader);
            temp.FieldDelimiter = m_fieldSeperator;
            temp.Qualified = m_qualified;
            temp.QualifierCharacter = m_qualifier;
            temp.HeadersRecord = new HeaderRecord();
            temp.HeadersRecordData = new HeaderRecord();
            m_maxFieldLengths = GetMaxFieldLengths(temp, out m_totalRecords);
            HeaderRecord = temp.HeadersRecord;
            HeaderRecordData = temp.HeadersRecordData;
            // The field count limit is checked on the qualified scan, before any unqualified
            // rescan.
            if (m_maxFieldLengths.Count > MAX_NON_FXD_FIELDS)
            {
                throw new ArgumentException(string.Format("Field length exceeds maximum fixed width length Fld:{0}", m_maxFieldLengths.Count));
            }

            foreach (int fieldLength in m_maxFieldLengths)
            {
                // The rescan replaces the lengths, total and headers, and Qualified stays false
                // afterwards.
                if (fieldLength > MAX_QUALIFIED_FIELD_LENGTH)
                {
                    m_qualified = false;
                    ResetReader();
                    CsvReader unqualifiedReader = new CsvReader(m_reader);
                    unqualifiedReader.FieldDelimiter = m_fieldSeperator;
                    unqualifiedReader.Qualified = m_qualified;
                    unqualifiedReader.QualifierCharacter = m_qualifier;
                    // No HeadersRecordData is set here; GetMaxFieldLengths creates one when it is
                    // null.
                    unqualifiedReader.HeadersRecord = new HeaderRecord();
                    m_maxFieldLengths = GetMaxFieldLengths(unqualifiedReader, out m_totalRecords);
                    HeaderRecord = unqualifiedReader.HeadersRecord;
                    HeaderRecordData = unqualifiedReader.HeadersRecordData;
                    break;
                }
            }

            // This final check runs on whichever scan's lengths remain, against
            // DbfWriter.MAX_FIELD_LENGTH.
            for (int i = 0; i < m_maxFieldLengths.Count; i++)
            {
                if (m_maxFieldLengths[i] > DbfWriter.MAX_FIELD_LENGTH)
                {
                    throw new ArgumentException(string.Format("Field length exceeds maximum fixed width length Position:{0} Size:{1} Max:{2}", i, m_maxFieldLengths[i], DbfWriter.MAX_FIELD_LENGTH));
                }
            }
        }

        /// <summary>
        /// Closes the current reader; for buffered text that is the latest StringReader made by
        /// ResetReader.
        /// </summary>
        public void CloseInput()
        {
            m_reader.Close();
        }

        /// <summary>
        /// Runs only when enabled and when the encoding is not code page 1252, and it scans every
        /// line, not just the first 1000. With rejection on, the first line holding a character
        /// above 255 throws. Otherwise each such line's number is stored, the line is appended to
        /// the rejects file, and the first three such lines are kept as examples. Empty input
        /// throws, and the reader is rewound afterwards.
        /// </summary>
        public void CheckForUnicodeData()
        {
            if (m_checkForUnicode == false)
            {
                return;
            }

            if (m_encoding.CodePage != 1252)
            {
                int recNum = 0;
                var s = m_reader.ReadLine();
                if (s == null)
                {
                    throw new NullReferenceException("Unexpected End Of File");
                }

                while (s != null)
                {
                    recNum++;
                    if (ContainsUnicodeCharacter(s))
                    {
                        if (m_rejectUnicode)
                        {
                            throw new ArgumentException(string.Format("{0} contains a unicode character {1}", s, "which has machine precision greater than 1"));
                        }
                        m_unicodeRecNums.Add(recNum);
                        // The rejects file is opened in append mode and closed for each matching
                        // line, so earlier contents are kept.
                        using (StreamWriter sw = File.AppendText(m_unicodeRejectsFilename))
                        {
                            sw.WriteLine(s);
                        }

                        // Count is taken after the add, so only the first three matching lines
                        // become examples.
                        if (m_unicodeRecNums.Count() < 4)
                        {
                            m_unicodeExamples.Add(s);
                        }

                    }
                    s = m_reader.ReadLine();
                }
                ResetReader();
            }
        }

        /// <summary>
        /// Returns true when any character's code exceeds 255, i.e. lies outside the first 256 code
        /// points; an empty string gives false.
        /// </summary>
        public bool ContainsUnicodeCharacter(string input)
        {
            const int MaxAnsiCode = 255;
            return input.Any(c => c > MaxAnsiCode);
        }
    }
}
