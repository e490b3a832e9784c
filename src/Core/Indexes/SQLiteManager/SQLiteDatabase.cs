/*
 * Wraps one SQLite connection to a database file, optionally opened with a password, and exposes
 * its tables, views and indexes through a SQLiteMaster. The constructor sets up and opens the
 * connection, then creates the SQLiteMaster and passes itself to it. ExecuteSQL runs queries over
 * that same connection into DataTables. Dispose releases the connection, the master and the
 * master's collections.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    /// <summary>Stores information about an SQLite Database</summary>
    public class SQLiteDatabase : IDisposable
    {
        private string filename;
        /// <summary>
        /// Records only that a password was supplied.
        /// </summary>
        private bool encrypted = false;
        private SQLiteMaster sqliteMaster;
        private SQLiteConnection sqliteConnection;

        public bool Encrypted
        {
            get { return encrypted; }
        }

        public string DBName
        {
            // Strips directory and extension, so a path of "C:\data\idx.db" gives "idx"; null when
            // no path was given.
            get { return !String.IsNullOrEmpty(filename) ? System.IO.Path.GetFileNameWithoutExtension(filename) : null; }
        }

        public string DBFullName
        {
            get { return filename; }
        }

        public SQLiteConnection SQLiteConnection
        {
            get { return sqliteConnection; }
        }

        public SQLiteTables SQLiteTables
        {
            get { return sqliteMaster.SQLiteTables; }
        }

        public SQLiteTables SQLiteViews
        {
            get { return sqliteMaster.SQLiteViews; }
        }

        public SQLiteIndexes SQLiteIndexes
        {
            get { return sqliteMaster.SQLiteIndexes; }
        }

        /// <summary>Constructor</summary>
        public SQLiteDatabase(string path, string password)
        {
            // Any failure while opening releases the connection and is passed on to the caller.
            try
            {
                this.filename = path;

                sqliteConnection = new SQLiteConnection("Data Source=" + path, true);

                encrypted = false;

                if (!String.IsNullOrEmpty(password))
                {
                    encrypted = true;

                    // The password is set before Open so that it applies when the file is opened.
                    sqliteConnection.SetPassword(password);
                }

                sqliteConnection.Open();

                sqliteMaster = new SQLiteMaster(this);
            }
            catch
            {
                // The field is still null if the connection constructor itself threw.
                if (sqliteConnection != null)
                {
                    sqliteConnection.Dispose();
                }

                throw;
            }
        }

        /// <summary>Executes a SQL command which returns a DataTable</summary>
        public DataTable ExecuteSQL(string sql, bool insertBlankColumns = false)
        {
            int numberOfColumns;

            DataColumn blankColumn;

            int initialColumnCount = 0;

            using (SQLiteDataAdapter sqldda = new SQLiteDataAdapter(sql, sqliteConnection))
            {
                DataTable dt = new DataTable();

                try
                {
                    sqldda.Fill(dt);

                    if (insertBlankColumns)
                    {
                        // The count is captured before the loop so that the blank columns added
                        // inside it do not extend the loop.
                        numberOfColumns = dt.Columns.Count;

                        while (initialColumnCount < numberOfColumns)
                        {
                            blankColumn = new DataColumn(String.Empty, Type.GetType("System.String"));

                            dt.Columns.Add(blankColumn);

                            // Places each blank column after one original column; for A,B,C the
                            // ordinals 1, 3 and 5 give A,_,B,_,C,_.
                            blankColumn.SetOrdinal(initialColumnCount * 2 + 1);

                            initialColumnCount++;
                        }
                    }

                    return dt;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>Closes the database</summary>
        public void Close()
        {
            sqliteConnection.Close();
        }

        public void Dispose()
        {
            if (SQLiteConnection != null)
            {
                SQLiteConnection.Dispose();
            }

            // The collections are reached through the master, so they are disposed only when it
            // exists.
            if (sqliteMaster != null)
            {
                sqliteMaster.Dispose();

                SQLiteTables.Dispose();

                SQLiteViews.Dispose();

                SQLiteIndexes.Dispose();
            }
        }
    }
}
