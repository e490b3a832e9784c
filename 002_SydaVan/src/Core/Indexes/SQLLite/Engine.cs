/*
 * Wraps one SQLite connection to the database at the stored path. Open connects, applies an
 * optional page size and an optimization step, writes the one-row info table when creating, and in
 * every case reads that row into the fields behind the read-only properties. MoveToMemoryDB starts
 * a background copy, and MovetoMemoryDBFinished later swaps the new in-memory connection in under
 * SyncLock, closing the disk connection and disposing the registered indexes. The static
 * MoveDBToMemory performs the copy in three waited phases (table data, then indexes, then views),
 * each running its statements as parallel work items on the same new connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
using SydaVan.Core.Indexes.SQLiteManager;
using SydaVan.Core.Threading;

namespace SydaVan.Core.Indexes.SQLLite
{
    /// <summary>
    /// SQL Engine to directly read and save SQLite Databases within NorneNia
    /// </summary>
    public partial class Engine
    {
        public enum DBlocation
        {
            File = 0,
            Memory = 1
        }

        /// <summary>
        /// Held by MovetoMemoryDBFinished while it replaces m_conn; other code in the assembly can
        /// lock the same object to avoid racing with that swap.
        /// </summary>
        internal Object SyncLock = new object();
        private Dictionary<string, IndexBase> indexes = new Dictionary<string, IndexBase>();

        public string Desc
        {
            get
            {
                return _Desc;
            }
        }

        /// <summary>
        /// Starts as File and is set to Memory only in MovetoMemoryDBFinished; nothing here sets it
        /// back.
        /// </summary>
        private DBlocation _Location = DBlocation.File;

        public string BuildDate
        {
            get
            {
                return _BuildDate;
            }
        }

        public string Notice
        {
            get
            {
                return _Notice;
            }
        }

        public string ExtraInfo
        {
            get
            {
                return _ExtraInfo;
            }
        }

        public string VersionNumber
        {
            get
            {
                return _VersionNumber;
            }
        }

        public DBlocation Location
        {
            get
            {
                return _Location;
            }
        }

        public Dictionary<string, IndexBase> Indexes
        {
            get
            {
                return indexes;
            }
        }

        private String _Desc, _BuildDate, _Notice, _ExtraInfo, _VersionNumber;
        /// <summary>
        /// Open applies this only when it is non-null and non-empty, after connecting and before
        /// optimization.
        /// </summary>
        private string PageSize;

        public SQLiteConnection Connection
        {
            get { return m_conn; }
        }

        public string Path
        {
            get { return m_db; }
        }

        protected string m_db;
        private SQLiteConnection m_conn;

        public Engine(string db)
            : this(db, null)
        {
        }        

        /// <summary>
        /// The two try blocks wrap connection failures and info-table failures with different
        /// messages, and the second uses the creating message even when create is false. Open fails
        /// unless the info table exists and holds a row.
        /// </summary>
        public void Open(Boolean create = false, string Desc = null, string BuildDate = null, string Notice = null, string ExtraInfo = null, string version = null)
        {
            try
            {
                if (create)
                {
                    m_conn = SQLite.Open(m_db + ";Version=3;Compress=True;", true);
                }
                else
                {
                    m_conn = SQLite.Open(m_db + ";Version=3;Compress=True;", true);
                }

                if (!String.IsNullOrEmpty(PageSize))
                {
                    SQLite.SetPageSize(m_conn,PageSize);
                }

                SQLite.Optimize(m_conn);
            }
            catch (Exception ex)
            {
                throw new Exception("Error opening database " + m_db + "\r\nCheck path exists and is correct.", ex);
            }


            try
            {
                // A new database gets its info row written first, so the read that follows finds
                // the row just inserted.
                if (create) { WriteVersionInfo(Desc, BuildDate, Notice, ExtraInfo, version); }

                ReadVersionInfo();
            }
            catch (Exception ex)
            {
                throw new Exception("Error creating database " + m_db + "\r\nCheck path exists and is correct.", ex);
            }
        }

        /// <summary>
        /// Skips Close when the connection already reports Closed, so a second call does nothing.
        /// </summary>
        public void Close()
        {
            if (m_conn.State != System.Data.ConnectionState.Closed)
            {
                m_conn.Close();
            }
        }

        /// <summary>
        /// Returns right after queueing the work. The copy runs on a pool thread, and the engine
        /// keeps using the disk connection until MovetoMemoryDBFinished, the handler given to the
        /// opener, is called with the new connection.
        /// </summary>
        public void MoveToMemoryDB(string[] tables = null, string[] indexes = null)
        {
            SqliteConnectionOpener opener = new SqliteConnectionOpener(m_db, new SqliteConnectionOpener.ConnectionOpenedHandler(MovetoMemoryDBFinished), tables, indexes);
            ThreadPoolWait done = ThreadPoolWait.Create();

            WaitCallback Finished = new WaitCallback((p) =>
            {
                opener.Open();
            });
            done.QueueUserWorkItem(Finished);
        }


        public void MovetoMemoryDBFinished(string msg, SQLiteConnection memConn)
        {
            lock (SyncLock)
            {
                // The disk connection is closed before the swap, so any command still bound to it
                // fails after this point.
                m_conn.Close();
                m_conn = memConn;
                _Location = DBlocation.Memory;

                foreach(IndexBase index in indexes.Values)
                {
                    index.Dispose();
                }
            }
        }

        /// <summary>
        /// The tables and indexes filters match names exactly and case-sensitively, and null copies
        /// everything. Views are copied regardless of either filter, and the table named info is
        /// never copied.
        /// </summary>
        public static SQLiteConnection MoveDBToMemory(string path, string[] tables = null, string[] indexes = null)
        {
            SQLiteDatabase diskDB = SQLite.GetSchema(path, null);

            // This statement, formatted with the disk path, runs on the new connection before any
            // copy. The INSERT statements below read tables qualified with source., so those
            // tables must be reachable by then.
            string sql = string.Format(PayloadLoader.GetString(58282), path);

            SQLiteConnection memConn = SQLite.Create("In_Memory_DB.sqlite");
            SQLite.Optimize(memConn);

            SQLiteCommand command = SQLite.NewCommand(sql, memConn);
            // The same waiter serves all three phases, and each phase ends with WaitForAll before
            // the next one queues its work.
            ThreadPoolWait done = ThreadPoolWait.Create();
            command.ExecuteNonQuery();
            
            foreach(SQLiteTable table in SQLite.GetTables(diskDB))
            {
                if (!string.Equals(table.Name, "info"))
                {
                    if (tables == null || Array.Exists(tables, (name) => string.Equals(name, table.Name)))
                    {
                        // CREATE runs synchronously here, so each table exists before its fill is
                        // queued, and only the row copies run in parallel. Example: with tables =
                        // {"A","B"}, A and B are created in turn, then both INSERT…SELECT
                        // statements may run at once.
                        SQLite.NewCommand(table.SQL, memConn).ExecuteNonQuery();
                        sql = string.Format("INSERT INTO {0} SELECT * FROM source.{0}", table.Name);
                        SQLiteCommand tableCommand = SQLite.NewCommand(sql, memConn);

                        // tableCommand is declared inside the loop, so each work item captures its
                        // own command and not the last one assigned.
                        WaitCallback done2 = new WaitCallback((p) =>
                        {
                            tableCommand.ExecuteNonQuery();
                        });
                        done.QueueUserWorkItem(done2);
                    }
                }
            }
            ThreadPoolWait.WaitForAll(done);

            // Indexes are created only after all table data has loaded, so each is built once over
            // the full rows instead of being updated row by row.
            foreach (SQLiteIndex index in SQLite.GetIndexes(diskDB))
            {
                if (indexes == null || Array.Exists(indexes, (name) => string.Equals(name, index.Name)))
                {
                    SQLiteCommand indexCommand = SQLite.NewCommand(index.SQL, memConn);

                    WaitCallback done2 = new WaitCallback((p) =>
                    {
                        indexCommand.ExecuteNonQuery();
                    });
                    done.QueueUserWorkItem(done2);
                }
            }
            ThreadPoolWait.WaitForAll(done);

            // Views are created last, after the tables they may select from exist.
            foreach (SQLiteTable view in SQLite.GetViews(diskDB))
            {
                SQLiteCommand viewCommand = SQLite.NewCommand(view.SQL, memConn);

                WaitCallback done2 = new WaitCallback((p) =>
                {
                    viewCommand.ExecuteNonQuery();
                });
                done.QueueUserWorkItem(done2);
            }
            ThreadPoolWait.WaitForAll(done);

            return memConn;
        }

        protected void WriteVersionInfo(String desc, String buildDate, String notice, String extraInfo, String versionnumber)
        {
            String sql;
            String insertSql;
            SQLiteCommand command;

            // This loaded statement runs before the insert, which expects an Info table with the
            // five listed columns.
            sql = PayloadLoader.GetString(59357);

            insertSql = "insert into Info('desc', 'buildDate', 'notice', 'extraInfo', 'versionNumber') values (@desc, @buildDate, @notice, @extraInfo, @versionNumber)";

            command = SQLite.NewCommand(sql, m_conn);
            command.ExecuteNonQuery();

            command = SQLite.NewCommand(insertSql, m_conn);
            // Null arguments are stored as empty strings, so ReadVersionInfo later yields "" for
            // them rather than null.
            command.Parameters.AddWithValue("@desc", desc ?? string.Empty);
            command.Parameters.AddWithValue("@buildDate", buildDate ?? string.Empty);
            command.Parameters.AddWithValue("@notice", notice ?? string.Empty);
            command.Parameters.AddWithValue("@extraInfo", extraInfo ?? string.Empty);
            command.Parameters.AddWithValue("@versionNumber", versionnumber ?? string.Empty);
            command.ExecuteNonQuery();
        }

        protected void ReadVersionInfo()
        {
            String sql;
            SQLiteCommand command;

            // Find the version number from the SQLite database
            sql = "SELECT desc, buildDate, notice, extraInfo, versionNumber FROM info";
            command = SQLite.NewCommand(sql, m_conn);
            SQLiteDataReader reader = SQLite.ExecuteReader(command);
            Boolean fieldsexistdensure = false;
            // Only the first row is read. Any exception while reading or converting, such as a
            // missing column, leaves the flag false, and the method then throws its own message
            // without the underlying exception.
            try
            {
                SQLite.Read(reader);
                _Desc = Convert.ToString(reader["desc"]);
                _BuildDate = Convert.ToString(reader["buildDate"]);
                _Notice = Convert.ToString(reader["notice"]);
                _ExtraInfo = Convert.ToString(reader["extraInfo"]);
                _VersionNumber = Convert.ToString(reader["versionNumber"]);
                fieldsexistdensure = true;
            }
            catch 
            { 
            }

            if (!fieldsexistdensure)
            {
                throw new Exception("Database [info] table read failed");
            }
        }
    }
}
