/*
 * Looks up organisation entries for a phrase through an SQLite-backed index, and builds that index
 * from a source SQLite database. The constructor binds the engine and applies the settings. It
 * opens the index file only when the database settings are valid and enable organisations.
 * ChangeSettings rebuilds the lookup command, adding a version suffix when the version is above
 * zero. Get cleans and standardises a phrase before calling GetRaw, which tries a lower-case
 * lookup first and falls back to that command.
 */
using System;
using System.Data.SQLite;
using SydaVan.Core.PAF.Resources;


namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public sealed class Organisation : Core.Indexes.SQLLite.IndexBase, IPAFIndex
    {
        /// <summary>
        /// Ordered lookup command taking one parameter; ChangeSettings replaces it, so lookups
        /// follow the most recently applied settings.
        /// </summary>
        Core.Indexes.SQLLite.IndexBase.CommandAndSet organisationCommand;
        public Organisation() : base() { }
        public Organisation(Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
        {
            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            this.ChangeSettings(settings);

            // Missing, invalid or organisation-disabled settings skip binding, though the lookup
            // command from ChangeSettings is already built.
            if (Database.Settings == null || !Database.Settings.IsValid() || !Database.Settings.UseOrganisations)
                return;

            string fileName = PayloadLoader.GetString(6137);
            bool hasVersion = Database.Settings.Version > 0;
            // With version 3, another loaded string and "3" are appended to the base name; zero or
            // negative keeps the base name.
            if (hasVersion)
            {
                int version = Database.Settings.Version;
                fileName = string.Concat(fileName, PayloadLoader.GetString(6051), version.ToString());
            }
            BindIndex(fileName);
        }
        public void ChangeSettings(IPAFSettings settings)
        {
            string s = "";
            bool hasVersion = settings.Version > 0;
            if (hasVersion)
            {
                int version = settings.Version;
                s = string.Concat(PayloadLoader.GetString(6069), version.ToString());
            }
            organisationCommand = GetCommandAndSet(PayloadLoader.GetString(6029), string.Format(PayloadLoader.GetString(6045), s), 1, Core.Indexes.Sets.StructuredSetType.Ordered);
        }
        public Core.Indexes.Sets.IStructuredSet GetRaw(string Phrase)
        {
            // Null or empty phrases return null without querying the index.
            if (string.IsNullOrEmpty(Phrase))
                return null;
            Core.Indexes.Sets.IStructuredSet l = LowerCaseLookup(Phrase);
            if (l == null)
                l = IndexLookup(organisationCommand, new string[] { Phrase });
            return l;
        }
        public Core.Indexes.Sets.IStructuredSet Get(string Phrase)
        {
            if (string.IsNullOrEmpty(Phrase))
                return null;
            // Text is cleaned before standardising, so GetRaw receives the normalised form.
            string name = StandardiseName(CleanText(Phrase));
            return GetRaw(name);
        }
        public void CreateOrg(string sourceSQLFile, string SQLPassword, bool CompactDB, Core.Indexes.SQLLite.IndexBase.RecordNotificationHandler eventHandler, bool lite = false, string filter = null)
        {
            SQLiteConnection connection = new SQLiteConnection(string.Concat(PayloadLoader.GetString(5712), sourceSQLFile, PayloadLoader.GetString(6541)), true);
            if (!string.IsNullOrEmpty(SQLPassword))
                connection.SetPassword(SQLPassword);
            connection.Open();

            string selection = PayloadLoader.GetString(6552);
            if (lite)
                selection = PayloadLoader.GetString(6501);
            // A non-null filter overrides both the default and lite selections, even when empty.
            if (filter != null)
                selection = filter;

            SQLiteCommand command;
            // CompactDB only chooses between two query templates; both embed the same selection.
            if (CompactDB)
                command = new SQLiteCommand(string.Format(PayloadLoader.GetString(6379), selection), connection);
            else
                command = new SQLiteCommand(string.Format(PayloadLoader.GetString(6894), selection), connection);
            SQLiteDataReader reader = command.ExecuteReader();

            // The handler is set before FillIndex so it is in place while records are read.
            SetNotificationHandler(eventHandler);
            FillIndex(reader, PayloadLoader.GetString(7547), new string[] { PayloadLoader.GetString(7547) });
        }
    }
}
