using System;
using System.Collections.Generic;
using System.Data.SqlClient;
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
    /// <summary>
    /// Street index over SQLite. Each lookup turns its inputs into keys first, then runs one of
    /// eight prepared queries chosen by which inputs are present.
    /// </summary>
    public sealed class TFares : IndexBase, IPAFIndex
    {
        private CommandAndSet _query_0;
        private CommandAndSet _query_1;
        private CommandAndSet _query_2;
        private CommandAndSet _query_3;
        private CommandAndSet _query_4;
        private CommandAndSet _query_5;
        private CommandAndSet _query_6;
        private CommandAndSet _query_7;
        private bool _incAlias;


        /// <summary>
        /// Only flags are stored here. The queries are built by ChangeSettings, and the info text
        /// is set only when the current database is valid and ready.
        /// </summary>
        public TFares(SydaVan.Core.Indexes.SQLLite.Engine engine,IPAFSettings settings,bool obfuscate = false,bool incAlias = false)
        {
            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            this._incAlias = incAlias;
            this.ChangeSettings(new Settings(true));
            bool ready = DB.CurrentSettings != null
                && DatabaseSettingsCheck.IsValidDatabase(DB.CurrentSettings)
                && SelfHolder111.IsReady(DB.CurrentSettings);
            if (ready)
            {
                string s = StringTable.Lookup(13307);
                // The record count is appended to the info text only when it is above zero, so an
                // empty index shows the base text alone.
                bool hasRecords = SelfHolder085.RecordCount(DB.CurrentSettings) > 0;
                if (hasRecords)
                {
                    int count = SelfHolder085.RecordCount(DB.CurrentSettings);
                    s = MessageBuilder.Concat(s, StringTable.Lookup(13142), DbItemIndexer.Text(ref count));
                }
                SelfHolder041.SetInfo(this, s);
            }
        }

        /// <summary>
        /// Rebuilds all eight queries. Call it again after a limit change, since the limit clause
        /// is baked into each query's text.
        /// </summary>
        public void ChangeSettings(IPAFSettings settings)
        {
            string limitClause = "";
            // When the limit is zero or below, the clause stays empty and the queries run
            // unbounded.
            bool hasLimit = SelfHolder112.GetLimit(settings) > 0;
            if (hasLimit)
            {
                int limit = SelfHolder081.GetLimitValue(settings);
                limitClause = string.Concat(StringTable.Lookup(13159), DbItemIndexer.Text(ref limit));
            }
            // The integer passed with each query is its parameter count, and every Execute call
            // must pass exactly that many keys. Queries 0 to 4 take 1, 2, 3, 4 and 5 keys. Queries
            // 5 to 7 take 2, 3 and 4 keys, as 1 to 4 do but without the descriptor key.
            this._query_1 = SelfHolder044.CreateCommand(this, StringTable.Lookup(13167), AliasBuilder.Append(StringTable.Lookup(13177), limitClause), 2, StructuredSetType.IntervalTree);
            this._query_0 = SelfHolder044.CreateCommand(this, StringTable.Lookup(13454), AliasBuilder.Append(StringTable.Lookup(13463), limitClause), 1, StructuredSetType.IntervalTree);
            this._query_2 = SelfHolder044.CreateCommand(this, StringTable.Lookup(13378), AliasBuilder.Append(StringTable.Lookup(13412), limitClause), 3, StructuredSetType.Ordered);
            this._query_3 = SelfHolder044.CreateCommand(this, StringTable.Lookup(13746), AliasBuilder.Append(StringTable.Lookup(13660), limitClause), 4, StructuredSetType.Ordered);
            this._query_4 = SelfHolder044.CreateCommand(this, StringTable.Lookup(13347), AliasBuilder.Append(StringTable.Lookup(13781), limitClause), 5, StructuredSetType.Ordered);
            this._query_5 = SelfHolder044.CreateCommand(this, StringTable.Lookup(13510), AliasBuilder.Append(StringTable.Lookup(13527), limitClause), 2, StructuredSetType.Ordered);
            this._query_6 = SelfHolder044.CreateCommand(this, StringTable.Lookup(13611), AliasBuilder.Append(StringTable.Lookup(14028), limitClause), 3, StructuredSetType.Ordered);
            this._query_7 = SelfHolder044.CreateCommand(this, StringTable.Lookup(13973), AliasBuilder.Append(StringTable.Lookup(14000), limitClause), 4, StructuredSetType.Ordered);
        }

        /// <summary>
        /// Looks up by street key alone. An empty key returns null without touching the database.
        /// </summary>
        public IStructuredSet GetRaw(string TFareKey)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFareKey);
            if (flag)
            {
                result = SetLookup.Execute(this, this._query_0, new string[]
                {
                    TFareKey
                });
            }
            return result;
        }

        /// <summary>
        /// Checks the cache first, and queries only on a miss. Only a null from the cache counts as
        /// a miss, so an empty cached set is returned as is.
        /// </summary>
        public IStructuredSet GetRaw(string TFareKey, string TFareDescKey)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFareKey);
            if (flag)
            {
                IStructuredSet structuredSet = SelfHolder113.FindCached(this, new string[]
                {
                    TFareKey,
                    TFareDescKey
                });
                
                bool flag2 = structuredSet == null;
                if (flag2)
                {
                    structuredSet = SetLookup.Execute(this, this._query_1, new string[]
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
        /// The building key is the first parameter here, but it goes to query 2 last, after the
        /// street and descriptor keys, because that is the query's parameter order.
        /// </summary>
        public IStructuredSet GetRaw(string BuildingKey, string TFareKey, string TFareDescKey)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFareKey);
            if (flag)
            {
                result = SetLookup.Execute(this, this._query_2, new string[]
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
                // Inputs are formatted and then keyed so they compare the same way as the stored
                // keys.
                string tFareKey = SelfHolder046.ToKey(PostcodeFormatter.Format(TFare));
                result = SelfHolder114.GetRaw(this, tFareKey);
            }

            return result; 
        }
        public IStructuredSet Get(string TFare, string TFareDesc)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFare);
            if (flag)
            {
                string tFareKey = SelfHolder046.ToKey(PostcodeFormatter.Format(TFare));
                string tFareDescKey = SelfHolder046.ToKey(PostcodeFormatter.Format(TFareDesc));
                result = SelfHolder115.GetRaw(this, tFareKey, tFareDescKey);
            }
            return result;

        }

        public IStructuredSet Get(string Building,string TFare, string TFareDesc)
        {
            IStructuredSet result = null;
            bool flag = !string.IsNullOrEmpty(TFare);
            if (flag)
            {
                string tFareKey = SelfHolder046.ToKey(PostcodeFormatter.Format(TFare));
                string tFareDescKey = SelfHolder046.ToKey(PostcodeFormatter.Format(TFareDesc));
                // The building is normalised before keying, the same as for building names in the
                // five-argument Get.
                string buildKey = SelfHolder046.ToKey(PostcodeFormatter.Format(SingletonHolder411.NormaliseBuilding(Building)));
                result = SetLookup.Execute(this, _query_2, new string[]
                {
                    tFareKey, tFareDescKey,buildKey
                });
            }
            return result;

        }
        public IStructuredSet Get(string TFare, string TfareDescriptor, string BuildingNumber, string BuildingName)
        {
            return SelfHolder116.Get(this, TFare, TfareDescriptor, BuildingNumber, BuildingName, null);
        }
        /// <summary>
        /// Empty strings are turned into null so that "" and null mean the same thing below. A null
        /// descriptor becomes "" so it can be formatted and compared.
        /// </summary>
        public IStructuredSet Get(string TFare, string TfareDescriptor, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            if (string.IsNullOrEmpty(TFare))
            {
                return null;
            }

            if (BuildingNumber != null && StringLength.Length(BuildingNumber) == 0)
            {
                BuildingNumber = null;
            }

            if (BuildingName != null && StringLength.Length(BuildingName) == 0)
            {
                BuildingName = null;
            }

            if (SubBuildingName != null && StringLength.Length(SubBuildingName) == 0)
            {
                SubBuildingName = null;
            }

            if (TfareDescriptor == null)
            {
                TfareDescriptor = "";
            }

            string tFareKey = SelfHolder046.ToKey(PostcodeFormatter.Format(TFare));
            string tFareDescKey = SelfHolder046.ToKey(PostcodeFormatter.Format(TfareDescriptor));
            IStructuredSet found = null;

            // A sub-building on its own never narrows the search. It is used only when a number or
            // a name is also given.
            bool hasBuilding = BuildingNumber != null || BuildingName != null;
            if (hasBuilding)
            {
                // Keys go in a fixed order: number, then name, then sub-building. The queries bind
                // them in that order, so changing it would match the wrong columns.
                List<string> buildingKeys = ListFactory2.Create();
                if (BuildingNumber != null)
                {
                    // The building number is added as given, without normalising or keying, unlike
                    // the name and sub-building.
                    ListHelper.Add(buildingKeys, BuildingNumber);
                }
                if (BuildingName != null)
                {
                    ListHelper.Add(buildingKeys, SelfHolder046.ToKey(PostcodeFormatter.Format(SingletonHolder411.NormaliseBuilding(BuildingName))));
                }
                if (SubBuildingName != null)
                {
                    ListHelper.Add(buildingKeys, SelfHolder046.ToKey(PostcodeFormatter.Format(SingletonHolder411.NormaliseBuilding(SubBuildingName))));
                }

                IStructuredSet structuredSet = null;
                // The key count is always 1 to 3 here, because hasBuilding guarantees at least one
                // key. Each count has a pair of queries, one with the descriptor and one without.
                // For example, a number plus a name with no descriptor gives 2 keys and query 6,
                // called with 3 parameters.
                switch (StringListCounter.Count(buildingKeys))
                {
                    case 1:
                        if (string.IsNullOrEmpty(tFareDescKey))
                        {
                            structuredSet = SetLookup.Execute(this, this._query_5, new string[]
                            {
                                tFareKey,
                                SelfHolder117.ItemAt(buildingKeys, 0)
                            });
                        }
                        else
                        {
                            structuredSet = SetLookup.Execute(this, this._query_2, new string[]
                            {
                                tFareKey,
                                tFareDescKey,
                                SelfHolder117.ItemAt(buildingKeys, 0)
                            });
                        }
                        break;
                    case 2:
                        if (string.IsNullOrEmpty(tFareDescKey))
                        {
                            structuredSet = SetLookup.Execute(this, this._query_6, new string[]
                            {
                                tFareKey,
                                SelfHolder117.ItemAt(buildingKeys, 0),
                                SelfHolder117.ItemAt(buildingKeys, 1)
                            });
                        }
                        else
                        {
                            structuredSet = SetLookup.Execute(this, this._query_3, new string[]
                            {
                                tFareKey,
                                tFareDescKey,
                                SelfHolder117.ItemAt(buildingKeys, 0),
                                SelfHolder117.ItemAt(buildingKeys, 1)
                            });
                        }
                        break;
                    case 3:
                        if (string.IsNullOrEmpty(tFareDescKey))
                        {
                            structuredSet = SetLookup.Execute(this, this._query_7, new string[]
                            {
                                tFareKey,
                                SelfHolder117.ItemAt(buildingKeys, 0),
                                SelfHolder117.ItemAt(buildingKeys, 1),
                                SelfHolder117.ItemAt(buildingKeys, 2)
                            });
                        }
                        else
                        {
                            structuredSet = SetLookup.Execute(this, this._query_4, new string[]
                            {
                                tFareKey,
                                tFareDescKey,
                                SelfHolder117.ItemAt(buildingKeys, 0),
                                SelfHolder117.ItemAt(buildingKeys, 1),
                                SelfHolder117.ItemAt(buildingKeys, 2)
                            });
                        }
                        break;
                }

                // An empty result is treated the same as no result, so it too can trigger the
                // retry below.
                bool flag = structuredSet != null && KeySetCounter.Count(structuredSet) > 0;
                if (flag)
                {
                    found = structuredSet;
                }
            }
            else if (string.IsNullOrEmpty(TfareDescriptor))
            {
                found = SelfHolder114.GetRaw(this, tFareKey);
            }
            else
            {
                found = SelfHolder115.GetRaw(this, tFareKey, tFareDescKey);
            }

            IStructuredSet result;
            // When nothing matched and a descriptor was given, the search runs again with the
            // street and descriptor joined into one name and no descriptor. For example, a street
            // and descriptor that were stored as a single name can still be found this way. The
            // retry passes a null descriptor, so it recurses once more only if that descriptor
            // still yields a non-empty key.
            bool retry = found == null && !string.IsNullOrEmpty(tFareDescKey);
            if (retry)
            {
                result = SelfHolder116.Get(this, StringJoiner.Join(StringTable.Lookup(14305), new string[]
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
        /// Unlike the five-argument Get, this one does not clear an empty building number, and it
        /// makes no retry with a joined name.
        /// </summary>
        public IStructuredSet Get(string TFare, string TfareDescriptor, string Town, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            if (TFare == null || StringLength.Length(TFare) == 0)
            {
                return null;
            }

            IStructuredSet nameSet = null;
            IStructuredSet numberSet = null;
            IStructuredSet subBuildingSet = null;

            if (BuildingName != null && StringLength.Length(BuildingName) == 0)
            {
                BuildingName = null;
            }

            if (SubBuildingName != null && StringLength.Length(SubBuildingName) == 0)
            {
                SubBuildingName = null;
            }

            string tFareKey = SelfHolder046.ToKey(PostcodeFormatter.Format(TFare));
            // The descriptor key is taken before a null descriptor is replaced by "", so the key
            // comes from the original value.
            string tFareDescKey = SelfHolder046.ToKey(PostcodeFormatter.Format(TfareDescriptor));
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
                    numberSet = SelfHolder118.GetRaw(this, BuildingNumber, tFareKey, tFareDescKey);
                }
                if (BuildingName != null)
                {
                    nameSet = SelfHolder118.GetRaw(this, SelfHolder046.ToKey(PostcodeFormatter.Format(SingletonHolder411.NormaliseBuilding(BuildingName))), tFareKey, tFareDescKey);
                }
                if (SubBuildingName != null)
                {
                    // Sub-buildings use their own normaliser here, whereas the five-argument Get
                    // uses the building one.
                    subBuildingSet = SelfHolder118.GetRaw(this, SelfHolder046.ToKey(PostcodeFormatter.Format(Holder537.NormaliseSubBuilding(SubBuildingName))), tFareKey, tFareDescKey);
                }

                // Number and name results are intersected first. The sub-building then narrows
                // that result only when the narrowed set is non-empty, so a sub-building that
                // matches nothing never empties the result.
                result = SelfHolder119.Intersect(numberSet, nameSet);
                IStructuredSet narrowed = SelfHolder119.Intersect(result, subBuildingSet);
                bool flag = narrowed != null && KeySetCounter.Count(narrowed) > 0;
                if (flag)
                {
                    result = narrowed;
                }
            }
            else if (NameEqualityChecker.Differ(TfareDescriptor, ""))
            {
                result = SelfHolder115.GetRaw(this, tFareKey, tFareDescKey);
            }
            else
            {
                result = SelfHolder114.GetRaw(this, tFareKey);
            }
            return result;
        }

        /// <summary>
        /// Builds the street index from the source database, either compacted or through a filtered
        /// selection.
        /// </summary>
        public void CreateTFare(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, string filter = null)
        {
            using SQLiteConnection connection = ConnectionFactory3.Create(MessageBuilder.Concat(StringTable.Lookup(14271), sourceSQLFile, StringTable.Lookup(14157)), true);
            bool hasPassword = !string.IsNullOrEmpty(SQLPassword);
            if (hasPassword)
            {
                ConnectionPasswordSetter.SetPassword(connection, SQLPassword);
            }
            ConnectionOpener.Open(connection);

            // A non-null filter replaces the default where clause entirely, and is not added to
            // it.
            string whereClause = StringTable.Lookup(14159);
            if (filter != null)
            {
                whereClause = filter;
            }

            // The compact path reads a fixed selection, so the filter and the alias option have no
            // effect on it. It returns early with its own index definition.
            if (CompactDB)
            {
                using SQLiteCommand compactCommand = CommandFactory2.Create(StringTable.Lookup(14196), connection);
                using SQLiteDataReader reader = ReaderFactory.Execute(compactCommand);
                // The handler is registered before Import so that it receives record notifications
                // from the start of the read.
                HandlerRegistrar.Register(this, eventHandler);
                WarningLogger.Import(this, reader, StringTable.Lookup(14175), new string[]
                {
                    StringTable.Lookup(14175),
                    StringTable.Lookup(14178)
                });
                SelfHolder082.CreateIndex(this, StringTable.Lookup(14175), StringTable.Lookup(14181), new string[]
                {
                    StringTable.Lookup(14175),
                    StringTable.Lookup(14178)
                });
                return;
            }

            string selection = StringFormatter.Build(StringTable.Lookup(2271), whereClause, StringTable.Lookup(3274));
            // The alias selection is included only when incAlias was set at construction.
            // Otherwise null is passed in its place.
            using SQLiteCommand command = CommandFactory2.Create(CountyDescriptionFormatter.Compose(
                StringTable.Lookup(3282),
                AddressTextNormaliser.Replace(selection, StringTable.Lookup(3274), StringTable.Lookup(3307)),
                this._incAlias ? string.Concat(StringTable.Lookup(3327), AddressTextNormaliser.Replace(selection, StringTable.Lookup(3274), StringTable.Lookup(3207))) : null,
                StringTable.Lookup(3219)), connection);
            using SQLiteDataReader dataReader = ReaderFactory.Execute(command);
            HandlerRegistrar.Register(this, eventHandler);
            // This path imports a third column that the compact path does not have, and its index
            // uses a different column set.
            WarningLogger.Import(this, dataReader, StringTable.Lookup(14175), new string[]
            {
                StringTable.Lookup(14175),
                StringTable.Lookup(14178),
                StringTable.Lookup(3166)
            });
            SelfHolder082.CreateIndex(this, StringTable.Lookup(14175), StringTable.Lookup(3104), new string[]
            {
                StringTable.Lookup(14175),
                StringTable.Lookup(3166)
            });
        }

    }
}
