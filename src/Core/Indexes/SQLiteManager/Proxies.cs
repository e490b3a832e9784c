using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    /// <summary>
    /// Helpers of SQLiteTable: a table's name quoted for SQL, and the single value a query reads.
    /// </summary>
    internal static class SQLiteBuilder
    {
        public static string QuoteIdentifier(SQLiteTable table) => "\"" + table.Name.Replace("\"", "\"\"") + "\"";

        public static object GetScalar(string sql, SQLiteConnection connection)
        {
            using (var command = new SQLiteCommand(sql, connection))
                return command.ExecuteScalar();
        }
    }
}
