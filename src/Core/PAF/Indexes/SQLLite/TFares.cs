/*
 * Serves lookups against an SQLite-backed TFare index and builds that index from a source SQLite
 * file. ChangeSettings, which the constructor calls, prepares eight commands keyed by TFare, an
 * optional descriptor and up to three building keys. The public Get overloads turn caller text
 * into keys by trimming, invariant upper-casing and removing every space, with building names and
 * sub-building names also passed through IndexKeys.NormaliseBuilding, then run one of those
 * commands through the inherited Get. The five-argument Get picks a command by how many building
 * keys it gathers; the six-argument Get runs separate building lookups and intersects them with
 * StructuredSetManager.And.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Data.SQLite;
using SydaVan.Core;
using SydaVan.Core.Indexes;
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.LL.SortMessages;
using NLog;
using SydaVan.Core.Indexes.Sets;
namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public sealed class TFares : IndexBase, IPAFIndex
    {
        /// <summary>
        /// Prepared commands, each assigned in ChangeSettings; the number is the command's slot,
        /// not its key count, which the comment in ChangeSettings gives.
        /// </summary>
        private CommandAndSet _query_0;
        private CommandAndSet _query_1;
        private CommandAndSet _query_2;
        private CommandAndSet _query_3;
        private CommandAndSet _query_4;
        private CommandAndSet _query_5;
        private CommandAndSet _query_6;
        private CommandAndSet _query_7;
        /// <summary>
        /// Set once in the constructor; CreateTFare reads it to decide whether its source query
        /// gets a second part appended.
        /// </summary>
        private bool _incAlias;


        /// <summary>
        /// The settings argument is not read here: a new Settings(true) is applied instead, so the
        /// commands exist as soon as construction ends and before any Get call.
        /// </summary>
        public TFares(SydaVan.Core.Indexes.SQLLite.Engine engine,IPAFSettings settings,bool obfuscate = false,bool incAlias = false)
        {
            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            this._incAlias = incAlias;
            this.ChangeSettings(new Settings(true));
            // The trace is written only when current database settings exist, pass
            // DatabaseSettingsCheck and report tables, so a missing or empty database constructs
            // silently.
            bool ready = DB.CurrentSettings != null
                && DatabaseSettingsCheck.IsValidDatabase(DB.CurrentSettings)
                && DB.CurrentSettings.HasTables;
            if (ready)
            {
                string s = StringTable.Lookup(13307);
                bool hasRecords = DB.CurrentSettings.PAFVersion > 0;
                // A PAFVersion of zero or below writes only the first message; a positive version
                // is appended after a second table string.
                if (hasRecords)
                {
                    int count = DB.CurrentSettings.PAFVersion;
                    s = string.Concat(s, StringTable.Lookup(13142), count.ToString());
                }
                Trace.WriteLine(s);
            }
        }

        /// <summary>
        /// Rebuilds all eight commands from the given settings, which must be the concrete Settings
        /// type, since the cast fails with InvalidCastException for any other IPAFSettings.
        /// </summary>
        public void ChangeSettings(IPAFSettings settings)
        {
            string limitClause = "";
            // MaxTFares of zero or less leaves limitClause empty, so no limit text follows any
            // query; a value such as 50 appends a table string followed by "50" to all eight
            // queries alike.
            bool hasLimit = ((Settings)settings).MaxTFares > 0;
            if (hasLimit)
            {
                int limit = ((Settings)settings).MaxTFares;
                limitClause = string.Concat(StringTable.Lookup(13159), limit.ToString());
            }
            // The integer passed with each query is its parameter count, and every Get call
            // must pass exactly that many keys. Queries 0 to 4 take 1, 2, 3, 4 and 5 keys. Queries
            // 5 to 7 take 2, 3 and 4 keys, as 1 to 4 do but without the descriptor key.
            this._query_1 = this.AddCommand(StringTable.Lookup(13167), StringTable.Lookup(13177) + limitClause, 2, StructuredSetType.IntervalTree);
            this._query_0 = this.AddCommand(StringTable.Lookup(13454), StringTable.Lookup(13463) + limitClause, 1, StructuredSetType.IntervalTree);
            this._query_2 = this.AddCommand(StringTable.Lookup(13378), StringTable.Lookup(13412) + limitClause, 3, StructuredSetType.Ordered);
            this._query_3 = this.AddCommand(StringTable.Lookup(13746), StringTable.Lookup(13660) + limitClause, 4, StructuredSetType.Ordered);
            this._query_4 = this.AddCommand(StringTable.Lookup(13347), StringTable.Lookup(13781) + limitClause, 5, StructuredSetType.Ordered);
            this._query_5 = this.AddCommand(StringTable.Lookup(13510), StringTable.Lookup(13527) + limitClause, 2, StructuredSetType.Ordered);
            this._query_6 = this.AddCommand(StringTable.Lookup(13611), StringTable.Lookup(14028) + limitClause, 3, StructuredSetType.Ordered);
            this._query_7 = this.AddCommand(StringTable.Lookup(13973), StringTable.Lookup(14000) + limitClause, 4, StructuredSetType.Ordered);
        }

        /// <summary>
        /// Runs the one-key command with a key the caller has already normalised; a null or empty
        /// key returns null without querying.
        /// </summary>
        public IStructuredSet GetRaw(string TFareKey)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFareKey);
            if (flag)
            {
                result = this.Get(this._query_0, new string[]
                {
                    TFareKey
                });
            }
            return result;
        }

        public IStructuredSet GetRaw(string TFareKey, string TFareDescKey)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFareKey);
            if (flag)
            {
                // Only this overload consults the cache first, keyed by the same two strings the
                // query takes; a cache miss runs query 1.
                IStructuredSet structuredSet = this.FindCached(new string[]
                {
                    TFareKey,
                    TFareDescKey
                });
                
                bool flag2 = structuredSet == null;
                if (flag2)
                {
                    structuredSet = this.Get(this._query_1, new string[]
                    {
                        TFareKey,
                        TFareDescKey
                    });
                }
                result = structuredSet;
            }

            return result;
        }

        /// <summary>
        /// The parameter order differs from the key order: the building key is sent last, after the
        /// TFare and descriptor keys, matching how query 2 is called elsewhere.
        /// </summary>
        public IStructuredSet GetRaw(string BuildingKey, string TFareKey, string TFareDescKey)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFareKey);
            if (flag)
            {
                result = this.Get(this._query_2, new string[]
                {
                     TFareKey,
                    TFareDescKey,BuildingKey
                });
            }
            return result;
        }
        /// <summary>
        /// Get TFare
        /// </summary>
        public IStructuredSet Get(string TFare)
        {
            IStructuredSet result = null;
            
            bool flag = !string.IsNullOrEmpty(TFare);
            if (flag)
            {
                // For example " High St " trims to "High St", upper-cases to "HIGH ST" and loses
                // its space to give "HIGHST"; the null check above makes the null-conditional
                // unreachable here.
                string tFareKey = TFare?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
                result = this.GetRaw(tFareKey);
            }

            return result; 
        }
        public IStructuredSet Get(string TFare, string TFareDesc)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFare);
            if (flag)
            {
                string tFareKey = TFare?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
                // A null descriptor stays null through the null-conditional chain and is passed on
                // as a null key.
                string tFareDescKey = TFareDesc?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
                result = this.GetRaw(tFareKey, tFareDescKey);
            }
            return result;

        }

        public IStructuredSet Get(string Building,string TFare, string TFareDesc)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFare);
            if (flag)
            {
                string tFareKey = TFare?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
                string tFareDescKey = TFareDesc?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
                // Unlike the TFare and descriptor, the building passes through NormaliseBuilding
                // first, and then the same trim, upper-case and space removal.
                string buildKey = IndexKeys.NormaliseBuilding(Building)?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
                result = this.Get(_query_2, new string[]
                {
                    tFareKey, tFareDescKey,buildKey
                });
            }
            return result;

        }
        public IStructuredSet Get(string TFare, string TfareDescriptor, string BuildingNumber, string BuildingName)
        {
            return this.Get(TFare, TfareDescriptor, BuildingNumber, BuildingName, null);
        }
        /// <summary>
        /// Routes by the building keys gathered and whether a descriptor key exists, and falls back
        /// to a joined TFare and descriptor search when nothing is found.
        /// </summary>
        public IStructuredSet Get(string TFare, string TfareDescriptor, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            if (string.IsNullOrEmpty(TFare))
            {
                return null;
            }

            // Empty building strings become null so that they count as absent in hasBuilding and
            // add no key below.
            if (BuildingNumber != null && BuildingNumber.Length == 0)
            {
                BuildingNumber = null;
            }

            if (BuildingName != null && BuildingName.Length == 0)
            {
                BuildingName = null;
            }

            if (SubBuildingName != null && SubBuildingName.Length == 0)
            {
                SubBuildingName = null;
            }

            // A null descriptor becomes "", so tFareDescKey below is never null and the descriptor
            // checks only need to test for empty.
            if (TfareDescriptor == null)
            {
                TfareDescriptor = "";
            }

            string tFareKey = TFare?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
            string tFareDescKey = TfareDescriptor?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
            IStructuredSet found = null;

            bool hasBuilding = BuildingNumber != null || BuildingName != null;
            if (hasBuilding)
            {
                // Keys are added in a fixed order, number then name then sub-building, and that
                // order decides their positions in the query arguments.
                List<string> buildingKeys = new List<string>();
                if (BuildingNumber != null)
                {
                    // The building number is added as given, without NormaliseBuilding, trimming
                    // or upper-casing, unlike the name and sub-building keys.
                    ListHelper.Add(buildingKeys, BuildingNumber);
                }
                if (BuildingName != null)
                {
                    ListHelper.Add(buildingKeys, IndexKeys.NormaliseBuilding(BuildingName)?.Trim().ToUpperInvariant().Replace(" ", string.Empty));
                }
                // A sub-building alone does not set hasBuilding, so without a number or name it is
                // never looked up and the plain TFare queries run instead.
                if (SubBuildingName != null)
                {
                    ListHelper.Add(buildingKeys, IndexKeys.NormaliseBuilding(SubBuildingName)?.Trim().ToUpperInvariant().Replace(" ", string.Empty));
                }

                IStructuredSet structuredSet = null;
                // One, two or three keys select queries 5, 6 or 7 without a descriptor and 2, 3 or
                // 4 with one; any other count leaves structuredSet null. For example number "12"
                // and a name with no descriptor give two keys and run query 6.
                switch (buildingKeys.Count)
                {
                    case 1:
                        if (string.IsNullOrEmpty(tFareDescKey))
                        {
                            structuredSet = this.Get(this._query_5, new string[]
                            {
                                tFareKey,
                                buildingKeys[0]
                            });
                        }
                        else
                        {
                            structuredSet = this.Get(this._query_2, new string[]
                            {
                                tFareKey,
                                tFareDescKey,
                                buildingKeys[0]
                            });
                        }
                        break;
                    case 2:
                        if (string.IsNullOrEmpty(tFareDescKey))
                        {
                            structuredSet = this.Get(this._query_6, new string[]
                            {
                                tFareKey,
                                buildingKeys[0],
                                buildingKeys[1]
                            });
                        }
                        else
                        {
                            structuredSet = this.Get(this._query_3, new string[]
                            {
                                tFareKey,
                                tFareDescKey,
                                buildingKeys[0],
                                buildingKeys[1]
                            });
                        }
                        break;
                    case 3:
                        if (string.IsNullOrEmpty(tFareDescKey))
                        {
                            structuredSet = this.Get(this._query_7, new string[]
                            {
                                tFareKey,
                                buildingKeys[0],
                                buildingKeys[1],
                                buildingKeys[2]
                            });
                        }
                        else
                        {
                            structuredSet = this.Get(this._query_4, new string[]
                            {
                                tFareKey,
                                tFareDescKey,
                                buildingKeys[0],
                                buildingKeys[1],
                                buildingKeys[2]
                            });
                        }
                        break;
                }

                // A set whose KeySetCounter count is zero is treated as no result, so found stays
                // null and the retry below can run.
                bool flag = structuredSet != null && KeySetCounter.Count(structuredSet) > 0;
                if (flag)
                {
                    found = structuredSet;
                }
            }
            else if (string.IsNullOrEmpty(TfareDescriptor))
            {
                found = this.GetRaw(tFareKey);
            }
            else
            {
                found = this.GetRaw(tFareKey, tFareDescKey);
            }

            IStructuredSet result;
            // The retry passes a null descriptor, so its tFareDescKey is "" and the recursion
            // stops after one level. For example TFare "HIGH" with descriptor "STREET" retries
            // once with the two joined by the table separator as the TFare.
            bool retry = found == null && !string.IsNullOrEmpty(tFareDescKey);
            if (retry)
            {
                // The raw TFare and descriptor are joined, not their keys; the recursive call
                // normalises the joined text, and the building arguments pass on unchanged.
                result = this.Get(StringJoiner.Join(StringTable.Lookup(14305), new string[]
                {
                    TFare,
                    TfareDescriptor
                }), null, BuildingNumber, BuildingName, SubBuildingName);
            }
            else
            {
                result = found;
            }
            return result;
        }
        /// <summary>
        /// Looks up each building part separately with the three-key command and intersects the
        /// results; only the name and sub-building empties become null here, so an empty building
        /// number still runs a lookup.
        /// </summary>
        public IStructuredSet Get(string TFare, string TfareDescriptor, string Town, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            if (TFare == null || TFare.Length == 0)
            {
                return null;
            }

            IStructuredSet nameSet = null;
            IStructuredSet numberSet = null;
            IStructuredSet subBuildingSet = null;

            if (BuildingName != null && BuildingName.Length == 0)
            {
                BuildingName = null;
            }

            if (SubBuildingName != null && SubBuildingName.Length == 0)
            {
                SubBuildingName = null;
            }

            string tFareKey = TFare?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
            // The descriptor key is taken before the null descriptor becomes "", so a null
            // descriptor gives a null key in the building lookups.
            string tFareDescKey = TfareDescriptor?.Trim().ToUpperInvariant().Replace(" ", string.Empty);
            IStructuredSet result = null;
            if (TfareDescriptor == null)
            {
                TfareDescriptor = "";
            }

            bool hasBuilding = BuildingNumber != null || BuildingName != null;
            if (hasBuilding)
            {
                if (BuildingNumber != null)
                {
                    // The building number is passed raw as the building key, with none of the
                    // normalisation applied to the name below.
                    numberSet = this.GetRaw(BuildingNumber, tFareKey, tFareDescKey);
                }
                if (BuildingName != null)
                {
                    nameSet = this.GetRaw(IndexKeys.NormaliseBuilding(BuildingName)?.Trim().ToUpperInvariant().Replace(" ", string.Empty), tFareKey, tFareDescKey);
                }
                if (SubBuildingName != null)
                {
                    // Sub-buildings are keyed with the building normaliser, as in the five-argument
                    // Get.
                    subBuildingSet = this.GetRaw(IndexKeys.NormaliseBuilding(SubBuildingName)?.Trim().ToUpperInvariant().Replace(" ", string.Empty), tFareKey, tFareDescKey);
                }

                // Number and name results are combined first; the sub-building result then narrows
                // that combination only when the narrowed set is non-empty, so an unmatched
                // sub-building falls back to the number and name result.
                result = StructuredSetManager.And(numberSet, nameSet);
                IStructuredSet narrowed = StructuredSetManager.And(result, subBuildingSet);
                bool flag = narrowed != null && KeySetCounter.Count(narrowed) > 0;
                if (flag)
                {
                    result = narrowed;
                }
            }
            else if (NameEqualityChecker.Differ(TfareDescriptor, ""))
            {
                result = this.GetRaw(tFareKey, tFareDescKey);
            }
            else
            {
                result = this.GetRaw(tFareKey);
            }
            return result;
        }

        /// <summary>
        /// Opens the source file, reads its rows through one of two commands and feeds them into
        /// CreateIndexData and then CreateIndex; the filter replaces the default where clause but
        /// is used only on the non-compact path.
        /// </summary>
        public void CreateTFare(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, string filter = null)
        {
            using SQLiteConnection connection = new SQLiteConnection(string.Concat(StringTable.Lookup(14271), sourceSQLFile, StringTable.Lookup(14157)), true);
            bool hasPassword = !string.IsNullOrEmpty(SQLPassword);
            if (hasPassword)
            {
                // The password is set before Open, since the connection needs it when it opens an
                // encrypted file.
                connection.SetPassword(SQLPassword);
            }
            connection.Open();

            string whereClause = StringTable.Lookup(14159);
            if (filter != null)
            {
                whereClause = filter;
            }

            // The compact path runs one fixed command, indexes on two columns and returns early,
            // so the filter and the alias setting have no effect on it; the using declarations
            // dispose the reader and command at that return.
            if (CompactDB)
            {
                using SQLiteCommand compactCommand = new SQLiteCommand(StringTable.Lookup(14196), connection);
                using SQLiteDataReader reader = compactCommand.ExecuteReader();
                // The handler is registered before CreateIndexData so that it receives record notifications
                // from the start of the read.
                this.recordNotificationHandler += eventHandler;
                this.CreateIndexData(reader, StringTable.Lookup(14175), new string[]
                {
                    StringTable.Lookup(14175),
                    StringTable.Lookup(14178)
                });
                this.CreateIndex(StringTable.Lookup(14175), StringTable.Lookup(14181), new string[]
                {
                    StringTable.Lookup(14175),
                    StringTable.Lookup(14178)
                });
                return;
            }

            // The selection is built once and used twice: its trailing placeholder string is
            // swapped for one table string in the main part and, when _incAlias is set, for
            // another in the appended part.
            string selection = StringTable.Lookup(2271) + whereClause + StringTable.Lookup(3274);
            using SQLiteCommand command = new SQLiteCommand(string.Concat(
                StringTable.Lookup(3282),
                selection.Replace(StringTable.Lookup(3274), StringTable.Lookup(3307)),
                this._incAlias ? string.Concat(StringTable.Lookup(3327), selection.Replace(StringTable.Lookup(3274), StringTable.Lookup(3207))) : null,
                StringTable.Lookup(3219)), connection);
            using SQLiteDataReader dataReader = command.ExecuteReader();
            // Each call subscribes eventHandler again with +=, so a handler passed on repeated
            // calls is invoked once per subscription.
            this.recordNotificationHandler += eventHandler;
            // Rows here carry three columns, one more than on the compact path, and the final
            // index is built on the first and third of them.
            this.CreateIndexData(dataReader, StringTable.Lookup(14175), new string[]
            {
                StringTable.Lookup(14175),
                StringTable.Lookup(14178),
                StringTable.Lookup(3166)
            });
            this.CreateIndex(StringTable.Lookup(14175), StringTable.Lookup(3104), new string[]
            {
                StringTable.Lookup(14175),
                StringTable.Lookup(3166)
            });
        }

    }
}
