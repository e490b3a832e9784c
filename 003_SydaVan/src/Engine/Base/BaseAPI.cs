/*
 * Loads input files into an interim SQLite table as fixed-width records, then exports rows from a
 * SQLite reader to delimited, XML, SQLite, fixed-width or DBF output, writing records whose match
 * status is empty or equals a looked-up value to a separate unmatched stream. Output goes through
 * three calls that must use the same format. InitiateOutput returns the writer as a plain object,
 * WriteOutput casts it back by format and fills it, and CloseOutput finishes it. Every status,
 * error, warning and message goes to both a public event and the _audit logger. A StatusChanged
 * subscriber can cancel the load or export loops through a ref flag.
 */
using SydaVan.IO;
using SydaVan.IO.Options;
using SydaVan.IO.Writers;
using SydaVan.LL.FileAnalyser;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.FileReader;
using SydaVan.LL.FileWriter;
using SydaVan.LL.kbCsv;
using SydaVan.LL.SimpleFileAnalysis;
using SydaVan.LL.SortMessages;
using SydaVan.LL.Swift;
using SydaVan.LL.Swift.Fixed;
using SydaVan.LL.Swift.Options.Inputs;
using SydaVan.LL.TSBdataReader;
using SydaVan.LL.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using DpsInputDataFile = SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile;

namespace SydaVan.Engine.Base
{
    /// <summary>
    /// Base class for the processing engines. The per-file fields below are only read in this
    /// class, and are copied into every status event raised by the load and export loops.
    /// </summary>
    public class BaseAPI
    {
        /// <summary>
        /// Stage values are passed to SignalStatus as ints through its phase argument.
        /// SortMessages_StatusChanged tests the runtime type of the event's Stage against this enum
        /// and DpsProcessingStage.
        /// </summary>
        public enum GenericProcessingStage { VerifyingInputFormat, Importing, AnalysingAddress, DPS, Exporting }
        public enum ParserProcessingStage { VerifyingInputFormat, Importing, ParsingAddress, AnalysingAddress, ParsingName, ParsingTFSX, CompringNames, Exporting }
        public enum DpsProcessingStage { WaitingForAnotherProcessToFinish, VerifyingInputFormat, Importing, Dps, Exporting }

        /// <summary>
        /// This class never assigns it, so a subclass has to set it before any Signal method runs.
        /// SignalStatus, SignalError, SignalMessage and SignalWarning all write to it, as does
        /// SortMessages_StatusChanged.
        /// </summary>
        protected LL.Logger.OperationLogger _audit;
        protected object thisLock = new object();

        /// <summary>
        /// Raised from SignalStatus before the audit log is written. A handler that sets Cancel on
        /// the event arguments stops the current load or export loop.
        /// </summary>
        public event StatusChangedEventHandler StatusChanged;
        /// <summary>
        /// Raised for every error, message and warning, including errors that SignalError's tofile
        /// overload keeps out of the audit log.
        /// </summary>
        public event AuditMessageReceivedHandler AuditMessageReceived;
        /// <summary>
        /// Nothing in this class changes it, so the export writers always look up the status column
        /// and write unmatched records.
        /// </summary>
        private bool _generateMessages = true;

        /// <summary>
        /// These four values are passed unchanged into each SignalStatus call made by the export
        /// writers and by LoadFileIntoSqlite.
        /// </summary>
        protected string _currentInputFileName;
        protected int _currentInputQty;
        protected int _currentFileNum;
        protected int _totalFiles;

        /// <summary>
        /// LoadFileIntoSqlite resets this to zero when it starts and stores the record count only
        /// when the load was not cancelled.
        /// </summary>
        private int _loadedRecords;

        /// <summary>
        /// An output field with exactly this name becomes numbered columns, one per address line,
        /// in GetIndividualOutputFields and GetMergeOutputFields.
        /// </summary>
        private static string ADDRESS_LINE_FIELD = "Address Line";

        /// <summary>
        /// Any format not named in the switch keeps ".csv", FixedWidth included. For example,
        /// Delimited with "|" gives ".txt", Delimited with "," gives ".csv", and Sqlite gives
        /// ".sqlite".
        /// </summary>
        public static string GetExtension(OutputFileFormat outputFileFormat, string fieldDelimiter)
        {
            string sExt = ".csv";
            switch (outputFileFormat)
            {
                case OutputFileFormat.Delimited:
                    if (fieldDelimiter == "|") sExt = ".txt";
                    break;

                case OutputFileFormat.Dbf:                  sExt = ".dbf";
                    break;

                case OutputFileFormat.Sqlite:               sExt = ".sqlite";
                    break;

                case OutputFileFormat.Xml:                  sExt = ".xml";
                    break;
            }

            return sExt;
        }

        /// <summary>
        /// Builds one audit line from a status event. Stages of any type other than the two tested
        /// here leave the message as the empty string, and that empty string is still written.
        /// </summary>
        private void SortMessages_StatusChanged(CYSALINParserStatusChangedEventArgs e)
        {
            string statusMessage = "";
            try
            {
                // This compares exact runtime types, so the Stage object must be a boxed value of
                // the enum itself for a branch to match.
                if (e.Stage.GetType() == typeof(GenericProcessingStage))
                {
                    GenericProcessingStage st = (GenericProcessingStage)e.Stage;
                    statusMessage = string.Format("Status: {0} ({1} / {2} / {3})", st, e.Phase, e.Progress, e.SortIndex);
                }
                else if (e.Stage.GetType() == typeof(DpsProcessingStage))
                {
                    DpsProcessingStage st = (DpsProcessingStage)e.Stage;
                    statusMessage = string.Format("Status: {0} ({1} / {2} / {3})", st, e.Phase, e.Progress, e.SortIndex);
                }
            }
            catch (Exception ex)
            {
                // A failure while reading the event's properties is logged as text instead of
                // being thrown to the caller.
                statusMessage = "Error reading/interpreting events: " + e.Phase + " / " + ex.Message;
            }
            _audit.WriteMessage(statusMessage);
        }

        /// <summary>
        /// Raises StatusChanged first and logs afterwards, so the log line and the cancel check
        /// both see any Cancel value a subscriber set.
        /// </summary>
        protected void SignalStatus(string phaseDescription, int phase, int progress, int sortIndex, string fileName, int fileIndex, int currentInputQty, int totalFiles, ref bool cancel)
        {
            // Cancel starts false for every event, so only a subscriber in this call can request
            // cancellation.
            CYSALINParserStatusChangedEventArgs e = new CYSALINParserStatusChangedEventArgs(phaseDescription, phase, progress, sortIndex, fileName, fileIndex, currentInputQty, totalFiles, false);
            
            OnStatusChangedEvent(e);
            SortMessages_StatusChanged(e);
            // The flag is only ever set to true here and never cleared. A caller that passes true
            // keeps true, which is why the export loops reset their flag before each periodic
            // call.
            if (e.Cancel)
                cancel = e.Cancel;
            if (cancel)
                _audit.WriteMessage("Cancelled status received");
        }

        /// <summary>
        /// Sends the bare message to subscribers and logs it with an "Error: " prefix.
        /// </summary>
        protected void SignalError(string message, Exception except)
        {
            OnAuditMessageEvent(new CYSALINMessageEventArgs(message));
            _audit.WriteMessage("Error: " + message);
        }

        /// <summary>
        /// When tofile is false, only event subscribers see the error and nothing reaches the audit
        /// log.
        /// </summary>
        protected void SignalError(string message, Exception except, bool tofile)
        {
            OnAuditMessageEvent(new CYSALINMessageEventArgs(message));
            if (tofile)
                _audit.WriteMessage("Error: " + message);
        }

        protected void SignalMessage(string message)
        {
            OnAuditMessageEvent(new CYSALINMessageEventArgs(message));
            _audit.WriteMessage("Message: " + message);
        }

        /// <summary>
        /// Warnings go to the logger's warning method, not to WriteMessage as messages and errors
        /// do.
        /// </summary>
        protected void SignalWarning(string message)
        {
            OnAuditMessageEvent(new CYSALINMessageEventArgs(message));
            _audit.WriteWarning("Warning: " + message);
        }

        /// <summary>
        /// The null check lets these events be raised when no handler is attached.
        /// </summary>
        protected virtual void OnAuditMessageEvent(CYSALINMessageEventArgs e)
        {
            if (AuditMessageReceived != null)
                AuditMessageReceived(this, e);
        }

        protected virtual void OnStatusChangedEvent(CYSALINParserStatusChangedEventArgs e)
        {
            if (StatusChanged != null)
                StatusChanged(this, e);
        }

        /// <summary>
        /// Path.Combine throws on null arguments or on invalid path characters. The error is logged
        /// with the purpose and both parts, then rethrown unchanged, so callers still get the
        /// original exception.
        /// </summary>
        protected string CombinePath(string path1, string path2, string purpose)
        {
            try
            {
                return Path.Combine(path1, path2);
            }
            catch (Exception ex)
            {
                // The purpose is placeholder {2} but appears first in the text, followed by the
                // two path parts.
                SignalError(string.Format("Could not combine: {2}: <{0}> and <{1}>", path1, path2, purpose), ex);

                throw;
            }
        }

        /// <summary>
        /// Only these four plain delimited formats count as complete. Every other declared format,
        /// including DelimitedComplex and FlatDelimited, gives false.
        /// </summary>
        private bool IsFileDefinitionFileComplete(FileEnums.Format format)
        {
            switch (format)
            {
                case FileEnums.Format.CSVDelimited:
                case FileEnums.Format.Delimited:
                case FileEnums.Format.PipeDelimited:
                case FileEnums.Format.TabDelimited:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Cross-checks the format the analyser detected in the file against the format the
        /// definition declares. A detected DelimitedFile accepts only DelimitedComplex or
        /// FlatDelimited. A detected Unknown accepts only the four complete formats. For example,
        /// detected DelimitedFile with a declared CSVDelimited returns false, and every other
        /// detected format returns false too.
        /// </summary>
        public bool FormatOK(KBFileFormat kBFileFormat, FileEnums.Format fileDefinitionFormat)
        {
            switch (kBFileFormat)
            {
                case KBFileFormat.DelimitedFile:
                    switch (fileDefinitionFormat)
                    {
                        case FileEnums.Format.DelimitedComplex:
                        case FileEnums.Format.FlatDelimited:
                            return true;
                    }
                    break;

                case KBFileFormat.Unknown:
                    if (IsFileDefinitionFileComplete(fileDefinitionFormat))
                        return true;
                    break;
            }

            return false;
        }

        /// <summary>
        /// CombineInput passes the input data file's own path here, so it is that file that gets
        /// analysed against the declared format. The method returns false after signalling an error
        /// and true when the file passes or needs no check.
        /// </summary>
        private bool LoadFileFormatFile(string sDefinitionFile, FileDefinitionInput filedefInput)
        {
            FileEnums.Format format;
            try
            {
                // Enum.Parse throws on a null value or an unknown name, and both cases are
                // reported as an invalid format.
                format = (FileEnums.Format)Enum.Parse(typeof(FileEnums.Format), filedefInput.FileDefinitionFormat);
            }
            catch
            {
                SignalError("File <" + filedefInput.FileDefinitionFormat + "> is not a valid format", null);

                return false;
            }

            switch (format)
            {
                // Database and XML definitions are accepted without any file analysis.
                case FileEnums.Format.SQL:
                case FileEnums.Format.XML:
                case FileEnums.Format.MySQL:
                case FileEnums.Format.SQLite:
                    break;

                default:
                    SimpleFileAnalyser sfa;

                    try
                    {
                        // Opening the file can fail here, and the three catches report a missing
                        // file, a missing directory or another IO error separately. The
                        // IOException catch must stay last because the other two derive from it.
                        sfa = new SimpleFileAnalyser(sDefinitionFile, filedefInput.FileDefinitionDelimiter);
                    }
                    catch (FileNotFoundException ex)
                    {
                        SignalError("Input file definition file <" + sDefinitionFile + "> not found", ex);
                        return false;
                    }
                    catch (DirectoryNotFoundException ex)
                    {
                        SignalError("Input file definition file directory <" + sDefinitionFile + "> not found", ex);
                        return false;
                    }
                    catch (IOException ex)
                    {
                        SignalError("Input file definition file <" + sDefinitionFile + "> could not be loaded: " + ex.Message, ex);
                        return false;
                    }
                    try
                    {
                        SignalMessage("Smartfix analyse file definition file <" + sDefinitionFile + ">");

                        // This setting is applied before analyseInputFile so that it governs that
                        // run.
                        sfa.skipIfEmptyFile = false;
                        sfa.analyseInputFile();
                    }
                    catch (LL.Exceptions.FlatFixedRecordSizeInvalidException ex)
                    {
                        SignalError("Input file definition file <" + sDefinitionFile + "> could not be loaded: " + ex.Message, ex);
                        return false;
                    }
                    catch (LL.Exceptions.EmptyFileException ex)
                    {
                        // Without strict checking, an empty file is only reported as a message.
                        // Execution then falls through to the FormatOK check using whatever format
                        // the analyser set.
                        if (!filedefInput.StrictEmptyFileChecking)
                        {
                            SignalMessage("Input file definition file <" + sDefinitionFile + "> could not be loaded: is empty");
                        }
                        else
                        {
                            SignalError("Input file definition file <" + sDefinitionFile + "> could not be loaded: is empty", ex);
                            return false;
                        }
                    }

                    // This check is reached only after a successful analysis or a non-strict empty
                    // file.
                    if (!FormatOK(sfa.FileFormat, format))
                    {
                        SignalError("Input file definition file <" + sDefinitionFile + "> is not a complete format definition", null);
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Prepares one input for processing by verifying it, opening a reader on it, checking
        /// field conflicts and finally copying the reader's header into combinedHeader. Each
        /// failure returns its own exit code and leaves combinedHeader unchanged.
        /// </summary>
        protected BaseExitCode CombineInput(HeaderRecord combinedHeader, List<MapList> allMappings, bool verifyInputs, DpsInputDataFile inputFile)
        {
            string sPath;
            SydaVan.LL.TSBdataReader.CysalinDataReader tsbr;

            SignalMessage("Combining inputs");

            // The mapping is added before any check, so it stays in allMappings even when this
            // method returns a failure code.
            allMappings.Add(inputFile.MapFields);

            sPath = CombinePath(inputFile.FileLocation.Folder, inputFile.FileLocation.Filename, "input file name");

            // When verifyInputs is false, the file is opened without the format analysis.
            if (verifyInputs)
            {
                if (!LoadFileFormatFile(sPath, inputFile.FileDefinition))
                {
                    return BaseExitCode.InputFormatInvalid;
                }
            }

            try
            {
                // The catch order matters because FileNotFoundException and
                // DirectoryNotFoundException both derive from IOException. A missing file or
                // folder gives InputFileMissing, and any other IO failure gives
                // InputFileIOException.
                tsbr = CysalinDataReaderFactory.Open(sPath, inputFile.FileDefinition);
            }
            catch (FileNotFoundException ex)
            {
                SignalError("Input file <" + sPath + "> not found.", ex);

                return BaseExitCode.InputFileMissing;
            }
            catch (DirectoryNotFoundException ex)
            {
                SignalError("Input file directory <" + sPath + "> not found.", ex);

                return BaseExitCode.InputFileMissing;
            }
            catch (IOException ex)
            {
                SignalError("Input file <" + sPath + "> error: " + ex.Message, ex);

                return BaseExitCode.InputFileIOException;
            }

            try
            {
                tsbr.CheckFieldConflicts();
            }
            catch (LL.Exceptions.FieldConflictException ex)
            {
                SignalError("Field conflict error: " + ex.Message, ex);
                return BaseExitCode.FieldConflict;
            }

            // This is reached only after the open and the conflict check have both succeeded.
            combinedHeader.SetFieldsAndClearMappings(tsbr.HeaderRecord);

            return BaseExitCode.Success;
        }

        /// <summary>
        /// The runtime type of the returned object depends on the format. Delimited and FixedWidth
        /// give a StreamWriter, Xml gives an XmlWriter, Sqlite gives an open SQLiteConnection and
        /// Dbf gives a DbfWriter. WriteOutput and CloseOutput cast it back with "as", so a
        /// different format there yields null. Only FixedWidth changes maxFieldLengths.
        /// </summary>
        protected object InitiateOutput(string outputFile, OutputFileFormat format, string delimiter, bool includeHeader, List<string> expandedOutputFields, ref List<int> maxFieldLengths)
        {
            switch (format)
            {
                case OutputFileFormat.Delimited:
                    return InitiateDelimitedOutput(outputFile, expandedOutputFields, delimiter, includeHeader);

                case OutputFileFormat.Xml:
                    return InitiateXmlOutput(outputFile);

                case OutputFileFormat.Sqlite:
                    return InitiateSqliteOutput(outputFile, expandedOutputFields);

                case OutputFileFormat.FixedWidth:
                    return InitiateFixedWidthOutput(outputFile, expandedOutputFields, includeHeader, ref maxFieldLengths);

                case OutputFileFormat.Dbf:
                    return InitiateDbfOutput(outputFile, expandedOutputFields, maxFieldLengths);
            }

            // Any format not handled above, including a value outside the enum, ends here.
            throw new Exception("Output file format <" + format + "> not recognised");
        }

        /// <summary>
        /// Creates the file and optionally writes the header row. Each name is wrapped in the
        /// qualifier, which is non-empty only for one looked-up delimiter. For example, with fields
        /// Name and Town, delimiter "|" and an empty qualifier, the header is "Name|Town".
        /// </summary>
        private object InitiateDelimitedOutput(string outputFile, List<string> expandedOutputFields, string delimiter, bool includeHeader)
        {
            string qualifier = "";

            if (delimiter == StringTable.Lookup(47708)) qualifier = StringTable.Lookup(47716);
            StringBuilder sbHeader = new StringBuilder();
            StreamWriter sw;

            // File.CreateText creates the file or overwrites an existing one, writing UTF-8.
            sw = System.IO.File.CreateText(outputFile);

            // An empty field list writes no header row even when includeHeader is true.
            if (includeHeader && expandedOutputFields.Count > 0)
            {
                sbHeader.Append(qualifier);
                sbHeader.Append(expandedOutputFields[0]);
                sbHeader.Append(qualifier);

                for (int i = 1; i < expandedOutputFields.Count; i++)
                {
                    sbHeader.Append(delimiter);
                    sbHeader.Append(qualifier);
                    sbHeader.Append(expandedOutputFields[i]);
                    sbHeader.Append(qualifier);
                }
                sw.WriteLine(sbHeader.ToString());
                // This clears the builder once the header row has been written.
                sbHeader.Clear();
            }

            return sw;
        }

        /// <summary>
        /// The root element opened here stays open while WriteXmlOutput adds one child per row.
        /// CloseXmlOutput ends it.
        /// </summary>
        private object InitiateXmlOutput(string outputFile)
        {
            XmlWriter xw;
            
            xw = XMLFileWriter.Open(outputFile);
            XMLFileWriter.WriteHeader(xw);
            XMLFileWriter.WriteStartElement(xw, "DpsExport");
            
            return xw;
        }

        /// <summary>
        /// Creates the output database table and returns the connection still open for
        /// WriteSqliteOutput. For fields Name and Town the statement is CREATE TABLE OutputData (ID
        /// INTEGER Primary key, "Name" VARCHAR(255), "Town" VARCHAR(255));. Every output column is
        /// text of declared length 255.
        /// </summary>
        private object InitiateSqliteOutput(string outputFile, List<string> expandedOutputFields)
        {
            SQLiteConnection _sqliteConnection;
            string tableName = "OutputData";
            string sSQl;
            string sqlList;
            SQLiteCommand sqlCommand;

            _sqliteConnection = new SQLiteConnection("Data Source=" + outputFile);
            _sqliteConnection.Open();

            sqlList = "";
            foreach (string field in expandedOutputFields)
            {
                // Each column gets a leading comma because the ID column always comes first in the
                // list.
                sqlList += ", " + QuoteIdentifier(field) + " VARCHAR(255)";
            }

            // If the CREATE fails, Commit is skipped and the exception passes through the finally
            // blocks, which dispose the command and the uncommitted transaction.
            SQLiteTransaction transaction = _sqliteConnection.BeginTransaction();

            try
            {
                sqlCommand = _sqliteConnection.CreateCommand();
                try
                {
                    sSQl = "CREATE TABLE " + tableName + " (ID INTEGER Primary key" + sqlList + ");";

                    sqlCommand.CommandText = sSQl;
                    sqlCommand.ExecuteNonQuery();
                }
                finally
                {
                    if (sqlCommand != null)
                    {
                        sqlCommand.Dispose();
                    }
                }
                transaction.Commit();
            }
            finally
            {
                if (transaction != null)
                {
                    transaction.Dispose();
                }
            }

            return _sqliteConnection;
        }

        /// <summary>
        /// Doubles embedded double quotes and wraps the result in double quotes, so my"col becomes
        /// "my""col". A null name becomes "".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The list is passed by ref because header names longer than a column widen that column.
        /// The widened widths then drive WriteFixedWidthOutput, which keeps rows aligned with the
        /// header. maxFieldLengths needs at least one entry per field. For example, width 3 and
        /// field Town becomes width 4 with the header cell "Town".
        /// </summary>
        private object InitiateFixedWidthOutput(string outputFile, List<string> expandedOutputFields, bool includeHeader, ref List<int> maxFieldLengths)
        {
            StringBuilder sbHeader;
            StreamWriter sw;
            sbHeader = new StringBuilder();

            sw = System.IO.File.CreateText(outputFile);

            // Widening happens only when a header is written. Without a header, the widths stay as
            // passed in.
            if (includeHeader && expandedOutputFields.Count > 0)
            {
                for (int i = 0; i < expandedOutputFields.Count; i++)
                {
                    if (maxFieldLengths[i] < expandedOutputFields[i].Length)
                        maxFieldLengths[i] = expandedOutputFields[i].Length;

                    // The width was just raised to at least the name's length, so this PadRight
                    // call cannot throw its overflow exception.
                    sbHeader.Append(PadRight(expandedOutputFields[i], maxFieldLengths[i]));
                }
                sw.WriteLine(sbHeader.ToString());
                sbHeader.Clear();
            }

            return sw;
        }

        /// <summary>
        /// Declares one character column per output field, with its width taken from
        /// maxFieldLengths. It then creates the file, writes the header and begins appending, in
        /// that order, before any WriteRecord call.
        /// </summary>
        private object InitiateDbfOutput(string outputFile, List<string> expandedOutputFields, List<int> maxFieldLengths)
        {
            DbfWriter dbfWriter = new DbfWriter(Encoding.Default);

            // When the two lists differ in length, no columns are declared, but the file is still
            // created.
            if (expandedOutputFields.Count == maxFieldLengths.Count)
            {
                for (int i = 0; i < expandedOutputFields.Count; i++)
                {
                    dbfWriter.AddField(expandedOutputFields[i], 'C', maxFieldLengths[i]);
                }
            }
            dbfWriter.Create(outputFile);
            dbfWriter.WriteHeader();
            dbfWriter.BeginAppend();

            return dbfWriter;
        }

        /// <summary>
        /// The connection is returned through the out parameter because the reader depends on it
        /// staying open, so the caller has to close it. The interim database path is inserted into
        /// a looked-up connection string format.
        /// </summary>
        protected SQLiteDataReader OpenSqliteReader(string interimDb, string sqlJoin, out SQLiteConnection connection)
        {
            connection = new SQLiteConnection(string.Format(StringTable.Lookup(34001), interimDb));
            connection.Open();

            using (SQLiteCommand command = new SQLiteCommand(sqlJoin, connection))
            {
                return command.ExecuteReader();
            }
        }

        /// <summary>
        /// Dispatches on the format, casting the writer produced by InitiateOutput for that same
        /// format. The field indexes and widths come from the caller, normally via GetFieldIndexes
        /// and the lengths used for InitiateOutput.
        /// </summary>
        protected BaseExitCode WriteOutput(SQLiteDataReader reader, string interimDb, string sqlJoin, object writer, StreamWriter unMatchedWriter, OutputFileFormat format, List<string> fields, List<string> addressFields, string companyField, string delimiter, int addressLines, List<FieldIndex> indexes, List<int> maxFieldLengths)
        {
            switch (format)
            {
                case OutputFileFormat.Delimited:
                    return WriteDelimitedOutput(reader, writer as StreamWriter, unMatchedWriter, indexes, delimiter, addressFields, companyField);

                case OutputFileFormat.Xml:
                    return WriteXmlOutput(reader, writer as XmlWriter, unMatchedWriter, indexes, addressFields, companyField);

                case OutputFileFormat.Sqlite:
                    return WriteSqliteOutput(reader, writer as SQLiteConnection, unMatchedWriter, indexes, addressFields, companyField);

                case OutputFileFormat.FixedWidth:
                    return WriteFixedWidthOutput(reader, writer as StreamWriter, unMatchedWriter, indexes, maxFieldLengths, addressFields, companyField);

                case OutputFileFormat.Dbf:
                    return WriteDbfOutput(reader, writer as DbfWriter, unMatchedWriter, indexes, maxFieldLengths, addressFields, companyField);
            }

            // The exception text comes from the string table, with the unhandled format inserted.
            throw new Exception(string.Format(StringTable.Lookup(34017), format));
        }

        /// <summary>
        /// Returns the reader's column names in schema order, so a name's position in the list
        /// equals its column ordinal in the reader.
        /// </summary>
        private List<string> GetReaderFieldNames(SQLiteDataReader reader, bool includeAll)
        {
            List<string> names = new List<string>();
            DataTable schema;
            string name;

            schema = reader.GetSchemaTable();
            for (int i = 0; i < schema.Rows.Count; i++)
            {
                name = schema.Rows[i][StringTable.Lookup(33964)].ToString();
                names.Add(name);
            }

            return names;
        }

        /// <summary>
        /// Builds one FieldIndex per requested output field. The Position values run 0, 1, 2 in
        /// list order. A name listed in FieldIndex.PrefixedNames loses the NamePrefix before lookup
        /// but keeps its full text as OutputName. A name not found in the reader gets Index -1 and
        /// later writes as an empty value. SubIndex is always -1 here, so GetValue reads whole
        /// columns.
        /// </summary>
        protected List<FieldIndex> GetFieldIndexes(SQLiteDataReader reader, List<string> fields, int addressLines)
        {
            List<string> readerFields = GetReaderFieldNames(reader, true);
            List<FieldIndex> indexes = new List<FieldIndex>();
            int position = 0;

            foreach (string field in fields)
            {
                FieldIndex index = new FieldIndex();
                string name = field;
                index.OutputName = field;

                if (FieldIndex.PrefixedNames.IndexOf(name) != -1)
                    name = name.Substring(FieldIndex.NamePrefix.Length);

                // List.IndexOf uses exact, case-sensitive string matching and returns the first
                // match.
                index.Index = readerFields.IndexOf(name);
                index.SubIndex = -1;
                index.Name = name;
                index.Position = position;
                position++;
                indexes.Add(index);
            }

            return indexes;
        }

        /// <summary>
        /// Plain ordinal lookup, giving -1 for each field the reader does not have.
        /// </summary>
        protected List<int> GetFieldIndexes(SQLiteDataReader reader, List<string> fields)
        {
            List<string> readerFields = GetReaderFieldNames(reader, true);
            List<int> indexes = new List<int>();

            foreach (string field in fields)
            {
                indexes.Add(readerFields.IndexOf(field));
            }

            return indexes;
        }

        /// <summary>
        /// Index -1 stands for a column the reader lacks and yields an empty string. Otherwise the
        /// raw column object is returned. A database NULL comes back as DBNull, and
        /// DBNull.ToString() gives "".
        /// </summary>
        private object GetReaderValue(SQLiteDataReader reader, int index)
        {
            if (index == -1)
                return "";

            return reader[index];
        }

        /// <summary>
        /// Takes one comma-separated part of a column value. The whole value is trimmed, but the
        /// parts are not. For example, "a, b,c" with subIndex 1 gives " b", subIndex 5 gives "",
        /// and an empty column gives "".
        /// </summary>
        private string GetSubValue(SQLiteDataReader reader, int index, int subIndex)
        {
            string value = GetReaderValue(reader, index).ToString().Trim();

            if (value == "")
                return value;

            string[] parts = value.Split(new char[] { ',' });

            if (subIndex >= parts.Count())
                return "";

            return parts[subIndex];
        }

        /// <summary>
        /// Callers receive the value trimmed when the whole column is read. A sub-value keeps any
        /// spaces around it inside the list.
        /// </summary>
        protected string GetValue(SQLiteDataReader reader, FieldIndex index)
        {
            if (index.SubIndex == -1)
                return GetReaderValue(reader, index.Index).ToString().Trim();

            return GetSubValue(reader, index.Index, index.SubIndex);
        }

        /// <summary>
        /// Inserts every reader row into the OutputData table through one reusable parameterised
        /// command. The statement text is assembled from string-table pieces and the fields'
        /// OutputName values. All inserts share a single transaction, which is committed only after
        /// the final status call, so a cancellation leaves it uncommitted.
        /// </summary>
        private BaseExitCode WriteSqliteOutput(SQLiteDataReader reader, SQLiteConnection connection, StreamWriter unMatchedWriter, List<FieldIndex> indexes, List<string> addressFields, string companyField)
        {
            int statusIndex;
            int companyIndex;
            int[] addressIndexes;
            string tableName;
            string columns;
            string values;
            string sql;
            int fieldCount;
            List<SQLiteParameter> parameters;
            SQLiteTransaction transaction;
            SQLiteCommand command;
            int recordCount;
            bool cancelled;

            // IndexMatchStatus must be overridden, or it throws before any row is read.
            IndexMatchStatus(reader, out statusIndex);
            addressIndexes = GetUnmatchedFieldIndexes(reader, addressFields, companyField, out companyIndex);
            tableName = "OutputData";
            columns = "";
            values = "";
            fieldCount = indexes.Count;

            // With no fields, columns and values stay empty and are still formatted into the
            // statement.
            if (fieldCount > 0)
            {
                columns = StringTable.Lookup(34054) + indexes[0].OutputName + StringTable.Lookup(34144);
                values = StringTable.Lookup(34152);

                for (int i = 1; i < fieldCount; i++)
                {
                    columns += StringTable.Lookup(34131) + indexes[i].OutputName + StringTable.Lookup(34144);
                    values += StringTable.Lookup(34165);
                }
            }

            sql = string.Format(StringTable.Lookup(34048), tableName, columns, values);

            // Creates one parameter per field, in output order. Each starts as "" and is
            // overwritten for every row before the command runs.
            parameters = new List<SQLiteParameter>(fieldCount);
            for (int i = 0; i < fieldCount; i++)
            {
                parameters.Add(new SQLiteParameter());
            }
            foreach (SQLiteParameter parameter in parameters)
            {
                parameter.Value = "";
            }

            transaction = connection.BeginTransaction();
            command = connection.CreateCommand();
            command.CommandText = sql;

            foreach (SQLiteParameter parameter in parameters)
            {
                command.Parameters.Add(parameter);
            }

            recordCount = 0;
            cancelled = false;

            while (reader.Read())
            {
                recordCount++;
                // Status is raised every 1024 rows, at rows 1024, 2048 and so on. A cancel there
                // returns at once.
                if (recordCount % 1024 == 0)
                {
                    cancelled = false;
                    SignalStatus(StringTable.Lookup(34437), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
                    if (cancelled)
                        return BaseExitCode.UserCancelled;
                }

                for (int i = 0; i < indexes.Count; i++)
                {
                    // Parameters are picked by Position, which GetFieldIndexes sets equal to each
                    // field's list index.
                    parameters[indexes[i].Position].Value = GetValue(reader, indexes[i]);
                }

                command.ExecuteNonQuery();

                if (_generateMessages)
                {
                    string status = GetReaderValue(reader, statusIndex).ToString().Trim();
                    // A row is treated as unmatched when its status equals the looked-up value or
                    // is empty. An empty status also covers a missing status column, because index
                    // -1 reads as "".
                    if (status == StringTable.Lookup(34447) || string.IsNullOrEmpty(status))
                        WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                }
            }

            // This final call also reports totals below 1024. For example, 10 rows raise only this
            // one status event.
            SignalStatus(StringTable.Lookup(34437), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
            if (cancelled)
                return BaseExitCode.UserCancelled;

            transaction.Commit();

            return BaseExitCode.Success;
        }

        /// <summary>
        /// Writes one element per row, with a named child per field holding its trimmed value.
        /// Periodic status, cancellation and unmatched handling follow the same pattern as
        /// WriteSqliteOutput.
        /// </summary>
        private BaseExitCode WriteXmlOutput(SQLiteDataReader reader, XmlWriter writer, StreamWriter unMatchedWriter, List<FieldIndex> indexes, List<string> addressFields, string companyField)
        {
            int statusIndex;
            int companyIndex;
            int[] addressIndexes;
            int recordCount;
            bool cancelled;
            string value;

            IndexMatchStatus(reader, out statusIndex);
            addressIndexes = GetUnmatchedFieldIndexes(reader, addressFields, companyField, out companyIndex);
            recordCount = 0;
            cancelled = false;

            while (reader.Read())
            {
                recordCount++;
                if (recordCount % 1024 == 0)
                {
                    cancelled = false;
                    SignalStatus(StringTable.Lookup(34576), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
                    if (cancelled)
                        return BaseExitCode.UserCancelled;
                }

                XMLFileWriter.WriteStartElement(writer, StringTable.Lookup(34586));
                for (int i = 0; i < indexes.Count; i++)
                {
                    value = GetValue(reader, indexes[i]);
                    // Child names use Name, with any prefix removed, not OutputName.
                    // EncodeLocalName escapes characters that are illegal in XML names, so
                    // "Address Line1" becomes "Address_x0020_Line1".
                    writer.WriteElementString(XmlConvert.EncodeLocalName(indexes[i].Name), value.Trim());
                }
                XMLFileWriter.WriteEndElement(writer);

                if (_generateMessages)
                {
                    string status = GetReaderValue(reader, statusIndex).ToString().Trim();
                    if (status == StringTable.Lookup(34593) || string.IsNullOrEmpty(status))
                        WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                }
            }

            SignalStatus(StringTable.Lookup(34576), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
            if (cancelled)
                return BaseExitCode.UserCancelled;

            return BaseExitCode.Success;
        }

        /// <summary>
        /// The base version always throws. Every export writer calls this first, so a subclass has
        /// to override it to supply the reader ordinal of the match status column.
        /// </summary>
        protected virtual void IndexMatchStatus(SQLiteDataReader reader, out int statusIndex)
        {
            throw new Exception(StringTable.Lookup(38977));
        }

        /// <summary>
        /// Reads the column names from the reader's schema and looks up the company and address
        /// columns, giving -1 for any that are missing.
        /// </summary>
        private void IndexUnmatchedFields(SQLiteDataReader reader, List<string> addressFields, string companyField, out int[] addressIndexes, out int companyIndex)
        {
            DataTable schema = reader.GetSchemaTable();
            List<string> columnNames = new List<string>();

            foreach (DataRow row in schema.Rows)
            {
                // The cast expects the schema cell to hold a string.
                columnNames.Add((string)row[StringTable.Lookup(39389)]);
            }

            companyIndex = columnNames.IndexOf(companyField);

            addressIndexes = new int[addressFields.Count()];
            for (int i = 0; i < addressFields.Count(); i++)
            {
                addressIndexes[i] = columnNames.IndexOf(addressFields[i]);
            }
        }

        /// <summary>
        /// When messages are off, no schema lookup happens and the result is a null array with
        /// company index -1. WriteUnmatchedRecord is gated by the same flag, so it never sees that
        /// null.
        /// </summary>
        private int[] GetUnmatchedFieldIndexes(SQLiteDataReader reader, List<string> addressFields, string companyField, out int companyIndex)
        {
            int[] addressIndexes;

            if (_generateMessages)
            {
                addressIndexes = null;
                IndexUnmatchedFields(reader, addressFields, companyField, out addressIndexes, out companyIndex);
                return addressIndexes;
            }

            companyIndex = -1;
            return null;
        }

        /// <summary>
        /// Slot 0 holds the company value, and slots 1 to n hold the address values in the order
        /// given. hasData becomes true as soon as any slot is non-empty.
        /// </summary>
        private string[] GetUnmatchedValues(SQLiteDataReader reader, int[] addressIndexes, int companyIndex, out bool hasData)
        {
            string[] values = new string[addressIndexes.Count() + 1];

            hasData = false;
            // GetReaderValue gives "" for index -1, so a missing company column counts as blank.
            values[0] = ((string)GetReaderValue(reader, companyIndex)).Trim();
            if (values[0] != "")
                hasData = true;

            for (int i = 0; i < addressIndexes.Count(); i++)
            {
                values[i + 1] = ((string)GetReaderValue(reader, addressIndexes[i])).Trim();
                if (!hasData && values[i + 1] != "")
                    hasData = true;
            }

            return values;
        }

        /// <summary>
        /// Reads and trims one value per index, setting hasData when any value is non-empty. Index
        /// -1 reads as "".
        /// </summary>
        private string[] GetValues(SQLiteDataReader reader, int[] indexes, out bool hasData)
        {
            string[] values = new string[indexes.Count()];

            hasData = false;
            for (int i = 0; i < indexes.Count(); i++)
            {
                values[i] = ((string)GetReaderValue(reader, indexes[i])).Trim();
                if (!hasData && values[i] != "")
                    hasData = true;
            }

            return values;
        }

        /// <summary>
        /// Writes nothing when no address columns were requested or when the company and every
        /// address value are all blank. Otherwise it writes the company followed by each address
        /// value, joined by a looked-up separator. For example, company X with addresses Y and ""
        /// gives X, sep, Y, sep, "".
        /// </summary>
        private void WriteUnmatchedRecord(SQLiteDataReader reader, StreamWriter writer, int[] addressIndexes, int companyIndex)
        {
            bool hasData = false;

            if (addressIndexes.Count() > 0)
            {
                StringBuilder sbLine = new StringBuilder();
                string[] values = GetUnmatchedValues(reader, addressIndexes, companyIndex, out hasData);

                if (!hasData)
                    return;

                int count = addressIndexes.Count() + 1;

                sbLine.Append(values[0]);
                for (int n = 1; n < count; n++)
                {
                    sbLine.Append(StringTable.Lookup(39275));
                    sbLine.Append(values[n]);
                }

                writer.WriteLine(sbLine.ToString());
            }
        }

        /// <summary>
        /// Writes one line per row, with each trimmed value wrapped in the qualifier and joined by
        /// the delimiter. The qualifier is used only when the delimiter equals one looked-up
        /// string. With no fields, no line is written and the unmatched check is skipped for that
        /// row.
        /// </summary>
        private BaseExitCode WriteDelimitedOutput(SQLiteDataReader reader, StreamWriter writer, StreamWriter unMatchedWriter, List<FieldIndex> indexes, string delimiter, List<string> addressFields, string companyField)
        {
            int statusIndex;
            int companyIndex;
            int[] addressIndexes;
            string qualifier;
            StringBuilder sbRecord;
            int recordCount;
            bool cancelled;

            IndexMatchStatus(reader, out statusIndex);
            addressIndexes = GetUnmatchedFieldIndexes(reader, addressFields, companyField, out companyIndex);
            qualifier = "";
            if (delimiter == StringTable.Lookup(39281))
                qualifier = StringTable.Lookup(39283);

            sbRecord = new StringBuilder();
            recordCount = 0;
            cancelled = false;

            while (reader.Read())
            {
                recordCount++;
                if (recordCount % 1024 == 0)
                {
                    cancelled = false;
                    SignalStatus(StringTable.Lookup(39295), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
                    if (cancelled)
                        return BaseExitCode.UserCancelled;
                }

                if (indexes.Count > 0)
                {
                    // Every value, including the first, is wrapped in the qualifier when one is
                    // in use.
                    sbRecord.Append(qualifier);
                    sbRecord.Append(GetValue(reader, indexes[0]).Trim());
                    sbRecord.Append(qualifier);

                    for (int i = 1; i < indexes.Count; i++)
                    {
                        sbRecord.Append(delimiter);
                        sbRecord.Append(qualifier);
                        sbRecord.Append(GetValue(reader, indexes[i]).Trim());
                        sbRecord.Append(qualifier);
                    }
                    writer.WriteLine(sbRecord.ToString());

                    if (_generateMessages)
                    {
                        string status = GetReaderValue(reader, statusIndex).ToString().Trim();
                        if (status == StringTable.Lookup(39573) || string.IsNullOrEmpty(status))
                            WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                    }
                }
                // The builder is cleared after every row so the next row starts empty.
                sbRecord.Clear();
            }

            SignalStatus(StringTable.Lookup(39295), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
            if (cancelled)
                return BaseExitCode.UserCancelled;

            return BaseExitCode.Success;
        }

        /// <summary>
        /// Pads each trimmed value to its column width and writes the concatenated line. A value
        /// longer than its width makes PadRight throw, which ends the export with an exception.
        /// Unlike the delimited and DBF writers, the unmatched check here runs even when there are
        /// no fields.
        /// </summary>
        private BaseExitCode WriteFixedWidthOutput(SQLiteDataReader reader, StreamWriter writer, StreamWriter unMatchedWriter, List<FieldIndex> indexes, List<int> maxFieldLengths, List<string> addressFields, string companyField)
        {
            int statusIndex;
            int companyIndex;
            int[] addressIndexes;
            StringBuilder sbRecord;
            int recordCount;
            bool cancelled;

            IndexMatchStatus(reader, out statusIndex);
            addressIndexes = GetUnmatchedFieldIndexes(reader, addressFields, companyField, out companyIndex);
            sbRecord = new StringBuilder();
            recordCount = 0;
            cancelled = false;

            while (reader.Read())
            {
                recordCount++;
                if (recordCount % 1024 == 0)
                {
                    cancelled = false;
                    SignalStatus(StringTable.Lookup(40085), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
                    if (cancelled)
                        return BaseExitCode.UserCancelled;
                }

                if (indexes.Count > 0)
                {
                    for (int i = 0; i < indexes.Count; i++)
                    {
                        sbRecord.Append(PadRight(GetValue(reader, indexes[i]).Trim(), maxFieldLengths[i]));
                    }
                    writer.WriteLine(sbRecord.ToString());
                }

                if (_generateMessages)
                {
                    string status = GetReaderValue(reader, statusIndex).ToString().Trim();
                    if (status == StringTable.Lookup(40109) || string.IsNullOrEmpty(status))
                        WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                }
                sbRecord.Clear();
            }

            // This writer closes the reader after a complete pass. An early cancel returns before
            // this point with the reader still open.
            reader.Close();

            SignalStatus(StringTable.Lookup(40085), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
            if (cancelled)
                return BaseExitCode.UserCancelled;

            return BaseExitCode.Success;
        }

        /// <summary>
        /// Pads each value to its declared width and passes the concatenated string to WriteRecord.
        /// The widths must match the columns declared in InitiateDbfOutput. GetValue already trims
        /// whole-column values, and a value longer than its width throws from PadRight.
        /// </summary>
        private BaseExitCode WriteDbfOutput(SQLiteDataReader reader, DbfWriter writer, StreamWriter unMatchedWriter, List<FieldIndex> indexes, List<int> maxFieldLengths, List<string> addressFields, string companyField)
        {
            int statusIndex;
            int companyIndex;
            int[] addressIndexes;
            StringBuilder sbRecord;
            int recordCount;
            bool cancelled;

            IndexMatchStatus(reader, out statusIndex);
            addressIndexes = GetUnmatchedFieldIndexes(reader, addressFields, companyField, out companyIndex);
            sbRecord = new StringBuilder();
            recordCount = 0;
            cancelled = false;

            while (reader.Read())
            {
                recordCount++;
                if (recordCount % 1024 == 0)
                {
                    cancelled = false;
                    SignalStatus(StringTable.Lookup(40027), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
                    if (cancelled)
                        return BaseExitCode.UserCancelled;
                }

                if (indexes.Count > 0)
                {
                    for (int i = 0; i < indexes.Count; i++)
                    {
                        sbRecord.Append(PadRight(GetValue(reader, indexes[i]), maxFieldLengths[i]));
                    }
                    writer.WriteRecord(sbRecord.ToString());

                    if (_generateMessages)
                    {
                        string status = GetReaderValue(reader, statusIndex).ToString().Trim();
                        if (status == StringTable.Lookup(39971) || string.IsNullOrEmpty(status))
                            WriteUnmatchedRecord(reader, unMatchedWriter, addressIndexes, companyIndex);
                    }
                }
                sbRecord.Clear();
            }

            SignalStatus(StringTable.Lookup(40027), (int)GenericProcessingStage.Exporting, recordCount, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
            if (cancelled)
                return BaseExitCode.UserCancelled;

            return BaseExitCode.Success;
        }

        /// <summary>
        /// Pads with spaces to exactly i characters, and throws when the string is already longer.
        /// For example, "ab" with 5 gives "ab   ", "abcd" with 4 is returned unchanged, and
        /// "abcdef" with 4 throws.
        /// </summary>
        private string PadRight(string s, int i)
        {
            int len = s.Length;
            while (len < i)
            {
                s += " ";
                len++;
            }
            if (len > i)
                throw new Exception("Overflow: <" + s + "> field exceed maximum. " + i + " chars wide");

            return s;
        }

        /// <summary>
        /// The format must be the one passed to InitiateOutput, because the writer is cast with
        /// "as" and the wrong type arrives here as null.
        /// </summary>
        protected void CloseOutput(object writer, DataFileOptions dataFileOptions)
        {
            switch (dataFileOptions.FileFormat)
            {
                case OutputFileFormat.Delimited:
                    CloseDelimitedOutput(writer as StreamWriter);
                    return;

                case OutputFileFormat.Xml:
                    CloseXmlOutput(writer as XmlWriter);
                    return;

                case OutputFileFormat.Sqlite:
                    CloseSqliteOutput(writer as SQLiteConnection);
                    return;

                case OutputFileFormat.FixedWidth:
                    CloseFixedWidthOutput(writer as StreamWriter);
                    return;

                case OutputFileFormat.Dbf:
                    CloseDbfOutput(writer as DbfWriter);
                    return;
            }

            throw new Exception("Output file format <" + dataFileOptions.FileFormat + "> not recognised");
        }

        private void CloseSqliteOutput(SQLiteConnection writer)
        {
            // Closing the connection ends use of the interim output database. Any transaction left
            // uncommitted by a cancelled export is not committed.
            writer.Close();
            writer = null;
        }

        private void CloseXmlOutput(XmlWriter writer)
        {
            // Ends the root element opened in InitiateXmlOutput, then the document, and flushes
            // before the writer is closed.
            XMLFileWriter.WriteEndElement(writer);
            writer.WriteEndDocument();
            writer.Flush();
            XMLFileWriter.Close(writer);
        }

        /// <summary>
        /// Fixed-width output uses this same close, because both formats write through a plain
        /// StreamWriter.
        /// </summary>
        private void CloseDelimitedOutput(StreamWriter writer)
        {
            writer.Close();
            writer.Dispose();
        }

        private void CloseFixedWidthOutput(StreamWriter writer)
        {
            CloseDelimitedOutput(writer);
        }

        private void CloseDbfOutput(DbfWriter writer)
        {
            writer.Close(false);
        }

        /// <summary>
        /// Appends one fixed-width record to flatRecord without clearing it first, so callers reset
        /// the builder between records. Each combined field takes exactly FieldLengths[fieldIndex]
        /// characters. Mapping -1 or a column beyond the end of a short record gives spaces, a
        /// shorter value is padded and a longer one is truncated. For example, with length 5, "Ab"
        /// becomes "Ab   " and "London Road" becomes "Londo".
        /// </summary>
        protected bool BuildRecord(int recordNumber, DataRecord record, HeaderRecord combinedHeader, List<int> inputReaderMapping, StringBuilder flatRecord)
        {
            int fieldIndex;
            int inputIndex;
            int fieldLength;
            string allData;
            
            try
            {
                for (fieldIndex = 0; fieldIndex < inputReaderMapping.Count; fieldIndex++)
                {
                    // which column within 'record' does inputRecord[ii] map to?
                    inputIndex = inputReaderMapping[fieldIndex];
                    // FieldLengths is indexed by the mapping position, so it must have at least as
                    // many entries as the mapping, or the catch below skips the record.
                    fieldLength = combinedHeader.FieldLengths[fieldIndex];

                    if (inputIndex == -1)
                    {
                        // No mapping
                        flatRecord.Append(new string(' ', fieldLength));
                    }
                    else if (record.Fields.Count > inputIndex)
                    {
                        allData = record.Fields[inputIndex];

                        if (allData.Length == fieldLength)
                        {
                            flatRecord.Append(allData);
                        }
                        else if (allData.Length < fieldLength)
                        {
                            flatRecord.Append(allData.PadRight(fieldLength));
                        }
                        else
                        {
                            flatRecord.Append(allData.Substring(0, fieldLength));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < fieldLength; i++)
                            flatRecord.Append(' ');
                    }
                }
                return true;
            }
            catch
            {
                SignalWarning("Skipping record " + recordNumber + ": " + record);
                return false;
            }
        }


        /// <summary>
        /// Creates the interim table from combinedHeader, opens the input and stores each record as
        /// one fixed-width row. It returns true when cancelled or when the input could not be
        /// opened, and in the second case it sets loaded to -1. Any other failure inside the loop
        /// is logged and rethrown with the record number.
        /// </summary>
        protected virtual bool LoadFileIntoSqlite(InputDataFile inputFile, string outputFilename, string outputTableName, HeaderRecord combinedHeader, ref int loaded)
        {
            SignalMessage("Loading input into interim database");

            string sPath;
            string fieldNames;
            LiteWriter wtr;
            SimpleDataTableMapCollection maps;
            StringBuilder sbBuildRecord;
            bool cancelled;
            bool endOfInput;
            int recordNumber;
            CysalinDataReader cysalinDataReader;
            List<int> mapping;
            DataRecord labelsRecord;

            // The writer is created and its table built before the input is opened, so the interim
            // database exists even when opening the input fails.
            fieldNames = combinedHeader.GetFieldNames();
            wtr = new LiteWriter();
            wtr.Create(outputFilename);
            wtr.SetHeader(combinedHeader);
            wtr.CreateTable(outputTableName);
            maps = DataFileMaker.PrepareMaps(null, wtr.GetDataTypes(), fieldNames);
            sbBuildRecord = new StringBuilder(300);
            cancelled = false;
            endOfInput = false;
            _loadedRecords = 0;
            recordNumber = 0;

            sPath = CombinePath(inputFile.FileLocation.Folder, inputFile.FileLocation.Filename, "input file name");

            try
            {
                cysalinDataReader = CysalinDataReaderFactory.Open(sPath, inputFile.FileDefinition);
            }
            catch (FileNotFoundException ex)
            {
                SignalError(string.Format(StringTable.Lookup(37042), sPath), ex);
                loaded = -1;
                return true;
            }
            catch (DirectoryNotFoundException ex)
            {
                SignalError(string.Format(StringTable.Lookup(36964), sPath), ex);
                loaded = -1;
                return true;
            }
            catch (IOException ex)
            {
                SignalError(string.Format(StringTable.Lookup(36908), sPath, ex.Message), ex);
                loaded = -1;
                return true;
            }

            // The mapping gives, for each combined header field, the reader's column index or -1.
            // BuildRecord relies on it lining up with FieldLengths.
            mapping = combinedHeader.GetMapping(cysalinDataReader.HeaderRecord);
            labelsRecord = cysalinDataReader.ReadFirstRecord();
            endOfInput = (labelsRecord == null);

            // With strict empty-file checking, the record returned by ReadFirstRecord is replaced
            // by the next one, so loading starts from the second record read.
            if (inputFile.FileDefinition.StrictEmptyFileChecking)
            {
                labelsRecord = cysalinDataReader.Read();
                endOfInput = (labelsRecord == null);
                SignalMessage(StringTable.Lookup(37335));
            }

            while (!endOfInput)
            {
                try
                {
                    // Status fires at records 0, 2048, 4096 and so on, so the first event comes
                    // before any record is written.
                    if (recordNumber % 2048 == 0)
                    {
                        this.SignalStatus("Loading data into interim database", (int)GenericProcessingStage.Importing, recordNumber, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
                        // Breaking out still reaches the close calls below. The cancelled flag
                        // then suppresses the loaded-count message and the final status.
                        if (cancelled)
                            break;
                    }
                    // With no header fields, records are still read and counted, but nothing is
                    // written.
                    if (combinedHeader.Fields.Count > 0)
                    {
                        if (BuildRecord(recordNumber, labelsRecord, combinedHeader, mapping, sbBuildRecord))
                        {
                            // Every row passed to AppendData starts with an apostrophe ahead of
                            // the fixed-width fields.
                            string flatRec = "'" + sbBuildRecord.ToString();

                            wtr.AppendData(flatRec, maps, null, 0);
                        }
                        // The builder is reset whether or not BuildRecord succeeded, discarding
                        // any partial output from a skipped record.
                        sbBuildRecord.Length = 0;
                    }
                    labelsRecord = cysalinDataReader.Read();
                    endOfInput = (labelsRecord == null);
                    // The counter includes records that BuildRecord skipped, so the loaded count
                    // is the number of records read, not the number written.
                    recordNumber++;
                }
                catch (Exception ex)
                {
                    // The error is logged, then rethrown wrapped with the record number. This ends
                    // the load without reaching the close calls below.
                    SignalError("Error at record: <" + recordNumber + ">: " + ex.Message, ex);
                    throw new Exception("Error at record: <" + recordNumber + ">: " + ex.Message, ex);
                }
            }

            if (!cancelled)
            {
                _loadedRecords = recordNumber;
                SignalMessage(StringTable.Lookup(37863) + _loadedRecords);
            }

            cysalinDataReader.Close();
            wtr.Close(true);

            if (!cancelled)
                this.SignalStatus("Loading data into interim database", (int)GenericProcessingStage.Importing, recordNumber, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);

            // loaded receives the count even after a cancel, while _loadedRecords is only set when
            // the load completed.
            loaded = recordNumber;

            return cancelled;
        }
        /// <summary>
        /// Same steps as the overload above for the Dps input type. Only the input type and the
        /// string-table entries for its messages differ.
        /// </summary>
        protected virtual bool LoadFileIntoSqlite(DpsInputDataFile inputFile, string outputFilename, string outputTableName, HeaderRecord combinedHeader, ref int loaded)
        {
            SignalMessage("Loading input into interim database");

            string sPath;
            string fieldNames;
            LiteWriter wtr;
            SimpleDataTableMapCollection maps;
            StringBuilder sbBuildRecord;
            bool cancelled;
            bool endOfInput;
            int recordNumber;
            CysalinDataReader cysalinDataReader;
            List<int> mapping;
            DataRecord labelsRecord;

            fieldNames = combinedHeader.GetFieldNames();
            wtr = new LiteWriter();
            wtr.Create(outputFilename);
            wtr.SetHeader(combinedHeader);
            wtr.CreateTable(outputTableName);
            maps = DataFileMaker.PrepareMaps(null, wtr.GetDataTypes(), fieldNames);
            sbBuildRecord = new StringBuilder(300);
            cancelled = false;
            endOfInput = false;
            _loadedRecords = 0;
            recordNumber = 0;

            sPath = CombinePath(inputFile.FileLocation.Folder, inputFile.FileLocation.Filename, "input file name");

            try
            {
                cysalinDataReader = CysalinDataReaderFactory.Open(sPath, inputFile.FileDefinition);
            }
            catch (FileNotFoundException ex)
            {
                SignalError(string.Format(StringTable.Lookup(38337), sPath), ex);
                loaded = -1;
                return true;
            }
            catch (DirectoryNotFoundException ex)
            {
                SignalError(string.Format(StringTable.Lookup(38379), sPath), ex);
                loaded = -1;
                return true;
            }
            catch (IOException ex)
            {
                SignalError(string.Format(StringTable.Lookup(38298), sPath, ex.Message), ex);
                loaded = -1;
                return true;
            }

            mapping = combinedHeader.GetMapping(cysalinDataReader.HeaderRecord);
            labelsRecord = cysalinDataReader.ReadFirstRecord();
            endOfInput = (labelsRecord == null);

            if (inputFile.FileDefinition.StrictEmptyFileChecking)
            {
                labelsRecord = cysalinDataReader.Read();
                endOfInput = (labelsRecord == null);
                SignalMessage(StringTable.Lookup(38211));
            }

            while (!endOfInput)
            {
                try
                {
                    if (recordNumber % 2048 == 0)
                    {
                        this.SignalStatus("Loading data into interim database", (int)GenericProcessingStage.Importing, recordNumber, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
                        if (cancelled)
                            break;
                    }
                    if (combinedHeader.Fields.Count > 0)
                    {
                        if (BuildRecord(recordNumber, labelsRecord, combinedHeader, mapping, sbBuildRecord))
                        {
                            string flatRec = "'" + sbBuildRecord.ToString();

                            wtr.AppendData(flatRec, maps, null, 0);
                        }
                        sbBuildRecord.Length = 0;
                    }
                    labelsRecord = cysalinDataReader.Read();
                    endOfInput = (labelsRecord == null);
                    recordNumber++;
                }
                catch (Exception ex)
                {
                    SignalError("Error at record: <" + recordNumber + ">: " + ex.Message, ex);
                    throw new Exception("Error at record: <" + recordNumber + ">: " + ex.Message, ex);
                }
            }

            if (!cancelled)
            {
                _loadedRecords = recordNumber;
                SignalMessage(StringTable.Lookup(92257) + _loadedRecords);
            }

            cysalinDataReader.Close();
            wtr.Close(true);

            if (!cancelled)
                this.SignalStatus("Loading data into interim database", (int)GenericProcessingStage.Importing, recordNumber, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);

            loaded = recordNumber;

            return cancelled;
        }

        /// <summary>
        /// Builds the per-input output path: the input's name without its extension, a looked-up
        /// separator, the filename token and the format's extension. For example, input clients.csv
        /// with Delimited output and "|" gives clients, separator, token and ".txt" inside
        /// OutputFolder.
        /// </summary>
        protected string GetIndividualOutputFilename(DataFileOptions output, string filename)
        {
            string extension;

            extension = BaseAPI.GetExtension(output.FileFormat, output.FieldDelimiter);

            return CombinePath(output.OutputFolder, Path.GetFileNameWithoutExtension(filename) + StringTable.Lookup(93036) + output.FilenameToken + extension, StringTable.Lookup(93433));
        }

        /// <summary>
        /// Returns true when the file is absent afterwards, either because it never existed or
        /// because it was deleted. It returns false only when the delete fails, and that failure is
        /// reported as an error.
        /// </summary>
        protected bool FileNoLongerExists(string mergedOutputFile)
        {
            if (File.Exists(mergedOutputFile))
                try
                {
                    File.Delete(mergedOutputFile);
                }
                catch (Exception ex)
                {
                    SignalError("Error: " + mergedOutputFile, ex);

                    return false;
                }

            return true;
        }

        /// <summary>
        /// Lists the definition's own field names first, followed by the configured output fields.
        /// An "Address Line" output field expands to one numbered name per line. For example, with
        /// 3 lines it gives Address Line1, Address Line2 and Address Line3, and with 0 lines it
        /// adds nothing.
        /// </summary>
        protected List<string> GetIndividualOutputFields(FileDefinitionFieldCollection fields, DataFileOptions dataFileOptions, int addressLines)
        {
            List<string> output = new List<string>();

            foreach (FileDefinitionField field in fields)
            {
                // Populate the fieldnames with the original field names
                output.Add(field.Name);
            }

            // Find the fields to be output
            foreach (OutputField field in dataFileOptions.OutputFields)
            {
                if (field.Name != ADDRESS_LINE_FIELD)
                {
                    output.Add(field.Name);
                }
                else
                {
                    for (int n = 1; n <= addressLines; n++)
                    {
                        output.Add(field.Name + n);
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Same expansion as GetIndividualOutputFields, but without the input definition's field
        /// names in front.
        /// </summary>
        protected List<string> GetMergeOutputFields(DataFileOptions dataFileOptions, int addressLines)
        {
            List<string> output = new List<string>();

            // Find the fields to be output
            foreach (OutputField field in dataFileOptions.OutputFields)
            {
                if (field.Name != ADDRESS_LINE_FIELD)
                {
                    output.Add(field.Name);
                }
                else
                {
                    for (int n = 1; n <= addressLines; n++)
                    {
                        output.Add(field.Name + n);
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Clears the way for output by deleting existing target files. In merge mode only one file
        /// is checked, named by the filename token plus the extension. Otherwise each input's
        /// individual output file is checked in turn. The method stops at the first delete that
        /// fails, keeping files already deleted, and an empty input list returns true.
        /// </summary>
        protected bool ValidateOutputs(DataFileOptions dataFileOptions, List<InputDataFile> inputs)
        {
            string extension;
            string mergedOutputFile;
            string individualOutputFile;

            if (dataFileOptions.MergeOutput)
            {
                extension = BaseAPI.GetExtension(dataFileOptions.FileFormat, dataFileOptions.FieldDelimiter);
                mergedOutputFile = CombinePath(dataFileOptions.OutputFolder, dataFileOptions.FilenameToken + extension, StringTable.Lookup(93918));

                return FileNoLongerExists(mergedOutputFile);
            }

            // Validate each individual output filename
            foreach (InputDataFile input in inputs)
            {
                individualOutputFile = GetIndividualOutputFilename(dataFileOptions, input.FileLocation.Filename);
                if (!FileNoLongerExists(individualOutputFile))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Same checks as the overload above for the Dps input type. Only the string-table entry
        /// used as the merged path's purpose differs.
        /// </summary>
        protected bool ValidateOutputs(DataFileOptions dataFileOptions, List<DpsInputDataFile> inputs)
        {
            string extension;
            string mergedOutputFile;
            string individualOutputFile;

            if (dataFileOptions.MergeOutput)
            {
                extension = BaseAPI.GetExtension(dataFileOptions.FileFormat, dataFileOptions.FieldDelimiter);
                mergedOutputFile = CombinePath(dataFileOptions.OutputFolder, dataFileOptions.FilenameToken + extension, StringTable.Lookup(93824));

                return FileNoLongerExists(mergedOutputFile);
            }

            // Validate each individual output filename
            foreach (DpsInputDataFile input in inputs)
            {
                individualOutputFile = GetIndividualOutputFilename(dataFileOptions, input.FileLocation.Filename);
                if (!FileNoLongerExists(individualOutputFile))
                    return false;
            }
            return true;
        }
    }
}
