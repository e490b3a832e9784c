/*
 * Loads and holds, in static fields, the address database, file indexes and lookup tables that the
 * rest of the program reads. LoadIndexes reads a settings file, then starts a worker thread that
 * loads the lookup serializers while the calling thread loads the PAF engine, the address index
 * and the optional UDPRN index. After joining the worker it copies the lookups into fields, builds
 * PostZone from two of them, checks that the editions agree and resolves the rule sets. Failures
 * are kept in InitException rather than thrown to the caller. ClearLookups and CloseDBs drop what
 * was loaded, and CompileAddress joins address parts into one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.PAF.Indexes.SQLLite;
using System.Diagnostics;
using System.IO;

using SydaVan.Core.Matching;
using static SydaVan.Core.Matching.MatchRules;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.File;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.Indexes.Sets;


namespace SydaVan.Core.PAF.Resources
{
    using UDPRN = SydaVan.Core.PAF.Indexes.File.UDPRN;

    /// <summary>
    /// Shared state for the whole process: every lookup is null until LoadIndexes has reached
    /// AssignLookups, so readers should check Database.IsReady and InitException first.
    /// </summary>
    public static class Static
    {
        /// <summary>
        /// Set by LoadPAFFile; the public setter lets callers replace the engine that CheckEditions
        /// later reads.
        /// </summary>
        public static PAFEngine PAFEngine { get { return m_PAF; } set { m_PAF = value; } }
        static PAFEngine m_PAF;

        public static IAddress PAFAddress { get { return PAFAddressIndex; } }
        static IAddress PAFAddressIndex = null;

        public static UDPRN UDPRN { get { return UDPRNIndex; } }
        static UDPRN UDPRNIndex = null;

        public static SydaVan.Core.PostZone.Indexes.SQLLite.PostZone PostZone { get { return m_PostZone; } }
        static SydaVan.Core.PostZone.Indexes.SQLLite.PostZone m_PostZone = null;

        public static MemorySingleIndex<int, lstring> PostTownIDLUP { get { return m_PostTownIDLUP; } }
        static MemorySingleIndex<int, lstring> m_PostTownIDLUP = null;

        public static MemorySingleIndex<int, lstring> DependantLocality { get { return m_DependantLocalityLUP; } }
        static MemorySingleIndex<int, lstring> m_DependantLocalityLUP = null;

        public static MemorySingleIndex<long, lstring> OutcodeIDLUP { get { return mq_OutcodeIDLUP; } }
        static MemorySingleIndex<long, lstring> mq_OutcodeIDLUP = null;

        public static MemorySingleIndex<long, lstring> IncodeIDLUP { get { return mq_IncodeIDLUP; } }
        static MemorySingleIndex<long, lstring> mq_IncodeIDLUP = null;

        public static int[] ValidPCLUP { get { return m_ValidPCLUP; } }
        static int[] m_ValidPCLUP = null;

        public static MemorySingleIndex<string, long> OutcodeStringLUP { get { return m_OutcodeStringLUP; } }
        static MemorySingleIndex<string, long> m_OutcodeStringLUP = null;

        public static MemorySingleIndex<string, long> IncodeStringLUP { get { return m_IncodeStringLUP; } }
        static MemorySingleIndex<string, long> m_IncodeStringLUP = null;

        public static POBoxIDLUP POBoxNumberIDLUP { get { return m_POBoxNumberIDLUP; } }
        static POBoxIDLUP m_POBoxNumberIDLUP;

        public static NumberOfHouseholdsIDLUP NumberOfHouseholdsIDLUP { get { return m_NumberOfHouseholdsIDLUP; } }
        static NumberOfHouseholdsIDLUP m_NumberOfHouseholdsIDLUP;

        public static PAF.Indexes.LocalityLookup LocalityLUP { get { return m_LocalityLUP; } }
        static PAF.Indexes.LocalityLookup m_LocalityLUP = null;

        public static SizeBasedLookup BuildingNameIDLUP { get { return m_BuildingNameIDLUP; } }
        static SizeBasedLookup m_BuildingNameIDLUP = null;

        public static SizeBasedLookup SubBuildingNameIDLUP { get { return m_SubBuildingNameIDLUP; } }
        static SizeBasedLookup m_SubBuildingNameIDLUP = null;

        public static OrganisationIDLUP OrganisationLUP { get { return m_OrganisationLUP; } }
        static OrganisationIDLUP m_OrganisationLUP = null;

        public static SizeBasedLookup DPSLUP { get { return m_DPSLUP; } }
        static SizeBasedLookup m_DPSLUP = null;

        public static SizeBasedLookup BNumLUPS { get { return m_BNumLUPS; } }
        static SizeBasedLookup m_BNumLUPS = null;

        public static SizeBasedLookup TfareDescIDLUP { get { return m_TfareDescIDLUP; } }
        static SizeBasedLookup m_TfareDescIDLUP = null;

        public static SizeBasedLookup TfareIDLUP { get { return m_TfareIDLUP; } }
        static SizeBasedLookup m_TfareIDLUP = null;

        public static MapLUPSSerializer MapsLUP { get { return m_MapLUP; } }
        static MapLUPSSerializer m_MapLUP = null;

        public static AliasMapsLUPSerializer Alias { get { return m_Alias; } }
        static AliasMapsLUPSerializer m_Alias = null;

        public static RuleSet ActivePositiveRuleSet { get; set; }
        public static RuleSet ActivePositiveNOPCRuleSet { get; set; }
        public static RuleSet ActivePositiveMergedRuleSet { get; set; }
        public static bool NewMatchMethod { get; set; }
        public static string PositiveRuleSet { get; set; }
        public static string PositiveRuleSetNOPC { get; set; }
        public static bool UsePostiveRuleSet { get; set; }

        /// <summary>
        /// Only CloseDBs takes this lock; loading and ClearLookups write the same fields without
        /// it.
        /// </summary>
        static object SyncRoot = new object();

        /// <summary>
        /// These defaults hold only until settings are read; each load overwrites all six from the
        /// settings file.
        /// </summary>
        static bool m_UseIncremental = true;
        static bool m_AddressWriteCache = true;
        static bool m_UDPRNWriteCache = true;
        static bool m_MemoryMapped = true;
        static bool m_LoadToMemory = false;
        static bool m_Preload = true;

        /// <summary>
        /// Filled by Initialise with the database info text once loading has succeeded.
        /// </summary>
        public static string InitState;
        /// <summary>
        /// Holds the last loading or Initialise failure; LoadIndexes clears it at the start of each
        /// real load.
        /// </summary>
        public static Exception InitException = null;
        
        /// <summary>
        /// Splash text is shown only when a splash screen has been registered; otherwise the call
        /// does nothing.
        /// </summary>
        static void UpdateSplash(string Text)
        {
            if (SmallStatic.Splash != null)
                SmallStatic.Splash.SetSplashText(Text);
        }

        public static void Init()
        {
            LoadIndexes(Database.LiteMode);
        }

        public static void Reload(bool lite = false)
        {
            LoadIndexes(lite);
        }

        /// <summary>
        /// The order matters: lookups must be assigned before PostZone, which takes the outcode and
        /// incode string lookups, and CheckEditions needs both m_PAF and the address index. Any
        /// exception ends up in InitException, not with the caller.
        /// </summary>
        static void LoadIndexes(bool lite)
        {
            if (Database.IsReady)
                return;

            try
            {
                InitException = null;
                PafLoadTask task = new PafLoadTask();
                // Set before any loading, so a repeated or nested call returns at the IsReady
                // check above; the flag also stays set if a later step throws.
                Database.IsReady = true;
                Database.LiteMode = lite;
                string sCachePath = PayloadLoader.GetString(63599);

                try
                {
                    string sSettingsPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PayloadLoader.GetString(63562));
                    // A settings file shorter than 10 bytes is treated as missing and stops the
                    // load.
                    if (!System.IO.File.Exists(sSettingsPath) || new System.IO.FileInfo(sSettingsPath).Length < 10L)
                        throw new Exception(PayloadLoader.GetString(63559));

                    SydaVan.Core.File.IniParser ini = new SydaVan.Core.File.IniParser(sSettingsPath);

                    // Each flag is true only when the lower-cased setting equals one fixed string;
                    // any other value, including a differently spelled one, gives false.
                    m_UseIncremental = ini.GetSetting(PayloadLoader.GetString(63547), PayloadLoader.GetString(64392)).ToLower() == PayloadLoader.GetString(63494);
                    m_AddressWriteCache = ini.GetSetting(PayloadLoader.GetString(63547), PayloadLoader.GetString(64481)).ToLower() == PayloadLoader.GetString(63494);
                    m_UDPRNWriteCache = ini.GetSetting(PayloadLoader.GetString(63547), PayloadLoader.GetString(64499)).ToLower() == PayloadLoader.GetString(63494);
                    m_MemoryMapped = ini.GetSetting(PayloadLoader.GetString(63547), PayloadLoader.GetString(63517)).ToLower() == PayloadLoader.GetString(63494);
                    m_LoadToMemory = ini.GetSetting(PayloadLoader.GetString(63547), PayloadLoader.GetString(63538)).ToLower() == PayloadLoader.GetString(63494);
                    // Preload works the other way round: it stays true unless the setting matches
                    // a second fixed string.
                    m_Preload = !(ini.GetSetting(PayloadLoader.GetString(63547), PayloadLoader.GetString(64453)).ToLower() == PayloadLoader.GetString(64445));

                    NewMatchMethod = ini.GetSetting(PayloadLoader.GetString(64362), PayloadLoader.GetString(64352)).ToLower() == PayloadLoader.GetString(63494);
                    UsePostiveRuleSet = true;

                    // Lite and full mode read their rule-set names from different keys in the same
                    // section.
                    if (lite)
                    {
                        PositiveRuleSet = ini.GetSetting(PayloadLoader.GetString(64362), PayloadLoader.GetString(64346));
                        PositiveRuleSetNOPC = ini.GetSetting(PayloadLoader.GetString(64362), PayloadLoader.GetString(64293));
                    }
                    else
                    {
                        PositiveRuleSet = ini.GetSetting(PayloadLoader.GetString(64362), PayloadLoader.GetString(64269));
                        PositiveRuleSetNOPC = ini.GetSetting(PayloadLoader.GetString(64362), PayloadLoader.GetString(64278));
                    }

                    // UsePostiveRuleSet was just set to true, so an empty positive rule-set name
                    // always fails here.
                    if (UsePostiveRuleSet && string.IsNullOrEmpty(PositiveRuleSet))
                        throw new Exception(PayloadLoader.GetString(64075));
                }
                catch (Exception ex)
                {
                    // Any settings failure is rewrapped with the original kept as the inner
                    // exception, then lands in InitException through the outer catch.
                    throw new Exception(PayloadLoader.GetString(64054), ex);
                }

                string sPath = Tools.RomCollection.DatabasePath;

                System.IO.Directory.CreateDirectory(sCachePath);

                UpdateSplash(PayloadLoader.GetString(64967));

                // The worker gets the lite and sealed modes from Database; the database path is
                // passed both as the first and as the last argument.
                task.Connection = new SerializerLoader(Tools.RomCollection.DatabasePath, Database.LiteMode, Database.IsSealed, sPath);
                // The serializers load on this thread while the PAF file and indexes load below;
                // task.Connection must not be read until the Join.
                System.Threading.Thread thrdLookups = new System.Threading.Thread(new System.Threading.ThreadStart(task.Execute));
                thrdLookups.Start();

                UpdateSplash(PayloadLoader.GetString(64021));

                LoadPAFFile(m_LoadToMemory, lite);

                UpdateSplash(PayloadLoader.GetString(65019));

                // On a reload the previous address index is disposed before being replaced.
                if (PAFAddressIndex != null)
                    PAFAddressIndex.Dispose();

                // The memory-mapped and incremental flags come from the settings just read.
                Address2 address = new Address2(65536, Database.LiteMode, System.IO.Path.Combine(Tools.RomCollection.DatabasePath, PayloadLoader.GetString(64931)), m_MemoryMapped, false, m_UseIncremental);
                if (m_Preload)
                    address.PreloadToCache();
                PAFAddressIndex = address;

                try
                {
                    // If the UDPRN file is absent, the exception is swallowed and UDPRNIndex keeps
                    // its earlier value, null on a first load; CheckEditions then skips the UDPRN
                    // comparison.
                    UDPRNIndex = new UDPRN(System.IO.Path.Combine(Tools.RomCollection.DatabasePath, PayloadLoader.GetString(64948)), m_MemoryMapped, false);
                    if (m_Preload)
                        UDPRNIndex.PreloadToCache();
                }
                catch (SydaVan.Core.Indexes.File.FileBase.FileBaseNotPresentException) { /* It's ok UDPRN is optional */ }

                // Waits for the worker so that AssignLookups reads fully loaded serializers.
                thrdLookups.Join();
                AssignLookups(task.Connection);

                try
                {
                    // PostZone is built only in full mode and depends on the string lookups
                    // assigned just above; any failure leaves it null instead of stopping the
                    // load.
                    if (!lite)
                        m_PostZone = new SydaVan.Core.PostZone.Indexes.SQLLite.PostZone(System.IO.Path.Combine(Tools.RomCollection.DatabasePath, PayloadLoader.GetString(64735)), sCachePath, m_OutcodeStringLUP, m_IncodeStringLUP);
                }
                catch (Exception) { m_PostZone = null; }


                // Throws FileLoadException when the editions disagree, which the outer catch
                // stores, so rule sets are not resolved in that case.
                CheckEditions();

                if (UsePostiveRuleSet)
                    SetMatchMethod();

                Database.IsReady = true;
            }
            catch (Exception ex)
            {
                InitException = ex;
            }
        }

        /// <summary>
        /// Turns the two configured rule-set names into match rule sets and writes both to the
        /// trace output; it can be called again after changing the names.
        /// </summary>
        public static void SetMatchMethod()
        {
            ActivePositiveRuleSet = SydaVan.Core.Matching.Resources.MatchRules.GetRuleSet(PositiveRuleSet, RuleSetType.Match);
            ActivePositiveNOPCRuleSet = SydaVan.Core.Matching.Resources.MatchRules.GetRuleSet(PositiveRuleSetNOPC, RuleSetType.Match);
            Trace.WriteLine(string.Format(PayloadLoader.GetString(57428), ActivePositiveRuleSet, ActivePositiveNOPCRuleSet));
        }

        /// <summary>
        /// Compares the edition and record count that the PAF engine reports with those read from
        /// the address index and, when present, the UDPRN index. Each comparison is ANDed into
        /// matches, so a single mismatch fails the whole check. For example, an engine count of 100
        /// against an address index count of 99 throws, and the message lists all three edition and
        /// count pairs.
        /// </summary>
        private static void CheckEditions()
        {
            // The engine's record is the combination of two of its info entries, while the UDPRN
            // index below is compared only with the first entry.
            InfoRecord PAFInfo = InfoRecord.Combine(m_PAF.Info[PayloadLoader.GetString(58178)], m_PAF.Info[PayloadLoader.GetString(58206)]);
            // Assumes the address index is an Address2, as LoadIndexes creates it.
            InfoRecord PAFaddr = new InfoRecord(PayloadLoader.GetString(58178), ((Address2)PAFAddressIndex).Edition, ((Address2)PAFAddressIndex).Count);

            bool matches = true;
            matches &= PAFInfo.Equals(PAFaddr);

            // Placeholder with a zero count, used only in the error message when no UDPRN index is
            // loaded.
            InfoRecord UDPRNAddress = new InfoRecord(PayloadLoader.GetString(58145), PayloadLoader.GetString(58151), 0L);

            if (UDPRNIndex != null)
            {
                UDPRNAddress = new InfoRecord(PayloadLoader.GetString(58178), UDPRNIndex.Edition, UDPRNIndex.Count);
                matches &= m_PAF.Info[PayloadLoader.GetString(58178)].Equals(UDPRNAddress);
            }

            if (!matches)
                throw new FileLoadException(string.Format(PayloadLoader.GetString(58163),
                    PAFInfo.Edition, PAFInfo.Count,
                    PAFaddr.Edition, PAFaddr.Count,
                    UDPRNAddress.Edition, UDPRNAddress.Count), Tools.RomCollection.DatabasePath);
        }

        /// <summary>
        /// Loads the PAF engine from the settings file in the database folder, then either copies
        /// it into memory or opens readers on the connection.
        /// </summary>
        public static void LoadPAFFile(bool loadToMemory, bool lite)
        {
            string sPath = Tools.RomCollection.DatabasePath;
            string sSettingsPath = System.IO.Path.Combine(sPath, PayloadLoader.GetString(58001));
            string sBasePath = null;

            // No base path and no settings object are given, so the loader works from the settings
            // file alone.
            PAFLoader loader = new PAFLoader(sSettingsPath, sBasePath, (IPAFSettings)null, Database.Obfuscated, Database.LiteMode);
            loader.Go();
            m_PAF = loader.m_PAF;

            // Preloading from Database.Settings or the loadToMemory argument moves the engine into
            // memory and returns early, so no DatabaseReader is created.
            if ((Database.Settings != null && Database.Settings.PreLoadDB) | loadToMemory)
            {
                m_PAF.MoveToMemoryDB(null, null);
                return;
            }

            // The readers are created and not kept; only what their constructors do with the
            // connection remains. One is always opened, and two more only in full mode.
            new DatabaseReader(PayloadLoader.GetString(57952), m_PAF.Connection);

            if (!lite)
            {
                new DatabaseReader(PayloadLoader.GetString(57906), m_PAF.Connection);
                new DatabaseReader(PayloadLoader.GetString(57889), m_PAF.Connection);
            }
        }

        /// <summary>
        /// Copies each loaded lookup from the serializers into its static field, and the sort
        /// indexes from the loader itself into ValidPCLUP.
        /// </summary>
        private static void AssignLookups(SerializerLoader source)
        {
            MemLUPSSerializer lookups = source.MemSerializer;
            MapLUPSSerializer maps = source.MapSerializer;
            AliasMapsLUPSerializer alias = source.AliasSerializer;

            m_BuildingNameIDLUP = lookups.PrimarySizeLookup;
            m_BuildingNameIDLUP.GetFirst(1);
            m_SubBuildingNameIDLUP = lookups.SecondarySizeLookup;
            m_PostTownIDLUP = lookups.SecondaryIntIndex;
            m_DependantLocalityLUP = lookups.PrimaryIntIndex;
            m_TfareIDLUP = lookups.TertiarySizeLookup;
            m_TfareDescIDLUP = lookups.QuaternarySizeLookup;
            mq_OutcodeIDLUP = lookups.LongIndex;
            mq_IncodeIDLUP = lookups.SecondaryLongIndex;
            m_ValidPCLUP = source.SortIndexes;
            m_OrganisationLUP = lookups.OrganisationLookup;
            m_DPSLUP = lookups.ExtraSizeLookup;
            m_POBoxNumberIDLUP = lookups.POBoxLookup;
            m_BNumLUPS = lookups.FinalSizeLookup;
            m_NumberOfHouseholdsIDLUP = lookups.HouseholdCountLookup;
            m_OutcodeStringLUP = lookups.StringKeyedIndex;
            m_IncodeStringLUP = lookups.SecondaryStringKeyedIndex;
            m_LocalityLUP = lookups.LocalityIndex;
            m_MapLUP = maps;

            // The alias maps are taken only for a sealed database; otherwise m_Alias keeps its
            // previous value.
            if (Database.IsSealed)
                m_Alias = alias;
        }

        /// <summary>
        /// Does nothing unless the database is ready. It nulls the lookups and PostZone without
        /// disposing them, leaves m_PAF, the address and UDPRN indexes and ValidPCLUP in place, and
        /// resets IsReady so that the next Init or Initialise loads again.
        /// </summary>
        internal static void ClearLookups()
        {
            if (!Database.IsReady)
                return;

            m_BuildingNameIDLUP = null;
            m_SubBuildingNameIDLUP = null;
            m_PostTownIDLUP = null;
            m_DependantLocalityLUP = null;
            m_TfareIDLUP = null;
            m_TfareDescIDLUP = null;
            mq_OutcodeIDLUP = null;
            mq_IncodeIDLUP = null;
            m_OrganisationLUP = null;
            m_DPSLUP = null;
            m_POBoxNumberIDLUP = null;
            m_BNumLUPS = null;
            m_NumberOfHouseholdsIDLUP = null;
            m_OutcodeStringLUP = null;
            m_IncodeStringLUP = null;
            m_LocalityLUP = null;
            m_PostZone = null;
            m_MapLUP = null;

            if (Database.IsSealed)
                m_Alias = null;

            Database.IsReady = false;
        }

        /// <summary>
        /// Loads only if not already ready, then records the database info in InitState. It stops
        /// early when loading left an exception, and a failure while reading the info is stored in
        /// InitException too.
        /// </summary>
        public static void Initialise()
        {
            if (!Database.IsReady)
                LoadIndexes(Database.LiteMode);

            if (InitException != null)
                return;

            try
            {
                string state = Database.GetDBInfo().ToString();
                InitState = state;
            }
            catch (Exception ex)
            {
                InitException = ex;
            }
        }

        /// <summary>
        /// Under the lock, disposes the building-name lookup and the organisation lookup's size
        /// index, then nulls both fields; the null checks make a second call harmless.
        /// </summary>
        public static void CloseDBs()
        {
            lock (SyncRoot)
            {
                m_BuildingNameIDLUP?.Dispose();
                m_OrganisationLUP?.SizeIndex?.Dispose();
                m_BuildingNameIDLUP = null;
                m_OrganisationLUP = null;
            }
        }

        /// <summary>
        /// A null dictionary and an empty one both count as empty.
        /// </summary>
        public static bool IsEmpty(LDictionary<int, FullAddress> value)
        {
            return value == null || value.Count == 0;
        }

        public static bool IsEmpty(List<FullAddress> value)
        {
            return value == null || value.Count == 0;
        }

        public static bool IsEmpty(IStructuredSet value)
        {
            return value == null || value.Count == 0;
        }

        /// <summary>
        /// Compiles a properly formatted address from discrete parts
        /// </summary>
        /// <param name="BuildingNumber">The building number - if empty it's not included in the address</param>
        /// <param name="TFareName">The thoroughfare name</param>
        /// <param name="TFareDesc">The thoroughfare description</param>
        public static string CompileAddress(string organisationName, string BuildingNumber, string BuildingName, string SubBuildingName,
            string TFareName, string TFareDesc, string DependantTFareName, string DependantTFareDesc, string PostTown, string Outcode, string Incode)
        {
            // Builds the line left to right as organisation, premises, dependent thoroughfare,
            // thoroughfare, town and postcode, then cleans up separators at the end.
            StringBuilder sb = new StringBuilder(200);
            
            if (!string.IsNullOrEmpty(organisationName))
                sb.Append(organisationName + PayloadLoader.GetString(58530));

            // A bare building number, with no building or sub-building name, is written on its
            // own, for example "12 ".
            if (!string.IsNullOrEmpty(BuildingNumber) && string.IsNullOrEmpty(SubBuildingName) && string.IsNullOrEmpty(BuildingName))
            {
                sb.Append(BuildingNumber);
                sb.Append(' ');
            }
            else
            {
                sb.Append(SubBuildingName);
                // A null sub-building name, or one shorter than four characters, gets one
                // separator; longer names get another.
                if (SubBuildingName == null || SubBuildingName.Length < 4)
                    sb.Append(PayloadLoader.GetString(58532));
                else
                    sb.Append(PayloadLoader.GetString(58534));

                if (!string.IsNullOrEmpty(BuildingNumber))
                {
                    sb.Append(BuildingNumber);
                    sb.Append(' ');
                }

                sb.Append(BuildingName);

                // Ends the premises part with a comma only when there is a building name.
                if (string.IsNullOrEmpty(BuildingName))
                    sb.Append(' ');
                else
                    sb.Append(',');
            }

            // The dependent thoroughfare is added only when its name or its description is
            // non-empty.
            if (!string.IsNullOrEmpty(DependantTFareName) || !string.IsNullOrEmpty(DependantTFareDesc))
            {
                sb.Append(DependantTFareName);
                sb.Append(' ');
                sb.Append(DependantTFareDesc);
                sb.Append(',');
            }

            // For number "12", thoroughfare "High" and "Street", town "Town" and postcode "AB1"
            // "2CD", with every other part empty, the text so far is "12 High Street,Town,AB1 2CD"
            // before the replacement pass.
            sb.Append(TFareName);
            sb.Append(' ');
            sb.Append(TFareDesc);
            sb.Append(',');

            sb.Append(PostTown);
            sb.Append(',');

            sb.Append(Outcode);
            sb.Append(' ');
            sb.Append(Incode);

            // The replacements collapse separator runs that empty parts leave behind. Spaces are
            // trimmed from the ends before commas, so a trailing ", " ends up as nothing, while a
            // space left exposed once a comma is removed stays.
            return sb.ToString()
                .Replace(PayloadLoader.GetString(58546), PayloadLoader.GetString(58530))
                .Replace(PayloadLoader.GetString(58424), PayloadLoader.GetString(58532))
                .Replace(PayloadLoader.GetString(58429), PayloadLoader.GetString(58530))
                .Replace(PayloadLoader.GetString(59383), PayloadLoader.GetString(58530))
                .Replace(PayloadLoader.GetString(58534), PayloadLoader.GetString(58530))
                .Trim(' ')
                .Trim(',');
        }

        /// <summary>
        /// Carries the SerializerLoader across threads: LoadIndexes sets Connection before starting
        /// the thread and reads it back only after the Join.
        /// </summary>
        internal sealed class PafLoadTask
        {
            public SerializerLoader Connection;

            internal void Execute()
            {
                // Runs on the worker thread; an exception here is not caught by the LoadIndexes
                // try block on the main thread.
                Connection.LoadSerializers();
            }
        }
    }
}
