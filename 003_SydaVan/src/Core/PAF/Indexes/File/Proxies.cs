// Helpers that the PAF file indexes call and that no part holds.
using System.Data.SQLite;

namespace SydaVan.Core.PAF.Indexes.File
{
    /// <summary>The values an import database keeps by key in its Info table (version, record count).</summary>
    internal static class AddressItemFactory { public static AddressItem Create(SQLiteDataReader r) => new AddressItem(r); }

    internal static class SQLiteUtils
    {
        public static object GetValue(SQLiteConnection connection, string key)
        {
            using (var command = new SQLiteCommand("SELECT Data FROM Info WHERE Key = @key", connection))
            {
                command.Parameters.AddWithValue("@key", key);
                return command.ExecuteScalar();
            }
        }
    }
}
