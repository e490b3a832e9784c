/*
 * Static helpers move tabular data between CSV files, SQLite databases and ADO.NET readers or
 * tables. ImportCSVToSQL reads a CSV through CSVReader, recreates a table with one TEXT column per
 * header name, and inserts the records inside a single transaction using one reused parameterised
 * command. ExportSQLTabletoCSV selects a whole table and passes its reader to DataReaderToCSV.
 * DataReaderToCSV and DataTableToCSV write CSV the same way: delete any existing file, write a
 * header row of column names, then write one line per row with quoting. Progress is reported
 * through an optional HeartBeatHandler, and ConcatenateFiles and DeleteFiles work on plain text
 * files.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Data.Common;
using Generic = System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using SydaVan.NorneNia.File;

namespace SydaVan.Core.File
{
    public static class Functions
    {
        /// <summary>
        /// Progress callback that receives a label such as "Imported: " or "Exported: " and the
        /// number of rows processed so far.
        /// </summary>
        public delegate void HeartBeatHandler(string Message, int count);
        public static void ConcatenateFiles(string outputFileName, IEnumerable<string> inputFiles, bool deleteSource = false)
        {
            // ReadLines is lazy, so the input lines are streamed into the output one after
            // another. WriteAllLines ends every line with a newline, so an input without a
            // trailing newline still starts the next file on a new line.
            System.IO.File.WriteAllLines(outputFileName, inputFiles.SelectMany(inputFile => System.IO.File.ReadLines(inputFile)));
            if (deleteSource)
                DeleteFiles(inputFiles);
        }
        /// <summary>
        /// Deletes the paths in the order given. A path that does not exist is skipped without an
        /// error, because File.Delete does not throw for missing files.
        /// </summary>
        public static void DeleteFiles(IEnumerable<string> files)
        {
            foreach (string file in files)
                System.IO.File.Delete(file);
        }
        /// <summary>
        /// Returns the number of data rows inserted. With Overwrite false the database file is
        /// kept, but the target table is still dropped and recreated.
        /// </summary>
        public static int ImportCSVToSQL(string csvFilename, string sqliteFilename, string table = "InputData", bool Overwrite = true, HeartBeatHandler updateEventHandler = null, string PWD = null)
        {
            int counter = 0;
            if (Overwrite && System.IO.File.Exists(sqliteFilename)) 
            { 
                System.IO.File.Delete(sqliteFilename);    
            }

            string SQLString;
            // Doubling backticks keeps the name a single quoted identifier. For example, a`b
            // becomes `a``b`.
            string safeTable = table.Replace("`", "``");

            SQLiteConnection conn = new SQLiteConnection(@"Data Source=" + sqliteFilename, true);

            try
            {
                // The password is applied before Open, so the connection opens with it.
                if (!string.IsNullOrEmpty(PWD))
                    conn.SetPassword(PWD);
                conn.Open();
                using (SQLiteTransaction tr = conn.BeginTransaction())
                using (CSVReader csvReader = new CSVReader(csvFilename, true))
                {
                    var column = csvReader.Columns();
                    // For a header Name,Age this builds DROP TABLE IF EXISTS `InputData`;CREATE
                    // TABLE `InputData` (`Name` TEXT,`Age` TEXT); after TrimEnd removes the
                    // trailing comma.
                    SQLString = "DROP TABLE IF EXISTS `" + safeTable + "`;";
                    SQLString += "CREATE TABLE `" + safeTable + @"` (";
                    // c is used first to count placeholders and is then reset to count parameters.
                    int c=0;
                    foreach (string col in column)
                    {
                        SQLString += "`"+col.Replace("`", "``")+ @"` TEXT,";
                    }
                    SQLString = SQLString.TrimEnd(',');
                    SQLString += ");";
                    using (SQLiteCommand command = new SQLiteCommand(SQLString, conn)){
                        command.ExecuteNonQuery();
                    }
                    // Adds one positional placeholder per header column, so three columns give
                    // VALUES (?,?,?).
                    SQLString = "INSERT INTO `" + safeTable + @"` VALUES (";
                    while (c < column.Count)
                    {
                        SQLString += "?,";
                        c++;
                    }
                    SQLString = SQLString.TrimEnd(',');
                    SQLString += ")";
                    try
                    {
                        using (SQLiteCommand command = new SQLiteCommand(SQLString, conn))
                        {
                            c = 0;
                            while (c < column.Count)
                            {
                                // The parameters are created once and only their values change per
                                // record, so the statement is not rebuilt for each row.
                                command.Parameters.Add(new SQLiteParameter());
                                c++;
                            }

                            while (csvReader.ReadNextRecord())
                            {
                                string[] values = csvReader.Values();
                                for (int i = 0; i < column.Count; i++)
                                {
                                    // Empty or missing CSV fields are stored as NULL rather than
                                    // as empty strings; fields beyond the header are ignored.
                                    string value = i >= values.Length || string.IsNullOrEmpty(values[i]) ? null : values[i];
                                    command.Parameters[i].Value = value;
                                }
                                command.ExecuteNonQuery();
                                // Because the check runs before the increment, the callback fires
                                // on the first record with 0, then with 1024, 2048 and so on.
                                if ((counter % 1024 == 0) && updateEventHandler != null){
                                    updateEventHandler("Imported: ",counter);
                                }
                                counter++;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // counter here is the number of records inserted before the failing one,
                        // which is the failing record's zero-based index. Commit is never reached,
                        // so disposing the transaction discards the partial import.
                        throw new Exception("Exception at Line " + counter, e);
                    }
                    tr.Commit();
                    conn.Close();
                }
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            // The final callback reports the total, even when it is not a multiple of 1024.
            if (updateEventHandler != null)
                updateEventHandler("Imported: ", counter);
            return counter;
        }
        /// <summary>
        /// Returns the row count from DataReaderToCSV. Unlike the import, only a null password is
        /// skipped, so an empty string is still passed to SetPassword.
        /// </summary>
        public static int ExportSQLTabletoCSV(string dbPath, string table, string filename, HeartBeatHandler updateEventHandler = null, string pwd = null)
        {
            using (var conn = new SQLiteConnection(@"Data Source=" + dbPath, true))
            {
                if (pwd != null)
                    conn.SetPassword(pwd);
                conn.Open();

                using (var cmd = new SQLiteCommand("SELECT * FROM `" + table.Replace("`", "``") + "`;", conn))
                using (var reader = cmd.ExecuteReader())
                {
                    return Functions.DataReaderToCSV(reader, filename, updateEventHandler);
                }
            }
        }
        /// <summary>
        /// Header names are written without quoting. Values for which IsEmpty() is true produce
        /// nothing between the commas.
        /// </summary>
        static public int DataReaderToCSV(IDataReader reader, string filename, HeartBeatHandler updateEventHandler = null)
        {
            int fieldCount = 0;
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
            int counter = 0;
            using (var csvWriter = System.IO.File.CreateText(filename))
            {
                fieldCount = reader.FieldCount;
                for (int i = 0; i < fieldCount; i++)
                {
                    csvWriter.Write(reader.GetName(i));
                    if (i < fieldCount - 1)
                        csvWriter.Write(",");
                }
                csvWriter.Write(csvWriter.NewLine);
                // counter counts data rows only. The callback fires on rows 0, 1000, 2000 and so
                // on, before the row's line ending is written.
                while (reader.Read())
                {
                    for (int i = 0; i < fieldCount; i++)
                    {
                        if (!reader.GetValue(i).IsEmpty())
                        {
                            string fieldString = reader.GetValue(i).ToString();
                            // Fields containing a comma, quote or newline are wrapped in quotes,
                            // and embedded quotes are always doubled. For example, a"b is written
                            // as "a""b", and a,"b is written as "a,""b".
                            bool mustquote = fieldString.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0;
                            fieldString = fieldString.Replace("\"", "\"\"");
                            if (mustquote)
                                csvWriter.Write("\"");
                            csvWriter.Write(fieldString);
                            if (mustquote)
                                csvWriter.Write("\"");
                        }
                        if (i < fieldCount - 1)
                            csvWriter.Write(",");
                    }
                    if ((counter % 1000 == 0) && updateEventHandler != null)
                    {
                        updateEventHandler("Exported: ", counter);
                    }
                    csvWriter.Write(csvWriter.NewLine);
                    counter++;
                }
                // The reader is closed and disposed here, so callers cannot use it after this
                // returns. In ExportSQLTabletoCSV its using block disposes it again.
                reader.Close();
                reader.Dispose();
                csvWriter.Flush();
                csvWriter.Close();
            }
            return counter;
        }
        /// <summary>
        /// Writes the same layout as DataReaderToCSV, with column names from dataTable.Columns and
        /// values from each DataRow. The table itself is not changed.
        /// </summary>
        static public int DataTableToCSV(System.Data.DataTable dataTable, string filename, HeartBeatHandler updateEventHandler = null)
        {
            int fieldCount = 0;
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
            int counter = 0;
            using (var csvWriter = System.IO.File.CreateText(filename))
            {
                fieldCount =dataTable.Columns.Count;
                for (int i = 0; i < fieldCount; i++)
                {
                    csvWriter.Write(dataTable.Columns[i].ColumnName);
                    if (i < fieldCount - 1)
                        csvWriter.Write(",");
                }
                csvWriter.Write(csvWriter.NewLine);
                foreach(DataRow row in dataTable.Rows)
                { 
                    for (int i = 0; i < fieldCount; i++)
                    {
                        if (!row[i].IsEmpty())
                        {
                            string fieldString = row[i].ToString();
                            // A field containing a comma, quote, CR or LF is wrapped in quotes, so
                            // line breaks inside a value stay within one CSV field.
                            bool mustquote = fieldString.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0;
                            fieldString = fieldString.Replace("\"", "\"\"");
                            if (mustquote)
                                csvWriter.Write("\"");
                            csvWriter.Write(fieldString);
                            if (mustquote)
                                csvWriter.Write("\"");
                        }
                        if (i < fieldCount - 1)
                            csvWriter.Write(",");
                    }
                    if ((counter % 1000 == 0) && updateEventHandler != null)
                    {
                        updateEventHandler("Exported: ", counter);
                    }
                    csvWriter.Write(csvWriter.NewLine);
                    counter++;
                }
                csvWriter.Flush();
            }
            return counter;
        }
        /// <summary>
        /// Copies the reader's current record into a new list in column order. The record is not
        /// advanced, so ReadNextRecord must already have been called.
        /// </summary>
        static List<String> GetNextCSVLine(CSVReader ctr)
        {
            List<string> @return = new List<string>();
            string[] values = ctr.Values();
            foreach (string val in values)
            {
                @return.Add(val);
            }
            return @return;
        }
    }
}
