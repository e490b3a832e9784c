using System.Data.SQLite;

/// <summary>
/// Members that the top-level files of 003 call on other classes.
/// </summary>
internal static class ConnectionCreator
{
    /// <summary>
    /// Copies the database at the path into memory: the tables and indexes named, or all of them.
    /// </summary>
    public static SQLiteConnection Create(string path, string[] tables, string[] indexes) =>
        SydaVan.Core.Indexes.SQLLite.Engine.MoveDBToMemory(path, tables, indexes);
}

internal static class SingletonHolder494
{
    public static SydaVan.Core.Address.Burst.Formatter.Formatter.Settings wze(bool splitLines, bool joinLines, bool dropOrg, bool dropDepartment,
        bool dropExtras, bool allowCountryDrop, bool allowCountyDrop, bool allowLocailtyDrop) =>
        new SydaVan.Core.Address.Burst.Formatter.Formatter.Settings(splitLines, joinLines, dropOrg, dropDepartment, dropExtras, allowCountryDrop, allowCountyDrop, allowLocailtyDrop);
}

// The column readings of AddressRecord: a column's value, as text or as a number.
internal static class ColumnReader { public static object twd(SQLiteDataReader reader, string column) => reader[column]; }
internal static class BuilderText { public static string qsw(object value) => System.Convert.ToString(value); }
internal static class SelfHolder249 { public static string zqi(object value) => value.ToString(); }
internal static class SelfHolder250 { public static int zqk(object value) => System.Convert.ToInt32(value); }
internal static class SelfHolder251 { public static int zqm(object value) => System.Convert.ToInt32(value); }
internal static class StringChecks { public static bool qno(string text) => string.IsNullOrEmpty(text); }
internal static class MessageFormatter2 { public static string FormatMessage(string format, string value) => string.Format(format, value); }
