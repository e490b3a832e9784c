/*
 * Holds one index's name, table name, SQL text and the SQLiteMaster it was given, all set by the
 * constructor as public fields.
 */
using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    public class SQLiteIndex
    {
        public string Name;
        public string TableName;
        public string SQL;
        public SQLiteMaster Master;

        public SQLiteIndex(SQLiteMaster master, string name, string tableName, string sql)
        {
            Name = name;
            TableName = tableName;
            SQL = sql;
            Master = master;
        }
    }
}
