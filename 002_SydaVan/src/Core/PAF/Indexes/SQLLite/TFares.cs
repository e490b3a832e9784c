/*
 * Answers lookups of a name against SQLite-backed structured-set indexes, with an optional
 * descriptor and building parts, and builds those indexes from a source SQLite database. The
 * constructor loads eight index handles through ChangeSettings and may attach one more. The Get
 * overloads clean and normalise their text with TextLookup.Prepare then NameResolver.Normalise,
 * and pass the key arrays to the GetRaw overloads or straight to RadixSearch. Each index is
 * searched with a fixed number of keys in a fixed order, so the index chosen and the array built
 * must stay in step. CreateTFare reads rows from another database, fills an index through the base
 * class and creates it, reporting to a registered handler.
 */
using System;
using System.Collections.Generic;
using SydaVan.Core.Indexes.Sets;
using System.Data.SQLite;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public sealed class TFares : Core.Indexes.SQLLite.IndexBase, IPAFIndex
    {
        /// <summary>
        /// Handles set by ChangeSettings; every lookup reads them, so they must be loaded before
        /// any Get or GetRaw call.
        /// </summary>
        private CommandAndSet m_tFareIndex;
        private CommandAndSet m_tFareDescIndex;
        private CommandAndSet m_tFareDescBuildingIndex;
        private CommandAndSet m_tFareDescTwoKeyIndex;
        private CommandAndSet m_tFareDescThreeKeyIndex;
        private CommandAndSet m_tFareOneKeyIndex;
        private CommandAndSet m_tFareTwoKeyIndex;
        private CommandAndSet m_tFareThreeKeyIndex;
        /// <summary>
        /// When true, CreateTFare adds a second, aliased part to the source command.
        /// </summary>
        private bool m_includeAlias;

        public TFares(Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false, bool incAlias = false)
        {
            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            m_includeAlias = incAlias;
            // Loads every index handle during construction, so lookups work as soon as the object
            // exists.
            ChangeSettings(new Settings(true));
            // The extra index is attached only when the database settings value is non-null, not
            // blank and names an existing SQLite file.
            if (PAF.Resources.Database.Settings != null && !StaticHolder494.IsBlank(PAF.Resources.Database.Settings) && SqliteFileChecks.Exists(PAF.Resources.Database.Settings))
            {
                string indexName = PayloadLoader.GetString(60963);
                // When the record count is positive, the name gets another loaded string and the
                // count appended, so a count of 3 ends the name with "3"; otherwise the bare name
                // is used.
                if (RecordCounter.Count(PAF.Resources.Database.Settings) > 0)
                    indexName = string.Concat(indexName, PayloadLoader.GetString(4596), RecordCounter.Count(PAF.Resources.Database.Settings).ToString());
                AttachIndex(indexName);
            }
        }
        /// <summary>
        /// Replaces all eight handles. Each table name gets the same postfix, which stays empty
        /// unless the settings count is positive. The number given to each LoadIndex equals the
        /// count of keys its searches pass: m_tFareDescThreeKeyIndex is loaded with 5 and searched
        /// with name, descriptor and three building keys.
        /// </summary>
        public void ChangeSettings(IPAFSettings settings)
        {
            string postfix = "";
            if (SettingsCounting.Count(settings) > 0)
                postfix = string.Format(PayloadLoader.GetString(4252), SettingsCounter.Count(settings).ToString());
            m_tFareDescIndex = LoadIndex(PayloadLoader.GetString(4244), string.Concat(PayloadLoader.GetString(4198), postfix), 2, StructuredSetType.IntervalTree);
            m_tFareIndex = LoadIndex(PayloadLoader.GetString(5563), string.Concat(PayloadLoader.GetString(5554), postfix), 1, StructuredSetType.IntervalTree);
            m_tFareDescBuildingIndex = LoadIndex(PayloadLoader.GetString(5479), string.Concat(PayloadLoader.GetString(5441), postfix), 3, StructuredSetType.Ordered);
            m_tFareDescTwoKeyIndex = LoadIndex(PayloadLoader.GetString(4762), string.Concat(PayloadLoader.GetString(4732), postfix), 4, StructuredSetType.Ordered);
            m_tFareDescThreeKeyIndex = LoadIndex(PayloadLoader.GetString(4931), string.Concat(PayloadLoader.GetString(4917), postfix), 5, StructuredSetType.Ordered);
            m_tFareOneKeyIndex = LoadIndex(PayloadLoader.GetString(4613), string.Concat(PayloadLoader.GetString(4628), postfix), 2, StructuredSetType.Ordered);
            m_tFareTwoKeyIndex = LoadIndex(PayloadLoader.GetString(5027), string.Concat(PayloadLoader.GetString(5002), postfix), 3, StructuredSetType.Ordered);
            m_tFareThreeKeyIndex = LoadIndex(PayloadLoader.GetString(4157), string.Concat(PayloadLoader.GetString(4124), postfix), 4, StructuredSetType.Ordered);
        }

        public IStructuredSet GetRaw(string TFareKey)
        {
            // Returns null instead of searching when the key is null or empty; the key is used as
            // given, so callers pass an already normalised value.
            return !String.IsNullOrEmpty(TFareKey) ? RadixSearch(m_tFareIndex, new string[] { TFareKey }) : null;
        }

        public IStructuredSet GetRaw(string TFareKey, string TFareDescKey)
        {
            IStructuredSet res = null;
            if (!String.IsNullOrEmpty(TFareKey))
            {
                // The combined search is tried first; only a null result, not an empty set, falls
                // back to the two-key radix index.
                res = MultiKeySearch(new string[] { TFareKey, TFareDescKey });
                if (res == null)
                    res = RadixSearch(m_tFareDescIndex, new string[] { TFareKey, TFareDescKey });
            }
            return res;
        }

        public IStructuredSet GetRaw(string BuildingKey, string TFareKey, string TFareDescKey)
        {
            // Keys go in index order name, descriptor, building, even though the building is the
            // first parameter; the six-argument Get relies on this order.
            return !String.IsNullOrEmpty(TFareKey) ? RadixSearch(m_tFareDescBuildingIndex, new string[] { TFareKey, TFareDescKey, BuildingKey }) : null;
        }

        public IStructuredSet Get(string TFare)
        {
            IStructuredSet res = null;
            if (!String.IsNullOrEmpty(TFare))
            {
                // Normalisation matches the keys stored in the index, so raw user text is never
                // searched directly here.
                string key = NameResolver.Normalise(TextLookup.Prepare(TFare));
                res = GetRaw(key);
            }
            return res;
        }

        public IStructuredSet Get(string TFare, string TFareDesc)
        {
            IStructuredSet res = null;
            if (!String.IsNullOrEmpty(TFare))
            {
                string key1 = NameResolver.Normalise(TextLookup.Prepare(TFare));
                string Phrase = NameResolver.Normalise(TextLookup.Prepare(TFareDesc));
                res = GetRaw(key1, Phrase);
            }
            return res;
        }

        public IStructuredSet Get(string Building, string TFare, string TFareDesc)
        {
            string TFareDescriptor = null, BuildingNumber = null;
            IStructuredSet res = null;
            if (!String.IsNullOrEmpty(TFare))
            {
                TFare = NameResolver.Normalise(TextLookup.Prepare(TFare));
                TFareDescriptor = NameResolver.Normalise(TextLookup.Prepare(TFareDesc));
                // The building is passed through SingletonHolder055.Clean before the same
                // normalisation that the name and descriptor get.
                BuildingNumber = NameResolver.Normalise(TextLookup.Prepare(SingletonHolder055.Clean(Building)));
                res = RadixSearch(m_tFareDescBuildingIndex, new string[] { TFare, TFareDescriptor, BuildingNumber });
            }

            return res;
        }

        public IStructuredSet Get(string TFare, string TfareDescriptor, string BuildingNumber, string BuildingName)
        {
            return Get(TFare, TfareDescriptor, BuildingNumber, BuildingName, null);
        }
        public IStructuredSet Get(string TFare, string TfareDescriptor, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            if (String.IsNullOrEmpty(TFare))
                return null;
            IStructuredSet res = null;
            // Empty strings become null so the null checks below treat empty and missing parts
            // alike.
            BuildingNumber = BuildingNumber != null && (BuildingNumber.Length > 0) ? BuildingNumber : null;
            BuildingName = BuildingName != null && (BuildingName.Length > 0) ? BuildingName : null;
            SubBuildingName = SubBuildingName != null && (SubBuildingName.Length > 0) ? SubBuildingName : null;
            // The descriptor is defaulted so Prepare is not handed null here.
            TfareDescriptor = TfareDescriptor != null ? TfareDescriptor : "";
            string tf = NameResolver.Normalise(TextLookup.Prepare(TFare));
            string desc = NameResolver.Normalise(TextLookup.Prepare(TfareDescriptor));
            // Building parts count only when a number or name exists; a sub-building name alone is
            // ignored and the lookup falls to the name-only or name-and-descriptor search.
            if (BuildingNumber != null || BuildingName != null)
            {
                bool ub = false;
                List<string> key = null;

                // Parts are appended in the order number, name, sub-building, so with no number
                // key[0] is the name. The number goes in as given, while names are cleaned and
                // normalised. Because this branch needs a number or name, key holds one to three
                // entries when the switch runs.
                if (BuildingNumber != null) { if (!ub) { key = new List<String>();    ub = true; } key.Add(BuildingNumber); }
                if (BuildingName != null)   { if (!ub) { key = new List<String>();    ub = true; } key.Add(NameResolver.Normalise(TextLookup.Prepare(SingletonHolder055.Clean(BuildingName)))); }
                if (SubBuildingName != null){ if (!ub) { key = new List<String>();    ub = true; } key.Add(NameResolver.Normalise(TextLookup.Prepare(SingletonHolder055.Clean(SubBuildingName)))); }

                IStructuredSet sRes = null;
                // The key count and whether a descriptor exists pick the index. A number plus a
                // sub-building name with an empty descriptor gives two keys and searches
                // m_tFareTwoKeyIndex with name, number, sub-building.
                switch(key.Count)
                {
                    case 1:
                        if (String.IsNullOrEmpty(desc))
                            sRes = RadixSearch(m_tFareOneKeyIndex, new string[] { tf, key[0] });
                        else
                            sRes = RadixSearch(m_tFareDescBuildingIndex, new string[] { tf, desc, key[0] });
                        break;
                    case 2:
                        if (String.IsNullOrEmpty(desc))
                            sRes = RadixSearch(m_tFareTwoKeyIndex, new string[] { tf, key[0], key[1] });
                        else
                            sRes = RadixSearch(m_tFareDescTwoKeyIndex, new string[] { tf, desc, key[0], key[1] });
                        break;
                    case 3:
                        if (String.IsNullOrEmpty(desc))
                            sRes = RadixSearch(m_tFareThreeKeyIndex, new string[] { tf, key[0], key[1], key[2] });
                        else
                            sRes = RadixSearch(m_tFareDescThreeKeyIndex, new string[] { tf, desc, key[0], key[1], key[2] });
                        break;
                }
                // An empty set is left as null so the retry below can still run.
                if (sRes != null && sRes.Count > 0)
                    res = sRes;
            }
            else if (String.IsNullOrEmpty(TfareDescriptor))
                res = GetRaw(tf);
            else
                res = GetRaw(tf, desc);
            // When nothing matched and a descriptor was present, this retries with the raw name
            // and descriptor joined by a loaded string as the new name, no descriptor, and the
            // same building parts. The raw values are joined because the recursive call normalises
            // them itself.
            return res == null && !String.IsNullOrEmpty(desc) ? Get(string.Join(PayloadLoader.GetString(5215), new string[] { TFare, TfareDescriptor }), null, BuildingNumber, BuildingName, SubBuildingName) : res;
        }

        /// <summary>
        /// Unlike the five-argument overload, this searches each building part on its own in the
        /// descriptor-building index and intersects the results.
        /// </summary>
        public IStructuredSet Get(string TFare, string TfareDescriptor, string Town, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            if (String.IsNullOrEmpty(TFare))
                return null;
            IStructuredSet res = null;
            BuildingName = BuildingName != null && (BuildingName.Length > 0) ? BuildingName : null;
            SubBuildingName = SubBuildingName != null && (SubBuildingName.Length > 0) ? SubBuildingName : null;
            string key1 = NameResolver.Normalise(TextLookup.Prepare(TFare));
            string descKey = NameResolver.Normalise(TextLookup.Prepare(TfareDescriptor));
            TfareDescriptor = TfareDescriptor != null ? TfareDescriptor : string.Empty;
            if (BuildingNumber != null || BuildingName != null)
            {
                // Each part gets its own three-key search with the same name and descriptor key; a
                // part that is absent yields null.
                var numR = BuildingNumber != null ? GetRaw(BuildingNumber, key1, descKey) : null;
                var nameR = BuildingName != null ? GetRaw(NameResolver.Normalise(TextLookup.Prepare(SingletonHolder055.Clean(BuildingName))), key1, descKey) : null;
                var subNameR = SubBuildingName != null ? GetRaw(NameResolver.Normalise(TextLookup.Prepare(SubBuildingCleaner.Clean(SubBuildingName))), key1, descKey) : null;
                // Number and name results are intersected first. The sub-building result only
                // narrows that set and is dropped when the narrowed set is null or empty, so a
                // sub-building with no matching rows leaves the number-and-name result in place.
                var radix = SetIntersector.Intersect(numR, nameR);
                IStructuredSet result = SetIntersector.Intersect(radix, subNameR);
                res = radix;
                if (result != null && result.Count > 0)
                    res = result;
            }
            else if (!String.IsNullOrEmpty(TfareDescriptor))
                res = GetRaw(key1, descKey);
            else
                res = GetRaw(key1);
            return res;
        }


        /// <summary>
        /// Opens the source database, reads rows with one of two commands, and fills and creates an
        /// index from them. The source connection, command and reader live only for this call.
        /// </summary>
        public void CreateTFare(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, string filter = null)
        {
            SQLiteConnection other = new SQLiteConnection(string.Concat(PayloadLoader.GetString(7751), sourceSQLFile, PayloadLoader.GetString(7765)), true);
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            try
            {
                // The password is set before Open, as System.Data.SQLite needs for an encrypted
                // file.
                if (!String.IsNullOrEmpty(SQLPassword))
                    other.SetPassword(SQLPassword);
                other.Open();
                string query = PayloadLoader.GetString(7767);

                // A non-null filter replaces the default query; that query is used only in the
                // non-compact branch.
                if (filter != null)
                    query = filter;
                if (CompactDB)
                {
                    // The compact path reads with a fixed command and fills from two columns.
                    cmd = new SQLiteCommand(PayloadLoader.GetString(192), other);
                    reader = cmd.ExecuteReader();
                    // The handler is registered after the reader opens and before FillIndex, so it
                    // is in place while rows are read.
                    RegisterHandler(eventHandler);
                    FillIndex(reader, PayloadLoader.GetString(253), new string[] { PayloadLoader.GetString(253), PayloadLoader.GetString(246) });
                    CreateIndex(PayloadLoader.GetString(253), PayloadLoader.GetString(243), new string[] { PayloadLoader.GetString(253), PayloadLoader.GetString(246) });
                }
                else
                {
                    // The query is formatted into a template around a placeholder string. That
                    // placeholder is then swapped for one value in the main part and another in
                    // the alias part, so a single query yields both.
                    string source = string.Format(PayloadLoader.GetString(37), query, PayloadLoader.GetString(1110));
                    // When m_includeAlias is false the alias term is null, which string.Concat
                    // treats as empty, so the command is only the prefix, main part and suffix.
                    cmd = new SQLiteCommand(string.Concat(
                        PayloadLoader.GetString(1070),
                        source.Replace(PayloadLoader.GetString(1110), PayloadLoader.GetString(1037)),
                        m_includeAlias ? string.Format(PayloadLoader.GetString(1959), source.Replace(PayloadLoader.GetString(1110), PayloadLoader.GetString(1983))) : null,
                        PayloadLoader.GetString(1923)), other);
                    reader = cmd.ExecuteReader();
                    RegisterHandler(eventHandler);
                    // Rows carry a third column, which the created index uses as its second key in
                    // place of the compact path's second column.
                    FillIndex(reader, PayloadLoader.GetString(253), new string[] { PayloadLoader.GetString(253), PayloadLoader.GetString(246), PayloadLoader.GetString(1858) });
                    CreateIndex(PayloadLoader.GetString(253), PayloadLoader.GetString(1656), new string[] { PayloadLoader.GetString(253), PayloadLoader.GetString(1858) });
                }
            }
            finally
            {
                // Null checks are needed because an exception can occur before the reader or
                // command exists; the connection is disposed in every case, last.
                if (reader != null)
                    reader.Dispose();
                if (cmd != null)
                    cmd.Dispose();
                other.Dispose();
            }
        }
    }
}
