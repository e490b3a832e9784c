using NLog;
using SevenZip;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.SQLiteManager;
using SQLiteIndex = SydaVan.Core.Indexes.SQLiteManager.SQLiteIndex;
using SydaVan.Core.Threading;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SydaVan.Core.Indexes.SQLLite
{
    /// <summary>
    /// A Database engine.
    /// </summary>
    public partial class Engine
    {
        /// <summary>
        /// Guards the swap from the file connection to the in-memory connection.
        /// </summary>
        internal object lockObject = new object();

        #region Fields
        /// <summary>
        /// The location of the database: file or memory.
        /// </summary>
        public enum DBlocation
        {
            File,
            Memory
        }

        /// <summary>
        /// The user-defined description of this DB.
        /// </summary>
        public string Desc
        {
            get { return desc; }
        }

        /// <summary>
        /// The build date of this DB.
        /// </summary>
        public string BuildDate
        {
            get { return buildDate; }
        }

        public string Notice
        {
            get { return notice; }
        }

        public string ExtraInfo
        {
            get { return extraInfo; }
        }

        public string VersionNumber
        {
            get { return versionNumber; }
        }

        /// <summary>
        /// Refers to the current location of the database: file or memory.
        /// </summary>
        public DBlocation Location
        {
            get { return m_location; }
        }

        /// <summary>
        /// The indexes in this DB.
        /// </summary>
        public Dictionary<string, IndexBase> Indexes
        {
            get { return indexes; }
        }


        private Dictionary<string, IndexBase> indexes = new Dictionary<string, IndexBase>();

        /// <summary>
        /// Starts as File and becomes Memory only once MovetoMemoryDBFinished has swapped in the
        /// in-memory connection.
        /// </summary>
        private DBlocation m_location = DBlocation.File;

        protected string databaseFile;
        private string desc;
        string buildDate;
        private string notice;
        private string extraInfo;
        private string versionNumber;
        private string password;

        /// <summary>
        /// The path and filename of the database.
        /// </summary>
        public string Path
        {
            get { return databaseFile; }
        }

        /// <summary>
        /// The SQLite connection to the DB, either a file- or memory-based DB.
        /// </summary>
        public SQLiteConnection Connection
        {
            get { return m_conn; }
        }

        private SQLiteConnection m_conn;

        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates an engine object: the actual DB or DB data is not created until Open() is called.
        /// </summary>
        /// <param name="db">The path and filename of the database</param>
        public Engine(string db)
            : this(db, null) { }

        public Engine(string db, string pwd)
        {
            databaseFile = db;
            password = pwd;
        }
        #endregion

        #region Open/Close
        /// <summary>
        /// Opens an existing database or creates a new one.
        /// </summary>
        /// <param name="create">Should this create a new database if one doesn't already exist.</param>
        /// <param name="Desc">An optional user-defined description for this DB.</param>
        /// <param name="extraInfo">An optional user-defined extra info about the DB.</param>
        /// <exception cref="System.Exception">This exception is thrown for all known failure cases.</exception>
        public void Open(bool create = false, string Desc = null, string BuildDate = null, string Notice = null, string ExtraInfo = null, string version = null)
        {
            try
            {
                if (create)
                {
                    m_conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", databaseFile), true);
                }
                else
                {
                    // When an existing database is opened, synchronous writes are turned off and
                    // the journal is kept in memory. Creating a database uses the default
                    // settings.
                    m_conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;Synchronous=Off;PRAGMA journal_mode=memory;", databaseFile), true);
                }

                // The password is applied before Open, because the connection uses it when it
                // opens the file.
                if (!String.IsNullOrEmpty(password))
                {
                    m_conn.SetPassword(password);
                }
                m_conn.Open();
            }
            catch (Exception ex)
            {
                // Any failure to connect is rethrown with the database path, and the original
                // error is kept as the inner exception.
                throw new Exception(String.Format("An error occurred while attempting to open database {0}.", databaseFile), ex);
            }

            try
            {
                // The version row is written only when creating, but it is always read back.
                // Opening a database without a VersionInfo row therefore fails in ReadVersionInfo.
                if (create)
                    WriteVersionInfo(Desc, BuildDate, Notice, ExtraInfo, version);
                ReadVersionInfo();
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("An error occurred while attempting to read version info from database {0}.", databaseFile), ex);
            }

        }

        /// <summary>
        /// Closes the database: all existing DB connections are released.
        /// </summary>
        public void Close()
        {
            // Open must have been called first so that m_conn exists. Calling Close on an already
            // closed connection does nothing.
            if (m_conn.State != ConnectionState.Closed)
            {
                m_conn.Close();
            }
        }
        #endregion

        #region Move DB
        /// <summary>
        /// Moves the contents of this database to memory.
        /// </summary>
        /// <param name="tables">An array of tables to move to memory; if null, all tables are moved to memory.</param>
        /// <param name="indexes">An array of indexes to move to memory; if null, all indexes are moved to memory.</param>
        public void MoveToMemoryDB(string[] tables = null, string[] indexes = null)
        {
            ConnectionFactory finishTask = new ConnectionFactory(databaseFile, new ConnectionFactory.ConnectionOpenedHandler(MovetoMemoryDBFinished), tables, indexes);

            ThreadPoolWait wait = new ThreadPoolWait();

            WaitCallback wcb = delegate(object o)
            {
                finishTask.Open();
            };
            // The copy runs on a worker thread, and this method returns at once. Completion is
            // reported only through MovetoMemoryDBFinished.
            wait.QueueUserWorkItem(wcb);

            return;
        }

        /// <summary>
        /// Is fired when MoveToMemoryDB() has completed the load into memory.
        /// </summary>
        public void MovetoMemoryDBFinished(string msg, SQLiteConnection memConn)
        {
            // The old connection is closed and replaced while lockObject is held, so code that
            // takes the same lock sees the connection and Location change together.
            lock (lockObject)
            {
                m_conn.Close();

                m_conn = memConn;
                m_location = Engine.DBlocation.Memory;

                //Reindex the locations of the items in indexes dict that have the path of this db
                foreach (IndexBase index in indexes.Values)
                {
                    // Each index refreshes its stored path after the swap, so it follows the
                    // in-memory connection.
                    index.ResetCommands();
                }
            }
        }

        /// <summary>
        /// Moves the database at the given file path into memory.
        /// </summary>
        /// <param name="path">The filepath of the database.</param>
        /// <param name="tables">An array of tables to move to memory; if null, all tables are moved to memory.</param>
        /// <param name="indexes">An array of indexes to move to memory; if null, all indexes are moved to memory.</param>
        public static SQLiteConnection MoveDBToMemory(string path, string[] tables = null, string[] indexes = null)
        {
            SQLiteDatabase current = new SQLiteDatabase(path, null);

            // Apostrophes are doubled so that a path containing one stays a single quoted SQL
            // string literal in the ATTACH statement.
            string attachSql = String.Format("ATTACH DATABASE '{0}' AS source;", path == null ? null : path.Replace("'", "''"));

            string dataSource = "Data Source=:memory:;Version=3;";

            SQLiteConnection memConn = new SQLiteConnection(dataSource);
            memConn.Open();

            SQLiteCommand attachCmd = new SQLiteCommand(attachSql, memConn);

            ThreadPoolWait wait = new ThreadPoolWait();

            attachCmd.ExecuteNonQuery();

            #region Get all tables;
            foreach (SQLiteTable table in current.SQLiteTables)
            {
                // Tables whose name contains "_content_data" are never copied, even when they are
                // listed in tables.
                if (table.Name.Contains("_content_data"))
                    continue;

                // A null tables array selects every table. Otherwise a table must match an entry
                // exactly, using case-sensitive equality.
                bool found = (tables == null) || Array.Exists<string>(tables, delegate(string a) { return (a == table.Name); });

                if (!found)
                    continue;

                // The table is made in memory from its own CREATE statement before its rows are copied.
                new SQLiteCommand(table.SQL, memConn).ExecuteNonQuery();
                SQLiteCommand copyTableCmd = new SQLiteCommand(String.Format("INSERT INTO {0} SELECT * FROM source.{0}", table.Name), memConn);

                wait.QueueUserWorkItem(delegate(object b) { copyTableCmd.ExecuteNonQuery(); });
            }
            // WaitOne blocks until every queued table copy has run, so indexes are only created
            // once the tables they cover are filled.
            wait.WaitOne();
            #endregion

            #region Get all Indexes;
            foreach (SQLiteIndex ind in current.SQLiteIndexes)
            {
                // A null indexes array selects every index. Otherwise the name must match an entry
                // exactly.
                bool found = (indexes == null) || Array.Exists<string>(indexes, delegate(string a) { return (a == ind.Name); });

                if (!found)
                    continue;

                // Each index is rebuilt in memory from its stored CREATE statement rather than
                // copied.
                SQLiteCommand createIndexCmd = new SQLiteCommand(ind.SQL, memConn);

                wait.QueueUserWorkItem(delegate(object b) { createIndexCmd.ExecuteNonQuery(); });
            }
            // All index builds must finish before views are created, so each step sees the
            // complete result of the one before.
            wait.WaitOne();
            #endregion

            #region Get all Views;
            // Views are not filtered: every view in the source is recreated.
            foreach (SQLiteTable view in current.SQLiteViews)
            {
                SQLiteCommand createViewCmd = new SQLiteCommand(view.SQL, memConn);

                wait.QueueUserWorkItem(delegate(object b) { createViewCmd.ExecuteNonQuery(); });
            }
            wait.WaitOne();
            #endregion

            return memConn;
        }
        #endregion

        #region WriteVersionInfo
        protected void WriteVersionInfo(string desc, string buildDate, string notice, string extraInfo, string versionnumber)
        {
            // "if not exists" lets this run on a database that already has the table. Each call
            // then appends another row.
            var sql = @"create table if not exists VersionInfo (Desc nvarchar(1024),
                                                            BuildDate nvarchar(128) NOT NULL, Note nvarchar(2048),
                                                            ExtraInfo nvarchar(1024), VersionNumber nvarchar(128));";
            string infostring = @"INSERT INTO `VersionInfo` VALUES (@Desc, @BuildDate, @Note, @ExtraInfo, @VersionNumber);";

            SQLiteCommand cmd = new SQLiteCommand(sql, Connection);
            cmd.ExecuteNonQuery();

            cmd = new SQLiteCommand(infostring, Connection);
            // Null arguments are stored as empty strings, so the stored values are never null.
            cmd.Parameters.AddWithValue("@Desc", desc ?? String.Empty);
            cmd.Parameters.AddWithValue("@BuildDate", buildDate ?? String.Empty);
            cmd.Parameters.AddWithValue("@Note", notice ?? String.Empty);
            cmd.Parameters.AddWithValue("@ExtraInfo", extraInfo ?? String.Empty);
            cmd.Parameters.AddWithValue("@VersionNumber", versionnumber ?? String.Empty);
            cmd.ExecuteNonQuery();
        }
        #endregion

        #region ReadVersionInfo
        protected void ReadVersionInfo()
        {
            // Only the first row is read, so any rows appended by later creates are ignored.
            string sql = @"SELECT * FROM `VersionInfo` LIMIT 1;";
            SQLiteCommand cmd = new SQLiteCommand(sql, Connection);
            SQLiteDataReader reader = cmd.ExecuteReader();
            try
            {
                reader.Read();
                this.desc = Convert.ToString(reader["Desc"]);
                this.buildDate = Convert.ToString(reader["BuildDate"]);
                this.notice = Convert.ToString(reader["Note"]);
                this.extraInfo = Convert.ToString(reader["ExtraInfo"]);
                this.versionNumber = Convert.ToString(reader["VersionNumber"]);
            }
            catch
            {
                // Any read or conversion failure is replaced by this message. The underlying
                // exception is not attached.
                throw new Exception("Cannot read version info from the database.");
            }
        }
        #endregion
    }
}
