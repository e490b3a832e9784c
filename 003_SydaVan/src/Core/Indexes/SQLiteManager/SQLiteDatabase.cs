/*
 * Opens a SQLite database file, optionally with a password, and keeps one connection shared by
 * queries and the schema reader. Once open, it builds a SQLiteMaster from itself, and the table,
 * view and index lists are read through that object. ExecuteSQL fills a DataTable from SQL text
 * and can add an extra column after each result column.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    public class SQLiteDatabase : IDisposable
    {
        private string _databasePath;
        private bool _encrypted = false;
        private SQLiteMaster _sqlSQLiteMaster;
        private SQLiteConnection _connection;

        public bool Encrypted { get { return _encrypted; } }
        /// <summary>
        /// Null when no path was given; otherwise just the file name, so "data/a.db" gives "a.db".
        /// </summary>
        public string DBName { get { return (string.IsNullOrEmpty(_databasePath)) ? null : Path.GetFileName(_databasePath); } }
        public string DBFullName { get { return _databasePath; } }
        public System.Data.SQLite.SQLiteConnection SQLiteConnection { get { return _connection; } }

        public SQLiteTables SQLiteTables { get { return _sqlSQLiteMaster.SQLiteTables; } }

        public SQLiteTables SQLiteViews { get { return _sqlSQLiteMaster.SQLiteViews; } }

        public SQLiteIndexes SQLiteIndexes { get { return _sqlSQLiteMaster.SQLiteIndexes; } }

        public SQLiteDatabase(string path,string password)
        {
            // Any failure while opening releases the connection and is passed on to the caller.
            try
            {
                _databasePath = path;
                _encrypted = false;

                _connection = new SQLiteConnection(@"Data Source=" + path , true);
                if (!string.IsNullOrEmpty(password))
                { 
                    _encrypted = true;
                }

                if (_encrypted)
                {
                    // The password is set before Open so the connection opens with it; a null or
                    // empty password leaves Encrypted false.
                    _connection.SetPassword(password);
                }

                _connection.Open();

                // Built only after Open succeeds, since it is given this instance; the table, view
                // and index properties read through it.
                _sqlSQLiteMaster = new SQLiteMaster(this);
            }
            catch
            {
                if (_connection != null)
                {
                    _connection.Dispose();
                }
                throw;
            }
        }

        public DataTable ExecuteSQL(string sql, bool insertBlankColumns = false)
        {
            DataTable _tabularResult = new DataTable();
            SQLiteDataAdapter _adapter = new SQLiteDataAdapter(sql, _connection);

            try
            {
                _adapter.Fill(_tabularResult);

                if (insertBlankColumns)
                {
                    int _columns = _tabularResult.Columns.Count;

                    // The loop runs once per original column, and each pass adds one column, so
                    // original column i sits at index i*2. With A,B,C the result is A,x,B,x,C,x.
                    for (int _columnIndex = 0; _columnIndex < _columns; _columnIndex++)
                    {
                        DataColumn _column = new DataColumn(string.Format(StringTable.Lookup(18847), _tabularResult.Columns[_columnIndex * 2].ColumnName), Type.GetType(StringTable.Lookup(18848)));
                        _tabularResult.Columns.Add(_column);
                        _column.SetOrdinal(_columnIndex * 2 + 1);
                    }
                }                 
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _adapter.Dispose();
            }

            return _tabularResult;
        }

        public void Close()
        {
            // Only closes the connection; the schema collections stay until Dispose.
            _connection.Close();
        }

        public void Dispose()
        {
            if (SQLiteConnection != null)
            {
                SQLiteConnection.Dispose();
            }

            if (_sqlSQLiteMaster != null)
            {
                // The three collection properties read from the master, so they are disposed only
                // inside this null check.
                _sqlSQLiteMaster.Dispose();
                SQLiteTables.Dispose();
                SQLiteViews.Dispose();
                SQLiteIndexes.Dispose();
            }
        }
    }
}
