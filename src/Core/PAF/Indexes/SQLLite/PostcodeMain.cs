/*
 * Builds and queries a postcode index keyed by outcode, incode and building text. The constructor
 * sets up two building-name commands through ChangeSettings. When the current database settings
 * ask for a compact database, it also loads the shared dictionary sets into
 * PAFEngineDictSets.PostcodeDictSets. Get tidies the address parts, calls GetB for each part that
 * is present and ORs the resulting sets. GetB reads both command fields, so ChangeSettings must
 * have run first. Create copies rows from a source SQLite file into the "data" table and indexes
 * it.
 */
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes.SQLLite;
using System;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Collections.Generic;


using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Resources;


namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public class PostcodeMain : IndexBaseTiny, IPAFIndex
    {
        /// <summary>
        /// Command for lookups by outcode, incode and building text, built in ChangeSettings with
        /// INCIndex=7.
        /// </summary>
        private IndexBase.CommandAndSet eBuildingNameBuilding;
        /// <summary>
        /// Command for lookups by outcode and building text only, used when no incode resolves.
        /// </summary>
        private IndexBase.CommandAndSet eBuildingNameSubBuilding;

        public PostcodeMain(SydaVan.Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
        {
            // With a null engine the instance returns here with no commands set, so both command
            // fields stay null.
            if (engine == null)
                return;

            m_engine = engine;
            m_useObfuscation = obfuscate;
            m_useCompression = false;

            // Commands are built from a fresh Settings(true); the settings parameter is not read.
            ChangeSettings(new Settings(true));

            // Dictionary loading needs current settings that exist, report tables and ask for a
            // compact database.
            bool compressionRequired = DB.CurrentSettings != null && DB.CurrentSettings.HasTables && DB.CurrentSettings.CompactDB;

            if (!compressionRequired)
                return;

            // The dictionary sets are held in a static field, so this null check loads them once
            // for every instance.
            if (PAFEngineDictSets.PostcodeDictSets == null)
            {
                string cs = "";
                // A PAFVersion above zero adds a Dictionary option, so version 3 gives
                // ";Dictionary=3"; otherwise the option string stays empty.
                bool useDictionary = DB.CurrentSettings.PAFVersion > 0;

                if (useDictionary)
                    cs += ";Dictionary=" + DB.CurrentSettings.PAFVersion;

                PAFEngineDictSets.PostcodeDictSets = new DictSets();

                LoadIndex(this, cs, ref PAFEngineDictSets.PostcodeDictSets);
            }

        }



        /// <summary>
        /// Resolves OutCode and InCode to numbers through the static lookups. When an incode
        /// resolves, the three-key command is used; otherwise the outcode-only command is used.
        /// With subBuilding set, GetCreate is called with 2 and an extra empty-string key instead
        /// of GetSet.
        /// </summary>
        public IStructuredSet GetB(string Building, string OutCode, string InCode, bool subBuilding = false)
        {
            int outCode = -1;

            // Any lookup exception is swallowed and outCode stays -1, and that -1 is still passed
            // on as a key.
            try { outCode = (int)Static.OutcodeStringLUP.GetFirst(OutCode); } catch { }

            int inCode = -1;

            // A null InCode skips the lookup and keeps -1, which selects the outcode-only command
            // below.
            try { if(InCode!=null) inCode = (int)Static.IncodeStringLUP.GetFirst(InCode); } catch { }

            if (subBuilding)
            {
                if (inCode != -1)
                    return GetCreate(2, eBuildingNameBuilding, new object[] { outCode, inCode, Building, "" });

                return GetCreate(2, eBuildingNameSubBuilding, new object[] { outCode, Building, "" });
            }

            if (inCode != -1)
                return GetSet(eBuildingNameBuilding, new object[] { outCode, inCode, Building });

            return GetSet(eBuildingNameSubBuilding, new object[] { outCode, Building });
        }



        /// <summary>
        /// Returns null when the outcode is blank.
        /// </summary>
        public IStructuredSet Get(string OutCode, string Incode, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            if (string.IsNullOrWhiteSpace(OutCode))
                return null;

            IStructuredSet BuildingNumberSet = null, BuildingNameSet = null, SubBuildingNameSet = null;

            // Blank or whitespace parts become null, so the later null checks treat "  " as
            // missing.
            if(string.IsNullOrWhiteSpace(BuildingNumber))
                BuildingNumber = null;
            if (string.IsNullOrWhiteSpace(BuildingName))
                BuildingName = null;
            if (string.IsNullOrWhiteSpace(SubBuildingName))
                SubBuildingName = null;
            if (string.IsNullOrWhiteSpace(Incode))
                Incode = null;

            IStructuredSet results = null;

            // When a number or name is present, each present part gets its own set and the sets
            // are ORed. For example, number "12" with name "ROSE COTTAGE" yields records matching
            // either.
            if (!string.IsNullOrWhiteSpace(BuildingNumber) || !string.IsNullOrWhiteSpace(BuildingName))
            {
                if (!string.IsNullOrWhiteSpace(BuildingNumber))
                    BuildingNumberSet = GetB(BuildingNumber?.Trim().ToUpperInvariant().TrimStart(), OutCode, Incode);

                if (BuildingName != null)
                    BuildingNameSet = GetB(BuildingName?.Trim().ToUpperInvariant().TrimStart(), OutCode, Incode);

                if (SubBuildingName != null)
                    SubBuildingNameSet = GetB(SubBuildingName?.Trim().ToUpperInvariant().TrimStart(), OutCode, Incode, true);

                results = SetBuilder.OR(true, BuildingNumberSet, BuildingNameSet, SubBuildingNameSet);
            }
            else if (SubBuildingName != null)
            {
                // A sub-building on its own goes through the plain path, not the subBuilding
                // variant.
                results = GetB(SubBuildingName?.Trim().ToUpperInvariant().TrimStart(), OutCode, Incode);
            }

            // Stays null when no building part was given.
            return results;
        }


        /// <summary>
        /// Copies the points of a into a new set of the same kind, dropping each point for which
        /// comparison returns true. An Ordered input gives an OrderedSet and any other type gives
        /// an IntervalTreeSets. A null or empty input returns null.
        /// </summary>
        private IStructuredSet RecordNumberModifier(IStructuredSet a, Func<int, bool> comparison)
        {
            if (SetBuilder.IsNullOrEmpty(a))
                return null;

            StructuredSetType setType = a.Type();

            IStructuredSet newSet = setType == StructuredSetType.Ordered ?
                (IStructuredSet)new OrderedSet() : new IntervalTreeSets();

            // All adds happen between Lock and UnLock.
            newSet.Lock();

            using (var e = a.GetPoints().GetEnumerator())
                while (e.MoveNext())
                {
                    int val = e.Current;
                    bool skipVal = comparison(val);

                    if (!skipVal)
                        newSet.Add(val);
                }

            newSet.UnLock();
            return newSet;
        }



        /// <summary>
        /// Rebuilds both command fields. A CompressionDict value above zero appends ";Dictionary=n"
        /// to both option strings.
        /// </summary>
        public void ChangeSettings(IPAFSettings settings)
        {
            string s = "";

            int dictsToUse = settings.CompressionDict();

            if (dictsToUse > 0)
                s = ";Dictionary=" + dictsToUse;



            eBuildingNameBuilding = CreateCommand("Postcode_BuildingName_Building", "buildingname;INCIndex=7" + s, 2, StructuredSetType.Ordered);
            eBuildingNameSubBuilding = CreateCommand("Postcode_BuildingName_SubBuilding", "buildingname;INCIndex=5" + s, 1, StructuredSetType.Ordered);
        }



        /// <summary>
        /// Opens the source file read-only and sets the password only when one is given. The column
        /// list is the full set, or three columns when lite is set, and filter replaces either
        /// choice.
        /// </summary>
        public void Create(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler,
                           bool lite = false, bool incAlias = false, string filter = null)
        {
            using (SQLiteConnection sourceCon = new SQLiteConnection("Data Source=" + sourceSQLFile + ";Read Only=True;Pooling=False;Compress=True;Cache Size=10000;", true))
            {
                if (!string.IsNullOrWhiteSpace(SQLPassword))
                    sourceCon.SetPassword(SQLPassword);

                sourceCon.Open();

                string sql = "Pcd , Pcd2, Pcd3, Dps, Pcd1 , udprn , rm_udprn , buildingnumber, ";
                sql += "buildingname , subbuildingname , thoroughfaredescriptor , dependentthoroughfaredescriptor , ";
                sql += "protectionmarker , udmark , pobox , PoBoxId , postcodeType , OrgName , kEYO , LegalName ";

                if (lite == true)
                    sql = "udprn, Pcd, Pcd1 ";

                if (filter != null)
                    sql = filter;

                using (SQLiteCommand sourceCmd = new SQLiteCommand("SELECT count(*) FROM common.postcodes", sourceCon))
                {
                    // Creates the destination table, then inserts one row per row read from
                    // sourceCmd, taking its first three columns as text.
                    ExecuteNonQuery(GetConnection(), "CREATE TABLE data(udprn varchar(8) PRIMARY KEY)");

                    using (SQLiteCommand destCmd = new SQLiteCommand("INSERT INTO data (udprn, rm_udprn, postcode) VALUES (@udprn , @rm_udprn , @postcode)", GetConnection()))
                    using (SQLiteDataReader data = sourceCmd.ExecuteReader())
                    {
                        while (data.Read())
                        {
                            // Parameters are cleared on every row so each insert binds only that
                            // row's values.
                            destCmd.Parameters.Clear();
                            destCmd.Parameters.AddWithValue("@udprn", data[0].ToString());
                            destCmd.Parameters.AddWithValue("@rm_udprn", data[1].ToString());
                            destCmd.Parameters.AddWithValue("@postcode", data[2].ToString());
                            destCmd.ExecuteNonQuery();
                        }
                    }
                }

                // The compact path runs ProcessRecords over the reader from the "VACUUM" command
                // and builds both a udprn index and a udprn-plus-Pcd index.
                if (CompactDB)
                {
                    using (SQLiteCommand reader = new SQLiteCommand("VACUUM", sourceCon))
                    using (SQLiteDataReader data = reader.ExecuteReader())
                    {
                        RegisterHandler(eventHandler);
                        ProcessRecords(data, "data", new string[] { "udprn", "Pcd" });
                        CreateIndex("data", "udprn_index", new string[] { "udprn" });
                        CreateIndex("data", "udprn_pcd_index", new string[] { "udprn", "Pcd" });
                    }
                }
                else
                {
                    // incAlias repeats the column list, so the lite list becomes "SELECT udprn,
                    // Pcd, Pcd1 , udprn, Pcd, Pcd1  FROM common.postcodes".
                    string selectSql = string.Format("SELECT {0}{1} FROM common.postcodes", sql, incAlias ? ", " + sql : "");

                    using (SQLiteCommand reader = new SQLiteCommand(selectSql, sourceCon))
                    using (SQLiteDataReader data = reader.ExecuteReader())
                    {
                        // The handler is registered before ProcessRecords runs, then only the
                        // udprn index is built.
                        RegisterHandler(eventHandler);
                        ProcessRecords(data, "data", new string[] { "udprn", "Pcd", "Pcd1" });
                        CreateIndex("data", "udprn_index", new string[] { "udprn" });
                    }
                }
            }
        }
    }
}
