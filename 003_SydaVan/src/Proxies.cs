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
