/*
 * Reads rows from a SQLite database described by an ODBCDefinition, whose extractionType decides
 * whether tablename is used as a table name or as SQL text. Most row-level methods go through
 * GetDataReader, which opens a new connection and stores both the connection and the reader in
 * fields. ReadDataRecord then walks that reader row by row, turning every column value into a
 * string inside a DataRecord, and closes reader and connection when the rows run out. Other
 * methods reuse that walk to fetch the first, last or nth record, count rows, measure column
 * widths, and find or reject rows with characters above code 255. Because the connection, reader
 * and row counter are shared fields, starting a new scan replaces the reader an unfinished one was
 * using.
 */
using System;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.Functions;
using SydaVan.LL.Protocol;
using SydaVan.LL.Functions.Logger;
using SydaVan.LL.kbCsv;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace SydaVan.LL.TSBdataReader
{
    public class TSBSQLiteReader
    {
        /// <summary>
        /// Source description; its extractionType and tablename drive every query built here.
        /// </summary>
        private ODBCDefinition ODBCDatasource;
        /// <summary>
        /// The reader shared by the record-level methods, replaced each time GetDataReader runs.
        /// </summary>
        private SQLiteDataReader myDataReader;
        /// <summary>
        /// Passed to DataRecord.GetInstance for every record built; stays unset when the
        /// one-argument constructor is used.
        /// </summary>
        private HeaderRecord myHeaderRecord;
        /// <summary>
        /// The connection of the latest query; CloseConnection, ReadDataRecord and FillDataTable
        /// all work on this same field.
        /// </summary>
        private SQLiteConnection myConnection;
        /// <summary>
        /// Defaults to true; CheckForUnicodeData does nothing once it is set to false.
        /// </summary>
        private bool checkForUnicode = true;
        /// <summary>
        /// Counts rows handed out since the last GetDataReader call; ReadDataRecord adds one per
        /// row, Last and ReadRecordNumber set it directly.
        /// </summary>
        private long currentRowNumber = 0;
        public bool CheckForUnicode { set { checkForUnicode = value; } }
        /// <summary>
        /// Writable from outside, but any call to GetDataReader sets it back to 0.
        /// </summary>
        public long Current { get { return currentRowNumber; } set { currentRowNumber = value; } }
        public TSBSQLiteReader(ODBCDefinition odbcDefinition, HeaderRecord headerRecord)
        {
            ODBCDatasource = odbcDefinition;
            myHeaderRecord = headerRecord;
        }
        public TSBSQLiteReader(ODBCDefinition odbcDefinition)
        {
            ODBCDatasource = odbcDefinition;
        }
        /// <summary>
        /// Method to Get a data table with a limited number of rows for the datasource
        /// </summary>
        /// <param name="numrows">Number of rows to fetch</param>
        /// <returns>DataTable</returns>
        public DataTable GetAsDataTable(int numrows)
        {
            string stmt = "";
            DataTable result = new DataTable();
            // For SqlStatment the stored SQL is wrapped as a subquery so LIMIT applies to its
            // result; for example tablename "t" and numrows 1 give "SELECT * FROM t LIMIT 1" in
            // the other branch.
            switch(ODBCDatasource.extractionType)
            {
                case ODBCExtractionType.SqlStatment:
                    {
                        stmt = string.Format("SELECT * FROM ({0}) LIMIT {1}", ODBCDatasource.tablename, numrows);
                        result = FillDataTable(stmt);
                        break;
                    }
                case ODBCExtractionType.SingleTable:
                case ODBCExtractionType.ExecuteSP:
                    {
                        stmt = string.Format("SELECT * FROM {0} LIMIT {1}", ODBCDatasource.tablename, numrows);
                        result = FillDataTable(stmt);
                        break;
                    }
                // Unknown extraction types run no adapter query and leave result empty, so they
                // always reach the reader-based fallback below.
                default:
                    {
                        stmt = "";
                        break;
                    }
            }
            // An adapter failure throws rather than returning empty, so this fallback runs only
            // for a table with neither rows nor columns; GetDataTable builds its own statement
            // from the datasource and ignores stmt.
            if (result.Rows.Count == 0 && result.Columns.Count == 0)
            {
                result = GetDataTable(stmt);
            }
            return result;
        }

        /// <summary>
        /// Method to Get a data table for the passed in SQl text
        /// </summary>
        /// <param name="query">SQL text to run</param>
        /// <returns>DataTable</returns>
        private DataTable FillDataTable(string query)
        {
            DataTable myDataTable = new DataTable();
            // For SqlStatment sources an empty query is replaced by the datasource statement.
            if (ODBCDatasource.extractionType == ODBCExtractionType.SqlStatment && string.IsNullOrEmpty(query))
            {
                query = ODBCDatasource.tablename;
            }

            // The using block assigns the shared connection field and disposes that connection
            // when the fill ends, so later calls must open a new one.
            using (myConnection = DbConnection.CreateDBConnection(SQLGenerator.GetConnectionString(ODBCDatasource)))
            {
                try
                {
                    myConnection.Open();
                    using (SQLiteDataAdapter sda = new SQLiteDataAdapter(query, myConnection))
                    {
                        sda.Fill(myDataTable);
                    }
                }
                catch (Exception ex)
                {
                    // Only the message of the inner exception is kept; its type and stack trace
                    // are lost.
                    throw new Exception("Exception while extracting from DataTable" + "\r\n" + ex.Message);
                }
            }

            return myDataTable;
        }

        /// <summary>
        /// Method to Get a data reader for the passed in SQl text
        /// </summary>

        /// <returns>DataReader</returns>
        public SQLiteDataReader GetDataReader()
        {
            // Builds the command text from the extraction type, opens a new connection and stores
            // the reader in the shared field, returning it open.
            SQLiteCommand myDataCommand = default(SQLiteCommand);
            try
            {
                string selectCommand = "";

                //Determine what form the incoming sql should take
                switch (ODBCDatasource.extractionType)
                {
                    case ODBCExtractionType.SqlStatment:
                        {
                            selectCommand = ODBCDatasource.tablename;
                            break;
                        }
                    case ODBCExtractionType.ExecuteSP:
                    case ODBCExtractionType.SingleTable:
                        {
                            selectCommand = "execute " + ODBCDatasource.tablename;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                myConnection = DbConnection.CreateDBConnection(SQLGenerator.GetConnectionString(ODBCDatasource));
                myDataCommand = new SQLiteCommand(selectCommand, myConnection);

                myConnection.Open();
                myDataReader = myDataCommand.ExecuteReader();
            }
            catch (Exception exc)
            {
                throw new Exception("Exception while reading the DataReader" + "\r\n" + exc.Message);
            }
            // Runs only after a successful open, so the row counter restarts with every new
            // reader.
            currentRowNumber = 0;
            return myDataReader;
        }

        /// <summary>
        /// Method to Get a data table by reading all the records through the data reader
        /// </summary>
        /// <param name="query">Not used, the statement comes from the datasource definition</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string query)
        {
            DataRecord rec = null;
            DataTable myDataTable = new DataTable();
            // The first reader is used only to learn the column names, since it needs a row read
            // before the loop below could start.
            SQLiteDataReader headerReader = GetDataReader();
            if (headerReader.Read())
            {
                for (int i = 0; i < headerReader.FieldCount; i++)
                {
                    myDataTable.Columns.Add(headerReader.GetName(i));
                }
                // A second reader is opened so the row consumed for the header is read again as
                // data.
                headerReader.Close();
                myDataReader = GetDataReader();
                // ReadDataRecord returns null at the end and has already closed the reader and
                // connection by then.
                while ((rec = ReadDataRecord()) != null)
                {
                    DataRow row = myDataTable.NewRow();
                    for (int i = 0; i < rec.GetFields().Count; i++)
                    {
                        row[i] = rec.GetFields()[i];
                    }
                    myDataTable.Rows.Add(row);
                }
            }
            CloseReader();
            return myDataTable;
        }

        /// <summary>
        /// Fast method to get the first data record by preparing the reader- use carefull as it destroys the reader
        /// </summary>
        public DataRecord First()
        {
            // This discards whatever reader was in use and starts again from the first row.
            myDataReader = GetDataReader();
            // The counter is set to 0 before reading, and ReadDataRecord adds one on success,
            // so Current is 1 after this call.
            currentRowNumber = 0;
            return ReadDataRecord();
        }

        /// <summary>
        /// Fast method to get the last data record by preparing the reader- use carefull as it destroys the reader
        /// </summary>
        public DataRecord Last()
        {
            // With no rows this empty record is returned, and Current stays 0.
            DataRecord rec = DataRecord.GetInstance(myHeaderRecord);
            try
            {
                currentRowNumber = 0;
                myDataReader = GetDataReader();
                // Keeps only the latest row, so after three rows rec holds the third and Current
                // is 3.
                while (myDataReader.Read()) // Loop through the records
                {
                    List<string> columns = GetRecordAsArray();
                    rec = DataRecord.GetInstance(myHeaderRecord, columns);
                    currentRowNumber++;
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Exception while extracting the last reccord" + "\r\n" + exc.Message);
            }
            finally
            {
                // Reader and connection are closed either way, so a later ReadDataRecord reopens
                // from the first row.
                CloseReader();
                CloseConnection();
            }
            return rec;
        }


        /// <summary>
        /// Reads the next record, returns null and closes the reader at the end of the data
        /// </summary>
        /// <returns>Single Record or null</returns>
        public DataRecord ReadDataRecord()
        {
            // Stays true unless a row was read; a true value here means the data has ended.
            bool Retry = true;
            DataRecord retVal = DataRecord.GetInstance(myHeaderRecord);
            try
            {
                List<string> columns = null;
                // A closed connection, such as after Last or ReadRecordNumber, makes this call
                // start a new reader, which also resets Current to 0.
                if (myConnection.State == System.Data.ConnectionState.Closed)
                {
                    myDataReader = GetDataReader();
                }
                columns = new List<string>();
                if (myDataReader.Read())
                {
                    columns = GetRecordAsArray();
                    retVal = DataRecord.GetInstance(myHeaderRecord, columns);
                    currentRowNumber++;
                    Retry = false;
                }
            }
            catch (Exception exc)
            {
                CloseReader();
                throw new Exception("Exception while reading the DataRecord" + "\r\n" + exc.Message);
            }
            // Returns early so a successful read keeps the reader and connection open for the next
            // call.
            if (Retry == false)
            {
                return retVal;
            }
            CloseReader();
            CloseConnection();
            return null;
        }

        /// <summary>
        /// Converts each column with ToString, so numbers and dates come back as their string forms
        /// in the column order of the query.
        /// </summary>
        private List<string> GetRecordAsArray()
        {
            List<string> record = new List<string>();
            for (var i = 0; i < myDataReader.FieldCount; i++)
            {
                record.Add(myDataReader.GetValue(i).ToString());
            }

            return record;
        }


        /// <summary>
        /// Get record returns the record specified by its index
        /// </summary>
        /// <returns>Single Record</returns>
        public DataRecord ReadRecordNumber(long recordNumber)
        {
            DataRecord rec = DataRecord.GetInstance(myHeaderRecord);
            try
            {
                // The current reader is closed and a new one opened, so positioning always counts
                // from the start.
                myDataReader.Close();
                myDataReader = GetDataReader();
                int i = 0;
                // Read runs recordNumber times, making the index 1-based: recordNumber 3 leaves
                // the reader on the third row.
                while (i < recordNumber)
                {
                    i++;
                    myDataReader.Read(); // Loop through the records
                }
                List<string> columns = GetRecordAsArray();
                rec = DataRecord.GetInstance(myHeaderRecord, columns);
                currentRowNumber = recordNumber;
            }
            catch (Exception exc)
            {
                throw new Exception("Exception while reading the DataRecord" + "\r\n" + exc.Message);
            }
            finally
            {
                // Closing here means a following ReadDataRecord call starts again at row 1 rather
                // than continuing after this record.
                CloseReader();
                CloseConnection();
            }
            return rec;
        }

        public void CloseReader()
        {
            // Safe to call before any reader exists, and a second call does nothing.
            if (myDataReader == null) { return; }
            if (!myDataReader.IsClosed)
            {
                myDataReader.Close();
            }
        }

        private void CloseConnection()
        {
            // Only an open connection is closed.
            if (myConnection.State == System.Data.ConnectionState.Open)
            {
                myConnection.Close();
            }
        }



        public void CheckForUnicodeData()
        {
            // Reads every row and stops with an exception at the first field holding a character
            // above code 255; rows before it have already been read.
            if (checkForUnicode == true)
            {
                myDataReader = GetDataReader();
                DataRecord rec = ReadDataRecord();
                while (rec != null)
                {
                    for (int i = 0; i < rec.GetFields().Count; i++)
                    {
                        if (ContainsUnicodeCharacter(rec.GetFields()[i]) == true)
                        {
                            throw new Exception("Unicode character has been detected on field: " + rec.GetFields()[i] + " " + "Plese reject or convert the file to ANSI/ASCII first");
                        }
                    }
                    rec = ReadDataRecord();
                }
                // ReadDataRecord has already closed reader and connection by the time rec is null.
                CloseReader();
            }



        }
        /// <summary>
        /// Returns the 1-based numbers of rows containing a character above code 255 and appends
        /// each such row to rejectsFilename.
        /// </summary>
        public List<int> RejectUnicodeData(string rejectsFilename, ref List<string> unicodeExamplesList)
        {
            // The caller's list is reused and cleared, then filled with at most four rejected rows
            // as examples.
            unicodeExamplesList.Clear();
            List<int> rejectList = new List<int>();
            int rejectRecNumber = 0;
            myDataReader = GetDataReader();
            DataRecord rec = ReadDataRecord();
            while (rec != null)
            {
                rejectRecNumber++;
                // The inner loop stops after the first match, so each row is written and numbered
                // at most once.
                for (int i = 0; i < rec.GetFields().Count; i++)
                {
                    if (ContainsUnicodeCharacter(rec.GetFields()[i]) == true)
                    {
                        List<string> row = new List<string>();
                        foreach (string col in rec.GetFields())
                        {
                            // Each value is wrapped in single quotes with inner quotes doubled, so
                            // a field it's is written as 'it''s'.
                            string coltxt = col.Replace("'", "''");
                            row.Add("'" + coltxt + "'");
                        }
                        string rowstring = string.Join(",", row);
                        // The file is opened in append mode for each rejected row, so earlier
                        // contents of rejectsFilename are kept.
                        StreamWriter rejectFile = File.AppendText(rejectsFilename);
                        rejectFile.WriteLine(rowstring);
                        rejectFile.Close();
                        rejectList.Add(rejectRecNumber);
                        if (unicodeExamplesList.Count < 4)
                        {
                            unicodeExamplesList.Add(rowstring);
                        }
                        break;
                    }
                }
                rec = ReadDataRecord();
            }
            CloseReader();
            return rejectList;
        }
        /// <summary>
        /// Determine if this string contains Unicode Data
        /// </summary>
        /// <param name="input">String to check</param>
        /// <returns>True if unicode is found</returns>
        public  bool ContainsUnicodeCharacter(string input)
        {
            // Flags any char above 255, the end of the Latin-1 range: "é" (233) passes while "€"
            // (8364) is flagged.
            return input.Any(c => c > 255);
        }
        /// <summary>
        /// Method to Get All the table names in a Data Base
        /// </summary>
        /// <returns>List of table names</returns>
        public List<string> GetTableNames()
        {
            List<string> tableNames = new List<string>();
            try
            {
                // sqlite_master lists the schema objects of the database; type 'table' keeps only
                // tables.
                string sql = "SELECT name FROM sqlite_master WHERE type ='table'";
                myConnection = DbConnection.CreateDBConnection(SQLGenerator.GetConnectionString(ODBCDatasource));
                SQLiteCommand myDataCommand = new SQLiteCommand(sql, myConnection);
                myConnection.Open();
                // Only this local reader is closed afterwards; the connection stays in the shared
                // field.
                SQLiteDataReader myReader = myDataCommand.ExecuteReader();

                while (myReader.Read()) // Loop through the records
                {
                    tableNames.Add(myReader["name"].ToString());
                }
                myReader.Close();
            }
            catch (Exception exc)
            {
                throw new Exception("Exception while reading the table names" + "\r\n" + exc.Message);
            }
            return tableNames;
        }


        /// <summary>
        /// Method to Get All the view names in a Data Base
        /// </summary>
        /// <returns>List of view names</returns>
        public List<string> GetViewNames()
        {
            List<string> viewNames = new List<string>();
            try
            {
                // Same query as GetTableNames, filtered to views.
                string sql = "SELECT name FROM sqlite_master WHERE type ='view'";
                myConnection = DbConnection.CreateDBConnection(SQLGenerator.GetConnectionString(ODBCDatasource));
                SQLiteCommand myDataCommand = new SQLiteCommand(sql, myConnection);
                myConnection.Open();
                SQLiteDataReader myReader = myDataCommand.ExecuteReader();

                while (myReader.Read()) // Loop through the records
                {
                    viewNames.Add(myReader["name"].ToString());
                }
                myReader.Close();
            }
            catch (Exception exc)
            {
                throw new Exception("Exception while reading view names" + "\r\n" + exc.Message);
            }
            return viewNames;
        }


        /// <summary>
        /// Counts rows by reading them all through a new reader; Current is reset to 0 by
        /// GetDataReader and not advanced here.
        /// </summary>
        public long GetTotalRecords()
        {
            long records = 0;
            try
            {
                myDataReader = GetDataReader();
                while (myDataReader.Read())
                {
                    records++;
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Exception while reading the DataRecord" + "\r\n" + exc.Message);
            }
            finally
            {
                CloseReader();
                CloseConnection();
            }
            return records;
        }

        /// <summary>
        /// Returns one length per column and sets totalrecords to the row count; with no rows the
        /// list is empty and totalrecords is 0.
        /// </summary>
        public List<int> GetMaxFieldLengths(out long totalrecords)
        {
            totalrecords = 0;
            List<int> maxLengths = new List<int>();
            SQLiteDataReader rec = GetDataReader();
            try
            {

                // The early return still runs the finally block, so reader and connection are
                // closed.
                if (rec.Read() == false)
                {
                    return maxLengths;
                }

                totalrecords++;
                for (int i = 0; i < rec.FieldCount; i++)
                {
                    // First-row lengths are taken without trimming while later rows are trimmed: a
                    // first value "ab " counts 3, and a later " abcd " counts 4 and wins.
                    maxLengths.Add(rec.GetValue(i).ToString().Length);
                }

                while (rec.Read())
                {
                    totalrecords++;
                    int len = 0;
                    for (int i = 0; i < rec.FieldCount; i++)
                    {
                        len = rec.GetValue(i).ToString().Trim().Length;
                        if (len > maxLengths[i])
                        {
                            maxLengths[i] = len;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Exception while getting MaxFields" + "\r\n" + exc.Message);
            }
            finally
            {
                CloseReader();
                CloseConnection();
            }

            return maxLengths;
        }



        /// <summary>
        /// Get all the field names for the connection as a List. Does not check if its connected
        /// </summary>
        /// <returns>List string>An array of the named fields</returns>
        public List<string> GetFieldNames()
        {
            List<string> headers = new List<string>();
            // Columns come from a one-row query; names are read from the table even when it holds
            // no rows, as long as columns were returned.
            foreach (DataColumn c in GetAsDataTable(1).Columns)
            {
                headers.Add(c.ColumnName);
            }
            return headers;
        }
    }
}
