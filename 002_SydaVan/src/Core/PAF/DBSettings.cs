/*
 * Holds the database configuration: a main path, burst and match locations, a compaction flag, a
 * preload flag, one load flag and one integer limit for each of five sets. The parameterless
 * constructor chains to the three-path constructor, which fills in fixed defaults. The full
 * constructor instead takes every value from its caller. All state is public get/set
 * auto-properties, so callers can change any value after construction.
 */
using System.Xml.Serialization;

namespace SydaVan.Core.PAF
{
    //Database settings class
    public class DBSettings
    {
        public string DBPath
        {
            get;
            set;
        }

        public string BurstDBLocation
        {
            get;
            set;
        }

        public string MatchDBLocation
        {
            get;
            set;
        }

        public bool CompactDB
        {
            get;
            set;
        }

        public bool PreLoadDB
        {
            get;
            set;
        }

        public bool OrgsAndBuildingsSetLoad
        {
            get;
            set;
        }

        public bool POBoxSetLoad
        {
            get;
            set;
        }

        public bool PostcodesSetLoad
        {
            get;
            set;
        }

        public bool TfaresSetLoad
        {
            get;
            set;
        }

        public bool TownsSetLoad
        {
            get;
            set;
        }

        public int OrgsAndBuildingsLimit
        {
            get;
            set;
        }

        public int POBoxLimit
        {
            get;
            set;
        }

        public int PostcodesLimit
        {
            get;
            set;
        }

        public int TfaresLimit
        {
            get;
            set;
        }

        public int TownsLimit
        {
            get;
            set;
        }


        /// <summary>
        /// Passes null for all three paths, so a default instance has no locations until they are
        /// set, along with the limits and flags that the chained constructor applies.
        /// </summary>
        public DBSettings()
            : this(null, null, null)
        {
        }

        /// <summary>
        /// Paths are stored as given, with no null or existence check.
        /// </summary>
        public DBSettings(string dBPAth, string burstDBLocation, string matchDBLocation)
        {
            DBPath = dBPAth;
            BurstDBLocation = burstDBLocation;
            MatchDBLocation = matchDBLocation;
            // Each of the five set limits defaults to 1000, for example TownsLimit is 1000 unless
            // set later.
            OrgsAndBuildingsLimit = 1000;
            POBoxLimit = 1000;
            PostcodesLimit = 1000;
            TfaresLimit = 1000;
            TownsLimit = 1000;

            // Every boolean starts false, so nothing is compacted or preloaded by default.
            CompactDB = false;
            PreLoadDB = false;
            OrgsAndBuildingsSetLoad = false;
            POBoxSetLoad = false;
            PostcodesSetLoad = false;
            TfaresSetLoad = false;
            TownsSetLoad = false;
        }

        /// <summary>
        /// Copies each argument straight into its property without validation, so zero or negative
        /// limits are kept as passed. The parameter matchDBPath fills MatchDBLocation.
        /// </summary>
        public DBSettings(string dBPath, string burstDBLocation, string matchDBPath, bool compactDB, bool preLoadDB, bool orgsAndBuildingsSetLoad, bool pOBoxSetLoad, bool postcodesSetLoad, 
            bool tfaresSetLoad, bool townsSetLoad, int orgsAndBuildingsLimit, int pOBoxLimit, int postcodesLimit,
            int tfaresLimit, int townsLimit)
        {
            DBPath = dBPath;
            BurstDBLocation = burstDBLocation;
            MatchDBLocation = matchDBPath;
            OrgsAndBuildingsLimit = orgsAndBuildingsLimit;
            POBoxLimit = pOBoxLimit;
            PostcodesLimit = postcodesLimit;
            TfaresLimit = tfaresLimit;
            TownsLimit = townsLimit;

            //Set the flags to tell the DB whether it should pre-load the sets or load them as they are required
            CompactDB = compactDB;
            PreLoadDB = preLoadDB;
            OrgsAndBuildingsSetLoad = orgsAndBuildingsSetLoad;
            POBoxSetLoad = pOBoxSetLoad;
            PostcodesSetLoad = postcodesSetLoad;
            TfaresSetLoad = tfaresSetLoad;
            TownsSetLoad = townsSetLoad;
        }
    }
}
