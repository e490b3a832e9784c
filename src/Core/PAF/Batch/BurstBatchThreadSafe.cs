/*
 * Matches input address rows read from a SQLite data reader against a PAF address engine and
 * writes one result row per handled record into an output table through a single reused insert
 * command. There are two modes: the lite mode uses DPSFinder and writes a short row, while the
 * full mode uses BurstFull and writes matched address parts, scores, change flags, a DPS checksum,
 * county alias data and PostZone data. Input comes either from separately mapped columns or from a
 * free-text address built by joining columns, with an optional retry on free text when the
 * field-based match fails. Go uses the engine and insert command built by GoInitialiseBurstTable,
 * so that setup has to run first on the same instance. Abort, Pause and Resume only set flags,
 * which Go checks after each record, and progress goes out through the HeartBeat and RecordStats
 * events.
 */
using System;
using System.Text;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Diagnostics;
using SydaVan.Core.Debugging;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.File;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.PostZone.Indexes.SQLLite;
using SydaVan.Core.Address.Burst.Formatter;
namespace SydaVan.Core.PAF.Batch
{
    public partial class BurstBatchThreadSafe
    {
        /// <summary>The PAF index database this worker opens its engine on.</summary>
        public string IndexDBPath { get; set; }

        /// <summary>
        /// Insert text for lite mode, chosen in GoInitialiseBurstTable when LiteEngineRequired is
        /// set. The output table name fills {0} inside single quotes, and values bind by parameter
        /// name. The \r\n\t runs are only whitespace inside the SQL.
        /// </summary>
        private const string LiteInsertCommand = "insert into '{0}' ([ImpRowID],[ID],[DPS],[ORGDEFAULTDPS],[ORGMATCHSTATE],[CBC], [DPSCHECKSUM]) values \r\n\t\t\t\t\t(@ImpRowID,  @ID, @DPS,@ORGDEFAULTDPS,@ORGMATCHSTATE, @CBC, @DPSCHECKSUM)";
        /// <summary>
        /// Insert text for full mode. GoSave and GoSavePostZone add the values for its parameters
        /// on each row: address parts, keystroke and weighted scores, change flags, DPS checksum
        /// and check character, county alias columns and the thirteen PZ columns.
        /// </summary>
        private const string FullInsertCommand = "insert into '{0}' \r\n\t\t\t\t\t\t\t([ImpRowID],[ID],[Org],[Dept], [SubBuilding], [BuildingName], [BuildingNumber], [DeptTFare], \r\n\t\t\t\t\t\t\t[DeptTFareDesc], [TFare], [TFareDesc], [DDLocality] , \r\n\t\t\t\t\t\t\t[DLocality] , [Town] , [Outcode] , [Incode] , [POBox] , \r\n\t\t\t\t\t\t\t[Households] , [DPS] , [ConcatType] , [SmallUser] ,\r\n\t\t\t\t\t\t\tPostCodeType , UDPRN, KeyStrokeScore , WeightedScore ,\r\n\t\t\t\t\t\t\tOrgScore , BuildingScore , TFareScore , TownScore , \r\n\t\t\t\t\t\t\tPostCodeScore , topscore , bottomscore, \r\n\t\t\t\t\t\t\tDeducedCountry, Overseas, IncomingPostcodeStatus, MatchStatus, TFareChanged, \r\n\t\t\t\t\t\t\tAddressChanged, TownChanged, PostcodeChanged, HouseChanged, FlatChanged, BuildingChanged, OrganisationChanged,\r\n\t\t\t\t\t\t\ttimems,[CBC], [DPSCHECKSUM], AliasUsed, FormerPostalCounty, TraditionalCounty, AdministrativeCounty, \r\n\t\t\t\t\t\t\tPZIntroductionDate, PZGridN, PZGridE, PZGridStatus, PZGridStatusCode, PZCountryCode, PZCountyCode, PZDistrictCode, \r\n\t\t\t\t\t\t\tPZNHSCode, PZNHSRegion, PZUserType, PZWardCode, PZWardStatus) values \r\n\t\t\t\t\t\t\t(@ImpRowID,  @ID, @ORG,@Dept, @SubBuilding, @BuildingName, @BuildingNumber, @DeptTFare, \r\n\t\t\t\t\t\t\t@DeptTFareDesc, @TFare, @TFareDesc, @DDLocality, \r\n\t\t\t\t\t\t\t@DLocality,  @Town, @Outcode, @Incode, @POBox, \r\n\t\t\t\t\t\t\t@Households, @DPS, @ConcatType, @SmallUser,\r\n\t\t\t\t\t\t\t@PostCodeType, @UDPRN, @KeyStrokeScore, @WeightedScore,\r\n\t\t\t\t\t\t\t@OrgScore, @BuildingScore, @TFareScore, @TownScore, \r\n\t\t\t\t\t\t\t@PostCodeScore, @topscore, @bottomscore, \r\n\t\t\t\t\t\t\t@DeducedCountry, @Overseas, @IncomingPostcodeStatus, @MatchStatus, @TFareChanged, \r\n\t\t\t\t\t\t\t@AddressChanged, @TownChanged, @PostcodeChanged, @HouseChanged, @FlatChanged, @BuildingChanged, @OrganisationChanged,\r\n\t\t\t\t\t\t\t@timems,@CBC, @DPSCHECKSUM, @AliasUsed, @FormerPostalCounty, @TraditionalCounty, @AdministrativeCounty,\r\n\t\t\t\t\t\t\t@PZIntroductionDate, @PZGridN, @PZGridE, @PZGridStatus, @PZGridStatusCode, @PZCountryCode, @PZCountyCode, @PZDistrictCode, \r\n\t\t\t\t\t\t\t@PZNHSCode, @PZNHSRegion, @PZUserType, @PZWardCode, @PZWardStatus)";

        /// <summary>
        /// Go raises this once per row read, before matching starts, so the value includes rows
        /// whose matching later throws.
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// Go sets this to true only after the loop ends and the command is disposed. If Go's outer
        /// catch runs, it stays false.
        /// </summary>
        public bool Finished { get; set; }
        /// <summary>
        /// Raised once at the end of Go with the job totals and up to ten before/after samples. It
        /// is also raised when the loop stops early on abort.
        /// </summary>
        public event RecordStatsHandler RecordStats;
        /// <summary>
        /// Go calls this through DoHeartBeat every 100 records and on abort, pause and resume.
        /// While paused, it is also called once a second with a null message and -1 values.
        /// </summary>
        public event HeartBeatHandler HeartBeat;
        /// <summary>
        /// Pause and Resume set this under lock(this). Go polls it after each record and waits in
        /// one-second sleeps while it is true.
        /// </summary>
        private bool PauseRequested = false;
        /// <summary>
        /// Abort sets this under lock(this). Go checks it after the current record has been saved,
        /// then leaves the loop.
        /// </summary>
        private bool AbortRequested = false;
        /// <summary>
        /// Copied from PAFSettings.IncludeUDPRN in GoInitialiseBurstTable. When it is true, GoSave
        /// looks the matched UDPRN up in Resources.Static.UDPRN instead of writing null.
        /// </summary>
        private bool DBPAF = false;
        private bool UseCaching = false;
        /// <summary>
        /// When true, Go builds the match from the separately mapped columns, not from the joined
        /// free-text address.
        /// </summary>
        private bool UseFieldInput = false;
        /// <summary>
        /// When true, a field-based match that gives no DPS (lite) or fails IsResultValid (full) is
        /// retried on the free-text address and company. In full mode this flag also makes Go try
        /// the field route first.
        /// </summary>
        private bool UseBackupEngineOnFailure = false;

        /// <summary>
        /// Single, None and Multi are reset at the start of Go. The full path counts them by the
        /// number of results: 0, 1, or more. None also counts rows whose processing threw, in both
        /// modes.
        /// </summary>
        public int Single = 0;
        public int None = 0;
        public int Multi = 0;
        /// <summary>
        /// Used as the BatchResults key, as the ThreadID in heartbeats and as the PAFEngine Tag.
        /// </summary>
        public int JobID = 0;

        /// <summary>
        /// Signature of the RecordStats event: job totals plus the sampled records whose address
        /// changed.
        /// </summary>
        public delegate void RecordStatsHandler(BatchResults recordStatistics, List<beforeandafterdata> recordSamples);
        /// <summary>
        /// Signature of the heartbeat callback. The pause keep-alive passes a null message with -1
        /// for ThreadID and count.
        /// </summary>
        public delegate void HeartBeatHandler(string Message, int ThreadID, int count);

        /// <summary>
        /// Builds a worker with one FieldInfo for each address part. The company column feeds both
        /// NameInformation and CompanyInformation, and the department column feeds
        /// OrganisationInformation. A null FieldInfo makes ExtractName return null for that part.
        /// </summary>
        public BurstBatchThreadSafe(
            int jobID,
            SQLiteDataReader reader,
            string indexDBPath,
            List<FieldInfo> fieldInfoList,
            List<FieldInfo> addressInfoList,
            FieldInfo companyInformation,
            FieldInfo deptInformation,
            FieldInfo buildingInformation,
            FieldInfo BNumInformation,
            FieldInfo SBuildingInformation,
            FieldInfo FloorInformation,
            FieldInfo FloorIdentInformation,
            FieldInfo BlockInformation,
            FieldInfo BlockIdentInformation,
            FieldInfo DeptTFareInformation,
            FieldInfo DeptTFareDescInformation,
            FieldInfo TfareInformation,
            FieldInfo TFareDescInformation,
            FieldInfo DDLocalityInformation,
            FieldInfo DLocalityInformation,
            FieldInfo TownInformation,
            FieldInfo OutcodeInformation,
            FieldInfo IncodeInformation,
            FieldInfo POboxInformation,
            SQLiteConnection SQLConn,
            Settings PAFsettings,
            HeartBeatHandler heartBeat,
            bool lite = false,
            bool liteUseFullAddressBurstMethod = false,
            string outputTable = "Results"
            )
        {
            this.Finished = false;
            this.Count = 0;
            this.AbortRequested = false;
            this.PauseRequested = false;
            // Stored only. Go's branches depend on LiteEngineRequired, UseFieldInput and
            // UseBackupEngineOnFailure.
            this.liteUseFullAddressBurstMethod = liteUseFullAddressBurstMethod;
            this.JobID = jobID;
            this.reader = reader;
            this.AddressInfoList = addressInfoList;
            // NameInformation is the column ExtractCompany reads as the company for free-text
            // matching, and the first argument of the field-based constructors.
            this.NameInformation = companyInformation;
            this.CompanyInformation = companyInformation;
            this.BuildingInformation = buildingInformation;
            // The department column goes into OrganisationInformation, which becomes the second
            // argument of the field-based BurstFull.
            this.OrganisationInformation = deptInformation;
            this.FloorInformation = FloorInformation;
            this.FloorIdentInformation = FloorIdentInformation;
            this.BlockInformation = BlockInformation;
            this.BlockIdentInformation = BlockIdentInformation;
            this.DeptTFareInformation = DeptTFareInformation;
            this.DeptTFareDescInformation = DeptTFareDescInformation;
            this.BNumberInformation = BNumInformation;
            this.SBuildingInformation = SBuildingInformation;
            this.TFareInformation = TfareInformation;
            this.TFareDescInformation = TFareDescInformation;
            this.DDLocalityInformation = DDLocalityInformation;
            this.DLocalityInformation = DLocalityInformation;
            this.TownInformation = TownInformation;
            this.OutcodeInformation = OutcodeInformation;
            this.IncodeInformation = IncodeInformation;
            this.POBoxInformation = POboxInformation;
            this.PAFSettings = PAFsettings;
            this.IndexDBPath = indexDBPath;
            this.SQLConn = SQLConn;
            this.HeartBeat = heartBeat;
            this.OutputTable = outputTable;
            this.LiteEngineRequired = lite;
            // Styling(true) is built here and passed to every DPSFinder call.
            // GoInitialiseBurstTable rebuilds it.
            this._styling = new Styling(true);
            // With both lists null there is no free text to fall back on, so only fields are used.
            // Otherwise fallback mode is set, and AddressInfoList supplies the free text for the
            // retry. In full mode the fields are still tried first.
            if (fieldInfoList == null && addressInfoList == null)
            {
                this.UseFieldInput = true;
            }
            else
            {
                // UseFieldInput stays false here. In lite mode this means Go goes straight to
                // free-text DPSFinder. In full mode, Go's check of either flag still sends it down
                // the field route first.
                this.UseBackupEngineOnFailure = true;
            }
        }
        /// <summary>
        /// Variant without address lists or floor and block columns. Those FieldInfos stay null, so
        /// the full route passes null for them. AddressInfoList is null, so CreateAddress returns
        /// null. Matching is always field-based with no fallback.
        /// </summary>
        public BurstBatchThreadSafe(
            int jobID,
            SQLiteDataReader reader,
            string indexDBPath,
            FieldInfo companyInformation,
            FieldInfo deptInformation,
            FieldInfo buildingInformation,
            FieldInfo BNumInformation,
            FieldInfo SBuildingInformation,
            FieldInfo DeptTFareInformation,
            FieldInfo DeptTFareDescInformation,
            FieldInfo TfareInformation,
            FieldInfo TFareDescInformation,
            FieldInfo DDLocalityInformation,
            FieldInfo DLocalityInformation,
            FieldInfo TownInformation,
            FieldInfo OutcodeInformation,
            FieldInfo IncodeInformation,
            FieldInfo POboxInformation,
            SQLiteConnection SQLConn,
            Settings PAFSettings,
            HeartBeatHandler heartBeat,
            bool lite = false,
            bool liteUseFullAddressBurstMethod = false,
            string outputTable = "Results"
            )
        {
            this.Finished = false;
            this.Count = 0;
            this.AbortRequested = false;
            this.PauseRequested = false;
            this.liteUseFullAddressBurstMethod = liteUseFullAddressBurstMethod;
            this.JobID = jobID;
            this.reader = reader;
            this.NameInformation = companyInformation;
            this.CompanyInformation = companyInformation;
            this.BuildingInformation = buildingInformation;
            this.OrganisationInformation = deptInformation;
            this.DeptTFareInformation = DeptTFareInformation;
            this.DeptTFareDescInformation = DeptTFareDescInformation;
            this.BNumberInformation = BNumInformation;
            this.SBuildingInformation = SBuildingInformation;
            this.TFareInformation = TfareInformation;
            this.TFareDescInformation = TFareDescInformation;
            this.DDLocalityInformation = DDLocalityInformation;
            this.DLocalityInformation = DLocalityInformation;
            this.TownInformation = TownInformation;
            this.OutcodeInformation = OutcodeInformation;
            this.IncodeInformation = IncodeInformation;
            this.POBoxInformation = POboxInformation;
            this.PAFSettings = PAFSettings;
            this.IndexDBPath = indexDBPath;
            this.SQLConn = SQLConn;
            this.HeartBeat = heartBeat;
            this.OutputTable = outputTable;
            this.LiteEngineRequired = lite;
            this._styling = new Styling(true);
            // Set unconditionally because this variant has no free-text address to match on.
            this.UseFieldInput = true;
        }
        /// <summary>
        /// Free-text variant. Every per-part FieldInfo is null, and neither input flag is set, so
        /// Go always matches the joined AddressInfoList columns plus the company column.
        /// CompanyInformation and the floor and block fields are left at their defaults.
        /// </summary>
        public BurstBatchThreadSafe(
            int jobID,
            SQLiteDataReader reader,
            string indexDBPath,
            List<FieldInfo> fieldInfoList,
            List<FieldInfo> addressInfoList,
            FieldInfo companyInformation,
            SQLiteConnection SQLConn,
            Settings PAFSettings,
            HeartBeatHandler heartBeat,
            bool lite = false,
            bool liteUseFullAddressBurstMethod = false,
            string outputTable = "Results"
            )
        {
            this.Finished = false;
            this.Count = 0;
            this.AbortRequested = false;
            this.PauseRequested = false;
            this.liteUseFullAddressBurstMethod = liteUseFullAddressBurstMethod;
            this.JobID = jobID;
            this.reader = reader;
            this.FieldInfoList = fieldInfoList;
            this.AddressInfoList = addressInfoList;
            this.NameInformation = companyInformation;
            // Nulled explicitly so no field-based route can read a column in this mode.
            this.BuildingInformation = null;
            this.OrganisationInformation = null;
            this.DeptTFareInformation = null;
            this.DeptTFareDescInformation = null;
            this.BNumberInformation = null;
            this.SBuildingInformation = null;
            this.TFareInformation = null;
            this.TFareDescInformation = null;
            this.DDLocalityInformation = null;
            this.DLocalityInformation = null;
            this.TownInformation = null;
            this.OutcodeInformation = null;
            this.IncodeInformation = null;
            this.POBoxInformation = null;
            this.PAFSettings = PAFSettings;
            this.IndexDBPath = indexDBPath;
            this.SQLConn = SQLConn;
            this.HeartBeat = heartBeat;
            this.OutputTable = outputTable;
            this.LiteEngineRequired = lite;
            this._styling = new Styling(true);
        }

        /// <summary>
        /// Runs the batch on the calling thread. It reads every row, matches it in lite or full
        /// mode, saves the result with the shared insert command, tracks totals and samples, and
        /// handles heartbeat, abort and pause. When the loop ends it raises RecordStats, disposes
        /// the command and sets Finished.
        /// </summary>
        public void Go()
        {
            try
            {
                // Totals for this job, filled by RecordStats for each row and handed to the
                // RecordStats event at the end.
                BatchResults recordStatistics = new BatchResults(this.JobID);

                // Capacity 10 matches the sample limit checked below.
                List<beforeandafterdata> recordSamples = new List<beforeandafterdata>(10);
                DPSFinder finder = null;

                // Times each row's match in milliseconds. The difference between readings before
                // and after the match becomes @timems.
                NanoStopwatch stp = new NanoStopwatch();

                this.Single = 0;
                this.None = 0;
                this.Multi = 0;

                string AddressInput;
                string Company;

                int count = 0;
                stp.Start();
                // The reader is forward-only. The loop ends at the last row or on abort.
                while (this.reader.Read())
                {
                    // The public Count goes up here, and the local count below drives the
                    // heartbeat interval.
                    int tc = this.Count;
                    this.Count = tc + 1;

                    // The free text and company are read for every row, even in field mode, so the
                    // fallback has them ready without going back to the reader.
                    AddressInput = this.CreateAddress(this.reader);
                    Company = this.ExtractCompany(this.reader);
                    // Column 0 must hold an integer row key. It is read as Int64 and cast to int
                    // for saving.
                    long recordID = this.reader.GetInt64(0);

                    long transformStart;

                    try
                    {
                        // Read before the match, so @timems covers the engine work and the
                        // fallback.
                        transformStart = stp.ElapsedMilliseconds;
                        BurstFull addressBursted = null;
                        PostZoneItem postZoneItem = null;
                        // Lite mode only finds a DPS and writes the short row. Full mode writes
                        // the full parsed address.
                        if (this.LiteEngineRequired)
                        {
                            // Field route for lite mode: name, building number, building,
                            // sub-building, outcode, incode and PO box.
                            if (this.UseFieldInput)
                            {
                                finder = new DPSFinder(
                                    this.ExtractName(this.reader, this.NameInformation),
                                    this.ExtractName(this.reader, this.BNumberInformation),
                                    this.ExtractName(this.reader, this.BuildingInformation),
                                    this.ExtractName(this.reader, this.SBuildingInformation),
                                    this.ExtractName(this.reader, this.OutcodeInformation),
                                    this.ExtractName(this.reader, this.IncodeInformation),
                                    this.ExtractName(this.reader, this.POBoxInformation),
                                    (SydaVan.Core.PAF.Settings)this.PAFSettings,
                                    this._styling,
                                    this.PAFEngine);
                                // A null or empty DPS counts as failure and triggers the free-text
                                // retry. That retry only runs when free text exists, meaning the
                                // first constructor was used with a list.
                                if (this.UseBackupEngineOnFailure && string.IsNullOrEmpty(finder.DPS))
                                {
                                    finder = new DPSFinder(AddressInput, Company, (SydaVan.Core.PAF.Settings)this.PAFSettings, this._styling, this.PAFEngine, false);
                                }
                            }
                            else
                            {
                                finder = new DPSFinder(AddressInput, Company, (SydaVan.Core.PAF.Settings)this.PAFSettings, this._styling, this.PAFEngine, false);
                            }
                            // Records the finder's statistics. Single, None and Multi are not
                            // touched on the lite path.
                            recordStatistics.RecordStats(finder);
                            // A DPSFinder exception here, or inside the constructor, goes to the
                            // per-record catch, so that row gets no output row.
                            this.SaveAddress((int)recordID, finder);
                        }
                        else
                        {
                            // Stays null on success. If BurstFull throws, it holds the exception
                            // text, and GoSave writes that text as MatchStatus.
                            string matchType = null;
                            try
                            {
                                // Runs when either flag is set. In fallback mode the columns are
                                // tried first and the free text only if the result is invalid.
                                if (this.UseFieldInput || this.UseBackupEngineOnFailure)
                                {
                                    string buildingNumber = this.ExtractName(this.reader, this.BNumberInformation);
                                    addressBursted = new BurstFull(
                                        this.ExtractName(this.reader, this.NameInformation),
                                        this.ExtractName(this.reader, this.OrganisationInformation),
                                        this.ExtractName(this.reader, this.SBuildingInformation),
                                        this.ExtractName(this.reader, this.BuildingInformation),
                                        buildingNumber,
                                        this.ExtractName(this.reader, this.FloorInformation),
                                        this.ExtractName(this.reader, this.FloorIdentInformation),
                                        this.ExtractName(this.reader, this.BlockInformation),
                                        this.ExtractName(this.reader, this.BlockIdentInformation),
                                        this.ExtractName(this.reader, this.DeptTFareInformation),
                                        this.ExtractName(this.reader, this.DeptTFareDescInformation),
                                        this.ExtractName(this.reader, this.TFareInformation),
                                        this.ExtractName(this.reader, this.TFareDescInformation),
                                        this.ExtractName(this.reader, this.DDLocalityInformation),
                                        this.ExtractName(this.reader, this.DLocalityInformation),
                                        this.ExtractName(this.reader, this.TownInformation),
                                        null,
                                        this.ExtractName(this.reader, this.OutcodeInformation),
                                        this.ExtractName(this.reader, this.IncodeInformation),
                                        this.ExtractName(this.reader, this.POBoxInformation),
                                        10000,
                                        (SydaVan.Core.PAF.Settings)this.PAFSettings,
                                        null,
                                        false,
                                        true,
                                        this.PAFEngine);
                                    // IsResultValid(-1, null) decides whether the column-based
                                    // result is kept. If the free-text retry throws, the
                                    // assignment never happens, so the column-based result is what
                                    // gets saved.
                                    if (this.UseBackupEngineOnFailure && !addressBursted.IsResultValid(-1, null))
                                    {
                                        addressBursted = new BurstFull(Company, AddressInput, 10000, (SydaVan.Core.PAF.Settings)this.PAFSettings, null, false, this.PAFEngine);
                                    }
                                }
                                else
                                {
                                    // Free-text only: company plus the joined address, with the
                                    // same limit of 10000 and the same engine.
                                    addressBursted = new BurstFull(Company, AddressInput, 10000, (SydaVan.Core.PAF.Settings)this.PAFSettings, null, false, this.PAFEngine);
                                }
                            }
                            catch (System.Exception exc)
                            {
                                // A failed match is counted under both exception totals. The row
                                // is still saved below, with a null burst and the exception text.
                                recordStatistics.TotalExceptions++;
                                recordStatistics.ExceptionsTotal++;
                                matchType = exc.ToString();
                            }

                            // Measured after the catch, so a failed attempt's time is also
                            // recorded. For example, start 1200 and end 1235 give @timems 35.
                            long transformEnd = stp.ElapsedMilliseconds;

                            // Null when BurstFull threw, which sends the row down the branch that
                            // saves the exception text.
                            List<FullAddress> addresses = addressBursted == null ? null : addressBursted.Results;
                            if (addresses != null)
                            {
                                postZoneItem = null;
                                // Zero results counts as None, one as Single, and two or more as
                                // Multi.
                                switch (addresses.Count)
                                {
                                    case 0:
                                        None++;
                                        break;
                                    case 1:
                                        Single++;
                                        // PostZone data is looked up only for a single result and
                                        // only when the PostZone index is loaded. The lookup key
                                        // is the outcode and incode pair.
                                        if (Resources.Static.PostZone != null) postZoneItem = Resources.Static.PostZone.Get(new string[] { addressBursted.Results[0].Outcode, addressBursted.Results[0].Incode });
                                        break;
                                    default:
                                        Multi++;
                                        break;
                                }

                                // Passes null PostZone data for zero or several results, so the PZ
                                // columns are written as null.
                                this.GoSaveData((int)recordID, addressBursted, (transformEnd - transformStart), matchType, postZoneItem);
                            }
                            else
                            {
                                // No burst object exists, so GoSave writes the key, the timing and
                                // the exception text with nulls elsewhere.
                                None++;
                                this.GoSaveData((int)recordID, addressBursted, (transformEnd - transformStart), matchType, null);
                            }

                            // Called for every full-mode row, including rows where addressBursted
                            // is null.
                            recordStatistics.RecordStats(addressBursted);

                            // Keeps at most ten samples, taken in read order, and only from rows
                            // with at least one result.
                            if (recordSamples.Count < 10 && addressBursted != null && addressBursted.Results != null && addressBursted.Results.Count > 0)
                            {
                                ReturnAddress selectedAddress = addressBursted.GetPAFedAddress();
                                if (selectedAddress != null)
                                {
                                    AddressScorer dpsDetail = (AddressScorer)selectedAddress.Score;
                                    // Only addresses whose score reports a change are sampled, so
                                    // unchanged matches never fill the ten slots.
                                    if (dpsDetail.AddressChanged != Core.PAF.Score.ChangeState.UnChanged)
                                    {
                                        recordSamples.Add(new beforeandafterdata(addressBursted, (int)recordID));
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Exception exception)
                    {
                        // Per-record failure: the error is traced, counted as None, and the loop
                        // goes on with the next row. On the lite path nothing is written for this
                        // row.
                        System.Diagnostics.Trace.WriteLine(exception.ToString());
                        None++;
                    }

                    // The local count follows Count, but only this one drives the heartbeat.
                    count++;
                    // A heartbeat goes out at counts 100, 200, 300 and so on. A count of 150 sends
                    // none.
                    int remainder = count % 100;
                    if (remainder == 0)
                    {
                        DoHeartBeat("Save Index", this.JobID, count);
                    }

                    // Checked after the current row is saved, so abort never leaves a half-written
                    // row. RecordStats is still raised after the break.
                    if (this.AbortRequested)
                    {
                        DoHeartBeat(PayloadLoader.GetString(16474), this.JobID, count);
                        break;
                    }

                    // Sends one "Paused" beat, then a keep-alive beat with null, -1, -1 each
                    // second until Resume clears the flag, then sends "Resuming".
                    if (this.PauseRequested)
                    {
                        DoHeartBeat("Paused", this.JobID, count);
                        while (this.PauseRequested)
                        {
                            DoHeartBeat(null, -1, -1);
                            System.Threading.Thread.Sleep(1000);
                        }

                        DoHeartBeat("Resuming", this.JobID, count);
                    }
                }

                // Raised only when a handler is attached.
                if (this.RecordStats != null) this.RecordStats(recordStatistics, recordSamples);

                // Reached only after a normal end of the loop or an abort. The command cannot be
                // reused afterwards.
                this.dbCommand.Dispose();

                this.Finished = true;

            }
            catch (System.Exception exception)
            {
                // Any failure outside the per-record catch ends the batch. It is traced,
                // RecordStats is not raised, and Finished stays false.
                System.Diagnostics.Trace.WriteLine(exception.ToString());

            }

        }


        /// <summary>
        /// Only requests a stop. Go finishes the current row before leaving the loop.
        /// </summary>
        public void Abort()
        {
            // Locks the instance itself, as Pause and Resume do.
            lock (this)
            {
                this.AbortRequested = true;
            }
        }

        /// <summary>
        /// Go sees this after the current row and stays in its one-second wait loop until Resume is
        /// called.
        /// </summary>
        public void Pause()
        {
            lock (this)
            {
                this.PauseRequested = true;
            }
        }

        /// <summary>
        /// Clears the flag, so Go's wait loop exits within about one second.
        /// </summary>
        public void Resume()
        {
            lock (this)
            {
                this.PauseRequested = false;
            }
        }


        /// <summary>
        /// Prepares the instance for Go. It resets the counters and flags, copies the UDPRN and
        /// PostZone settings, opens the PAF engine on IndexDBPath and builds the insert command for
        /// the chosen mode on SQLConn.
        /// </summary>
        private void GoInitialiseBurstTable(string selectedStyle)
        {
            this.Count = 0;
            this.Finished = false;
            this.AbortRequested = false;
            this.PauseRequested = false;
            this._styling = new Styling(true);
            // Makes GoSave fill @UDPRN from the UDPRN resource.
            this.DBPAF = this.PAFSettings.IncludeUDPRN;
            this.UseCaching = this.PAFSettings.IncludePostZone;

            SydaVan.Core.PAF.Settings X = (SydaVan.Core.PAF.Settings)this.PAFSettings;

            // Opens the engine on IndexDBPath with LiteEngineRequired passed through. The same
            // engine serves every row in Go.
            this.PAFEngine = new PAFEngine(this.IndexDBPath, null, X, true, this.LiteEngineRequired, false, null, null, null, null, null);
            this.PAFEngine.Tag = this.JobID;

            // Doubles any single quote so the name stays inside the quoted '{0}'. For example,
            // Results'X becomes Results''X. A null name becomes an empty string.
            string tableName = (this.OutputTable ?? string.Empty).Replace("'", "''");
            // The lite and full insert texts bind different parameter sets, so this choice must
            // match the branch Go takes.
            if (this.LiteEngineRequired)
            {
                this.dbCommand = new SQLiteCommand(string.Format(LiteInsertCommand, tableName), this.SQLConn);
            }
            else
            {
                this.dbCommand = new SQLiteCommand(string.Format(FullInsertCommand, tableName), this.SQLConn);
            }
        }

        /// <summary>
        /// Joins the columns in AddressInfoList into one free-text address. It returns null when
        /// there is no list, and an empty string when every column is empty.
        /// </summary>
        private string CreateAddress(SQLiteDataReader reader)
        {
            if (this.AddressInfoList == null) return null;
            StringBuilder stringBuilder = new StringBuilder(150);
            foreach (FieldInfo Info in this.AddressInfoList)
            {
                // A database null reads as DBNull, whose text is empty, so that column is skipped.
                string value = reader[Info.Ordinal].ToString();
                if (value.Length > 0)
                {
                    // A space goes before every value, so the result starts with a space. For
                    // example, "1 High St" and "Town" give " 1 High St Town". Values are not
                    // trimmed.
                    stringBuilder.Append(" ");
                    stringBuilder.Append(reader[Info.Ordinal]);
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// The company is read through NameInformation, which the field-based constructors set from
        /// the company column.
        /// </summary>
        private string ExtractCompany(SQLiteDataReader reader)
        {
            return this.ExtractName(reader, this.NameInformation);
        }

        /// <summary>
        /// The debugger steps over this helper.
        /// </summary>
        [DebuggerHidden]
        private string ExtractName(SQLiteDataReader reader, FieldInfo Information)
        {
            // A null FieldInfo gives null rather than an empty string. A database null gives an
            // empty string after Trim.
            return (Information != null) ? reader[Information.Ordinal].ToString().Trim() : null;
        }

        /// <summary>
        /// Skips the call when no heartbeat handler is attached.
        /// </summary>
        private void DoHeartBeat(string Message, int ThreadID, int count)
        {
            if (this.HeartBeat != null)
            {
                this.HeartBeat(Message, ThreadID, count);
            }
        }

        /// <summary>
        /// Writes the lite result for one row from a DPSFinder. It binds the match state, the first
        /// result's UDPRN, the partial flag, the organisation default DPS, the key and the DPS,
        /// then runs the insert.
        /// </summary>
        private void SaveAddress(int key, DPSFinder finder)
        {
            try
            {
                // The command is shared across rows, so the previous row's parameters are removed
                // first.
                this.dbCommand.Parameters.Clear();
                string DPS = finder.DPS;

                this.dbCommand.Parameters.AddWithValue("@State", finder.MatchStatus.ToString());
                // Uses the first result's UDPRN, or 0 when there are no results.
                this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(32575), finder.PAFBurst.Results.Count > 0 ? finder.PAFBurst.Results[0].UDPRN : 0);

                // Written as the text of the bool.
                bool Partial = finder.PAFBurst.MatchStatus == BurstBase.MatchState.Partial;
                this.dbCommand.Parameters.AddWithValue("@Partial", Partial.ToString());

                this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(32510), null);
                this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(32498), finder.OrganisationDefaultDPS);
                this.dbCommand.Parameters.AddWithValue("@ID", key);
                this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(32475), DPS);
            }
            catch (DPSFinderException)
            {
                // When reading the finder throws DPSFinderException, the row is still written as
                // NoMatch, with Partial "False" and null DPS and UDPRN.
                this.dbCommand.Parameters.Clear();
                this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(32575), null);
                this.dbCommand.Parameters.AddWithValue("@ID", key);
                this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(32498), null);
                this.dbCommand.Parameters.AddWithValue("@State", DPSFinder.MatchState.NoMatch.ToString());

                bool Partial = false;
                this.dbCommand.Parameters.AddWithValue("@Partial", Partial.ToString());

                this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(32510), null);
                this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(32475), null);
            }
            // Runs after either branch. Any other exception goes up to Go's per-record catch with
            // nothing written.
            this.dbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes one row from a BurstBase result. Lite mode binds the key, UDPRN and delivery
        /// point suffix of the first result, or nulls when there is none. Full mode delegates the
        /// parameters to GoSave, then runs the insert.
        /// </summary>
        private void GoSaveData(int key, BurstBase record, long time, string exceptionString, PostZoneItem postZoneItem = null)
        {
            // Clears the previous row's parameters from the shared command.
            this.dbCommand.Parameters.Clear();

            // A null burst, null results or an empty result list all count as no match.
            if (record == null || record.Results == null || record.Results.Count == 0)
            {
                if (this.LiteEngineRequired)
                {
                    this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(25051), key);
                    this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(24998), null);
                    this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(24976), null);
                }
                else
                {
                    GoSave(record, null, key, time, this.dbCommand, exceptionString, null);
                }
            }
            else
            {
                if (this.LiteEngineRequired)
                {
                    this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(25051), key);
                    // Only the first result is written in lite mode, even when there are several.
                    FullAddress fullAddress = record.Results[0];
                    this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(24998), fullAddress.UDPRN);
                    this.dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(24976), fullAddress.DeliveryPointSuffix);
                }
                else
                {
                    // Full mode assumes the burst is a BurstFull. GetPAFedAddress picks the
                    // address to write. A null pick sends GoSave to its unmatched branch.
                    ReturnAddress returnAddress = ((BurstFull)record).GetPAFedAddress();
                    GoSave(record, returnAddress, key, time, this.dbCommand, exceptionString, postZoneItem);
                }
            }

            // One insert per call, whether matched or not.
            this.dbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds every full-row parameter except the PZ values, which GoSavePostZone adds last. One
        /// branch handles no chosen address and writes mostly nulls. The other copies the chosen
        /// address, its scores and flags, and the computed DPS checksum.
        /// </summary>
        private void GoSave(BurstBase addressBursted, ReturnAddress returnRecord, int key, long time, SQLiteCommand dbCommand, string exceptionString, PostZoneItem postZoneItem = null)
        {
            // Either the match threw (null burst) or no address was chosen.
            if ((addressBursted == null) || (returnRecord == null))
            {
                dbCommand.Parameters.AddWithValue("@ImpRowID", key);
                dbCommand.Parameters.AddWithValue("@ID", null);
                dbCommand.Parameters.AddWithValue("@Org", null);
                dbCommand.Parameters.AddWithValue("@Dept", null);
                dbCommand.Parameters.AddWithValue("@SubBuilding", null);
                dbCommand.Parameters.AddWithValue("@BuildingName", null);
                dbCommand.Parameters.AddWithValue("@BuildingNumber", null);
                dbCommand.Parameters.AddWithValue("@DeptTFare", null);
                dbCommand.Parameters.AddWithValue("@DeptTFareDesc", null);
                dbCommand.Parameters.AddWithValue("@TFare", null);
                dbCommand.Parameters.AddWithValue("@TFareDesc", null);
                dbCommand.Parameters.AddWithValue("@DDLocality", null);
                dbCommand.Parameters.AddWithValue("@DLocality", null);
                dbCommand.Parameters.AddWithValue("@Town", null);
                dbCommand.Parameters.AddWithValue("@Outcode", null);
                dbCommand.Parameters.AddWithValue("@Incode", null);
                dbCommand.Parameters.AddWithValue("@POBox", null);
                dbCommand.Parameters.AddWithValue("@Households", null);
                dbCommand.Parameters.AddWithValue("@ConcatType", null);
                dbCommand.Parameters.AddWithValue("@SmallUser", null);
                dbCommand.Parameters.AddWithValue("@PostCodeType", null);
                dbCommand.Parameters.AddWithValue("@UDPRN", null);
                dbCommand.Parameters.AddWithValue("@KeyStrokeScore", null);
                dbCommand.Parameters.AddWithValue("@WeightedScore", null);
                dbCommand.Parameters.AddWithValue("@OrgScore", null);
                dbCommand.Parameters.AddWithValue("@BuildingScore", null);
                dbCommand.Parameters.AddWithValue("@TFareScore", null);
                dbCommand.Parameters.AddWithValue("@TownScore", null);
                dbCommand.Parameters.AddWithValue("@PostCodeScore", null);
                dbCommand.Parameters.AddWithValue("@topscore", null);
                dbCommand.Parameters.AddWithValue("@bottomscore", null);
                // The timing is kept even for failed rows.
                dbCommand.Parameters.AddWithValue("@timems", time);
                dbCommand.Parameters.AddWithValue("@AliasUsed", null);
                dbCommand.Parameters.AddWithValue("@FormerPostalCounty", null);
                dbCommand.Parameters.AddWithValue("@TraditionalCounty", null);
                dbCommand.Parameters.AddWithValue("@AdministrativeCounty", null);

                // A null burst means BurstFull threw, so only the exception text is informative.
                if (addressBursted == null)
                {
                    dbCommand.Parameters.AddWithValue("@DPS", null);
                    dbCommand.Parameters.AddWithValue("@DPSCHECKSUM", null);
                    dbCommand.Parameters.AddWithValue("@CBC", null);
                    dbCommand.Parameters.AddWithValue("@DeducedCountry", null);
                    dbCommand.Parameters.AddWithValue("@Overseas", null);
                    dbCommand.Parameters.AddWithValue("@IncomingPostcodeStatus", null);
                    // Holds the exception text, or the fixed message when none was captured.
                    dbCommand.Parameters.AddWithValue("@MatchStatus", exceptionString == null ? "No exception reported" : exceptionString);
                    dbCommand.Parameters.AddWithValue("@TFareChanged", null);
                    dbCommand.Parameters.AddWithValue("@AddressChanged", null);
                    dbCommand.Parameters.AddWithValue("@TownChanged", null);
                    dbCommand.Parameters.AddWithValue("@PostcodeChanged", null);
                    dbCommand.Parameters.AddWithValue("@HouseChanged", null);
                    dbCommand.Parameters.AddWithValue("@FlatChanged", null);
                    dbCommand.Parameters.AddWithValue("@BuildingChanged", null);
                    dbCommand.Parameters.AddWithValue("@OrganisationChanged", null);
                }
                else
                {
                    // Without a chosen address, the DPS is taken from the burst itself and checked
                    // only when the postcode is complete.
                    string DPS = null;
                    string dpsChecksum = null;
                    char? checkCharacter = null;
                    // Both postcode halves must be present. Otherwise DPS, checksum and check
                    // character stay null.
                    if (!string.IsNullOrEmpty(addressBursted.Outcode) && !string.IsNullOrEmpty(addressBursted.Incode))
                    {
                        string PostCode = addressBursted.Outcode + addressBursted.Incode;
                        DPS = addressBursted.PAF_DeliveryPointSuffix;
                        if (!string.IsNullOrEmpty(DPS))
                        {
                            // The check character covers the postcode plus DPS. The checksum is
                            // that string with the check character appended.
                            checkCharacter = DPSFinder.GetCheckDigit(PostCode + DPS);
                            dpsChecksum = PostCode + DPS + checkCharacter.ToString();
                        }
                    }
                    dbCommand.Parameters.AddWithValue("@DPS", DPS);
                    dbCommand.Parameters.AddWithValue("@DPSCHECKSUM", dpsChecksum);
                    dbCommand.Parameters.AddWithValue("@CBC", checkCharacter);
                    dbCommand.Parameters.AddWithValue("@DeducedCountry", addressBursted.DeducedCountry);
                    bool overseas = addressBursted.Overseas;
                    dbCommand.Parameters.AddWithValue("@Overseas", overseas.ToString());
                    dbCommand.Parameters.AddWithValue("@IncomingPostcodeStatus", addressBursted.IncomingPostcodeStatus.ToString());
                    // An Unmatched state is written as a fixed string from PayloadLoader. Other
                    // states are written as the enum name.
                    if ((addressBursted.MatchStatus == BurstBase.MatchState.Unmatched))
                    {
                        dbCommand.Parameters.AddWithValue("@MatchStatus", PayloadLoader.GetString(27005));
                    }
                    else
                    {
                        dbCommand.Parameters.AddWithValue("@MatchStatus", addressBursted.MatchStatus.ToString());
                    }
                    // Change flags need a chosen address's scorer, so they are null here.
                    dbCommand.Parameters.AddWithValue("@AddressChanged", null);
                    dbCommand.Parameters.AddWithValue("@TFareChanged", null);
                    dbCommand.Parameters.AddWithValue("@TownChanged", null);
                    dbCommand.Parameters.AddWithValue("@PostcodeChanged", null);
                    dbCommand.Parameters.AddWithValue("@HouseChanged", null);
                    dbCommand.Parameters.AddWithValue("@FlatChanged", null);
                    dbCommand.Parameters.AddWithValue("@BuildingChanged", null);
                    dbCommand.Parameters.AddWithValue("@OrganisationChanged", null);
                }
                // No chosen address, so the PZ columns are always null here.
                GoSavePostZone(dbCommand, null);
            }
            else
            {
                // @ID takes the chosen address's UDPRN. @ImpRowID keeps the input row key.
                dbCommand.Parameters.AddWithValue("@ImpRowID", key);
                dbCommand.Parameters.AddWithValue("@ID", returnRecord.UDPRN);
                dbCommand.Parameters.AddWithValue("@Org", returnRecord.OrganisationName);
                dbCommand.Parameters.AddWithValue("@Dept", returnRecord.DepartmentName);
                dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(26690), returnRecord.DepartmentName);
                dbCommand.Parameters.AddWithValue("@SubBuilding", returnRecord.SubBuildingName);
                dbCommand.Parameters.AddWithValue("@BuildingName", returnRecord.BuildingName);
                dbCommand.Parameters.AddWithValue("@BuildingNumber", returnRecord.BuildingNumber);
                dbCommand.Parameters.AddWithValue("@DeptTFare", returnRecord.DependantThroughfare);
                dbCommand.Parameters.AddWithValue("@DeptTFareDesc", returnRecord.DependantThroughfareDescriptor);
                dbCommand.Parameters.AddWithValue("@TFare", returnRecord.Throughfare);
                dbCommand.Parameters.AddWithValue("@TFareDesc", returnRecord.ThroughfareDescriptor);
                dbCommand.Parameters.AddWithValue("@DDLocality", returnRecord.DoubleDependantLocality);
                dbCommand.Parameters.AddWithValue("@DLocality", returnRecord.DependantLocality);
                dbCommand.Parameters.AddWithValue("@Town", returnRecord.PostTown);
                dbCommand.Parameters.AddWithValue(PayloadLoader.GetString(26674), returnRecord.County);
                dbCommand.Parameters.AddWithValue("@Outcode", returnRecord.Outcode);
                dbCommand.Parameters.AddWithValue("@Incode", returnRecord.Incode);
                dbCommand.Parameters.AddWithValue("@POBox", returnRecord.POBoxNumber);
                dbCommand.Parameters.AddWithValue("@Households", returnRecord.NumberOfHouseholds);
                dbCommand.Parameters.AddWithValue("@DPS", returnRecord.DeliveryPointSuffix);
                dbCommand.Parameters.AddWithValue("@ConcatType", returnRecord.ConcatenationType);
                dbCommand.Parameters.AddWithValue("@SmallUser", returnRecord.SmallUSerOrganisationIndicator);
                dbCommand.Parameters.AddWithValue("@PostCodeType", returnRecord.PostCodeType);

                // With DBPAF set, the value comes from the UDPRN resource lookup on the chosen
                // UDPRN.
                if (this.DBPAF)
                {
                    UDPRNItem udprnItem = (UDPRNItem)Resources.Static.UDPRN.Get(returnRecord.UDPRN);
                    dbCommand.Parameters.AddWithValue("@UDPRN", udprnItem.UDPRN);
                }
                else
                {
                    dbCommand.Parameters.AddWithValue("@UDPRN", null);
                }

                // The scorer is cast for each value. @TownScore takes LocalityScore.
                dbCommand.Parameters.AddWithValue("@KeyStrokeScore", ((AddressScorer)returnRecord.Score).TotalScore);
                dbCommand.Parameters.AddWithValue("@WeightedScore", ((AddressScorer)returnRecord.Score).WeightedTotal);
                dbCommand.Parameters.AddWithValue("@OrgScore", ((AddressScorer)returnRecord.Score).OrganisationScore);
                dbCommand.Parameters.AddWithValue("@BuildingScore", ((AddressScorer)returnRecord.Score).BuildingScore);
                dbCommand.Parameters.AddWithValue("@TFareScore", ((AddressScorer)returnRecord.Score).TFareScore);
                dbCommand.Parameters.AddWithValue("@TownScore", ((AddressScorer)returnRecord.Score).LocalityScore);
                dbCommand.Parameters.AddWithValue("@PostCodeScore", ((AddressScorer)returnRecord.Score).PostCodeScore);
                dbCommand.Parameters.AddWithValue("@topscore", ((AddressScorer)returnRecord.Score).TopScore);
                dbCommand.Parameters.AddWithValue("@bottomscore", ((AddressScorer)returnRecord.Score).BottomScore);
                dbCommand.Parameters.AddWithValue("@timems", time);

                dbCommand.Parameters.AddWithValue("@DeducedCountry", addressBursted.DeducedCountry);
                bool overseas = addressBursted.Overseas;
                dbCommand.Parameters.AddWithValue("@Overseas", overseas.ToString());
                dbCommand.Parameters.AddWithValue("@IncomingPostcodeStatus", addressBursted.IncomingPostcodeStatus.ToString());
                if ((addressBursted.MatchStatus == BurstBase.MatchState.Unmatched))
                {
                    dbCommand.Parameters.AddWithValue("@MatchStatus", PayloadLoader.GetString(27005));
                }
                else
                {
                    dbCommand.Parameters.AddWithValue("@MatchStatus", addressBursted.MatchStatus.ToString());
                }

                // Change flags are written as their enum names.
                dbCommand.Parameters.AddWithValue("@TFareChanged", ((AddressScorer)returnRecord.Score).TFareChanged.ToString());
                dbCommand.Parameters.AddWithValue("@AddressChanged", ((AddressScorer)returnRecord.Score).AddressChanged.ToString());
                dbCommand.Parameters.AddWithValue("@TownChanged", ((AddressScorer)returnRecord.Score).TownChanged.ToString());
                dbCommand.Parameters.AddWithValue("@PostcodeChanged", ((AddressScorer)returnRecord.Score).PostcodeChanged.ToString());
                dbCommand.Parameters.AddWithValue("@HouseChanged", ((AddressScorer)returnRecord.Score).HouseChanged.ToString());
                dbCommand.Parameters.AddWithValue("@FlatChanged", ((AddressScorer)returnRecord.Score).FlatChanged.ToString());
                dbCommand.Parameters.AddWithValue("@BuildingChanged", ((AddressScorer)returnRecord.Score).BuildingChanged.ToString());
                dbCommand.Parameters.AddWithValue("@OrganisationChanged", ((AddressScorer)returnRecord.Score).OrganisationChanged.ToString());

                // Built from the chosen address. For example, outcode "X1", incode "2YZ" and DPS
                // "1A" give "X12YZ1A" followed by the check character, which also goes alone into
                // @CBC.
                string dpsscore = returnRecord.DeliveryPointSuffix;
                string dpscs = returnRecord.Outcode + returnRecord.Incode;
                char chkInt = DPSFinder.GetCheckDigit(dpscs + dpsscore);
                dbCommand.Parameters.AddWithValue("@DPSCHECKSUM", dpscs + dpsscore + chkInt.ToString());
                dbCommand.Parameters.AddWithValue("@CBC", chkInt);

                AddressScorer dpsDetail = (AddressScorer)returnRecord.Score;
                FullAddress fullAddress = returnRecord;
                bool aliasUsed = dpsDetail.AliasUsed;
                dbCommand.Parameters.AddWithValue("@AliasUsed", aliasUsed.ToString());
                // When the address has no Alias, the three county parameters are null.
                dbCommand.Parameters.AddWithValue("@FormerPostalCounty", fullAddress.Alias?.FormerPostalCounty);
                dbCommand.Parameters.AddWithValue("@TraditionalCounty", fullAddress.Alias?.TraditionalCounty);
                dbCommand.Parameters.AddWithValue("@AdministrativeCounty", fullAddress.Alias?.AdministrativeCounty);

                // PZ data is written only when Go found exactly one result.
                GoSavePostZone(dbCommand, postZoneItem);
            }
        }

        /// <summary>
        /// Adds the thirteen PZ parameters of the full insert, as nulls when no PostZone item is
        /// given or as the item's values otherwise.
        /// </summary>
        private void GoSavePostZone(SQLiteCommand dbCommand, PostZoneItem postZoneItem = null)
        {
            if (postZoneItem == null)
            {
                dbCommand.Parameters.AddWithValue("@PZIntroductionDate", null);
                dbCommand.Parameters.AddWithValue("@PZGridN", null);
                dbCommand.Parameters.AddWithValue("@PZGridE", null);
                dbCommand.Parameters.AddWithValue("@PZGridStatus", null);
                dbCommand.Parameters.AddWithValue("@PZGridStatusCode", null);
                dbCommand.Parameters.AddWithValue("@PZCountryCode", null);
                dbCommand.Parameters.AddWithValue("@PZCountyCode", null);
                dbCommand.Parameters.AddWithValue("@PZDistrictCode", null);
                dbCommand.Parameters.AddWithValue("@PZNHSCode", null);
                dbCommand.Parameters.AddWithValue("@PZNHSRegion", null);
                dbCommand.Parameters.AddWithValue("@PZUserType", null);
                dbCommand.Parameters.AddWithValue("@PZWardCode", null);
                dbCommand.Parameters.AddWithValue("@PZWardStatus", null);
            }
            else
            {
                dbCommand.Parameters.AddWithValue("@PZIntroductionDate", postZoneItem.IntroductionDate);
                dbCommand.Parameters.AddWithValue("@PZGridN", postZoneItem.GridN);
                dbCommand.Parameters.AddWithValue("@PZGridE", postZoneItem.GridE);
                dbCommand.Parameters.AddWithValue("@PZGridStatus", postZoneItem.GridStatus);
                dbCommand.Parameters.AddWithValue("@PZGridStatusCode", postZoneItem.GridStatusCode);
                dbCommand.Parameters.AddWithValue("@PZCountryCode", postZoneItem.CountryCode);
                dbCommand.Parameters.AddWithValue("@PZCountyCode", postZoneItem.CountyCode);
                dbCommand.Parameters.AddWithValue("@PZDistrictCode", postZoneItem.DistrictCode);
                dbCommand.Parameters.AddWithValue("@PZNHSCode", postZoneItem.NHSCode);
                dbCommand.Parameters.AddWithValue("@PZNHSRegion", postZoneItem.NHSRegion);
                dbCommand.Parameters.AddWithValue("@PZUserType", postZoneItem.UserType);
                dbCommand.Parameters.AddWithValue("@PZWardCode", postZoneItem.WardCode);
                dbCommand.Parameters.AddWithValue("@PZWardStatus", postZoneItem.WardStatus);
            }
        }



        /// <summary>
        /// The connection the insert command runs on. It is shared with the caller and not closed
        /// here.
        /// </summary>
        private SQLiteConnection SQLConn;
        /// <summary>
        /// Input rows, read forward by Go. Go neither closes nor disposes it.
        /// </summary>
        private SQLiteDataReader reader;
        private List<FieldInfo> FieldInfoList;
        private List<FieldInfo> AddressInfoList;
        private FieldInfo NameInformation;
        /// <summary>
        /// One command reused for every row, with its parameters cleared before each row's values
        /// are added. It is disposed at the end of Go.
        /// </summary>
        private SQLiteCommand dbCommand;
        private Settings PAFSettings;
        /// <summary>
        /// Chooses the DPSFinder path and the lite insert, or the BurstFull path and the full
        /// insert.
        /// </summary>
        private bool LiteEngineRequired;
        private bool liteUseFullAddressBurstMethod;
        private FieldInfo CompanyInformation;
        private FieldInfo OrganisationInformation;
        private FieldInfo BuildingInformation;
        private FieldInfo BNumberInformation;
        private FieldInfo SBuildingInformation;
        private FieldInfo FloorInformation;
        private FieldInfo FloorIdentInformation;
        private FieldInfo BlockInformation;
        private FieldInfo BlockIdentInformation;
        private FieldInfo DeptTFareInformation;
        private FieldInfo DeptTFareDescInformation;
        private FieldInfo TFareInformation;
        private FieldInfo TFareDescInformation;
        private FieldInfo DDLocalityInformation;
        private FieldInfo DLocalityInformation;
        private FieldInfo TownInformation;
        private FieldInfo OutcodeInformation;
        private FieldInfo IncodeInformation;
        private FieldInfo POBoxInformation;
        /// <summary>
        /// Formatting object passed to every DPSFinder. It is rebuilt in GoInitialiseBurstTable.
        /// </summary>
        private Styling _styling;
        /// <summary>
        /// One engine for the whole batch, opened on IndexDBPath and tagged with JobID.
        /// </summary>
        private PAFEngine PAFEngine;
        /// <summary>
        /// Table name placed into the insert text, with quotes doubled. It defaults to "Results" in
        /// every constructor.
        /// </summary>
        private string OutputTable;
    }




}
