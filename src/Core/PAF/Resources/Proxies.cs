using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Resources
{
    // Forwarders for the calls in the PAF lookup loaders, each to the member it stands for.

    internal static class Holder311
    {
        public static void Advance(ISplash1 splash) => splash.Update();
    }

    // The alias maps: county, town and street aliases of the PAF, built from the Royal Mail
    // alias tables of the import database and kept as interval trees and lookups.
    internal static class AliasMapExtensions
    {
        public static IntervalTreeSets ToIntervalTree(this IEnumerable<Interval> intervals) => new IntervalTreeSets(intervals);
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
    /// <summary>Opens the Royal Mail fixed-length files the import reads, through the field map.</summary>
    internal static class RoyalMailConnections
    {
        public static SydaVan.Core.PAF.Import.FixedLengthReader OpenConnection(string path, string map, System.Text.Encoding encoding) => new SydaVan.Core.PAF.Import.FixedLengthReader(path, map, encoding);
        public static SydaVan.Core.PAF.Import.MultiFixedLengthReader OpenConnectionMultiFields(string path, string map, int numberOfTypes, System.Text.Encoding encoding) => new SydaVan.Core.PAF.Import.MultiFixedLengthReader(path, map, numberOfTypes, encoding);
    }
    internal static class MultiIndexLoader
    {
        public static MemoryMultiIndex<K, V> InitiateFromStream<K, V>(KeyValuePair<K, MemoryMultiIndex<K, V>.DictionaryItem>[] items) => new MemoryMultiIndex<K, V>(items);
    }
    /// <summary>The folder of the Royal Mail databases the import reads.</summary>
    internal static class RMDBDBRM { public static string GetRMDBLocationHistory() => string.IsNullOrEmpty(Database.GetPath()) ? string.Empty : Path.GetDirectoryName(Database.GetPath()) + Path.DirectorySeparatorChar; }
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
    internal static class SQLLiteConnections { public static void Close(SQLiteConnection connection) => connection.Close(); }

    // The in-memory lookups (MemLUPS) of the PAF, read from the import databases.
    internal static class LoadSizeBasedLookups
    {
        public static SizeBasedLookup SerialiseBuildingsLookup(int elements, string dbPath, string password, string table, string dataFile) => new SizeBasedLookup(elements, dbPath, password, "SELECT * FROM " + table, "ID");
    }
    internal static class LoadInMemoryIndex
    {
        public static MemorySingleIndex<int, SydaVan.Core.Indexes.Compression.lstring> LoadLocalityIndex(string dbPath, string password, string table, string idField, string[] valueFields) => new MemorySingleIndex<int, SydaVan.Core.Indexes.Compression.lstring>(dbPath, password, table, idField, valueFields);
        public static MemorySingleIndex<long, SydaVan.Core.Indexes.Compression.lstring> LoadIDLookup(string dbPath, string password, string table, string idField, string[] valueFields) => new MemorySingleIndex<long, SydaVan.Core.Indexes.Compression.lstring>(dbPath, password, table, idField, valueFields);
        public static MemorySingleIndex<string, long> LoadPostcodeIndex(string dbPath, string password, string table, string idField, string[] valueFields) => new MemorySingleIndex<string, long>(dbPath, password, table, idField, valueFields);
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
        public static bool HasPasswordBeenProvided(string password) => !string.IsNullOrEmpty(password);
        public static void SetPassword(SQLiteConnection connection, string password) => connection.SetPassword(password);
        public static void OpenConnection(SQLiteConnection connection) => connection.Open();
        public static SQLiteConnection GetConnection(string connectionString) => new SQLiteConnection(connectionString, true);
        public static T GetDataFromDatabase<T>(SQLiteConnection connection, string sql)
        {
            using (var command = new SQLiteCommand(sql, connection))
                return (T)System.Convert.ChangeType(command.ExecuteScalar(), typeof(T));
        }
        public static object GetValue(SQLiteDataReader reader, int index) => reader.GetValue(index);
    }
    internal static class CryptoServiceProviderPool { public static System.Security.Cryptography.DESCryptoServiceProvider GetInstance() => new System.Security.Cryptography.DESCryptoServiceProvider(); }
    internal static class FileManager
    {
        public static Stream GetStream(string path, FileMode mode) => System.IO.File.Open(path, mode);
        public static Stream GetStream(string path, FileMode mode, FileAccess access, FileShare share) => System.IO.File.Open(path, mode, access, share);
    }
}

namespace SydaVan.Core.SqlLite
{
    internal static class ExceptionManager
    {
        public static System.Exception DataBaseCreationException(string message, System.Exception inner) => new System.Exception(message, inner);
    }
}
