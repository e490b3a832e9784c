/*
 * Reads rows from a MySQL source described by an ODBCDefinition (a table, view, SQL statement or
 * stored procedure) and returns them as raw readers, DataTables, record-by-record DataRecords,
 * counts, field names, column widths or metadata lists. Most methods put a fresh MySqlConnection
 * into the shared conn field and close it through CloseReader or CloseReaderConnection, so one
 * instance runs one operation at a time. Sequential reading goes through the reader field: First
 * or GetDataReader() starts a cursor and resets Current, ReadDataRecord moves it forward and adds
 * to Current, and ReadRecordNumber or Last restart it from the top. Row values pass through
 * GetReaderValues, which turns every column into one string. Failures are mostly rethrown as plain
 * Exceptions whose message starts with the operation name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SydaVan.LL.TSBdataReader {

    using MySql.Data.MySqlClient;
    using NLog;
    using SydaVan.LL.FileAnalyserObjects;
    using SydaVan.LL.kbCsv;
    using Core;
    using System.Data;
    using SydaVan.Core;

    public class CYSALINMySqlReader {

        /// <summary>
        /// Shared by all operations: each one assigns a new MySqlConnection here, so starting
        /// another operation drops the reference to the previous connection, and CloseReader and
        /// CloseReaderConnection act only on the latest one.
        /// </summary>
        private MySqlConnection conn = null;
        private ODBCDefinition odbcDef = null;
        /// <summary>
        /// Cursor for sequential reads, set by First, Last, GetDataTable, RejectUnicodeData and
        /// others; ReadDataRecord and GetReaderValues read this field, not a local reader.
        /// </summary>
        private MySqlDataReader reader = null;
        /// <summary>
        /// Handed to every DataRecord built here; it stays null when the one-argument constructor
        /// is used.
        /// </summary>
        private HeaderRecord headerRec = null;
        /// <summary>
        /// Records read from the current cursor: GetDataReader() resets it to 0, ReadDataRecord and
        /// Last add one per row, and ReadRecordNumber sets it to the requested number.
        /// </summary>
        private long _current = 0;
        private bool _checkUnicode = true;

        public bool CheckForUnicode {
            set { this._checkUnicode = value; }
        }

        public long Current {
            get { return _current; }
            set { _current = value; }
        }

        public CYSALINMySqlReader(ODBCDefinition odbcDefinition, HeaderRecord headerRecord) {
            odbcDef = odbcDefinition;
            headerRec = headerRecord;
        }

        public CYSALINMySqlReader(ODBCDefinition odbcDefinition) {
            odbcDef = odbcDefinition;
        }

        /// <summary>
        /// Fallback path for GetAsDataTable: fills the whole result of cmdText as plain SQL text
        /// through a MySqlDataAdapter, with no row limit. The connection is disposed in finally
        /// whether Fill succeeds or fails, and a failure is rethrown as a new Exception carrying
        /// only message text, not the original as inner exception.
        /// </summary>
        private DataTable FillStoredProcDataTable(string cmdText) {
            DataTable dt = new DataTable();
            conn = new MySqlConnection(odbcDef.ConnectionString);
            try {
                conn.Open();

                using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmdText, conn)) {
                    adapter.Fill(dt);
                }
            } catch (Exception ex) {
                throw new Exception("FillStoredProcDataTable ERROR: " + ex.GetFullExceptionMessage());
            } finally {
                if (conn != null){
                    conn.Dispose();
                }
            }
            CloseReaderConnection();

            return dt;
        }

        /// <summary>
        /// Fallback for stored procedures: runs the command from GetMySqlCommand through an adapter
        /// and returns every row. conn is assigned first because GetMySqlCommand binds the command
        /// to that field.
        /// </summary>
        private DataTable FillCommandDataTable() {
            DataTable dt = new DataTable();
            conn = new MySqlConnection(odbcDef.ConnectionString);
            try {
                MySqlCommand cmd = GetMySqlCommand();
                conn.Open();
                using (MySqlDataAdapter adpater = new MySqlDataAdapter(cmd)) {
                    adpater.Fill(dt);
                }
            } catch (Exception ex) {
                throw new Exception("FillCommandDataTable ERROR: " + ex.GetFullExceptionMessage());
            } finally {
                CloseReaderConnection();
            }
            return dt;
        }

        /// <summary>
        /// Returns at most numrows rows by reading row by row, choosing the path from ObjectType;
        /// Table and View use SELECT * on DataSource, SqlStatment uses the statement text, and
        /// StoredProc runs the procedure.
        /// </summary>
        public DataTable GetAsDataTable(int numrows) {
            DataTable dt = new DataTable();
            string sql = "";
            switch (odbcDef.ObjectType) {
                case ODBCExtractionType.Table:
                case ODBCExtractionType.View:
                    sql = "SELECT * FROM " + odbcDef.DataSource;
                    dt = GetDataTable(sql, numrows);
                    break;
                case ODBCExtractionType.SqlStatment:
                    sql = odbcDef.DataSource;
                    dt = GetDataTable(odbcDef.DataSource, numrows);
                    break;
                case ODBCExtractionType.StoredProc:
                    dt = GetStoredProcDataTable(numrows);
                    break;
            }

            // A table with neither columns nor rows means the row-by-row read found nothing, for
            // example GetDataTable saw no first row, so the result is filled again through an
            // adapter. This second fill applies no numrows limit.
            if (dt.Columns.Count == 0 && dt.Rows.Count == 0) {
                switch (odbcDef.ObjectType) {
                    case ODBCExtractionType.Table:
                    case ODBCExtractionType.View:
                    case ODBCExtractionType.SqlStatment:
                        dt = FillStoredProcDataTable(sql);
                        break;
                    case ODBCExtractionType.StoredProc:
                        dt = FillCommandDataTable();
                        break;
                }
            }
            return dt;
        }

        /// <summary>
        /// Column names come from the procedure's result metadata, so a result with columns but no
        /// rows still returns a table with columns and skips the fallback in GetAsDataTable. With
        /// numrows 0, the table gets columns and no rows.
        /// </summary>
        private DataTable GetStoredProcDataTable(int numrows) {
            int row = 0;
            DataTable dt = new DataTable();
            try {
                conn = new MySqlConnection(odbcDef.ConnectionString);
                MySqlCommand cmd = GetMySqlCommand();
                conn.Open();
                MySqlDataReader procReader = cmd.ExecuteReader();

                for (int i = 0; i < procReader.FieldCount; i++) {
                    dt.Columns.Add(procReader.GetName(i));
                }

                // The row check comes before Read, so the reader is never advanced past the last
                // copied row; with numrows 5 and 12 result rows, five rows are copied.
                while (row < numrows && procReader.Read()) {
                    DataRow drow = dt.NewRow();
                    for (int i = 0; i < procReader.FieldCount; i++) {
                        drow[i] = procReader[i];
                    }
                    dt.Rows.Add(drow);
                    row++;
                }
                procReader.Close();
            } catch (Exception ex) {
                throw new Exception("GetStoredProcDataTable ERROR: " + odbcDef.DataSource + ex.GetFullExceptionMessage());
            } finally {
                CloseReader();
            }
            return dt;
        }

        /// <summary>
        /// Returns the records selected by the query as a DataReader
        /// </summary>
        public MySqlDataReader GetDataReader(string sqlQuery) {
            // This local reader hides the field, so the field is left as it was. The returned
            // reader keeps conn open, and the caller closes both, for example through CloseReader.
            MySqlDataReader reader = null;
            try {
                conn = new MySqlConnection(odbcDef.ConnectionString);
                MySqlCommand dbCommand = new MySqlCommand(sqlQuery, conn);
                conn.Open();
                reader = dbCommand.ExecuteReader();
            } catch (Exception ex) {
                throw new Exception("MySQL GetDataReader(sql) ERROR: " + ex.GetFullExceptionMessage());
            }
            return reader;
        }

        /// <summary>
        /// Returns the records selected according to ODBCExtractionType
        /// </summary>
        public MySqlDataReader GetDataReader() {

            MySqlCommand dbCommand = new MySqlCommand();
            try {
                // conn is assigned before the switch because the StoredProc case builds its
                // command through GetMySqlCommand, which binds to this field.
                conn = new MySqlConnection(odbcDef.ConnectionString);
                MySqlDataReader reader;
                switch (odbcDef.ObjectType) {
                    case ODBCExtractionType.Table:
                    case ODBCExtractionType.View:
                        string sql = odbcDef.DataSource;
                        // Square brackets around a Table or View name are removed, so "[orders]"
                        // is queried as SELECT * FROM orders.
                        sql = sql.Replace("[", "");
                        sql = sql.Replace("]", "");
                        dbCommand = new MySqlCommand("SELECT * FROM " + sql, conn);
                        break;
                    case ODBCExtractionType.SqlStatment:
                        dbCommand = new MySqlCommand(odbcDef.DataSource, conn);
                        break;
                    case ODBCExtractionType.StoredProc:
                        dbCommand = GetMySqlCommand();
                        break;
                    default:
                        break;
                }
                conn.Open();
                reader = dbCommand.ExecuteReader();
                // Each new cursor restarts the record count, which ReadDataRecord then raises by
                // one per row.
                Current = 0;
                return reader;
            } catch (Exception ex) {
                throw new Exception("MySQL GetDataReader ERROR: " + ex.GetFullExceptionMessage());
            }
        }

        /// <summary>
        /// Builds a StoredProcedure command named by DataSource on the current conn, adding one
        /// parameter per ParameterDefinition with its name and DbType.
        /// </summary>
        private MySqlCommand GetMySqlCommand() {
            MySqlCommand dbCommand = new MySqlCommand(odbcDef.DataSource, conn);
            dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

            foreach (ParameterDefinition aparam in odbcDef.Parameters) {
                MySqlParameter param;
                param = new MySqlParameter();
                param.ParameterName = aparam.Name;
                param.DbType = aparam.DbType;

                dbCommand.Parameters.Add(param);
            }
            return dbCommand;
        }

        /// <summary>
        /// Both passes get their SQL from GetDataReader(), which builds it from odbcDef. The first
        /// pass only learns the column names; the second fills rows through ReadDataRecord, so
        /// values arrive as the strings from GetReaderValues.
        /// </summary>
        public DataTable GetDataTable(string query, int numrows) {
            DataRecord dr = null;
            DataTable dt = new DataTable();
            MySqlDataReader reader;

            reader = GetDataReader();

            // If the source has no rows, no columns are added and an empty table is returned,
            // which is the case GetAsDataTable treats as a signal to refill.
            if (reader.Read()) {
                for (int i = 0; i < reader.FieldCount; i++) {
                    dt.Columns.Add(reader.GetName(i));
                }
                reader.Close();
                conn.Close();

                // A new cursor is needed because the Read above already used up the first row; the
                // new one, kept in the field, lets ReadDataRecord start again at record 1.
                this.reader = GetDataReader();

                int row = 0;
                while (row < numrows && (dr = ReadDataRecord()) != null) {
                    DataRow drow = dt.NewRow();
                    for (int i = 0; i < dr.Fields.Count; i++) {
                        drow[i] = dr.Fields[i];
                    }
                    dt.Rows.Add(drow);
                    row++;
                }
            }

            reader.Close();
            CloseReader();
            return dt;
        }

        /// <summary>
        /// Returns one width per column and counts every row into totalRecords. Widths start from
        /// the first row and grow to the longest trimmed text in later rows. An empty result
        /// returns an empty list and a count of 0.
        /// </summary>
        public List<int> GetMaxFieldLengths(out long totalRecords) {
            List<int> iLengths = new List<int>();
            MySqlDataReader reader;
            string temp = "";
            int i;
            totalRecords = 0;

            reader = GetDataReader();
            try {
                if (reader.Read()) {
                    totalRecords++;

                    // First-row widths: DATETIME 13, DATE 7, DECIMAL, DOUBLE and FLOAT 14, and any
                    // other type the length of its untrimmed text. For example, a VARCHAR "abc"
                    // starts at 3 and becomes 5 when a later row holds " hello ".
                    for (i = 0; i < reader.FieldCount; i++) {
                        temp = reader.GetDataTypeName(i).ToUpper();
                        if (temp == "DATETIME") {
                            iLengths.Add(13);
                        } else if (temp == "DATE") {
                            iLengths.Add(7);
                        } else if (temp == "DECIMAL" || temp == "DOUBLE" || temp == "FLOAT") {
                            iLengths.Add(14);
                        } else {
                            iLengths.Add(reader[i].ToString().Length);
                        }
                    }
                }

                while (reader.Read()) {
                    totalRecords++;

                    for (i = 0; i < reader.FieldCount; i++) {
                        temp = reader.GetDataTypeName(i).ToUpper();
                        // TIMESTAMP, DATETIME and FLOAT keep their first-row width. DATE, DECIMAL
                        // and DOUBLE can still grow past their fixed start when a longer value
                        // appears.
                        if (temp != "TIMESTAMP" && temp != "DATETIME" && temp != "FLOAT") {
                            int length = reader[i].ToString().Trim().Length;
                            int curmax = iLengths[i];
                            if (length > curmax) {
                                iLengths[i] = length;
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                throw new Exception("MMS GetMaxFieldLengths ERROR: " + ex.GetFullExceptionMessage());
            } finally {
                reader.Close();
                CloseReaderConnection();
            }
            return iLengths;
        }

        /// <summary>
        /// Table, View and SqlStatment are counted by the server with COUNT(*); a stored procedure
        /// has to be run and its rows counted. Any other ObjectType returns 0.
        /// </summary>
        public long GetTotalRecords() {
            string sql = "";
            long recordCount = 0;
            switch (odbcDef.ObjectType) {
                case ODBCExtractionType.Table:
                case ODBCExtractionType.View:

                    sql = "SELECT COUNT(*) FROM " + odbcDef.DataSource;
                    recordCount = GetRecordCount(sql);


                    break;
                case ODBCExtractionType.SqlStatment:
                    // For a statement, the COUNT wraps the statement text as a derived table after
                    // FROM.
                    sql = "SELECT COUNT(*) FROM (" + odbcDef.DataSource + ") AS countsource";
                    recordCount = GetRecordCount(sql);

                    break;
                case ODBCExtractionType.StoredProc:
                    recordCount = GetRecordCount();
                    break;
            }
            return recordCount;

        }

        /// <summary>
        /// Runs the full command through GetDataReader() and counts rows one by one, so every row
        /// is sent to the client. Reader and connection are closed even when reading fails.
        /// </summary>
        private long GetRecordCount() {
            MySqlDataReader reader = GetDataReader();

            long recordCount = 0;
            try {
                while (reader.Read()) {
                    ++recordCount;
                }
            } catch (Exception ex) {
                throw new Exception("GetRecordCount ERROR: " + ex.GetFullExceptionMessage());
            } finally {
                reader.Close();
                CloseReaderConnection();
            }
            return recordCount;
        }

        /// <summary>
        /// ExecuteScalar returns the single COUNT value, which is converted to long. The failure
        /// message says GetTotalRecords because this overload serves that method.
        /// </summary>
        private long GetRecordCount(string sql) {
            long recordCount = 0;
            try {
                conn = new MySqlConnection(odbcDef.ConnectionString);
                conn.Open();
                var cmd = new MySqlCommand(sql, conn);
                recordCount = Convert.ToInt64(cmd.ExecuteScalar());
            } catch (Exception ex) {
                throw new Exception("GetTotalRecords ERROR: " + ex.GetFullExceptionMessage());
            } finally {
                conn.Close();
            }
            return recordCount;
        }

        /// <summary>
        /// Tables and views are read as schema only. Statements and procedures are actually
        /// executed through GetAsDataTable(1), and if that returns nothing, the adapter fallback
        /// fetches the whole result.
        /// </summary>
        public List<string> GetFieldNames() {
            List<string> fields = new List<string>();
            switch (odbcDef.ObjectType) {
                case ODBCExtractionType.Table:
                case ODBCExtractionType.View:
                    return GetFieldNamesData();
                default:
                    foreach (System.Data.DataColumn c in GetAsDataTable(1).Columns) {
                        fields.Add(c.ColumnName);
                    }
                    return fields;
            }
        }

        private List<string> GetFieldNamesData() {
            List<string> fld = new List<string>();
            try {
                // Backticks and double quotes are removed from the name before it is placed after
                // SELECT * FROM.
                string tmpSql = odbcDef.DataSource.Replace("`", "");
                tmpSql = tmpSql.Replace("\"", "");
                conn = new MySqlConnection(odbcDef.ConnectionString);
                var cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT * FROM " + tmpSql;
                conn.Open();

                // SchemaOnly asks the server for column metadata without rows, and each row of the
                // schema table gives one ColumnName in result order.
                foreach (DataRow row in cmd.ExecuteReader(CommandBehavior.SchemaOnly).GetSchemaTable().Rows) {
                    fld.Add(row.Field<string>("ColumnName"));
                }
                CloseReaderConnection();
            } catch (Exception ex) {
                throw new Exception("GetFieldNamesData ERROR: " + ex.GetFullExceptionMessage());
            }
            return fld;
        }

        /// <summary>
        /// Starts a new reader and sets Current to 0. ReadDataRecord then adds one, so Current
        /// is 1 after the first record.
        /// </summary>
        public DataRecord First() {
            // The cursor is stored in the field so that later ReadDataRecord calls continue from
            // the same position.
            reader = GetDataReader();
            Current = 0;
            return ReadDataRecord();
        }

        /// <summary>
        /// Reads the whole result and keeps the last row, leaving Current equal to the total row
        /// count. An empty result returns a DataRecord built from the header alone. The cursor is
        /// closed on success and on failure.
        /// </summary>
        public DataRecord Last() {
            DataRecord dr = new DataRecord(headerRec);
            try {
                Current = 0;
                reader = GetDataReader();

                while (reader.Read()) {
                    List<string> values = GetReaderValues();
                    dr = new DataRecord(headerRec, values);
                    Current++;
                }
                CloseReader();
            } catch (Exception ex) {
                CloseReader();
                throw new Exception("LAST ERROR - " + ex.GetFullExceptionMessage());
            }
            return dr;
        }

        /// <summary>
        /// Returns the next row as a DataRecord or null at the end. The loop body runs once: it
        /// returns a record, breaks at the end of data, or throws after closing the cursor.
        /// </summary>
        public DataRecord ReadDataRecord() {
            while (true) {
                try {
                    // A null conn is replaced only so that the Closed check below succeeds;
                    // GetDataReader() then opens its own connection and cursor.
                    if (this.conn == null) {
                        this.conn = new MySqlConnection(odbcDef.ConnectionString);
                    }

                    // A closed connection, for example after CloseReader, restarts reading from
                    // the first record with Current reset to 0, so a call after CloseReader
                    // returns record 1 again.
                    if (this.conn.State == ConnectionState.Closed) {
                        this.reader = GetDataReader();
                    }

                    List<string> Fields = new List<string>();
                    if (reader.Read()) {
                        Fields = GetReaderValues();

                        DataRecord record = new DataRecord(headerRec, Fields);
                        Current++;
                        return record;
                    }
                    // At the end of data the cursor and connection stay open, so further calls
                    // keep returning null until something closes them.
                    break;
                } catch (Exception ex) {
                    this.CloseReader();
                    throw new Exception("ReadDataRecord - " + ex.GetFullExceptionMessage());
                }
            }

            return null;
        }

        /// <summary>
        /// Scans every field of every row and throws on the first value holding a character above
        /// 255, naming that column. The cursor is closed whether the scan ends normally or throws.
        /// </summary>
        public void CheckForUnicodeData() {
            reader = GetDataReader();
            try {
                while (reader.Read()) {
                    List<string> recordFields = GetReaderValues();
                    for (int count = 0; count < recordFields.Count; count++) {
                        if (this.ContainsUnicodeCharacter(recordFields[count])) {
                            throw new Exception("Table contains unicode data: Field " + reader.GetName(count));
                        }
                    }
                }
            } finally {
                CloseReader();
            }
        }

        /// <summary>
        /// Appends each record that has a character above 255 to rejectsFilename and returns the
        /// 1-based numbers of those records. unicodeExamplesList is cleared first and then gets at
        /// most the first three rejected lines.
        /// </summary>
        public List<int> RejectUnicodeData(string rejectsFilename, ref List<string> unicodeExamplesList) {
            unicodeExamplesList.Clear();
            int recordNumber = 0;
            List<int> unicodeCharacters = new List<int>();

            DataRecord record = null;

            // ReadDataRecord finds this connection open and reuses the cursor; because
            // GetDataReader() reset Current to 0, recordNumber matches Current at every step.
            reader = GetDataReader();
            while ((record = ReadDataRecord()) != null) {
                recordNumber++;
                for (int i = 0; i < record.Fields.Count; i++) {

                    // The test runs per field, and the record is taken at its first such field,
                    // so it is written to the rejects file once and its number added once.
                    if (ContainsUnicodeCharacter(record.Fields[i])) {

                        List<string> outfld = new List<string>();

                        // Each field has its double quotes removed and is then wrapped in double
                        // quotes, so the fields a"b and c give the line "ab","c".
                        foreach (var item in record.Fields) {
                            string cleanItem = item.Replace("\"", "");
                            string newFld = "\"" + cleanItem + "\"";
                            outfld.Add(newFld);
                        }

                        string errmsg = String.Join(",", outfld);
                        unicodeCharacters.Add(recordNumber);

                        // The file is opened in append mode for each rejected record, so lines
                        // from earlier runs stay in the file.
                        StreamWriter sw = new StreamWriter(rejectsFilename, true);
                        sw.WriteLine(errmsg);
                        sw.Close();

                        // The check comes after the record number was added, so counts 1, 2 and 3
                        // pass and the fourth reject is not added to the examples.
                        if (unicodeCharacters.Count < 4) {
                            unicodeExamplesList.Add(errmsg);
                        }
                        break;
                    }
                }

            }
            CloseReader();
            return unicodeCharacters;
        }

        /// <summary>
        /// Any character above U+00FF, outside the Latin-1 range, counts: "ü" (252) passes, "€"
        /// (U+20AC) does not. A null input makes Any throw ArgumentNullException.
        /// </summary>
        public bool ContainsUnicodeCharacter(string input) {
            return input.Any(c => c > 255);
        }

        /// <summary>
        /// Checks only the first row: a column fails if its value there is a byte array or its type
        /// is BLOB or LONGBLOB. errormsg starts with the source description and each failing column
        /// appends its type and name, with no separators. An empty result returns true.
        /// </summary>
        public bool CheckSQLDataTypes(ref string errormsg) {
            bool bOk = true;
            ODBCExtractionType et = odbcDef.ObjectType;
            if (et == ODBCExtractionType.SqlStatment) {
                errormsg = "sql statement";
            } else {
                string table = "table " + odbcDef.DataSource;
                errormsg = table;
            }

            CYSALINMySqlReader myMySqlReader = this;
            myMySqlReader.reader = GetDataReader();
            string tcolname = "table column";
            if (reader.Read()) {
                for (int i = 0; i < reader.FieldCount; i++) {
                    string strIn = reader.GetDataTypeName(i);
                    if (reader[i].GetType() == Type.GetType("System.Byte[]")) {
                        errormsg += tcolname + reader.GetDataTypeName(i) + reader.GetName(i) + " data type is not supported";
                        bOk = false;
                    } else {
                        string strOut = strIn.ToUpper();
                        if (strOut == "BLOB" || strOut == "LONGBLOB") {
                            errormsg += tcolname + reader.GetDataTypeName(i) + reader.GetName(i) + " data type is not supported";
                            bOk = false;
                        }
                    }
                }
            }
            CloseReader();
            return bOk;
        }

        /// <summary>
        /// Produces exactly one string per column, so positions match the reader's column order. A
        /// NULL value is DBNull, whose text is empty, so integer and VARCHAR NULLs also become "".
        /// BINARY and BLOB columns are always "".
        /// </summary>
        private List<string> GetReaderValues() {
            List<string> fields = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++) {
                bool addEmpty = true;
                string dataType = reader.GetDataTypeName(i).ToUpper();

                if (dataType == "INT" || dataType == "BIGINT" || dataType == "SMALLINT") {
                    if (reader[i] != null && reader[i].ToString() != "") {
                        // Integer types are read through GetInt64, so INT, SMALLINT and BIGINT all
                        // come out as plain decimal text.
                        fields.Add(reader.GetInt64(i).ToString());
                        addEmpty = false;
                    }
                } else if (dataType == "VARCHAR") {
                    if (reader[i] != null && reader[i].ToString() != "") {
                        fields.Add(reader[i].ToString());
                        addEmpty = false;
                    }
                } else if (dataType == "BINARY") {
                    fields.Add("");
                    addEmpty = false;
                } else if (dataType == "BLOB") {
                    fields.Add("");
                    addEmpty = false;
                } else if (reader[i].GetType() == Type.GetType("System.DBNull")) {
                    fields.Add("");
                    addEmpty = false;
                } else {
                    fields.Add(reader[i].ToString());
                    addEmpty = false;
                }

                if (addEmpty) {
                    fields.Add("");
                }
            }
            return fields;
        }

        /// <summary>
        /// Restarts from the top to reach a 1-based record: recordNumber 3 calls Read three times
        /// and returns the third row, and Current becomes 3, so the next ReadDataRecord gives
        /// record 4. The reader field must already hold a cursor, because it is closed first.
        /// </summary>
        public DataRecord ReadRecordNumber(long recordNumber) {
            DataRecord record = new DataRecord(headerRec);
            try {
                reader.Close();
                CloseReaderConnection();
                reader = GetDataReader();
                for (int i = 0; i < recordNumber; i++) {
                    reader.Read();
                }
                List<string> values = GetReaderValues();
                record = new DataRecord(headerRec, values);
                Current = recordNumber;
            } catch (Exception ex) {
                CloseReader();
                throw new Exception("ReadRecordNumber ERROR: " + ex.GetFullExceptionMessage());
            }
            return record;
        }

        /// <summary>
        /// Lists table, view or procedure names. Views and procedures are filtered by the DataBase
        /// from odbcDef through a parameter; SHOW TABLES lists the connection's current database.
        /// The StoredProc case reads the Name column, the others the first column.
        /// </summary>
        public List<string> GetObjectNames(ODBCExtractionType objectType) {
            List<string> objNames = new List<string>();

            MySqlCommand selected_cmd;
            MySqlDataReader dataReader;
            conn = new MySqlConnection(odbcDef.ConnectionString);
            selected_cmd = conn.CreateCommand();
            switch (objectType) {
                case ODBCExtractionType.Table:
                    selected_cmd.CommandText = "SHOW TABLES";
                    break;
                case ODBCExtractionType.View:
                    selected_cmd.CommandText = "SELECT TABLE_NAME FROM information_schema.VIEWS WHERE TABLE_SCHEMA = @database";
                    selected_cmd.Parameters.AddWithValue("@database", odbcDef.DataBase);
                    break;
                case ODBCExtractionType.StoredProc:
                    selected_cmd.CommandText = "SHOW PROCEDURE STATUS WHERE Db = @database";
                    selected_cmd.Parameters.AddWithValue("@database", odbcDef.DataBase);
                    break;
            }
            conn.Open();
            dataReader = selected_cmd.ExecuteReader();
            while (dataReader.Read()) {
                switch (objectType) {
                    case ODBCExtractionType.Table:
                    case ODBCExtractionType.View:
                        objNames.Add(dataReader[0].ToString());
                        break;
                    case ODBCExtractionType.StoredProc:
                        objNames.Add(dataReader["Name"].ToString());
                        break;
                }
            }

            CloseReaderConnection();
            return objNames;
        }

        /// <summary>
        /// Looks up the procedure named by DataSource in information_schema.PARAMETERS and returns
        /// one MySqlParameter per row, with its type mapped by GetMySqlDbType and no value set.
        /// </summary>
        public List<MySqlParameter> GetParameters() {
            List<MySqlParameter> results;
            conn = new MySqlConnection(odbcDef.ConnectionString);
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT PARAMETER_NAME, DATA_TYPE FROM information_schema.PARAMETERS WHERE SPECIFIC_NAME = @procName";
            cmd.Parameters.AddWithValue("@procName", odbcDef.DataSource);
            results = new List<MySqlParameter>();
            MySqlDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read()) {
                MySqlDbType mqType = GetMySqlDbType(rdr["DATA_TYPE"].ToString());
                MySqlParameter param = new MySqlParameter(rdr["PARAMETER_NAME"].ToString(), mqType);
                results.Add(param);
            }
            CloseReaderConnection();
            return results;
        }

        /// <summary>
        /// Matching ignores case and unknown names map to VarChar, so "SMALLINT" gives Int16 and
        /// "DECIMAL" gives VarChar.
        /// </summary>
        public MySqlDbType GetMySqlDbType(string type) {
            switch (type.ToLower()) {
                case "int16": return MySqlDbType.Int16;
                case "smallint": return MySqlDbType.Int16;
                case "int32": return MySqlDbType.Int32;
                case "float": return MySqlDbType.Float;
                case "datetime": return MySqlDbType.DateTime;
                case "text": return MySqlDbType.Text;
                case "enum": return MySqlDbType.Enum;
                case "string": return MySqlDbType.VarChar;
                default:
                    return MySqlDbType.VarChar;
            }
        }

        /// <summary>
        /// Opens a connection and reads one row of SHOW TABLES; any failure comes directly from the
        /// MySQL client, not wrapped in another Exception.
        /// </summary>
        public void TestConnection() {
            conn = new MySqlConnection(odbcDef.ConnectionString);
            var cmd = conn.CreateCommand();
            cmd.CommandText = "Show tables";
            conn.Open();
            cmd.ExecuteReader().Read();
            CloseReaderConnection();
        }

        /// <summary>
        /// Can be called in any state: it checks reader and conn for null, closes the reader first
        /// and then the connection, and leaves both references in place.
        /// </summary>
        public void CloseReader() {
            if (reader != null) {
                if (!reader.IsClosed) {
                    reader.Close();
                }
            }
            if (conn != null && conn.State != ConnectionState.Closed) {
                conn.Close();
            }
        }

        /// <summary>
        /// Closes only an Open connection and needs conn to be non-null; the reader field is left
        /// alone.
        /// </summary>
        private void CloseReaderConnection() {
            if (conn.State == ConnectionState.Open) {
                conn.Close();
            }
        }
    }
}
