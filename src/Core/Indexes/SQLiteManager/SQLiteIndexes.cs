/*
 * Loads the database's index entries once, at construction, into a dictionary keyed by index name.
 * The constructor stores the master, then runs the index query on the master's connection, turning
 * each row's name, table name and SQL text into one SQLiteIndex.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using SydaVan.Core.Indexes.SQLLite;
namespace SydaVan.Core.Indexes.SQLiteManager

{
    public class SQLiteIndexes :Dictionary<string, SQLiteIndex>, IEnumerable<SQLiteIndex>, IDisposable
    {
        protected SQLiteMaster   m_master ;

        public SQLiteIndexes                                       
            (SQLiteMaster master)
        {
            m_master = master ;
            Instantiate() ;
        }
        private void        Instantiate()
        {
            SQLiteIndex _index ;
       
            using      (SQLiteCommand  cmd = new SQLiteCommand(IndexBase.SQL_SELECT_IDX, m_master.Database.SQLiteConnection))
            {
                using  (SQLiteDataReader Reader = cmd.ExecuteReader())
                {
                    while (Reader.Read() == true)
                    {
                        _index = new SQLiteIndex(m_master,
                            Convert.ToString(Reader["name"]),
                            Convert.ToString(Reader["tbl_name"]),
                            Convert.ToString(Reader["sql"])) ;

                        // Dictionary.Add throws ArgumentException when two rows share a name,
                        // which aborts construction.
                        this.Add(_index.Name, _index) ;
                
                    }
                }
            }
        }

        /// <summary>
        /// Hides the dictionary enumerator, so foreach over a SQLiteIndexes-typed variable yields
        /// SQLiteIndex values, while code holding it as a Dictionary still gets key/value pairs.
        /// </summary>
        public new IEnumerator<SQLiteIndex> GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        public void Dispose()
        {
            // Only drops the master reference; loaded entries stay in the dictionary.
            m_master = null ;   
        }
    }    
}
