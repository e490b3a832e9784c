/*
 * Moves tabular data between CSV files and SQLite databases, and also concatenates or deletes
 * files. ImportCSVToSQL reads a CSV through CSVReader, rebuilds the target table with a leading
 * integer ID column plus one text column per header, and inserts every row inside one transaction.
 * ExportSQLTabletoCSV selects a whole table and hands the reader to DataReaderToCSV, which writes
 * the same quoted CSV format as DataTableToCSV. Table and column names pass through
 * QuoteIdentifier before being spliced into SQL text. Progress goes to an optional
 * HeartBeatHandler as a message and a running row count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Data.SQLite;

namespace SydaVan.Core.File
{
    public static class Functions
    {
        /// <summary>
        /// Receives a progress message and the number of rows handled so far; callers pass null to
        /// skip reporting.
        /// </summary>
        public delegate void HeartBeatHandler(String Message, int count);
        public static void ConcatenateFiles(string outputFileName, IEnumerable<string> inputFiles, bool deleteSource = false)
        {
            // Reads the inputs line by line and writes each line followed by a newline, so a last
            // line lacking a terminator gains one. Source files are deleted only after the output
            // is fully written, and inputFiles is enumerated a second time for that deletion.
            System.IO.File.WriteAllLines(outputFileName, inputFiles.SelectMany(input => System.IO.File.ReadLines(input)));
            if (deleteSource)
                DeleteFiles(inputFiles);
        }

        public static void DeleteFiles(IEnumerable<string> files)
        {
            // Files are deleted in order, so an exception stops the loop and leaves the later
            // files in place.
            foreach (string file in files)
                System.IO.File.Delete(file);
        }

        /// <summary>
        /// Returns the number of data rows inserted, excluding the header. Overwrite removes the
        /// whole database file, not just the table; without it, only the named table is dropped and
        /// recreated.
        /// </summary>
        public static int ImportCSVToSQL(string csvFilename, string sqliteFilename, 
            string table = "InputData", bool Overwrite = true, HeartBeatHandler updateEventHandler = null, string PWD = null)
        {
            var countLine = 0;
            if (Overwrite && System.IO.File.Exists(sqliteFilename))
                System.IO.File.Delete(sqliteFilename);
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + sqliteFilename, true))
            {
                // The password has to be set before Open so the connection uses it from the start;
                // an empty PWD is treated like no password.
                if (!String.IsNullOrEmpty(PWD))
                    conn.SetPassword(PWD);
                conn.Open();
                // All rows and the table rebuild share one transaction, so if an exception escapes
                // before Commit, disposing the transaction rolls the import back.
                using (var trans = conn.BeginTransaction())
                {
                    using (var reader = new CSVReader(csvFilename, true))
                    {
                        var headerStringList = reader.GetCsvHeader();
                        // For headers Name and Age this builds DROP TABLE IF EXISTS [InputData];
                        // CREATE TABLE IF NOT EXISTS [InputData] (ID INTEGER,[Name] VARCHAR
                        // COLLATE NOCASE,[Age] VARCHAR COLLATE NOCASE). Every CSV column is stored
                        // as text that compares case-insensitively.
                        string sql = "DROP TABLE IF EXISTS " + QuoteIdentifier(table) + "; CREATE TABLE IF NOT EXISTS " + QuoteIdentifier(table) + " (ID INTEGER,";
                        foreach (string h in headerStringList)
                            sql += QuoteIdentifier(h) + @" VARCHAR COLLATE NOCASE,";
                        // Strips the comma left by the last column; with no headers the table
                        // holds only ID.
                        sql = sql.TrimEnd(',');
                        sql += ")";
                        using (var command = new SQLiteCommand(sql, conn))
                        {
                            command.ExecuteNonQuery();
                        }
                        // Uses positional placeholders: one for ID plus one per header, so two
                        // headers give VALUES (?,?,?).
                        sql = "INSERT INTO " + QuoteIdentifier(table) + " VALUES (?,";
                        for (var i = 0; i < headerStringList.Count; i++)
                            sql += "?,";
                        sql = sql.TrimEnd(',');
                        sql += ")";
                        try
                        {
                            using (var command = new SQLiteCommand(sql, conn))
                            {
                                // The parameters are created once and reused, with only their
                                // values replaced for each row.
                                for (int index = 0; index < headerStringList.Count + 1; index++)
                                    command.Parameters.Add(new SQLiteParameter());
                                while (!reader.EndOfStream)
                                {
                                    var records = reader.ReadNextRecord();
                                    // ID is the zero-based data row number, so the first row after
                                    // the header gets ID 0.
                                    command.Parameters[0].Value = countLine;
                                    // Every header parameter is set on each row. Missing trailing
                                    // fields are stored as NULL, and fields beyond the header are
                                    // ignored.
                                    for (int r = 1; r <= headerStringList.Count; r++)
                                    {
                                        string record;
                                        // An empty field becomes NULL as well, so an empty field
                                        // and a missing field end up the same in the table.
                                        if (r > records.Length || String.IsNullOrEmpty(records[r - 1]))
                                            record = null;
                                        else
                                            record = records[r-1];

                                        command.Parameters[r].Value = record;
                                    }
                                    command.ExecuteNonQuery();
                                    // Reports on rows 0, 1024, 2048 and so on, before the
                                    // increment, so the count passed is the number of rows already
                                    // inserted.
                                    if (countLine % 1024 == 0 && updateEventHandler != null)
                                        updateEventHandler("ImportcSVToSQL command.EventRaised - processed items", countLine);
                                    countLine++;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // countLine here is the zero-based index of the data row that failed,
                            // not a file line number. The original exception is kept as the inner
                            // exception.
                            throw new Exception(String.Format("Import CSV to SQLiteDB failed at line {0}", countLine), ex);
                        }
                        trans.Commit();
                        conn.Close();
                    }
                }
            }
            // The final report passes the total number of rows inserted.
            if (updateEventHandler != null)
                updateEventHandler("ImportCSVToSQL finished - processed items", countLine);
            return countLine;
        }
        public static int ExportSQLTabletoCSV(string dbPath, string table, string filename, HeartBeatHandler updateEventHandler = null, string pwd = null)
        {
            using (var conn = new SQLiteConnection("Data source=" + dbPath, true))
            {
                // Unlike the import, only null skips the password, so an empty string is still
                // passed to SetPassword.
                if (pwd != null)
                    conn.SetPassword(pwd);
                conn.Open();
                using (var command = new SQLiteCommand("SELECT * FROM " + QuoteIdentifier(table) + ";", conn))
                using (var reader = command.ExecuteReader())
                {
                    return DataReaderToCSV(reader, filename, updateEventHandler);
                }
            }
        }
        /// <summary>
        /// Writes column names unquoted as the header, then one line per row, and returns the
        /// number of data rows. The method closes and disposes the reader it is given, so the
        /// caller must not use it afterwards.
        /// </summary>
        public static int DataReaderToCSV(IDataReader reader, string filename, HeartBeatHandler updateEventHandler = null)
        {
            if (System.IO.File.Exists(filename))
                System.IO.File.Delete(filename);
            using (StreamWriter writer = new StreamWriter(filename, false))
            {
                var countFields = reader.FieldCount;
                bool moreFields = false;
                for(var i = 0; i < countFields; i++)
                {
                    writer.Write(reader.GetName(i));
                    moreFields = i < (countFields - 1);
                    if (moreFields)
                        writer.Write(",");
                }
                writer.Write(writer.NewLine);
                int count = 0;
                while (reader.Read())
                {
                    const string outerQuote = "\"";
                    const string innerQuote = "\"\"";
                    const string separator = ",";
                    for(int j = 0; j < countFields; j++)
                    {
                        if(!reader.IsDBNull(j))
                        {
                            // Quotes are always doubled, and the field is wrapped in quotes when
                            // it contains a comma, quote or newline. For example, a"b becomes
                            // "a""b", and a,"b becomes "a,""b".
                            // NULL is written as an empty field.
                            string value = reader.GetValue(j).ToString().Replace(outerQuote, innerQuote);
                            var hasSeparator = value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0;
                            if (hasSeparator)
                                writer.Write("\"");
                            writer.Write(value);
                            if (hasSeparator)
                                writer.Write("\"");
                        }
                        if (j < countFields - 1)
                            writer.Write(separator);
                    }
                    // Reports on rows 0, 1000, 2000 and so on, before the line ending and the
                    // increment.
                    if (count % 1000 == 0 && updateEventHandler != null)
                        updateEventHandler("DataReaderToCSV EventRaised - processed items", count);
                    writer.Write(writer.NewLine);
                    count++;
                }
                reader.Close();
                reader.Dispose();
                // Clearing the parameter affects only this method's local copy, not the caller's
                // variable.
                reader = null;
                writer.Close();
                return count;
            }
        }
        /// <summary>
        /// Produces the same format as DataReaderToCSV, taking data from an in-memory table: header
        /// names unquoted, DBNull written as an empty field, embedded quotes doubled. Progress is
        /// reported every 1000 rows, and the method returns the number of rows written.
        /// </summary>
        public static int DataTableToCSV(DataTable dataTable, string filename, HeartBeatHandler updateEventHandler = null)
        {
            if (System.IO.File.Exists(filename))
                System.IO.File.Delete(filename);
            using (StreamWriter writer = new StreamWriter(filename, false))
            {
                var numFields = dataTable.Columns.Count;
                var moreFields = false;
                for(var i = 0; i < numFields; i++)
                {
                    writer.Write(dataTable.Columns[i].ColumnName);
                    moreFields = i < (numFields - 1);
                    if (moreFields)
                        writer.Write(",");
                }
                writer.Write(writer.NewLine);
                var count = 0;
                foreach(DataRow row in dataTable.Rows)
                {
                    const string outerQuote = "\"";
                    const string innerQuote = "\"\"";
                    for(var j = 0; j < numFields; j++)
                    {
                        if (!(row[j] is DBNull))
                        {
                            string value = row[j].ToString().Replace(outerQuote, innerQuote);
                            var hasSeparator = value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0;
                            if (hasSeparator)
                                writer.Write("\"");
                            writer.Write(value);
                            if (hasSeparator)
                                writer.Write("\"");
                        }
                        moreFields = j < (numFields - 1);
                        if (moreFields)
                            writer.Write(",");
                    }
                    if (count % 1000 == 0 && updateEventHandler != null)
                        updateEventHandler("DataTableToCSV EventRaised - processed items", count);
                    writer.Write(writer.NewLine);
                    count++;
                }
                writer.Close();
                return count;
            }
        }
        /// <summary>
        /// Copies the next CSV record into a new list in field order.
        /// </summary>
        private static List<string> ReadRecordAsList(CSVReader reader)
        {
            List<string> results = new List<string>();
            string[] records = reader.ReadNextRecord();
            foreach(var record in records)
            {
                results.Add(record);
            }
            return results;
        }
        /// <summary>
        /// Wraps a name in SQLite brackets and doubles any closing bracket, so a]b becomes [a]]b];
        /// a null name throws.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
