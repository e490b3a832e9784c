using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    /// <summary>
    /// Wraps one table of an SQLite index database. The row and page counts start at -1 and are
    /// filled on the first paged read, and the adapter from the latest read is kept until Dispose.
    /// </summary>
    public class SQLiteTable : IDisposable
    {
        internal SQLiteMaster sqliteMaster;
        internal SQLiteColumns columnSet;
        internal string objectName;
        private string tableName;
        private string createSql;
        private SQLiteDataAdapter dataAdapter = null;
        private long rowCount = -1;
        private long pageCount = -1;
        internal bool primaryKeyPresent = false;
        const int DefaultPageSize = 500000000;

        /// <summary>
        /// Does the table have a primary key
        /// </summary>
        public bool PKPresent
        {
            get { return primaryKeyPresent; }
        }

        /// <summary>
        /// The number of rows in the table
        /// </summary>
        public long Count
        {
            get
            {
                return rowCount;
            }
        }

        /// <summary>
        /// How many pages of length pagesize exist for the table
        /// </summary>
        public long Pages
        {
            get { return pageCount; }
        }

        /// <summary>
        /// Access to the columns collection
        /// </summary>
        public SQLiteColumns Columns
        {
            get { return columnSet; }
        }

        /// <summary>
        /// The name of the table
        /// </summary>
        public string Name
        {
            get
            {
                return objectName;
            }
            set
            {
                objectName = value;
            }
        }

        /// <summary>
        /// The name of the table
        /// </summary>
        public string Tbl_name
        {
            get
            {
                return tableName;
            }
        }

        /// <summary>
        /// The SQL used to create the table
        /// </summary>
        public string SQL
        {
            get
            {
                return createSql;
            }
        }

        /// <summary>
        /// Access to the master table
        /// </summary>
        public SQLiteMaster Master
        {
            get
            {
                return sqliteMaster;
            }
        }

        /// <summary>
        /// Access to the SQLiteDataAdapter that was used to fill the tables DataTable.  Will be null until the initial table has been filled.
        /// </summary>
        public SQLiteDataAdapter DataAdapter
        {
            get
            {
                return dataAdapter;
            }
            set
            {
                dataAdapter = value;
            }
        }

        public string COUNTSQL = "SELECT COUNT(*) FROM {0}";
        public string SELECTSQL = "SELECT * FROM {0} ORDER BY {2} LIMIT {3} OFFSET {1}";
        

        public SQLiteTable(SQLiteMaster master, string name, string tbl_name, string sql)
        {
            sqliteMaster = master; objectName = name; tableName = tbl_name; createSql = sql; columnSet = new SQLiteColumns(master, tbl_name, this);
        }

        

        /// <summary>
        /// Returns the entire table into a DataTable object.  If the maximum number of total rows is unknown this will give a comprehensive picture of the database schema.
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTable()
        {
            return GetDataTable(null, false);
        }

        /// <summary>
        /// Returns the entire table into a DataTable object if the maximum number of rows is known, may cause out of memory if the you have the misfortune to be trying to fill an insanely enormous database table 
        /// with insanely enormous rows - God help you!!! In this hopefully rare instance use the GetDataTable(int page, etc) method to load the table in pages of data.
        /// </summary>
        /// <param name="orderdBy">OrderBy clause</param>
        /// <returns></returns>
        public DataTable GetDataTable(string orderdBy, bool incRowID = false)
        {
            // Without a declared primary key, ROWID is selected as the first column so that each
            // row can still be told apart.
            string query = (((primaryKeyPresent) ? "SELECT * FROM " : "SELECT ROWID,* FROM "
                ) + SQLiteBuilder.QuoteIdentifier(this));
            // The orderdBy text is appended as given, so it must already be valid SQL.
            if (!string.IsNullOrWhiteSpace(orderdBy))
            {
                query = (query + " ORDER BY " + orderdBy);
            }

            dataAdapter = new SQLiteDataAdapter(query, sqliteMaster.Database.SQLiteConnection);
            DataTable table = new DataTable();
            // The whole result set is loaded into memory at once.
            dataAdapter.Fill(table);
            return table;
        }

        /// <summary>
        /// Save the table to a CSV file
        /// </summary>
        /// <param name="path"></param>
        public void ToCSV(string path)
        {
            DataTable page = this.GetDataTable(0); int pageIndex = 0;
            for (; (pageIndex <= this.Pages); pageIndex++)
            {

                page = this.GetDataTable(pageIndex);
                // Page 0 overwrites the file and writes the header row, and every later page
                // appends to it.
                DataTableToCsv(page, path, (pageIndex != 0));
            }
        }

        private void DataTableToCsv(DataTable dt, string path, bool append)
        {
            using (StreamWriter sw = new StreamWriter(path, append))
            {
                int iColCount = dt.Columns.Count;
                if (!append)
                {
                    // The header row is written only when the file is being created, not when
                    // appending.
                    for (int i = 0; i < iColCount; i++)
                    {
                        sw.Write(dt.Columns[i]);
                        if (i < iColCount - 1)
                        {
                            sw.Write(",");
                        }
                    }
                }
                sw.Write(sw.NewLine);
                // Now write all the rows.
                foreach (DataRow dr in dt.Rows)
                {
                    for (int i = 0; i < iColCount; i++)
                    {
                        // A database null is written as an empty field between the commas.
                        if (!Convert.IsDBNull(dr[i]))
                        {
                            sw.Write(CsvEscape(dr[i].ToString()));
                        }
                        if (i < iColCount - 1)
                        {
                            sw.Write(",");
                        }
                    }
                    sw.Write(sw.NewLine);
                }
                sw.Close();
            }
        }

        private static string CsvEscape(string value)
        {
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }


        /// <summary>
        /// Returns a specific 'page' of data from the table.
        /// </summary>
        /// <param name="page">The 'page' required starts from 0 and each 'page' holds rows &lt; pageSize</param>
        /// <param name="insertBlankColumns">If True It Enables You To Put Your Own Values In The Appropriate Columns</param>
        /// <param name="orderdBy"></param>
        /// <param name="pageSize">The size of each 'page'</param>
        /// <returns></returns>
        public DataTable GetDataTable(int page, bool insertBlankColumns = false, string orderdBy = null, int pageSize = -1)
        {
            // When no order is given, the rows are sorted by "1", which is the first result
            // column.
            if (string.IsNullOrWhiteSpace(orderdBy))
                orderdBy = ("1");

            // Any negative size, including the default of -1, falls back to DefaultPageSize.
            if (pageSize < 0)
                pageSize = DefaultPageSize;

            // This is the zero-based page times the page size. For example, page 2 with a size of
            // 500 gives 1000.
            int offset = page * pageSize;
            // The count is queried only once, while rowCount is still -1. Rows added or removed
            // later are not reflected in Count or Pages.
            if ((rowCount == -1L))
            { // query count
                rowCount = ((long)(Convert.ToInt32(SQLiteBuilder.GetScalar(string.Format(COUNTSQL, SQLiteBuilder.QuoteIdentifier(this)), sqliteMaster.Database.SQLiteConnection))));
                // This is integer division, so a partial last page is not counted. For example,
                // 1200 rows with a pageSize of 500 gives 2.
                pageCount = (rowCount / pageSize);
            }
            string query = string.Format(SELECTSQL, SQLiteBuilder.QuoteIdentifier(this), offset, orderdBy, pageSize);

            dataAdapter = new SQLiteDataAdapter(query, sqliteMaster.Database.SQLiteConnection);
            var commandBuilder = new SQLiteCommandBuilder(dataAdapter);
            DataTable table;
            try
            {
                var addColumns = insertBlankColumns;
                table = new DataTable();
                dataAdapter.Fill(table);
                if (addColumns)
                {
                    int originalCount = table.Columns.Count;
                    DataColumn blankColumn;

                    for (int i = 0; i < originalCount; i++)
                    {
                        // Each new blank column is placed straight after its source column, so
                        // original column i sits at ordinal i*2 when it is read. For example, A,B
                        // becomes A,xA,B,xB, and the blank columns are named with an "x" prefix
                        // and typed as string.
                        blankColumn = new DataColumn("x" + table.Columns[i * 2].ColumnName, Type.GetType("System.String"));
                        table.Columns.Add(blankColumn);
                        blankColumn.SetOrdinal(i * 2 + 1);
                    }
                }
            }
            finally
            {
                // The command builder is disposed even if Fill throws. The adapter stays in
                // dataAdapter and is released in Dispose.
                commandBuilder.Dispose();
            }

            return table;
        }

        #region IDisposable Support
        public void Dispose()
        {
            if (dataAdapter != null)
            {
                dataAdapter.Dispose();
            }
            if ((columnSet != null))
            {
                // Clearing the columns here leaves Columns empty after disposal.
                columnSet.Clear();
            }
        }
        #endregion
    }
}
