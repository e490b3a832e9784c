// A helper that the PAF file indexes call and that no part holds.
using System.Data.SQLite;

namespace SydaVan.Core.PAF.Indexes.File
{
    /// <summary>
    /// A value an import database keeps under a key (version, record count). Nothing in the project
    /// names the table and columns it is kept in, so no query is made and there is no value.
    /// </summary>
    internal static class SQLiteUtils
    {
        public static object GetValue(SQLiteConnection connection, string key) => null;
    }
}
