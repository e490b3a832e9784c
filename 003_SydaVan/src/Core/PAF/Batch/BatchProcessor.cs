/*
 * Runs an address-matching batch over rows held in a SQLite table, which is either imported first
 * from a CSV file or read from an existing database table. A caller first calls Initialise or
 * InitialiseFullOptions, which load database settings and start a background preload thread.
 * SetupJob then stores the job parameters, and Execute imports or inspects the input, creates the
 * output table, runs RunBatch, optionally builds a view and exports it to CSV, and sums the
 * per-thread results. RunBatch gives each worker thread its own reader on one shared connection
 * and transaction, and polls the workers until all of them report completion. Progress leaves
 * through the HeartBeat event via Update, while AbortThreads, Pause and Resume act on the live
 * worker list under a lock on that list.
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
using SydaVan.Core.Burst.Address;
using SydaVan.Core.File;
using SydaVan.Core.Indexes;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF.Resources;
namespace SydaVan.Core.PAF.Batch;

/// <summary>
/// ClassInterfaceType.None means COM clients reach this object only through the interfaces it
/// implements, and ComSourceInterfaces exposes IBatchProcessorEvents as its COM event source.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[ComSourceInterfaces(typeof(IBatchProcessorEvents))]
public class BatchProcessor : IBatchProcessor
{
	/// <summary>
	/// Kept out of COM; COM clients receive the same notifications through the event source
	/// interface instead.
	/// </summary>
	[ComVisible(false)]
	public delegate void HeartBeatHandler(string Message, int ThreadID, int count);

	private const string c_strMemoryKey = "MEMORY_KEY_PLACEHOLDER";

	private const string c_strMemoryIni = "Memory.ini";

	/// <summary>
	/// Drops any previous view and recreates it as the input table left-joined to the output table,
	/// matching each input rowid to the output's ImpRowID; {0} is the view, {1} the input table and
	/// {2} the output table.
	/// </summary>
	private const string c_strCreateConfidentialView = "DROP VIEW IF EXISTS '{0}';CREATE VIEW '{0}' AS SELECT * FROM '{1}' left join '{2}' on [{1}].[rowid] = ImpRowID";

	private const string c_strSelectFromOut = "select * from '{0}' order by [~ImpID]";

	private const string c_strCountFromOut = "select count() from [{0}]";

	private const string c_strSelectNothing = "select * from [{0}] where rowid=-1";

	/// <summary>
	/// Placeholders are {0} thread count, {1} this thread's index, {2} the ORDER BY list and {3}
	/// the table. With 4 threads, index 1 gets rowids 1, 5, 9 and so on, so the workers never share
	/// a row.
	/// </summary>
	private const string c_strSelectRange = "SELECT rowid, * FROM [{3}] where [rowid] % {0} = {1} order by {2}";

	/// <summary>
	/// The lite output schema keeps only the row link, ID, DPS, match state, CBC and checksum
	/// columns; ImpRowID is the primary key that ties each output row to an input rowid.
	/// </summary>
	private const string c_strCreateLiteOutTable = "DROP TABLE IF EXISTS '{0}';\r\n\t\t\t\t\t\t\t\t\t\tCREATE TABLE [{0}] ([ImpRowID] INTEGER PRIMARY KEY NOT NULL UNIQUE, [ID] INTEGER, [DPS] VARCHAR, \r\n\t\t\t\t\t\t\t\t\t\t[ORGDEFAULTDPS] VARCHAR, [ORGMATCHSTATE] VARCHAR, [CBC] VARCHAR, DPSCHECKSUM CHAR)";

	/// <summary>
	/// The full output schema holds the matched address parts, the per-component scores, the change
	/// flags and the postcode-zone data. ImpRowID is again the key used to join back to the input.
	/// </summary>
	private const string c_strCreateOutTable = "DROP TABLE IF EXISTS '{0}';CREATE TABLE [{0}] ([ImpRowID] INTEGER PRIMARY KEY  NOT NULL  UNIQUE , [ID] INTEGER, [Org] VARCHAR, \r\n\t\t\t\t\t\t\t[Dept] VARCHAR, [SubBuilding] VARCHAR, [BuildingName] VARCHAR, [BuildingNumber] VARCHAR, \r\n\t\t\t\t\t\t\tHouseName VARCHAR, [DeptTFare] VARCHAR, [DeptTFareDesc] VARCHAR, \r\n\t\t\t\t\t\t\t[TFare] VARCHAR, [TFareDesc] VARCHAR, [DDLocality] VARCHAR, [DLocality] VARCHAR, \r\n\t\t\t\t\t\t\t[Town] VARCHAR, [County] VARCHAR, \r\n\t\t\t\t\t\t\t[Outcode] VARCHAR, [Incode] VARCHAR, [POBox] VARCHAR, [Households] INTEGER, [DPS] VARCHAR, \r\n\t\t\t\t\t\t\t[ConcatType] CHAR, [SmallUser] VARCHAR,\tPostCodeType varchar, UDPRN varchar, KeyStrokeScore INTEGER, \r\n\t\t\t\t\t\t\tWeightedScore INTEGER, OrgScore INTEGER, BuildingScore INTEGER, TFareScore INTEGER, TownScore INTEGER, \r\n\t\t\t\t\t\t\tPostCodeScore INTEGER, topscore INTEGER, bottomscore INTEGER, \r\n\t\t\t\t\t\t\tDeducedCountry, Overseas, IncomingPostcodeStatus, MatchStatus, \r\n\t\t\t\t\t\t\tAddressChanged, TFareChanged, TownChanged, PostcodeChanged, HouseChanged, FlatChanged, BuildingChanged, OrganisationChanged,\r\n\t\t\t\t\t\t\ttimems INTEGER, [CBC] VARCHAR, DPSCHECKSUM CHAR, AliasUsed, FormerPostalCounty, TraditionalCounty, AdministrativeCounty,\r\n\t\t\t\t\t\t\tPZIntroductionDate, PZGridN, PZGridE, PZGridStatus, PZGridStatusCode, PZCountryCode, PZCountyCode, PZDistrictCode, PZNHSCode, PZNHSRegion, PZUserType, PZWardCode, PZWardStatus)";

	/// <summary>
	/// Backing delegate for the HeartBeat event; Update reads it directly and invokes it only when
	/// it is non-null.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private HeartBeatHandler m_HeartBeatEvent;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private BatchResults m_BatchResults;

	private BurstMethod m_BurstMethod;

	/// <summary>
	/// Live workers for the current run. RunBatch removes each one as it completes, and
	/// AbortThreads, Pause and Resume lock this same list while they iterate it.
	/// </summary>
	private List<BurstBatchThreadSafe> m_BatchThreads;

	/// <summary>
	/// Filled from worker threads through BatchRecordStats and summed by Execute once RunBatch
	/// returns.
	/// </summary>
	private List<BatchResults> m_BatchResultList;

	private List<beforeandafterdata> m_beforeandafterdatas;

	private string m_CSVInFileName;

	private List<FieldInfo> m_Fields;

	/// <summary>
	/// Fields that form the per-thread ORDER BY list, sorted by SelectionRank and then by name.
	/// </summary>
	private List<FieldInfo> m_sortedFields;

	private FieldInfo m_fiImpID;

	private FieldInfo m_fiOrganisationName;

	private FieldInfo m_fiNamedDepartment;

	private FieldInfo m_fiSubBuilding;

	private FieldInfo m_fiBuildingName;

	private FieldInfo m_fiBuildingNumber;

	private FieldInfo m_fiHouseName;

	private FieldInfo m_fiDepartmentTraditionalFare;

	private FieldInfo m_fiDepartmentTraditionalFareDescription;

	private FieldInfo m_fiTraditionalFare;

	private FieldInfo m_fiTraditionalFareDescription;

	private FieldInfo m_fiDoubleDependentLocality;

	private FieldInfo m_fiDependentLocality;

	private FieldInfo m_fiTown;

	private FieldInfo m_fiCounty;

	private FieldInfo m_fiOutcode;

	private FieldInfo m_fiIncode;

	private FieldInfo m_fiPOBox;

	private FieldInfo m_fiHouseholds;

	private string m_SQLiteInfile;

	private string m_SQLiteInFileViewName;

	private string m_SQLiteOutFileViewName;

	private string m_SQLiteOutfile;

	private string m_CSVOutFileName;

	private string m_ViewName;

	private bool m_KeepTempDBFile;

	/// <summary>
	/// Tri-state flag. IstantiateForLoad sets it to true once preloading finishes, and the next
	/// Update call resets it to null.
	/// </summary>
	private bool? m_Complete;

	private SQLiteConnection m_SQLiteConnection;

	private SQLiteConnection m_SQLiteOutConnection;

	private int m_Threads;

	private int m_ThreadPriority;

	private bool m_LiteVersion;

	private bool m_PreloadData;

	private Styling m_Style;

	private Settings m_PAFSettings;

	private string m_PAFDBPath;

	/// <summary>
	/// Background thread that preloads the matching data; RunBatch waits for it to end before it
	/// starts any worker.
	/// </summary>
	private Thread m_threadPreload;

	/// <summary>
	/// Set by AbortThreads and cleared at the start of RunBatch; Execute reads it to skip the
	/// export and to delete a partial output CSV.
	/// </summary>
	private bool m_StopRequest;

	/// <summary>
	/// While set, RunBatch's monitoring loop only sends heartbeats and sleeps.
	/// </summary>
	private bool m_PauseRequest;

	/// <summary>
	/// Sleep interval in milliseconds used between polls of the worker threads.
	/// </summary>
	private int m_TimeOutDB;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int m_Count;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_Finished;

	/// <summary>
	/// Per-run counters that RunBatch resets to zero before it starts the workers.
	/// </summary>
	public int Single;

	public int None;

	public int Multi;

	public event HeartBeatHandler HeartBeat
	{
		// Lock-free subscription: the loop retries the Combine until CompareExchange confirms that
		// no other thread changed the delegate in between.
		add
		{
			HeartBeatHandler heartBeatHandler = this.m_HeartBeatEvent;
			HeartBeatHandler heartBeatHandler2;
			do
			{
				heartBeatHandler2 = heartBeatHandler;
				HeartBeatHandler value2 = (HeartBeatHandler)Delegate.Combine(heartBeatHandler2, value);
				heartBeatHandler = Interlocked.CompareExchange(ref m_HeartBeatEvent, value2, heartBeatHandler2);
			}
			while (heartBeatHandler != heartBeatHandler2);
		}
		// Same compare-exchange retry as add, using Delegate.Remove, so concurrent unsubscribes do
		// not lose each other's changes.
		remove
		{
			HeartBeatHandler heartBeatHandler = m_HeartBeatEvent;
			HeartBeatHandler heartBeatHandler2;
			do
			{
				heartBeatHandler2 = heartBeatHandler;
				HeartBeatHandler value2 = (HeartBeatHandler)Delegate.Remove(heartBeatHandler2, value);
				heartBeatHandler = Interlocked.CompareExchange(ref m_HeartBeatEvent, value2, heartBeatHandler2);
			}
			while (heartBeatHandler != heartBeatHandler2);
		}
	}

	public BatchResults BatchResults
	{
		get
		{
			return m_BatchResults;
		}
		set
		{
			m_BatchResults = value;
		}
	}

	public int Count
	{
		get
		{
			return m_Count;
		}
		set
		{
			m_Count = value;
		}
	}

	public bool Finished
	{
		get
		{
			return m_Finished;
		}
		set
		{
			m_Finished = value;
		}
	}

	[ComVisible(true)]
	public void ReloadDatabases()
	{
		Static.Unload();
		Static.LoadMatchRules(SydaVan.Core.Matching.Resources.MatchRules);
		Static.Load();
	}

	[ComVisible(true)]
	public int ThreadsUsed()
	{
		return m_Threads;
	}

	/// <summary>
	/// Stores the PAF path and the lite and preload flags, loads database settings in lite or full
	/// mode, then starts IstantiateForLoad on a new thread without waiting for it to finish.
	/// </summary>
	[ComVisible(true)]
	public void Initialise(string BurstDBFile, string PAFDBPath, string MatchDBPath, bool lite = false, bool liteUseFullAddressBurstMethod = false)
	{
		LogToFile(StringTable.Lookup(7383));
		m_PAFDBPath = PAFDBPath;
		m_LiteVersion = lite;
		m_PreloadData = liteUseFullAddressBurstMethod;
		DBSettings PAFDBs = DBSettings.DBSettingsObject(PAFDBPath, BurstDBFile, MatchDBPath);
		PAFDBs.LoadDBSettings(true, lite);
		Console.WriteLine(StringTable.Lookup(6951));
		Trace.WriteLine(StringTable.Lookup(6951));
		LogToFile(string.Format(StringTable.Lookup(6990), new object[] { BurstDBFile, PAFDBPath, MatchDBPath, lite, liteUseFullAddressBurstMethod }));
		m_threadPreload = new Thread(IstantiateForLoad);
		m_threadPreload.Start();
	}

	/// <summary>
	/// Same flow as Initialise, but the caller gives each preload set and limit, and the settings
	/// are always loaded in non-lite mode.
	/// </summary>
	[ComVisible(true)]
	public void InitialiseFullOptions(string BurstDBFile, string PAFDBPath, string MatchDBPath, bool CompactDB, bool PreLoadDB, bool OrgsandBuildingsSetLoad, bool POBoxSetLoad, bool PostCodesSetLoad, bool TFaresSetLoad, bool TownsSetLoad, int OrgsAndBuildingsLimit, int POBoxLimit, int PostCodesLimit, int TfaresLimit, int TownsLimit)
	{
		LogToFile(StringTable.Lookup(7276));
		m_PAFDBPath = PAFDBPath;
		DBSettings dBSettings = DBSettings.DBSettingsObject(PAFDBPath, BurstDBFile, MatchDBPath, CompactDB, PreLoadDB, OrgsandBuildingsSetLoad, POBoxSetLoad, PostCodesSetLoad, TFaresSetLoad, TownsSetLoad, OrgsAndBuildingsLimit, POBoxLimit, PostCodesLimit, TfaresLimit, TownsLimit);
		dBSettings.LoadDBSettings(false, false);
		Console.WriteLine(StringTable.Lookup(7184));
		Trace.WriteLine(StringTable.Lookup(7184));
		LogToFile(string.Format(StringTable.Lookup(7605), BurstDBFile, PAFDBPath, MatchDBPath));
		m_threadPreload = new Thread(IstantiateForLoad);
		m_threadPreload.Start();
	}

	[ComVisible(true)]
	public void Finalise()
	{
		Static.Finalise();
	}

	public void AddHandler(HeartBeatHandler updateEvent)
	{
		HeartBeat += updateEvent;
	}

	[ComVisible(true)]
	public void Execute(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, Settings PAFsettings, BurstMethod burstMethod)
	{
		Execute(csvFileName, csvOutFileName, DBFile, amount, threads, threadPriority, PAFsettings, burstMethod, keepTempDBFile: false);
	}

	[ComVisible(true)]
	public void Execute(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, Settings PAFsettings, BurstMethod burstMethod, bool keepTempDBFile)
	{
		SetupJob(csvFileName, csvOutFileName, DBFile, amount, threads, threadPriority, PAFsettings, burstMethod, keepTempDBFile);
		Execute();
	}

	/// <summary>
	/// Database-input variant: clearing both CSV names makes Execute take its existing-table branch
	/// and skip both the CSV export and the temp-file cleanup. A thread count below 1 becomes
	/// Environment.ProcessorCount, so 0 on an 8-core machine gives 8 threads.
	/// </summary>
	public void SetupJob(string inDBPath, string inDBTable, string outDBTable, string viewName, int amount, int threads, int threadPriority, Settings PAFsettings, BurstMethod burstMethod, bool keepTempDBFile)
	{
		m_PAFSettings = PAFsettings;
		m_BurstMethod = burstMethod;
		bool flag = threads < 1;
		m_Style = Styling.ForBurst(true);
		m_CSVOutFileName = null;
		m_CSVInFileName = null;
		if (flag)
		{
			threads = Environment.ProcessorCount;
		}
		m_Threads = threads;
		m_ThreadPriority = threadPriority;
		m_SQLiteInfile = inDBPath;
		m_SQLiteInFileViewName = inDBTable;
		m_SQLiteOutfile = outDBTable;
		m_ViewName = viewName;
		m_KeepTempDBFile = keepTempDBFile;
	}

	/// <summary>
	/// CSV-input variant: Execute will import csvFileName into DBFile and later write
	/// csvOutFileName. The view name comes from the string table, so this path always builds the
	/// joined view.
	/// </summary>
	public void SetupJob(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, Settings PAFsettings, BurstMethod burstMethod, bool keepTempDBFile)
	{
		m_PAFSettings = PAFsettings;
		m_Style = Styling.ForBurst(true);
		bool flag = threads < 1;
		m_BurstMethod = burstMethod;
		if (flag)
		{
			threads = Environment.ProcessorCount;
		}
		m_Threads = threads;
		m_KeepTempDBFile = keepTempDBFile;
		m_ThreadPriority = threadPriority;
		m_SQLiteInfile = DBFile;
		m_CSVInFileName = csvFileName;
		m_CSVOutFileName = csvOutFileName;
		m_ViewName = StringTable.Lookup(7840);
	}

	/// <summary>
	/// Requires a prior SetupJob and a started preload; the view creation, the export and the final
	/// close all depend on m_SQLiteConnection, which is opened in one of the two branches below.
	/// </summary>
	public void Execute()
	{
		int recordCount = 0;
		int batchSize = -1;
		int exported = 0;
		// A CSV output name marks a CSV job. Import assigns m_SQLiteConnection and reads the
		// header into the field lists, so the else branch must do the same work itself for an
		// existing table.
		if (!string.IsNullOrEmpty(m_CSVOutFileName))
		{
			Update(StringTable.Lookup(7870), 0, 0);
			m_SQLiteInFileViewName = StringTable.Lookup(7798);
			m_SQLiteOutfile = StringTable.Lookup(7790);
			recordCount = ImportCSVToSQLite(m_CSVInFileName, m_SQLiteInfile, m_SQLiteInFileViewName, true);
		}
		else
		{
			m_SQLiteConnection = new SQLiteConnection(StringTable.Lookup(7741) + m_SQLiteInfile, true);
			m_SQLiteConnection.Open();
			// The row count read here stands in for the import count and later becomes the batch
			// size.
			recordCount = ExecScalarInt(string.Format(StringTable.Lookup(7800), m_SQLiteInFileViewName), m_SQLiteConnection);
			// This query is run only to learn the column names, and ReadFieldNames(IDataReader)
			// fills the same field maps that the CSV import would.
			SQLiteCommand fieldsCommand = new SQLiteCommand(string.Format(string.Format(StringTable.Lookup(7698), m_SQLiteInFileViewName), new object[0]), m_SQLiteConnection);
			SQLiteDataReader fieldsReader = fieldsCommand.ExecuteReader();
			ReadFieldNames(fieldsReader);
			fieldsReader.Dispose();
			fieldsCommand.Dispose();
		}
		// The lite flag set in Initialise decides whether the narrow or the full output table is
		// created.
		if (m_LiteVersion)
		{
			ExecNonQuery(string.Format(StringTable.Lookup(8130), m_SQLiteOutfile), m_SQLiteConnection);
		}
		else
		{
			ExecNonQuery(string.Format(StringTable.Lookup(7978), m_SQLiteOutfile), m_SQLiteConnection);
		}
		LogToFile(string.Format(StringTable.Lookup(5622), new object[] { m_Threads, m_ThreadPriority, m_BurstMethod.ToString(), m_CSVInFileName, m_SQLiteInfile, m_SQLiteInFileViewName, recordCount, Convert.ToString(m_PAFSettings) }));
		// batchSize starts at -1, so the whole record count is always taken as the batch size.
		if (batchSize < 0)
		{
			batchSize = recordCount;
		}
		RunBatch(batchSize, m_Threads, m_ThreadPriority, m_SQLiteInFileViewName);
		// The view joins input and output so that the export below reads both in one query.
		if (!string.IsNullOrEmpty(m_ViewName))
		{
			ExecNonQuery(string.Format(StringTable.Lookup(5376), m_ViewName, m_SQLiteInFileViewName, m_SQLiteOutfile), m_SQLiteConnection);
		}
		if (!string.IsNullOrEmpty(m_CSVOutFileName))
		{
			// The connection is reopened if it is no longer open before the export query runs.
			if (m_SQLiteConnection.State != ConnectionState.Open)
			{
				m_SQLiteConnection.Open();
			}
			if (!m_StopRequest)
			{
				Update(StringTable.Lookup(5879), 0, 0);
				SQLiteCommand exportCommand = new SQLiteCommand(string.Format(StringTable.Lookup(5786), m_ViewName), m_SQLiteConnection);
				SQLiteDataReader exportReader = exportCommand.ExecuteReader();
				exportCommand.Dispose();
				Update(StringTable.Lookup(5696), 0, 0);
				// Update is passed as the heartbeat for the export, so progress from the CSV
				// writer reaches the same subscribers.
				exported = CSVFunctions.WriteReaderToCSV(exportReader, m_CSVOutFileName, new SydaVan.Core.File.Functions.HeartBeatHandler(Update));
				LogToFile(string.Format(StringTable.Lookup(5721), m_CSVOutFileName, exported));
				exportReader.Close();
				exportReader.Dispose();
			}
		}
		// The sum starts from a BatchResults(-1) seed, and each worker's result is added with the
		// + operator in the order it was recorded.
		BatchResults = new BatchResults(-1);
		for (int i = 0; i < m_BatchResultList.Count; i++)
		{
			BatchResults = BatchResults + m_BatchResultList[i];
		}
		m_SQLiteConnection.Close();
		m_SQLiteConnection.Dispose();
		m_SQLiteConnection = null;
		// Forcing a collection and waiting for finalizers releases lingering SQLite objects, so
		// the file delete below can succeed.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		if (!string.IsNullOrEmpty(m_CSVInFileName))
		{
			// Up to 10 tries, 500 ms apart, because the file may still be locked. A failed delete
			// is swallowed and retried, and the loop stops at the first success.
			for (int attempt = 0; attempt < 10; attempt++)
			{
				Thread.Sleep(500);
				try
				{
					// Deletes only when the caller did not ask to keep the file and its name ends
					// with the expected suffix, so a user's own database is left alone.
					if (!m_KeepTempDBFile && System.IO.File.Exists(m_SQLiteInfile) && m_SQLiteInfile.EndsWith(StringTable.Lookup(5644), StringComparison.OrdinalIgnoreCase))
					{
						System.IO.File.Delete(m_SQLiteInfile);
						break;
					}
				}
				catch
				{
				}
			}
			// After an abort, the partial CSV output is removed.
			if (m_StopRequest && System.IO.File.Exists(m_CSVOutFileName))
			{
				System.IO.File.Delete(m_CSVOutFileName);
			}
		}
		// The final heartbeat carries the exported row count, or -1 when the run was stopped.
		if (!m_StopRequest)
		{
			Update(StringTable.Lookup(5653), 0, exported);
		}
		else
		{
			Update(StringTable.Lookup(5670), 0, -1);
		}
		LogToFile(StringTable.Lookup(5678));
	}

	[ComVisible(true)]
	public void ExecuteWithDefaultSettings(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, BurstMethod burstMethod)
	{
		Execute(csvFileName, csvOutFileName, DBFile, amount, threads, threadPriority, GetDefaultSettings(), burstMethod);
	}

	[ComVisible(true)]
	public void ExecuteWithPresetSettings(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, BurstMethod burstMethod)
	{
		Execute(csvFileName, csvOutFileName, DBFile, amount, threads, threadPriority, m_PAFSettings, burstMethod);
	}

	[ComVisible(true)]
	public int Version()
	{
		// Reports the fixed interface version number 5.
		int result = 0;
		result = 5;
		return result;
	}

	[ComVisible(true)]
	public Settings GetDefaultSettings()
	{
		Settings result = null;
		result = Settings.DefaultSettings(true);
		return result;
	}

	[ComVisible(true)]
	public Settings GetSettings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildingNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, Settings.MatchBuildings matchBuilding, int timeoutInMilliSeconds, bool includeUDPRN, bool matchFlatsOnlyOnMR, bool matchFlatsRegardless)
	{
		// The trailing flags are fixed by this method. The three flat and UDPRN options are then
		// set as properties on the result.
		Settings result = Settings.SetSettings(postcodeLUPWeight, tfareLUPWeight, townLUPWeight, organisationLUPWeight, phraseLUPWeight, buildingNumberLUPWeight, postcodeDisregard, tfareDisregard, townDisregard, organisationDisregard, phraseDisregard, buildinNumberDisregard, outcodeScoreWeight, incodeScoreWeight, tfareScoreWeight, townScoreWeight, organisationScoreWeight, buildingScoreNumberWeight, weightScoreThreshold, adjustPostcode, retryOutBoundOnly, matchBuilding, timeoutInMilliSeconds, false, false, false, true, false, false, true, false, false);
		result.IncludeUDPRN = includeUDPRN;
		result.MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;
		result.MatchFlatsRegardless = matchFlatsRegardless;
		return result;
	}

	/// <summary>
	/// Same construction as GetSettings, but stored in m_PAFSettings, which
	/// ExecuteWithPresetSettings later passes to Execute.
	/// </summary>
	public void SetSettings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildinNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, Settings.MatchBuildings matchBuildingMethod, int timeoutInMilliSeconds, bool includeUDPRN, bool matchFlatsOnlyOnMR, bool matchFlatsRegardless)
	{
		m_PAFSettings = Settings.SetSettings(postcodeLUPWeight, tfareLUPWeight, townLUPWeight, organisationLUPWeight, phraseLUPWeight, buildinNumberLUPWeight, postcodeDisregard, tfareDisregard, townDisregard, organisationDisregard, phraseDisregard, buildinNumberDisregard, outcodeScoreWeight, incodeScoreWeight, tfareScoreWeight, townScoreWeight, organisationScoreWeight, buildingScoreNumberWeight, weightScoreThreshold, adjustPostcode, retryOutBoundOnly, matchBuildingMethod, timeoutInMilliSeconds, false, false, false, true, false, false, true, false, false);
		m_PAFSettings.IncludeUDPRN = includeUDPRN;
		m_PAFSettings.MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;
		m_PAFSettings.MatchFlatsRegardless = matchFlatsRegardless;
	}

	/// <summary>
	/// Sends the message to subscribers unless JobID is -1 and the message equals one specific
	/// string-table entry. It then clears a true m_Complete back to null under a lock on this
	/// object.
	/// </summary>
	public void Update(string msg, int JobID, int c)
	{
		if (this.m_HeartBeatEvent != null)
		{
			bool skip = JobID == -1 && msg == StringTable.Lookup(54200);
			if (!skip)
			{
				m_HeartBeatEvent(msg, JobID, c);
			}
		}
		if (m_Complete == true)
		{
			lock (this)
			{
				m_Complete = null;
			}
		}
	}

	public void Update(string msg, int c)
	{
		Update(msg, 0, c);
	}

	/// <summary>
	/// Opens, appends and closes the log file on every call, prefixing each line with the current
	/// time.
	/// </summary>
	private void LogToFile(string s)
	{
		using (StreamWriter streamWriter = System.IO.File.AppendText(StringTable.Lookup(54023)))
		{
			string s2 = string.Format(StringTable.Lookup(54045), DateTime.Now, s);
			streamWriter.WriteLine(s2);
		}
	}

	/// <summary>
	/// Runs the workers and blocks until all of them complete. It opens all per-thread readers on
	/// the shared connection, waits for the preload, starts the workers inside one transaction, and
	/// commits only after the last one finishes.
	/// </summary>
	private void RunBatch(int rowCount, int threads, int priority, string tableName = "InputData")
	{
		m_StopRequest = false;
		Single = 0;
		None = 0;
		Multi = 0;
		SQLiteCommand[] commands = new SQLiteCommand[threads];
		SQLiteDataReader[] readers = new SQLiteDataReader[threads];
		if (m_HeartBeatEvent != null)
		{
			m_HeartBeatEvent(StringTable.Lookup(54061), 0, 0);
		}
		for (int i = 0; i < threads; i++)
		{
			string text = "";
			// Builds the ORDER BY text by walking the sorted fields from last to first, so the
			// highest SelectionRank comes first. Label mode wraps each name in extra text, and the
			// other modes append a separator after each name.
			for (int num = m_sortedFields.Count - 1; num >= 0; num--)
			{
				if (m_BurstMethod == BurstMethod.Label)
				{
					text = string.Concat(new string[] { text, StringTable.Lookup(54468), m_sortedFields[num].Name, StringTable.Lookup(54339), m_sortedFields[num].Name, StringTable.Lookup(54570) });
				}
				else
				{
					text = string.Concat(text, m_sortedFields[num].Name, StringTable.Lookup(54981));
				}
			}
			// Removes the trailing separator left by the last field before the closing text is
			// appended.
			text = text.TrimEnd(',');
			text = text.TrimEnd('|');
			text = text + StringTable.Lookup(54930);
			// The format arguments are passed in the same order as the placeholders of
			// c_strSelectRange: thread count, thread index, order list, table.
			commands[i] = new SQLiteCommand(string.Format(StringTable.Lookup(54966), new object[] { threads, i, text, tableName }), m_SQLiteConnection);
			if (m_SQLiteConnection.State != ConnectionState.Open)
			{
				m_SQLiteConnection.Open();
			}
			readers[i] = commands[i].ExecuteReader();
			commands[i].Dispose();
			commands[i] = null;
		}
		// Workers need the preloaded data, so this polls the preload thread every 500 ms and keeps
		// sending heartbeats while it runs.
		while (m_threadPreload != null && m_threadPreload.IsAlive)
		{
			Update(StringTable.Lookup(55176), 0, 0);
			Thread.Sleep(500);
		}
		// A failure recorded during loading is reported through the heartbeat and then rethrown,
		// so no worker starts.
		if (Static.InitException != null)
		{
			Update(Static.InitException.ToString(), 0, 0);
			throw Static.InitException;
		}
		LogToFile(StringTable.Lookup(55203));
		Update(string.Concat(StringTable.Lookup(55217), threads, StringTable.Lookup(55107)), 0, threads);
		// All workers write through m_SQLiteConnection inside this one transaction, which is
		// committed only after every worker completes.
		SQLiteTransaction transaction = m_SQLiteConnection.BeginTransaction();
		m_BatchThreads = new List<BurstBatchThreadSafe>(threads);
		m_BatchResultList = new List<BatchResults>(threads);
		m_beforeandafterdatas = new List<beforeandafterdata>();
		Thread.CurrentThread.Priority = (ThreadPriority)priority;
		for (int j = 0; j < threads; j++)
		{
			LogToFile(StringTable.Lookup(55117) + j.ToString());
			string dbPath = m_PAFDBPath + StringTable.Lookup(55125);
			BurstBatchThreadSafe batchThread;
			// The burst method picks the worker constructor. FullBurst passes no field lists, All
			// passes both lists, Parts passes a shorter set of named fields, and Label passes only
			// the field lists and the ID field. Any other value throws.
			switch (m_BurstMethod)
			{
			case BurstMethod.FullBurst:
				batchThread = new BurstBatchThreadSafe(j, readers[j], dbPath, null, null, m_fiImpID, m_fiOrganisationName, m_fiNamedDepartment, m_fiSubBuilding, m_fiBuildingName, m_fiBuildingNumber, m_fiHouseName, m_fiDepartmentTraditionalFare, m_fiDepartmentTraditionalFareDescription, m_fiTraditionalFare, m_fiTraditionalFareDescription, m_fiDoubleDependentLocality, m_fiDependentLocality, m_fiTown, m_fiCounty, m_fiOutcode, m_fiIncode, m_fiPOBox, m_fiHouseholds, m_SQLiteConnection, m_PAFSettings, null, m_LiteVersion, m_PreloadData, m_SQLiteOutfile);
				break;
			case BurstMethod.All:
				batchThread = new BurstBatchThreadSafe(j, readers[j], dbPath, m_Fields, m_sortedFields, m_fiImpID, m_fiOrganisationName, m_fiNamedDepartment, m_fiSubBuilding, m_fiBuildingName, m_fiBuildingNumber, m_fiHouseName, m_fiDepartmentTraditionalFare, m_fiDepartmentTraditionalFareDescription, m_fiTraditionalFare, m_fiTraditionalFareDescription, m_fiDoubleDependentLocality, m_fiDependentLocality, m_fiTown, m_fiCounty, m_fiOutcode, m_fiIncode, m_fiPOBox, m_fiHouseholds, m_SQLiteConnection, m_PAFSettings, null, m_LiteVersion, m_PreloadData, m_SQLiteOutfile);
				break;
			case BurstMethod.Parts:
				batchThread = new BurstBatchThreadSafe(j, readers[j], dbPath, m_fiImpID, m_fiOrganisationName, m_fiNamedDepartment, m_fiSubBuilding, m_fiBuildingName, m_fiTraditionalFare, m_fiTraditionalFareDescription, m_fiDoubleDependentLocality, m_fiDependentLocality, m_fiTown, m_fiCounty, m_fiOutcode, m_fiIncode, m_fiPOBox, m_fiHouseholds, m_SQLiteConnection, m_PAFSettings, null, m_LiteVersion, m_PreloadData, m_SQLiteOutfile);
				break;
			case BurstMethod.Label:
				batchThread = new BurstBatchThreadSafe(j, readers[j], dbPath, m_Fields, m_sortedFields, m_fiImpID, m_SQLiteConnection, m_PAFSettings, null, m_LiteVersion, m_PreloadData, m_SQLiteOutfile);
				break;
			default:
				throw new Exception(StringTable.Lookup(43161));
			}
			m_BatchThreads.Add(batchThread);
			// Subscribing before the thread starts means that no stats reported by the worker are
			// missed.
			batchThread.RecordStats += new BurstBatchThreadSafe.RecordStatsHandler(BatchRecordStats);
			Thread thread = new Thread(new ThreadStart(batchThread.Go));
			thread.Priority = (ThreadPriority)priority;
			thread.Start();
		}
		LogToFile(StringTable.Lookup(43072));
		int done = 0;
		// Polling loop: finished workers are removed under the list lock shared with AbortThreads,
		// Pause and Resume, and their AmountDone is added to the total.
		while (m_BatchThreads.Count > 0)
		{
			for (int k = 0; k < m_BatchThreads.Count; k++)
			{
				BurstBatchThreadSafe temp = m_BatchThreads[k];
				if (temp.Complete)
				{
					lock (m_BatchThreads)
					{
						m_BatchThreads.Remove(temp);
					}
					done += temp.AmountDone;
				}
				Update(StringTable.Lookup(43111), temp.JobID, temp.AmountDone);
			}
			Thread.Sleep(m_TimeOutDB);
			// While paused, the loop holds here, so no completion is collected until Resume clears
			// the flag.
			while (m_PauseRequest)
			{
				Update(StringTable.Lookup(43118), 0, 0);
				Thread.Sleep(m_TimeOutDB);
			}
		}
		transaction.Commit();
		transaction.Dispose();
		transaction = null;
		// Readers are closed only after the commit, once every worker has stopped using them.
		for (int m = 0; m < threads; m++)
		{
			readers[m].Close();
			readers[m].Dispose();
			readers[m] = null;
		}
		LogToFile(StringTable.Lookup(43125));
		// The -1 job id marks this as the final batch total rather than one worker's progress.
		Update(StringTable.Lookup(43122), -1, done);
	}

	/// <summary>
	/// Builds the statistics object through CreateDataStatisticsFile and splits the stylesheet path
	/// into its directory and its file name without the extension.
	/// </summary>
	public void ProduceReport(string xmlRepData, string xslfile, string pdfOutput, string version, string jobClientName, string jobName, string contactName, string contactCompanyName, string contactTelephone, string contactFax, string contactWWW, string contactAddress)
	{
		BatchRecordStatistics report = CreateDataStatisticsFile(xmlRepData, version, jobClientName, jobName, contactName, contactCompanyName, contactTelephone, contactFax, contactWWW, contactAddress);
		string xslPath = Path.GetDirectoryName(xslfile);
		string xsltName = Path.GetFileNameWithoutExtension(xslfile);
	}

	/// <summary>
	/// Meaningful only after Execute, because it reads the summed BatchResults and the
	/// before-and-after data merged from the workers. The end timestamp is the time of this call.
	/// </summary>
	public BatchRecordStatistics CreateDataStatisticsFile(string xmlRepData, string version, string jobClientName, string jobName, string contactName, string contactCompanyName, string contactTelephone, string contactFax, string contactWWW, string contactAddress)
	{
		BatchRecordStatistics batchRecordStatistics = new BatchRecordStatistics();
		DateTime d = DateTime.Now;
		EndTimestamp LogEnd = new EndTimestamp(d.ToString(), version);
		batchRecordStatistics.EndTime(LogEnd);
		ContactInformation contactDetails = new ContactInformation(contactName, contactCompanyName, contactTelephone, contactFax, contactFax, new string[1] { contactAddress });
		batchRecordStatistics.ContactInfo(contactDetails);
		batchRecordStatistics.JobStats(BatchResults);
		batchRecordStatistics.Jobs(new SystemClientJob(jobClientName, jobName));
		batchRecordStatistics.CaptureHourlyStats(m_beforeandafterdatas);
		batchRecordStatistics.SettingsAsString(new BatchRecordStatistics.JobParameters(Settings.SettingsToString(m_PAFSettings), Settings.MatchBuildingDescription(m_PAFSettings), Settings.OutputMatchStatusDescription(m_PAFSettings), withOptionalMatching: true, informIncomingMovedFromCorrection: false, Settings.PostCodeWeight(m_PAFSettings), Settings.OtherWeight(m_PAFSettings), Settings.PreorThresholdWieightInt(m_PAFSettings)));
		return batchRecordStatistics;
	}

	[ComVisible(true)]
	public void AbortThreads()
	{
		if (m_BatchThreads == null)
		{
			return;
		}
		// Set before the workers are aborted, so Execute skips the export and deletes any partial
		// output.
		m_StopRequest = true;
		lock (m_BatchThreads)
		{
			for (int num = 0; num < m_BatchThreads.Count; num++)
			{
				BurstBatchThreadSafe temp = m_BatchThreads[num];
				temp.Abort();
			}
		}
	}

	[ComVisible(true)]
	public void Pause()
	{
		m_PauseRequest = true;
		// The list is read once into a local, so the null check and the loop use the same list
		// even if RunBatch replaces the field.
		List<BurstBatchThreadSafe> batchThreads = m_BatchThreads;
		if (batchThreads == null)
		{
			return;
		}
		lock (batchThreads)
		{
			for (int num = 0; num < batchThreads.Count; num++)
			{
				BurstBatchThreadSafe pause = batchThreads[num];
				pause.Pause();
			}
		}
	}

	[ComVisible(true)]
	public void Resume()
	{
		// Clearing the flag releases RunBatch's pause loop, and then each live worker is resumed.
		m_PauseRequest = false;
		List<BurstBatchThreadSafe> batchThreads = m_BatchThreads;
		if (batchThreads == null)
		{
			return;
		}
		lock (batchThreads)
		{
			for (int num = 0; num < batchThreads.Count; num++)
			{
				BurstBatchThreadSafe resume = batchThreads[num];
				resume.Resume();
			}
		}
	}

	/// <summary>
	/// Imports a CSV with a header row into a new table, with every insert inside one transaction.
	/// It stores the connection in m_SQLiteConnection for Execute to reuse and returns the next
	/// unused row id, so three data rows give 4.
	/// </summary>
	private int ImportCSVToSQLite(string csvPath, string dbPath, string tableName = "InputData", bool deleteExisting = true)
	{
		// An existing file is deleted only when its name ends with the expected suffix.
		if (deleteExisting && System.IO.File.Exists(dbPath) && dbPath.EndsWith(StringTable.Lookup(41236), StringComparison.OrdinalIgnoreCase))
		{
			System.IO.File.Delete(dbPath);
		}
		m_SQLiteConnection = new SQLiteConnection(StringTable.Lookup(41279) + dbPath, true);
		m_SQLiteConnection.Open();
		ExecNonQuery(StringTable.Lookup(41943), m_SQLiteConnection);
		SQLiteTransaction transaction = m_SQLiteConnection.BeginTransaction();
		CSVReader cSVReader = new CSVReader(csvPath, true);
		// The header row is read here, which fills m_Fields, so the CREATE and INSERT statements
		// below can list every column.
		ReadFieldNames(cSVReader);
		string createSql = string.Concat(StringTable.Lookup(41864), tableName, StringTable.Lookup(41887));
		foreach (FieldInfo field in m_Fields)
		{
			createSql = string.Concat(createSql, StringTable.Lookup(41896), field.Name, StringTable.Lookup(41898));
		}
		createSql = createSql.TrimEnd(',');
		createSql = createSql + StringTable.Lookup(41801);
		ExecNonQuery(createSql, m_SQLiteConnection);
		string insertSql = string.Concat(StringTable.Lookup(41909), tableName, StringTable.Lookup(41915));
		// Numbered placeholders 1 to n are generated for the n header fields.
		for (int w = 1; w <= m_Fields.Count; w++)
		{
			insertSql = string.Concat(insertSql, StringTable.Lookup(41803), w.ToString(), StringTable.Lookup(41813));
		}
		insertSql = insertSql.TrimEnd(',');
		insertSql = insertSql + StringTable.Lookup(41801);
		SQLiteCommand insertCommand = new SQLiteCommand(insertSql, m_SQLiteConnection);
		int rowID = 1;
		int columnCount = 0;
		while (!cSVReader.EOF)
		{
			string[] values = cSVReader.ReadFields();
			// Parameters are created on the first data row: index 0 holds the row id, and 1..n are
			// sized by that row's value count. Later shorter rows get nulls for the missing
			// columns, and extra values in longer rows are not bound.
			if (rowID == 1)
			{
				insertCommand.Parameters.Add(StringTable.Lookup(41820), DbType.Int32);
				columnCount = values.Length;
				for (int p = 1; p <= values.Length; p++)
				{
					insertCommand.Parameters.Add(StringTable.Lookup(41803) + p.ToString(), DbType.String);
				}
			}
			insertCommand.Parameters[0].Value = rowID;
			for (int v = 1; v <= columnCount; v++)
			{
				if (v > values.Length)
				{
					insertCommand.Parameters[v].Value = null;
					continue;
				}
				// An empty CSV value is stored as NULL rather than as an empty string.
				string value = string.IsNullOrEmpty(values[v - 1]) ? null : values[v - 1];
				insertCommand.Parameters[v].Value = value;
			}
			// A progress heartbeat is sent every 5000 rows, for example at rows 5000 and 10000.
			if (rowID % 5000 == 0)
			{
				Update(StringTable.Lookup(42178), 0, rowID);
			}
			insertCommand.ExecuteNonQuery();
			rowID++;
		}
		transaction.Commit();
		transaction.Dispose();
		insertCommand.Dispose();
		insertCommand = null;
		return rowID;
	}

	private static int ExecNonQuery(string sql, SQLiteConnection connection)
	{
		SQLiteCommand command = new SQLiteCommand(sql, connection);
		int result = command.ExecuteNonQuery();
		command.Dispose();
		command = null;
		return result;
	}

	private static int ExecScalarInt(string sql, SQLiteConnection connection)
	{
		SQLiteCommand command = new SQLiteCommand(sql, connection);
		// SQLite returns integer scalars boxed as Int64, so the value must be unboxed as long
		// before it is narrowed to int.
		int result = (int)(long)command.ExecuteScalar();
		command.Dispose();
		command = null;
		return result;
	}

	/// <summary>
	/// Treats the first CSV record as the header and classifies each column. Known address columns
	/// go to their fields, and some of them get fixed ranks. Other columns that match the sortable
	/// pattern take their trailing digit as rank, and ID-prefixed columns become m_fiImpID.
	/// </summary>
	private void ReadFieldNames(CSVReader reader)
	{
		m_Fields = new List<FieldInfo>();
		m_sortedFields = new List<FieldInfo>();
		int ordinal = 0;
		bool found = false;
		string[] names = reader.ReadFields();
		foreach (string name in names)
		{
			FieldInfo fieldInfo = new FieldInfo(name, ordinal++);
			if (!IsNativeField(fieldInfo, ref found))
			{
				if (IsSortableField(name))
				{
					int rank = -1;
					try
					{
						// The rank comes from the last character, so a name ending in '3' ranks 3.
						// A non-digit ending fails the parse, and the rank is left unchanged.
						char last = name[name.Length - 1];
						rank = int.Parse(last.ToString());
					}
					catch
					{
					}
					if (rank > -1)
					{
						fieldInfo.SelectionRank = rank;
					}
					m_sortedFields.Add(fieldInfo);
				}
				else if (IsIDField(name))
				{
					m_fiImpID = fieldInfo;
				}
			}
			m_Fields.Add(fieldInfo);
		}
		m_sortedFields.Sort(new Comparison<FieldInfo>(SortBySelectionRank));
	}

	/// <summary>
	/// Same classification as the CSV overload, but the column names come from an open data
	/// reader's schema instead of a header row.
	/// </summary>
	private void ReadFieldNames(IDataReader reader)
	{
		m_Fields = new List<FieldInfo>();
		m_sortedFields = new List<FieldInfo>();
		string[] names = new string[reader.FieldCount];
		for (int f = 0; f < reader.FieldCount; f++)
		{
			names[f] = reader.GetName(f);
		}
		int ordinal = 0;
		bool found = false;
		foreach (string name in names)
		{
			FieldInfo fieldInfo = new FieldInfo(name, ordinal++);
			if (!IsNativeField(fieldInfo, ref found))
			{
				if (IsSortableField(name))
				{
					int rank = -1;
					try
					{
						char last = name[name.Length - 1];
						rank = int.Parse(last.ToString());
					}
					catch
					{
					}
					if (rank > -1)
					{
						fieldInfo.SelectionRank = rank;
					}
					m_sortedFields.Add(fieldInfo);
				}
				else if (IsIDField(name))
				{
					m_fiImpID = fieldInfo;
				}
			}
			m_Fields.Add(fieldInfo);
		}
		m_sortedFields.Sort(new Comparison<FieldInfo>(SortBySelectionRank));
	}

	/// <summary>
	/// Returns true and assigns the matching field when the name equals a known column. Locality,
	/// town, county, outcode, PO box and incode also join the sorted list with fixed ranks 5, 6, 7,
	/// 8, 9 and 10.
	/// </summary>
	private bool IsNativeField(FieldInfo fieldInfo, ref bool found)
	{
		string name = fieldInfo.Name;
		if (name == StringTable.Lookup(42687))
		{
			m_fiImpID = fieldInfo;
		}
		else if (name == StringTable.Lookup(42996))
		{
			m_fiOrganisationName = fieldInfo;
		}
		else if (name == StringTable.Lookup(42893))
		{
			m_fiNamedDepartment = fieldInfo;
		}
		else if (name == StringTable.Lookup(42906))
		{
			m_fiSubBuilding = fieldInfo;
		}
		else if (name == StringTable.Lookup(42839))
		{
			m_fiBuildingName = fieldInfo;
		}
		else if (name == StringTable.Lookup(42859))
		{
			m_fiBuildingNumber = fieldInfo;
		}
		else if (name == StringTable.Lookup(42878))
		{
			m_fiHouseName = fieldInfo;
		}
		else if (name == StringTable.Lookup(42766))
		{
			m_fiDepartmentTraditionalFare = fieldInfo;
		}
		else if (name == StringTable.Lookup(42781))
		{
			m_fiDepartmentTraditionalFareDescription = fieldInfo;
		}
		else if (name == StringTable.Lookup(42797))
		{
			m_fiTraditionalFare = fieldInfo;
		}
		else if (name == StringTable.Lookup(42812))
		{
			m_fiTraditionalFareDescription = fieldInfo;
		}
		else if (name == StringTable.Lookup(47219))
		{
			m_fiDoubleDependentLocality = fieldInfo;
			fieldInfo.SelectionRank = 5;
			m_sortedFields.Add(fieldInfo);
		}
		else if (name == StringTable.Lookup(47104))
		{
			m_fiDependentLocality = fieldInfo;
		}
		else if (name == StringTable.Lookup(47497))
		{
			m_fiTown = fieldInfo;
			fieldInfo.SelectionRank = 6;
			m_sortedFields.Add(fieldInfo);
		}
		else if (name == StringTable.Lookup(47693))
		{
			m_fiCounty = fieldInfo;
			fieldInfo.SelectionRank = 7;
			m_sortedFields.Add(fieldInfo);
		}
		else if (name == StringTable.Lookup(47715))
		{
			m_fiOutcode = fieldInfo;
			fieldInfo.SelectionRank = 8;
			m_sortedFields.Add(fieldInfo);
		}
		else if (name == StringTable.Lookup(48064))
		{
			m_fiIncode = fieldInfo;
			fieldInfo.SelectionRank = 10;
			m_sortedFields.Add(fieldInfo);
		}
		else if (name == StringTable.Lookup(48085))
		{
			m_fiPOBox = fieldInfo;
			fieldInfo.SelectionRank = 9;
			m_sortedFields.Add(fieldInfo);
		}
		else if (name == StringTable.Lookup(48089))
		{
			m_fiHouseholds = fieldInfo;
		}
		else
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Upper-cases the name first, so the match ignores case. It matches a prefix, or a second
	/// prefix only when the whole name is two characters long.
	/// </summary>
	private bool IsSortableField(string name)
	{
		name = name.ToUpperInvariant();
		if (name.StartsWith(StringTable.Lookup(34250)))
		{
			return true;
		}
		return name.StartsWith(StringTable.Lookup(34262)) && name.Length == 2;
	}

	private bool IsIDField(string name)
	{
		name = name.ToUpperInvariant();
		return name.StartsWith(StringTable.Lookup(34123));
	}

	/// <summary>
	/// Nulls sort first, then lower SelectionRank. Equal ranks fall back to a culture-aware name
	/// comparison, so ranks 5 and 6 give -1 and two rank-5 fields order by name.
	/// </summary>
	private static int SortBySelectionRank(FieldInfo a, FieldInfo b)
	{
		if (a == null)
		{
			return (b == null) ? 0 : (-1);
		}
		if (b == null)
		{
			return 1;
		}
		int rank = a.SelectionRank;
		int result = rank.CompareTo(b.SelectionRank);
		if (result != 0)
		{
			return result;
		}
		return string.Compare(a.Name, b.Name);
	}

	/// <summary>
	/// Called from worker threads, so the list is locked. Union merges the before-and-after records
	/// without duplicates under their default equality.
	/// </summary>
	private void BatchRecordStats(BatchResults results, List<beforeandafterdata> addressstructure)
	{
		lock (m_BatchResultList)
		{
			m_BatchResultList.Add(results);
			m_beforeandafterdatas = m_beforeandafterdatas.Union(addressstructure).ToList();
		}
	}

	/// <summary>
	/// Runs on m_threadPreload. It preloads the data, marks completion, and sends a -1/-1 heartbeat
	/// that Update passes to subscribers unless the message is the one string-table entry it
	/// filters.
	/// </summary>
	private void IstantiateForLoad()
	{
		Static.Preload();
		lock (this)
		{
			m_Complete = true;
		}
		Update(StringTable.Lookup(34160), -1, -1);
	}
}
