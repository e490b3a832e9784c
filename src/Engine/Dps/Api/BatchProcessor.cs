/*
 * Runs a batch address-matching job over one or more input files. It first opens an audit log and
 * checks licence permissions. It then loads each input into a temporary SQLite database and runs
 * the matching engine on each loaded table. Output is written either as one file per input or as a
 * single merged file, each with an XML summary and a PDF report. Header structure from every input
 * is combined before loading, so all loaded tables share one column layout. Engine results
 * gathered in _batchResults are merged into _results, which feeds the audit summary and the
 * Results property; the engine's heartbeat drives progress reporting and cancellation through
 * SignalStatus.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Batch;
using SydaVan.Core.PAF.Resources;
using SydaVan.Engine.Base;
using SydaVan.Engine.Dps.Params;
using SydaVan.IO;
using SydaVan.IO.Columns;
using SydaVan.IO.Options;
using SydaVan.IO.Writers;
using SydaVan.LL.CIP;
using SydaVan.LL.Exceptions;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Logger;
using SydaVan.LL.PdfGeneration_64;
using SydaVan.LL.SQLite;
using DBInfo = SydaVan.LL.SQLite.DBInfo;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.LL.Swift.Options.Inputs;
using SydaVan.LL.Swift.Options.OutputOptions;
using SydaVan.LL.TSBdataReader;
using SydaVan.LL.TSBdataReader.SystemFields;
using SydaVan.LL.Utilities;
using SydaVan.NorneNia.License;
using System.Threading;

namespace SydaVan.Engine.Dps.Api
{
    public partial class BatchProcessor : BaseAPI
    {
        /// <summary>
        /// Used as the licence key for the licence manager and for the evaluation report
        /// parameters; set only by the constructor.
        /// </summary>
        private string _datFile;
        /// <summary>
        /// Replaced by reference during licence initialisation in Execute; its Permissions gate
        /// automation use, encrypted inputs and waiting for the log stream.
        /// </summary>
        private ILimeLmLicense _limeLmLicense;
        /// <summary>
        /// The matching engine for the current input file, recreated on each RunBatchProcessor
        /// call; the heartbeat handler uses it to abort threads when the user cancels.
        /// </summary>
        private SydaVan.Core.PAF.Batch.BatchProcessor _batchProcessor;
        /// <summary>
        /// Set by the heartbeat handler on a user cancel, or when there are no valid sort fields;
        /// RunBatchProcessor clears it when each engine run starts.
        /// </summary>
        private bool _abortProcessing;
        /// <summary>
        /// Merged results across all files; stays null until a successful run merges them, and the
        /// audit then reports that no records were processed.
        /// </summary>
        private BatchResults _results;
        /// <summary>
        /// Path of the temporary SQLite database shared by every input's tables; built in
        /// DoBatchExecute and deleted after the run unless KeepTempFiles is set.
        /// </summary>
        private string _interimDB = "";
        /// <summary>
        /// One progress count per engine job, sized when the heartbeat announces the jobs and
        /// summed to get overall progress.
        /// </summary>
        private List<int> _jobProgress = new List<int>();
        /// <summary>
        /// Gets one entry per completed engine run, in input-file order; Paf.MergeBatchResults
        /// combines them into _results.
        /// </summary>
        private List<BatchResults> _batchResults = new List<BatchResults>();

        /// <summary>
        /// Passed with the upload key to CIPUploader.UploadIt by UploadCipDatabase.
        /// </summary>
        private static string CipUploadUser = "<CIP_UPLOAD_USER>";
        private static string CipUploadPassword = "<CIP_UPLOAD_PASSWORD>";

        public BatchProcessor(string datFile)
        {
            _datFile = datFile;
        }

        /// <summary>
        /// Works out the first output path without running anything. Merged output is Folder plus
        /// FileRoot plus the extension GetExtension returns; otherwise the path is built from the
        /// first input's base name, an underscore and FileRoot, so input addr.csv with FileRoot OUT
        /// gives addr_OUT plus the extension.
        /// </summary>
        public static string FirstOutput(UserOptions userOptions)
        {
            if (userOptions.Output.OutputOptions.MergeInputs)
            {
                var extension = GetExtension(userOptions.Output.OutputOptions.Format, userOptions.Output.OutputOptions.FieldDelimiter);

                return Path.Combine(userOptions.Output.OutputOptions.Folder, userOptions.Output.OutputOptions.FileRoot + extension);
            }

            else
            {
                // In unmerged mode with no inputs, control falls through to the null return.
                if (userOptions.Inputs.Count > 0)
                {

                    var outfn = GetExtension(userOptions.Output.OutputOptions.Format, userOptions.Output.OutputOptions.FieldDelimiter);


                    return Path.Combine(userOptions.Output.OutputOptions.Folder, string.Concat(Path.GetFileNameWithoutExtension(userOptions.Inputs[0].FileDetails.FileName), "_", userOptions.Output.OutputOptions.FileRoot, outfn));
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the ordinal of the STATUSCODE column by reading the column names from the reader's
        /// schema table in order; the result is -1 when the column is absent or there is no schema
        /// table.
        /// </summary>
        protected override void IndexMatchStatus(SQLiteDataReader reader, out int statusIndex)
        {

            var dt = reader.GetSchemaTable();

            var headers = new List<string>();

            if (dt != null)
            {
                foreach (DataRow fieldRow in dt.Rows)
                {
                    headers.Add((string)fieldRow["ColumnName"]);
                }
            }

            statusIndex = headers.IndexOf("STATUSCODE");
        }

        /// <summary>
        /// Deletes the file if present. An IOException is reported through Update rather than
        /// thrown, so the caller carries on with the file still in place.
        /// </summary>
        private void CheckAndDeleteFile(string filename, string filetype, string directory)
        {
            if (File.Exists(filename))
            {
                try
                {
                    File.Delete(filename);
                }
                catch (IOException)
                {
                    Update(string.Format("IOException deleting {0} file {1}\r\nIs {0} file open or do you have write premissions for {2}\r\n", Path.GetFileName(filename), filetype, directory));
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any input's definition type parses, ignoring case, as an
        /// ODBCDataType name, and false for an empty list; Execute treats such inputs as needing
        /// ODBC permission.
        /// </summary>
        private bool OperationWithEncryptedInputFile(List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> inputDataFiles)
        {

            foreach (var idf in inputDataFiles)
            {

                ODBCDataType result;

                if (Enum.TryParse(idf.Definition.type, true, out result))
                {

                    return true;
                }

            }

            return false;
        }


        /// <summary>
        /// Same test for the other InputDataFile type; the compiler picks the overload from the
        /// list's element type.
        /// </summary>
        private bool OperationWithEncryptedInputFile(List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile> inputDataFiles)
        {

            foreach (var idf in inputDataFiles)
            {

                ODBCDataType result;

                if (Enum.TryParse(idf.Definition.type, true, out result))
                {

                    return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Order of work: build and open the audit log, initialise the licence, check permissions,
        /// optionally wait for a log stream, run DoBatchExecute, write the audit summary, then
        /// clean up. The first failing step's exit code is returned.
        /// </summary>
        public DpsExitCode Execute(DpsSystemSettings systemSettings, SydaVan.Engine.Dps.Params.UserOptions mailOptions, bool automation, ILimeLmLicense limeLmLicense)
        {
            _limeLmLicense = limeLmLicense;

            string auditFile;

            // Building the path fails on an invalid Folder or FileRoot; the error is logged and
            // rethrown, so the caller sees the exception rather than an exit code.
            try
            {
                auditFile = Path.Combine(mailOptions.Output.OutputOptions.Folder, mailOptions.Output.OutputOptions.FileRoot + ".AUDIT.TXT");
            }
            catch
            {
                _audit.LogError(string.Format("Unable to build audit file path {0} {1}", mailOptions.Output.OutputOptions.Folder, mailOptions.Output.OutputOptions.FileRoot + ".AUDIT.TXT"));
                throw;
            }

            try
            {

                // The audit file sits beside the outputs, so FileRoot Job gives Job.AUDIT.TXT in
                // the output folder; if it cannot be opened, the run ends with LogFileError.
                _audit = OperationLogger.NewLogger(auditFile);


            }
            catch
            {
                var message = "Unable to open audit file " + auditFile;
                SignalMessage(message);
                return DpsExitCode.LogFileError;
            }


            // Any licence status but Success stops the run here.
            var licenceManager = new LimeLmLicenceManager { LicenceKey = _datFile };
            // Forwards the licence manager's audit messages through OnAuditMessageEvent.
            licenceManager.AuditMessageReceived += (sender, e) => OnAuditMessageEvent(e);
            // Initialise may replace _limeLmLicense by reference, so the permission checks below
            // read the licence it produced.
            var exitCode = licenceManager.Initialise(systemSettings, ref _limeLmLicense);

            if (exitCode != DpsExitCode.Success)
            {

                ShowUnlicensedMessage("You do not appear to be licenced to run the DPS System", null);
                return exitCode;
            }

            Update(string.Format("License status: {0}", exitCode));


            // Callers running under automation also need the Automation permission.
            if (automation && !_limeLmLicense.Permissions.Automation)
            {
                ShowUnlicensedMessage("This copy of the DPS Wizard is not configured for the Automation API", null);
                return DpsExitCode.AutomationNotLicensed;
            }

            // Inputs whose definition type names an ODBCDataType are refused unless the licence
            // grants ODBC.
            if (!_limeLmLicense.Permissions.ODBC && OperationWithEncryptedInputFile(mailOptions.Inputs))
            {
                ShowUnlicensedMessage("This copy of the DPS Wizard is not configured to read Encrypted files", null);
                return DpsExitCode.OdbcNotLicencesed;
            }

            try
            {



                FileStream loggerDisposeStream = null;



                // Without the MultipleInvocations permission, the run waits until NewLogStream
                // returns a stream. It checks for a user cancel through SignalStatus and then
                // sleeps five seconds between tries; the stream is held until the batch ends.
                if (!_limeLmLicense.Permissions.MultipleInvocations)
                {


                    while ((loggerDisposeStream = OperationLogger.NewLogStream()) == null)
                    {
                        var cancel = false;
                        SignalStatus("Starting", 0, 0, 0, "", _currentFileNum, -1, -1, ref cancel);

                        if (cancel)
                        {
                            SignalMessage("Operation cancelled by the user (attempting to open log file)");
                            return DpsExitCode.CancelledByUser;

                        }

                        Thread.Sleep(5000);
                    }

                }



                try
                {
                    var result = DoBatchExecute(systemSettings, mailOptions);

                    // The audit summary is written from _results, the results of all files merged.
                    WriteResultsToAudit();

                    // The interim database is removed only after a normal return here;
                    // DoBatchExecute's own exception handler deletes it on unexpected errors.
                    if (!systemSettings.KeepTempFiles)
                    {

                        DeleteInterimDatabase();
                    }

                    return result;

                }
                finally
                {
                    // The stream is disposed only after the audit summary and cleanup, so it stays
                    // open for the whole batch.
                    if (loggerDisposeStream != null)
                    {
                        loggerDisposeStream.Dispose();
                    }
                }


            }
            finally
            {

                // Closes the audit log on every path that reaches the outer try, including cancels
                // and exceptions.
                _audit.Close();
            }



        }

        /// <summary>
        /// A failed delete is reported rather than thrown, so Execute still returns the batch
        /// result.
        /// </summary>
        private void DeleteInterimDatabase()
        {
            if (File.Exists(_interimDB))
            {
                try
                {
                    File.Delete(_interimDB);
                }
                catch (Exception e)
                {
                    ShowUnlicensedMessage(string.Concat("IOException deleting Interim db file ", _interimDB, "\r\nIs temp database file open or do you have write premissions ?\r\n", e.Message), null);
                }
            }
        }



        /// <summary>
        /// Builds report parameters carrying the licence key and passes them to
        /// SwiftApiEvalationExpired.Process, which may replace the licence by reference.
        /// </summary>
        private DpsExitCode EvalationMessage(DpsSystemSettings systemSettings)
        {
            Update("Evaluation API Attempted\r\nNext launched at 4/27/2016 3:40:42 PM\r\n");

            var rp = new ReportParams();

            rp.LicenceKey = _datFile;

            return SwiftApiEvalationExpired.Process(rp, systemSettings, ref _limeLmLicense);
        }


        /// <summary>
        /// Validates inputs and settings, then makes two passes over the inputs. The first combines
        /// every file's header and field map. The second loads each file into table dataN, runs the
        /// matching engine and, in unmerged mode, writes that file's output and reports. Merged
        /// output, CIP records and cleanup follow. Exceptions become exit codes.
        /// </summary>
        DpsExitCode DoBatchExecute(DpsSystemSettings systemSettings, UserOptions mailOptions)
        {
            SQLiteConnection connection = null;
            SQLiteConnection mergeConnection = null;

            try
            {

                // Cleared at the start so the catch block and Execute's cleanup refer only to this
                // run's database.
                _interimDB = "";

                if (mailOptions.Inputs.Count < 1)
                {
                    ShowUnlicensedMessage(string.Format("No input files\r\nAttempted to read data from at least one input file"), null);
                    return DpsExitCode.NoInput;
                }

                var outputFile = mailOptions.Output.OutputOptions;
                var project = mailOptions.Output.Project;

                // File root, client and project id are checked for forbidden characters before any
                // file is created, each with its own exit code.
                if ((Utils.HasForbiddenCharacter(outputFile.FileRoot)))
                {
                    ShowUnlicensedMessage((string.Format("Input File Root {0} contains Windows invalid filename characters", outputFile.FileRoot)), null);
                    return DpsExitCode.InvalidCharacterInFileRoot;
                }

                if ((Utils.HasForbiddenCharacter(project.Client)))
                {
                    ShowUnlicensedMessage((string.Format("Client Description '{0}' contains invalid characters", project.Client)), null);
                    return DpsExitCode.InvalidCharacterInClientDescription;
                }

                if ((Utils.HasForbiddenCharacter(project.Id)))
                {
                    ShowUnlicensedMessage((string.Format("Project Id {0} contains invalid characters", project.Id)), null);
                    return DpsExitCode.InvalidChacterInProjectId;
                }


                // The burst database must exist before anything is loaded.
                if (!File.Exists(systemSettings.BurstDatabase))
                {
                    ShowUnlicensedMessage((string.Format("SydaVan Database not found {0}", systemSettings.BurstDatabase)), null);
                    return DpsExitCode.BurstDatabaseNotFound;
                }


                var userCancelled = false;
                // File numbers are 1-based and are used in table names and status reports.
                _currentFileNum = 1;
                _totalFiles = mailOptions.Inputs.Count;


                var cipFiles = new List<string>();


                // The interim database goes in the output folder as FileRoot plus TMP.sqlite; if
                // FileNoLongerExists reports it still there, the run stops instead of reusing it.
                _interimDB = CombinePath(outputFile.Folder, outputFile.FileRoot + "TMP.sqlite", "");
                if (!FileNoLongerExists(_interimDB))
                {
                    return DpsExitCode.InterimDbAlreadyExists;
                }

                var outputTablesToMerge = new List<string>();

                // Clashing outputs are detected before any input is loaded.
                if (!ValidateOutputs(outputFile, mailOptions.Inputs))
                {
                    return DpsExitCode.OutputAlreadyExists;
                }



                // combinedHeader and map are shared by all inputs: the first pass adds each file's
                // fields, and the second pass loads every file against the combined layout.
                var combinedHeader = new HeaderRecord();



                var map = new List<MapList>();


                foreach (var inputDataFile in mailOptions.Inputs)
                {

                    // CombineInput adds this file's structure to the shared header and map; a
                    // failure is converted from the base exit code and ends the run.
                    var userExitCode = CombineInput(combinedHeader, map, true, inputDataFile);
                    if (userExitCode != BaseExitCode.Success) return BaseExitConverter.DpsCodeFromBase(userExitCode);

                    SignalStatus("Starting", 1, 0, 0, inputDataFile.FileDetails.FileName, _currentFileNum, -1, _totalFiles, ref userCancelled);

                    if (userCancelled)
                    {
                        Update("User Cancelled");

                        return DpsExitCode.UserCancelled;
                    }

                    _currentFileNum++;

                }

                // Reset for the second pass, which numbers files from 1 again.
                _currentFileNum = 1;


                // Filled the first time an individual output spools successfully and reused for
                // later files.
                string machineDetails = "";
                string databaseDetails = "";


                // Holds the latest WriteOutput outcome; it stays Success if no output is written,
                // and it gates the results merge, summaries and CIP records.
                BaseExitCode result = BaseExitCode.Success;

                foreach (var inputFile in mailOptions.Inputs)
                {

                    _currentInputFileName = inputFile.FileDetails.FileName;
                    Update(string.Format("Processing {0} file {1} of {2}\r\n", _currentInputFileName, _currentFileNum, _totalFiles));

                    // Names come from the file number: file 2 loads into data2, the engine is
                    // given data2_out, and resultsTable is results2 here and results2_2 after
                    // matching.
                    var tableName = "data" + _currentFileNum.ToString();
                    var outputFilename = "data" + _currentFileNum.ToString();
                    var resultsTable = string.Format("results{0}", _currentFileNum);

                    // A true return means the user cancelled or the input could not be opened;
                    // both end the run as UserCancelled.
                    if (LoadFileIntoSqlite(inputFile, _interimDB, tableName, combinedHeader, ref _currentInputQty)) { return DpsExitCode.UserCancelled; }


                    // Address fields and the company field come from the combined map, so they are
                    // the same for every file.
                    var mappedFieldNames = MapList.GetAddressFields(map);
                    var mapping = MapList.GetCompanyField(map);

                    // With no mapped address fields the file is neither matched nor written, but
                    // the file number still advances.
                    if (mappedFieldNames.Count == 0)
                    {

                        Update("No Records found in file " + inputFile.Definition.Name);

                    }
                    else
                    {

                        SignalStatus("Starting", 3, 0, 0, _currentInputFileName, _currentFileNum, _currentInputQty, mailOptions.Inputs.Count, ref userCancelled);


                        // Only output fields named in DpsSystemFields.SystemFields are kept; if
                        // none remain, the run stops with SystemFieldNotSpecified.
                        var outputFields = checkForValidSortFields(outputFile.OutputFields);

                        if (outputFields.Count == 0)
                        {
                            Update("There are no valid sort fields defined in the output file");

                            _abortProcessing = true;

                            return DpsExitCode.SystemFieldNotSpecified;
                        }


                        // Reports are looked up under the XSLT directory's reports folder; the log
                        // and HTML report are named after the dataN name in the output folder.
                        var lpMappingRootDir = systemSettings.XsltDirectory + Path.DirectorySeparatorChar + "reports";
                        var logFile = outputFile.Folder + Path.DirectorySeparatorChar + outputFilename + ".log";
                        var reportFile = outputFile.Folder + Path.DirectorySeparatorChar + outputFilename + ".html";


                        // A positive thread count in the user parameters overrides the system
                        // setting; systemSettings is changed in place, so later files keep the
                        // value.
                        if (mailOptions.Params.Threads > 0)
                        {
                            systemSettings.ThreadBehaviour.Number = mailOptions.Params.Threads;
                        }


                        // Matching reads tableName and writes its output inside the interim
                        // database; a cancel is picked up through _abortProcessing below.
                        RunBatchProcessor(_interimDB, tableName, outputFilename + "_out", mappedFieldNames, mapping, outputFields, systemSettings.BurstDatabase, systemSettings.PathDatabase, lpMappingRootDir, logFile, reportFile, systemSettings.User, project, systemSettings);

                        resultsTable = resultsTable + string.Format("_{0}", _currentFileNum);

                        // The batch processor run clears this flag when it starts, so this branch
                        // fires only after a cancel made during this file's matching.
                        if (_abortProcessing)
                        {
                            Update("Manual Edit\r\n");
                            return DpsExitCode.UserCancelled;
                        }

                        // Merged runs only collect the results table here; all tables are written
                        // after the loop, in input order.
                        if (outputFile.MergeInputs)
                        {
                            outputTablesToMerge.Add(resultsTable);
                        }
                        else
                        {
                            // The CIP file is named by appending .CIP to this input's output path.
                            var outdir = GetIndividualOutputFilename(outputFile, inputFile.FileDetails.FileName);

                            cipFiles.Add(outdir + ".CIP");

                            var outputHeaders = GetIndividualOutputFields(inputFile.Definition.fields, outputFile, 0);

                            using (var reader = OpenSqliteReader(_interimDB, "SELECT * FROM " + resultsTable, out connection))
                            {
                                try
                                {
                                    var rlength = new List<int>();

                                    var outFileIdx = GetFieldIndexes(reader, outputHeaders, 0);

                                    // Fixed-width and DBF output need every field's length
                                    // computed from the results table before the writer is opened.
                                    if (outputFile.Format == OutputFileFormat.FixedWidth || outputFile.Format == OutputFileFormat.Dbf)
                                    {
                                        CalculateRecordLengths(_interimDB, resultsTable, outFileIdx, ref rlength);
                                    }

                                    var dbWriter = InitiateOutput(outdir, outputFile.Format, outputFile.FieldDelimiter, outputFile.IncludeFieldHeaderRow, outputHeaders, ref rlength);

                                    // Opened with append false, so an existing CIP file at this
                                    // path is overwritten.
                                    var cipWriter = new StreamWriter(cipFiles[cipFiles.Count - 1], false);

                                    // Streams the results rows to the data writer and the CIP
                                    // writer, using the field indexes found in the reader.
                                    result = WriteOutput(reader, _interimDB, resultsTable, dbWriter, cipWriter, outputFile.Format, outputHeaders, mappedFieldNames, mapping, outputFile.FieldDelimiter, 0, outFileIdx, rlength);

                                    CloseOutput(dbWriter, outputFile);

                                    cipWriter.Close();

                                    // Summaries and reports are produced only when this file's
                                    // output was written successfully.
                                    if (result == BaseExitCode.Success)
                                    {

                                        Update("Spool Complete\n");

                                        if (string.IsNullOrEmpty(machineDetails))
                                        {
                                            machineDetails = string.Format("{0} ({1}\\{2})", Environment.MachineName, Environment.UserName, Environment.UserDomainName);
                                        }

                                        if (string.IsNullOrEmpty(databaseDetails))
                                        {
                                            databaseDetails = Paf.PAFVersion(systemSettings.PathDatabase, systemSettings.BurstDatabase);
                                        }

                                        // ChangeExtension replaces the last extension, so a
                                        // summary for output addr_OUT.csv becomes addr_OUT.xml;
                                        // for XML output, addr_OUT.xml gives addr_OUT.summary.xml
                                        // so the data file is not overwritten.
                                        var xmlfile = Path.ChangeExtension(outdir, outputFile.Format == OutputFileFormat.Xml ? "summary.xml" : "xml");
                                        XmlDocument xdoc = new XmlDocument();
                                        var summaryReportHeaderDetails = new ReportHeaderDetails(project.Client, project.Description, "", project.Id);

                                        // This file's batch results are the last ones added; a file
                                        // with no mapped fields adds none.
                                        Paf.CommitBatchResultsToXmlDocument(xdoc, _batchResults[_batchResults.Count - 1], machineDetails, databaseDetails, summaryReportHeaderDetails);

                                        if (!string.IsNullOrEmpty(xmlfile))
                                        {
                                            xdoc.Save(xmlfile);
                                        }

                                        // The PDF is rendered from the summary XML with
                                        // summary.xsl and named after the output with a .pdf
                                        // extension.
                                        new PdfGenerator().GeneratePdfReport(xmlfile, systemSettings.XsltDirectory, "summary.xsl", Path.ChangeExtension(outdir, ".pdf"));

                                    }
                                }
                                finally
                                {
                                    // OpenSqliteReader handed back the connection through its out
                                    // parameter, so it is closed here together with the reader.
                                    reader.Close();
                                    reader.Dispose();
                                    connection.Close();
                                    connection.Dispose();
                                }
                            }
                        }

                    }


                    _currentFileNum++;
                }

                // In unmerged mode the per-file results are merged only if the last write
                // succeeded; _results then drives the audit summary and Results.
                if (result == BaseExitCode.Success && !outputFile.MergeInputs)
                {
                    _results = Paf.MergeBatchResults(_batchResults);
                }

                if (result == BaseExitCode.Success && outputFile.MergeInputs)
                {
                    // The merged file is FileRoot plus the format's extension in the output
                    // folder, with its CIP file beside it.
                    var extension = GetExtension(outputFile.Format, outputFile.FieldDelimiter);

                    var rx = CombinePath(outputFile.Folder, outputFile.FileRoot + extension, "");

                    cipFiles.Add(rx + ".CIP");

                    // An existing merged data file and an existing merged CIP file each stop the
                    // run with their own exit code.
                    if (!FileNoLongerExists(rx))
                    {
                        return DpsExitCode.MergedOutputFileAlreadyExists;
                    }

                    if (!FileNoLongerExists(rx + ".CIP"))
                    {
                        return DpsExitCode.MergedUnmatchedOutputFileAlreadyExists;
                    }

                    // Stream index 0 is passed to header, index and writing calls alike.
                    var streamIndex = 0;

                    var mergeHeaders = GetMergeOutputFields(outputFile, streamIndex);
                    var mergeMappedFieldNames = MapList.GetAddressFields(map);
                    var mergeMapping = MapList.GetCompanyField(map);
                    var mergeRecordLengths = new List<int>();

                    if (outputFile.Format == OutputFileFormat.FixedWidth || outputFile.Format == OutputFileFormat.Dbf)
                    {
                        // Lengths are computed across all merged tables, so fixed-width and DBF
                        // fields fit the longest value from any file.
                        CalculateMergedRecordLengths(_interimDB, outputTablesToMerge, mailOptions.Inputs, mergeHeaders, streamIndex, ref mergeRecordLengths);
                    }

                    // In merged mode nothing else has been added to cipFiles, so index 0 is the
                    // merged CIP file.
                    var mergeCipWriter = new StreamWriter(cipFiles[0], false);

                    var mergedWriter = InitiateOutput(rx, outputFile.Format, outputFile.FieldDelimiter, outputFile.IncludeFieldHeaderRow, mergeHeaders, ref mergeRecordLengths);

                    var tableIndex = 0;

                    // tableIndex pairs each input with its results table in the order the tables
                    // were added.
                    foreach (var inputFile in mailOptions.Inputs)
                    {
                        _currentInputFileName = inputFile.FileDetails.FileName;

                        using (var reader = OpenSqliteReader(_interimDB, "SELECT * FROM " + outputTablesToMerge[tableIndex], out mergeConnection))
                        {
                            try
                            {
                                var fieldIndexes = GetFieldIndexes(reader, mergeHeaders, streamIndex);

                                // result is overwritten for each table, so the summary below
                                // depends on the last table written.
                                result = WriteOutput(reader, _interimDB, outputTablesToMerge[tableIndex], mergedWriter, mergeCipWriter, outputFile.Format, mergeHeaders, mergeMappedFieldNames, mergeMapping, outputFile.FieldDelimiter, streamIndex, fieldIndexes, mergeRecordLengths);
                            }
                            finally
                            {
                                reader.Close();
                                reader.Dispose();
                                mergeConnection.Close();
                                mergeConnection.Dispose();
                                mergeConnection = null;
                                // Clearing the pools after each table releases pooled SQLite
                                // connections instead of leaving them idle in the pool.
                                SQLiteConnection.ClearAllPools();
                            }
                        }

                        tableIndex++;
                    }

                    CloseOutput(mergedWriter, outputFile);

                    mergeCipWriter.Close();

                    if (result == BaseExitCode.Success)
                    {
                        var xmlfile = Path.ChangeExtension(rx, outputFile.Format == OutputFileFormat.Xml ? "summary.xml" : "xml");

                        XmlDocument xdoc = new XmlDocument();

                        // The merged report header also carries the system user's name.
                        _results = Paf.MergeBatchResults(_batchResults);

                        var drhForSingleMergedFile = new ReportHeaderDetails(project.Client, project.Description, "", project.Id);

                        drhForSingleMergedFile.User = systemSettings.User.Name;

                        Paf.CommitBatchResultsToXmlDocument(xdoc, _results, machineDetails, databaseDetails, drhForSingleMergedFile);

                        xdoc.Save(xmlfile);

                        new PdfGenerator().GeneratePdfReport(xmlfile, systemSettings.XsltDirectory, "summary.xsl", Path.ChangeExtension(rx, ".pdf"));
                    }
                }


                // CIP records are written only after a successful run with the improvement
                // programme active.
                if (result == BaseExitCode.Success && systemSettings.ContinuousImprovementProgram.Active)
                {
                    WriteCipRecords(systemSettings.CIPDirectory, systemSettings.ContinuousImprovementProgram.Id, cipFiles);
                }


                // CIP files are removed whether or not their records were written; delete failures
                // are ignored.
                foreach (var fn in cipFiles)
                {
                    if (File.Exists(fn))
                    {
                        try
                        {
                            File.Delete(fn);
                        }
                        catch
                        {

                        }
                    }
                }


                return BaseExitConverter.DpsCodeFromBase(result);

            }


            catch (SQLiteWriterException outOfSpaceExc)
            {

                ShowUnlicensedMessage("Error Writing to SQLite database" + outOfSpaceExc.Message, null);

                return DpsExitCode.ErrorWritingToSQLiteDatabase;

            }
            catch (Exception ex)
            {
                // Any other exception deletes the interim database unless temp files are kept,
                // then reports the message and each inner exception in turn.
                if (File.Exists(_interimDB) && !systemSettings.KeepTempFiles)
                {
                    try
                    {
                        File.Delete(_interimDB);
                    }
                    catch (Exception ex2)
                    {
                        ShowUnlicensedMessage(string.Concat("IOException deleting Interim db file ", _interimDB, "\r\nIs temp database file open or do you have write premissions?\r\n", ex2.Message), null);
                    }

                }


                ShowUnlicensedMessage("Error (unexpected!) - Looks like a program bug, so please tell SydaVan Support all about it... \r\n" + ex.Message, null);

                Exception innerEx = ex;

                // Walks the whole chain, so a "Stage A Error" raised while loading is followed by
                // the message of the error it wraps.
                while (innerEx.InnerException != null)
                {
                    innerEx = innerEx.InnerException;
                    ShowUnlicensedMessage("Inner exception: " + innerEx.Message, null);
                }


                return DpsExitCode.UnexpectedErrorInBatchProcessor;



            }




        }


        /// <summary>
        /// Adds every existing CIP file to the CIP database in list order, then uploads the
        /// database if it has grown past the upload size; an upload failure becomes a warning and
        /// does not stop the run.
        /// </summary>
        private void WriteCipRecords(string cipDirectory, Guid id, List<string> files)
        {
            for (var i = 0; i < files.Count; i++)
            {
                if (File.Exists(files[i]))
                {
                    Update(string.Format("Writing CIP records from {0}", Path.GetFileName(files[i])));

                    WriteCipRecord(cipDirectory, id, files[i]);
                }
            }

            if (CipDatabaseExceedsUploadSize(cipDirectory, id))
            {
                Update("CIP database exceeds upload size, uploading");

                try
                {
                    UploadCipDatabase(cipDirectory, id.ToString());
                }
                catch
                {
                    SignalWarning("CIP upload failed");
                }
            }
        }

        /// <summary>
        /// The CIP database path is the CIP directory plus cipdb_ and the id; each file is written
        /// with the running assembly's version, machine, user and OS details, and the DBInfo
        /// fields.
        /// </summary>
        private void WriteCipRecord(string cipDirectory, Guid id, string file)
        {
            var writer = new CIPWriter();
            var recordType = 9;

            var cipDatabase = cipDirectory + Path.DirectorySeparatorChar + "cipdb_" + id.ToString();

            var dbInfo = new DBInfo();

            writer.WriteNamePipeFile(cipDatabase, file, Assembly.GetExecutingAssembly().GetName().Version.ToString(), Environment.MachineName, Environment.UserDomainName, Environment.UserName, Environment.OSVersion.ToString(), dbInfo.Desc, dbInfo.VersionNumber, dbInfo.BuildDate, dbInfo.ExtraInfo);
        }

        /// <summary>
        /// True only when the CIP database file exists and is larger than
        /// CIPUploader.FiveMegaBytes.
        /// </summary>
        private bool CipDatabaseExceedsUploadSize(string cipDirectory, Guid id)
        {
            var info = new FileInfo(cipDirectory + Path.DirectorySeparatorChar + "cipdb_" + id.ToString());
            return info.Exists && info.Length > CIPUploader.FiveMegaBytes;
        }

        /// <summary>
        /// The directory is passed with a trailing separator and the file name on its own;
        /// exceptions from the upload reach the caller, which WriteCipRecords turns into a warning.
        /// </summary>
        public static void UploadCipDatabase(string cipDirectory, string id)
        {
            var cip = new CIPUploader();



            if (cip.UploadIt(cipDirectory + Path.DirectorySeparatorChar, "cipdb_" + id, "<CIP_UPLOAD_KEY>", CipUploadUser, CipUploadPassword))
            {

                // delete only if uploaded
                File.Delete(cipDirectory + Path.DirectorySeparatorChar + "cipdb_" + id);

            }


        }


        /// <summary>
        /// Keeps the output fields whose names appear in DpsSystemFields.SystemFields, preserving
        /// their order and any duplicates; an empty result stops the run.
        /// </summary>
        private List<string> checkForValidSortFields(List<OutputField> headers)
        {

            var validHeaders = new List<string>();

            foreach (var header in headers)
            {
                if (DpsSystemFields.SystemFields.IndexOf(header.FieldName) != -1)
                {
                    validHeaders.Add(header.FieldName);
                }
            }

            return validHeaders;
        }

        /// <summary>
        /// Reports the record number and the exception message under thisLock, so the report is
        /// serialised with other sections that take the same lock.
        /// </summary>
        private void ReportError(string message, Exception ex, long recordNumber)
        {
            lock (thisLock)
            {
                Update(string.Format("Error at record {0}: {1}", recordNumber, ex.Message));
            }
        }

        /// <summary>
        /// Null until a run merges its batch results successfully.
        /// </summary>
        public BatchResults Results
        {
            get
            {
                return _results;
            }
        }

        /// <summary>
        /// Heartbeat handler for the matching engine. A JobID 0 message containing "Jobs:" resets
        /// _jobProgress to c zeros. A positive count for a job replaces that job's entry, and the
        /// sum is reported; with three jobs at 100, 250 and 0, progress is 350. Job messages return
        /// early, so only JobID -1 messages are checked for "Complete".
        /// </summary>
        public void Update(string msg, int JobID, int c)
        {
            bool userCancelled = false;

            if (JobID == 0 && msg.Contains("Jobs:"))
            {
                _jobProgress.Clear();

                for (var i = 0; i < c; i++)
                {
                    _jobProgress.Add(0);
                }

                Update(string.Concat("Started ", c, " jobs"));
            }

            if (JobID != -1 && c > 0)
            {
                _jobProgress[JobID] = c;

                var progress = _jobProgress.Sum();

                SignalStatus("Matching", 3, progress, -1, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref userCancelled);

                // A cancel aborts the engine's threads and sets _abortProcessing, which
                // DoBatchExecute checks after the run returns.
                if (userCancelled)
                {
                    _batchProcessor.AbortThreads();
                    _abortProcessing = true;
                }
            }

            if (JobID != -1)
            {
                return;
            }

            if (msg.Contains("Complete"))
            {
                Update("Matching complete");
            }
        }

        /// <summary>
        /// Builds a fresh engine for one input table, hooks its heartbeat, runs it with fixed
        /// settings, and appends its batch results. It returns whether the user cancelled; errors
        /// are reported and rethrown to DoBatchExecute's handler.
        /// </summary>
        private bool RunBatchProcessor(string interimDb, string tableName, string outputTableName, List<string> mappedFieldNames, string mapping, List<string> outputFields, string databasePath, string workDirectory, string lpMappingDirectory, string logFile, string reportFile, AppUser appUser, Project project, DpsSystemSettings systemSettings)
        {
            // Cleared so a cancel from an earlier file does not carry over.
            _abortProcessing = false;

            _batchProcessor = new SydaVan.Core.PAF.Batch.BatchProcessor();

            // A trailing backslash is added before the work folder name is combined, so C:\paf
            // gives C:\paf\ and C:\paf\work.
            if (!workDirectory.EndsWith("\\"))
            {
                workDirectory = workDirectory + "\\";
            }

            var workPath = Path.Combine(workDirectory, "work");

            _batchProcessor.Initialise(databasePath, workDirectory, workPath, true, true);

            Trace.WriteLine("Batch processor initialised");
            Console.WriteLine("Batch processor initialised");

            // Engine progress and completion messages arrive in Update(msg, JobID, c).
            _batchProcessor.HeartBeat += new SydaVan.Core.PAF.Batch.BatchProcessor.HeartBeatHandler(Update);

            try
            {
                var burstMethod = BurstType();

                Update("Starting batch processor");

                // The matching settings are fixed here rather than read from the user options.
                var settings = new SydaVan.Core.PAF.Batch.Settings(7, 6, 5, 3, 0, 4, false, false, false, false, false, false, 3, 1, 2, 3, 1, 4, 20, true, true, SydaVan.Core.PAF.Batch.Settings.MatchBuildings.Exact, 2000, false, false, false, true, false, false, true, false, false);

                var threads = systemSettings.ThreadBehaviour.Number;

                // A thread count of zero or less means one thread per processor.
                if (threads <= 0)
                {
                    threads = Environment.ProcessorCount;
                }

                _batchProcessor.SetupJob(interimDb, tableName, outputTableName, null, -1, threads, systemSettings.ThreadBehaviour.Priority, settings, burstMethod, systemSettings.KeepTempFiles);
                _batchProcessor.Execute();

                _batchProcessor.Finalise();

                // Results are added only after Finalise; if any step throws, nothing is added for
                // this file.
                _batchResults.Add(_batchProcessor.BatchResults);
            }
            catch (Exception ex)
            {
                ReportError("Batch processor error", ex, 0);
                throw;
            }

            return _abortProcessing;
        }

        /// <summary>
        /// Always chooses label bursting.
        /// </summary>
        SydaVan.Core.PAF.Batch.BurstMethod BurstType()
        {
            return SydaVan.Core.PAF.Batch.BurstMethod.Label;
        }


        /// <summary>
        /// Creates the output table with the combined header's columns, reads the input, maps each
        /// record into the combined layout, and writes it. It returns true on a user cancel or when
        /// the input cannot be opened, and in the latter case sets loaded to -1.
        /// </summary>
        protected override bool LoadFileIntoSqlite(SydaVan.LL.Swift.Options.Inputs.InputDataFile inputFile, string outputFilename, string outputTableName, HeaderRecord combinedHeader, ref int loaded)
        {
            var fieldNames = combinedHeader.SimpleStructure();

            var idx = new LiteWriter();

            idx.FileName = outputFilename;

            idx.AddFields(combinedHeader);

            idx.Open(outputTableName);

            // Maps the combined structure's field names onto the writer's columns for each write.
            var mapLogger = SimpleStructure.MapFileColumnListFromSimpleStructure(null, idx.Columns, fieldNames);

            var sb = new StringBuilder(300);

            bool userCancelled = false;
            bool endOfFile = false;

            int recordCounter = 0;

            var inputFullPath = CombinePath(inputFile.FileDetails.Path, inputFile.FileDetails.FileName, "");

            CysalinDataReader tsbreader;

            try
            {
                tsbreader = new CysalinDataReader(inputFullPath, inputFile.Definition);
            }
            catch (System.IO.FileNotFoundException fe)
            {

                ShowUnlicensedMessage(string.Format("File not found {0}", inputFullPath), fe);
                loaded = -1;
                return true;
            }
            catch (System.IO.DirectoryNotFoundException fe)
            {

                ShowUnlicensedMessage(string.Format("Directory not found {0} when scanning for file", inputFullPath), fe);
                loaded = -1;
                return true;
            }
            catch (IOException ioe)
            {

                ShowUnlicensedMessage(string.Format("IO Error {0} trying to read {1}", inputFullPath, ioe.Message), ioe);
                loaded = -1;
                return true;
            }


            // Maps this file's header onto the combined header, so fields are placed by name even
            // when files order them differently.
            var recordLayout = combinedHeader.CreateMapping(tsbreader.HeaderRecord);

            var record = tsbreader.First();

            endOfFile = record == null;

            // With a header row, endOfFile is tested again after skipping it, so a file holding
            // only a header loads nothing.
            if (inputFile.Definition.header_rec)
            {
                record = tsbreader.ReadDataRecord();
                endOfFile = record == null;
                Update("Input has header row, skipping first record");
            }

            while (!endOfFile)
            {
                try
                {
                    // Status and cancel checks run every 2048 records, at 0, 2048, 4096 and so on;
                    // a cancel breaks out, and the records written so far are kept when the table
                    // is closed.
                    if (recordCounter % 2048 == 0)
                    {
                        SignalStatus("Starting", 1, recordCounter, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref userCancelled);

                        if (userCancelled)
                        {
                            break;
                        }

                    }


                    // If the combined header has no fields, records are still read and counted but
                    // nothing is written.
                    if (combinedHeader.Fields.Count > 0)
                    {
                        // Records that BuildRecord rejects are skipped; the builder is emptied
                        // after every record so content never carries into the next.
                        if (BuildRecord(recordCounter, record, combinedHeader, recordLayout, sb))
                        {
                            idx.Write(" " + sb.ToString(), mapLogger, null, 0);
                        }
                        sb.Length = 0;

                    }

                    record = tsbreader.ReadDataRecord();
                    endOfFile = record == null;
                    // The count covers data records read, excluding a skipped header row and
                    // including records BuildRecord rejected.
                    recordCounter = recordCounter + 1;
                }
                catch (Exception ex)
                {
                    ShowUnlicensedMessage(string.Format("Error:\nError loading source file {0}\n{1}", recordCounter, ex.Message), ex);
                    // The original exception is wrapped with the record number and reaches
                    // DoBatchExecute's general handler.
                    throw new System.Exception(string.Concat("Stage A Error Record Number: ", recordCounter.ToString(), " - ", ex.Message), ex);
                }
            }


            if (!userCancelled)
            {
                Update("Records loaded: " + recordCounter.ToString("N0"));
            }


            tsbreader.CloseReader();

            idx.Close(true);

            if (!userCancelled)
            {
                SignalStatus("Starting", 1, recordCounter, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref userCancelled);
            }

            // The count is reported even after a cancel, where it covers only the records read
            // before the break.
            loaded = recordCounter;

            return userCancelled;
        }


        /// <summary>
        /// Writes a banner-framed summary of _results. Each percentage is a share of Volume: 150
        /// full matches out of 200 gives 0.75, shown by P2 as 75.00% in a typical culture. A null
        /// result or zero volume prints "No records processed", so there is no division by zero.
        /// </summary>
        private void WriteResultsToAudit()
        {
            _audit.WriteLine(new string('=', 30));
            _audit.WriteLine("Batch Results");
            _audit.WriteLine(new string('=', 30));

            if (_results != null && _results.Volume > 0)
            {
                var matched = decimal.Divide(_results.MatchFull, _results.Volume);
                var corrected = decimal.Divide(_results.MatchPartial, _results.Volume);
                var unmatched = decimal.Divide(_results.MatchNone, _results.Volume);

                _audit.WriteLine(string.Format("Total records: {0}", _results.Volume.ToString("N0")));
                _audit.WriteLine(string.Format("Matched: {0} ({1})", _results.MatchFull.ToString("N0"), matched.ToString("P2")));
                _audit.WriteLine(string.Format("Corrected: {0} ({1})", _results.MatchPartial.ToString("N0"), corrected.ToString("P2")));
                _audit.WriteLine(string.Format("Unmatched: {0} ({1})", _results.MatchNone.ToString("N0"), unmatched.ToString("P2")));
            }
            else
            {
                _audit.WriteLine("No records processed");
            }

            _audit.WriteLine(new string('=', 30));
        }

    }

}
