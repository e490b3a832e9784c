// Helpers that the PAF file indexes call and that no part holds.
using System.Data.SQLite;

namespace SydaVan.Core.PAF.Indexes.File
{
    /// <summary>The values an import database keeps by key in its Info table (version, record count).</summary>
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

    /// <summary>Unsigned numbers of a few bytes, low byte first, as the address records pack their ids.</summary>
    internal static class ByteOps
    {
        public static uint GetUInt(byte[] bytes, int offset, int length)
        {
            uint value = 0;
            for (int i = length - 1; i >= 0; i--) value = (value << 8) | bytes[offset + i];
            return value;
        }
        public static byte[] GetBytes(uint value, int length)
        {
            var bytes = new byte[length];
            for (int i = 0; i < length; i++) { bytes[i] = (byte)(value & 0xFF); value >>= 8; }
            return bytes;
        }
    }
}
