using System;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    using SydaVan.Core.Indexes.Sets;
    using SydaVan.Core.Indexes.SQLLite;
    using System.Data.SQLite;

    public sealed class County : IndexBase, IPAFIndex
    {
        #region Private Fields

        private CommandAndSet m_countyIndex;

        #endregion Private Fields

        #region Public Constructors

        public County(SydaVan.Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false) : base()
        {
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            m_engine = engine;
            ChangeSettings(settings);
            // The index is loaded only when current database settings exist and pass both checks;
            // otherwise the county starts empty.
            if (SydaVan.Core.PAF.Resources.DB.CurrentSettings != null
                && DatabaseSettingsCheck.IsValidDatabase(SydaVan.Core.PAF.Resources.DB.CurrentSettings)
                && DatabaseFile.Exists(SydaVan.Core.PAF.Resources.DB.CurrentSettings))
                LoadIndex(StringTable.Lookup(11404));
        }

        #endregion Public Constructors

        #region Void (Public) : ChangeSettings/2,CreateCounty/5

        /// <summary>
        /// Changes the current settings for the component
        /// </summary>
        /// <param name="settings">The new settings.</param>
        public void ChangeSettings(IPAFSettings settings)
        {
            string SearchQuery = "";
            // A SearchResults of zero or less leaves the query without a LIMIT clause and the
            // result limit unchanged, so results are uncapped.
            if (((Settings)settings).MaxTowns > 0)
            {
                SearchQuery = "LIMIT " + ((Settings)settings).MaxTowns;
                SetResultLimit(((Settings)settings).MaxTowns);
            }
            // The command is rebuilt on every settings change so the LIMIT in its key always
            // matches the current SearchResults.
            m_countyIndex = this.CreateCommand(StringTable.Lookup(11593), $"cty:s={SearchQuery}", 1, StructuredSetType.IntervalTree);
        }

        public IStructuredSet GetRaw(string Town)
        {
            // A cached set is returned as is; only a cache miss runs the SQL command.
            IStructuredSet iss = GetFromCache(Town);
            if (iss == null)
            {
                return SqlCommand(m_countyIndex, Town);
            }
            return iss;
        }

        /// <summary>
        /// Performs a lookup on the index and returns any records found
        /// </summary>
        /// <param name="Town">The county name to look up.</param>
        /// <returns>The matching records, or null when no name is given.</returns>
        public IStructuredSet Get(string Town)
        {
            if (!string.IsNullOrWhiteSpace(Town))
            {
                // The name is lower-cased and its punctuation normalised before lookup, so
                // differently cased or punctuated spellings find the same records.
                string cty = IndexKeys.NormaliseBuilding(Town).ToLower();
                return GetRaw(cty);
            }

            return null;
        }

        /// <summary>
        /// Builds the county index from a source SQLite database
        /// </summary>
        /// <param name="sourceSQLFile">The source database file.</param>
        /// <param name="SQLPassword">The password of the source database, if any.</param>
        /// <param name="CompactDB">Whether the database should be compacted.</param>
        /// <param name="eventHandler">The handler notified of each record.</param>
        /// <param name="filter">An optional filter.</param>
        public void CreateCounty(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, string filter = null)
        {
            // The password is set before Open so the connection can read a protected source file;
            // with no password the file is opened as is.
            SQLiteConnection connection = new SQLiteConnection(StringTable.Lookup(11899) + sourceSQLFile + StringTable.Lookup(11785), true);
            if (!string.IsNullOrWhiteSpace(SQLPassword))
            {
                connection.SetPassword(SQLPassword);
            }
            connection.Open();
            SQLiteCommand command = new SQLiteCommand(StringTable.Lookup(11802), connection);
            SQLiteDataReader reader = command.ExecuteReader();
            // The handler is registered before LoadRecords so it is notified of every record from
            // the first one on.
            RegisterNotificationHandler(eventHandler);
            LoadRecords(reader, StringTable.Lookup(12243), new string[] { StringTable.Lookup(12243) });
        }

        #endregion Void (Public) : ChangeSettings/2,CreateCounty/5
    }
}
