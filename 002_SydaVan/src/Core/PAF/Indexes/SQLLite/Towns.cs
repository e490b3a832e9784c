/*
 * Looks up structured sets by town, and by building within a town, over an index kept in SQLite.
 * The constructor stores the engine and calls ChangeSettings, which builds two query sets: one
 * keyed on town alone and one keyed on town plus building. The public Get overloads clean,
 * normalise and resolve their text before passing it to GetRaw, which runs those queries. The
 * widest Get intersects the results for building number, name and sub-building. CreateTown fills
 * the index from rows read out of a separate SQLite file.
 */
using System.Data.SQLite;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    using Database = SydaVan.Core.PAF.Resources.Database;

    /// <summary>
    /// Index of towns, and of buildings within towns.
    /// </summary>
    public sealed class Towns : SydaVan.Core.Indexes.SQLLite.IndexBase, IPAFIndex
    {
        /// <summary>
        /// Single-key query set stored as an interval tree; it stays null until ChangeSettings
        /// assigns it.
        /// </summary>
        private CommandAndSet townSet;
        /// <summary>
        /// Two-key query set; its keys are passed as Town then Building, in that order.
        /// </summary>
        private CommandAndSet buildingTownSet;

        public Towns(SydaVan.Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
        {
            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            // Called here so that both query sets exist before any Get call.
            ChangeSettings(settings);

            // Binding happens only when the shared database settings exist, are configured and are
            // reachable; otherwise the object is still built, just unbound.
            if (Database.Settings != null
                && StaticHolder494.IsConfigured(Database.Settings)
                && DatabaseProbe.IsAvailable(Database.Settings))
            {
                IndexBinder.Bind(this, PayloadLoader.GetString(2519));
            }
        }

        public void ChangeSettings(IPAFSettings settings)
        {
            string suffix = "";

            // When the setting is positive, its value becomes a text suffix on both set
            // definitions and the index is rebuilt. For example, a value of 3 is turned into text
            // and combined into the suffix. Otherwise the suffix stays empty.
            if (SettingsReader.Read(settings) > 0)
            {
                int value = SettingsReader.Read(settings);
                suffix = SingletonHolder0332.Combine(PayloadLoader.GetString(2414), SingletonHolder0412.ToText(ref value));
                IndexRebuilder.Rebuild(this, SettingsReader.Read(settings));
            }

            // Both sets are rebuilt on every call, so changing the settings replaces the earlier
            // definitions.
            townSet = SetFactory.Create(this, PayloadLoader.GetString(2431),
                SingletonHolder0122.Combine(PayloadLoader.GetString(2383), suffix), 1, StructuredSetType.IntervalTree);
            buildingTownSet = SetFactory.Create(this, PayloadLoader.GetString(2306),
                SingletonHolder0122.Combine(PayloadLoader.GetString(2322), suffix), 2, StructuredSetType.Ordered);
        }

        public IStructuredSet GetRaw(string Town)
        {
            // Tries an existing set for the town first and runs the query only when that lookup
            // returns null.
            IStructuredSet result = SetLookup.Find(this, Town);
            if (result == null)
                result = SetQueryExecutor.Execute(this, townSet, new string[] { Town });
            return result;
        }

        /// <summary>
        /// The key array puts Town before Building, matching buildingTownSet's key order.
        /// </summary>
        public IStructuredSet GetRaw(string Building, string Town)
        {
            return SetQueryExecutor.Execute(this, buildingTownSet, new string[] { Town, Building });
        }

        public IStructuredSet Get(string Town)
        {
            // A blank town returns null without querying; the two-argument overload has no such
            // check.
            if (SingletonHolder459.IsBlank(Town))
                return null;

            string town = NameResolver.Resolve(TextLookup.Normalise(Town));
            return GetRaw(town);
        }

        public IStructuredSet Get(string Building, string Town)
        {
            string town = NameResolver.Resolve(TextLookup.Normalise(Town));
            string building = NameResolver.Resolve(TextLookup.Normalise(SingletonHolder055.Clean(Building)));
            return GetRaw(building, town);
        }

        public IStructuredSet Get(string Town, string BuildingNumber, string BuildingName)
        {
            return Get(Town, BuildingNumber, BuildingName, null, -1);
        }

        public IStructuredSet Get(string Town, string BuildingNumber, string BuildingName, string SubBuildingName, int maxresults = -1)
        {
            if (string.IsNullOrEmpty(Town))
                return null;

            IStructuredSet byName = null;
            IStructuredSet byNumber = null;
            IStructuredSet bySubBuilding = null;

            // Blank parts are turned into null so that the steps below skip them.
            if (SingletonHolder459.IsBlank(BuildingNumber))
                BuildingNumber = null;
            if (SingletonHolder459.IsBlank(BuildingName))
                BuildingName = null;
            if (SingletonHolder459.IsBlank(SubBuildingName))
                SubBuildingName = null;

            string town = NameResolver.Resolve(TextLookup.Normalise(Town));
            IStructuredSet result = null;

            // With no building part given, the answer falls back to every entry for the town.
            if (BuildingNumber != null || BuildingName != null || SubBuildingName != null)
            {
                if (BuildingNumber != null)
                    byNumber = GetRaw(BuildingNumber, town);

                if (BuildingName != null)
                    byName = GetRaw(NameResolver.Resolve(TextLookup.Normalise(SingletonHolder055.Clean(BuildingName))), town);

                if (SubBuildingName != null)
                    bySubBuilding = GetRaw(NameResolver.Resolve(TextLookup.Normalise(SubBuildingCleaner.Clean(SubBuildingName))), town);

                result = SetIntersector.Intersect(byNumber, byName);
                IStructuredSet narrowed = SetIntersector.Intersect(result, bySubBuilding);

                // The sub-building narrowing is kept only if it leaves entries. For example, if
                // number and name match 3 entries and the sub-building filter leaves 0, the 3 are
                // returned.
                if (narrowed != null && SetCounter.Count(narrowed) > 0)
                    result = narrowed;
            }
            else
            {
                result = GetRaw(town);
            }

            return result;
        }

        public void CreateTown(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, string filter = null)
        {
            using (SQLiteConnection connection = new SQLiteConnection(
                SingletonHolder0362.Combine(PayloadLoader.GetString(2692), sourceSQLFile, PayloadLoader.GetString(2669)), true))
            {
                // System.Data.SQLite needs the password set before Open so that an encrypted file
                // can be read.
                if (!SingletonHolder459.IsBlank(SQLPassword))
                    connection.SetPassword(SQLPassword);
                connection.Open();

                string query = PayloadLoader.GetString(12654);
                // A non-null filter replaces the default query text entirely, but only the
                // non-compact branch uses it.
                if (filter != null)
                    query = filter;

                // The compact path runs a fixed query, fills the index on one column, then creates
                // an index over that column.
                if (CompactDB)
                {
                    using (SQLiteCommand command = new SQLiteCommand(PayloadLoader.GetString(12611), connection))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // The handler is registered before Fill so that it receives notifications
                        // raised while rows load.
                        HandlerRegistrar.Register(this, eventHandler);
                        IndexFiller.Fill(this, reader, PayloadLoader.GetString(12671), new string[] { PayloadLoader.GetString(12671) });
                        IndexCreator.Create(this, PayloadLoader.GetString(12671), PayloadLoader.GetString(12622), new string[] { PayloadLoader.GetString(12671) });
                    }
                }
                else
                {
                    // The non-compact path fills the index on two columns and creates no separate
                    // index afterward.
                    using (SQLiteCommand command = new SQLiteCommand(SingletonHolder0122.Combine(PayloadLoader.GetString(12569), query), connection))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        HandlerRegistrar.Register(this, eventHandler);
                        IndexFiller.Fill(this, reader, PayloadLoader.GetString(12671),
                            new string[] { PayloadLoader.GetString(12671), PayloadLoader.GetString(13855) });
                    }
                }
            }
        }
    }
}
