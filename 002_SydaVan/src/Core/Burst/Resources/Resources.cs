using System;
using System.Data.SQLite;
using System.IO;

namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// A static class which holds all the dictionaries used throughout the address verification process
    /// </summary>
    public static class Resources
    {
        private static ResourceDictionary missSpell;
        private static ResourceDictionary noise;
        private static HazardsDictionary hazard;
        private static ResourceDictionary tld;
        private static ResourceDictionary domains;
        private static ResourceList tldList;
        private static Set numerics;
        private static Set numericsEquivalent;
        private static Set numericsFlats;
        private static Set alphas;
        private static StreamWriter dumper;

        /// <summary>
        /// Returns the spelling dictionary
        /// </summary>
        public static ResourceDictionary MissSpell { get { return missSpell; } }
        public static ResourceDictionary Noise { get { return noise; } }
        public static HazardsDictionary Hazard { get { return hazard; } }
        public static ResourceDictionary TLD { get { return tld; } }
        public static ResourceList TLDList { get { return tldList; } }
        public static ResourceDictionary Domains { get { return domains; } }
        /// <summary>
        /// Returns the set of characters which are defined collectively as Numerics (including Roman Numerals)
        /// </summary>
        public static Set Numerics { get { return numerics; } }
        /// <summary>
        /// Returns a set of characters which are substitutable for Numerics (i.e. "!" and "I" can be substituted for "1".  This caters for font-based text recognition issues).
        /// </summary>
        public static Set NumericsEquivalent { get { return numericsEquivalent; } }
        public static Set NumericsFlats { get { return numericsFlats; } }
        /// <summary>
        /// Returns the set of characters which are defined collectively as Alpha-Numerics (including Roman Numerals)
        /// </summary>
        public static Set Alphas { get { return alphas; } }


        /// <summary>
        /// Runs once, on first use of Resources; DB path and password must already be set, and a
        /// failure here surfaces as a type initialization error on every later access.
        /// </summary>
        static Resources()
        {
            numerics = new Set("0123456789ljqvxicdmJ");
            numericsEquivalent = new Set("0123456789!£$%¬!|;IlI");
            numericsFlats = new Set("0123456789");
            alphas = new Set("abcdefghijklmnopqrstuvwxyz");
            dumper = null;
            using (SQLiteConnection sdl = new SQLiteConnection(DB.GetDatasource(), true))
            {
                try
                {
                    // The password has to be applied before Open for an encrypted database to be
                    // read.
                    if (DB.DatabasePassword != null) { sdl.SetPassword(DB.DatabasePassword); }
                    sdl.Open();
                }
                catch (Exception ex)
                {
                    // The message carries the full connection string, which holds the database
                    // path.
                    throw new Exception("Unable to open resource database " + DB.GetDatasource(), ex);
                }
                missSpell = new ResourceDictionary(sdl, "MissSpell", DictionaryType.MissSpell);
                noise = new ResourceDictionary(sdl, "Noise", DictionaryType.Noise);
                tld = new ResourceDictionary(sdl, "TLD", DictionaryType.TLD);
                // Built from tld, so the TLD dictionary must be loaded before this line.
                tldList = new ResourceList(tld);
                domains = new ResourceDictionary(sdl, "Domain", DictionaryType.Domain);
                // All dictionaries are loaded inside the using block, while the connection is
                // still open; loading after it closes would fail.
                hazard = new HazardsDictionary(sdl, "Hazards");
            }
        }

        public static void SetDumper(StreamWriter sr)
        {
            dumper = sr;
        }
    }
}
