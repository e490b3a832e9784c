/*
 * Builds an in-memory view of a SQLite database's schema. SQLiteMaster keeps the database it is
 * given, then fills its table, view and index collections in that order. The index collection
 * reads its rows through the master's connection as soon as it is constructed. Disposing the
 * master disposes all three collections.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    public class SQLiteIndexes : Dictionary<string, SQLiteIndex>, IEnumerable<SQLiteIndex>, IDisposable
    {
        protected SQLiteMaster? m_master;


        public SQLiteIndexes(SQLiteMaster? master)
        {

            m_master = master;

            // Loading runs in the constructor, so master, its DB and DBConnection must be non-null
            // here or a NullReferenceException is thrown.
            Load_Data();
        }

        void Load_Data()
        {

            SQLiteIndex? sQLiteIndex = default!;

            using (SQLiteCommand cmd = SQLiteCommonFunctions.CreateCommand(SQLiteQueries.INDEX_CONNECTION_GET, m_master!.DB!.DBConnection))
            using (SQLiteDataReader sdr = SQLiteCommonFunctions.ExecuteReader(cmd))
            {
                while (sdr.Read())
                {
                    sQLiteIndex = SQLiteCommonFunctions.CreateSQLiteIndex(m_master!, sdr.GetStringDef("index_map"), sdr.GetStringDef("mapped_to_table"), sdr.GetStringDef("indexes"));

                    // Add throws ArgumentException if two rows produce the same index Name.
                    this.Add(sQLiteIndex.Name, sQLiteIndex);
                }
            }

        }



        /// <summary>
        /// Hides the dictionary's enumerator, so foreach over this type yields index objects rather
        /// than key/value pairs.
        /// </summary>
        public new IEnumerator<SQLiteIndex> GetEnumerator()
        {

            IEnumerator<SQLiteIndex>? iEnumerator = default!;

            iEnumerator = this.Values.GetEnumerator();

            return iEnumerator;
        }


        public void Dispose()
        {
            // Only drops the master reference; loaded entries remain in the dictionary.
            m_master = null;

        }


    }



    public class SQLiteMaster : IDisposable
    {
        SQLiteTables SQLiteTables1 = default!;
        SQLiteTables SQLiteTables2 = default!;
        public SQLiteTables SQLiteTables { get { return SQLiteTables1; } }

        public SQLiteTables SQLiteViews { get { return SQLiteTables2; } }


        SQLiteIndexes? SQLiteIndexes1 = default!;
        public SQLiteIndexes? SQLiteIndexes { get { return SQLiteIndexes1; } }


        SQLiteDatabase? SQLiteDatabase1 = default!;
        public SQLiteDatabase? DB { get { return SQLiteDatabase1; } }


        public SQLiteMaster(SQLiteDatabase DB)
        {
            // Set before the collections are built, because each receives this master and index
            // loading immediately reads DB.
            SQLiteDatabase1 = DB;

            SQLiteTables1 = SQLiteTables.GetTables(this, "SQLite_Master");

            SQLiteTables2 = SQLiteTables.GetViews(this, "SQLite_Master");

            SQLiteIndexes1 = new SQLiteIndexes(this);
        }


        public void Dispose()
        {
            SQLiteTables1.Dispose();

            SQLiteTables2.Dispose();

            SQLiteIndexes1!.Dispose();
        }
    }
}
