using System;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    /// <summary>
    /// Organisation
    /// </summary>
    public sealed class Organisation : Core.Indexes.SQLLite.IndexBase, IPAFIndex
    {
        private Core.Indexes.SQLLite.IndexBase.CommandAndSet organisation;

        /// <summary>
        /// Constructs an Organisation index
        /// </summary>
        /// <summary>The title of the organisation database this index reads.</summary>
        public string Title { get; set; }

        public Organisation() : base() { }
        /// <summary>
        /// Constructs an Organisation index
        /// </summary>
        /// <param name="engine">The Search engine to use</param>
        /// <param name="settings">The PAF Settings to use</param>
        /// <param name="obfuscate">Obfuscate the data set?</param>
        public Organisation(Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
        {

            m_engine = engine;

            m_useCompression = false;
            m_useObfuscation = obfuscate;

            // Called before the title check so the organisation command exists as soon as the
            // index is constructed.
            this.ChangeSettings(settings);

            // The title is set only when current settings exist, are valid and the database
            // exists; otherwise Title keeps the base value.
            if ((Resources.DB.CurrentSettings != null) && DatabaseSettingsCheck.IsValidDatabase(Resources.DB.CurrentSettings) && DatabaseFile.Exists(Resources.DB.CurrentSettings))
            {

                var DBTitle = "Organisation";
                if (DatabaseFile.Count(Resources.DB.CurrentSettings) > 0)
                {

                    // A database count of 3 gives the title "Organisation 3"; a count of zero
                    // leaves plain "Organisation".
                    DBTitle = String.Concat(DBTitle, " ", DatabaseFile.Count(Resources.DB.CurrentSettings));

                }

                this.Title = DBTitle;

            }

        }        

        /// <summary>
        /// Resets the Index when Settings have changed.
        /// </summary>
        /// <param name="settings">The new PAF settings</param>
        public void ChangeSettings(IPAFSettings settings)
        {

            String query;

            // The null-conditional chain makes null settings, null PAF, null Databases or an empty
            // list all take the else branch.
            if (settings != null && ((Settings)settings).MaxPhrases > 0)
            {

                var number = ((Settings)settings).MaxPhrases;

                query = String.Format("", number);

            }
            else
            {

                query = "";

            }

            // Rebuilt on every settings change, replacing the previous command and set.
            organisation = CreateCommand("Organisation", String.Concat("/res/", query), 1, Core.Indexes.Sets.StructuredSetType.Ordered);

        }

        #region IPAFIndex interface implementation

        /// <summary>
        /// Retrieves a raw structured set that hasn't been filtered by PAF terms.
        /// </summary>
        /// <param name="Phrase">The phrase to search for.</param>
        /// <returns>An IStructuredSet containing all the records matching the given phrase.</returns>
        public Core.Indexes.Sets.IStructuredSet GetRaw(string Phrase)
        {

            if (string.IsNullOrWhiteSpace(Phrase) == true)
            {

                return null;

            }

            // The filtered, cached lookup is tried first, and the raw search runs only when that
            // returns null, so a cached result is never re-queried.
            Core.Indexes.Sets.IStructuredSet result = Get(Phrase);

            if (result == null)
            {

                result = runSearch(organisation, Phrase);

            }

            return result;

        }

        /// <summary>
        /// Retrieves a structured set that includes only the records from this index that PAF is allowed to access.
        /// </summary>
        /// <param name="Phrase">The phrase to search for.</param>
        /// <returns>An IStructuredSet containing all the accesible records matching the given phrase.</returns>
        public Core.Indexes.Sets.IStructuredSet Get(string Phrase)
        {

            if (string.IsNullOrWhiteSpace(Phrase) == true)
            {

                return null;

            }

            // The phrase is upper-cased invariantly before Removal, so phrases differing only in
            // letter case share one cache entry.
            var header = IndexKeys.NormaliseBuilding(Phrase.ToUpperInvariant());

            return getCached(header);

        }

        /// <summary>
        /// Creates the necessary real data for this index.
        /// </summary>
        /// <param name="sourceSQLFile">Where to find the source SQL File.</param>
        /// <param name="SQLPassword">The password for the SQL file if needed.</param>
        /// <param name="CompactDB">Creates a compact version</param>
        /// <param name="eventHandler">A callback to notify progress.</param>
        public void CreateOrg(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, bool lite = false, String filter = null)
        {

            System.Data.SQLite.SQLiteConnection SQLDB;

            // A null, empty or whitespace password counts as none, and SetPassword is skipped.
            bool hasPassword = (string.IsNullOrWhiteSpace(SQLPassword) == false);

            SQLDB = new System.Data.SQLite.SQLiteConnection(String.Concat("Data Source =", sourceSQLFile, "; Read Only =True"), true);

            if (hasPassword)
            {

                // The password has to be set before Open for a protected file to be readable.
                SQLDB.SetPassword(SQLPassword);

            }

            SQLDB.Open();

            string query;

            if (lite)
            {

                query = "SELECT postcode FROM organisation WHERE len = 7 and state = 'p' AND purpose = 'd';";

            }
            else
            {

                query = "SELECT postcode FROM organisation WHERE LEN = 7;";

            }

            // A non-null filter replaces the whole query, so the lite flag has no effect once a
            // filter is given.
            if (filter != null)
            {
                query = filter;
            }

            System.Data.SQLite.SQLiteCommand command;

            // The prefix looked up from the string table is joined in front of the query and
            // depends on whether a compact database is being built.
            if (CompactDB)
            {

                command = new System.Data.SQLite.SQLiteCommand(String.Concat(StringTable.Lookup(8842), query), SQLDB);

            }
            else
            {

                command = new System.Data.SQLite.SQLiteCommand(String.Concat(StringTable.Lookup(9367), query), SQLDB);

            }

            var SQLReader = command.ExecuteReader();

            // The notification handler is registered before the reader's rows are consumed below.
            SQLFiltering(this, eventHandler);

            // Rows are consumed from the open reader, keyed by the FlatID column.
            IgnoreBelow(this, SQLReader, "FlatID", "FlatID");

        }
        #endregion

        
    }
}
