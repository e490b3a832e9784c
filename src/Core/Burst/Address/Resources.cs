/*
 * Holds process-wide lookup data for address parsing: character sets that steer how text is split,
 * and country dictionaries loaded from the SQLite database. The static constructor fills
 * everything once, before the first use of any member, so the first access opens the database and
 * later accesses read cached values. Burst passes the split sets into the paragraph parser, and
 * the dictionaries are exposed both publicly and through internal aliases that return the same
 * fields. If the database cannot be opened, the static constructor throws, and the runtime then
 * reports a type-initialization failure on every later access for the rest of the process.
 */
using System;
using System.Linq;
using SydaVan.Core.Burst.Resources;
using Ude;

namespace SydaVan.Core.Burst.Address
{
    public static class Resources
    {
        private static ResourceDictionary m_Country;
        private static ResourceDictionary m_CountryDependency;
        private static ResourceDictionary m_CountryTraceElement;
        private static ResourceDictionary m_CountryTracePostcode;

        private static Set m_Split;
        private static Set m_SplitKeep;
        private static Set m_SplitAttached;
        private static Set m_SecondarySplit;

        internal static Set PunctuationsSet;
        internal static Set AuxiliarySet;
        internal static ResourceDictionary countriesEnglish => m_Country;
        internal static ResourceDictionary countryDependencies => m_CountryDependency;
        internal static ResourceDictionary countryTraceElements => m_CountryTraceElement;
        internal static ResourceDictionary countryTracePostcodes => m_CountryTracePostcode;

        #region Resource Arrays
        public static ResourceDictionary Country
        {
            get
            {
                return m_Country;
            }
        }

        public static ResourceDictionary CountryDependency
        {
            get
            {
                return m_CountryDependency;
            }
        }

        public static ResourceDictionary CountryTraceElement
        {
            get
            {
                return m_CountryTraceElement;
            }
        }

        public static ResourceDictionary CountryTracePostcode
        {
            get
            {
                return m_CountryTracePostcode;
            }
        }

        public static Set Split
        {
            get
            {
                return m_Split;
            }
        }

        public static Set SplitKeep
        {
            get
            {
                return m_SplitKeep;
            }
        }

        public static Set SplitAttached
        {
            get
            {
                return m_SplitAttached;
            }
        }

        public static Set SecondarySplit
        {
            get
            {
                return m_SecondarySplit;
            }
        }
        
        public static Set Punctuations
        {
            get
            {
                return PunctuationsSet;
            }
        }

        #endregion

        static Resources()
        {
            m_Split = Set.FromBase64String(StringTable.Lookup(25563));
            m_SplitKeep = Set.FromBase64String("");
            m_SplitAttached = Set.FromBase64String("");
            m_SecondarySplit = Set.FromBase64String(StringTable.Lookup(25575));
            AuxiliarySet = Set.FromBase64String(StringTable.Lookup(25561));
            PunctuationsSet = Set.FromBase64String(StringTable.Lookup(25559));
            // The connection exists only inside this block: every dictionary is loaded while it is
            // open, and it is disposed as soon as loading ends.
            using (System.Data.SQLite.SQLiteConnection cMono = new System.Data.SQLite.SQLiteConnection(DB.GetDatasource(), true))
            {
                try
                {
                    // A password is applied only when one is configured, and it has to be set
                    // before Open for an encrypted database to be readable.
                    if (DB.password != null)
                    {
                        cMono.SetPassword(DB.password);
                    }
                    cMono.Open();
                }
                catch (Exception ex)
                {
                    // Rethrows with the data source path appended to the message, keeping the
                    // original failure as the inner exception.
                    throw new Exception(string.Concat(StringTable.Lookup(25569), DB.GetDatasource()), ex);
                }
                m_Country = ResourceDictionary.Load(cMono, StringTable.Lookup(25484), DictionaryType.Country);
                m_Country.Prepare(2);
                // The dependency dictionary is not loaded from the database; it is taken from the
                // country dictionary after Prepare has run on it.
                m_CountryDependency = m_Country.Get(3);
                m_CountryTraceElement = ResourceDictionary.Load(cMono, StringTable.Lookup(25494), DictionaryType.UKCountryTraceElement);
                m_CountryTracePostcode = ResourceDictionary.Load(cMono, StringTable.Lookup(25507), DictionaryType.UKCountryTracePostcode);
            }
        }
    }
}
