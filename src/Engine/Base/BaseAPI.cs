/*
 * Checks input files against their declared format, merges the headers of several inputs, loads
 * each input into an interim SQLite table as fixed-width records, and exports rows read from that
 * interim database to delimited, XML, SQLite, fixed-width or DBF output. Rows whose match status
 * marks them unmatched also get their company and address values written to a separate
 * comma-separated file. Output follows a fixed order: InitiateOutput opens the target and returns
 * a format-specific writer object, WriteOutput drains a SQLiteDataReader into it, and CloseOutput
 * finishes it, with the same OutputFileFormat passed to all three. Progress and messages all go
 * through the Signal* methods, which write to the _audit logger and raise StatusChanged or
 * AuditMessageReceived, and a StatusChanged handler can set Cancelled to stop a long loop. Derived
 * classes must override IndexMatchStatus before any exporter runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Xml;
using XmlWriter = System.Xml.XmlWriter;
using SydaVan.IO.Columns;
using SydaVan.IO.Options;
using SydaVan.IO.Writers;
using SydaVan.LL.Exceptions;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Logger;
using SydaVan.LL.SimpleFileAnalysis;
using SydaVan.LL.SortMessages;
using SydaVan.LL.Swift.Fixed;
using SydaVan.LL.Swift.Options.Inputs;
using SydaVan.LL.TSBdataReader;
using SydaVan.LL.TSBdataReader.SystemFields;
using SydaVan.LL.Utilities;
using Format = SydaVan.LL.Swift.Fixed.FileEnums.Format;

namespace SydaVan.Engine.Base
{
    /// <summary>
    /// Holds the audit logger, the per-file progress counters reported with every status event, and
    /// the open, write and close helpers for each output format. It cannot export on its own,
    /// because every exporter first calls IndexMatchStatus, which throws here.
    /// </summary>
    public class BaseAPI
    {
        protected object thisLock = new object();
        /// <summary>
        /// Every Signal* method writes to this logger, so a derived class has to assign it before
        /// any of them runs; while it is null those methods throw NullReferenceException.
        /// </summary>
        protected OperationLogger _audit;

        public enum ParserProcessingStage
        {
            VerifyingInputFormat,
            Importing,
            ParsingAddress,
            AnalysingAddress,
            ParsingName,
            ParsingTFSX,
            CompringNames,
            Exporting
        }

        public enum DpsProcessingStage
        {
            WaitingForAnotherProcessToFinish,
            VerifyingInputFormat,
            Importing,
            Dps,
            Exporting
        }

        /// <summary>
        /// Phase numbers passed as the int phase argument of SignalStatus: the exporters send
        /// (int)Exporting, which is 4, and the interim loaders send (int)Importing, which is 1.
        /// </summary>
        public enum GenericProcessingStage
        {
            VerifyingInputFormat,
            Importing,
            AnalysingAddress,
            DPS,
            Exporting
        }

        /// <summary>
        /// Maps an output format to the file extension, dot included, used by
        /// GetIndividualOutputFilename and ValidateOutputs. Dbf, Sqlite and Xml have fixed
        /// extensions, and Delimited gets ".mac" only when the delimiter is a comma. Any other
        /// case, such as FixedWidth or a tab-delimited file, keeps the bare ".", so a root "out"
        /// becomes "out.".
        /// </summary>
        public static string GetExtension(OutputFileFormat outputFileFormat, string fieldDelimiter)
        {
            var retVal = ".";
            switch (outputFileFormat)
            {
                case OutputFileFormat.Dbf:
                {
                    retVal = ".dbf";
                    break;
                }
                case OutputFileFormat.Sqlite:
                {
                    retVal = ".sql3";
                    break;
                }
                case OutputFileFormat.Xml:
                {
                    retVal = ".xml";
                    break;
                }
            }

            // Checked after the switch because Delimited has no case there; a null delimiter
            // compares unequal and also leaves ".".
            if (outputFileFormat == OutputFileFormat.Delimited && fieldDelimiter == ",")
            {
                retVal = ".mac";
            }

            return retVal;
        }

        /// <summary>
        /// Raised by SignalStatus with the event args it builds; a handler sets Cancelled on them
        /// to ask the running loop to stop.
        /// </summary>
        public event StatusChangedEventHandler StatusChanged;

        /// <summary>
        /// Raised for every message, warning and error passed through the Signal* methods.
        /// </summary>
        public event AuditMessageReceivedHandler AuditMessageReceived;

        /// <summary>
        /// Progress context copied into every status event by the exporters and loaders; this class
        /// reads these fields but never assigns them.
        /// </summary>
        protected string _currentInputFileName;
        protected int _currentInputQty;
        protected int _currentFileNum;
        protected int _totalFiles;
        /// <summary>
        /// Gates the unmatched-record output: when false, GetAddressFieldIndexes skips the schema
        /// lookup and the exporters never call WriteUnmatchedRecord.
        /// </summary>
        bool _doOutput = true;
        /// <summary>
        /// Set to zero at the start of each LoadFileIntoSqlite call and set to the record count
        /// only when that load wasn't cancelled.
        /// </summary>
        int _recordsLoaded;

        /// <summary>
        /// Output field name that stands for the address lines; GetIndividualOutputFields and
        /// GetMergeOutputFields expand it into numbered names.
        /// </summary>
        static string nullString = "-";

        /// <summary>
        /// Writes one audit line for a status event. The phase number is labelled with its
        /// GenericProcessingStage name when defined there, else with its DpsProcessingStage name,
        /// and any exception while formatting replaces the line with the "Undefined processing
        /// stage" text. A phase found in neither enum leaves value empty, and that empty line is
        /// still written.
        /// </summary>
        private void OnSignalStatus(CYSALINParserStatusChangedEventArgs e)
        {
            string value = "";

            try
            {
                if (Enum.IsDefined(typeof(BaseAPI.GenericProcessingStage), e.Phase))
                {
                    BaseAPI.GenericProcessingStage stage = (BaseAPI.GenericProcessingStage) e.Phase;
                    value = string.Format("Status Change; Stage={0}; Phase Description={1}; CurrentPhaseCompletedPercentage={2}; TotalPhases={3}", stage, e.PhaseDescription, e.Progress, e.NumberFiles);
                }
                else if (Enum.IsDefined(typeof(BaseAPI.DpsProcessingStage), e.Phase))
                {
                    BaseAPI.DpsProcessingStage processingStage = (BaseAPI.DpsProcessingStage) e.Phase;
                    value = string.Format("Status Change; Stage={0}; Phase Description={1}; CurrentPhaseCompletedPercentage={2}; TotalPhases={3}", processingStage, e.PhaseDescription, e.Progress, e.NumberFiles);
                }
            }
            catch
            {
                value = string.Format("Undefined processing stage value; Phase Description={0}; CurrentPhaseCompletedPercentage={1}", e.PhaseDescription, e.Progress.ToString());
            }

            _audit.Write(value);
        }

        /// <summary>
        /// Logs the event and then raises StatusChanged so listeners can show progress or cancel.
        /// The event args start with Cancelled false, so only a handler can turn it on. This method
        /// only ever sets cancel to true and never back to false, which is why the exporters clear
        /// it before each periodic call.
        /// </summary>
        protected void SignalStatus(string phaseDescription, int phase, int progress, int sortIndex, string fileName,
            int fileIndex, int currentInputQty, int totalFiles, ref bool cancel)
        {
            CYSALINParserStatusChangedEventArgs statusChangeEventArgs =
                new CYSALINParserStatusChangedEventArgs(phaseDescription, phase, progress, sortIndex, fileName, fileIndex,
                    currentInputQty, totalFiles, false);
            OnSignalStatus(statusChangeEventArgs);
            OnStatusChangedEvent(statusChangeEventArgs);

            if (statusChangeEventArgs.Cancelled)
            {
                cancel = statusChangeEventArgs.Cancelled;
            }

            // A cancellation is also written to the audit log, with the same fixed text whatever
            // the phase.
            if (cancel)
            {
                _audit.Write("SIGNAL STATUS: VerifyInputFormat");
            }
        }

        /// <summary>
        /// Notifies AuditMessageReceived subscribers and logs the message with a "SIGNAL ERROR"
        /// prefix.
        /// </summary>
        protected void SignalError(string message, Exception except)
        {
            OnAuditMessageEvent(new CYSALINMessageEventArgs(message));
            _audit.Write(string.Format("SIGNAL ERROR: {0}", message));
        }

        /// <summary>
        /// Same as the two-argument overload, except the audit line is written only when tofile is
        /// true; listeners are notified either way.
        /// </summary>
        protected void SignalError(string message, Exception except, bool tofile)
        {
            CYSALINMessageEventArgs e = new CYSALINMessageEventArgs(message);
            OnAuditMessageEvent(e);
            if (tofile)
            {
                _audit.Write(string.Format("SIGNAL ERROR: {0}", message));
            }
        }

        /// <summary>
        /// Notifies listeners and logs with a "SIGNAL MESSAGE" prefix; the loaders and
        /// VerifyInputFormat use it to trace which step is running.
        /// </summary>
        protected void SignalMessage(string message)
        {
            OnAuditMessageEvent(new CYSALINMessageEventArgs(message));
            _audit.Write(string.Format("SIGNAL MESSAGE: {0}", message));
        }

        /// <summary>
        /// Like SignalMessage but logged through WriteWarning; BuildRecord uses it when a record
        /// can't be laid out.
        /// </summary>
        protected void SignalWarning(string message)
        {
            OnAuditMessageEvent(new CYSALINMessageEventArgs(message));
            _audit.WriteWarning(string.Format("SIGNAL WARNING: {0}", message));
        }

        /// <summary>
        /// Raises AuditMessageReceived only when there is a subscriber, so with no listener a
        /// message only reaches the audit log. Virtual so a derived class can intercept messages.
        /// </summary>
        protected virtual void OnAuditMessageEvent(CYSALINMessageEventArgs e)
        {
            if (AuditMessageReceived != null)
            {
                AuditMessageReceived(this, e);
            }
        }

        /// <summary>
        /// The null check keeps SignalStatus working with no subscribers; with none, cancel can
        /// never become true.
        /// </summary>
        protected virtual void OnStatusChangedEvent(CYSALINParserStatusChangedEventArgs e)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, e);
            }
        }

        /// <summary>
        /// Wraps Path.Combine so a bad path is logged together with its purpose before the
        /// exception is rethrown; the empty default is never returned. For example "out" and
        /// "data.xml" give "out\data.xml" on Windows, while a rooted second path replaces the first
        /// one entirely.
        /// </summary>
        protected string CombinePath(string path1, string path2, string purpose)
        {
            string retVal = "";

            try
            {
                retVal = Path.Combine(path1, path2);
            }
            catch (Exception ex)
            {
                SignalError(
                    String.Format("A file path could not be created for file '{0}' using path '{1}' for purpose {2}.",
                        path1, path2, purpose), ex);
                throw;
            }

            return retVal;
        }

        /// <summary>
        /// True for the four character-separated formats; FormatOK accepts these only when analysis
        /// detected separated values.
        /// </summary>
        bool IsSimpleType(Format f)
        {
            return f == Format.CSVDelimited | f == Format.Delimited | f == Format.PipeDelimited |
                   f == Format.TabDelimited;
        }

        /// <summary>
        /// Compares the analyser's detected format with the declared one. Fxd detection is accepted
        /// for a FlatFixed or FlatDelimited declaration, Xsv detection for CSVDelimited, Delimited,
        /// PipeDelimited or TabDelimited, and every other pairing fails. So a file declared
        /// TabDelimited but detected as Fxd returns false.
        /// </summary>
        public bool FormatOK(SydaVan.LL.kbCsv.KBFileFormat kBFileFormat, SydaVan.LL.Swift.Fixed.FileEnums.Format fileDefinitionFormat)
        {
            if (kBFileFormat == KBFileFormat.Fxd &&
                (fileDefinitionFormat == Format.FlatFixed || fileDefinitionFormat == Format.FlatDelimited))
            {
                return true;
            }

            if (kBFileFormat != KBFileFormat.Xsv)
            {
                return false;
            }

            return IsSimpleType(fileDefinitionFormat);
        }

        /// <summary>
        /// Verifies the file format and returns boolean value indicating whether the input file format is supported.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="FileInfo"></param>
        /// <returns></returns>
        bool VerifyInputFormat(string fileName, FileDefinitionInput FileInfo)
        {
            SignalMessage("VerifyInputFormat");

            Format fmat;

            try
            {
                // Enum.Parse needs the text to name a Format member exactly, case included; an
                // unknown or null entry is caught, reported as unrecognised, and the file is
                // rejected.
                fmat = (Format) Enum.Parse(typeof(Format), FileInfo.format);
            }
            catch
            {
                SignalError(String.Format("Unrecognised file format entry '{0}'.", FileInfo.format), null);
                return false;
            }

            // Database and XML sources are accepted as declared without opening or analysing the
            // file.
            switch (fmat)
            {
                case Format.SQL:
                case Format.XML:
                case Format.MySQL:
                case Format.SQLite:
                {
                    return true;
                }
            }

            SimpleFileAnalyser simpleFileAnalyser;
            try
            {
                // Opening the analyser can fail on a missing file, a missing directory or another
                // IO error; each is reported and rejects the file. Other exception types aren't
                // caught here and reach the caller.
                simpleFileAnalyser = new SimpleFileAnalyser(fileName, FileInfo.Encoding);
            }
            catch (FileNotFoundException fnfEx)
            {
                SignalError(String.Format("File '{0}' was not found.", fileName), fnfEx);
                return false;
            }
            catch (DirectoryNotFoundException dnfEx)
            {
                SignalError(String.Format("The directory for file '{0}' was not found.", fileName), dnfEx);
                return false;
            }
            catch (IOException ioEx)
            {
                SignalError(String.Format("An IO error occurred accessing the input file '{0}'. Error = {1}.", fileName, ioEx.Message), ioEx);
                return false;
            }

            try
            {
                SignalMessage("VerifyInputFormat");
                simpleFileAnalyser.Analyse();
            }
            catch (FlatFixedRecordSizeInvalidException ffrsiEx)
            {
                SignalError(String.Format("File '{0}' was not processed. Error = {1}", fileName, ffrsiEx.Message), ffrsiEx);
                return false;
            }
            catch (EmptyFileException efEx)
            {
                // An empty file is acceptable only when the definition expects no header row; in
                // that case the method does not return but goes on to the format comparison below.
                if (!FileInfo.header_rec)
                {
                    SignalMessage(String.Format("File '{0}' does not contain header but does contain an import definition and is (therefore) acceptable for processing.", fileName));
                }
                else
                {
                    SignalError(String.Format("File '{0}' has an import definition but does not contain any data.", fileName), efEx);
                    return false;
                }
            }

            if (!FormatOK(simpleFileAnalyser.FileFormat, fmat))
            {
                SignalError(String.Format("The specified format does not match the actual format of file '{0}' based on input file analysis.", fileName), null);
                return false;
            }

            return true;
        }

        #region Output File Merge

        /// <summary>
        /// Prepares one input for a merged output. It optionally verifies the input's format, opens
        /// a CysalinDataReader on it, checks that the reader's formats permit a merge, and then
        /// widens combinedHeader to take in this file's header. The input's mapping is added to
        /// allMappings first, so that list grows by one even when a later step returns a failure
        /// code; combinedHeader changes only on Success.
        /// </summary>
        protected BaseExitCode CombineInput(HeaderRecord combinedHeader, List<MapList> allMappings, bool verifyInputs, SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile inputFile)
        {
            SignalMessage("CombineInput");

            allMappings.Add(inputFile.Mapping);

            string inputPath = CombinePath(inputFile.FileDetails.Path, inputFile.FileDetails.FileName,
                "Using original import data");

            CysalinDataReader reader;
            if (verifyInputs)
            {
                // Verification runs before the reader is opened, so a wrongly declared file is
                // rejected with InputFormatInvalid before anything is read.
                if (!VerifyInputFormat(inputPath, inputFile.Definition))
                {
                    return BaseExitCode.InputFormatInvalid;
                }
            }

            //Now open a reader on the now validated input ...
            try
            {
                // A missing file and a missing directory both map to InputFileMissing; any other
                // IO error maps to InputFileIOException.
                reader = new CysalinDataReader(inputPath, inputFile.Definition);
            }
            catch (FileNotFoundException fnfEx)
            {
                SignalError(
                    String.Format("The expected CYSALIN input file '{0}' could not be found.", inputPath), fnfEx);
                return BaseExitCode.InputFileMissing;
            }
            catch (DirectoryNotFoundException dfnfEx)
            {
                SignalError(
                    String.Format("The expected CYSALIN input directory '{0}' could not be found.", inputPath), dfnfEx);
                return BaseExitCode.InputFileMissing;
            }
            catch (IOException ioEx)
            {
                SignalError(
                    String.Format("An IO error occurred opening the input file '{0}'. Error = {1}.", inputPath,
                        ioEx.Message), ioEx);
                return BaseExitCode.InputFileIOException;
            }

            //Lastly, see whether the files belong together and complain if they don't.
            try
            {
                reader.VerifyFormatsPermitMerge();
            }
            catch (FieldConflictException fcEx)
            {
                SignalError(String.Format("Conflict in CYSALIN reader. Error = {0}", fcEx.Message), fcEx);

                return BaseExitCode.FieldConflict;
            }

            //cache the fields that will be used from this CYSALIN file 
            //(we will use this list of fields to place the correct field values into the correct fields in the 
            //output file ...

            combinedHeader.AccomodateHeader(reader.HeaderRecord);
            return BaseExitCode.Success;
        }

        #endregion Output File Merge

        /// <summary>
        /// Opens the output for one format and returns the writer as object: a StreamWriter for
        /// Delimited and FixedWidth, an XmlWriter for Xml, an open SQLiteConnection for Sqlite and
        /// a DbfWriter for Dbf. WriteOutput and CloseOutput cast it back by format, so all three
        /// calls must get the same format. maxFieldLengths is passed by ref because the fixed-width
        /// header can widen its entries; DBF uses the list as given.
        /// </summary>
        protected object InitiateOutput(string outputFile, OutputFileFormat format, string delimiter, bool includeHeader,
            List<string> expandedOutputFields, ref List<int> maxFieldLengths)
        {
            switch (format)
            {
                case OutputFileFormat.Delimited:
                {
                    return OpenDelimitedFile(outputFile, expandedOutputFields, delimiter, includeHeader);
                }
                case OutputFileFormat.Xml:
                {
                    return OpenXmlFile(outputFile);
                }
                case OutputFileFormat.Sqlite:
                {
                    return OpenSqlite(outputFile, expandedOutputFields);
                }
                case OutputFileFormat.FixedWidth:
                {
                    return OpenFixedWidthFile(outputFile, expandedOutputFields, includeHeader, ref maxFieldLengths);
                }
                case OutputFileFormat.Dbf:
                {
                    return OpenDbfFile(outputFile, expandedOutputFields, maxFieldLengths);
                }
            }

            // Reached for any format without a case above.
            throw new NotSupportedException(String.Format("Output File Format '{0}' is not supported.", format));
        }

        /// <summary>
        /// Creates or overwrites the file and, when asked, writes a header line of field names.
        /// Names are wrapped in double quotes only when the delimiter is a comma, the same rule
        /// WriteDelimitedOutput uses for values: fields A and B give "A","B" with a comma and A|B
        /// with a pipe. With no header requested or no fields, the file is left empty.
        /// </summary>
        StreamWriter OpenDelimitedFile(string filename, List<string> fields, string delimiter, bool includeHeader)
        {
            string quote = "";
            if (delimiter == ",")
            {
                quote = "\"";
            }

            StringBuilder sb = new StringBuilder();
            StreamWriter sw = new StreamWriter(filename, false);
            if (!includeHeader || fields.Count <= 0)
            {
                return sw;
            }

            sb.Append(quote);
            sb.Append(fields[0]);
            sb.Append(quote);
            for (int i = 1; i < fields.Count; i++)
            {
                sb.Append(delimiter);
                sb.Append(quote);
                sb.Append(fields[i]);
                sb.Append(quote);
            }

            sw.WriteLine(sb.ToString());
            sb.Clear();
            return sw;
        }

        /// <summary>
        /// Starts the document and opens the FileOutputData root element, which stays open for the
        /// record elements until CloseXmlFile closes it.
        /// </summary>
        XmlWriter OpenXmlFile(string filename)
        {
            XmlWriter xw = XmlWriter.Create(filename);
            xw.WriteStartDocument();

            xw.WriteStartElement("FileOutputData");
            return xw;
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket inside it, so "a]b"
        /// becomes [a]]b]; SQLite accepts bracketed identifiers, which lets field names hold spaces
        /// or keywords.
        /// </summary>
        static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Opens or creates the SQLite file and, inside a transaction, creates table FileOutputData
        /// with one untyped column per field. CREATE TABLE fails if the file already holds that
        /// table. The connection is returned still open; WriteSqliteOutput inserts through it and
        /// CloseSqliteFile closes it.
        /// </summary>
        object OpenSqlite(string filename, List<string> fields)
        {
            string table = "FileOutputData";
            SQLiteConnection connection = new SQLiteConnection(String.Format("Data Source={0}", filename));
            connection.Open();

            string columns = "";

            if (fields.Count > 0)
            {
                columns = QuoteIdentifier(fields[0]);

                for (int i = 1; i < fields.Count; i++)
                {
                    columns = columns + ", " + QuoteIdentifier(fields[i]);
                }
            }

            SQLiteTransaction trans = connection.BeginTransaction();
            try
            {
                using (SQLiteCommand cmdCreateTable = new SQLiteCommand(connection))
                {
                    cmdCreateTable.CommandText = String.Format("CREATE TABLE {0}({1})", table, columns);
                    cmdCreateTable.ExecuteNonQuery();
                }

                // The finally block disposes the transaction whether or not the create succeeds,
                // and any exception still propagates to the caller.
                trans.Commit();
            }
            finally
            {
                trans.Dispose();
            }

            return connection;
        }

        /// <summary>
        /// Creates or overwrites the file and, when asked, writes a header line in which each name
        /// is padded to its column width. A name longer than its width first raises that width in
        /// the caller's list: width 5 with the name "Postcode" becomes 8, and rows later written
        /// with that list are padded to 8. maxFieldLengths needs at least as many entries as
        /// fields, or the indexing throws.
        /// </summary>
        StreamWriter OpenFixedWidthFile(string filename, List<string> fields, bool includeHeader,
            ref List<int> maxFieldLengths)
        {
            StringBuilder sb = new StringBuilder();
            StreamWriter sw = new StreamWriter(filename, false);
            if (!includeHeader || fields.Count <= 0)
            {
                return sw;
            }

            for (int j = 0; j < fields.Count; j++)
            {
                if (maxFieldLengths[j] < fields[j].Length)
                {
                    maxFieldLengths[j] = fields[j].Length;
                }

                sb.Append(EnsureLength(fields[j], maxFieldLengths[j]));
            }

            sw.WriteLine(sb.ToString());
            sb.Clear();
            return sw;
        }

        /// <summary>
        /// Declares one character ('C') field per name, with its width taken from maxFieldLengths,
        /// then opens the file and writes and flushes the DBF header before any row. Fields are
        /// declared only when the two lists have the same length; otherwise none are declared.
        /// </summary>
        DbfWriter OpenDbfFile(string filename, List<string> fields, List<int> maxFieldLengths)
        {
            DbfWriter dbfWriter = new DbfWriter(Encoding.Default);
            if (fields.Count == maxFieldLengths.Count)
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    dbfWriter.AppendField(fields[i], 'C', maxFieldLengths[i]);
                }
            }

            dbfWriter.FileName = filename;
            dbfWriter.Open();
            dbfWriter.WriteHeader();
            dbfWriter.FlushAndCommitWriter();
            return dbfWriter;
        }

        /// <summary>
        /// Runs sqlJoin against the interim database and returns its reader. The connection comes
        /// back through the out parameter, and the caller must close it once the reader is
        /// finished.
        /// </summary>
        protected SQLiteDataReader OpenSqliteReader(string interimDb, string sqlJoin, out SQLiteConnection connection)
        {
            connection = new SQLiteConnection(String.Format("Data Source={0}", interimDb));
            connection.Open();

            using (SQLiteCommand cmd = new SQLiteCommand(sqlJoin, connection))
            {
                return cmd.ExecuteReader();
            }
        }

        /// <summary>
        /// Dispatches to the exporter for format, casting writer back to the type InitiateOutput
        /// returned for it. indexes comes from GetFieldIndexes and sets column order and source,
        /// and for FixedWidth and Dbf maxFieldLengths must line up with it. Each exporter reads the
        /// reader to its end and returns Success or UserCancelled.
        /// </summary>
        protected BaseExitCode WriteOutput(SQLiteDataReader reader, string interimDb, string sqlJoin, object writer,
            StreamWriter unMatchedWriter, OutputFileFormat format, List<string> fields, List<string> addressFields,
            string companyField, string delimiter, int addressLines, List<FieldIndex> indexes,
            List<int> maxFieldLengths)
        {
            switch (format)
            {
                case OutputFileFormat.Delimited:
                {
                    return WriteDelimitedOutput(reader, writer as StreamWriter, unMatchedWriter, indexes, delimiter,
                        addressFields, companyField);
                }
                case OutputFileFormat.Xml:
                {
                    return WriteXmlOutput(reader, writer as XmlWriter, unMatchedWriter, indexes, addressFields,
                        companyField);
                }
                case OutputFileFormat.Sqlite:
                {
                    return WriteSqliteOutput(reader, writer as SQLiteConnection, unMatchedWriter, indexes, addressFields,
                        companyField);
                }
                case OutputFileFormat.FixedWidth:
                {
                    return WriteFixedWidthOutput(reader, writer as StreamWriter, unMatchedWriter, indexes,
                        maxFieldLengths,
                        addressFields, companyField);
                }
                case OutputFileFormat.Dbf:
                {
                    return WriteDbfOutput(reader, writer as DbfWriter, unMatchedWriter, indexes, maxFieldLengths,
                        addressFields, companyField);
                }
            }

            throw new NotSupportedException(String.Format("Output Format '{0}' is not supported.", format));
        }

        /// <summary>
        /// Lists the result columns in ordinal order from the schema table's ColumnName values, so
        /// a name's position in this list is the ordinal GetReaderValue expects.
        /// </summary>
        List<string> GetReaderFieldNames(SQLiteDataReader reader, bool startsWithData)
        {
            List<string> retVal = new List<string>();
            DataTable tbl = reader.GetSchemaTable();
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                retVal.Add(tbl.Rows[i]["ColumnName"].ToString());
            }

            return retVal;
        }

        /// <summary>
        /// Maps each output field to its column in the reader's result set. Names listed in
        /// DpsSystemFields.SystemFields have DpsSystemFields.SystemFieldPrefix removed before the lookup.
        /// InputFileIndex records the field's position in the list, and NameItemIndex -1 means the
        /// whole column value is used.
        /// </summary>
        protected List<FieldIndex> GetFieldIndexes(SQLiteDataReader reader, List<string> fields, int addressLines)
        {
            List<string> fieldNames = GetReaderFieldNames(reader, true);
            //Set up the indexes to help us add the information from the interim db into the out file ...
            List<FieldIndex> indexes = new List<FieldIndex>();

            int flD = 0;
            foreach (string field in fields)
            {
                FieldIndex fi = new FieldIndex();
                string nfld = field;
                fi.OutputName = field;
                // The prefix is removed only from names listed in DpsSystemFields.SystemFields. Other
                // names are looked up exactly as given.
                if (DpsSystemFields.SystemFields.IndexOf(nfld) != -1)
                {
                    nfld = nfld.Substring(DpsSystemFields.SystemFieldPrefix.Length);
                }

                // IndexOf gives -1 when the reader has no such column; GetReaderValue then yields
                // an empty string, so the field is written blank and the export doesn't fail.
                fi.InputIndex = fieldNames.IndexOf(nfld);
                fi.InputOffset = -1;
                // SqliteOutputName keeps the name as given, prefix included, so the SQLite output
                // columns match the names used when the table was created.
                fi.SqliteOutputName = field;
                // OutputIndex is the field's position in fields; WriteSqliteOutput uses it to
                // choose the parameter slot.
                fi.OutputIndex = flD;
                flD++;

                indexes.Add(fi);
            }

            return indexes;
        }

        /// <summary>
        /// Returns only reader ordinals, -1 for any name the result set lacks; names are matched
        /// exactly, with no prefix removal.
        /// </summary>
        protected List<int> GetFieldIndexes(SQLiteDataReader reader, List<string> fields)
        {
            List<string> fieldNames = GetReaderFieldNames(reader, true);
            List<int> indexes = new List<int>();

            foreach (string field in fields)
            {
                indexes.Add(fieldNames.IndexOf(field));
            }

            return indexes;
        }

        /// <summary>
        /// -1 stands for a missing column and yields an empty string. Otherwise the raw value is
        /// returned; a SQL NULL arrives as DBNull, whose ToString is empty, so GetValue renders it
        /// blank.
        /// </summary>
        object GetReaderValue(SQLiteDataReader reader, int columnIndex)
        {
            if (columnIndex == -1)
            {
                return "";
            }

            return reader.GetValue(columnIndex);
        }

        /// <summary>
        /// Picks one comma-separated item out of a column: "1 High St,Town,AB1 2CD" with itemIndex
        /// 1 gives "Town". A blank column or an index past the last item gives an empty string.
        /// Only the whole value is trimmed, so spaces after a comma stay on the item.
        /// </summary>
        string GetSpecificAddressValue(SQLiteDataReader reader, int columnIndex, int itemIndex)
        {
            string value = GetReaderValue(reader, columnIndex).ToString().Trim();
            if (value == "")
            {
                return value;
            }

            string[] items = value.Split(',');
            if (itemIndex >= items.Length)
            {
                return "";
            }

            return items[itemIndex];
        }

        /// <summary>
        /// InputOffset -1, as GetFieldIndexes sets it, means the whole column, trimmed; any other
        /// offset selects one comma-separated item through GetSpecificAddressValue.
        /// </summary>
        protected string GetValue(SQLiteDataReader reader, FieldIndex index)
        {
            if (index.InputOffset == -1)
            {
                return GetReaderValue(reader, index.InputIndex).ToString().Trim();
            }

            return GetSpecificAddressValue(reader, index.InputIndex, index.InputOffset);
        }

        /// <summary>
        /// A row counts as unmatched when its status column is "1" or blank after trimming. A
        /// missing status column (index -1) reads as blank, so in that case every row is unmatched.
        /// </summary>
        bool IsUnmatched(SQLiteDataReader reader, int statusIndex)
        {
            string statusValue = GetReaderValue(reader, statusIndex).ToString().Trim();
            return statusValue == "1" | string.IsNullOrEmpty(statusValue);
        }

        /// <summary>
        /// Inserts each result row into FileOutputData through one prepared INSERT, with one "?"
        /// placeholder per output column, inside a single transaction. With columns A and B the
        /// query is INSERT INTO FileOutputData([A], [B]) VALUES(?, ?).
        /// </summary>
        BaseExitCode WriteSqliteOutput(SQLiteDataReader reader, SQLiteConnection writeDb, StreamWriter unMatchedWriter,
            List<FieldIndex> indexes, List<string> addressFields, string companyField)
        {
            IndexMatchStatus(reader, out int statusIndex);
            int[] addressIndexes = GetAddressFieldIndexes(reader, addressFields, companyField, out int companyIndex);

            string table = "FileOutputData";
            int fieldCount = indexes.Count;
            string columns = "";
            string values = "";

            if (fieldCount > 0)
            {
                columns = QuoteIdentifier(indexes[0].SqliteOutputName);
                values = "?";

                for (int i = 1; i < fieldCount; i++)
                {
                    columns = columns + ", " + QuoteIdentifier(indexes[i].SqliteOutputName);
                    values = values + ", ?";
                }
            }

            string insertQuery = String.Format("INSERT INTO {0}({1}) VALUES({2})", table, columns, values);

            // Parameters are positional, in the same order as the columns, and start as empty
            // strings so an unset column is inserted as "".
            List<SQLiteParameter> parameters = new List<SQLiteParameter>(fieldCount);
            for (int i = 0; i < fieldCount; i++)
            {
                parameters.Add(new SQLiteParameter());
            }

            foreach (SQLiteParameter parameter in parameters)
            {
                parameter.Value = "";
            }

            SQLiteTransaction transaction = writeDb.BeginTransaction();

            SQLiteCommand cmd = new SQLiteCommand(writeDb);
            cmd.CommandText = insertQuery;
            foreach (SQLiteParameter parameter in parameters)
            {
                cmd.Parameters.Add(parameter);
            }

            int steps = 0;
            bool cancel = false;
            while (reader.Read())
            {
                steps++;

                // Status goes out every 1024 rows: 3000 rows report at 1024 and 2048, then once
                // more with 3000 after the loop. cancel is cleared first because SignalStatus only
                // ever sets it.
                if (steps % 1024 == 0)
                {
                    cancel = false;
                    SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, steps, 0, _currentInputFileName,
                        _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
                    if (cancel)
                    {
                        return BaseExitCode.UserCancelled;
                    }
                }

                for (int i = 0; i < indexes.Count; i++)
                {
                    // OutputIndex picks the parameter slot, so each value lands in the column
                    // named by its FieldIndex.
                    parameters[indexes[i].OutputIndex].Value = GetValue(reader, indexes[i]);
                }

                cmd.ExecuteNonQuery();

                // Every row is exported; unmatched rows are also written to the unmatched file.
                if (_doOutput)
                {
                    if (IsUnmatched(reader, statusIndex))
                    {
                        WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                    }
                }
            }

            SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, steps, 0, _currentInputFileName,
                _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
            if (cancel)
            {
                return BaseExitCode.UserCancelled;
            }

            // Commit is reached only after the final status call returns without cancellation.
            transaction.Commit();
            return BaseExitCode.Success;
        }

        /// <summary>
        /// Writes one record element per row, with a child element for each output field. Field
        /// names go through XmlConvert.EncodeLocalName so names that aren't valid XML still work,
        /// for example "Post Code" becomes Post_x0020_Code.
        /// </summary>
        BaseExitCode WriteXmlOutput(SQLiteDataReader reader, XmlWriter writer, StreamWriter unMatchedWriter,
            List<FieldIndex> indexes, List<string> addressFields, string companyField)
        {
            IndexMatchStatus(reader, out int statusIndex);
            int[] addressIndexes = GetAddressFieldIndexes(reader, addressFields, companyField, out int companyIndex);

            int steps = 0;
            bool cancel = false;
            while (reader.Read())
            {
                steps++;

                if (steps % 1024 == 0)
                {
                    cancel = false;
                    SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, steps, 0, _currentInputFileName,
                        _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
                    if (cancel)
                    {
                        return BaseExitCode.UserCancelled;
                    }
                }

                writer.WriteStartElement("record");
                for (int i = 0; i < indexes.Count; i++)
                {
                    string val = GetValue(reader, indexes[i]);
                    writer.WriteElementString(XmlConvert.EncodeLocalName(indexes[i].OutputName), val.Trim());
                }

                writer.WriteEndElement();

                if (_doOutput)
                {
                    if (IsUnmatched(reader, statusIndex))
                    {
                        WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                    }
                }
            }

            SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, steps, 0, _currentInputFileName,
                _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
            if (cancel)
            {
                return BaseExitCode.UserCancelled;
            }

            return BaseExitCode.Success;
        }

        /// <summary>
        /// IndexMatchStatus will be overriden in subclasses as the IndexRecordTypeStat will only exist in the 
        /// advanced mode outputs.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="statusIndex"></param>
        protected virtual void IndexMatchStatus(SQLiteDataReader reader, out int statusIndex)
        {
            // Every exporter calls this first, so exporting through a class that doesn't override
            // it fails here before any row is read.
            throw new NotSupportedException("This method is not supported on this object");
        }

        /// <summary>
        /// Looks up the company column and each address column by exact name in the result schema;
        /// any name not found gets -1, which GetReaderValue turns into an empty value.
        /// </summary>
        void PopulateAddressIndexes(SQLiteDataReader reader, List<string> addressFields, string companyField,
            out int[] addressIndexes, out int companyIndex)
        {
            DataTable tbl = reader.GetSchemaTable();

            List<string> al = new List<string>();
            foreach (DataRow t in tbl.Rows)
            {
                al.Add((string) t["ColumnName"]);
            }

            companyIndex = al.IndexOf(companyField);

            addressIndexes = new int[addressFields.Count];
            for (int i = 0; i < addressFields.Count; i++)
            {
                addressIndexes[i] = al.IndexOf(addressFields[i]);
            }
        }

        /// <summary>
        /// Does the lookup only when unmatched output is on; otherwise it returns null and -1,
        /// which WriteUnmatchedRecord never receives because the exporters call it under the same
        /// _doOutput check.
        /// </summary>
        int[] GetAddressFieldIndexes(SQLiteDataReader reader, List<string> addressFields, string companyField,
            out int companyIndex)
        {
            if (_doOutput)
            {
                int[] addressIndexes = null;
                PopulateAddressIndexes(reader, addressFields, companyField, out addressIndexes, out companyIndex);
                return addressIndexes;
            }

            companyIndex = -1;
            return null;
        }

        /// <summary>
        /// Returns the company value in slot 0 followed by the address values, all trimmed, and
        /// sets hasData when any of them is non-blank. With a blank company and addresses "" and
        /// "Town", the array is ["", "", "Town"] and hasData is true. The casts expect text
        /// columns.
        /// </summary>
        private string[] GetAddressFieldValues(SQLiteDataReader reader, int[] addressIndexes, int companyIndex,
            out bool hasData)
        {
            string[] addressFieldValues = new string[addressIndexes.Length + 1];

            hasData = false;
            addressFieldValues[0] = ((string) GetReaderValue(reader, companyIndex)).Trim();

            if (addressFieldValues[0] != "")
            {
                hasData = true;
            }

            for (int i = 0; i < addressIndexes.Length; i++)
            {
                addressFieldValues[i + 1] = ((string) GetReaderValue(reader, addressIndexes[i])).Trim();
                if (!hasData && addressFieldValues[i + 1] != "")
                {
                    hasData = true;
                }
            }

            return addressFieldValues;
        }

        /// <summary>
        /// Applies the same trim and blank check as GetAddressFieldValues to a plain list of
        /// ordinals, without the company slot.
        /// </summary>
        string[] GetFieldValues(SQLiteDataReader reader, int[] indexes, out bool hasData)
        {
            string[] values = new string[indexes.Length];

            hasData = false;

            for (int i = 0; i < indexes.Length; i++)
            {
                values[i] = ((string) GetReaderValue(reader, indexes[i])).Trim();
                if (!hasData && values[i] != "")
                {
                    hasData = true;
                }
            }

            return values;
        }

        /// <summary>
        /// Appends one comma-separated line, company first and then the address values, to the
        /// unmatched file. Nothing is written when there are no address fields or when every value
        /// is blank. Values aren't quoted: a blank company with "1 Main St" and "Town" writes ",1
        /// Main St,Town".
        /// </summary>
        void WriteUnmatchedRecord(SQLiteDataReader reader, StreamWriter writer, int[] addressIndexes, int companyIndex)
        {
            if (addressIndexes.Length <= 0)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            string[] fieldData = GetAddressFieldValues(reader, addressIndexes, companyIndex, out bool hasData);

            if (!hasData)
            {
                return;
            }

            sb.Append(fieldData[0]);
            for (int i = 1; i < addressIndexes.Length + 1; i++)
            {
                sb.Append(",");
                sb.Append(fieldData[i]);
            }

            writer.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Writes one line per row, joining the trimmed values with delimiter and wrapping each in
        /// double quotes only when the delimiter is a comma, as the header in OpenDelimitedFile
        /// does. Values A and B with "|" give A|B.
        /// </summary>
        BaseExitCode WriteDelimitedOutput(SQLiteDataReader reader, StreamWriter writer, StreamWriter unMatchedWriter,
            List<FieldIndex> indexes, string delimiter, List<string> addressFields, string companyField)
        {
            IndexMatchStatus(reader, out int statusIndex);
            int[] addressIndexes = GetAddressFieldIndexes(reader, addressFields, companyField, out int companyIndex);

            string quote = "";
            if (delimiter == ",")
            {
                quote = "\"";
            }

            StringBuilder sb = new StringBuilder();
            int a = 0;
            bool cancel = false;
            while (reader.Read())
            {
                a++;
                if (a % 1024 == 0)
                {
                    cancel = false;
                    SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, a, 0, _currentInputFileName,
                        _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
                    if (cancel)
                    {
                        return BaseExitCode.UserCancelled;
                    }
                }

                // With no output fields nothing is written for a row, and the unmatched check
                // inside this block is skipped as well.
                if (indexes.Count > 0)
                {
                    sb.Append(quote);
                    sb.Append(GetValue(reader, indexes[0]).Trim());
                    sb.Append(quote);

                    for (int k = 1; k < indexes.Count; k++)
                    {
                        sb.Append(delimiter);
                        sb.Append(quote);
                        sb.Append(GetValue(reader, indexes[k]).Trim());
                        sb.Append(quote);
                    }

                    writer.WriteLine(sb.ToString());

                    if (_doOutput)
                    {
                        if (IsUnmatched(reader, statusIndex))
                        {
                            WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                        }
                    }
                }

                // The builder is reused across rows, so it is cleared after each one.
                sb.Clear();
            }

            SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, a, 0, _currentInputFileName,
                _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
            if (cancel)
            {
                return BaseExitCode.UserCancelled;
            }

            return BaseExitCode.Success;
        }

        /// <summary>
        /// Writes each row as its values concatenated, each padded to lengths[i], the same list the
        /// header used. lengths is indexed by position in indexes, so the two lists must line up. A
        /// value longer than its width makes EnsureLength throw NotSupportedException, which ends
        /// the export.
        /// </summary>
        BaseExitCode WriteFixedWidthOutput(SQLiteDataReader reader, StreamWriter writer, StreamWriter unMatchedWriter,
            List<FieldIndex> indexes, List<int> lengths, List<string> addressFields, string companyField)
        {
            IndexMatchStatus(reader, out int statusIndex);
            int[] addressIndexes = GetAddressFieldIndexes(reader, addressFields, companyField, out int companyIndex);

            int steps = 0;
            bool cancel = false;
            StringBuilder sb = new StringBuilder();
            while (reader.Read())
            {
                steps++;

                if (steps % 1024 == 0)
                {
                    cancel = false;
                    SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, steps, 0, _currentInputFileName,
                        _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
                    if (cancel)
                    {
                        return BaseExitCode.UserCancelled;
                    }
                }

                if (indexes.Count > 0)
                {
                    for (int i = 0; i < indexes.Count; i++)
                    {
                        sb.Append(EnsureLength(GetValue(reader, indexes[i]).Trim(), lengths[i]));
                    }

                    writer.WriteLine(sb.ToString());
                }

                // Unlike the delimited exporter, this exporter runs the unmatched check even when
                // there are no output fields.
                if (_doOutput)
                {
                    if (IsUnmatched(reader, statusIndex))
                    {
                        WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                    }
                }

                sb.Clear();
            }

            // This exporter closes the reader itself once all rows are read, before the final
            // status call.
            reader.Close();

            SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, steps, 0, _currentInputFileName,
                _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
            if (cancel)
            {
                return BaseExitCode.UserCancelled;
            }

            return BaseExitCode.Success;
        }

        /// <summary>
        /// Writes each row as one fixed-width DBF record through DbfWriter, padding each value to
        /// lengths[i] with EnsureLength; these widths must equal those declared in OpenDbfFile.
        /// </summary>
        BaseExitCode WriteDbfOutput(SQLiteDataReader reader, DbfWriter writer, StreamWriter unMatchedWriter,
            List<FieldIndex> indexes, List<int> lengths, List<string> addressFields, string companyField)
        {
            IndexMatchStatus(reader, out int statusIndex);
            int[] addressIndexes = GetAddressFieldIndexes(reader, addressFields, companyField, out int companyIndex);

            StringBuilder sb = new StringBuilder();
            int steps = 0;
            bool cancel = false;

            while (reader.Read())
            {
                steps++;

                if (steps % 1024 == 0)
                {
                    cancel = false;
                    SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, steps, 0, _currentInputFileName,
                        _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
                    if (cancel)
                    {
                        return BaseExitCode.UserCancelled;
                    }
                }

                if (indexes.Count > 0)
                {
                    for (int i = 0; i < indexes.Count; i++)
                    {
                        sb.Append(EnsureLength(GetValue(reader, indexes[i]), lengths[i]));
                    }

                    // The leading space fills the DBF deletion-flag byte, where a space marks a
                    // live record.
                    writer.WriteDataRecord(" " + sb.ToString());
                    if (_doOutput)
                    {
                        if (IsUnmatched(reader, statusIndex))
                        {
                            WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                        }
                    }
                }

                sb.Clear();
            }

            SignalStatus("Exporting...", (int) GenericProcessingStage.Exporting, steps, 0, _currentInputFileName,
                _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
            if (cancel)
            {
                return BaseExitCode.UserCancelled;
            }

            return BaseExitCode.Success;
        }

        /// <summary>
        /// Pads a value on the right to exactly len characters: "AB" with 5 gives "AB   ". A longer
        /// value is never cut; "ABCDEF" with 5 throws NotSupportedException naming the value and
        /// the width.
        /// </summary>
        string EnsureLength(string source, int len)
        {
            if (source.Length < len)
            {
                return source.PadRight(len, ' ');
            }

            if (source.Length > len)
            {
                throw new NotSupportedException(String.Format("Value '{0}' exceeds the field length of {1}.", source, len));
            }

            return source;
        }

        /// <summary>
        /// Closes the initiated file for delimited, xml, sqlite, fixed width or dbf output
        /// </summary>
        protected void CloseOutput(object writer, DataFileOptions dataFileOptions)
        {
            // The format must be the one given to InitiateOutput; otherwise the as-cast yields
            // null and the close call throws.
            switch (dataFileOptions.Format)
            {
                case OutputFileFormat.Delimited:
                {
                    CloseDelimitedFile(writer as StreamWriter);
                    return;
                }
                case OutputFileFormat.Xml:
                {
                    CloseXmlFile(writer as XmlWriter);
                    return;
                }
                case OutputFileFormat.Sqlite:
                {
                    CloseSqliteFile(writer as SQLiteConnection);
                    return;
                }
                case OutputFileFormat.FixedWidth:
                {
                    CloseFixedWidthFile(writer as StreamWriter);
                    return;
                }
                case OutputFileFormat.Dbf:
                {
                    CloseDbfFile(writer as DbfWriter);
                    return;
                }
                default:
                {
                    throw new NotSupportedException(string.Format("Output Format '{0}' is not supported.",
                        dataFileOptions.Format));
                }
            }
        }

        void CloseSqliteFile(SQLiteConnection connection)
        {
            connection.Close();
        }

        /// <summary>
        /// Closes the FileOutputData root element opened in OpenXmlFile, then ends the document
        /// before flushing and closing.
        /// </summary>
        void CloseXmlFile(XmlWriter writer)
        {
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
        }

        void CloseDelimitedFile(StreamWriter writer)
        {
            writer.Flush();
            writer.Close();
        }

        void CloseFixedWidthFile(StreamWriter writer)
        {
            writer.Flush();
            writer.Close();
        }

        void CloseDbfFile(DbfWriter writer)
        {
            writer.Close(false);
        }

        /// <summary>
        /// Lays out one input record as a fixed-width line in combined-header order, appending it
        /// to flatRecord. Each output field takes the input field that inputReaderMapping names,
        /// padded or cut to combinedHeader.Lengths; a -1 mapping, or an input too short to hold the
        /// mapped index, gives a run of spaces. With lengths [5, 3], mapping [1, -1] and fields
        /// ["x", "Hello World"], it appends "Hello" and then three spaces.
        /// </summary>
        protected bool BuildRecord(int recordNumber, SydaVan.LL.kbCsv.DataRecord record, HeaderRecord combinedHeader, List<int> inputReaderMapping, StringBuilder flatRecord)
        {
            try
            {
                //Iterate through the output fields and add the mapped input value (or spaces) for each one
                for (int outputIndex = 0; outputIndex < inputReaderMapping.Count; outputIndex++)
                {
                    int inputIndex = inputReaderMapping[outputIndex];
                    if (inputIndex == -1)
                    {
                        flatRecord.Append(new string(' ', combinedHeader.Lengths[outputIndex]));
                    }
                    else if (record.Fields.Count <= inputIndex)
                    {
                        //We need to put in as many spaces as the length of the field ....
                        for (int addSpaces = 0;
                            addSpaces < combinedHeader.Lengths[outputIndex];
                            addSpaces++)
                        {
                            flatRecord.Append(' ');
                        }
                    }
                    else
                    {
                        string value = record.Fields[inputIndex];
                        if (value.Length == combinedHeader.Lengths[outputIndex])
                        {
                            flatRecord.Append(value);
                        }
                        else if (value.Length < combinedHeader.Lengths[outputIndex])
                        {
                            flatRecord.Append(value.PadRight(combinedHeader.Lengths[outputIndex]));
                        }
                        else
                        {
                            flatRecord.Append(value.Substring(0, combinedHeader.Lengths[outputIndex]));
                        }
                    }
                }
            }
            catch
            {
                // Any failure logs a warning and returns false so the caller skips the record;
                // flatRecord may still hold part of the line.
                SignalWarning(string.Format("Record {0} ('{1}') could not be parsed by the kbCSV file reader - terminating", recordNumber, record));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads one input file into a table of the interim SQLite database, laying each record out
        /// by the combined header through BuildRecord. The table is created from combinedHeader
        /// before the input file is opened. The return value is the cancel flag: it is true when a
        /// listener cancelled or when the input couldn't be opened, and in that second case loaded
        /// is -1. Otherwise loaded is the number of records read after any header row.
        /// </summary>
        protected virtual bool LoadFileIntoSqlite(SydaVan.LL.Swift.Options.Inputs.InputDataFile inputFile, string outputFilename, string outputTableName, HeaderRecord combinedHeader, ref int loaded)
        {
            string createSql;
            LiteWriter writer;
            SimpleDataTableMapCollection dataMap;
            StringBuilder sb;
            bool cancel;
            bool endOfData;
            int phaseIndex;
            int steps;

            DataRecord dataRecord;
            List<int> mapper;

            SignalMessage("LoadFileIntoSqlite");

            createSql = combinedHeader.SimpleStructure();

            writer = new LiteWriter();
            writer.FileName = outputFilename;

            //Use the writer to create the table ....
            writer.AddFields(combinedHeader);
            writer.Open(outputTableName);

            //Use a dataMap to map between input file 
            //(aka data to be loaded) and the output data being written.
            dataMap = SimpleStructure.MapFileColumnListFromSimpleStructure(null, writer.Columns, createSql);

            sb = new StringBuilder(300);
            cancel = false;
            endOfData = false;
            _recordsLoaded = 0;
            phaseIndex = 0;
            steps = 0;

            //Open the reader for the particular input file

            string inputPath = CombinePath(inputFile.FileDetails.Path,
                inputFile.FileDetails.FileName, "Using original import data");

            CysalinDataReader reader;
            try
            {
                reader = new CysalinDataReader(inputPath, inputFile.Definition);
            }
            catch (FileNotFoundException fnfEx)
            {
                SignalError(String.Format("The expected CYSALIN input file '{0}' could not be found.", inputPath), fnfEx);
                loaded = -1;
                return true;
            }
            catch (DirectoryNotFoundException dfnfEx)
            {
                SignalError(String.Format("The expected CYSALIN input file '{0}' could not be found.", inputPath), dfnfEx);
                loaded = -1;
                return true;
            }
            catch (IOException ioEx)
            {
                SignalError(String.Format("An IO error occurred opening the input file '{0}'. Error = {1}.", inputPath, ioEx.Message), ioEx);
                loaded = -1;
                return true;
            }

            // BuildRecord treats any -1 entry in this mapping as a field the file doesn't supply
            // and fills that field with spaces.
            mapper = combinedHeader.CreateMapping(reader.HeaderRecord);
            dataRecord = reader.First();
            endOfData = dataRecord == null;

            // With a header row the first record read is the header, so endOfData is decided again
            // from the record after it. A file holding only its header row loads nothing.
            if (inputFile.Definition.header_rec)
            {
                dataRecord = reader.ReadDataRecord();
                endOfData = dataRecord == null;
                SignalMessage("Skipping header record");
            }

            SignalMessage("Adding input file to Interim Database");

            while (!endOfData)
            {
                try
                {
                    // Status goes out before records 0, 2048, 4096 and so on, so a listener can
                    // cancel before the first record is written. A cancel breaks out of the loop,
                    // leaving loaded at the count reached so far and _recordsLoaded at zero.
                    if (steps % 2048 == 0)
                    {
                        SignalStatus("Writing Data to Interim Database File...", (int)GenericProcessingStage.Importing, steps, 0, _currentInputFileName,
                            _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
                        if (cancel)
                        {
                            break;
                        }
                    }

                    if (combinedHeader.Fields.Count > 0)
                    {
                        if (BuildRecord(steps, dataRecord, combinedHeader, mapper, sb))
                        {
                            // Records rejected by BuildRecord are skipped but still counted in
                            // steps.
                            writer.Write(" " + sb.ToString(), dataMap, null, 0);
                        }

                        // Setting the length to zero clears the builder for the next record,
                        // including any partial line left by a failed BuildRecord.
                        sb.Length = 0;
                    }

                    dataRecord = reader.ReadDataRecord();
                    endOfData = dataRecord == null;
                    steps++;
                }
                catch (Exception e)
                {
                    // Any other failure while reading or writing is logged and rethrown, wrapped
                    // with the record number, so it ends the whole load.
                    SignalError(String.Format("An error occurred building an interim database record ({0}). Error = {1}", steps, e.Message), e);
                    throw new Exception(
                        "An error occurred building an interim database record (" + steps + "). Error = " + e.Message, e);
                }
            }

            if (!cancel)
            {
                _recordsLoaded = steps;
                SignalMessage("Records loaded into interim database: " + _recordsLoaded.ToString());
            }

            // The reader and writer are closed both at normal end of data and after a cancel,
            // before the result is returned.
            reader.CloseReader();
            writer.Close(true);

            // The final status with the full count is sent only when the load wasn't cancelled.
            if (!cancel)
            {
                SignalStatus("Writing Data to Interim Database File...", (int)GenericProcessingStage.Importing, steps, 0, _currentInputFileName,
                    _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
            }

            loaded = steps;
            return cancel;
        }

        /// <summary>
        /// Same steps as the overload above, for the Dps InputDataFile type; the two bodies match
        /// line for line, so a change to one usually belongs in both.
        /// </summary>
        protected virtual bool LoadFileIntoSqlite(SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile inputFile, string outputFilename, string outputTableName, HeaderRecord combinedHeader, ref int loaded)
        {
            string createSql;
            LiteWriter writer;
            SimpleDataTableMapCollection dataMap;
            StringBuilder sb;
            bool cancel;
            bool endOfData;
            int phaseIndex;
            int steps;

            DataRecord dataRecord;
            List<int> mapper;

            SignalMessage("LoadFileIntoSqlite");

            createSql = combinedHeader.SimpleStructure();

            writer = new LiteWriter();
            writer.FileName = outputFilename;

            //Use the writer to create the table ....
            writer.AddFields(combinedHeader);
            writer.Open(outputTableName);

            //Use a dataMap to map between input file 
            //(aka data to be loaded) and the output data being written.
            dataMap = SimpleStructure.MapFileColumnListFromSimpleStructure(null, writer.Columns, createSql);

            sb = new StringBuilder(300);
            cancel = false;
            endOfData = false;
            _recordsLoaded = 0;
            phaseIndex = 0;
            steps = 0;

            //Open the reader for the particular input file

            string inputPath = CombinePath(inputFile.FileDetails.Path,
                inputFile.FileDetails.FileName, "Using original import data");

            CysalinDataReader reader;
            try
            {
                reader = new CysalinDataReader(inputPath, inputFile.Definition);
            }
            catch (FileNotFoundException fnfEx)
            {
                SignalError(String.Format("The expected CYSALIN input file '{0}' could not be found.", inputPath), fnfEx);
                loaded = -1;
                return true;
            }
            catch (DirectoryNotFoundException dfnfEx)
            {
                SignalError(String.Format("The expected CYSALIN input file '{0}' could not be found.", inputPath), dfnfEx);
                loaded = -1;
                return true;
            }
            catch (IOException ioEx)
            {
                SignalError(String.Format("An IO error occurred opening the input file '{0}'. Error = {1}.", inputPath, ioEx.Message), ioEx);
                loaded = -1;
                return true;
            }

            mapper = combinedHeader.CreateMapping(reader.HeaderRecord);
            dataRecord = reader.First();
            endOfData = dataRecord == null;

            if (inputFile.Definition.header_rec)
            {
                dataRecord = reader.ReadDataRecord();
                endOfData = dataRecord == null;
                SignalMessage("Skipping header record");
            }

            SignalMessage("Adding input file to Interim Database");

            while (!endOfData)
            {
                try
                {
                    if (steps % 2048 == 0)
                    {
                        SignalStatus("Writing Data to Interim Database File...", (int)GenericProcessingStage.Importing, steps, 0, _currentInputFileName,
                            _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
                        if (cancel)
                        {
                            break;
                        }
                    }

                    if (combinedHeader.Fields.Count > 0)
                    {
                        if (BuildRecord(steps, dataRecord, combinedHeader, mapper, sb))
                        {
                            writer.Write(" " + sb.ToString(), dataMap, null, 0);
                        }

                        sb.Length = 0;
                    }

                    dataRecord = reader.ReadDataRecord();
                    endOfData = dataRecord == null;
                    steps++;
                }
                catch (Exception e)
                {
                    SignalError(String.Format("An error occurred building an interim database record ({0}). Error = {1}", steps, e.Message), e);
                    throw new Exception("An error occurred building an interim database record (" + steps + "). Error = " + e.Message, e);
                }
            }

            if (!cancel)
            {
                _recordsLoaded = steps;
                SignalMessage("Records loaded into interim database: " + _recordsLoaded.ToString());
            }

            reader.CloseReader();
            writer.Close(true);

            if (!cancel)
            {
                SignalStatus("Writing Data to Interim Database File...", (int)GenericProcessingStage.Importing, steps, 0, _currentInputFileName,
                    _currentFileNum, _currentInputQty, _totalFiles, ref cancel);
            }

            loaded = steps;
            return cancel;
        }

        /// <summary>
        /// Builds a per-input output path in output.Folder from the input's name without extension,
        /// an underscore, FileRoot and the format's extension: "data.csv" with FileRoot "sorted"
        /// and Xml output gives "data_sorted.xml".
        /// </summary>
        protected string GetIndividualOutputFilename(DataFileOptions output, string filename)
        {
            string ext = GetExtension(output.Format, output.FieldDelimiter);
            return CombinePath(output.Folder,
                Path.GetFileNameWithoutExtension(filename) + "_" + output.FileRoot + ext,
                "Sorted file output filename");
        }

        /// <summary>
        /// Returns true when the path is empty, names no file, or names a file it manages to
        /// delete; a failed delete is reported and gives false. File.Exists returns false for null,
        /// so a null path also returns true.
        /// </summary>
        protected bool FileNoLongerExists(string mergedOutputFile)
        {
            if (mergedOutputFile == "" || !File.Exists(mergedOutputFile))
            {
                return true;
            }

            try
            {
                File.Delete(mergedOutputFile);
                return true;
            }
            catch (Exception ex)
            {
                SignalError($"An error occurred deleting the file '{mergedOutputFile}'", ex);
                return false;
            }
        }

        /// <summary>
        /// Builds the output column names: every field of the input definition, then each
        /// configured output field. The "-" placeholder becomes one name per address line by
        /// appending the line number, so with three lines it yields "-1", "-2" and "-3", and with
        /// zero lines it adds nothing.
        /// </summary>
        protected List<string> GetIndividualOutputFields(FileDefinitionFieldCollection fields,
            DataFileOptions dataFileOptions, int addressLines)
        {
            List<string> retVal = new List<string>();
            foreach (FileDefinitionField item in fields)
            {
                retVal.Add(item.name);
            }

            foreach (OutputField item in dataFileOptions.OutputFields)
            {
                if (item.FieldName != nullString)
                {
                    retVal.Add(item.FieldName);
                }
                else
                {
                    for (int i = 1; i <= addressLines; i++)
                    {
                        retVal.Add(item.FieldName + i.ToString());
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Uses the same placeholder expansion as GetIndividualOutputFields but leaves out the
        /// input definition's fields; used for merged output.
        /// </summary>
        protected List<string> GetMergeOutputFields(DataFileOptions dataFileOptions, int addressLines)
        {
            List<string> retVal = new List<string>();
            foreach (OutputField item in dataFileOptions.OutputFields)
            {
                if (item.FieldName != nullString)
                {
                    retVal.Add(item.FieldName);
                }
                else
                {
                    for (int i = 1; i <= addressLines; i++)
                    {
                        retVal.Add(item.FieldName + i.ToString());
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Ensures that the combined output file (or, when not combining, each individual output file)
        /// does not already exist, deleting it where necessary
        /// </summary>
        protected bool ValidateOutputs(DataFileOptions dataFileOptions,
            List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> inputs)
        {
            // In merge mode only the single combined file, FileRoot plus the extension in Folder,
            // is checked, whatever inputs are given.
            if (dataFileOptions.MergeInputs)
            {
                string fout = GetExtension(dataFileOptions.Format, dataFileOptions.FieldDelimiter);

                string outputFile = CombinePath(dataFileOptions.Folder, dataFileOptions.FileRoot + fout,
                    "Using Repository Output data Path and Filename to create a combined output filename");

                return FileNoLongerExists(outputFile);
            }

            // Otherwise each input's own output file is checked in turn; the first one that can't
            // be removed returns false, and any files already deleted stay deleted.
            foreach (SydaVan.LL.Swift.Options.Inputs.InputDataFile df in inputs)
            {
                string outputFile = GetIndividualOutputFilename(dataFileOptions, df.FileDetails.FileName);

                if (!FileNoLongerExists(outputFile))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Ensures that the combined output file (or, when not combining, each individual output file)
        /// does not already exist, deleting it where necessary
        /// </summary>
        protected bool ValidateOutputs(DataFileOptions dataFileOptions,
            List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile> inputs)
        {
            // Same checks as the overload above, for Dps inputs.
            if (dataFileOptions.MergeInputs)
            {
                string fout = GetExtension(dataFileOptions.Format, dataFileOptions.FieldDelimiter);

                string outputFile = CombinePath(dataFileOptions.Folder, dataFileOptions.FileRoot + fout,
                    "Using Repository Output data Path and Filename to create a combined output filename");

                return FileNoLongerExists(outputFile);
            }

            foreach (SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile df in inputs)
            {
                string outputFile = GetIndividualOutputFilename(dataFileOptions, df.FileDetails.FileName);

                if (!FileNoLongerExists(outputFile))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
