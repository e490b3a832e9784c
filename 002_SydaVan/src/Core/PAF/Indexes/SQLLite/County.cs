/*
 * Builds and queries a county index over SQLite data. The constructor stores the engine and binds
 * to an existing index only when database settings are present. ChangeSettings must run before
 * GetRaw, because it builds the query that GetRaw falls back on. Get normalises a town name before
 * searching, and GetRaw first tries an exact lookup. CreateCounty reads a source database and
 * fills the index from it.
 */
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.PAF.Resources;
using System;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public sealed class County : IndexBase, IPAFIndex
    {
        public County(Engine engine, IPAFSettings settings, bool obfuscate = false)
        {
            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;

            SettingsBinder.LoadObfuscation(this, settings);

            // Binding needs non-null settings that are set and a database that exists; otherwise
            // the index stays unbound.
            if (Database.Settings != null && StaticHolder494.IsSet(Database.Settings) && DatabaseProbe.Exists(Database.Settings))
            {
                IndexBinder.Bind(this, PayloadLoader.GetString(4266));
            }
        }

        /// <summary>
        /// Assigned only by ChangeSettings and null until then; GetRaw passes it on unchanged.
        /// </summary>
        private IndexBase.CommandAndSet m_countyIndex;

        public void ChangeSettings(IPAFSettings settings)
        {
            var paf_key = String.Empty;

            // When PAFId is zero or negative, paf_key stays empty and no rebuild runs, so the
            // query is formatted with an empty key.
            if (settings.PAFId > 0)
            {
                int pafId = settings.PAFId;
                paf_key = SingletonHolder0332.Format(PayloadLoader.GetString(4925), SingletonHolder0412.ToText(ref pafId));
                IndexRebuilder.Rebuild(this, settings.PAFId);
            }

            m_countyIndex = SetFactory.Create(this, PayloadLoader.GetString(4776), SingletonHolder0122.Format(PayloadLoader.GetString(4768), paf_key), 1, StructuredSetType.IntervalTree);
        }

        public IStructuredSet GetRaw(string Town)
        {
            IStructuredSet results;

            // An existing set for this exact town is returned directly; only a null result runs
            // the query, with the town as its only parameter.
            var found = SetLookup.Find(this, Town);

            if (found == null)
            {
                results = SetQueryExecutor.Execute(this, m_countyIndex, new string[] { Town });
            }
            else
            {
                results = found;
            }

            return results;
        }

        public IStructuredSet Get(string Town)
        {
            IStructuredSet results = null;

            // A null or empty town returns null, not an empty set.
            if (Town != null && Town != String.Empty)
            {
                var searchstr = NameResolver.SQLSearchStr(TextLookup.DigitsAndWords(Town));

                results = SetFinder.Find(this, searchstr);
            }

            return results;
        }

        public void CreateCounty(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, string filter = null)
        {
            var cn = InstanceHolder540.CreateSQLConnection(SingletonHolder0362.Concat(PayloadLoader.GetString(5382), sourceSQLFile, PayloadLoader.GetString(5396)), true);

            // The password is applied only when it is non-empty.
            if (!String.IsNullOrEmpty(SQLPassword))
            {
                InstanceHolder541.ChangePassword(cn, SQLPassword);
            }

            InstanceHolder542.Apply(cn);

            var cmd = InstanceHolder434.CreateSQLiteCommand(PayloadLoader.GetString(5351), cn);
            var reader = InstanceHolder435.ExecuteReader(cmd);

            HandlerRegistrar.Register(this, eventHandler);
            IndexFiller.Fill(this, reader, PayloadLoader.GetString(5280), new string[] { PayloadLoader.GetString(5280) });
        }
    }
}
