#if LIME_LMS
#if LICENSED
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using NLog;

using SydaVan.Core.Crypto;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Storage;
using SydaVan.Core.PAF.Batch;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.SurFixObjects;
using SydaVan.Engine.Base;
using SydaVan.Engine.Dps.Params;
using SydaVan.Engine.Dps.Reporter;
using SydaVan.IO.DataWriter;
using SydaVan.IO.Options;
using SydaVan.IO.Utilities;
using SydaVan.IO.Utilities.FlatFileIO.FixedSettings;
using SydaVan.IO.Writers;
using SydaVan.LL.Csv;
using SydaVan.LL.DataColumns;
using SydaVan.LL.Exceptions;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Logger;
using SydaVan.LL.Options.OutputFileDPS;
using SydaVan.LL.Options.OutputFileDPS.OutputColumns;
using SydaVan.LL.SQLite;
using SydaVan.LL.Streaming;
using SydaVan.LL.Utilities;
using SydaVan.LL.TSBdataReader;
using SydaVan.LL.CysalinDataReaders;
using SydaVan.LL.LicenseClient;
using SydaVan.LL.LimeLM;
using SydaVan.LL.Swift;
using SydaVan.LL.Swift.License;
using SydaVan.LL.Swift.Options;
using SydaVan.LL.Swift.Options.CassOptions;
using SydaVan.LL.Swift.Options.Dps;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.LL.Swift.Options.Inputs;
using SydaVan.LL.Swift.Options.OutputOptions;
using SydaVan.LL.CIP;
using SydaVan.NorneNia.ENGINE.SORT.EXTRASORT;
using SydaVan.Core.Addressing;
using SydaVan.NorneNia.ENGINE.BATCH.InputFileAnalysis;
using SydaVan.NorneNia.ENGINE.SORT.DEFERREDMATCH;
using SydaVan.NorneNia.ENGINE;
using static SydaVan.NorneNia.ENGINE.BESTADDRESS.BestAddress;
using SydaVan.NorneNia.License;
using SydaVan.NorneNia.ENGINE.SORT.SEGMENTS;
using SydaVan.NorneNia.ENGINE.BATCH.XslGeneration;
using SydaVan.NorneNia.ENGINE.BATCH.HashCollection;
using SydaVan.SwiftSort.License.ResponseFile;
using SydaVan.SwiftSort.License;
namespace SydaVan.Engine.Dps.Api
{
    public partial class BatchProcessor : BaseAPI
    {
        private string datFile;
        private ILimeLmLicense limeLmLicense;
        private SydaVan.Core.PAF.Batch.BatchProcessor _pafProcessor;
        private bool _userCancelled;
        private SydaVan.Core.PAF.Batch.BatchResults batchResults;
        private string _interimFileName = "";
        private List<int> _progressJobId = new List<int>();
        private List<SydaVan.Core.PAF.Batch.BatchResults> _fileResults = new List<SydaVan.Core.PAF.Batch.BatchResults>();

        public BatchProcessor(string datFile)
        {
            this.datFile = datFile;
        }

        public static string FirstOutput(UserOptions userOptions)
        {
            if (userOptions.Output.OutputOptions.IsMerge)
            {
                string text = IOMethods.GetFileNameExtension(userOptions.Output.OutputOptions.FileFormat, userOptions.Output.OutputOptions.OutputFormatDetails);
                return Path.Combine(userOptions.Output.OutputOptions.OutputParentDirectory, userOptions.Output.OutputOptions.Root + text);
            }
            if (userOptions.Inputs.Count > 0)
            {
                string text2 = IOMethods.GetFileNameExtension(userOptions.Output.OutputOptions.FileFormat, userOptions.Output.OutputOptions.OutputFormatDetails);
                return Path.Combine(userOptions.Output.OutputOptions.OutputParentDirectory, string.Concat(Path.GetFileNameWithoutExtension(userOptions.Inputs[0].Location.FileName), "_", userOptions.Output.OutputOptions.Root, text2));
            }
            return null;
        }

        protected override void IndexMatchStatus(SQLiteDataReader reader, out int statusIndex)
        {
            DataTable schemaTable = reader.GetSchemaTable();
            List<string> list = new List<string>();
            if (schemaTable != null)
            {
                foreach (DataRow item in schemaTable.Rows)
                {
                    list.Add((string)item["ColumnName"]);
                }
            }
            statusIndex = list.IndexOf("MatchStatus");
        }

        private void TryDeleteFile(string fileName, string outputFilename, string text)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (IOException)
                {
                    base.Audit.Write(this, string.Format("Unable to process results - the {0} file is already in use by another process. Restarting batch with alternative output for the {1} {2} output.", Path.GetFileName(fileName), outputFilename, text));
                }
            }
        }

        private bool InputFilesRequireODBC(List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> inputs)
        {
            using (List<SydaVan.LL.Swift.Options.Inputs.InputDataFile>.Enumerator enumerator = inputs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (Enum.TryParse<ODBCDataType>(enumerator.Current.DataSource.Type, true, out var _))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool InputFilesRequireODBC(List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile> inputs)
        {
            using (List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile>.Enumerator enumerator = inputs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (Enum.TryParse<ODBCDataType>(enumerator.Current.DataSource.Type, true, out var _))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public DpsExitCode Execute(DpsSystemSettings systemSettings, UserOptions mailOptions, bool automation, ILimeLmLicense limeLmLicense)
        {
            this.limeLmLicense = limeLmLicense;
            string text;
            try
            {
                text = Path.Combine(mailOptions.Output.OutputOptions.OutputParentDirectory, mailOptions.Output.OutputOptions.Root + ".log");
            }
            catch
            {
                _audit.Error(string.Format("Unable to build the log file name from {0} and {1}.", mailOptions.Output.OutputOptions.OutputParentDirectory, mailOptions.Output.OutputOptions.Root + ".log"));
                throw;
            }
            try
            {
                _audit = new OperationLogger(text);
            }
            catch
            {
                string text2 = string.Concat("Unable to create a log file: ", text);
                base.AuditWarning(this, text2);
                return DpsExitCode.LogFileError;
            }
            DpsExitCode dpsExitCode = CheckLicensedStatus(systemSettings);
            if (dpsExitCode == DpsExitCode.Unlicensed)
            {
                base.Audit.Error(this, "P.A.F. Fatal - No valid P.A.F. or DSF2 license found.");
                return DpsExitCode.Unlicensed;
            }
            base.Audit.Write(this, $"P.A.F. Batch Parameter Sanity Check: {dpsExitCode.ToString()}");
            if (automation && !this.limeLmLicense.CodeWheelInfo.IsAutomationLicensed)
            {
                base.Audit.Error(this, "P.A.F. Fatal - No valid P.A.F. Automation Plugin license found.");
                return DpsExitCode.AutomationNotLicensed;
            }
            if (!this.limeLmLicense.CodeWheelInfo.IsOdbcEnabled && InputFilesRequireODBC(mailOptions.Inputs))
            {
                base.Audit.Error(this, "There is an ODBC input file but no ODBC input is licensed.");
                return DpsExitCode.OdbcNotLicencesed;
            }
            try
            {
                FileStream fileLock = null;
                if (!this.limeLmLicense.CodeWheelInfo.IsConcurrentBatchLicensed)
                {
                    while (fileLock == null)
                    {
                        fileLock = FileLock.GetLockForRegisteredCopyOnBootMachineCode();
                        if (fileLock == null)
                        {
                            bool cancelled = false;
                            Update("There is already a P.A.F. batch running on this PC. Would you like to continue?", 0, 0, 0, "", _currentFileNum, -1, -1, ref cancelled);
                            if (cancelled)
                            {
                                base.AuditWarning(this, "User cancelled batch from .");
                                return DpsExitCode.CancelledByUser;
                            }
                            Thread.Sleep(5000);
                        }
                    }
                }
                try
                {
                    DpsExitCode result = BatchCore(systemSettings, mailOptions);
                    LogResults();
                    if (!systemSettings.AlwaysKeepInterimFiles)
                    {
                        Cleanup();
                    }
                    return result;
                }
                finally
                {
                    if (fileLock != null)
                    {
                        FileLock.RemoveLockForCopyOnBootMachineCode(fileLock);
                    }
                }
            }
            finally
            {
                OperationLogger.CloseLogger(_audit);
            }
        }

        private void Cleanup()
        {
            if (File.Exists(_interimFileName))
            {
                try
                {
                    File.Delete(_interimFileName);
                }
                catch (Exception ex)
                {
                    base.Audit.Error(this, string.Concat("P.A.F. Warning - Unable to delete interim file ", _interimFileName, ". ", ex.GetExceptionStringIncludingHResult()));
                }
            }
        }

        private DpsExitCode CheckLicensedStatus(DpsSystemSettings systemSettings)
        {
            base.Audit.Write(this, "Checking licensed status.");
            LicenceManager licenceManager = new LicenceManager();
            licenceManager.LicenceKey = datFile;
            return licenceManager.CheckLicensedStatus(systemSettings, ref limeLmLicense);
        }

        private DpsExitCode BatchCore(DpsSystemSettings systemSettings, UserOptions userOptions)
        {
            SQLiteConnection cnn = null, cnn2 = null;

            try
            {
                _interimFileName = "";
                if (userOptions.Inputs.Count < 1)
                {
                    base.Audit.Error(this, string.Format("P.A.F. Fatal - No input files specified."));
                    return DpsExitCode.NoInput;
                }
                if (FileRootHasInvalidCharacters(userOptions.Output.OutputOptions.Root))
                {
                    base.Audit.Error(this, $"The output file root ({userOptions.Output.OutputOptions.Root}) contains invalid filename characters.");
                    return DpsExitCode.InvalidCharacterInFileRoot;
                }
                if (FilenameHasInvalidCharacters(userOptions.Output.HeaderDetails.ClientDescription))
                {
                    base.Audit.Error(this, $"The client description ({userOptions.Output.HeaderDetails.ClientDescription}) contains invalid filename characters.");
                    return DpsExitCode.InvalidCharacterInClientDescription;
                }
                if (FilenameHasInvalidCharacters(userOptions.Output.HeaderDetails.ProjectIdentifier))
                {
                    base.Audit.Error(this, $"The project identifier ({userOptions.Output.HeaderDetails.ProjectIdentifier}) contains invalid filename characters.");
                    return DpsExitCode.InvalidChacterInProjectId;
                }
                if (!File.Exists(systemSettings.BurstDatabaseName))
                {
                    base.Audit.Error(this, $"The burst database ({systemSettings.BurstDatabaseName}) cannot be found.");
                    return DpsExitCode.BurstDatabaseNotFound;
                }
                bool userCancelled = false;
                _currentFileNum = 1;
                _totalFiles = userOptions.Inputs.Count;
                List<string> list = new List<string>();
                _interimFileName = CombineFileName(userOptions.Output.OutputOptions.OutputParentDirectory, userOptions.Output.OutputOptions.Root + ".sqlite", "Interim");
                if (!CheckDatabaseExistence(_interimFileName))
                {
                    return DpsExitCode.InterimDbAlreadyExists;
                }
                List<string> list2 = new List<string>();
                if (!CheckOutputFilesDontAlreadyExist(userOptions.Output.OutputOptions, userOptions.Inputs))
                {
                    return DpsExitCode.OutputAlreadyExists;
                }
                List<SydaVan.LL.Swift.Options.Inputs.MapList> list3 = new List<SydaVan.LL.Swift.Options.Inputs.MapList>();
                HeaderRecord combinedHeader = new HeaderRecord();
                using (List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile>.Enumerator enumerator = userOptions.Inputs.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile current = enumerator.Current;
                        BaseExitCode baseExitCode = PreliminaryParseInputFile(combinedHeader, list3, bAudit: true, current);
                        if (baseExitCode != 0)
                        {
                            return EngineErrorToDpsError(baseExitCode);
                        }
                        Update("Analysing input file", 1, 0, 0, current.Location.FileName, _currentFileNum, -1, _totalFiles, ref userCancelled);
                        if (userCancelled)
                        {
                            base.Audit.Write(this, "User cancelled batch from the progress dialogue.");
                            return DpsExitCode.UserCancelled;
                        }
                        _currentFileNum++;
                    }
                }
                _currentFileNum = 1;
                string text3 = "";
                string text4 = "";
                BaseExitCode baseExitCode2 = BaseExitCode.Success;
                foreach (SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile item in userOptions.Inputs)
                {
                    _currentInputFileName = item.Location.FileName;
                    base.Audit.Write(this, string.Format("Started reading data from file {0} ({1} of {2} input files).", _currentInputFileName, _currentFileNum, _totalFiles));
                    string paramConfigName = "laRootName" + _currentFileNum.ToString();
                    string text5 = "laResultFileName" + _currentFileNum.ToString();
                    string text6 = string.Format("laDataFile{0}", _currentFileNum);
                    if (LoadFileIntoSqlite(item, _interimFileName, paramConfigName, combinedHeader, ref _currentInputQty))
                    {
                        return DpsExitCode.UserCancelled;
                    }
                    List<string> list4 = SplitHeaders.SplitNames(list3);
                    string text7 = SplitHeaders.SplitTypes(list3);
                    if (list4.Count == 0)
                    {
                        base.Audit.Write(this, "Skipping file because it was empty: " + item.DataSource.Name);
                    }
                    else
                    {
                        Update("Matching input file", 3, 0, 0, _currentInputFileName, _currentFileNum, _currentInputQty, userOptions.Inputs.Count, ref userCancelled);
                        List<string> list5 = ExtractSystemColumns(userOptions.Output.OutputOptions.OutputFields);
                        if (list5.Count == 0)
                        {
                            base.Audit.Write(this, "Cannot find system field in the burst database.");
                            _userCancelled = true;
                            return DpsExitCode.SystemFieldNotSpecified;
                        }
                        string reportDirectory = systemSettings.ReportDirectory;
                        char separator = Path.DirectorySeparatorChar;
                        string text8 = string.Concat(reportDirectory, separator.ToString(), "Reports");
                        string outputParentDirectory = userOptions.Output.OutputOptions.OutputParentDirectory;
                        separator = Path.DirectorySeparatorChar;
                        string text9 = string.Concat(outputParentDirectory, separator.ToString(), text5, ".log");
                        string outputParentDirectory2 = userOptions.Output.OutputOptions.OutputParentDirectory;
                        separator = Path.DirectorySeparatorChar;
                        string text10 = string.Concat(outputParentDirectory2, separator.ToString(), text5, ".pdf");

                        if (userOptions.ProcessorOptions.WorkerThreads > 0)
                        {
                            systemSettings.Processors.WorkerThreads = userOptions.ProcessorOptions.WorkerThreads;
                        }
                        BatchOutput(_interimFileName, paramConfigName, text5 + ".res", list4, text7, list5, systemSettings.BurstDatabaseName, systemSettings.DataDirectory, text8, text9, text10, systemSettings.AppUser, userOptions.Output.HeaderDetails, systemSettings);
                        text6 += string.Format("_{0}", _currentFileNum);
                        if (_userCancelled)
                        {
                            base.Audit.Write(this, "User cancelled batch during matching.");
                            return DpsExitCode.UserCancelled;
                        }
                        if (userOptions.Output.OutputOptions.IsMerge)
                        {
                            list2.Add(text6);
                        }
                        else
                        {
                            string outputFileName = GetOutputFileName(userOptions.Output.OutputOptions, item.Location.FileName);
                            list.Add(outputFileName + ".tmp");
                            List<string> list6 = BuildOutputHeaders(item.DataSource.Fields, userOptions.Output.OutputOptions, 0);
                            using (SQLiteDataReader sQLiteDataReader = OpenReader(_interimFileName, text6, ref cnn))
                            {
                                try
                                {
                                    List<int> indexes = new List<int>();
                                    List<FieldIndex> fieldIndexes = GetFieldIndexes(sQLiteDataReader, list6, 0);
                                    if (userOptions.Output.OutputOptions.FileFormat == OutputFileFormat.FixedWidth || userOptions.Output.OutputOptions.FileFormat == OutputFileFormat.Dbf)
                                    {
                                        GetFieldsSizeList(_interimFileName, text6, fieldIndexes, ref indexes);
                                    }
                                    object writer = CreateOutputWriter(outputFileName, userOptions.Output.OutputOptions.FileFormat, userOptions.Output.OutputOptions.OutputFormatDetails, userOptions.Output.OutputOptions.IncludeMatchStatusColumn, list6, ref indexes);
                                    StreamWriter streamWriter = new StreamWriter(list[list.Count - 1], false);
                                    baseExitCode2 = WriteOutput(sQLiteDataReader, _interimFileName, text6, writer, streamWriter, userOptions.Output.OutputOptions.FileFormat, list6, list4, text7, userOptions.Output.OutputOptions.OutputFormatDetails, 0, fieldIndexes, indexes);
                                    CloseOutputWriter(writer, userOptions.Output.OutputOptions);
                                    streamWriter.Close();
                                    if (baseExitCode2 == BaseExitCode.Success)
                                    {
                                        base.Audit.Write(this, "Writing the summary report.");
                                        if (string.IsNullOrEmpty(text3))
                                        {
                                            text3 = string.Format("{0} {1} (build {2})", Constants.DpsProductName, AssemblyExtensions.Version(), AssemblyExtensions.Date());
                                        }
                                        if (string.IsNullOrEmpty(text4))
                                        {
                                            text4 = BatchReports.GetDataVersion(systemSettings.DataDirectory, systemSettings.BurstDatabaseName);
                                        }
                                        string text11 = Path.ChangeExtension(outputFileName, ".xml");
                                        XmlDocument xmlDocument = new XmlDocument();
                                        ReportHeaderDetails reportHeaderDetails = ReportHeaderDetails.Create(userOptions.Output.HeaderDetails.ClientDescription, userOptions.Output.HeaderDetails.MailingDate, "", userOptions.Output.HeaderDetails.ProjectIdentifier);
                                        BatchReports.WriteSummaryXMLReport(xmlDocument, _fileResults[_fileResults.Count - 1], text3, text4, reportHeaderDetails);
                                        if (!string.IsNullOrEmpty(text11))
                                        {
                                            xmlDocument.Save(text11);
                                        }
                                        BatchReports.SaveSummaryXMLReport(BatchReports.GenerateSummaryReportFilename(), text11, systemSettings.ReportDirectory, "Summary", Path.ChangeExtension(outputFileName, ".pdf"));
                                    }
                                }
                                finally
                                {
                                    sQLiteDataReader.Close();
                                    sQLiteDataReader.Dispose();
                                    cnn.Close();
                                    cnn.Dispose();
                                }
                            }
                        }
                    }
                    _currentFileNum++;
                }
                if (baseExitCode2 == BaseExitCode.Success && !userOptions.Output.OutputOptions.IsMerge)
                {
                    batchResults = SydaVan.Core.PAF.Batch.BatchResults.Combine(_fileResults);
                }
                if (baseExitCode2 == BaseExitCode.Success && userOptions.Output.OutputOptions.IsMerge)
                {
                    string fileName = IOMethods.GetFileNameExtension(userOptions.Output.OutputOptions.FileFormat, userOptions.Output.OutputOptions.OutputFormatDetails);
                    string fileName2 = CombineFileName(userOptions.Output.OutputOptions.OutputParentDirectory, userOptions.Output.OutputOptions.Root + fileName, "Interim");
                    list.Add(fileName2 + ".tmp");
                    if (!CheckDatabaseExistence(fileName2))
                    {
                        return DpsExitCode.MergedOutputFileAlreadyExists;
                    }
                    if (!CheckDatabaseExistence(fileName2 + ".tmp"))
                    {
                        return DpsExitCode.MergedUnmatchedOutputFileAlreadyExists;
                    }
                    int index = 0;
                    List<string> list6 = BuildSurFixOutputHeaders(userOptions.Output.OutputOptions, index);
                    List<string> combinedHeaderNames = SplitHeaders.SplitNames(list3);
                    string combinedHeaderTypes = SplitHeaders.SplitTypes(list3);
                    List<int> indexes = new List<int>();
                    if (userOptions.Output.OutputOptions.FileFormat == OutputFileFormat.FixedWidth || userOptions.Output.OutputOptions.FileFormat == OutputFileFormat.Dbf)
                    {
                        GetFieldsSizeList(_interimFileName, list2, userOptions.Inputs, list6, index, ref indexes);
                    }
                    StreamWriter streamWriter2 = new StreamWriter(list[0], false);
                    object writer = CreateOutputWriter(fileName2, userOptions.Output.OutputOptions.FileFormat, userOptions.Output.OutputOptions.OutputFormatDetails, userOptions.Output.OutputOptions.IncludeMatchStatusColumn, list6, ref indexes);
                    int lineNumber = 0;
                    foreach (SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile input in userOptions.Inputs)
                    {
                        _currentInputFileName = input.Location.FileName;
                        using (SQLiteDataReader sQLiteDataReader = OpenReader(_interimFileName, list2[lineNumber], ref cnn2))
                        {
                            try
                            {
                                List<FieldIndex> fieldLengths = GetFieldIndexes(sQLiteDataReader, list6, index);
                                baseExitCode2 = WriteOutput(sQLiteDataReader, _interimFileName, list2[lineNumber], writer, streamWriter2, userOptions.Output.OutputOptions.FileFormat, list6, combinedHeaderNames, combinedHeaderTypes, userOptions.Output.OutputOptions.OutputFormatDetails, index, fieldLengths, indexes);
                            }
                            finally
                            {
                                sQLiteDataReader.Close();
                                sQLiteDataReader.Dispose();
                                cnn2.Close();
                                cnn2.Dispose();
                                cnn2 = null;
                                SqlCleanUp.Run();
                            }
                        }
                        lineNumber++;
                    }
                    CloseOutputWriter(writer, userOptions.Output.OutputOptions);
                    streamWriter2.Close();
                    if (baseExitCode2 == BaseExitCode.Success)
                    {
                        string xMLSummaryFilename = Path.ChangeExtension(fileName2, ".xml");
                        XmlDocument xmlDocument2 = new XmlDocument();
                        batchResults = SydaVan.Core.PAF.Batch.BatchResults.Combine(_fileResults);
                        ReportHeaderDetails reportHeaderDetails2 = ReportHeaderDetails.Create(userOptions.Output.HeaderDetails.ClientDescription, userOptions.Output.HeaderDetails.MailingDate, "", userOptions.Output.HeaderDetails.ProjectIdentifier);
                        reportHeaderDetails2.UserName = systemSettings.AppUser.Name;
                        reportHeaderDetails2.Organisation = systemSettings.AppUser.Company.Name;
                        BatchReports.WriteSummaryXMLReport(xmlDocument2, batchResults, text3, text4, reportHeaderDetails2);
                        xmlDocument2.Save(xMLSummaryFilename);
                        BatchReports.SaveSummaryXMLReport(BatchReports.GenerateSummaryReportFilename(), xMLSummaryFilename, systemSettings.ReportDirectory, "Reports", Path.ChangeExtension(fileName2, ".pdf"));
                    }
                }
                if (baseExitCode2 == BaseExitCode.Success && systemSettings.Cip.Enabled)
                {
                    UploadCipData(systemSettings.CipDirectory, systemSettings.Cip.Id, list);
                }
                foreach (string item2 in list)
                {
                    if (File.Exists(item2))
                    {
                        try
                        {
                            File.Delete(item2);
                        }
                        catch
                        {
                        }
                    }
                }

                return EngineErrorToDpsError(baseExitCode2);
            }
            catch (SQLiteWriterException e)
            {
                base.Audit.Error(this, $"Fatal error while writing SQLite database {e.GetExceptionStringIncludingHResult()}");
                return DpsExitCode.ErrorWritingToSQLiteDatabase;
            }
            catch (Exception ex4)
            {
                if (File.Exists(_interimFileName) && !systemSettings.AlwaysKeepInterimFiles)
                {
                    try
                    {
                        File.Delete(_interimFileName);
                    }
                    catch (Exception ex5)
                    {
                        base.Audit.Error(this, $"P.A.F. Failed to delete interim file ({_interimFileName}) because: {ex5.GetExceptionStringIncludingHResult()}");
                    }
                }

                base.Audit.Error(this, $"P.A.F. Fatal - {ex4.GetExceptionStringIncludingHResult()}");
                Exception ex6 = ex4;
                while (ex6.InnerException != null)
                {
                    ex6 = ex6.InnerException;
                    base.Audit.Error(this, $"Fatal---{ex6.GetExceptionStringIncludingHResult()}");
                }
                return DpsExitCode.UnexpectedErrorInBatchProcessor;
            }
        }

        private void UploadCipData(string cipDirectory, Guid id, List<string> files)
        {
            for (int i = 0; i < files.Count(); i++)
            {
                if (File.Exists(files[i]))
                {
                    base.Audit.Write(this, string.Format("Adding {0} to the CIP database.", Path.GetFileName(files[i])));
                    WriteCipData(cipDirectory, id, files[i]);
                }
            }
            if (CipDatabaseIsFull(cipDirectory, id))
            {
                base.Audit.Write(this, "Uploading the CIP database.");
                try
                {
                    UploadCipDatabase(cipDirectory, id.ToString());
                }
                catch
                {
                    base.Audit.Warning(this, "Unable to upload the CIP database.");
                }
            }
        }

        private void WriteCipData(string cipDirectory, Guid id, string fileName)
        {
            CIPWriter cipWriter = new CIPWriter();
            int version = 9;
            char separator = Path.DirectorySeparatorChar;
            string path = string.Concat(cipDirectory, separator.ToString(), "CIP_", id.ToString());
            DBInfo dbInfo = DBInfo.Get();
            cipWriter.Write(path, fileName, version, Assembly.GetExecutingAssembly().GetName().Version.ToString(), Constants.DpsProductName, AssemblyExtensions.Date(), AssemblyExtensions.Version(), OSInfo.Description(), dbInfo.Desc, dbInfo.VersionNumber, dbInfo.BuildDate, dbInfo.ExtraInfo);
        }

        private bool CipDatabaseIsFull(string cipDirectory, Guid id)
        {
            char separator = Path.DirectorySeparatorChar;
            var info = new FileInfo(string.Concat(cipDirectory, separator.ToString(), "CIP_", id.ToString()));
            return info.Exists && info.Length > CIPUploader.FiveMegaBytes;
        }

        public static void UploadCipDatabase(string cipDirectory, string id)
        {
            CIPUploader cipUploader = new CIPUploader();
            char separator = Path.DirectorySeparatorChar;
            if (cipUploader.Upload(cipDirectory + separator.ToString(), "CIP_" + id, "cip", cipUserName, cipPassword))
            {
                separator = Path.DirectorySeparatorChar;
                File.Delete(string.Concat(cipDirectory, separator.ToString(), "CIP_", id));
            }
        }

        private List<string> ExtractSystemColumns(List<SydaVan.IO.Options.OutputField> outputFields)
        {
            List<string> list = new List<string>();
            using (List<SydaVan.IO.Options.OutputField>.Enumerator enumerator = outputFields.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SydaVan.IO.Options.OutputField current = enumerator.Current;
                    if (DBIndex.GetSourceFields().IndexOf(current.FieldName) != -1)
                    {
                        list.Add(current.FieldName);
                    }
                }
            }
            return list;
        }

        private void LogRecordError(string fileName, Exception ex, long recordNumber)
        {
            lock (thisLock)
            {
                base.Audit.Write(this, string.Format("Error processing record {0}: {1}", recordNumber, ex.GetExceptionStringIncludingHResult()));
            }
        }

        public SydaVan.Core.PAF.Batch.BatchResults Results => batchResults;


        public void Update(string msg, int JobID, int c)
        {
            bool cancelled = false;
            if (JobID == 0 && string.Equals(msg, "Starting threads"))
            {
                _progressJobId.Clear();
                for (int i = 0; i < c; i++)
                {
                    _progressJobId.Add(0);
                }
                base.Audit.Write(this, string.Concat("Started the progress batch with ", c, " threads."));
            }
            if (JobID != -1 && c > 0)
            {
                ProgressReturnJobId.Update(_progressJobId, JobID, c);
                int progress = _progressJobId.Sum();
                Update("Matching", 3, progress, -1, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref cancelled);
                if (cancelled)
                {
                    _pafProcessor.Cancel();
                    _userCancelled = true;
                }
            }
            if (JobID == -1 && string.Equals(msg, "Waiting for threads to finish"))
            {
                base.Audit.Write(this, "All processing threads have finished.");
            }
        }

        private bool BatchOutput(
            string interimFileName,
            string tableName,
            string resultFileName,
            List<string> headerNames,
            string headerTypes,
            List<string> systemFields,
            string burstDatabaseName,
            string dataDirectory,
            string reportDirectory,
            string outputFileName,
            string unmatchedFileName,
            AppUser appUser,
            SydaVan.LL.Swift.Options.OutputOptions.Project project,
            DpsSystemSettings systemOptions)
        {
            SydaVan.Core.PAF.Batch.Settings parameters = default;
            int workerThreads = 0;
            _userCancelled = false;
            _pafProcessor = new SydaVan.Core.PAF.Batch.BatchProcessor();
            if (!dataDirectory.EndsWith("\\"))
            {
                dataDirectory = dataDirectory + "\\";
            }
            string indexDirectory = Path.Combine(dataDirectory, "Indexes");
            _pafProcessor.Initialise(burstDatabaseName, dataDirectory, indexDirectory, true, true);
            PerformanceCounters.Report("Initialise");
            PerformanceCounters.Reset("Initialise");
            _pafProcessor.HeartBeat += new SydaVan.Core.PAF.Batch.BatchProcessor.HeartBeatHandler(Update);
            try
            {
                SydaVan.Core.PAF.Batch.BurstMethod burstMethod = ProcessingType();
                base.Audit.Write(this, "Manually setting worker thread count to the number of allocated processor cores.");
                parameters = new SydaVan.Core.PAF.Batch.Settings(7, 6, 5, 3, 0, 4, false, false, false, false, false, false, 3, 1, 2, 3, 1, 4, 20, true, true, SydaVan.Core.PAF.Batch.Settings.MatchBuildings.Exact, 2000, false, false, false, true, false, false, true, false, false);
                workerThreads = systemOptions.Processors.WorkerThreads;
                if (workerThreads <= 0)
                {
                    workerThreads = Environment.ProcessorCount;
                }
                _pafProcessor.SetData(interimFileName, tableName, resultFileName, null, -1, workerThreads, systemOptions.Processors.LogFeedbackToConsole, parameters, burstMethod, systemOptions.AlwaysKeepInterimFiles);
                _pafProcessor.Start();
                _fileResults.Add(_pafProcessor.Results);
            }
            catch (Exception ex)
            {
                ReportException("BatchProcessor_Update", ex, 0);
                throw;
            }
            return _userCancelled;
        }

        private SydaVan.Core.PAF.Batch.BurstMethod ProcessingType()
        {
            return SydaVan.Core.PAF.Batch.BurstMethod.Label;
        }

        /// <summary>
        /// Analyses an input file and loads its data to the interim database.
        /// </summary>
        /// <param name="inputFile">The input file to analyse and load.</param>
        /// <param name="outputFilename">The name of the database to output to.</param>
        /// <param name="outputTableName"> The name of the table in the database to output to.</param>
        /// <param name="combinedHeader">The headers.</param>
        /// <param name="loaded">The number of lines loaded. Set to -1 if the file cannot be opened.</param>
        /// <returns>True if the load is cancelled or the file cannot be opened.</returns>
        protected override bool LoadFileIntoSqlite(SydaVan.LL.Swift.Options.Inputs.InputDataFile inputFile, string outputFilename, string outputTableName, HeaderRecord combinedHeader, ref int loaded)
        {
            LiteWriter liteWriter;
            SimpleDataTableMapCollection simpleDataTableMapCollection;
            System.Text.StringBuilder line;
            bool userCanceled;
            bool endOfFile;
            int loadRow;
            int row1;
            DataRecord line2;
            string combinedFieldTypes = HeaderRecord.GetCombinedFieldTypes(combinedHeader);

            liteWriter = new LiteWriter();
            liteWriter.Create(outputFilename);
            LiteWriter.AddColumns(liteWriter, combinedHeader);
            liteWriter.TablePrepare(outputTableName);
            simpleDataTableMapCollection = SimpleDataTableMapCollection.Create(null, liteWriter.MetaDataMapDetails, combinedFieldTypes);
            line = new System.Text.StringBuilder(300);
            userCanceled = false;
            endOfFile = false;
            loadRow = 0;
            row1 = 0;
            string getFileName = CombineFileName(inputFile.Location.Directory, inputFile.Location.FileName, "");
            CysalinDataReader cysalinDataReader;
            try
            {
                cysalinDataReader = CysalinDataReaderFactory.GetCysalinDataReaderForText(getFileName, inputFile.DataSource);
            }
            catch (FileNotFoundException ex)
            {
                base.Audit.Error(this, $"File not found: {getFileName}", ex);
                loaded = -1;
                return true;
            }
            catch (DirectoryNotFoundException ex2)
            {
                base.Audit.Error(this, $"File not found: {getFileName}", ex2);
                loaded = -1;
                return true;
            }
            catch (IOException ex3)
            {
                base.Audit.Error(this, $"File not found: {getFileName}" + ex3.GetExceptionStringIncludingHResult(), ex3);
                loaded = -1;
                return true;
            }

            List<int> list = CysalinDataReaderUtils.GetFieldsIndex(combinedHeader, cysalinDataReader.GetheaderColumns());
            line2 = cysalinDataReader.GetFirstRecord();
            endOfFile = line2 == null;
            if (inputFile.DataSource.HasHeader)
            {
                line2 = cysalinDataReader.GetNextRecord();
                endOfFile = line2 == null;
                base.Audit.Write(this, "Using header from this file.");
            }
            while (!endOfFile)
            {
                try
                {
                    if (row1 % 2048 == 0)
                    {
                        Update("Reading input file", 1, row1, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref userCanceled);
                        if (userCanceled)
                        {
                            break;
                        }
                    }
                    if (combinedHeader.Fields.Count > 0)
                    {
                        if (PopulateCsvLine(row1, line2, combinedHeader, list, line))
                        {
                            liteWriter.Insert(line.ToString(), simpleDataTableMapCollection, null, 0);
                        }
                        else
                        {
                            string text = $"CSV string creation problem for line={line}";
                            base.Audit.Error(this, text);
                        }
                        line.Length = 0;
                    }
                    line2 = cysalinDataReader.GetNextRecord();
                    endOfFile = line2 == null;
                    row1++;
                }
                catch (Exception ex4)
                {
                    base.Audit.Error(this, $"Error reading input file at row '{row1}': {ex4.GetExceptionStringIncludingHResult()}", ex4);
                    throw new Exception($"Fatal error reading input file at row '{row1}'" + Environment.NewLine + ex4.GetExceptionStringIncludingHResult(), ex4);
                }
            }
            if (!userCanceled)
            {
                loadRow = row1;
                base.Audit.Write(this, "Records written to SQLite: " + loadRow.ToString("N0"));
            }
            cysalinDataReader.Close();
            if (!userCanceled && loadRow != row1)
            {
                throw new Exception("row<>lines");
            }
            liteWriter.Close(true);
            if (!userCanceled)
            {
                Update("Reading input file", 1, row1, 0, _currentInputFileName, _currentFileNum, _currentInputQty, _totalFiles, ref userCanceled);
            }

            loaded = row1;
            return userCanceled;
        }

        private void LogResults()
        {
            decimal percentage;
            _audit.Write(new string('=', 30));
            _audit.Write("Results were processed:");
            _audit.Write(new string('=', 30));
            if (batchResults == null || batchResults.InputCount <= 0)
            {
                _audit.Write("No results were processed.");
            }
            else
            {
                percentage = decimal.Divide(batchResults.MatchedCount, batchResults.InputCount);
                _audit.Write(string.Format("Addresses Examined: {0}", batchResults.InputCount.ToString("N0")));
                _audit.Write(string.Format("Addresses Processed: {0} ({1})", batchResults.MatchedCount.ToString("N0"), percentage.ToString("P1")));
                _audit.Write(string.Format("Postcode level fall back: {0} ({1} of matches)", batchResults.PostcodeLevelCount.ToString("N0"), percentage.ToString("P1")));
                _audit.Write(string.Format("Street level fall back: {0} ({1} of matches)", batchResults.StreetLevelCount.ToString("N0"), percentage.ToString("P1")));
            }
            _audit.Write(new string('=', 30));
        }

        private static string cipUserName = "<CIP_USER_NAME>";
        private static string cipPassword = "<CIP_PASSWORD>";
    }
}
#endif
#endif
