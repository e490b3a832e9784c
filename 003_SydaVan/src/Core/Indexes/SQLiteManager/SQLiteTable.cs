/*
 * Wraps one SQLite table for reading: rows are loaded into DataTables through SQLiteDataAdapter,
 * either whole or page by page with LIMIT/OFFSET, and can be exported to a comma-separated file.
 * The constructor stores the master and the names and builds the column information. Each read
 * opens a new connection from the master's connection string and keeps the latest adapter in
 * _dataAdapter, which Dispose releases. The paged read counts rows once and caches the count and
 * the page number. ToCSV relies on that cache: it reads page 0 first, then writes every page in
 * turn, with the first write overwriting the file and the rest appending.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    public class SQLiteTable : IDisposable
    {
        /// <summary>
        /// Rows per page used when a caller passes a negative pageSize, as ToCSV does.
        /// </summary>
        private const int defaultPageSize = 500000000;

        #region Properties
        public bool PKPresent
        {
            //Returns whether a rowid is available on this table.
            get { return HasPrimaryKey; }
        }

        /// <summary>
        /// Stays -1 until the first paged GetDataTable call runs the count query; later calls reuse
        /// the cached value.
        /// </summary>
        public long Count
        {
            get { return _count; }
        }

        /// <summary>
        /// Count divided by the page size with integer division. For example, 1,200,000 rows at
        /// 500,000 per page gives 2, so valid page indexes run from 0 to 2. Stays -1 before any
        /// paged read.
        /// </summary>
        public long Pages
        {
            get { return _pages; }
        }

        public SQLiteColumns Columns
        {
            get { return ColumnsInfo; }
        }
        #endregion

        #region Internal definitions
        internal SQLiteMaster MasterInfo;
        internal SQLiteColumns ColumnsInfo;
        #endregion

        #region Attributes
        private SQLiteDataAdapter _dataAdapter = null;

        private long _count = -1; //Holds the result returned by "select Count(*) From Table_Name"
        private long _pages = -1; //Holds the number of pages

        internal bool HasPrimaryKey = false; // Indicates whether a rowid exists on the table
        internal string ObjectName; //Name of the table
        private string _tbl_name; //Name of the table
        private string _sql; //Holds the sql that was used to create the table
        #endregion

        #region Utility queries
        public string COUNTSQL = "SELECT COUNT(*) FROM {0}";

        /// <summary>
        /// {0} is the table, {1} the offset, {2} the order expression and {3} the row limit; the
        /// paged GetDataTable passes its arguments in this same order.
        /// </summary>
        public string SELECTSQL = "SELECT * FROM {0} ORDER BY {2} LIMIT {3} OFFSET {1}";
        #endregion

        public SQLiteTable(SQLiteMaster master, string name, string tbl_name, string sql)
        {
            //Initialize variables
            ObjectName = name;
            _tbl_name = tbl_name;
            _sql = sql;
            MasterInfo = master;
            ColumnsInfo = new SQLiteColumns(master, tbl_name, this);
        }

        public DataTable GetDataTable()
        {
            return GetDataTable(null, false);
        }

        /// <summary>
        /// Reads every row in one query. When HasPrimaryKey is set, the rowid comes first as column
        /// _id, ahead of all table columns. orderdBy is inserted into the SQL text as it stands.
        /// </summary>
        public DataTable GetDataTable(string orderdBy, bool incRowID = false)
        {
            DataTable dataTable;
            bool useOrderBy = !string.IsNullOrEmpty(orderdBy);
            string columns;
            if (HasPrimaryKey)
                columns = "rowid AS '_id', *";
            else
                columns = "*";
            string sql = string.Format("SELECT {1} FROM {0}", ExceptionHandlerUtility.ToConciseString(this), columns);
            if (useOrderBy)
                sql += string.Format(" ORDER BY {0}", orderdBy);
            // The new adapter replaces any earlier one in _dataAdapter; Fill opens and closes the
            // unopened connection itself.
            _dataAdapter = new SQLiteDataAdapter(sql, new SQLiteConnection(SQLiteMasterFunc.ConnectionString(MasterInfo)));
            dataTable = new DataTable();
            _dataAdapter.Fill(dataTable);
            return dataTable;
        }

        public void ToCSV(string path)
        {
            // Primes _count and _pages; without this call Pages is still -1 on a fresh instance
            // and the loop would not run.
            DataTable table = GetDataTable(0, false, null, -1);
            // The inclusive bound makes sure the last, partial page is written; for example,
            // 1,200,000 rows give pages 0, 1 and 2.
            for (int page = 0; page <= Pages; page++)
            {
                table = GetDataTable(page, false, null, -1);
                // Only page 0 overwrites the file and writes the header; later pages append.
                WriteTo(table, path, page != 0);
            }
        }

        /// <summary>
        /// Fields are separated by a comma and a space, and a null value becomes an empty field.
        /// </summary>
        private void WriteTo(DataTable source, string filePath, bool append)
        {
            bool driveExist;
            int columns;
            using (StreamWriter stream = new StreamWriter(filePath, append))
            {
                columns = source.Columns.Count;
                // Header names are written only on a fresh file, so appended pages don't repeat
                // them.
                if (!append)
                {
                    for (int i = 0; i < columns; i++)
                    {
                        stream.Write(source.Columns[i]);
                        driveExist = i < columns - 1;
                        if (driveExist)
                            stream.Write(", ");
                    }
                }
                stream.Write(stream.NewLine);
                foreach (DataRow row in source.Rows)
                {
                    for (int i = 0; i < columns; i++)
                    {
                        if (!Convert.IsDBNull(row[i]))
                        {
                            string value = row[i].ToString();
                            // A field holding a comma, quote or line break is wrapped in quotes
                            // with its inner quotes doubled, so say "hi" becomes "say ""hi""".
                            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                                value = "\"" + value.Replace("\"", "\"\"") + "\"";
                            stream.Write(value);
                        }
                        driveExist = i < columns - 1;
                        if (driveExist)
                            stream.Write(", ");
                    }
                    stream.Write(stream.NewLine);
                }
                stream.Close();
            }
        }

        public DataTable GetDataTable(int page, bool insertBlankColumns = false, string orderdBy = null, int pageSize = -1)
        {
            // The default "1" orders by the first result column, so the pages follow a defined
            // column order.
            if (string.IsNullOrEmpty(orderdBy))
                orderdBy = "1";
            //Needed to get the page position start
            if (pageSize < 0)
                pageSize = defaultPageSize;

            // Offset of the page's first row; for example, page 2 with pageSize 100 gives OFFSET
            // 200 LIMIT 100.
            int start = page * pageSize;
            // -1 means the table has not been counted yet; the count is taken once per instance
            // and is not refreshed afterwards.
            if (_count == -1)
            {
                using (SQLiteConnection countConnection = new SQLiteConnection(SQLiteMasterFunc.ConnectionString(MasterInfo)))
                {
                    countConnection.Open();
                    using (SQLiteCommand countCommand = new SQLiteCommand(string.Format(COUNTSQL, ExceptionHandlerUtility.ToConciseString(this)), countConnection))
                        _count = (long)countCommand.ExecuteScalar();
                }
            }
            //////////Needed to get the number of pages
            _pages = _count / pageSize;
            string selectLimit = string.Format(SELECTSQL, ExceptionHandlerUtility.ToConciseString(this), start, orderdBy, pageSize);
            _dataAdapter = new SQLiteDataAdapter(selectLimit, new SQLiteConnection(SQLiteMasterFunc.ConnectionString(MasterInfo)));
            SQLiteCommandBuilder cb = new SQLiteCommandBuilder(_dataAdapter);

            try
            {
                DataTable dt = null;
                dt = new DataTable();
                _dataAdapter.Fill(dt);
                if (dt != null && insertBlankColumns)
                {
                    int columns = dt.Columns.Count;
                    for (int i = 0; i < columns; i++)
                    {
                        // After i blank columns have been inserted, original column i sits at
                        // index i*2, so its blank goes at i*2+1. For example, A,B becomes
                        // A,A_Blank,B and then A,A_Blank,B,B_Blank.
                        DataColumn blankColumn = new DataColumn(string.Format("{0}_Blank", dt.Columns[i * 2].ColumnName), Type.GetType("System.String"));
                        dt.Columns.Add(blankColumn);
                        blankColumn.SetOrdinal(i * 2 + 1);
                    }
                }
                return dt;
            }
            finally
            {
                // The command builder is released whether Fill succeeds or throws; the adapter
                // stays in _dataAdapter for Dispose.
                if (cb != null)
                    cb.Dispose();
            }
        }

        /// <summary>
        /// Releases only the most recent adapter and the column information.
        /// </summary>
        public void Dispose()
        {
            if (_dataAdapter != null)
                _dataAdapter.Dispose();

            if (ColumnsInfo != null)
                ColumnsInfo.Dispose();
        }


        #region Properties
        public string Name
        {
            get { return ObjectName; }
            set { ObjectName = value; }
        }

        public string Tbl_name
        {
            get { return _tbl_name; }
        }

        public string SQL
        {
            get { return _sql; }
        }

        public SQLiteMaster Master
        {
            get { return MasterInfo; }
        }

        public SQLiteDataAdapter DataAdapter
        {
            get { return _dataAdapter; }
            // Setting this replaces the adapter that Dispose will release.
            set { _dataAdapter = value; }
        }
        #endregion
    }
}
