/*
 * Works out the layout of delimited or fixed-length text: record length or field separator,
 * per-column maximum lengths, header lengths and record count. Analyse drives the work in passes
 * over one input: CheckForUnicodeData, then the equal-length line test, then either a fixed-length
 * record count or delimiter detection followed by CsvReader-based length gathering. Between passes
 * the input is rewound through ResetStreamPosition, so a StreamReader source needs a seekable
 * stream, while other readers are buffered into a string at construction. Progress goes out
 * through StatusChanged, whose handlers can set the ref cancel flag; the length and count loops
 * throw DDTUserCancelledException when they see it set. The results are left in public properties
 * such as FileFormat, FieldSeperator, MaximumFieldLenghts and TotalRecords.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using SydaVan.LL.SortMessages;
using SydaVan.LL.kbCsv;
using SydaVan.DataTools.FormatFixer;
using SydaVan.IO.Writers;

namespace SydaVan.LL.SimpleFileAnalysis
{
    /// <summary>
    /// Each step reads the input from wherever the reader stands, and the steps rewind it between
    /// passes, so properties such as TotalRecords and MaximumFieldLenghts hold analysed values only
    /// after Analyse returns.
    /// </summary>
    public class SimpleFileAnalyser
    {
        #region Constructor
        /// <summary>
        /// Constructs a SimpleFileAnalyser class
        /// </summary>
        /// <param name="csv">The CSV text to Analyse</param>
        public static SimpleFileAnalyser FromCsvString(string csv)
        {
            // A null string is rejected with an ArgumentException whose message is the parameter
            // name. An empty string is accepted, then fails in Analyse with FileSizeCheckException
            // when the equal-length check finds no first line.
            if(csv == null) throw new ArgumentException("csv");
            // A StringReader is not a StreamReader, so the TextReader constructor copies its text
            // into bufferedText. The encoding stays at the 1252 default, which makes
            // CheckForUnicodeData skip its scan.
            return new SimpleFileAnalyser(new StringReader(csv));
        }

        /// <summary>
        /// Constructs a SimpleFileAnalyser class
        /// </summary>
        /// <param name="reader">The Stream to Analyse</param>
        public SimpleFileAnalyser(Stream reader): this(reader, UTF8Encoding.UTF8)
        {
        }

        /// <summary>
        /// Constructs a SimpleFileAnalyser class
        /// </summary>
        /// <param name="path">File to analyse</param>
        public SimpleFileAnalyser(string path): this(path, UTF8Encoding.UTF8)
        {
        }

        /// <summary>
        /// Constructs a SimpleFileAnalyser class
        /// </summary>
        /// <param name="stream">The Stream to Analyse</param>
        /// <param name="encoding">The encoding of the data</param>
        public SimpleFileAnalyser(Stream stream, Encoding encoding): this(new StreamReader(stream, encoding))
        {
            // Assigned after the chained constructor has run. The encoding is read only by
            // CheckForUnicodeData, so any code page other than 1252, the UTF-8 default included,
            // turns that scan on.
            this.encoding = encoding;
        }

        /// <summary>
        /// Constructs a SimpleFileAnalyser class
        /// </summary>
        /// <param name="path">File to analyse</param>
        /// <param name="encoding">The encoding of the data</param>
        public SimpleFileAnalyser(string path, Encoding encoding): this(new StreamReader(path, encoding))
        {
            this.encoding = encoding;
        }

        /// <summary>
        /// Constructs a SimpleFileAnalyser class
        /// </summary>
        /// <param name="reader">The TextReader to Analyse</param>
        public SimpleFileAnalyser(TextReader reader)
        {
            this.reader = reader;
            // Only a StreamReader can be rewound by seeking its base stream, so any other
            // TextReader is read to the end once and replaced by a StringReader over the copy;
            // ResetStreamPosition later builds a fresh StringReader from the same text for each
            // pass.
            if (reader != null && !(reader is StreamReader))
            {
                bufferedText = reader.ReadToEnd();
                this.reader = new StringReader(bufferedText);
            }
            // Fills _possibleDelimiters in the order that breaks ties in AnalyseDelimiters;
            // callers can edit the public list between construction and Analyse.
            this.InitializePossibleDelimiters();
        }
        #endregion

        #region Member Variables
        private TextReader reader;
        private string bufferedText;

        /// <summary>
        /// Upper bound on lines read by CheckRecordsHaveConsistantFieldSeperator; a file whose
        /// first 1000 lines all share one length is classed as fixed length even if later lines
        /// differ.
        /// </summary>
        private const int numberOfRecordsToCheckToDetermineIfDelimited = 1000;
        /// <summary>
        /// Upper bound on lines tallied by AnalyseDelimiters, the first line included.
        /// </summary>
        private const int numberOfRecordsToCheckToDetermineIfDelimiter = 1000;
        /// <summary>
        /// Column ceiling checked in Analyse after the qualified length pass; a file with more
        /// columns fails with FileSizeCheckException.
        /// </summary>
        private const int MAX_FIELD_COUNT = 655;

        public int RecordsToDetermineDelimited
        {
            get { return numberOfRecordsToCheckToDetermineIfDelimited; }
        }

        public int RecordsToDetermineDelimiter
        {
            get { return numberOfRecordsToCheckToDetermineIfDelimiter; }
        }

        /// <summary>
        /// When true, the first line holding a character above code 255 makes CheckForUnicodeData
        /// throw UnicodeException; when false, such lines are logged and counted instead.
        /// </summary>
        private bool rejectUnicode = true;
        public bool CheckForUnicode { set{ checkForUnicode = value; } }

        /// <summary>
        /// Setting CheckForUnicode to false skips CheckForUnicodeData entirely, so neither
        /// UnicodeException nor writes to the rejects file can happen.
        /// </summary>
        private bool checkForUnicode = true;
        /// <summary>
        /// One-based line numbers of each flagged line, counted per ReadLine call with blank lines
        /// included.
        /// </summary>
        private List<int> unicodeRecNums = new List<int>();
        public List<int> UnicodeRecNums { get { return unicodeRecNums; } }
        public string UnicodeRejectsFilename { set { unicodeRejectsFilename = value; } }
        /// <summary>
        /// Target of File.AppendText for each flagged line, so it has to be set whenever
        /// RejectUnicode is false and the scan runs; lines are only appended, never cleared.
        /// </summary>
        private string unicodeRejectsFilename;

        public List<string> UnicodeExamples { get { return unicodeExamples; } }
        /// <summary>
        /// Holds the text of at most the first three flagged lines.
        /// </summary>
        private List<string> unicodeExamples = new List<string>();
        public bool RejectUnicode { set { rejectUnicode = value; } }

        /// <summary>
        /// Code page 1252 is the one value CheckForUnicodeData treats as needing no scan; the
        /// Stream and path constructors overwrite it.
        /// </summary>
        private Encoding encoding = Encoding.GetEncoding(1252);
        #endregion

        #region Exposed Member Variables
        private KBFileFormat fileFormat;
        public KBFileFormat FileFormat
        {
            get { return fileFormat; }
            set { fileFormat = value; }
        }

        /// <summary>
        /// Filled by GetTotalRecords in the fixed-length branch and by GetMaxFieldLengths in the
        /// delimited branch, with SkipEmptyRecords on in both, and it includes the first record.
        /// </summary>
        private long totalRecords;
        public long TotalRecords
        {
            get { return totalRecords; }
            set { totalRecords = value; }
        }

        /// <summary>
        /// Per-column maximum lengths; the fixed-length branch stores a single entry equal to the
        /// record length.
        /// </summary>
        private System.Collections.Generic.IList<int> maximumFieldLenghts;
        /// <summary>
        /// Maximum field lenghts.  Only valid after calling Analysis.
        /// </summary>
        public System.Collections.Generic.IList<int> MaximumFieldLenghts
        {
            get { return maximumFieldLenghts; }
            set { maximumFieldLenghts = value; }
        }

        private char fieldSeperator = ',';
        public char FieldSeperator
        {
            get
            {
                return fieldSeperator;
            }
            set
            {
                fieldSeperator = value;
            }
        }

        private char qualifier = '"';
        public char Qualifier
        {
            get
            {
                return qualifier;
            }
            set
            {
                qualifier = value;
            }
        }

        /// <summary>
        /// Analyse sets this to false when any qualified column exceeds 1000 characters, and it
        /// stays false on the instance unless set again.
        /// </summary>
        private bool qualified = true;
        public bool Qualified
        {
            get
            {
                return qualified;
            }
            set
            {
                qualified = value;
            }
        }

        /// <summary>
        /// Set only in the fixed-length branch to the length of the first line, which excludes the
        /// terminator because ReadLine strips it.
        /// </summary>
        private int recordLength;
        /// <summary>
        /// Record length of a fixed length file.  Only valid after calling Analysis.
        /// </summary>
        public int RecordLength
        {
            get { return recordLength; }
            set { recordLength = value; }
        }

        /// <summary>
        /// Header whose MaximumLengths cover every record, the first included.
        /// </summary>
        private HeaderRecord headerRecord;
        public HeaderRecord HeaderRecord
        {
            get { return headerRecord; }
            set { headerRecord = value; }
        }

        /// <summary>
        /// Header whose MaximumLengths skip the first record, so it reflects the rows after it;
        /// GetMaxFieldLengths also writes this field.
        /// </summary>
        private HeaderRecord headerRecordData;
        public HeaderRecord HeaderRecordData
        {
            get { return headerRecordData; }
            set { headerRecordData = value; }
        }
        #endregion

        #region Event Definintions
        /// <summary>
        /// Event to let users know the status of the analysis
        /// due to the amount of data to process this process can be very slow
        /// </summary>
        public event AnalysisStatusChangedEventHandler StatusChanged;
        #endregion

        #region StatusChangedEvent
        /// <summary>
        /// OnProcessStatusChangedEvent
        /// </summary>
        /// <param name="e">The CYSALINStatusChangedEventArgs instance containing the event data</param>
        protected virtual void OnStatusChangedEvent(CYSALINStatusChangedEventArgs e, ref bool userCancelled){ if(StatusChanged!=null){ StatusChanged(this, e, ref userCancelled); } }
        #endregion

        #region Convenient method to raise StatusChangedEvent
        /// <summary>
        /// Builds the event arguments from the current cancel flag and passes the same flag by
        /// reference, so a value set by a handler is visible to the caller afterwards; with no
        /// subscribers the flag comes back unchanged.
        /// </summary>
        private void ProcessStatus(string message, int messageID, int recordNum, ref bool cancelled)
        {
            CYSALINStatusChangedEventArgs e = new CYSALINStatusChangedEventArgs(message, messageID, recordNum, 0, cancelled, 0);
            OnStatusChangedEvent(e, ref cancelled);
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Candidate separators for AnalyseDelimiters; list order decides ties because only a
        /// strictly higher score replaces the current choice.
        /// </summary>
        public System.Collections.Generic.List<char> _possibleDelimiters = new System.Collections.Generic.List<char>();
        #endregion

        #region Private Methods
        /// <summary>
        /// Initializes the Possible Delimiters list.
        /// </summary>
        private void InitializePossibleDelimiters()
        {
            // Clearing first means a repeated call leaves exactly these four candidates.
            _possibleDelimiters.Clear();
            _possibleDelimiters.Add('|');
            _possibleDelimiters.Add(',');
            _possibleDelimiters.Add('\t');
            _possibleDelimiters.Add('*');
        }

        /// <summary>
        /// Counts the occurrences of a delimiter on a line and tallies that count.
        /// </summary>
        private void DeterminePossibleDelimiters(string inputLine, char delimiter, int[] iTemp)
        {
            // j ends as the number of delimiter characters on the line and is used as the tally
            // index. Example: "a,b,,c" with ',' gives j = 3, so iTemp[3] grows by one; a line
            // without the delimiter bumps iTemp[0].
            int i = 0;
            int j = 0;

            // Count how often the delimiter occurs on the line
            while (i < inputLine.Length)
            {
                if (inputLine[i] == delimiter)
                {
                    j++;
                }

                i++;
            }

            // Tally the number of lines that have this count
            iTemp[j] += 1;
        }

        /// <summary>
        /// Tries to work out what the seperator of a record append is.
        /// </summary>
        private char AnalyseDelimiters()
        {
            string inputLine;

            #region Temporary variables
            bool cancelled = false;

            ProcessStatus("Determining field delimiter...", 11, 0, ref cancelled);

            // A temporary list of possible delimiters
            List<int[]> temp_posDel = new List<int[]>();
            //A temporary list of min delimiters
            List<int> tempMinDelimiters = new List<int>();
            //A temporary list of max delimiters
            List<int> tempMaxDelimiters = new List<int>();
            #endregion

            #region PossibleDelimiters
            foreach (char delimiter in _possibleDelimiters)
            {
                // Slot k of this array counts the lines that hold exactly k of this delimiter.
                int[] items = new int[9999];
                int i = 0;
                while (i < items.Length)
                {
                    items[i] = 0;
                    i++;
                }

                temp_posDel.Add(items);
                tempMinDelimiters.Add(-1);
                tempMaxDelimiters.Add(0);
            }
            #endregion

            #region (1)  Read the first few lines from the input file and analyse them
            inputLine = reader.ReadLine();

            for (int j = 0; j < _possibleDelimiters.Count; j++)
            {
                DeterminePossibleDelimiters(inputLine, _possibleDelimiters[j], temp_posDel[j]);
            }

            if (inputLine == null)
            {
                throw new ArgumentException("The file must not be null");
            }

            // i1 counts the lines tallied so far, the first included, so the loop stops after 1000
            // lines in total.
            int i1 = 1;
            inputLine = reader.ReadLine();

            // Read each of the following lines from the file and call DeterminePossibleDelimiters.
            while (inputLine != null)
            {
                i1 += 1;

                for (int j = 0; j < _possibleDelimiters.Count; j++)
                {
                    DeterminePossibleDelimiters(inputLine, _possibleDelimiters[j], temp_posDel[j]);
                }

                if (i1 == numberOfRecordsToCheckToDetermineIfDelimiter)
                    break;

                inputLine = reader.ReadLine();
            }

            // For each possible delimiter record the occurrence count found on the most lines
            // and the number of distinct occurrence counts seen.
            for (int i = 0; i < _possibleDelimiters.Count; i++)
            {
                //Go through each value of the column
                for (int j = 0; j < temp_posDel[i].Length; j++)
                {
                    // tempMinDelimiters ends as an occurrence count, not a line count. Example:
                    // 1000 lines that each hold 3 pipes give tally[3] = 1000. Slot 0 sets the
                    // value to 0, slot 3 (1000 > tally[0] = 0) sets it to 3, and no later slot
                    // beats a tally of 1000.
                    if (tempMinDelimiters[i] < 0 || temp_posDel[i][j] > temp_posDel[i][tempMinDelimiters[i]])
                    {
                        tempMinDelimiters[i] = j;
                    }
                    // Each non-empty slot is one distinct per-line count, so tempMaxDelimiters
                    // ends as how many different counts the delimiter showed; a perfectly regular
                    // delimiter has 1.
                    if (temp_posDel[i][j] > 0)
                    {
                        tempMaxDelimiters[i] = tempMaxDelimiters[i] + 1;
                    }
                }
            }
            #endregion

            #region (2)  Work out which delimiter occurred the most
            double nDeviation;
            double tempDeviation;
            int chosenDelimiterPosition = -1;
            // Starting below zero lets a candidate that scores 0 still be chosen, so input with
            // none of the candidates on any line gets the first entry, '|', rather than the ','
            // fallback.
            tempDeviation = -1.0F;

            for (int i = 0; i < _possibleDelimiters.Count; i++)
            {
                if (tempMaxDelimiters[i] > 0)
                {
                    // The numerator is cast to double, so the division keeps its fraction.
                    // Example: 7 / 2 gives 3.5. With 3 pipes per line across one
                    // distinct count, pipe scores 3 / 1 = 3. An absent comma scores 0 / 1 = 0, so
                    // pipe wins.
                    nDeviation = (double)tempMinDelimiters[i] / tempMaxDelimiters[i];

                    // Tie example: 600 lines with 4 commas and 400 with 5 score 4 / 2 = 2, and a
                    // tab twice on every line scores 2 / 1 = 2. Comma keeps the choice because it
                    // comes first and the test is strictly greater.
                    if (nDeviation > tempDeviation)
                    {
                        tempDeviation = nDeviation;
                        chosenDelimiterPosition = i;
                    }
                }
            }
            #endregion

            // The ',' fallback applies only when no candidate recorded any tally.
            if (chosenDelimiterPosition == -1) return ',';
            else return (char)_possibleDelimiters[chosenDelimiterPosition];
        }

        /// <summary>
        /// Resets the Steam position to the start.
        /// </summary>
        private void ResetStreamPosition()
        {
            // A StreamReader is rewound by seeking its base stream to the start and dropping the
            // characters it has already buffered; without DiscardBufferedData the next ReadLine
            // would continue from the old buffer. The stream must support seeking.
            if (reader is StreamReader)
            {
                (reader as StreamReader).BaseStream.Seek(0, SeekOrigin.Begin);
                (reader as StreamReader).DiscardBufferedData();
            }
            else
            {
                // Other readers were replaced by a StringReader at construction, so a new one over
                // bufferedText starts again at the first character.
                reader = new StringReader(bufferedText);
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// GetMaxFieldLengths
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="records"></param>
        /// <returns></returns>
        public System.Collections.Generic.IList<int> GetMaxFieldLengths(CsvReader reader, out long records)
        {
            DataRecord record;
            int nRecords = 0;
            bool bviewDetailsCancelled = false;

            //Read through each record determining the maximum field lengths
            int numLoops = 10;

                ProcessStatus(System.String.Format("Determining field lengths..."), numLoops, 0, ref bviewDetailsCancelled);

                // Missing headers are created so the loops below have lists to reset and grow.
                if (reader.DataHeader == null) reader.DataHeader = new HeaderRecord();
                if (reader.Header == null) reader.Header = new HeaderRecord();

                // The reset indexes DataHeader by Header's count, so on entry DataHeader needs at
                // least as many entries as Header.
                for (int i = 0; i < reader.Header.MaximumLengths.Count; i++)
                {
                    reader.Header.MaximumLengths[i] = 0;
                    reader.DataHeader.MaximumLengths[i] = 0;
                }

                // Trimmed values mean surrounding spaces do not count toward lengths.
                reader.TrimFields = true;
                reader.SkipEmptyRecords = true;

                record = reader.ReadDataRecord();
                while (record != null)
                {
                    nRecords++;

                    // Both lists grow in step whenever a record has more values than any before
                    // it, so a ragged file ends with as many columns as its widest record.
                    while (record.Values.Count > reader.Header.MaximumLengths.Count)
                    {
                        reader.Header.MaximumLengths.Add(0);
                        reader.DataHeader.MaximumLengths.Add(0);
                    }

                    for (int i = 0; i < record.Values.Count; i++)
                    {
                        int length = record.Values[i].Length;
                        if (length > reader.Header.MaximumLengths[i]) reader.Header.MaximumLengths[i] = length;
                        // DataHeader ignores the first record. Example: "Name,Age" then
                        // "Alexander,7" give Header [9, 3] and DataHeader [9, 1].
                        if (nRecords > 1 && length > reader.DataHeader.MaximumLengths[i]) reader.DataHeader.MaximumLengths[i] = length;
                    }

                    // Every 25000 records the status event fires with the running count; a handler
                    // that sets the flag makes the method cancel the reader and throw
                    // DDTUserCancelledException.
                    if (nRecords % 25000 == 0)
                    {
                        ProcessStatus(System.String.Format("Determining field lengths..."), numLoops, nRecords, ref bviewDetailsCancelled);

                        if (bviewDetailsCancelled == true)
                        {
                            reader.Cancel();
                            throw new DDTUserCancelledException("Cancel");
                        }
                    }

                    record = reader.ReadDataRecord();
                }

            // The out count includes the first record. The DataHeader is also stored in
            // headerRecordData as a side effect, and the list returned is the reader header's
            // MaximumLengths.
            records = nRecords;
            headerRecordData = reader.DataHeader;
            return reader.Header.MaximumLengths;
        }

        /// <summary>
        /// GetTotalRecords
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="fileformat"></param>
        /// <returns></returns>
        public long GetTotalRecords(CsvReader reader, KBFileFormat fileformat)
        {
            bool bviewDetailsCancelled = false;

            long nRecords = 0;

            //Read through each record Determining the totalrecords
            int numLoops = 12;

            ProcessStatus(System.String.Format("Determining total records..."), numLoops, 0, ref bviewDetailsCancelled);

            // Only the two formats Analyse produces are counted; any other value throws
            // ArgumentException before anything is read.
            if ((fileformat == KBFileFormat.Xsv) || (fileformat == KBFileFormat.Fxd))
            {
                reader.TrimFields = true;
                reader.SkipEmptyRecords = true;

                DataRecord record = reader.ReadDataRecord();

                while (record != null)
                {
                    nRecords += 1;
                    record = reader.ReadDataRecord();
                    // The check follows the next read, so the status call for a multiple of 25000
                    // comes after the following record has been fetched or the input has ended.
                    if (nRecords % 25000 == 0)
                    {
                        ProcessStatus(System.String.Format("Determining total records..."), numLoops, (int)nRecords, ref bviewDetailsCancelled);

                        if (bviewDetailsCancelled == true)
                        {
                            reader.Cancel();
                            throw new DDTUserCancelledException("Cancel");
                        }
                    }
                }

                return nRecords;
            }
            else
                throw new ArgumentException(String.Format("FileFormat {0}", fileformat));
        }
        #endregion

        #region Main Analysis Methods
        /// <summary>
        /// Checks that the records have a consistant length, i.e. the file is fixed length.
        /// </summary>
        /// <returns></returns>
        private bool CheckRecordsHaveConsistantFieldSeperator(out int count)
        {
            // The file counts as fixed length only when each line read, up to 1000, matches the
            // first line's length; an empty input throws FileSizeCheckException.
            string inputLine = reader.ReadLine();
            if (inputLine == null)
            {
                throw new FileSizeCheckException("Fixed length files require a minumum 1 character record.");
            }

            bool distant = true;

            // The first line's length goes out through count even when the answer is false;
            // Analyse uses it only when true. A one-line file always passes.
            count = inputLine.Length;

            int recordNum = 1;
            inputLine = reader.ReadLine();

            // Loop through the lines of the file checking that each has the length of the first
            while (inputLine != null)
            {
                recordNum++;
                // Example: lines of 80, 80 and 79 characters stop the loop at the third line and
                // return false.
                if (count != inputLine.Length)
                {
                    distant = false;
                    break;
                }
                if (recordNum == numberOfRecordsToCheckToDetermineIfDelimited)
                {
                    break;
                }
                inputLine = reader.ReadLine();
            }

            // Rewound here so Analyse reads from the start whichever branch it takes.
            ResetStreamPosition();

            return distant;
        }

        /// <summary>
        /// Main Analysis method
        /// </summary>
        public void Analyse()
        {
            bool bviewDetailsCancelled = false;
            int records;

            ProcessStatus("Preparing data...", 13, 0, ref bviewDetailsCancelled);

            // Runs before any layout pass and leaves the reader rewound; it can throw
            // UnicodeException or FileSizeCheckException before any result is set.
            CheckForUnicodeData();

            // Equal-length lines select the fixed-length branch; anything else is treated as
            // delimited.
            if (CheckRecordsHaveConsistantFieldSeperator(out records))
            {
                recordLength = records;
                fileFormat = KBFileFormat.Fxd;
                ResetStreamPosition();

                CsvReader reader = new CsvReader(this.reader, KBFileFormat.Fxd);
                reader.Header = new HeaderRecord();
                // The header gets one unnamed column whose maximum length is the record length, so
                // a fixed-length file is described as a single field.
                reader.Header.Values.Add("");
                reader.Header.MaximumLengths.Add(recordLength);

                this.maximumFieldLenghts = new List<int>();
                this.maximumFieldLenghts.Add(recordLength);

                // Counts records from the start; headerRecordData is left as it was.
                totalRecords = GetTotalRecords(reader, KBFileFormat.Fxd);

                headerRecord = reader.Header;
            }
            else
            {
                fileFormat = KBFileFormat.Xsv;
                ResetStreamPosition();

                // Delimiter detection reads up to 1000 lines, so the input is rewound both before
                // and after it.
                fieldSeperator = AnalyseDelimiters();
                ResetStreamPosition();

                // The reader starts qualified with the current qualifier, '"' unless changed, and
                // gets new headers so lengths start empty.
                CsvReader reader = new CsvReader(this.reader);
                reader.FieldSeperator = fieldSeperator;
                reader.Qualified = qualified;
                reader.Qualifier = qualifier;
                reader.Header = new HeaderRecord();
                reader.DataHeader = new HeaderRecord();

                this.maximumFieldLenghts = GetMaxFieldLengths(reader, out totalRecords);

                headerRecord = reader.Header;
                headerRecordData = reader.DataHeader;

                // The column ceiling is checked only against this first, qualified pass.
                if (this.maximumFieldLenghts.Count > MAX_FIELD_COUNT)
                {
                    throw new FileSizeCheckException("The file has " + this.maximumFieldLenghts.Count + " columns which exceeded the maximum columns(9999) which the converter can process.");
                }

                // Example: a 1200-character value in any column triggers one unqualified re-read,
                // while a column of exactly 1000 does not.
                foreach (int field in this.maximumFieldLenghts)
                {
                    if (field > 1000)
                    {
                        // A very long field suggests the qualifier is not in use, so read the file again unqualified
                        qualified = false;
                        ResetStreamPosition();

                        CsvReader readerUnqualified = new CsvReader(this.reader);
                        readerUnqualified.FieldSeperator = fieldSeperator;
                        readerUnqualified.Qualified = qualified;
                        readerUnqualified.Qualifier = qualifier;
                        // Only Header is preset here, so GetMaxFieldLengths creates the DataHeader
                        // itself.
                        readerUnqualified.Header = new HeaderRecord();

                        // totalRecords and the length list are replaced with the unqualified
                        // results, and the loop stops at the first long column found.
                        this.maximumFieldLenghts = GetMaxFieldLengths(readerUnqualified, out totalRecords);

                        headerRecord = readerUnqualified.Header;
                        headerRecordData = readerUnqualified.DataHeader;
                        break;
                    }
                }
            }

                // Fixed-length files skip this check. For delimited files each column, first
                // record included, must fit DbfWriter.MAX_FIELD_LENGTH, and the first one over it
                // throws with its zero-based index.
                if (FileFormat != KBFileFormat.Fxd)
                {
                    
                    #region XSV
                    for (int i = 0; i < MaximumFieldLenghts.Count; i++)
                    {
                        if (this.MaximumFieldLenghts[i] > DbfWriter.MAX_FIELD_LENGTH)
                            throw new FileSizeCheckException(String.Format("The file has a field ({0}) with length {1} that exceeded the maximum field length ({2}) specified by the dBase specification", i, this.MaximumFieldLenghts[i], DbfWriter.MAX_FIELD_LENGTH));
                    }
                    #endregion
                }
        }

        /// <summary>
        /// Check For Unicode Data
        /// </summary>
        public void CheckForUnicodeData()
        {
            // The scan runs only when the check is enabled and the encoding's code page is not
            // 1252.
            if (checkForUnicode)
            {
                int iEncoding = encoding.CodePage;
                const int iWesternEurope1252 = 1252;

                if (iEncoding != iWesternEurope1252)
                {
                    int nCnt = 0;
                    string textLine;

                    // Every line is read, not just a 1000-line sample, so this pass costs a full
                    // read of the file.
                    textLine = reader.ReadLine();
                    if (textLine == null)
                    {
                        throw new FileSizeCheckException("The file must not be blank");
                    }

                    while (textLine != null)
                    {
                        nCnt += 1;
                        if (ContainsUnicodeCharacter(textLine))
                        {
                            // With rejection on, the first flagged line aborts analysis and its
                            // text goes into the exception message.
                            if (rejectUnicode)
                            {
                                throw new UnicodeException(String.Concat("Iso unicode (dfferent Codepages) is not supported. Record: ", textLine, "."));
                            }
                            unicodeRecNums.Add(nCnt);
                            // The rejects file is opened, appended to and closed once per flagged
                            // line; File.AppendText creates it if it is missing.
                            using (StreamWriter sw = File.AppendText(unicodeRejectsFilename))
                            {
                                sw.WriteLine(textLine);
                                sw.Flush();
                            }
                            // The count is checked after adding the line number, so examples are
                            // kept only for the first three flagged lines.
                            if (unicodeRecNums.Count < 4)
                            {
                                unicodeExamples.Add(textLine);
                            }
                        }
                        textLine = reader.ReadLine();
                    }
                    // Rewound only on this path, since the 1252 path never reads.
                    ResetStreamPosition();
                }
            }
        }

        /// <summary>
        /// Check Bit survival - is a given string of a higher bit value than the encoding supports
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool ContainsUnicodeCharacter(string input)
        {
            // Any char above 255 counts, whatever the declared encoding. Example: 'é' is 233 and
            // passes, while '€' is 8364 and is flagged.
            const int MaxAnsiCode = 255;

            return input.Any(c => c > MaxAnsiCode);
        }
        #endregion
    }
}
