/*
 * Reads rows from a MySQL source described by an ODBC definition and turns them into header-bound
 * data records, preview tables, row counts, field widths and schema listings. The definition's
 * extraction type (table, view, SQL statement or stored procedure) picks the command each entry
 * point runs, and most of them open their connection through GetDataReader. All methods share one
 * connection field and one reader field, so each call that opens a new reader replaces the
 * connection the previous call used, and CloseReader and Dispose close whichever is current.
 * Record-by-record reading starts with First or GetDataReader and continues with ReadDataRecord,
 * with Current counting the rows handed out.
 */
using MySql.Data.MySqlClient;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.SortMessages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SydaVan.LL.TSBdataReader
{
    /// <summary>
    /// Holds no rows itself: every read goes back to the server through a fresh reader, so moving
    /// to the first, last or a numbered record runs the extraction again from its start.
    /// </summary>
    public class CYSALINMySqlReader
    {
        /// <summary>
        /// Every query takes its connection string, extraction type, extraction criteria,
        /// parameters and database name from here.
        /// </summary>
        private ODBCDefinition m_odbcDefinition;
        private bool m_CheckForUnicode = true;
        /// <summary>
        /// The reader that ReadDataRecord, ReadFields, Last, CheckForUnicodeData and
        /// ReadRecordNumber work on; CloseReader closes it.
        /// </summary>
        private MySqlDataReader m_SqlDataReader;
        /// <summary>
        /// Column layout given to every DataRecord built here; it stays null when the one-argument
        /// constructor was used.
        /// </summary>
        private HeaderRecord m_headerRecord;
        /// <summary>
        /// Replaced each time a method opens a new connection, so only the most recent connection
        /// is tracked and closed by CloseReader or Dispose.
        /// </summary>
        MySqlConnection conn;

        /// <summary>
        /// Rows handed out since the last reset: GetDataReader and Last set it to 0, each
        /// successful ReadDataRecord or Last step adds 1, and ReadRecordNumber sets it to the
        /// record number.
        /// </summary>
        private long m_Current;

        public bool CheckForUnicode
        {
            set
            {
                m_CheckForUnicode = value;
            }
        }

        public long Current
        {
            get
            {
                return m_Current;
            }
            set
            {
                m_Current = value;
            }
        }

        /// <summary>
        /// Use this constructor when records are to be built, since every DataRecord made here
        /// receives this header record.
        /// </summary>
        public CYSALINMySqlReader(ODBCDefinition odbcDefinition, HeaderRecord headerRecord)
        {
            // create our reader for reading the source
            m_odbcDefinition = odbcDefinition;
            m_headerRecord = headerRecord;
        }

        /// <summary>
        /// Leaves the header record null, so any DataRecord built later gets a null header.
        /// </summary>
        public CYSALINMySqlReader(ODBCDefinition odbcDefinition)
        {
            // create our reader for reading the source
            m_odbcDefinition = odbcDefinition;
        }

        /// <summary>
        /// Fallback for GetAsDataTable when the preview came back empty: fills the entire result of
        /// the SQL into a DataTable through an adapter instead of stopping at a row limit.
        /// </summary>
        private DataTable GetFromTable(string sql)
        {
            DataTable table = new DataTable();
            using (conn = new MySqlConnection(m_odbcDefinition.ConnectionString))
            {
                try
                {
                    conn.Open();
                    using (MySqlDataAdapter adapter = new MySqlDataAdapter(sql, conn))
                        adapter.Fill(table);
                }
                catch (Exception ex)
                {
                    // The new exception carries only the original message, so the inner exception
                    // and its stack trace are not attached.
                    throw new Exception("Error getting odbc data from table: " + ex.Message);
                }
            }
            Dispose();
            return table;
        }

        /// <summary>
        /// Stored-procedure fallback that fills the procedure's full result into a table; the
        /// finally block closes the connection whether filling succeeded or not.
        /// </summary>
        private DataTable GetForTest()
        {
            DataTable table = new DataTable();
            conn = new MySqlConnection(m_odbcDefinition.ConnectionString);
            try
            {
                // conn is assigned before this call because the command binds to whatever
                // connection the field holds at that moment.
                MySqlCommand cmd = GetSqlDataAdapter();
                conn.Open();
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
                    adapter.Fill(table);
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting odbc test data: " + ex.Message);
            }
            finally
            {
                Dispose();
            }
            return table;
        }

        /// <summary>
        /// Returns up to numrows rows for preview. Tables and views go through GetDataTable with a
        /// select-all query, SQL statements through GetDataTable with the statement, and stored
        /// procedures row by row through GetUsingStoredProcedure. If the result has neither columns
        /// nor rows, the full result is fetched again through the fallback methods.
        /// </summary>
        public DataTable GetAsDataTable(int numrows)
        {
            String tableFrom = String.Empty;
            DataTable table = new DataTable();

            switch (m_odbcDefinition.ExtractType)
            {
                case ODBCExtractionType.Table:
                case ODBCExtractionType.View:
                    // The criteria is joined into the query text as the table or view name.
                    tableFrom = "select * from " + m_odbcDefinition.ExtractionCriteria;
                    table = GetDataTable(tableFrom, numrows);
                    break;

                case ODBCExtractionType.SqlStatment:
                    table = GetDataTable(m_odbcDefinition.ExtractionCriteria, numrows);
                    break;

                case ODBCExtractionType.StoredProc:
                    table = GetUsingStoredProcedure(numrows);
                    break;
            }

            // Both counts are zero when GetDataTable's first read found no row, since it then
            // returns a table without columns.
            if (table.Columns.Count == 0 && table.Rows.Count == 0)
            {
                switch (m_odbcDefinition.ExtractType)
                {
                    case ODBCExtractionType.Table:
                    case ODBCExtractionType.View:
                    case ODBCExtractionType.SqlStatment:
                        table = GetFromTable(tableFrom);
                        break;

                    case ODBCExtractionType.StoredProc:
                        table = GetForTest();
                        break;
                }
            }
            return table;
        }

        /// <summary>
        /// Runs the stored procedure and copies at most numrows rows into a table whose columns are
        /// named from the reader, storing each value as the object the reader returns. With numrows
        /// 0 or less no row is read, so the table has columns but no rows.
        /// </summary>
        private DataTable GetUsingStoredProcedure(int numrows)
        {
            MySqlDataReader odbcReader = null;
            int loop = 0;
            DataTable table = new DataTable();

            try
            {
                conn = new MySqlConnection(m_odbcDefinition.ConnectionString);
                MySqlCommand cmd = GetSqlDataAdapter();
                conn.Open();
                odbcReader = cmd.ExecuteReader();

                // create a table, with all the fields already there, based on column names
                for (int idx = 0; idx < odbcReader.FieldCount; idx++)
                    table.Columns.Add(odbcReader.GetName(idx));

                // loop is tested before Read, so no extra row is fetched once numrows rows are
                // held; e.g. numrows 10 against a 25-row result reads 10 and stops.
                while (loop < numrows && odbcReader.Read())
                {
                    DataRow row = table.NewRow();

                    // copy all the data to the datatable
                    for (int idx = 0; idx < odbcReader.FieldCount; idx++)
                        row[idx] = odbcReader.GetValue(idx);

                    table.Rows.Add(row);
                    loop++;
                }
            }
            catch (Exception ex)
            {
                // The procedure name from the extraction criteria is put in the message so the
                // failing call can be identified.
                throw new Exception(String.Format("Error getting odbc stored proc data {0}: {1}", m_odbcDefinition.ExtractionCriteria, ex.Message));
            }
            finally
            {
                CloseReader();
            }
            return table;
        }

        /// <summary>
        /// Runs a scalar count query on its own connection, which is closed in finally even when
        /// the query fails.
        /// </summary>
        private Int64 GetQueryTotalRecords(string query)
        {
            Int64 totalRecords = 0;
            try
            {
                conn = new MySqlConnection(m_odbcDefinition.ConnectionString);
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                // ExecuteScalar returns the first column of the first row, here the count,
                // converted to Int64.
                totalRecords = Convert.ToInt64(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting odbc total records: " + ex.Message);
            }
            finally
            {
                conn.Close();
            }
            return totalRecords;
        }

        /// <summary>
        /// Opens a new connection for the given SQL and returns the reader with the connection
        /// still open; the connection field now points to it, so CloseReader or Dispose can close
        /// it afterwards. Unlike the parameterless overload, Current is not reset here.
        /// </summary>
        public MySqlDataReader GetDataReader(string sqlQuery)
        {
            // get the driver to run the command sequence
            MySqlDataReader odbcReader = null;
            try
            {
                conn = new MySqlConnection(m_odbcDefinition.ConnectionString);
                MySqlCommand cmd = new MySqlCommand(sqlQuery, conn);
                conn.Open();
                odbcReader = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting odbc test data: " + ex.Message);
            }
            return odbcReader;
        }

        /// <summary>
        /// Builds the extraction command for the definition's type, opens the shared connection and
        /// returns a reader positioned before the first row, leaving the caller to finish with
        /// CloseReader or Dispose. Current is reset to 0 only after the reader has opened, so a
        /// failure leaves it unchanged.
        /// </summary>
        public MySqlDataReader GetDataReader()
        {
            MySqlCommand cmd = new MySqlCommand();
            MySqlDataReader odbcReader;

            try
            {
                conn = new MySqlConnection(m_odbcDefinition.ConnectionString);

                switch (m_odbcDefinition.ExtractType)
                {
                    case ODBCExtractionType.Table:
                    case ODBCExtractionType.View:
                        string objectName = m_odbcDefinition.ExtractionCriteria;
                        // The two named tokens are removed from the criteria before it is appended
                        // to the query prefix.
                        objectName = objectName.Replace("NAME_TOKEN_1", "");
                        objectName = objectName.Replace("NAME_TOKEN_2", "");
                        cmd = new MySqlCommand("QUERY_PREFIX " + objectName, conn);
                        break;

                    case ODBCExtractionType.SqlStatment:
                        cmd = new MySqlCommand(m_odbcDefinition.ExtractionCriteria, conn);
                        break;

                    case ODBCExtractionType.StoredProc:
                        // The stored-procedure command binds to conn, which was assigned above, so
                        // conn must be set before this call.
                        cmd = GetSqlDataAdapter();
                        break;
                }

                conn.Open();
                odbcReader = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting odbc data reader: " + ex.Message);
            }

            m_Current = 0;
            return odbcReader;
        }

        /// <summary>
        /// Returns a command rather than an adapter: the extraction criteria is used as the
        /// procedure name, and the command is bound to the conn field as it stands when called.
        /// </summary>
        private MySqlCommand GetSqlDataAdapter()
        {
            MySqlCommand cmd = new MySqlCommand(m_odbcDefinition.ExtractionCriteria, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            // Each parameter definition becomes one named parameter, in the order the definition
            // lists them, by name and value.
            foreach (ParameterDefinition paramDefn in m_odbcDefinition.Parameters)
            {
                MySqlParameter spar = new MySqlParameter();
                spar.ParameterName = paramDefn.ParameterName;
                spar.Value = paramDefn.ParameterValue;
                cmd.Parameters.Add(spar);
            }

            return cmd;
        }

        /// <summary>
        /// return a datatable the specified numrows (eg 10) to test and process the source
        /// the structure of the tables depends upon column name
        /// </summary>
        /// <param name="query"></param>
        /// <param name="numrows"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string query, int numrows)
        {
            // The first reader only supplies the column names and is then closed with its
            // connection, and a second reader is opened for the rows, so the extraction runs
            // twice. Rows come through ReadDataRecord, so each cell holds the string ReadFields
            // produced and Current counts the rows taken. If the first read finds no row, a table
            // with no columns is returned.
            DataTable table = new DataTable();
            DataRecord record = null;
            int columnNo;
            int rowno = 0;

            // get the driver to run the command sequence
            MySqlDataReader odbcReader = GetDataReader();

            if (!odbcReader.Read())  // no data
            {
                CloseReader();
                return table;
            }

            // create a table, with all the fields already there, based on column names
            for (columnNo = 0; columnNo < odbcReader.FieldCount; columnNo++)
                table.Columns.Add(odbcReader.GetName(columnNo));

            odbcReader.Close();
            conn.Close();

            // ReadDataRecord reads from this field, so the second reader has to be stored here
            // rather than in a local variable.
            m_SqlDataReader = GetDataReader();
            // rowno is tested first, so no extra row is consumed once numrows is reached.
            while (rowno < numrows && (record = ReadDataRecord()) != null)
            {
                DataRow row = table.NewRow();

                for (columnNo = 0; columnNo < record.Values.Count; columnNo++)
                    row[columnNo] = record.Values[columnNo];

                table.Rows.Add(row);
                rowno++;
            }

            CloseReader();

            return table;
        }

        /// <summary>
        /// Makes one pass over the extraction, counting rows and finding each column's longest
        /// text. The first row seeds the list: the listed type names get fixed widths and every
        /// other column the length of its value's text. Later rows can only widen columns whose
        /// type is not skipped; e.g. a varchar column holding 'ab', ' abcd ' and 'abc' ends at 4,
        /// because later values are trimmed and the first is not. An empty result gives an empty
        /// list and a total of 0.
        /// </summary>
        public List<int> GetMaxFieldLengths(out long totalRecords)
        {
            totalRecords = 0;

            // calculate the max lengths of each field in the output record structure
            List<int> max = new List<int>();
            MySqlDataReader odbcReader = GetDataReader();

            try
            {
                if (odbcReader.Read())
                {
                    totalRecords++;
                    for (int zzz = 0; zzz < odbcReader.FieldCount; zzz++)
                    {
                        // Type names are lower-cased so the comparisons below ignore case.
                        String typeName = odbcReader.GetDataTypeName(zzz).ToLower();

                        // date offsets 
                        if (typeName == "datetime")
                        {
                            max.Add(13);
                            continue;
                        }

                        if (typeName == "field_type_a")
                        {
                            max.Add(7);
                            continue;
                        }

                        if (typeName == "field_type_b" || typeName == "field_type_c" || typeName == "field_type_d")
                        {
                            max.Add(14);
                            continue;
                        }
                        // The first row's value is measured without trimming, unlike the values of
                        // later rows.
                        max.Add(odbcReader.GetValue(zzz).ToString().Length);
                    }
                }

                // Continues from the second row, since the first row was consumed above.
                while (odbcReader.Read())
                {
                    totalRecords++;
                    for (int aa = 0; aa < odbcReader.FieldCount; aa++)
                    {
                        String typeName = odbcReader.GetDataTypeName(aa).ToLower();

                        // date offsets 
                        if (typeName == "date")
                        {
                            continue;
                        }

                        // date offsets 
                        if (typeName == "datetime")
                        {
                            continue;
                        }

                        if (typeName == "field_type_d")
                        {
                            continue;
                        }
                        // Skipped types keep the width set on the first row; a date column, which
                        // gets no fixed width there, keeps the length of the first row's text.
                        int sl = odbcReader.GetValue(aa).ToString().Trim().Length;

                        // max[aa] relies on the first row having added exactly one entry per
                        // column, in column order.
                        if (sl > Convert.ToInt32(max[aa]))
                            max[aa] = sl;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting odbc test data: " + ex.Message);
            }
            finally
            {
                // The reader is closed before Dispose closes the connection, on success and on
                // failure.
                odbcReader.Close();
                Dispose();
            }

            // return the array
            return max;
        }

        /// <summary>
        /// Counts rows on the server where possible: tables and views get a count query, a SQL
        /// statement is wrapped as a derived table, and a stored procedure is run with its rows
        /// counted one by one. An extraction type not listed returns 0.
        /// </summary>
        public Int64 GetTotalRecords()
        {
            Int64 totalRecords = 0;
            string sqlQuery = "";

            switch (m_odbcDefinition.ExtractType)
            {
                case ODBCExtractionType.Table:  // verify the Extractionname is valid
                case ODBCExtractionType.View:
                    // The criteria is joined into the count query as the table or view name.
                    sqlQuery = "select count(*) from " + m_odbcDefinition.ExtractionCriteria;
                    totalRecords = GetQueryTotalRecords(sqlQuery);
                    break;

                case ODBCExtractionType.SqlStatment:
                    // The statement is counted as a derived table, which MySQL needs named.
                    sqlQuery = "select count(*) from (" + m_odbcDefinition.ExtractionCriteria + ") as countsource";
                    totalRecords = GetQueryTotalRecords(sqlQuery);
                    break;

                case ODBCExtractionType.StoredProc:
                    // have to iterate though the data to get the total records
                    totalRecords = GetRecordCount();
                    break;
            }
            return totalRecords;
        }

        /// <summary>
        /// this version of GetRecordCount uses the MySqlDataReader to count the number of records
        /// in the result set.
        /// </summary>
        /// <returns></returns>
        private long GetRecordCount()
        {
            // Reads through whatever extraction GetDataReader builds for the definition's type,
            // adding one per Read.
            MySqlDataReader reader = GetDataReader();
            long total = 0;

            try
            {
                while (reader.Read())
                {
                    total++;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting odbc total records: " + ex.Message);
            }
            finally
            {
                reader.Close();
                Dispose();
            }
            return total;
        }

        /// <summary>
        /// For tables and views the names come from the schema of a SHOW COLUMNS query; for other
        /// types they are the column names of a one-row preview from GetAsDataTable, which runs the
        /// extraction.
        /// </summary>
        public List<string> GetFieldNames()
        {
            List<string> fieldNames = new List<string>();

            switch (m_odbcDefinition.ExtractType)
            {
                case ODBCExtractionType.Table:
                case ODBCExtractionType.View:
                    fieldNames = getFieldNamesFromStoredProc();
                    break;

                default:
                    foreach (DataColumn column in GetAsDataTable(1).Columns)
                        fieldNames.Add(column.ToString());
                    break;
            }
            return fieldNames;
        }

        /// <summary>
        /// Strips the CALL prefix and the named token from the criteria, runs SHOW COLUMNS on what
        /// remains with schema-only behaviour, and collects the ColumnName entry of every row in
        /// the reader's schema table. Errors are rethrown with the message only.
        /// </summary>
        private List<string> getFieldNamesFromStoredProc()
        {
            List<string> fieldNames = new List<string>();

            try
            {
                string proc = m_odbcDefinition.ExtractionCriteria.Replace("CALL ", @"");
                proc = proc.Replace("NAME_TOKEN_3", @"");

                conn = new MySqlConnection(m_odbcDefinition.ConnectionString);
                MySqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = "SHOW COLUMNS FROM " + proc;
                conn.Open();

                // execute command and get required fields
                foreach (DataRow row in cmd.ExecuteReader(CommandBehavior.SchemaOnly).GetSchemaTable().Rows)
                {
                    fieldNames.Add(row.Field<string>("ColumnName"));
                }
                Dispose();
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting fieldnames from stored procedure: " + ex.Message);
            }

            return fieldNames;
        }

        public DataRecord First()
        {
            // Starts a fresh run of the extraction, so First returns the first row of the result
            // whatever was read before.
            m_SqlDataReader = GetDataReader();
            // m_Current is set to 0 before the read, and ReadDataRecord then increments it. After
            // First() it therefore holds 1 when a row was returned.
            m_Current = 0;

            return ReadDataRecord();
        }

        /// <summary>
        /// Reads through the whole extraction, keeping only the last row's fields, and leaves
        /// Current at the number of rows. With no rows it returns an empty DataRecord built on the
        /// header rather than null, unlike ReadDataRecord. The reader and connection are closed on
        /// success and on failure.
        /// </summary>
        public DataRecord Last()
        {
            DataRecord record = new DataRecord(m_headerRecord);

            try
            {
                m_Current = 0;
                m_SqlDataReader = GetDataReader();

                while (m_SqlDataReader.Read())
                {
                    // go to the last record
                    List<String> fields = ReadFields();

                    record = new DataRecord(m_headerRecord, fields);
                    m_Current++;
                }
                CloseReader();
            }
            catch (Exception ex)
            {
                // make sure reader is terminated
                CloseReader();
                throw new Exception("Error reading to last record: " + ex.Message);
            }
            return record;
        }

        /// <summary>
        /// Returns the next row of the shared reader as a DataRecord, or null at the end of data.
        /// If the shared connection is null or closed, for instance before any read or after
        /// CloseReader, it first opens a fresh reader, which restarts the extraction at its first
        /// row and resets Current to 0. Each row returned adds 1 to Current.
        /// </summary>
        public DataRecord ReadDataRecord()
        {
            bool endOfData = true;
            DataRecord record = new DataRecord(m_headerRecord);

            try
            {
                // open connection and command if not already open
                if (conn == null)
                    conn = new MySqlConnection(m_odbcDefinition.ConnectionString);

                // check reader created
                if (conn.State == ConnectionState.Closed)
                    m_SqlDataReader = GetDataReader();

                List<String> fields = new List<string>();

                // reads the next record from the driver
                if (m_SqlDataReader.Read())
                {
                    fields = ReadFields();
                    record = new DataRecord(m_headerRecord, fields);
                    m_Current++;
                    endOfData = false;
                }
            }
            catch (Exception ex)
            {
                CloseReader();
                throw new Exception("Error reading to last record: " + ex.Message);
            }

            // A null return, not an empty record, marks the end, which GetDataTable and
            // RejectUnicodeData test for.
            if (endOfData)
                return null;

            return record;
        }

        /// <summary>
        /// Scans every field of every row and throws UnicodeDataException naming the first column
        /// found holding a character above 255; it returns normally when none is found. The reader
        /// and connection are closed in finally either way.
        /// </summary>
        public void CheckForUnicodeData()
        {
            List<String> fields;

            // for every field and all records get the value
            m_SqlDataReader = GetDataReader();
            try
            {
                while (m_SqlDataReader.Read())
                {
                    fields = ReadFields();

                    for (int zzz = 0; zzz < fields.Count; zzz++)
                    {
                        if (ContainsUnicodeCharacter(fields[zzz]))
                            throw new SydaVan.LL.Exceptions.UnicodeDataException(
                                        "Unicode detected in odbc source data: " + m_SqlDataReader.GetName(zzz));
                    }
                }
            }
            finally
            {
                CloseReader();
            }
        }

        /// <summary>
        /// get an array of rejected unicode records,
        /// return an example list of the original data of the rejected records
        /// </summary>
        /// <param name="rejectsFilename"></param>
        /// <param name="unicodeExamplesList"></param>
        /// <returns></returns>
        public List<int> RejectUnicodeData(string rejectsFilename, ref List<String> unicodeExamplesList)
        {
            // ptr is the 1-based number of the record just read, e.g. the third record read gives
            // 3, and that number is what goes into the rejects list.
            int ptr = 0;
            List<int> rejectsList = new List<int>();
            // The caller's list is emptied, so it holds only examples from this call: the first
            // three rejected records at most.
            unicodeExamplesList.Clear();

            // GetDataReader stores a fresh reader in the field, and because the connection is then
            // open, ReadDataRecord reads from it without opening another.
            m_SqlDataReader = GetDataReader();
            DataRecord dataRecord = ReadDataRecord();
            while (dataRecord != null)
            {
                ptr++;
                for (int zzz = 0; zzz < dataRecord.Values.Count; zzz++)
                {
                    // The record is taken at its first wide field, so it is written and listed
                    // once.
                    if (ContainsUnicodeCharacter(dataRecord.Values[zzz]))
                    {
                        List<String> quoted = new List<string>();
                        foreach (string value in dataRecord.Values)
                        {
                            // Each value has the quote token replaced by its escaped form and is
                            // then wrapped in the quote token, and the values are joined with the
                            // separator token.
                            string escaped = value.Replace("QUOTE_TOKEN", "ESCAPED_QUOTE_TOKEN");
                            quoted.Add("QUOTE_TOKEN" + escaped + "QUOTE_TOKEN");
                        }

                        string record = String.Join("SEPARATOR_TOKEN", quoted);

                        rejectsList.Add(ptr);  // record numbers are 1 based

                        // The writer is opened in append mode for each rejected record, so the
                        // file gains one line per rejected record and keeps any earlier content.
                        using (System.IO.StreamWriter file = new System.IO.StreamWriter(rejectsFilename, true))
                        {
                            file.WriteLine(record);
                            file.Close();
                        }

                        // The count already includes this record, so records 1 to 3 are added as
                        // examples and the fourth onward are not.
                        if (rejectsList.Count < 4)
                            unicodeExamplesList.Add(record);
                        break;
                    }
                }
                dataRecord = ReadDataRecord();
            }
            // Closes the reader and connection, which ReadDataRecord leaves open when the data
            // runs out.
            CloseReader();
            return rejectsList;
        }

        /// <summary>
        /// if input string contains a unicode character (more than the first 256), true returned
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool ContainsUnicodeCharacter(string input)
        {
            // A character counts when its UTF-16 code unit exceeds 255, e.g. 'é' (233) does not
            // count but '€' (8364) does; an empty string gives false, and a null input throws from
            // Any.
            const int MaxAnsiCode = 255;

            string s = input;
            return s.Any(c => c > MaxAnsiCode);
        }

        /// <summary>
        /// Opens the extraction and checks only the first row: a column is reported when its value
        /// comes back as a .NET string or its lower-cased type name is one of the two listed names,
        /// and the result is false if any column was reported. errormsg is first overwritten with a
        /// message chosen by extraction type, and each reported column appends the message, its
        /// type name and its column name. With no rows nothing is checked, true is returned, and
        /// errormsg still holds the initial text.
        /// </summary>
        public bool CheckSQLDataTypes(ref String errormsg)
        {
            string value;
            bool output = true;
            ODBCExtractionType type = m_odbcDefinition.ExtractType;

            if (type == ODBCExtractionType.SqlStatment)
                errormsg = "SqlStatementSelect field not a valid Sql Select statement";
            else
                errormsg = "Source object not recognised: " + m_odbcDefinition.ExtractionCriteria;

            m_SqlDataReader = GetDataReader();
            string message = " : Data Type not supported in ";

            if (m_SqlDataReader.Read())
            {
                for (int loop = 0; loop < m_SqlDataReader.FieldCount; loop++)
                {
                    String s = m_SqlDataReader.GetDataTypeName(loop);

                    // Comparing against Type.GetType of the full name matches System.String values
                    // only; database nulls come back as DBNull and do not match.
                    if (m_SqlDataReader.GetValue(loop).GetType() == Type.GetType("System.String"))
                    {
                        errormsg += message + m_SqlDataReader.GetDataTypeName(loop) + m_SqlDataReader.GetName(loop) + "\n";
                        output = false;
                        continue;
                    }

                    value = s.ToLower();
                    if (value == "unsupported_type_1" || value == "unsupported_type_2")
                    {
                        errormsg += message + m_SqlDataReader.GetDataTypeName(loop) + m_SqlDataReader.GetName(loop) + "\n";
                        output = false;
                    }
                }
            }
            CloseReader();
            return output;
        }

        /// <summary>
        /// Turns the current row of the shared reader into one string per column, in column order,
        /// so Read must already have returned true. The lower-cased database type name picks the
        /// rule: three listed types get a fixed prefix plus the value read as a DateTime, one
        /// listed type keeps its text, two others are replaced by constant values, a value of the
        /// named .NET type is replaced as well, and anything else uses the value's ToString.
        /// </summary>
        private List<string> ReadFields()
        {
            List<string> fields = new List<string>();

            for (int idx = 0; idx < m_SqlDataReader.FieldCount; idx++)
            {
                string typeName = m_SqlDataReader.GetDataTypeName(idx).ToLower();
                object value = m_SqlDataReader.GetValue(idx);
                // A DBNull value is not null but its text is empty, so it also counts as having no
                // value and gives an empty string for the prefixed and text types.
                bool hasValue = value != null && value.ToString() != "";

                if (typeName == "field_type_1")
                {
                    fields.Add(hasValue ? "prefix_1" + m_SqlDataReader.GetDateTime(idx) : "");
                }
                else if (typeName == "field_type_2")
                {
                    fields.Add(hasValue ? "prefix_2" + m_SqlDataReader.GetDateTime(idx) : "");
                }
                else if (typeName == "field_type_3")
                {
                    fields.Add(hasValue ? "prefix_3" + m_SqlDataReader.GetDateTime(idx) : "");
                }
                else if (typeName == "field_type_4")
                {
                    fields.Add(hasValue ? value.ToString() : "");
                }
                else if (typeName == "field_type_5")
                {
                    fields.Add("value_1");
                }
                else if (typeName == "field_type_6")
                {
                    fields.Add("value_2");
                }
                else if (value.GetType() == Type.GetType("value_type_name"))
                {
                    fields.Add("value_2");
                }
                else
                {
                    fields.Add(value.ToString());
                }
            }
            return fields;
        }

        /// <summary>
        /// get the objects (tables etc) from the odbc stream
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public List<string> GetObjectNames(ODBCExtractionType objectType)
        {
            // Lists names from the server for the given kind: for tables the query lists
            // databases, for views the view names in the definition's database, and for stored
            // procedures the function status rows of that database. The database name is sent as a
            // parameter rather than joined into the query text.
            List<String> objectNames = new List<String>();

            conn = new MySqlConnection(m_odbcDefinition.ConnectionString);
            MySqlCommand cmd = conn.CreateCommand();

            // get the driver to run the command sequence
            switch (objectType)
            {
                case ODBCExtractionType.Table:
                    cmd.CommandText = "show databases";
                    break;

                case ODBCExtractionType.View:
                    cmd.CommandText = "select table_name from information_schema.views where table_schema = @schema";
                    // The database name is passed as the schema filter for views and functions.
                    cmd.Parameters.AddWithValue("@schema", m_odbcDefinition.DatabaseName);
                    break;

                case ODBCExtractionType.StoredProc:
                    cmd.CommandText = "SHOW FUNCTION STATUS WHERE Db = @schema";
                    cmd.Parameters.AddWithValue("@schema", m_odbcDefinition.DatabaseName);
                    break;
            }

            conn.Open();
            MySqlDataReader odbcReader = cmd.ExecuteReader();

            while (odbcReader.Read())
            {
                // Tables and views take the first column of each row; stored procedures take the
                // Name column of the status result.
                if (objectType == ODBCExtractionType.Table || objectType == ODBCExtractionType.View)
                    objectNames.Add(odbcReader.GetValue(0).ToString());
                else if (objectType == ODBCExtractionType.StoredProc)
                    objectNames.Add(odbcReader["Name"].ToString());
            }
            Dispose();

            return objectNames;
        }

        /// <summary>
        /// Queries information_schema.PARAMETERS for rows whose SPECIFIC_NAME equals the extraction
        /// criteria and returns one MySqlParameter per row, named from PARAMETER_NAME and typed
        /// through GetMySqlDbType, with no value set. A name with no matching rows gives an empty
        /// list.
        /// </summary>
        public List<MySqlParameter> GetParameters()
        {
            // get all parameters in a stored proc
            List<MySqlParameter> parameters;
            conn = new MySqlConnection(m_odbcDefinition.ConnectionString);
            String parameterSQL;
            MySqlParameter parameter;
            MySqlDbType dbType;

            // if we have a stored proc, get all the parameters used.
            // note that either input, output or both are valid
            conn.Open();
            MySqlCommand cmd = conn.CreateCommand();
            cmd.CommandText = " SELECT * FROM information_schema.PARAMETERS "
                              + "WHERE SPECIFIC_NAME = @specificName";
            cmd.Parameters.AddWithValue("@specificName", m_odbcDefinition.ExtractionCriteria);
            parameters = new List<MySqlParameter>();
            MySqlDataReader reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                parameterSQL = reader["PARAMETER_NAME"].ToString();
                dbType = GetMySqlDbType(reader["DATA_TYPE"].ToString());

                parameter = new MySqlParameter(parameterSQL, dbType);
                parameters.Add(parameter);
            }
            Dispose();

            return parameters;
        }

        /// <summary>
        /// The type name is upper-cased, so matching ignores case; any name not listed, e.g.
        /// 'VARCHAR' or 'BIGINT', falls through to VarChar.
        /// </summary>
        public MySqlDbType GetMySqlDbType(string type)
        {
            type = type.ToUpper();

            switch (type)
            {
                case "INT":
                    return MySqlDbType.Int32;

                case "XMLTYPE":
                    return MySqlDbType.Int16;

                case "DOUBLE":
                    return MySqlDbType.Int16;

                case "NUMBER":
                    return MySqlDbType.VarChar;

                case "TIMESTAMP":
                    return MySqlDbType.Text;

                case "DATETIME":
                    return MySqlDbType.DateTime;

                case "FLOAT":
                    return MySqlDbType.Float;

                case "DATE":
                    return MySqlDbType.Enum;
            }
            return MySqlDbType.VarChar;
        }

        /// <summary>
        /// check the connection works
        /// </summary>
        public void TestConnection()
        {
            // Opens a connection, runs the test query and reads one row; failures to connect or to
            // run come straight from the client library to the caller, and on success Dispose
            // closes the connection.
            conn = new MySqlConnection(m_odbcDefinition.ConnectionString);
            MySqlCommand cmd = conn.CreateCommand();
            cmd.CommandText = "TEST_QUERY";
            conn.Open();
            cmd.ExecuteReader().Read();
            Dispose();
        }

        /// <summary>
        /// Closes the shared reader and then the shared connection, skipping each one that is null
        /// or already closed, so it can be called more than once.
        /// </summary>
        public void CloseReader()
        {
            if (m_SqlDataReader != null && m_SqlDataReader.IsClosed == false)
                m_SqlDataReader.Close();
            if (conn != null && conn.State != ConnectionState.Closed)
                conn.Close();
        }

        /// <summary>
        /// Closes only the shared connection, and only while it is open; the shared reader field is
        /// not touched.
        /// </summary>
        private void Dispose()
        {
            if (conn.State == ConnectionState.Open)
                conn.Close();
        }

        /// <summary>
        /// Joins the decimal text of each byte with no separator, e.g. bytes 1, 10 and 255 give
        /// "110255"; an empty array gives an empty string.
        /// </summary>
        private string ReadNoBinary(byte[] bytearray)
        {
            string hexValue = "";
            for (int zzz = 0; zzz < bytearray.Length; zzz++)
            {
                hexValue += bytearray[zzz].ToString();
            }
            return hexValue;
        }

        /// <summary>
        /// Return a DataRecord Record object
        /// </summary>
        /// <param name="recordNumber"></param>
        /// <returns></returns>
        public SydaVan.LL.kbCsv.DataRecord ReadRecordNumber(long recordNumber)
        {
            // Restarts the extraction and calls Read recordNumber times, so record numbers are
            // 1-based: 1 gives the first row and 3 the third. The reader stays on that row, so a
            // following ReadDataRecord continues from the next row, and Current is set to
            // recordNumber.
            int counter;
            SydaVan.LL.kbCsv.DataRecord dataRecord = new SydaVan.LL.kbCsv.DataRecord(m_headerRecord);

            try
            {
                // make sure not still open
                CloseReader();

                m_SqlDataReader = GetDataReader();

                for (counter = 0; counter < recordNumber; counter++)
                    m_SqlDataReader.Read();

                List<String> fields = ReadFields();

                dataRecord = new SydaVan.LL.kbCsv.DataRecord(m_headerRecord, fields);
                m_Current = recordNumber;
            }
            catch (Exception ex)
            {
                CloseReader();
                throw new Exception("Error reading odbc record: " + ex.Message);
            }
            return dataRecord;
        }
    }
}
