/*
 * Holds the table, view and index collections of one SQLite database, all built eagerly when the
 * master is constructed; each collection receives this master and reaches the database through it.
 */
namespace SydaVan.Core.Indexes.SQLiteManager
{
    public class SQLiteMaster:
        System.IDisposable
    {
        private SQLiteTables   m_sqlite_tables ;
        private SQLiteTables   m_sqlite_views ;
        private SQLiteIndexes  m_sqlite_indexes ;
        private SQLiteDatabase m_sqlite_database ;

        public SQLiteTables   SQLiteTables  { get { return m_sqlite_tables ; } }
        public SQLiteTables   SQLiteViews   { get { return m_sqlite_views ; } }
        public SQLiteIndexes  SQLiteIndexes { get { return m_sqlite_indexes ; } }
        public SQLiteDatabase Database      { get { return m_sqlite_database ; }}
        
        public SQLiteMaster(SQLiteDatabase DB)
        {
            // Must be set before the collections are created, because SQLiteIndexes queries
            // Database inside its own constructor.
            m_sqlite_database = DB ;
            m_sqlite_tables   = new SQLiteTables(this, "table") ;
            m_sqlite_views    = new SQLiteTables(this, "view") ;
            m_sqlite_indexes  = new SQLiteIndexes(this) ;
        }

        public void Dispose()
        {
            // Empties the three collections only; the database reference is kept and nothing is
            // disposed.
            m_sqlite_tables.Clear() ;
            
            m_sqlite_views.Clear() ;
            
            m_sqlite_indexes.Clear();
        }
    }
}
