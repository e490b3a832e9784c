// Forwarders for the obfuscator's helper classes that the PAF SQLite indexes call: the database
// checks on the current settings and the commands of IndexBase under the names the indexes use.
using System;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    internal static class SelfHolder040 { public static bool VerifyDatabase(DBSettings settings) => settings != null && System.IO.File.Exists(settings.DBPath); }
    internal static class SelfHolder049 { public static bool DatabaseExists(DBSettings settings) => settings != null && System.IO.File.Exists(settings.DBPath); }
    internal static class SelfHolder050 { public static int DatabaseCount(DBSettings settings) => settings == null || string.IsNullOrEmpty(settings.DBPath) ? 0 : 1; }
    internal static class CommonSchema
    {
        /// <summary>The street name under which a town's own row sorts before its streets.</summary>
        public const string TownSortOrder = "";
    }
}
