using System.Data.SQLite;
using System.IO;
using SydaVan.Core.Indexes;

namespace SydaVan.Core.PAF.Resources
{
    // Helpers the PAF lookup loaders call: the alias database attach, the Royal Mail database
    // folder, the alias queries, whole-table size-based lookups, compaction and scalar queries.

    // The alias maps: county, town and street aliases of the PAF, built from the Royal Mail
    // alias tables of the import database.
    internal static class AliasMapExtensions
    {
        /// <summary>Attaches the Royal Mail database the alias tables are read from, as RMDB.</summary>
        public static void AttachDatabase(this SQLiteConnection connection, string path)
        {
            using (var command = new SQLiteCommand("ATTACH DATABASE @path AS RMDB", connection))
            {
                command.Parameters.AddWithValue("@path", path);
                command.ExecuteNonQuery();
            }
        }
    }
    /// <summary>The folder of the Royal Mail databases the import reads.</summary>
    internal static class RoyalMailDatabaseFolder { public static string Get() => string.IsNullOrEmpty(Database.GetPath()) ? string.Empty : Path.GetDirectoryName(Database.GetPath()) + Path.DirectorySeparatorChar; }
    // The queries of the alias rows (county, former county, town location, town alias and street
    // alias), which 002 hides behind these helpers. Nothing in the project names the tables they
    // read (the 003 copy's queries don't fit its own readers), so the helpers hold no text.
    internal static class RMDBLIST
    {
        public static string GetCounty() => null;
        public static string GetMOB() => null;
    }
    internal static class Pode
    {
        public static string Location() => null;
        public static string PNRREQ() => null;
    }
    internal static class PNR { public static string GetTFare() => null; }

    // The in-memory lookups (MemLUPS) of the PAF, read from the import databases.
    internal static class LoadSizeBasedLookups
    {
        public static SizeBasedLookup ReadTable(int elements, string dbPath, string password, string table, string dataFile) => new SizeBasedLookup(elements, dbPath, password, "SELECT * FROM " + table, "ID");
    }
    internal static class LookupCompaction
    {
        // The lookups hold only what they read, so there is nothing further to release.
        public static void Compact(this POBoxIDLUP lookup) { }
        public static void Compact(this NumberOfHouseholdsIDLUP lookup) { }
        public static void Compact(this OrganisationIDLUP lookup) { }
        public static void Compact<K, V>(this MemorySingleIndex<K, V> lookup) => lookup.Commit();
    }
    internal static class SqLiteHelper
    {
        public static T GetDataFromDatabase<T>(SQLiteConnection connection, string sql)
        {
            using (var command = new SQLiteCommand(sql, connection))
                return (T)System.Convert.ChangeType(command.ExecuteScalar(), typeof(T));
        }
    }
}
