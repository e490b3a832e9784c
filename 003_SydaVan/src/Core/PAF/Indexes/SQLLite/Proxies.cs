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

    // The commands of IndexBase as the indexes call them.
    internal static class SelfHolder044 { public static IndexBase.CommandAndSet CreateCommand(IndexBase index, string id, string sql, int paramCount, StructuredSetType type) => index.AddCommand(id, sql, paramCount, type); }
    internal static class SelfHolder092 { public static void CreateIndex(IndexBase index, string sourceFile, string password, string sql, string indexName, IndexBase.RecordNotificationHandler handler, string[] columns) => index.CreateIndexData(sourceFile, password, sql, indexName, handler, columns); }
    internal static class SetLookup { public static IStructuredSet Execute(IndexBase index, IndexBase.CommandAndSet command, string[] values) => index.Get(command, values); }
    internal static class SetKeyLookup { public static IStructuredSet Get(IndexBase index, IndexBase.CommandAndSet command, params object[] values) => index.Get(command, values); }
    internal static class SelfHolder091 { public static void SetSettings(IPAFIndex index, IPAFSettings settings) => index.ChangeSettings(settings); }
    internal static class SelfHolder093 { public static void SetSettings(IPAFIndex index, IPAFSettings settings) => index.ChangeSettings(settings); }
    internal static class AliasBuilder
    {
        public static string Concat(string a, string b) => a + b;
        public static string Append(string a, string b) => a + b;
    }
    internal static class SingletonHolder485 { public static SydaVan.Core.Indexes.MemorySingleIndex<string, long> GetInstance() => Static.OutcodeStringLUP; }
    internal static class SingletonHolder486 { public static SydaVan.Core.Indexes.MemorySingleIndex<string, long> GetInstance() => Static.IncodeStringLUP; }
    internal static class CommandConverter { public static System.Data.SQLite.SQLiteParameterCollection GetParameters(System.Data.SQLite.SQLiteCommand command) => command.Parameters; }
    internal static class SqlParameterLocator { public static System.Data.SQLite.SQLiteParameter GetAt(System.Data.SQLite.SQLiteParameterCollection parameters, int index) => parameters[index]; }
    internal static class ParameterValueSetter { public static void SetValue(System.Data.SQLite.SQLiteParameter parameter, object value) => parameter.Value = value; }
    internal static class SqlScalarExecutor { public static object ExecuteScalar(System.Data.SQLite.SQLiteCommand command) => command.ExecuteScalar(); }
    internal static class SelfHolder081 { public static int GetSortLevel(IPAFSettings settings) => settings == null ? 0 : settings.PAFVersion; }
    internal static class DbItemIndexer
    {
        public static string ToText(ref int value) => value.ToString();
        public static string Text(object value) => value == null ? null : value.ToString();
    }
}

namespace SydaVan.Engine
{
    using SydaVan.Core.PAF.Resources;

    /// <summary>The outcode and incode ids of the PAF lookups, and town names as the indexes key them.</summary>
    internal static class OutCodes { public static long GetFirst(string outcode) => Static.OutcodeStringLUP.GetFirst(outcode); }
    internal static class InCodes { public static long GetFirst(string incode) => Static.IncodeStringLUP.GetFirst(incode); }
    internal static class TownsIndex { public static string GetCharacterTown(string town) => town == null ? null : town.Trim().ToUpperInvariant(); }
}

namespace PAFFramework.PAFIndexes.Indexes.SQLLite
{
    /// <summary>
    /// The SQL of the PO box index: its lookups by postcode, outcode, town and trading outcode (the
    /// rows of POBox{edition}, one per PO box, with the ids of its addresses as ranges), and the
    /// rows of the PAF that build it.
    /// </summary>
    internal static class Queries
    {
        public static string COMMAND_PRECODEANDINCODEPOBOX(string edition) => "SELECT IDS FROM POBox" + edition + " WHERE Outcode = ? AND Incode = ? AND POBox = ?";
        public static string COMMAND_PRECODEPOBOX(string edition) => "SELECT IDS FROM POBox" + edition + " WHERE POBox = ?";
        public static string COMMAND_TOWNANDPCOBOX(string edition) => "SELECT IDS FROM POBox" + edition + " WHERE Town = ? AND POBox = ?";
        public static string COMMAND_TRADINGPRECODEPOBOX(string edition) => "SELECT IDS FROM POBox" + edition + " WHERE Outcode = ? AND POBox = ?";
        public static string COMMAND_PRECODEANDINCODEPOBOX_OBFUSCATED(string edition) => COMMAND_PRECODEANDINCODEPOBOX(edition);
        public static string COMMAND_TRADINGPRECODEPOBOX_OBFUSCATED(string edition) => COMMAND_TRADINGPRECODEPOBOX(edition);
        public const string SELECT_ROW_PAF = "SELECT OutcodeID AS Outcode, IncodeID AS Incode, POBoxNumber AS POBox, PostTown AS Town, AddressKey AS ID FROM PAF";
        public const string SELECT_ROW_PAF_OBFUSCATED = SELECT_ROW_PAF;
        public const string SELECT_ROW = " WHERE POBoxNumber <> '' ORDER BY POBoxNumber";
        public static string SEARCH_GENERAL(string town) => town == null ? null : town.Trim().ToUpperInvariant();
    }
}
