/*
 * Reads rows from a SQL Server source described by an ODBC definition, which can be a table, a
 * view, a SQL statement or a stored procedure. It turns those rows into data tables, string-field
 * records, record counts, column names and per-column maximum lengths, and it screens them for
 * Unicode content and unsupported column types. Most operations open a new connection through the
 * shared _cn field and get a reader from GetDataReader, so each open replaces the connection
 * tracked before it. Record-by-record reading shares _dataReader and _Current: GetDataReader
 * resets the counter, callers store the new reader in _dataReader, and ReadDataRecord advances
 * both. GetFieldDataForCurrentRecord holds the type-based rules that turn each column value into a
 * string.
 */
#region using

using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

#endregion


namespace SydaVan.LL.TSBdataReader
{
    /// <summary>
    /// Reader class to read data from various data source
    /// </summary>
    public class SqlReader
    {
        #region Private Member Variables

        /// <summary>
        /// Supplies the connection string, the extraction type, the extraction criteria (a table or
        /// view name, SQL text or a procedure name) and the procedure parameters from which every
        /// query here is built.
        /// </summary>
        private ODBCDefinition _odbcDefinition;

        /// <summary>
        /// Reader used by ReadDataRecord, Last, ReadRecordNumber and GetFieldDataForCurrentRecord;
        /// GetDataReader only returns a reader, so each caller that wants record-by-record reading
        /// assigns it here itself.
        /// </summary>
        private SqlDataReader _dataReader;

        /// <summary>
        /// Passed to every DataRecord built here; it stays null when the single-argument
        /// constructor is used.
        /// </summary>
        private HeaderRecord _headerRecord;

        /// <summary>
        /// Holds the most recently created connection only; each open method overwrites it, and
        /// CloseConnection reads its State, so some open method must have assigned it before that
        /// is called.
        /// </summary>
        private SqlConnection _cn;

        /// <summary>
        /// Number of records read since the last reset, which equals the 1-based number of the
        /// record most recently returned.
        /// </summary>
        private long _Current;

        /// <summary>
        /// Defaults to true; CheckForUnicodeData is the only method that consults it.
        /// </summary>
        private bool _CheckForUnicode = true;

        #endregion

        #region Properties

        /// <summary>
        /// Don't check for Unicode
        /// </summary>
        public bool CheckForUnicode
        {
            // Write-only; setting it to false turns CheckForUnicodeData into a no-op.
            set { _CheckForUnicode = value; }
        }

        /// <summary>
        /// Get the record number of the current record being read
        /// </summary>
        public long Current
        {
            get { return _Current; }
            // Setting this does not move the reader; ReadDataRecord simply keeps incrementing from
            // whatever value is stored.
            set { _Current = value; }
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Constructs a object to read from various databases or text files
        /// </summary>
        /// <param name="odbcDefinition">SQL Server definition object</param>
        /// <param name="headerRecord">Header record from kb.csv</param>
        public SqlReader(ODBCDefinition odbcDefinition, HeaderRecord headerRecord)
        {
            _odbcDefinition = odbcDefinition;
            
            _headerRecord = headerRecord;
        }

        /// <summary>
        /// Constructs a object to read from various databases or text files
        /// </summary>
        /// <param name="odbcDefinition">SQL Server definition object</param>
        public SqlReader(ODBCDefinition odbcDefinition)
        {
            // _headerRecord stays null here and is still handed to every DataRecord this instance
            // constructs.
            _odbcDefinition = odbcDefinition;
        }

        #endregion

        #region Data Retrieval Methods

        /// <summary>
        /// Gets the first n rows and returns it as a data table
        /// </summary>
        /// <param name="numrows">The number of rows to retrieve</param>
        /// <returns>A System.Data.DataTable</returns>
        public DataTable GetAsDataTable(int numrows)
        {
            string query;
            ODBCExtractionType extractionType ;
            DataTable destTable = new DataTable();

            extractionType = _odbcDefinition.ExtractType;
            query = "";
            // First attempt. Tables, views and statements go through GetDataTable, which creates
            // columns only when the source returns at least one row. Stored procedures go through
            // FillDataTable4StoredProc, which takes columns from the reader's schema even when
            // there are no rows.
            switch (extractionType)
            {
                case ODBCExtractionType.Table:
                    query = "SELECT * FROM " + _odbcDefinition.ExtractionCriteria;
                    destTable = GetDataTable(query, numrows);
                    break;
                case ODBCExtractionType.View:
                    query = "SELECT * FROM " + _odbcDefinition.ExtractionCriteria;
                    destTable = GetDataTable(query, numrows);
                    break;
                case ODBCExtractionType.SqlStatment:
                    query = _odbcDefinition.ExtractionCriteria;
                    destTable = GetDataTable(query, numrows);
                    break;
                case ODBCExtractionType.StoredProc:
                    destTable = FillDataTable4StoredProc(numrows);
                    break;
                default:
                    break;
            }
            // Fallback for when nothing came back, meaning no columns and no rows. A DataAdapter
            // Fill can still supply the column schema of an empty result, so an empty table yields
            // its columns with no rows. This pass is not limited to numrows.
            if (destTable.Rows.Count == 0 && destTable.Columns.Count == 0)
            {
                extractionType = _odbcDefinition.ExtractType;
                switch (extractionType)
                {
                    case ODBCExtractionType.Table:
                    case ODBCExtractionType.View:
                    case ODBCExtractionType.SqlStatment:
                        destTable = FillDataTable(query);
                        break;
                    case ODBCExtractionType.StoredProc:
                        destTable = FillSqlDataTable2StoreProc();
                        break;
                    default:
                        break;
                }
            }

            return destTable;
        }

        /// <summary>
        /// Fills a data table with the result of the stored procedure
        /// </summary>
        /// <returns>A System.Data.DataTable</returns>
        private DataTable FillSqlDataTable2StoreProc()
        {
            DataTable dt = new DataTable();
            // The connection must be assigned before GetCommand runs, because the command binds to
            // whatever _cn holds when it is created.
            _cn = new SqlConnection(_odbcDefinition.ConnectionString);

            try
            {
                SqlCommand cmd = GetCommand();
                _cn.Open();

                using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                {
                    sda.Fill(dt);
                }
            }
            catch(Exception ex)
            {
                // The failure is rethrown as an ArgumentException that carries only the original
                // message text; the other methods here follow the same pattern.
                throw new ArgumentException("Get DataTable - " + ex.Message);
            }
            return dt;
        }

        /// <summary>
        /// Fills a data table with the result of the query
        /// </summary>
        /// <param name="query">The query to run</param>
        /// <returns>A System.Data.DataTable</returns>
        private DataTable FillDataTable(string query)
        {
            DataTable dt = new DataTable();

            // The using block disposes this connection at its end, but _cn still refers to it
            // afterwards.
            using (_cn = new SqlConnection(_odbcDefinition.ConnectionString))
            {
                try
                {
                    _cn.Open();

                    using (SqlDataAdapter sda = new SqlDataAdapter(query, _cn))
                    {
                        sda.Fill(dt);
                    }
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("Get DataTable - " + ex.Message);
                }
            }
            // Closes _dataReader if an earlier record-by-record read left it open; the adapter's
            // own reader is not involved.
            CloseReader();
            return dt;
        }

        /// <summary>
        /// Gets the first n rows and returns it as a data table
        /// </summary>
        /// <param name="numrows">The number of rows to retrieve</param>
        /// <returns>A System.Data.DataTable</returns>
        private DataTable FillDataTable4StoredProc(int numrows)
        {
            int intCounter;
            int rowsAdded = 0;
            DataTable dt = new DataTable();

            try
            {
                _cn = new SqlConnection(_odbcDefinition.ConnectionString);
                SqlCommand cmd = GetCommand();
                _cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // Columns are added from the reader's schema before any row is read, so a
                // procedure that returns no rows still gives a table with columns. Columns added
                // by name alone are string-typed, so values are stored as strings.
                for (intCounter = 0; intCounter < dr.FieldCount; intCounter++)
                {
                    dt.Columns.Add(dr.GetName(intCounter));
                }
                // The row limit is checked before Read, so no extra row is consumed once the limit
                // is reached. A numrows of zero or less gives columns only.
                while (rowsAdded < numrows && dr.Read())
                {
                    DataRow drData = dt.NewRow();
                    for (intCounter = 0; intCounter < dr.FieldCount; intCounter++)
                    {
                        drData[intCounter] = dr.GetValue(intCounter);
                    }
                    dt.Rows.Add(drData);
                    rowsAdded++;
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format("Get DataTable for {0} - {1}", _odbcDefinition.ExtractionCriteria, ex.Message));
            }
            finally
            {
                // Runs whether or not reading threw, so the connection is closed on both paths.
                CloseConnection();
            }

            return dt;
        }

        /// <summary>
        /// Gets the first n records of the data source as a data table
        /// </summary>
        /// <param name="query">The query for the data source</param>
        /// <param name="numrows">The number of rows to retrieve</param>
        /// <returns>A System.Data.DataTable</returns>
        public DataTable GetDataTable(string query, int numrows)
        {
            DataRecord record = null;
            DataTable dt = new DataTable();
            // Opens a reader over the definition's source. Columns are created only if a first row
            // exists, so an empty source returns an empty table, which is what makes
            // GetAsDataTable fall back.
            SqlDataReader dr = GetDataReader();

            if (dr.Read())
            {
                for (int fieldIndex = 0; fieldIndex < dr.FieldCount; fieldIndex++)
                {
                    dt.Columns.Add(dr.GetName(fieldIndex));
                }
                // This first reader is used only for the column names. It is closed and a second
                // reader is opened so that copying starts again from the first row.
                dr.Close();
                CloseConnection();

                // Stored in _dataReader because ReadDataRecord reads from that field;
                // GetDataReader also resets _Current to 0, and the fresh open connection keeps
                // ReadDataRecord from reopening.
                _dataReader = GetDataReader();
                // Stops at numrows or when ReadDataRecord returns null at the end of the data. For
                // example, numrows 5 over a 3-row source copies 3 rows.
                for (int rowIndex = 0; rowIndex < numrows && (record = ReadDataRecord()) != null; rowIndex++)
                {
                    DataRow drData = dt.NewRow();
                    // Assumes each record has as many fields as the first reader had columns,
                    // since values are placed by index.
                    for (int fieldIndex = 0; fieldIndex < record.Fields.Count; fieldIndex++)
                    {
                        drData[fieldIndex] = record[fieldIndex];
                    }
                    dt.Rows.Add(drData);
                }
            }
            // Closes whichever connection _cn holds: the second one after rows were copied, or the
            // first one when the source had no rows.
            CloseConnection();

            return dt;
        }

        /// <summary>
        /// Get the maximum field lengths for each field in the data source
        /// </summary>
        /// <param name="totalRecords">Returns the number of rows in the data source</param>
        /// <returns>List of integers representing the maximum field lengths</returns>
        public List<int> GetMaxFieldLengths(out long totalRecords)
        {
            int fieldIndex = 0;
            string fieldType = "";
            int fieldSize = 0;
            totalRecords = 0;

            List<int> maxFieldlengths = new List<int>();
            SqlDataReader dr = GetDataReader();
            try
            {
                // The first row seeds the list with one entry per column. Binary, image and
                // timestamp columns get 13, xml gets 7, and date, time and datetime get 14; any
                // other column gets the length of its untrimmed string. An empty source returns an
                // empty list with totalRecords 0.
                if (dr.Read())
                {
                    totalRecords++;
                    for (fieldIndex = 0; fieldIndex < dr.FieldCount; fieldIndex++)
                    {
                        fieldType = dr.GetDataTypeName(fieldIndex).ToLower();
                        switch (fieldType)
                        {
                            case "binary":
                            case "image":
                            case "timestamp":
                                fieldSize = 13;
                                break;
                            case "xml":
                                fieldSize = 7;
                                break;
                            case "date":
                            case "time":
                            case "datetime":
                                fieldSize = 14;
                                break;
                            default:
                                // This first-row length is not trimmed while later rows are. For
                                // example, a padded char(10) value "abc" counts as 10 here, and a
                                // later "abcd" trims to 4, so the maximum stays at 10. A NULL
                                // converts to "" and counts as 0.
                                fieldSize = Convert.ToString(dr.GetValue(fieldIndex)).Length;
                                break;
                        }

                        maxFieldlengths.Add(fieldSize);
                    }
                }

                // Read rest of rows
                while (dr.Read())
                {
                    totalRecords++;
                    for (fieldIndex = 0; fieldIndex < dr.FieldCount; fieldIndex++)
                    {
                        fieldType = dr.GetDataTypeName(fieldIndex).ToLower();
                        // The fixed-width types keep their first-row value. For every other type
                        // the stored length only grows and never shrinks.
                        switch (fieldType)
                        {
                            case "binary":
                            case "image":
                            case "timestamp":
                            case "xml":
                            case "date":
                            case "time":
                            case "datetime":
                                break;
                            default:
                                fieldSize = Convert.ToString(dr.GetValue(fieldIndex)).Trim().Length;
                                if (fieldSize > maxFieldlengths[fieldIndex])
                                {
                                    maxFieldlengths[fieldIndex] = fieldSize;
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error getting maximum field lengths - " + ex.Message);
            }
            finally
            {
                // Closes the reader and connection on both the success and the error path.
                dr.Close();
                CloseConnection();
            }
            return maxFieldlengths;
        }

        /// <summary>
        /// Returns 0 for an extraction type not handled by the switch.
        /// </summary>
        public long GetTotalRecords()
        {
            string query = "";
            ODBCExtractionType extractionType = _odbcDefinition.ExtractType;
            long totalRecords = 0;
            // Tables and views are counted with COUNT(*). A statement is wrapped as a derived
            // table named countsource, so it must be valid as a subquery. A stored procedure is
            // executed and its rows are counted by reading them all.
            switch (extractionType)
            {
                case ODBCExtractionType.Table:
                case ODBCExtractionType.View:
                    query = "SELECT COUNT(*) FROM " + _odbcDefinition.ExtractionCriteria;
                    totalRecords = GetRecordCount(query);
                    break;
                case ODBCExtractionType.SqlStatment:
                    query = "SELECT COUNT(*) FROM (" + _odbcDefinition.ExtractionCriteria + ") AS countsource";
                    totalRecords = GetRecordCount(query);
                    break;
                case ODBCExtractionType.StoredProc:
                    totalRecords = GetRecordCountFromSQLDataReader();
                    break;
                default:
                    break;
            }
            return totalRecords;
        }

        /// <summary>
        /// Get the record count from any SQL Server data reader
        /// </summary>
        /// <returns>Long representing the record count</returns>
        private long GetRecordCountFromSQLDataReader()
        {
            SqlDataReader dr = GetDataReader();
            long count = 0;

            try
            {
                // Counts by reading every row of the first result set, so the cost grows with the
                // size of the result.
                while (dr.Read())
                {
                    count++;
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error getting record count from the SQL data reader - " + ex.Message);
            }
            finally
            {
                dr.Close();
                CloseConnection();
            }
            return count;
        }

        private long GetRecordCount(string query)
        {
            long count = 0;

            try
            {
                _cn = new SqlConnection(_odbcDefinition.ConnectionString);
                _cn.Open();

                SqlCommand cmd = new SqlCommand(query, _cn);

                // COUNT(*) yields an int in SQL Server, which is why the result is unboxed to int
                // before being widened to long.
                count = (int)cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error getting record count from the SQL query - " + ex.Message);
            }
            finally
            {
                _cn.Close();
            }
            return count;
        }

        /// <summary>
        /// Get a list of fields present in the data source
        /// </summary>
        /// <returns>A generic list of strings </returns>
        public List<string> GetFieldNames()
        {
            List<string> headers = new List<string>();

            ODBCExtractionType extractionType = _odbcDefinition.ExtractType;

            // Tables and views take their names from the catalog. Other types take the column
            // names of a one-row GetAsDataTable, which executes the statement or procedure and
            // falls back to a full Fill when it returns no rows.
            if (extractionType == ODBCExtractionType.Table || extractionType == ODBCExtractionType.View)
            {
                headers = GetHeaders();
            }
            else
            {
                foreach (DataColumn col in
                    GetAsDataTable(1).Columns)
                {
                    headers.Add(col.ColumnName);
                }
            }
            return headers;
        }
     

        /// <summary>
        /// Gets the column names of the table or view
        /// </summary>
        /// <returns>A generic list of strings representing the header record</returns>
        private List<string> GetHeaders()
        {
            List<string> headers = new List<string>();
            try
            {
                // Looks up columns through OBJECT_ID of the extraction criteria, with apostrophes
                // doubled for the N'' literal. Ordering by column_id matches the order of SELECT
                // *. An unknown name makes OBJECT_ID NULL, which matches no rows and gives an
                // empty list.
                SqlDataReader dr = GetDataReader("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID(N'" +
                                                 _odbcDefinition.ExtractionCriteria.Replace("'", "''") + "') ORDER BY column_id");
                while (dr.Read())
                {
                    headers.Add(dr.GetValue(0).ToString());
                }
                CloseReader();
                CloseConnection();
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error getting header record from the SQL data reader - " + ex.Message);
            }
            return headers;
        }

        #endregion

        #region Data Reader

        /// <summary>
        /// Opens a data reader for the given query
        /// </summary>
        /// <param name="sqlQuery">The query to run</param>
        /// <returns>An open SQL Server data reader</returns>
        public SqlDataReader GetDataReader(string sqlQuery)
        {
            SqlDataReader dr = null;
            try
            {
                // Replaces _cn but touches neither _dataReader nor _Current; the caller owns the
                // returned reader.
                _cn = new SqlConnection(_odbcDefinition.ConnectionString);
                SqlCommand cmd = new SqlCommand(sqlQuery, _cn);
                _cn.Open();
                dr = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error opening the SQL data reader - " + ex.Message);
            }
            return dr;
        }

        /// <summary>
        /// Opens a data reader for the data source and resets the record pointer
        /// </summary>
        /// <returns>An open SQL Server data reader</returns>
        public SqlDataReader GetDataReader()
        {
            SqlCommand cmd = new SqlCommand();
            SqlDataReader dr;
            try
            {
                _cn = new SqlConnection(_odbcDefinition.ConnectionString);
                ODBCExtractionType extractionType = _odbcDefinition.ExtractType;
                // The command depends on the extraction type. In the default case the command has
                // no text and no connection, so ExecuteReader fails and the failure is rethrown as
                // an ArgumentException.
                switch (extractionType)
                {
                    case ODBCExtractionType.Table:
                    case ODBCExtractionType.View:
                        cmd = new SqlCommand("SELECT * FROM " + _odbcDefinition.ExtractionCriteria, _cn);
                        break;
                    case ODBCExtractionType.SqlStatment:
                        cmd = new SqlCommand(_odbcDefinition.ExtractionCriteria, _cn);
                        break;
                    case ODBCExtractionType.StoredProc:
                        // GetCommand binds to _cn, which is why the connection is created at the
                        // top of the try block.
                        cmd = GetCommand();
                        break;
                    default:
                        break;
                }
                _cn.Open();
                dr = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error opening the SQL data reader - " + ex.Message);
            }
            // Resets the counter on every open, even when the caller does not keep the reader in
            // _dataReader.
            _Current = 0;
            return dr;
        }

        /// <summary>
        /// Gets the first record in the data reader and sets pointer to 1
        /// </summary>
        /// <returns>A Data Record</returns>
        public DataRecord First()
        {
            // Always replaces the current reader with a fresh one, so First restarts from the
            // first row; it returns null when the source is empty.
            _dataReader = GetDataReader();
            _Current = 0; // ReadDataRecord counts the first record as 1
            return ReadDataRecord();
        }

        /// <summary>
        /// Reads the last record in the data reader. Also used when being run in the context of mapping the headers
        /// </summary>
        /// <returns>A Data Record</returns>
        public DataRecord Last()
        {
            // For an empty source the loop never runs, and this record built from the header alone
            // is what gets returned.
            DataRecord dr = new DataRecord(_headerRecord);
            try
            {
                _Current = 0;
                _dataReader = GetDataReader();
                // Walks every row and keeps only the latest, so _Current ends at the row count.
                // For example, a 3-row source returns the third record with _Current at 3.
                while (_dataReader.Read())
                {
                    List<string> data = 
                        GetFieldDataForCurrentRecord();
                    dr = new DataRecord(_headerRecord, data);
                    _Current++;
                }
                // With the connection closed, the next ReadDataRecord reopens the source and
                // starts again from record 1.
                CloseConnection();
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw new ArgumentException("Error looping through data reader - " + ex.Message);
            }
            return dr;
        }

        /// <summary>
        /// Read the current record in the data reader
        /// </summary>
        /// <returns>DataStructRecord</returns>
        public DataRecord ReadDataRecord()
        {
            DataRecord dr = new DataRecord(_headerRecord);
            try
            {
                // Reopens from the start when there is no connection or it has been closed, so
                // after Last or any CloseConnection the next call returns record 1, because
                // GetDataReader resets _Current to 0.
                if (_cn == null || _cn.State == ConnectionState.Closed)
                {
                    _dataReader = GetDataReader();
                }
                List<string> data = new List<string>();
                // Returns null at the end of the data without closing the connection.
                if (_dataReader.Read())
                {
                    data = 
                        GetFieldDataForCurrentRecord();
                    // Incremented before the record is built, so _Current equals the 1-based
                    // number of the returned record.
                    _Current++;
                    dr = new DataRecord(_headerRecord, data);
                } else {
                    return null;
                }
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw new ArgumentException("Error looping through data reader - " + ex.Message);
            }
            return dr;
        }

        /// <summary>
        /// Reads the record with the given record number
        /// </summary>
        /// <param name="recordNumber">The record number to read</param>
        /// <returns>A Data Record</returns>
        public DataRecord ReadRecordNumber(long recordNumber)
        {
            DataRecord dr = new DataRecord(_headerRecord);
            try
            {
                // Expects _dataReader to be set by an earlier read, because it is closed before
                // the source is reopened from the start.
                _dataReader.Close();
                CloseConnection();
                _dataReader = GetDataReader();
                // Calls Read recordNumber times, so 3 leaves the reader on the third row. If
                // recordNumber is 0 or exceeds the row count, no row is current when the fields
                // are read, and the reader's error is rethrown as an ArgumentException.
                for (int recordIndex = 0; recordIndex < recordNumber; )
                {
                    recordIndex++;
                    _dataReader.Read();
                }
                List<string> data = GetFieldDataForCurrentRecord();
                dr = new DataRecord(_headerRecord, data);
                _Current = recordNumber;
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw new ArgumentException("Error reading record number - " + ex.Message);
            }
            return dr;
        }

        /// <summary>
        /// Converts the fields of the current record into strings
        /// </summary>
        /// <returns>A generic list of strings holding the field values</returns>
        private List<string> GetFieldDataForCurrentRecord()
        {
            List<string> data = new List<string>();

            // Adds exactly one string per column in column order, so the list length always equals
            // FieldCount.
            for (int fieldIndex = 0; fieldIndex < _dataReader.FieldCount; fieldIndex++)
            {
                string fieldTypeName = _dataReader.GetDataTypeName(fieldIndex);
                bool addEmpty = true;
                string fieldType = fieldTypeName.ToLower();
                object value = _dataReader.GetValue(fieldIndex);

                switch (fieldType)
                {
                    // Non-empty values of these types get an apostrophe prefix before the SQL
                    // value's string form, so varchar "abc" becomes "'abc". Empty strings and
                    // NULL, which converts to "", leave addEmpty set and produce "".
                    case "varchar":
                    case "smalldatetime":
                    case "char":
                    case "money":
                        if (value != null && value.ToString() != "")
                        {
                            data.Add("'" + _dataReader.GetSqlValue(fieldIndex));
                            addEmpty = false;
                        }
                        break;
                    case "datetimeoffset":
                        if (value != null && value.ToString() != "")
                        {
                            DateTimeOffset dateTimeOffset = _dataReader.GetDateTimeOffset(fieldIndex);
                            // Uses a culture-independent layout with seven fractional-second
                            // digits and the offset, such as +02:00.
                            data.Add(dateTimeOffset.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz"));
                            addEmpty = false;
                        }
                        break;
                    // Binary-like columns are always exported as an empty string, whatever their
                    // content.
                    case "binary":
                    case "image":
                    case "timestamp":
                        data.Add("");
                        addEmpty = false;
                        break;
                    case "xml":
                        data.Add("");
                        addEmpty = false;
                        break;
                    case "date":
                    case "time":
                    case "datetime":
                        // Uses the current culture's default DateTime format, and a NULL gives "".
                        data.Add(value.ToString());
                        addEmpty = false;
                        break;
                    default:
                        // Other types, including nchar and nvarchar, get no apostrophe prefix.
                        // Byte-array values such as varbinary become "", and anything else uses
                        // ToString, where NULL gives "".
                        if (value.GetType() == Type.GetType("System.Byte[]"))
                        {
                            data.Add("");
                        }
                        else
                        {
                            data.Add(value.ToString());
                        }
                        addEmpty = false;
                        break;
                }

                // Only the two guarded branches can leave this true, which happens when their
                // value is empty; it keeps one entry per column.
                if (addEmpty)
                {
                    data.Add("");
                }
            }
            return data;
        }

        /// <summary>
        /// Checks the data for unicode content
        /// </summary>
        public void CheckForUnicodeData()
        {
            string fieldTypeName;
            string fieldType;
            int colIndex;

            if (_CheckForUnicode)
            {
                // Inspects only the column types in the schema and reads no rows; the first nchar,
                // nvarchar or ntext column raises the error.
                _dataReader = GetDataReader();
                for (colIndex = 0; colIndex < _dataReader.FieldCount; colIndex++)
                {
                    fieldTypeName = _dataReader.GetDataTypeName(colIndex);
                    fieldType = fieldTypeName.ToLower();
                    if (fieldType == "nchar" || fieldType == "nvarchar" || fieldType == "ntext")
                    {
                        // The format puts the column name first and the type in brackets, as in
                        // "Unicode character exists in Title (nvarchar)".
                        throw new ArgumentException(string.Format("Unicode character exists in {1} ({0})",
                            fieldTypeName, _dataReader.GetName(colIndex)));
                    }
                }
            }
        }

        /// <summary>
        /// Scans every row and returns the 1-based numbers of rows holding a character above 255.
        /// Each such row is appended to the rejects file as a quoted CSV line, and the first three
        /// of those lines are copied into the caller's list.
        /// </summary>
        public List<int> RejectUnicodeData(string rejectsFilename,ref List<string> unicodeExamplesList)
        {
            // The caller's list is emptied first, so it only ever holds examples from this scan.
            unicodeExamplesList.Clear();

            List<int> rejects = new List<int>();
            // ReadDataRecord keeps reading from this reader because its connection is open; it
            // also resets _Current.
            _dataReader = GetDataReader();
            int lineCount = 0;
            DataRecord dr = ReadDataRecord();

            while (dr != null)
            {
                // Counts every row read in this pass, starting at 1, so the row numbers match the
                // source order.
                lineCount++;
                // The row is taken at its first column holding Unicode, so its number is added to
                // rejects and its line written to the file once.
                for (int colIndex = 0; colIndex < dr.Fields.Count; colIndex++)
                {
                    if (
                        ContainsUnicodeCharacter(dr[colIndex])
                        )
                    {
                        List<string> quotedFields = new List<string>();
                        for (int fieldIndex = 0; fieldIndex < dr.Fields.Count; fieldIndex++)
                        {
                            // Applies CSV quoting: embedded quotes are doubled and each field is
                            // wrapped in quotes, so a"b becomes "a""b". Values keep the apostrophe
                            // prefix that varchar, char, money and smalldatetime fields receive.
                            string fieldValue = dr[fieldIndex].Replace("\"", "\"\"");
                            quotedFields.Add("\"" + fieldValue + "\"");
                        }
                        string example = String.Join 
                            (",",quotedFields);

                        rejects.Add(lineCount);
                        // The file is opened and closed for each rejected row. AppendText creates
                        // it when missing and adds to it otherwise, so rows from earlier runs
                        // remain.
                        StreamWriter sw = File.AppendText(rejectsFilename);
                        sw.WriteLine(example);
                        sw.Close();

                        // The check runs after the row number is added, so examples are kept for
                        // the first three rejected rows.
                        if (rejects.Count < 4)
                        {
                            unicodeExamplesList.Add(example);
                        }
                        break;
                    }
                    
                }

                dr = ReadDataRecord();
            }
            CloseConnection();

            return rejects;
        }

        /// <summary>
        /// Verify that all fields in the data source have supported SQL datatypes
        /// </summary>
        /// <param name="errormsg">error message to be returned if any column fails to verify</param>
        /// <returns>boolean true if all columns are succesfully verified</returns>
        public bool CheckSQLDataTypes(ref string errormsg)
        {
            bool bvalid = true;

            ODBCExtractionType extractionType = _odbcDefinition.ExtractType;
            // The message header names the source unless it is an ad hoc SQL statement. errormsg
            // is overwritten whatever the result, so the return value decides validity.
            if (extractionType == ODBCExtractionType.SqlStatment)
            {
                errormsg = "The following fields have an unsupported datatype:";
            }
            else
            {
                errormsg = "The following fields have an unsupported datatype in " + _odbcDefinition.ExtractionCriteria;
            }

            _dataReader = GetDataReader();
            string errorPrefix = System.Environment.NewLine + "Datatype ";

            // Only the first row is examined, so an empty source returns true with a header-only
            // message.
            if (_dataReader.Read())
            {
                string fieldType, fieldTypeName;

                for (int colIndex = 0; colIndex < _dataReader.FieldCount; colIndex++)
                {
                    fieldTypeName = _dataReader.GetDataTypeName(colIndex);
                    // Checks the runtime type of the value, so binary, varbinary, image and
                    // timestamp columns are flagged here; continue skips the type-name checks, so
                    // each column is reported at most once.
                    if (_dataReader.GetValue(colIndex).GetType() == Type.GetType("System.Byte[]"))
                    {
                        errormsg = errormsg + (errorPrefix + _dataReader.GetDataTypeName(colIndex) + " of field " +
                                               _dataReader.GetName(colIndex) + " is not supported");
                        bvalid = false;
                        continue;
                    }

                    fieldType = fieldTypeName.ToLower();
                    // sql_variant, geography and geometry are reported as unsupported, while
                    // hierarchyid gets a separate "cannot be read" line. Each report begins on a
                    // new line.
                    if (fieldType == "sql_variant" || fieldType == "geography" || fieldType == "geometry")
                    {
                        errormsg = errormsg + (errorPrefix + _dataReader.GetDataTypeName(colIndex) + " of field " +
                                               _dataReader.GetName(colIndex) + " is not supported");
                        bvalid = false;
                    }
                    else if (fieldType == "hierarchyid")
                    {
                        errormsg = errormsg + (errorPrefix + _dataReader.GetDataTypeName(colIndex) + " of field " +
                                               _dataReader.GetName(colIndex) + " cannot be read");
                        bvalid = false;
                    }
                }
            }
            CloseReader();
            CloseConnection();

            return bvalid;
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Close the open data reader
        /// </summary>
        public void CloseReader()
        {
            // The null and IsClosed checks make repeated calls harmless.
            if (_dataReader != null)
            {
                if (!_dataReader.IsClosed)
                {
                    _dataReader.Close();
                }
            }
        }

        /// <summary>
        /// Close the opern connection
        /// </summary>
        private void CloseConnection()
        {
            // Only an open connection is closed, so calling this again after a close does nothing.
            if (_cn.State == ConnectionState.Open)
            {
                _cn.Close();
            }
        }

        /// <summary>
        /// Converts a byte array to a string representing each value in the array
        /// </summary>
        /// <param name="data">Binary data</param>
        /// <returns>Readable string</returns>
        private string ConvertBytesToString(byte[] data)
        {
            int i;
            string result = "";
            // Appends each byte's decimal value with no separator, so {1, 23} gives "123"; an
            // empty array gives "".
            for (i = 0; i <= data.Length - 1; i++)
            {
                result = result + data[i].ToString();
            }
            return result;
        }

        /// <summary>
        /// Check that a string contains unicode characters
        /// </summary>
        /// <param name="input">Input string</param>
        /// <returns>bool true - found unicode false - not found</returns>
        public bool ContainsUnicodeCharacter(string input)
        {
            // Any character code above 255 counts, so Latin-1 letters such as é (233) pass while €
            // (8364) is flagged.
            return input.Any(c => c > 255);
        }
        #endregion

        #region Private Classes

        private SqlCommand GetCommand()
        {
            SqlParameter param;

            // Binds to the current _cn, so a caller must assign the new connection first.
            // Parameters are added by name and value in definition order, and each SqlParameter
            // infers its type from its Value.
            SqlCommand cmd = new SqlCommand(_odbcDefinition.ExtractionCriteria, _cn);
            cmd.CommandType = CommandType.StoredProcedure;
            foreach (ParameterDefinition parameterDefinition in _odbcDefinition.Parameters)
            {
                param = new SqlParameter();
                param.ParameterName = parameterDefinition.ParameterName;
                param.Value = parameterDefinition.ParameterValue;
                cmd.Parameters.Add(param);
            }
            return cmd;
        }
        #endregion
    }
}
