using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    /// <summary>
    /// Forwarders for the calls in SQLiteTable, each to the framework call it stands for.
    /// </summary>
    internal static class SQLiteBuilder
    {
        public static string QuoteIdentifier(SQLiteTable table) => "\"" + table.Name.Replace("\"", "\"\"") + "\"";

        public static SQLiteConnection Builder(SQLiteMaster master) => master.Database.SQLiteConnection;

        public static object GetScalar(string sql, SQLiteConnection connection)
        {
            using (var command = new SQLiteCommand(sql, connection))
                return command.ExecuteScalar();
        }
    }
}
