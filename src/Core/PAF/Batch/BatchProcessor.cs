/*
 * Runs batch address matching over a SQLite table, taken either from a CSV file imported into a
 * temporary database or from an existing table. Initialise loads reference data and starts a
 * background thread; SetupJob then Execute create the output table, open one ordered reader per
 * worker, wait for that thread, and run BurstBatchThreadSafe workers inside one transaction on the
 * shared connection. Afterwards Execute can build a join view and export it to CSV. Column headers
 * are sorted into address-line fields and ordering selectors. Progress, pause, resume and abort go
 * through HeartBeat and the Cancel and _paused flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
namespace SydaVan.Core.PAF.Batch
{
    /// <summary>
    /// Exposed to COM only through IBatchProcessor (ClassInterfaceType.None), with events published
    /// through IBatchProcessorEvents. The fields below hold a single job's configuration and run
    /// state, so each SetupJob and Execute overwrites the previous job's values.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IBatchProcessorEvents))]
    public class BatchProcessor : IBatchProcessor
    {
        private const string InternalToken = "*_ls4->lpO6RN<}Oh6[0";
        private const string MemoryIniFile = "Memory.ini";
        private const string CreateJoinViewSql = "DROP VIEW IF EXISTS '{0}';CREATE VIEW '{0}' AS SELECT * FROM '{1}' left join '{2}' on [{1}].[rowid] = ImpRowID";
        private const string SelectOrderedSql = "select * from '{0}' order by [~ImpID]";
        private const string CountSql = "select count() from [{0}]";
        private const string EmptySelectSql = "select * from [{0}] where rowid=-1";
        private const string PartitionSelectSql = "SELECT rowid, * FROM [{3}] where [rowid] % {0} = {1} order by {2}";
        private const string CreateLiteOutputTableSql = "DROP TABLE IF EXISTS '{0}';\r\n\t\t\t\t\t\t\t\t\t\tCREATE TABLE [{0}] ([ImpRowID] INTEGER PRIMARY KEY NOT NULL UNIQUE, [ID] INTEGER, [DPS] VARCHAR, \r\n\t\t\t\t\t\t\t\t\t\t[ORGDEFAULTDPS] VARCHAR, [ORGMATCHSTATE] VARCHAR, [CBC] VARCHAR, DPSCHECKSUM CHAR)";
        private const string CreateOutputTableSql = "DROP TABLE IF EXISTS '{0}';CREATE TABLE [{0}] ([ImpRowID] INTEGER PRIMARY KEY  NOT NULL  UNIQUE , [ID] INTEGER, [Org] VARCHAR, \r\n\t\t\t\t\t\t\t[Dept] VARCHAR, [SubBuilding] VARCHAR, [BuildingName] VARCHAR, [BuildingNumber] VARCHAR, \r\n\t\t\t\t\t\t\tHouseName VARCHAR, [DeptTFare] VARCHAR, [DeptTFareDesc] VARCHAR, \r\n\t\t\t\t\t\t\t[TFare] VARCHAR, [TFareDesc] VARCHAR, [DDLocality] VARCHAR, [DLocality] VARCHAR, \r\n\t\t\t\t\t\t\t[Town] VARCHAR, [County] VARCHAR, \r\n\t\t\t\t\t\t\t[Outcode] VARCHAR, [Incode] VARCHAR, [POBox] VARCHAR, [Households] INTEGER, [DPS] VARCHAR, \r\n\t\t\t\t\t\t\t[ConcatType] CHAR, [SmallUser] VARCHAR,\tPostCodeType varchar, UDPRN varchar, KeyStrokeScore INTEGER, \r\n\t\t\t\t\t\t\tWeightedScore INTEGER, OrgScore INTEGER, BuildingScore INTEGER, TFareScore INTEGER, TownScore INTEGER, \r\n\t\t\t\t\t\t\tPostCodeScore INTEGER, topscore INTEGER, bottomscore INTEGER, \r\n\t\t\t\t\t\t\tDeducedCountry, Overseas, IncomingPostcodeStatus, MatchStatus, \r\n\t\t\t\t\t\t\tAddressChanged, TFareChanged, TownChanged, PostcodeChanged, HouseChanged, FlatChanged, BuildingChanged, OrganisationChanged,\r\n\t\t\t\t\t\t\ttimems INTEGER, [CBC] VARCHAR, DPSCHECKSUM CHAR, AliasUsed, FormerPostalCounty, TraditionalCounty, AdministrativeCounty,\r\n\t\t\t\t\t\t\tPZIntroductionDate, PZGridN, PZGridE, PZGridStatus, PZGridStatusCode, PZCountryCode, PZCountyCode, PZDistrictCode, PZNHSCode, PZNHSRegion, PZUserType, PZWardCode, PZWardStatus)";

        private BurstMethod _burstMethod;
        /// <summary>
        /// Workers still running. The polling loop in ProcessThreads removes each one once it
        /// reports Finished, and the list is also the lock object shared with AbortThreads, Pause
        /// and Resume while they iterate it.
        /// </summary>
        private List<BurstBatchThreadSafe> BurstBatchThreadSafeList;
        /// <summary>
        /// Per-worker results that OnRecordStats adds from worker threads; Execute sums them into
        /// BatchResults. It also serves as the lock object for that handler.
        /// </summary>
        private List<BatchResults> BatchResultsList;
        private List<beforeandafterdata> BeforeAfterDataList;
        private string _csvFileName;
        /// <summary>
        /// Every input column in header order. Selectors is the subset that decides each worker's
        /// row order, sorted by AddressOrder and then by name.
        /// </summary>
        private List<FieldInfo> Columns;
        private List<FieldInfo> Selectors;
        /// <summary>
        /// Input columns matched to fixed header names by AssignAddressField. Any field whose
        /// header is absent is passed to the workers as null. Address_Line1 can also be set by an
        /// ID-type header in AddFieldName.
        /// </summary>
        private FieldInfo Address_Line1;
        private FieldInfo Address_Line2;
        private FieldInfo Address_Line3;
        private FieldInfo Address_Line4;
        private FieldInfo Address_Line5;
        private FieldInfo Address_Line6;
        private FieldInfo Address_Line7;
        private FieldInfo Address_Line8;
        private FieldInfo Address_Line9;
        private FieldInfo Address_Line10;
        private FieldInfo Address_Line11;
        private FieldInfo Address_Line12;
        private FieldInfo Address_Line13;
        private FieldInfo Address_Line14;
        private FieldInfo Address_Line15;
        private FieldInfo Address_Line16;
        private FieldInfo Address_Line17;
        private FieldInfo Address_Line18;
        private FieldInfo Address_Line19;
        private string _DBFile;
        private string _inDBTable;
        private string _outDBTable;
        private string _csvOutFileName;
        private string _viewName;
        private bool keepTempDBFile;
        /// <summary>
        /// Three states: null before initialisation, true once LoadInBackground finishes, and back
        /// to null on the next Update call.
        /// </summary>
        private bool? _initialised;
        /// <summary>
        /// Single connection shared by every worker reader and the run's transaction. It is opened
        /// by ImportCSVFile or by Execute, and disposed at the end of Execute.
        /// </summary>
        private SQLiteConnection _inDB;
        private int _threads;
        private int _threadPriority;
        private bool lite;
        private bool liteUseFullAddressBurstMethod;
        private SydaVan.Core.Burst.Address.Styling _styling;
        private Settings PAFsettings;
        private string PAFDB;
        /// <summary>
        /// Started by Initialise or InitialiseFullOptions. ProcessThreads polls it until it is no
        /// longer alive before creating any worker.
        /// </summary>
        private Thread LoadingInitialisationFileThread;
        /// <summary>
        /// Set by AbortThreads and cleared at the start of ProcessThreads. When it is still set at
        /// the end of Execute, the CSV export is skipped and any output CSV is deleted.
        /// </summary>
        private bool Cancel;
        private bool _paused;
        /// <summary>
        /// Milliseconds the polling loop sleeps between passes and on each pause check.
        /// </summary>
        private int _waitSpareConnection;
        /// <summary>
        /// Counters zeroed at the start of every ProcessThreads run.
        /// </summary>
        public int Single;
        public int None;
        public int Multi;

        // ****************************Events******************************
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event HeartBeatHandler HeartBeat;

        public BatchResults BatchResults { get; set; }

        public int Count { get; set; }

        public bool Finished { get; set; }

        // ****************************Public Routines used by COM******************************
        [ComVisible(true)]
        public void ReloadDatabases()
        {
            SydaVan.Core.PAF.Resources.Static.CloseDBs();
            Shared.LoadMatchRules(SydaVan.Core.Matching.Resources.MatchRules);
            SydaVan.Core.PAF.Resources.Static.Reload(SydaVan.Core.PAF.Resources.Database.LiteMode);
        }
        [ComVisible(true)]
        public int ThreadsUsed()
        {
            return this._threads;
        }
        [ComVisible(true)]
        public void Initialise(string BurstDBFile, string PAFDBPath, string MatchDBPath, bool lite = false, bool liteUseFullAddressBurstMethod = false)
        {
            DBSettings dbs = default(DBSettings);
            DebugOut(PayloadLoader.GetString(14784));
            PAFDB = PAFDBPath;
            this.lite = lite;
            this.liteUseFullAddressBurstMethod = liteUseFullAddressBurstMethod;
            dbs = Shared.InitialisePAF(PAFDBPath, BurstDBFile, MatchDBPath);
            Shared.LoadPAFInformationIntoMemory(dbs, true, lite);
            Debug.WriteLine(PayloadLoader.GetString(14845));
            Console.WriteLine(PayloadLoader.GetString(14845));
            DebugOut(string.Format(PayloadLoader.GetString(14813), new object[] { BurstDBFile, PAFDBPath, MatchDBPath, lite, liteUseFullAddressBurstMethod }));
            LoadingInitialisationFileThread = new Thread(new ThreadStart(LoadInBackground));
            LoadingInitialisationFileThread.Start();
        }
        private void RaiseEvent_HeartBeat(string Message, int ThreadID, int count)
        {
            DebugOut(PayloadLoader.GetString(14678));
            bool hasListeners = this.HeartBeat != null;
            if (hasListeners)
                this.HeartBeat(Message, ThreadID, count);
        }
        [ComVisible(true)]
        public void InitialiseFullOptions(string BurstDBFile, string PAFDBPath, string MatchDBPath, bool CompactDB, bool PreLoadDB, bool OrgsandBuildingsSetLoad, bool POBoxSetLoad, bool PostCodesSetLoad, bool TFaresSetLoad, bool TownsSetLoad, int OrgsAndBuildingsLimit, int POBoxLimit, int PostCodesLimit, int TfaresLimit, int TownsLimit)
        {
            DebugOut(PayloadLoader.GetString(14393));
            this.PAFDB = PAFDBPath;
            DBSettings dbs = Shared.InitialisePAF(PAFDBPath, BurstDBFile, MatchDBPath, CompactDB, PreLoadDB, OrgsandBuildingsSetLoad, POBoxSetLoad, PostCodesSetLoad, TFaresSetLoad, TownsSetLoad, OrgsAndBuildingsLimit, POBoxLimit, PostCodesLimit, TfaresLimit, TownsLimit);
            Shared.LoadPAFInformationIntoMemory(dbs, false, false);
            Debug.WriteLine(PayloadLoader.GetString(14418));
            Console.WriteLine(PayloadLoader.GetString(14418));
            DebugOut(string.Format(PayloadLoader.GetString(14351), BurstDBFile, PAFDBPath, MatchDBPath));
            LoadingInitialisationFileThread = new Thread(new ThreadStart(LoadInBackground));
            LoadingInitialisationFileThread.Start();
        }
        [ComVisible(true)]
        public void Finalise()
        {
            SydaVan.Core.PAF.Resources.Static.CloseDBs();
        }
        public void AddHandler(HeartBeatHandler updateEvent)
        {
            HeartBeat += updateEvent;
        }
        [ComVisible(true)]
        public void Execute(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, Settings PAFsettings, BurstMethod burstMethod)
        {
            this.Execute(csvFileName, csvOutFileName, DBFile, amount, threads, threadPriority, PAFsettings, burstMethod, false);
        }
        [ComVisible(true)]
        public void Execute(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, Settings PAFsettings, BurstMethod burstMethod, bool keepTempDBFile)
        {
            SetupJob(csvFileName, csvOutFileName, DBFile, amount, threads, threadPriority, PAFsettings, burstMethod, keepTempDBFile);
            Execute();
        }

        /// <summary>
        /// Sets up a job over a table that already exists in a SQLite database. The CSV names are
        /// set to null so Execute takes its database branch and reads inDBTable directly, and a
        /// null or empty viewName means no join view is built.
        /// </summary>
        public void SetupJob(string inDBPath, string inDBTable, string outDBTable, string viewName, int amount, int threads, int threadPriority, Settings PAFsettings, BurstMethod burstMethod, bool keepTempDBFile)
        {
            // set ip parameters
            if (threads < 1)
                threads = Environment.ProcessorCount;
            // For example, a threads value of 0 on an 8-core machine has become 8 workers here.
            _threads = threads;
            this.PAFsettings = PAFsettings;
            this._burstMethod = burstMethod;
            _csvOutFileName = null;
            _csvFileName = null;
            _styling = new SydaVan.Core.Burst.Address.Styling(true);
            _DBFile = inDBPath;
            _threadPriority = threadPriority;
            _inDBTable = inDBTable;
            _outDBTable = outDBTable;
            _viewName = viewName;
            this.keepTempDBFile = keepTempDBFile;
        }

        /// <summary>
        /// Sets up a CSV-to-CSV job. DBFile is the temporary SQLite file the CSV is imported into,
        /// and the view name comes from a fixed string so that Execute always builds the view it
        /// exports.
        /// </summary>
        public void SetupJob(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, Settings PAFsettings, BurstMethod burstMethod, bool keepTempDBFile)
        {
            // set ip parameters
            if (threads < 1)
                threads = Environment.ProcessorCount;
            _threads = threads;
            this.PAFsettings = PAFsettings;
            this._burstMethod = burstMethod;
            _styling = new SydaVan.Core.Burst.Address.Styling(true);
            _csvFileName = csvFileName;
            _csvOutFileName = csvOutFileName;
            _DBFile = DBFile;
            this.keepTempDBFile = keepTempDBFile;
            _viewName = PayloadLoader.GetString(15340);
            _threadPriority = threadPriority;
        }

        /// <summary>
        /// Needs SetupJob first and an earlier Initialise for the workers to match. Steps in order:
        /// load or import the input, create the output table, run the workers, build the view,
        /// export to CSV, total the results, close the connection and remove temporary files.
        /// </summary>
        public void Execute()
        {
            int recordCount = 0;
            // amount starts at -1, so the check below always replaces it with recordCount and
            // every row of the input table is processed.
            int amount = -1;
            int written = 0;
            SQLiteCommand fieldCommand;
            SQLiteDataReader fieldReader;
            SQLiteCommand outputCommand;
            SQLiteDataReader outputReader;

            // A non-empty output CSV name selects CSV mode. The input is imported into fixed-name
            // tables of the temporary database, and that import also opens _inDB.
            if (!string.IsNullOrEmpty(_csvOutFileName))
            {
                RaiseEvent_HeartBeat(PayloadLoader.GetString(15333), 0, 0);
                _inDBTable = PayloadLoader.GetString(15309);
                _outDBTable = PayloadLoader.GetString(15303);
                recordCount = ImportCSVFile(_csvFileName, _DBFile, _inDBTable, true);
            }
            else
            {
                // Database mode: count the rows, then run a query on the input table only to read
                // its column names into Columns, Selectors and the address-line fields.
                _inDB = new SQLiteConnection(PayloadLoader.GetString(15327) + _DBFile, true);
                _inDB.Open();
                recordCount = ExecuteScalarInt(string.Format(PayloadLoader.GetString(15256), _inDBTable), _inDB);
                fieldCommand = new SQLiteCommand(string.Format(string.Format(PayloadLoader.GetString(15271), _inDBTable)), _inDB);
                fieldReader = fieldCommand.ExecuteReader();
                SortFieldNames(fieldReader);
                fieldReader.Dispose();
                fieldCommand.Dispose();
                fieldReader = null;
                fieldCommand = null;
            }

            // Lite and full runs create the output table with different statements; either one
            // runs before any worker writes to _outDBTable.
            if (lite)
                ExecuteNonQuery(string.Format(PayloadLoader.GetString(15217), _outDBTable), _inDB);
            else
                ExecuteNonQuery(string.Format(PayloadLoader.GetString(14887), _outDBTable), _inDB);
            DebugOut(string.Format(PayloadLoader.GetString(8257), new object[] { _threads, _threadPriority, _burstMethod.ToString(), _csvFileName, _DBFile, _inDBTable, recordCount, PAFsettings.ToString() }));

            if (amount < 0)
                amount = recordCount;
            ProcessThreads(amount, _threads, _threadPriority, _inDBTable);

            // The view combines the input and output tables. It is created after every worker has
            // finished, so it reflects their writes, and in CSV mode it is the export source.
            if (!string.IsNullOrEmpty(_viewName))
                ExecuteNonQuery(string.Format(PayloadLoader.GetString(9109), _viewName, _inDBTable, _outDBTable), _inDB);

            if (!string.IsNullOrEmpty(_csvOutFileName))
            {
                // The connection is reopened if needed before the export query.
                if (_inDB.State != ConnectionState.Open)
                    _inDB.Open();
                if (!Cancel)
                {
                    RaiseEvent_HeartBeat(PayloadLoader.GetString(8941), 0, 0);
                    outputCommand = new SQLiteCommand(string.Format(PayloadLoader.GetString(8873), _viewName), _inDB);
                    outputReader = outputCommand.ExecuteReader();
                    outputCommand.Dispose();
                    outputCommand = null;
                    RaiseEvent_HeartBeat(PayloadLoader.GetString(8962), 0, 0);
                    // Streams every row of the view to the output CSV and relays progress through
                    // Update. The returned row count is reported in the final heartbeat.
                    written = SydaVan.Core.File.Functions.DataReaderToCSV(outputReader, _csvOutFileName, new SydaVan.Core.File.Functions.HeartBeatHandler(Update));
                    DebugOut(string.Format(PayloadLoader.GetString(8847), _csvOutFileName, written));
                    outputReader.Close();
                    outputReader.Dispose();
                    outputReader = null;
                }
            }

            // The totals start from BatchResults(-1) and add each worker's result with the +
            // operator; when no worker recorded results, the seed alone remains.
            BatchResults = new BatchResults(-1);
            for (int r = 0; r < BatchResultsList.Count; r++)
                BatchResults = BatchResults + BatchResultsList[r];

            _inDB.Close();
            _inDB.Dispose();
            _inDB = null;
            // Forcing a collection and waiting for finalisers lets any SQLite objects not yet
            // released let go of the file before the delete below.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (!string.IsNullOrEmpty(_csvFileName))
            {
                // Makes up to ten attempts, each after a 500 ms pause, to delete the temporary
                // database. A failing delete is swallowed and retried. The file is deleted only
                // when keepTempDBFile is false and its name has the expected ending.
                for (int attempt = 0; attempt < 10; attempt++)
                {
                    Thread.Sleep(500);
                    try
                    {
                        if (!keepTempDBFile && System.IO.File.Exists(_DBFile) && _DBFile.EndsWith(PayloadLoader.GetString(8804)))
                        {
                            System.IO.File.Delete(_DBFile);
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                // After a cancel, the partly written output CSV is removed.
                if (Cancel && System.IO.File.Exists(_csvOutFileName))
                    System.IO.File.Delete(_csvOutFileName);
            }

            // The final heartbeat carries the exported row count, or -1 after a cancel.
            if (!Cancel)
                RaiseEvent_HeartBeat(PayloadLoader.GetString(9284), 0, written);
            else
                RaiseEvent_HeartBeat(PayloadLoader.GetString(9276), 0, -1);
            DebugOut(PayloadLoader.GetString(9230));
        }
        [ComVisible(true)]
        public void ExecuteWithDefaultSettings(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, BurstMethod burstMethod)
        {
            Execute(csvFileName, csvOutFileName, DBFile, amount, threads, threadPriority, GetDefaultSettings(), burstMethod);
        }
        [ComVisible(true)]
        public void ExecuteWithPresetSettings(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, BurstMethod burstMethod)
        {
            Execute(csvFileName, csvOutFileName, DBFile, amount, threads, threadPriority, PAFsettings, burstMethod);
        }
        [ComVisible(true)]
        public int Version()
        {
            return 5;
        }
        [ComVisible(true)]
        public Settings GetDefaultSettings()
        {
            return new Settings(true);
        }
        [ComVisible(true)]
        public Settings GetSettings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildingNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, Settings.MatchBuildings matchBuilding, int timeoutInMilliSeconds, bool includeUDPRN, bool matchFlatsOnlyOnMR, bool matchFlatsRegardless)
        {
            Settings settings = new Settings(postcodeLUPWeight, tfareLUPWeight, townLUPWeight, organisationLUPWeight, phraseLUPWeight, buildingNumberLUPWeight, postcodeDisregard, tfareDisregard, townDisregard, organisationDisregard, phraseDisregard, buildinNumberDisregard, outcodeScoreWeight, incodeScoreWeight, tfareScoreWeight, townScoreWeight, organisationScoreWeight, buildingScoreNumberWeight, weightScoreThreshold, adjustPostcode, retryOutBoundOnly, matchBuilding, timeoutInMilliSeconds, false, false, false, true, false, false, true, false, false);
            settings.IncludeUDPRN = includeUDPRN;
            settings.MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;
            settings.MatchFlatsRegardless = matchFlatsRegardless;
            return settings;
        }
        public void SetSettings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildinNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, Settings.MatchBuildings matchBuildingMethod, int timeoutInMilliSeconds, bool includeUDPRN, bool matchFlatsOnlyOnMR, bool matchFlatsRegardless)
        {
            PAFsettings = new Settings(postcodeLUPWeight, tfareLUPWeight, townLUPWeight, organisationLUPWeight, phraseLUPWeight, buildinNumberLUPWeight, postcodeDisregard, tfareDisregard, townDisregard, organisationDisregard, phraseDisregard, buildinNumberDisregard, outcodeScoreWeight, incodeScoreWeight, tfareScoreWeight, townScoreWeight, organisationScoreWeight, buildingScoreNumberWeight, weightScoreThreshold, adjustPostcode, retryOutBoundOnly, matchBuildingMethod, timeoutInMilliSeconds, false, false, false, true, false, false, true, false, false);
            PAFsettings.IncludeUDPRN = includeUDPRN;
            PAFsettings.MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;
            PAFsettings.MatchFlatsRegardless = matchFlatsRegardless;
        }
        public void Update(string msg, int JobID, int c)
        {
            if (HeartBeat != null)
            {
                bool suppress = JobID == -1 && msg == PayloadLoader.GetString(21167);
                if (!suppress)
                    HeartBeat(msg, JobID, c);
            }
            if (_initialised == true)
            {
                lock (this)
                {
                    _initialised = null;
                }
            }
        }
        public void Update(string msg, int c)
        {
            RaiseEvent_HeartBeat(msg, 0, c);
        }
        private void DebugOut(string message)
        {
            StreamWriter writer = System.IO.File.AppendText(PayloadLoader.GetString(22444));
            try
            {
                string line = string.Format(PayloadLoader.GetString(22410), DateTime.Now, message);
                writer.WriteLine(line);
            }
            finally
            {
                writer.Dispose();
            }
        }
        /// <summary>
        /// Core of a run. It opens one reader per worker, waits for initialisation, then starts the
        /// workers inside a single transaction on _inDB and polls until all have finished. It
        /// commits only after the last worker is done, and closes the readers after the commit. An
        /// initialisation error is rethrown before any worker starts.
        /// </summary>
        private void ProcessThreads(int amount, int threads, int threadPriority, string tableName = "InputData")
        {
            Cancel = false;
            Single = 0;
            None = 0;
            Multi = 0;
            SQLiteCommand[] commands = new SQLiteCommand[threads];
            SQLiteDataReader[] readers = new SQLiteDataReader[threads];
            SQLiteTransaction transaction;
            int processed;
            if (HeartBeat != null)
                HeartBeat(PayloadLoader.GetString(22407), 0, 0);

            for (int part = 0; part < threads; part++)
            {
                string orderBy = "";
                // Selectors are sorted ascending by AddressOrder and this loop walks them
                // backwards, so the highest order comes first in the ordering text; for example,
                // selectors of order 5, 6 and 9 appear as 9, 6, 5. Label mode wraps each field in
                // extra text, and other modes append it followed by a separator.
                for (int n = Selectors.Count - 1; n >= 0; n--)
                {
                    if (_burstMethod == BurstMethod.Label)
                        orderBy = string.Concat(new string[] { orderBy, PayloadLoader.GetString(22418), Selectors[n].Field, PayloadLoader.GetString(22382), Selectors[n].Field, PayloadLoader.GetString(22391) });
                    else
                        orderBy = string.Concat(orderBy, Selectors[n].Field, PayloadLoader.GetString(22351));
                }
                // Strips any trailing ',' and then '|' characters before the fixed suffix is
                // appended.
                orderBy = orderBy.TrimEnd(',');
                orderBy = orderBy.TrimEnd('|');
                orderBy = orderBy + PayloadLoader.GetString(22337);
                // Each worker's query receives the thread count and that worker's index, along
                // with the ordering and the table name. All the readers are opened on _inDB before
                // any worker exists.
                commands[part] = new SQLiteCommand(string.Format(PayloadLoader.GetString(22353), new object[] { threads, part, orderBy, tableName }), _inDB);
                if (_inDB.State != ConnectionState.Open)
                    _inDB.Open();
                readers[part] = commands[part].ExecuteReader();
                commands[part].Dispose();
                commands[part] = null;
            }

            // Wait for the initialisation thread to finish loading
            while (LoadingInitialisationFileThread != null && LoadingInitialisationFileThread.IsAlive)
            {
                RaiseEvent_HeartBeat(PayloadLoader.GetString(22293), 0, 0);
                Thread.Sleep(500);
            }
            // Errors raised during background loading are held in InitException; here they are
            // sent as a heartbeat and then rethrown.
            if (SydaVan.Core.PAF.Resources.Static.InitException != null)
            {
                RaiseEvent_HeartBeat(Shared.BuildExceptionString(SydaVan.Core.PAF.Resources.Static.InitException), 0, 0);
                throw SydaVan.Core.PAF.Resources.Static.InitException;
            }
            DebugOut(PayloadLoader.GetString(22270));
            RaiseEvent_HeartBeat(string.Concat(PayloadLoader.GetString(23009), threads, PayloadLoader.GetString(23027)), 0, threads);
            // A single transaction covers every worker's writes; it is committed only after the
            // polling loop sees all workers finished.
            transaction = _inDB.BeginTransaction();

            BurstBatchThreadSafeList = new List<BurstBatchThreadSafe>(threads);
            BatchResultsList = new List<BatchResults>(threads);
            BeforeAfterDataList = new List<beforeandafterdata>();
            // The calling thread takes the requested priority as well, so the polling loop runs at
            // the same priority as the workers; the int is cast directly to ThreadPriority.
            Thread.CurrentThread.Priority = (ThreadPriority)threadPriority;
            for (int part = 0; part < threads; part++)
            {
                DebugOut(PayloadLoader.GetString(23029) + part.ToString());
                BurstBatchThreadSafe batchProcessor;
                // The burst method chooses the constructor and its inputs. FullBurst passes all
                // nineteen lines without Columns or Selectors, All adds them, Parts uses another
                // overload with Address_Line1 to 5 and 10 to 19, and Label passes only
                // Address_Line1 with Columns and Selectors. Any other value throws before this
                // worker is created, after earlier workers in the loop have started.
                switch (_burstMethod)
                {
                    case BurstMethod.FullBurst:
                        {
                            batchProcessor = new BurstBatchThreadSafe(part, readers[part], PAFDB + PayloadLoader.GetString(22990), null, null, Address_Line1, Address_Line2, Address_Line3, Address_Line4, Address_Line5, Address_Line6, Address_Line7, Address_Line8, Address_Line9, Address_Line10, Address_Line11, Address_Line12, Address_Line13, Address_Line14, Address_Line15, Address_Line16, Address_Line17, Address_Line18, Address_Line19, _inDB, PAFsettings, null, lite, liteUseFullAddressBurstMethod, _outDBTable);
                            break;
                        }

                    case BurstMethod.All:
                        {
                            batchProcessor = new BurstBatchThreadSafe(part, readers[part], PAFDB + PayloadLoader.GetString(22990), Columns, Selectors, Address_Line1, Address_Line2, Address_Line3, Address_Line4, Address_Line5, Address_Line6, Address_Line7, Address_Line8, Address_Line9, Address_Line10, Address_Line11, Address_Line12, Address_Line13, Address_Line14, Address_Line15, Address_Line16, Address_Line17, Address_Line18, Address_Line19, _inDB, PAFsettings, null, lite, liteUseFullAddressBurstMethod, _outDBTable);
                            break;
                        }

                    case BurstMethod.Parts:
                        {
                            batchProcessor = new BurstBatchThreadSafe(part, readers[part], PAFDB + PayloadLoader.GetString(22990), Address_Line1, Address_Line2, Address_Line3, Address_Line4, Address_Line5, Address_Line10, Address_Line11, Address_Line12, Address_Line13, Address_Line14, Address_Line15, Address_Line16, Address_Line17, Address_Line18, Address_Line19, _inDB, PAFsettings, null, lite, liteUseFullAddressBurstMethod, _outDBTable);
                            break;
                        }

                    case BurstMethod.Label:
                        {
                            batchProcessor = new BurstBatchThreadSafe(part, readers[part], PAFDB + PayloadLoader.GetString(22990), Columns, Selectors, Address_Line1, _inDB, PAFsettings, null, lite, liteUseFullAddressBurstMethod, _outDBTable);
                            break;
                        }

                    default:
                        {
                            throw new ApplicationException(PayloadLoader.GetString(22995));
                        }
                }
                BurstBatchThreadSafeList.Add(batchProcessor);
                // The stats handler is attached before the thread starts, so every RecordStats
                // raised while Go runs reaches OnRecordStats.
                batchProcessor.RecordStats += new BurstBatchThreadSafe.RecordStatsHandler(OnRecordStats);
                var ts = new ThreadStart(batchProcessor.Go);
                Thread thr = new Thread(ts);
                thr.Priority = (ThreadPriority)threadPriority;
                thr.Start();
            }
            DebugOut(PayloadLoader.GetString(22967));

            processed = 0;
            // Each pass removes finished workers, adds their Count to processed and sends one
            // heartbeat per worker, then sleeps. While paused, the loop only sends pause
            // heartbeats. The loop ends once the list is empty.
            while (BurstBatchThreadSafeList.Count > 0)
            {
                for (int j = 0; j < BurstBatchThreadSafeList.Count; j++)
                {
                    BurstBatchThreadSafe tempBatchProcessor = BurstBatchThreadSafeList[j];
                    if (tempBatchProcessor.Finished)
                    {
                        lock (BurstBatchThreadSafeList)
                            BurstBatchThreadSafeList.Remove(tempBatchProcessor);
                        processed += tempBatchProcessor.Count;
                    }
                    RaiseEvent_HeartBeat(PayloadLoader.GetString(22932), tempBatchProcessor.JobID, tempBatchProcessor.Count);
                }
                Thread.Sleep(_waitSpareConnection);
                while (_paused)
                {
                    RaiseEvent_HeartBeat(PayloadLoader.GetString(22893), 0, 0);
                    Thread.Sleep(_waitSpareConnection);
                }
            }
            // Reached only after every worker has reported Finished and been removed from the
            // list.
            transaction.Commit();
            transaction.Dispose();
            transaction = null;
            for (int i = 0; i < threads; i++)
            {
                readers[i].Close();
                readers[i].Dispose();
                readers[i] = null;
            }
            DebugOut(PayloadLoader.GetString(22882));
            // The total from all finished workers is reported with thread id -1.
            RaiseEvent_HeartBeat(PayloadLoader.GetString(22905), -1, processed);
        }
        public void ProduceReport(string xmlRepData, string xslfile, string pdfOutput, string version, string jobClientName, string jobName, string contactName, string contactCompanyName, string contactTelephone, string contactFax, string contactWWW, string contactAddress)
        {
            BatchRecordStatistics statistics = CreateDataStatisticsFile(xmlRepData, version, jobClientName, jobName, contactName, contactCompanyName, contactTelephone, contactFax, contactWWW, contactAddress);
            string xslDirectory = Path.GetDirectoryName(xslfile);
            string xslName = Path.GetFileName(xslfile);
        }
        public BatchRecordStatistics CreateDataStatisticsFile(string xmlRepData, string version, string jobClientName, string jobName, string contactName, string contactCompanyName, string contactTelephone, string contactFax, string contactWWW, string contactAddress)
        {
            // Builds the statistics object in memory from the current settings, the summed
            // BatchResults and the collected before-and-after data. Its values are only filled
            // after an Execute run. The process timestamp is local time formatted with the current
            // culture.
            BatchRecordStatistics statistics = new BatchRecordStatistics();
            statistics.Job = new JobInfo(jobClientName, jobName);
            DateTime now = DateTime.Now;
            statistics.process = new process(now.ToString(), version);
            statistics.criteria = new criteria(PAFsettings.AdjustPostcode, PAFsettings.AdjustPartialMatches, PAFsettings.AddBackCounties, true, false, PAFsettings.RetainHouseNames, false, false, false, false, PAFsettings.AddCompanies, PAFsettings.OverwriteCompanies, PAFsettings.RemoveCompanies);
            statistics.contact = new contact(contactName, contactCompanyName, contactTelephone, contactFax, contactWWW, new address(contactAddress));
            statistics.results = BatchResults;
            statistics.beforeandafter = BeforeAfterDataList;
            return statistics;
        }
        [ComVisible(true)]
        public void AbortThreads()
        {
            if (BurstBatchThreadSafeList != null)
            {
                this.Cancel = true;
                lock (BurstBatchThreadSafeList)
                {
                    for (int i = 0; i < BurstBatchThreadSafeList.Count; i++)
                    {
                        BurstBatchThreadSafe worker = BurstBatchThreadSafeList[i];
                        worker.Abort();
                    }
                }
            }
        }
        [ComVisible(true)]
        public void Pause()
        {
            _paused = true;
            if (BurstBatchThreadSafeList == null)
                return;
            lock (BurstBatchThreadSafeList)
            {
                for (int i = 0; i < BurstBatchThreadSafeList.Count; i++)
                {
                    BurstBatchThreadSafe worker = BurstBatchThreadSafeList[i];
                    worker.Pause();
                }
            }
        }
        [ComVisible(true)]
        public void Resume()
        {
            _paused = false;
            if (BurstBatchThreadSafeList == null)
                return;
            lock (BurstBatchThreadSafeList)
            {
                for (int i = 0; i < BurstBatchThreadSafeList.Count; i++)
                {
                    BurstBatchThreadSafe worker = BurstBatchThreadSafeList[i];
                    worker.Resume();
                }
            }
        }
        /// <summary>
        /// Builds the input table in a SQLite file from a CSV. The header row becomes the column
        /// list through SortFieldNames, which also fills Selectors and the address-line fields.
        /// Every record is then inserted with its row number inside one transaction, and the
        /// connection stays open in _inDB for Execute.
        /// </summary>
        private int ImportCSVFile(string csvFileName, string dbFile, string tableName = "InputData", bool deleteExisting = true)
        {
            SQLiteTransaction transaction;
            SydaVan.Core.File.CSVReader reader;
            string createSql;
            string insertSql;
            SQLiteCommand command;
            int row;
            int columnCount;
            string[] values;

            // An existing file is deleted only if its name has the expected ending.
            if (deleteExisting && System.IO.File.Exists(dbFile) && dbFile.EndsWith(PayloadLoader.GetString(23367)))
                System.IO.File.Delete(dbFile);
            _inDB = new SQLiteConnection(PayloadLoader.GetString(23815) + dbFile, true);
            _inDB.Open();
            ExecuteNonQuery(PayloadLoader.GetString(24517), _inDB);
            transaction = _inDB.BeginTransaction();
            reader = new SydaVan.Core.File.CSVReader(csvFileName, true);
            SortFieldNames(reader);

            // The table statement is built by concatenation with one entry per header in Columns,
            // and the trailing comma is trimmed.
            createSql = string.Concat(PayloadLoader.GetString(24473), tableName, PayloadLoader.GetString(24427));
            foreach (FieldInfo field in Columns)
                createSql = string.Concat(createSql, PayloadLoader.GetString(24438), field.Field, PayloadLoader.GetString(24389));
            createSql = createSql.TrimEnd(',');
            createSql = createSql + PayloadLoader.GetString(24403);
            ExecuteNonQuery(createSql, _inDB);

            // The insert statement has one numbered placeholder per header column, matching the
            // parameter names added on the first record.
            insertSql = string.Concat(PayloadLoader.GetString(24350), tableName, PayloadLoader.GetString(24274));
            for (int i = 1; i <= Columns.Count; i++)
                insertSql = string.Concat(insertSql, PayloadLoader.GetString(24365), i.ToString(), PayloadLoader.GetString(24333));
            insertSql = insertSql.TrimEnd(',');
            insertSql = insertSql + PayloadLoader.GetString(24403);
            command = new SQLiteCommand(insertSql, _inDB);

            row = 1;
            columnCount = 0;
            while (!reader.EndOfStream)
            {
                values = reader.ReadNextRecord();
                // Parameters are created once, from the first data record: parameter 0 is the
                // Int32 row number, followed by one string parameter per value. columnCount is
                // then fixed at that first record's width.
                if (row == 1)
                {
                    command.Parameters.Add(PayloadLoader.GetString(24251), DbType.Int32);
                    columnCount = values.Length;
                    for (int i = 1; i <= values.Length; i++)
                        command.Parameters.Add(PayloadLoader.GetString(24365) + i.ToString(), DbType.String);
                }
                command.Parameters[0].Value = row;
                // Later records that are shorter get null in the missing positions, empty values
                // are stored as null, and values beyond columnCount are ignored. For example, with
                // 4 columns the record a,,c stores a, null, c, null.
                for (int i = 1; i <= columnCount; i++)
                {
                    if (i > values.Length)
                    {
                        command.Parameters[i].Value = null;
                        continue;
                    }
                    command.Parameters[i].Value = string.IsNullOrEmpty(values[i - 1]) ? null : values[i - 1];
                }
                // A progress heartbeat is sent every 5000 rows.
                if (row % 5000 == 0)
                    RaiseEvent_HeartBeat(PayloadLoader.GetString(24252), 0, row);
                command.ExecuteNonQuery();
                row++;
            }
            transaction.Commit();
            transaction.Dispose();
            command.Dispose();
            command = null;
            return row;
        }
        private static int ExecuteNonQuery(string sql, SQLiteConnection connection)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, connection);
            int result = cmd.ExecuteNonQuery();
            cmd.Dispose();
            cmd = null;
            return result;
        }
        private static int ExecuteScalarInt(string sql, SQLiteConnection connection)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, connection);
            // SQLite returns integer results as a boxed Int64, which is why the value is unboxed
            // to long before narrowing to int; a scalar of any other type throws here.
            int result = (int)(long)cmd.ExecuteScalar();
            cmd.Dispose();
            cmd = null;
            return result;
        }
        /// <summary>
        /// Reads only the header record to fill Columns, Selectors and the address-line fields,
        /// then closes the file.
        /// </summary>
        private void LoadFieldNames(string csvFileName)
        {
            SydaVan.Core.File.CSVReader reader = new SydaVan.Core.File.CSVReader(csvFileName);
            SortFieldNames(reader);
            reader.Close();
        }
        /// <summary>
        /// Both overloads reset Columns and Selectors, so fields from a previous job are discarded.
        /// index counts headers from 0, so each FieldInfo carries its column position. Selectors
        /// are sorted once all headers have been seen.
        /// </summary>
        private void SortFieldNames(SydaVan.Core.File.CSVReader reader)
        {
            int index = 0;
            bool found = false;
            Columns = new List<FieldInfo>();
            Selectors = new List<FieldInfo>();
            string[] headers = reader.ReadNextRecord();
            foreach (string header in headers)
                AddFieldName(header, ref index, ref found);
            Selectors.Sort(new Comparison<FieldInfo>(CompareFieldInfo));
        }
        /// <summary>
        /// Takes the header names from the reader's column metadata; no rows are read.
        /// </summary>
        private void SortFieldNames(IDataReader reader)
        {
            int index = 0;
            bool found = false;
            Columns = new List<FieldInfo>();
            string[] headers = new string[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
                headers[i] = reader.GetName(i);
            Selectors = new List<FieldInfo>();
            foreach (string header in headers)
                AddFieldName(header, ref index, ref found);
            Selectors.Sort(new Comparison<FieldInfo>(CompareFieldInfo));
        }
        /// <summary>
        /// Every header is added to Columns whatever it matches. Named address headers are claimed
        /// first. Otherwise a selector header takes its AddressOrder from a trailing digit (a name
        /// ending in 3 gets order 3, while a non-digit ending leaves the order as it was), and an
        /// ID-type header replaces Address_Line1.
        /// </summary>
        private void AddFieldName(string header, ref int index, ref bool found)
        {
            FieldInfo field = new FieldInfo(header, index++);
            if (!AssignAddressField(field, ref found))
            {
                if (IsSelectorField(header))
                {
                    int order = -1;
                    try
                    {
                        char last = header[header.Length - 1];
                        order = int.Parse(last.ToString());
                    }
                    catch
                    {
                    }
                    if (order > -1)
                        field.AddressOrder = order;
                    Selectors.Add(field);
                }
                else if (IsIDField(header))
                {
                    Address_Line1 = field;
                }
            }
            Columns.Add(field);
        }
        /// <summary>
        /// Compares the name exactly and case-sensitively against nineteen fixed names; a later
        /// header with the same name replaces the earlier field. Address_Line12 and Address_Line14
        /// to Address_Line18 also become selectors with fixed orders. Address_Line17 gets 10 and
        /// Address_Line18 gets 9, so after sorting Address_Line18 comes before Address_Line17.
        /// </summary>
        private bool AssignAddressField(FieldInfo field, ref bool found)
        {
            bool assigned = true;
            string name = field.Field;
            if (name == PayloadLoader.GetString(16894))
                Address_Line1 = field;
            else if (name == PayloadLoader.GetString(16849))
                Address_Line2 = field;
            else if (name == PayloadLoader.GetString(16811))
                Address_Line3 = field;
            else if (name == PayloadLoader.GetString(16820))
                Address_Line4 = field;
            else if (name == PayloadLoader.GetString(16794))
                Address_Line5 = field;
            else if (name == PayloadLoader.GetString(16761))
                Address_Line6 = field;
            else if (name == PayloadLoader.GetString(16758))
                Address_Line7 = field;
            else if (name == PayloadLoader.GetString(16641))
                Address_Line8 = field;
            else if (name == PayloadLoader.GetString(16666))
                Address_Line9 = field;
            else if (name == PayloadLoader.GetString(16618))
                Address_Line10 = field;
            else if (name == PayloadLoader.GetString(16635))
                Address_Line11 = field;
            else if (name == PayloadLoader.GetString(16588))
            {
                Address_Line12 = field;
                field.AddressOrder = 5;
                Selectors.Add(field);
            }
            else if (name == PayloadLoader.GetString(16601))
                Address_Line13 = field;
            else if (name == PayloadLoader.GetString(16598))
            {
                Address_Line14 = field;
                field.AddressOrder = 6;
                Selectors.Add(field);
            }
            else if (name == PayloadLoader.GetString(16550))
            {
                Address_Line15 = field;
                field.AddressOrder = 7;
                Selectors.Add(field);
            }
            else if (name == PayloadLoader.GetString(16567))
            {
                Address_Line16 = field;
                field.AddressOrder = 8;
                Selectors.Add(field);
            }
            else if (name == PayloadLoader.GetString(16513))
            {
                Address_Line17 = field;
                field.AddressOrder = 10;
                Selectors.Add(field);
            }
            else if (name == PayloadLoader.GetString(16540))
            {
                Address_Line18 = field;
                field.AddressOrder = 9;
                Selectors.Add(field);
            }
            else if (name == PayloadLoader.GetString(16488))
                Address_Line19 = field;
            else
                assigned = false;
            return assigned;
        }
        /// <summary>
        /// Upper-cases the name, then accepts either of two prefixes; the second is accepted only
        /// when the whole name is two characters long.
        /// </summary>
        private bool IsSelectorField(string name)
        {
            name = name.ToUpper();
            if (name.StartsWith(PayloadLoader.GetString(17368)))
                return true;
            return name.StartsWith(PayloadLoader.GetString(17336)) && name.Length == 2;
        }
        /// <summary>
        /// Prefix test on the upper-cased name.
        /// </summary>
        private bool IsIDField(string name)
        {
            name = name.ToUpper();
            return name.StartsWith(PayloadLoader.GetString(17247));
        }
        /// <summary>
        /// Nulls sort first. Otherwise fields are ordered by ascending AddressOrder, with ties
        /// broken by a culture-sensitive comparison of their names. For example, orders 5 and 9 put
        /// the 5 first, and two fields of order 5 are ordered by name.
        /// </summary>
        private static int CompareFieldInfo(FieldInfo x, FieldInfo y)
        {
            if (x == null)
            {
                if (y == null)
                    return 0;
                return -1;
            }
            if (y == null)
                return 1;
            int order = x.AddressOrder;
            int result = order.CompareTo(y.AddressOrder);
            if (result != 0)
                return result;
            return string.Compare(x.Field, y.Field);
        }
        /// <summary>
        /// Raised on worker threads, so additions are serialised by locking BatchResultsList. Union
        /// keeps the existing entries first, drops duplicates by the element type's default
        /// equality, and builds a new list on each call.
        /// </summary>
        private void OnRecordStats(BatchResults results, List<beforeandafterdata> beforeAndAfter)
        {
            lock (BatchResultsList)
            {
                BatchResultsList.Add(results);
                BeforeAfterDataList = BeforeAfterDataList.Union(beforeAndAfter).ToList();
            }
        }
        /// <summary>
        /// Body of the initialisation thread; ProcessThreads waits for it to end. The flag is set
        /// under the same lock that Update uses to clear it, and a heartbeat with -1 as both id and
        /// count announces that loading is done.
        /// </summary>
        private void LoadInBackground()
        {
            SydaVan.Core.PAF.Resources.Static.SetMatchMethod();
            lock (this)
            {
                _initialised = true;
            }
            RaiseEvent_HeartBeat(PayloadLoader.GetString(17239), -1, -1);
        }
        /// <summary>
        /// Heartbeat signature: a message, a thread or job id (0 for the processor itself, -1 in
        /// some run-level messages), and a count whose meaning depends on the message.
        /// </summary>
        [ComVisible(false)]
        public delegate void HeartBeatHandler(string Message, int ThreadID, int count);
    }
}
