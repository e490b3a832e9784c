using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    /// <summary>
    /// Holds one index's name, owning table and definition. Master refers back to the SQLiteMaster
    /// that listed it. The constructor stores the values as given, with no checks.
    /// </summary>
    public class SQLiteIndex
    {
        /// <summary>The name of the index</summary>
        public string Name;

        /// <summary>The table name</summary>
        public string TableName;

        /// <summary>The SQL</summary>
        public string SQL;

        /// <summary>The SQLite_Master</summary>
        public SQLiteMaster Master;

        /// <summary>Constructor</summary>
        /// <param name="name">The name of the index</param>
        /// <param name="sql">The SQL</param>
        public SQLiteIndex(SQLiteMaster master, string name, string tableName, string sql)
        {
            Name = name;

            TableName = tableName;

            SQL = sql;

            Master = master;
        }
    }
}
