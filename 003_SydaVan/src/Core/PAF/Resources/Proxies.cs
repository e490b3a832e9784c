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
    internal static class MultiIndexLoader
    {
        public static MemoryMultiIndex<K, V> InitiateFromStream<K, V>(KeyValuePair<K, MemoryMultiIndex<K, V>.DictionaryItem>[] items) => new MemoryMultiIndex<K, V>(items);
    }
    /// <summary>The folder of the Royal Mail databases the import reads.</summary>
    internal static class RMDBDBRM { public static string GetRMDBLocationHistory() => string.IsNullOrEmpty(Database.GetPath()) ? string.Empty : Path.GetDirectoryName(Database.GetPath()) + Path.DirectorySeparatorChar; }
    /// <summary>The alias rows of the attached Royal Mail database: start and end address ids, the alias and its kind.</summary>
    internal static class RMDBLIST
    {
        public static string GetCounty() => "SELECT StartID, EndID, County, CountyType FROM RMDB.CountyAlias ORDER BY StartID";
        public static string GetMOB() => "SELECT StartID, EndID, County, 'MOB' FROM RMDB.FormerCounty ORDER BY StartID";
    }
    internal static class Pode
    {
        public static string Location() => "SELECT LocalityID, PostTown FROM RMDB.PostTownLocation";
        public static string PNRREQ() => "SELECT PostTown, Alias FROM RMDB.PostTownAlias";
    }
    internal static class PNR { public static string GetTFare() => "SELECT StartID, EndID, Thoroughfare, Descriptor FROM RMDB.ThoroughfareAlias ORDER BY StartID"; }
    internal static class SQLLiteConnections { public static void Close(SQLiteConnection connection) => connection.Close(); }
}
