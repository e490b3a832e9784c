/*
 * Shared lookup data for address parsing, loaded once by the static constructor on first access to
 * any member. It opens the SQLite connection that DB supplies and sets the password first when one
 * is configured. It then fills four country dictionaries from named tables and closes the
 * connection, whether loading succeeds or fails. Last, it turns the resource strings into
 * character sets, which the Burst constructor passes to Paragraph for splitting and punctuation.
 * If the static constructor throws, .NET marks the type as failed, and every later access raises a
 * TypeInitializationException.
 */
using SydaVan.Core.Burst.Resources;
using SQLitez = System.Data.SQLite.SQLiteConnection;
using System;

namespace SydaVan.Core.Burst.Address
{
    public static class Resources
    {
        public static ResourceDictionary Country
        {
            get { return m_Country; }
        }
        static ResourceDictionary m_Country;

        public static ResourceDictionary CountryDependency
        {
            get { return m_CountryDependency; }
        }
        static ResourceDictionary m_CountryDependency;

        public static ResourceDictionary CountryTraceElement
        {
            get { return m_CountryTraceElement; }
        }
        static ResourceDictionary m_CountryTraceElement;

        public static ResourceDictionary CountryTracePostcode
        {
            get { return m_CountryTracePostcode; }
        }
        static ResourceDictionary m_CountryTracePostcode;

        public static Set Split
        {
            get { return m_Split; }
        }
        static Set m_Split;

        public static Set SplitKeep
        {
            get { return m_SplitKeep; }
        }
        static Set m_SplitKeep;

        public static Set SplitAttached
        {
            get { return m_SplitAttached; }
        }
        static Set m_SplitAttached;

        public static Set SecondarySplit
        {
            get { return m_SecondarySplit; }
        }
        static Set m_SecondarySplit;
        
        public static Set Punctuations
        {
            get { return PunctuationsSet; }
        }
        /// <summary>
        /// Exposed read-only through Punctuations; AuxiliarySet, built from the BOMs string, has no
        /// public property and is reachable only inside the assembly.
        /// </summary>
        static internal Set PunctuationsSet;
        static internal Set AuxiliarySet;

        static Resources()
        {
            SQLitez connection = DB.GetConnection(DB.SQLiteConnectionName, true);
            try
            {
                try
                {
                    // The password must be set before Open, because the connection needs it to
                    // open the database.
                    if (DB.DatabasePassword != null) { connection.SetPassword(DB.DatabasePassword); }
                    // Open failures are wrapped in a single resource-failure exception, with the
                    // original kept as the inner exception.
                    connection.Open();
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("Resource failure - Country.Resources", DB.SQLiteConnectionName), ex);
                }
                m_Country = DB.GetCountries(connection, "Country", DictionaryType.Country);
                m_Country.CheckTwo(2);
                // CountryDependency is derived from the loaded Country dictionary rather than read
                // from its own table.
                m_CountryDependency = m_Country.CheckExists(3);
                m_CountryTraceElement = DB.GetCountries(connection, "UKCountryTraceElement", DictionaryType.UKCountryTraceElement);
                m_CountryTracePostcode = DB.GetCountries(connection, "CountryTracePostcode", DictionaryType.UKCountryTracePostcode);
            }
            finally
            {
                // Runs after loading succeeds or fails, so the connection is never left open by
                // this constructor.
                if (connection != null) { connection.Close(); }
            }

            // The character sets come from resource strings, not the database, so they are built
            // after the connection is closed.
            m_Split = SydaVan.Core.Burst.Resources.String.Split.IgnoreInvalidCharsAsSet();
            m_SplitKeep = SydaVan.Core.Burst.Resources.String.SplitKeep.IgnoreInvalidCharsAsSet();
            m_SplitAttached = SydaVan.Core.Burst.Resources.String.SplitAttached.IgnoreInvalidCharsAsSet();
            m_SecondarySplit = SydaVan.Core.Burst.Resources.String.SecondarySplit.IgnoreInvalidCharsAsSet();
            AuxiliarySet = SydaVan.Core.Burst.Resources.String.BOMs.IgnoreInvalidCharsAsSet();
            PunctuationsSet = SydaVan.Core.Burst.Resources.String.Punctuations.IgnoreInvalidCharsAsSet();
        }
    }
}
