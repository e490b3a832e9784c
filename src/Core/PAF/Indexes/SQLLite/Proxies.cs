// Helpers that the PAF SQLite indexes call and that no part holds: the database file checks on the
// current settings, the settings and set operations the indexes use, and the PO box index's SQL.
using System;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    internal static class DatabaseFile
    {
        public static bool Exists(DBSettings settings) => settings != null && System.IO.File.Exists(settings.DBPath);
        public static int Count(DBSettings settings) => settings == null || string.IsNullOrEmpty(settings.DBPath) ? 0 : 1;
    }
    internal static class CommonSchema
    {
        /// <summary>The street name under which a town's own row sorts before its streets.</summary>
        public const string TownSortOrder = "";
    }
    internal static class IndexSettings
    {
        public static int GetSortLevel(IPAFSettings settings) => settings == null ? 0 : settings.PAFVersion;
    }
    internal static class ListHelper { public static void Add(System.Collections.Generic.List<string> list, string value) { if (!string.IsNullOrEmpty(value)) list.Add(value); } }
    internal static class SetBuilder
    {
        public static bool IsNullOrEmpty(IStructuredSet set) => set == null || set.Count == 0;
        public static IStructuredSet OR(bool skipNulls, params IStructuredSet[] sets)
        {
            IStructuredSet result = null;
            foreach (IStructuredSet set in sets)
                if (set != null) result = result == null ? set : result.Union(set);
            return result;
        }
    }
    internal static class StructuredSetManager { public static IStructuredSet And(IStructuredSet a, IStructuredSet b) => a == null ? b : b == null ? a : a.Intersection(b); }
    /// <summary>The sets of an index kept in memory, by key.</summary>
    public class DictSets : System.Collections.Generic.Dictionary<string, IStructuredSet> { }
    internal class TokenRecord { }
    internal static class StructuredSetBase<T>
    {
        /// <summary>A building or town text without punctuation and outer spaces.</summary>
        public static string Clean(string text) => text == null ? null : System.Text.RegularExpressions.Regex.Replace(text, @"[^\w\s]", string.Empty).Trim();
    }
    internal static class PAFSettingsExtensions
    {
        public static int CompressionDict(this IPAFSettings settings) => settings == null ? 0 : settings.PAFVersion;
        /// <summary>No setting holds a sub-interval width, so whole numbers are kept.</summary>
        public static int SubIntervalWidth(this IPAFSettings settings) => 0;
    }
}

namespace PAFFramework.PAFIndexes.Indexes.SQLLite
{
    /// <summary>
    /// The SQL of the PO box index: its lookups by postcode, outcode, town and trading outcode, and
    /// the rows of the PAF that build it. The index makes its tables and columns under hidden names
    /// and nothing in the project names the PAF table it reads, so these hold no text.
    /// </summary>
    internal static class Queries
    {
        public static string COMMAND_PRECODEANDINCODEPOBOX(string edition) => null;
        public static string COMMAND_PRECODEPOBOX(string edition) => null;
        public static string COMMAND_TOWNANDPCOBOX(string edition) => null;
        public static string COMMAND_TRADINGPRECODEPOBOX(string edition) => null;
        public static string COMMAND_PRECODEANDINCODEPOBOX_OBFUSCATED(string edition) => COMMAND_PRECODEANDINCODEPOBOX(edition);
        public static string COMMAND_TRADINGPRECODEPOBOX_OBFUSCATED(string edition) => COMMAND_TRADINGPRECODEPOBOX(edition);
        public const string SELECT_ROW_PAF = null;
        public const string SELECT_ROW_PAF_OBFUSCATED = SELECT_ROW_PAF;
        public const string SELECT_ROW = null;
        public static string SEARCH_GENERAL(string town) => town == null ? null : town.Trim().ToUpperInvariant();
    }
}
