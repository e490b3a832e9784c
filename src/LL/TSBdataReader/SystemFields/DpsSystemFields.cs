/*
 * Keeps a process-wide prefix and list of DPS system field names in static fields that any caller
 * can read or replace.
 */
#region

using System.Collections.Generic;

#endregion

namespace SydaVan.LL.TSBdataReader.SystemFields
{
    public static class DpsSystemFields
    {

        #region Static Fields

        static string systemFieldPrefix = "DPS Data ";

        /// <summary>
        /// Each of the three names starts with the prefix; for example, "DPS Data Valid From &amp;
        /// To" begins with "DPS Data " including its trailing space.
        /// </summary>
        static List<string> systemFields = new List<string> {"DPS Data Valid From & To", "DPS Data Replacements Details", "DPS Data Backup Undecided is Nth"};

        #endregion

        #region Public Properties

        public static string SystemFieldPrefix { get { return systemFieldPrefix; } set { systemFieldPrefix = value; } }

        /// <summary>
        /// The setter swaps the shared list for every caller in the process. The getter hands out
        /// the live list, so adding to it also changes what all readers see.
        /// </summary>
        public static System.Collections.Generic.List<string> SystemFields { get { return systemFields; } set { systemFields = value; } }

        #endregion

    }
}
