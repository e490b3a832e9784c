/*
 * Reads rows from a SQLite database described by an ODBCDefinition, either a named table or view
 * or a free SQL statement. It hands them out as DataTables, SQLiteDataReaders or DataRecord
 * objects of string fields. GetDataReader is the hub: most other methods call it to open a fresh
 * connection, stored in the shared connection field, and to run the full query. ReadDataRecord
 * then walks the shared dataReader one row at a time, counting in Current, and closes both reader
 * and connection when rows run out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Data.SQLite;
using SydaVan.LL.kbCsv;
using SydaVan.LL.FileAnalyserObjects;
namespace SydaVan.LL.TSBdataReader
{
    /// <summary>
    /// Holds one connection and one reader at a time in fields, so starting a new pass replaces the
    /// connection and reader of any pass still running.
    /// </summary>
    public class TSBSQLiteReader
    {
        /// <summary>
        /// Source of the connection string, the extraction type and the table name, view name or
        /// SQL text used by the queries.
        /// </summary>
        ODBCDefinition odbcDefinition;
        /// <summary>
        /// Reader shared by ReadDataRecord, GetFields and the whole-pass methods, which set it from
        /// GetDataReader.
        /// </summary>
        private SQLiteDataReader dataReader;
        /// <summary>
        /// Column description passed to each DataRecord built; left null by the one-argument
        /// constructor.
        /// </summary>
        HeaderRecord headerRecord;
        /// <summary>
        /// Replaced by each GetDataReader, GetTableNames, GetViewNames and schema-fill call;
        /// ReadDataRecord reads its State to decide whether a new pass must start.
        /// </summary>
        private SQLiteConnection connection;
        /// <summary>
        /// When false, CheckForUnicodeData returns at once; set through CheckForUnicode.
        /// </summary>
        private bool checkForUnicode = true;
        /// <summary>
        /// Call this method before calling GetAsDataTable, GetDataTable or GetDataReader
        /// </summary>
        public TSBSQLiteReader(ODBCDefinition odbcDefinition, HeaderRecord headerRecord)
        {
            this.odbcDefinition = odbcDefinition;
            this.headerRecord = headerRecord;
        }
        /// <summary>
        /// Call this method before calling GetAsDataTable, GetDataTable or GetDataReader
        /// </summary>
        public TSBSQLiteReader(ODBCDefinition odbcDefinition)
        {
            this.odbcDefinition = odbcDefinition;
        }

        /// <summary>
        /// Return the first numrows as a datatable to approve metadata
        /// </summary>
        public DataTable GetAsDataTable(int numrows)
        {

            // Stays empty for extraction types other than Table, View and SqlStatment.
            String query = "";
            DataTable dataTable = new DataTable();
            ODBCExtractionType extractionMethod = odbcDefinition.ExtractType;
            if (extractionMethod == ODBCExtractionType.Table || extractionMethod == ODBCExtractionType.View)
            {
                // For a table named a]b and numrows 5 the query is SELECT * FROM [a]]b] limit 5.
                query = string.Format("SELECT * FROM [{0}] limit {1}", EscapeName(odbcDefinition.ExtractionCriteria), numrows);
                dataTable = GetDataTable(query);
            }
            else if (extractionMethod == ODBCExtractionType.SqlStatment)
            {
                // The statement is wrapped as a subquery so the limit applies to its whole result.
                query = string.Format("SELECT * FROM ({0}) limit {1}", odbcDefinition.ExtractionCriteria, numrows);
                dataTable = GetDataTable(query);
            }
            // GetDataTable only adds columns after a first row is read, so a source with no rows
            // gives no columns either; the schema fill then supplies the column definitions.
            if (dataTable.Rows.Count == 0 && dataTable.Columns.Count == 0)
            {
                dataTable = createResponseTableFromSource(query);

            }
            return dataTable;
        }

        /// <summary>
        /// Doubles each closing bracket so the name stays inside the [ ] quoting; a null name stays
        /// null.
        /// </summary>
        private static string EscapeName(string name)
        {
            return name?.Replace("]", "]]");
        }

        /// <summary>
        /// Builds an empty table whose columns come from the query's result schema, without reading
        /// rows, on its own connection that is disposed before returning.
        /// </summary>
        private DataTable createResponseTableFromSource(String query)
        {
            var ret = new DataTable();

            // The raw statement is used here, not the limited subquery built by GetAsDataTable.
            if (odbcDefinition.ExtractType == ODBCExtractionType.SqlStatment)
                query = odbcDefinition.ExtractionCriteria;

            connection = new SQLiteConnection(odbcDefinition.ConnectionString);
            try
            {
                connection.Open();
                SQLiteDataAdapter adap = new SQLiteDataAdapter(query, connection);
                try
                {
                    adap.FillSchema(ret, SchemaType.Source);
                }
                finally
                {
                    adap?.Dispose();
                }

            }
            catch (Exception x)
            {
                // Only the inner error's message is kept, prefixed with the method label.
                throw new Exception("DataAccessTable::createResponseTable\n" + x.Message);
            }
            finally
            {
                connection?.Dispose();
            }


            return ret;
        }

        /// <summary>
        /// Returns the data as an SqliteDataReader.
        /// </summary>
        public SQLiteDataReader GetDataReader()
        {

            var command = new SQLiteCommand();
            SQLiteDataReader reader;

            try
            {
                String query = "";
                ODBCExtractionType extractionMethod = odbcDefinition.ExtractType;
                // Unlike GetAsDataTable, no limit is added, so the reader covers the whole source.
                if (extractionMethod == ODBCExtractionType.Table || extractionMethod == ODBCExtractionType.View)
                    query = string.Format("SELECT * FROM [{0}]", EscapeName(odbcDefinition.ExtractionCriteria));
                else if (extractionMethod == ODBCExtractionType.SqlStatment)
                    query = odbcDefinition.ExtractionCriteria;

                // The connection is kept in the field and left open with the reader, so it is
                // closed later through CloseConnection or by ReadDataRecord at the end of a pass.
                connection = new SQLiteConnection(odbcDefinition.ConnectionString);
                command = new SQLiteCommand(query, connection);
                connection.Open();
                reader = command.ExecuteReader();
            }
            catch (Exception ex)
            {
                throw new Exception("TSBSQLitetReader.GetDataReader\n" + ex.Message);
            }
            // Starting a reader restarts the record count that ReadDataRecord raises.
            this.Current = 0;
            return reader;
        }

        /// <summary>
        /// Loads rows through ReadDataRecord, which reads the shared dataReader field; each field
        /// value lands in the column at the same index.
        /// </summary>
        public DataTable GetDataTable(string query)
        {
            DataTable dataTable = new DataTable();
            var dataReader = GetDataReader();
            // This first reader is used only to learn the column names. It is then disposed and
            // the query is read on the same connection, so the row used for the names is read
            // again as data.
            if (dataReader.Read())
            {
                for (int i = 0; i < dataReader.FieldCount; i++)
                {
                    dataTable.Columns.Add(dataReader.GetName(i));

                }
                dataReader.Dispose();
                // Runs on the connection GetDataReader left open; assigning the field is what lets
                // ReadDataRecord read these rows.
                this.dataReader = new SQLiteCommand(query, connection).ExecuteReader();

                DataRecord datarecord;
                // ReadDataRecord returns null after the last row and then closes reader and
                // connection itself.
                while ((datarecord = ReadDataRecord()) != null)
                {
                    DataRow rownew = dataTable.NewRow();

                    for (int i = 0; i < datarecord.Fields.Count; i++)
                    {

                        rownew[i] = datarecord[i];

                    }

                    dataTable.Rows.Add(rownew);
                }
            }

            CloseReader();
            return dataTable;
        }
        /// <summary>
        /// Read through the whole file to calculate the maximum field lengths.
        /// </summary>
        public List<int> GetMaxFieldLengths(out long totalrecords)
        {
            // Returns one length per column, the longest text form found in it, and the row count
            // through totalrecords; an empty source gives an empty list and zero.
            long records = 0;
            totalrecords = records;
            List<int> lengths = new List<int>();

            SQLiteDataReader sqliteDataReader = GetDataReader();
            try
            {
                // The first row sets the starting lengths untrimmed, and later rows are trimmed
                // before comparing, so values "ab " then "abcd" take the column from 3 to 4.
                if (sqliteDataReader.Read())
                {
                    totalrecords++;
                    for (int i = 0; i < sqliteDataReader.FieldCount; i++)
                        lengths.Add(sqliteDataReader.GetValue(i).ToString().Length);
                }

                while (sqliteDataReader.Read())
                {
                    totalrecords++;

                    for (int i = 0; i < sqliteDataReader.FieldCount; i++)
                    {
                        int newlength = sqliteDataReader.GetValue(i).ToString().Trim().Length;
                        if (lengths[i] < newlength)
                            lengths[i] = newlength;
                    }
                }
                return lengths;
            }
            catch (Exception ex)
            {
                throw new Exception("GetMaxFieldLengths\n" + ex.Message);
            }
            finally
            {
                // Runs on success and failure alike, so no reader or connection stays open.
                this.CloseReader();
                this.CloseConnection();

            }

        }
        /// <summary>
        /// Counts rows by reading the whole source once; an empty source returns zero.
        /// </summary>
        public long GetTotalRecords()
        {
            long totalrecords = 0;
            try
            {
                dataReader = GetDataReader();
                while (dataReader.Read())
                    totalrecords++;


                return totalrecords;
            }
            catch (Exception ex)
            {
                throw new Exception("CYSALINSqliteReader::GetTotalRecords\n" + ex.Message);
            }
            finally
            {
                CloseReader();
                CloseConnection();

            }
        }
        /// <summary>
        /// Column names come from a one-row sample, or from the schema fill when the source is
        /// empty.
        /// </summary>
        public List<string> GetFieldNames()
        {
            List<string> fieldNames = new List<string>();
            foreach (DataColumn col in GetAsDataTable(1).Columns)
            {
                fieldNames.Add(col.ColumnName);
            }
            return fieldNames;
        }

        /// <summary>
        /// Starts a new pass and returns its first record, or null with reader and connection
        /// closed when there are no rows.
        /// </summary>
        public DataRecord First()
        {
            dataReader = GetDataReader();
            this.Current = 0;
            return ReadDataRecord();
        }
        /// <summary>
        /// Reads every row and keeps only the last, leaving Current at the row count; with no rows
        /// it returns a record built from the header alone and Current stays 0.
        /// </summary>
        public DataRecord Last()
        {
            DataRecord record = new DataRecord(headerRecord);
            try
            {
                Current = 0;
                dataReader = GetDataReader();
                while (dataReader.Read())
                {
                    List<string> fields = GetFields();
                    record = new DataRecord(headerRecord, fields);
                    Current++;
                }
                return record;
            }
            catch (Exception ex)
            {
                throw new Exception("CYSALINSqliteReader::Last\n" + ex.Message);
            }
            finally
            {
                CloseReader();
                CloseConnection();

            }
        }
        /// <summary>
        /// Returns the next row of the current pass, or null at the end. A closed connection, as
        /// after a finished pass, starts a new pass from the first row. The connection field must
        /// already have been set by an earlier call.
        /// </summary>
        public DataRecord ReadDataRecord()
        {
            bool eoj = true;
            DataRecord tsbret = new DataRecord(headerRecord);
            try
            {
                if (connection.State == ConnectionState.Closed)
                {
                    dataReader = GetDataReader();
                }
                List<string> fields = new List<string>();
                if (dataReader.Read())
                {
                    fields = GetFields();
                    tsbret = new DataRecord(headerRecord, fields);
                    Current++;
                    eoj = false;
                }

            }
            catch (Exception ex)
            {
                // On error only the reader is closed; the connection is left as it was.
                CloseReader();
                throw new Exception("TSBSQLiteReader::ReadDataRecord\n" + ex.Message);
            }

            // eoj stays true when Read found no row, which ends the pass below.
            if (!eoj)
                return tsbret;

            CloseReader();
            CloseConnection();

            return null;
        }
        /// <summary>
        /// Converts every value of the current row with ToString, so numbers and dates become text.
        /// </summary>
        private List<string> GetFields()
        {
            List<string> fields = new List<string>();
            for (int i = 0; i < dataReader.FieldCount; i++)
                fields.Add(dataReader.GetValue(i).ToString());
            return fields;
        }

        /// <summary>
        /// Opens a new pass and reads forward recordNumber rows, so numbering is 1-based:
        /// recordNumber 3 returns the third row. Reader and connection are closed afterwards either
        /// way.
        /// </summary>
        public DataRecord ReadRecordNumber(long recordNumber)
        {
            int i = 0;
            DataRecord record = new DataRecord(headerRecord);

            try
            {
                dataReader.Dispose();
                this.dataReader = GetDataReader();
                for (i = 0; i < recordNumber; i++)
                    dataReader.Read();

                List<string> fields = GetFields();
                this.Current = recordNumber;
                record = new DataRecord(headerRecord, fields);
            }
            catch (Exception ex)
            {
                throw new Exception("ReadRecordNumber\n" + ex.Message);
            }
            finally
            {
                CloseReader();
                CloseConnection();
            }
            return record;
        }

        /// <summary>
        /// Disposes the shared reader only when one exists and is still open; the connection is
        /// left alone.
        /// </summary>
        public void CloseReader()
        {
            SQLiteDataReader reader = dataReader;
            if (reader != null)
            {
                if (dataReader.IsClosed == false)
                    dataReader.Dispose();
            }
        }

        /// <summary>
        /// Closes the shared connection only when it is open; the field is kept for later State
        /// checks.
        /// </summary>
        private void CloseConnection()
        {
            if (connection.State == ConnectionState.Open)
                connection.Close();
        }

        public bool CheckForUnicode
        {
            set { checkForUnicode = value; }
        }
        /// <summary>
        /// Records read in the current pass; reset by GetDataReader and set directly by
        /// ReadRecordNumber.
        /// </summary>
        public long Current { get; set; }

        /// <summary>
        /// Scans the whole source and throws at the first field holding a character above code 255,
        /// quoting that field's value; without such a field the pass ends with reader and
        /// connection closed.
        /// </summary>
        public void CheckForUnicodeData()
        {
            if (!checkForUnicode) return;
            // ReadDataRecord continues with this reader, since the connection it opened is still
            // open.
            dataReader = GetDataReader();
            DataRecord tsbrec = ReadDataRecord();

            while (tsbrec != null)
            {
                for (int i = 0; i < tsbrec.Fields.Count; i++)
                {
                    if (ContainsUnicodeCharacter(tsbrec[i]))
                    {
                        throw new Exception("Unicode data discovered in field: " + tsbrec[i] + " in source file.");
                    }
                }
                tsbrec = ReadDataRecord();
            }

            CloseReader();
        }

        /// <summary>
        /// Appends each record holding a character above code 255 to the rejects file as one CSV
        /// line and returns the 1-based numbers of those records. The first three such lines also
        /// go into unicodeExamplesList, which is cleared first.
        /// </summary>
        public List<int> RejectUnicodeData(string rejectsFilename, ref List<string> unicodeExamplesList)
        {
            unicodeExamplesList.Clear();
            List<int> unicodeRecords = new List<int>();

            int i = 0;
            dataReader = GetDataReader();
            DataRecord tsbrec = ReadDataRecord();

            while (tsbrec != null)
            {
                i++;
                // The record is taken at its first offending field, so it is written and its
                // number added once.
                for (int j = 0; j < tsbrec.Fields.Count; j++)
                {
                    if (!ContainsUnicodeCharacter(tsbrec[j]))
                        continue;
                    List<string> fields = new List<string>();
                    foreach (string field in tsbrec.Fields)
                    {
                        // Each field is quoted with its inner quotes doubled, as in CSV. The
                        // quoted fields are then joined with commas.
                        string escaped = field.Replace("\"", "\"\"");
                        fields.Add("\"" + escaped + "\"");
                    }
                    string s = string.Join(",", fields);
                    unicodeRecords.Add(i);
                    // The file is opened, appended to and closed for every rejected record, so
                    // lines already in it are kept.
                    using (var sw = File.AppendText(rejectsFilename))
                    {
                        sw.WriteLine(s);
                        sw.Flush();
                    }
                    // Count was just raised, so counts 1 to 3 pass and at most three examples are
                    // kept.
                    if (unicodeRecords.Count < 4)
                        unicodeExamplesList.Add(s);
                    break;
                }

                tsbrec = ReadDataRecord();
            }
            CloseReader();

            return unicodeRecords;

        }

        /// <summary>
        /// Lists table names from the sqlite_master catalogue; the connection opened here is kept
        /// in the field and left open.
        /// </summary>
        public List<string> GetTableNames()
        {
            var tables = new List<string>();
            try
            {
                String sql = @"SELECT name FROM sqlite_master WHERE type = 'table'";
                this.connection = new SQLiteConnection(odbcDefinition.ConnectionString);
                var command = new SQLiteCommand(sql, connection);
                connection.Open();
                var reader = command.ExecuteReader();
                while (reader.Read())
                    tables.Add(reader["name"].ToString());
                reader.Dispose();
            }
            catch (Exception ex)
            {
                throw new Exception("GetTablenames\n" + ex.Message);
            }
            return tables;
        }

        /// <summary>
        /// Same as GetTableNames, but for entries of type view.
        /// </summary>
        public List<string> GetViewNames()
        {
            var views = new List<string>();
            try
            {
                String sql = @"SELECT name FROM sqlite_master WHERE type = 'view'";
                this.connection = new SQLiteConnection(odbcDefinition.ConnectionString);

                var command = new SQLiteCommand(sql, connection);
                connection.Open();
                var reader = command.ExecuteReader();


                while (reader.Read())
                    views.Add(reader["name"].ToString());
                reader.Dispose();
            }
            catch (Exception ex)
            {
                throw new Exception("GetViewNames\n" + ex.Message);
            }
            return views;
        }
        /// <summary>
        /// True when any character's code is above 255, outside Latin-1: "é" (233) passes, "€"
        /// (8364) does not.
        /// </summary>
        public bool ContainsUnicodeCharacter(string input)
        {
            return input.Any(c => c > 255);
        }
    }
}
