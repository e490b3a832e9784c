/*
 * Builds an SQLite table from a list of output field names and fills it with rows, either one
 * record at a time or by bulk-importing a delimited text file. Fields are gathered first with
 * MergeFields, AppendField or ClearFields, and then FinaliseStructure opens the connection,
 * creates the table and builds one parameterised insert statement with one parameter per field.
 * After that, either StartWriting, Write and EndWriting, or ImportTextFile, fill the table through
 * that same list of parameters. AddClientDpsTable adds a second table with the same columns, which
 * MergeTables later copies into the main table. The remaining methods sort tables, compact the
 * file and release the connections.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using SydaVan.IO.Columns;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Logger;
using SydaVan.LL.TextFileReader;

namespace SydaVan.LL.SQLite
{
    public class SQLiteWriter
    {
        /// <summary>
        /// Progress callback, called with the running record count from OnImportedRecord.
        /// </summary>
        private ImportedRecord importedRecord;

        public ImportedRecord ImportedRecord
        {
            get { return importedRecord; }
            set { importedRecord = value; }
        }

        /// <summary>
        /// Called once, with the count of records read, when ImportTextFile reaches the end of the
        /// file.
        /// </summary>
        private FinishedImporting finishedImporting;

        public FinishedImporting FinishedImporting
        {
            get { return finishedImporting; }
            set { finishedImporting = value; }
        }
        private string databaseName;
        private SQLiteConnection cn;
        /// <summary>
        /// One parameter per field, in field order. The same objects are added to both the
        /// StartWriting command and the ImportTextFile command, so a value set here reaches
        /// whichever command runs next.
        /// </summary>
        private List<SQLiteParameter> insertParameters;
        private List<SQLiteParameter> insertOrganisationParameters;
        /// <summary>
        /// Insert statement built by FinaliseStructure, holding one "?" placeholder per field.
        /// </summary>
        private string organisationInsert;
        private string organisationCreate;
        private SQLiteTransaction transaction;
        private SQLiteCommand createOrganisationCommand;
        private SQLiteCommand populateOrganisationCommand;

        private SQLiteConnection sortedConnection;
        private SQLiteCommand nextRecordCommand;
        private SQLiteDataReader nextRecordReader;
        private string tableName = "output";
        /// <summary>
        /// Used as the name of the second table created by AddClientDpsTable and read by
        /// MergeTables.
        /// </summary>
        private string nameFieldType = "text";
        /// <summary>
        /// Column definitions text, such as "\"a\" text, \"b\" text", saved by FinaliseStructure so
        /// AddClientDpsTable can give its table the same columns.
        /// </summary>
        private string mergedFieldList = "";
        private List<string> fields = new List<string>();

        public SQLiteWriter(string databaseName)
        {
            this.databaseName = databaseName;
        }


        public string DatabaseName { get => databaseName; set => databaseName = value; }

        public string TableName { get => tableName; set => tableName = value; }

        //output file fields
        public List<string> Fields { get => fields; set => fields = value; }

        public void ClearFields()
        {
            fields.Clear();
        }

        /// <summary>
        /// Returns one entry per output field, in field order, holding the header position found
        /// for that name. ImportTextFile treats -1 as "no source column" and leaves that field's
        /// parameter unset.
        /// </summary>
        public List<int> CreateMapping(HeaderRecord headerRecord)
        {
            List<int> recordOutputMapping = new List<int>();
            foreach (string s in fields)
            {
                recordOutputMapping.Add(headerRecord.InefficientCISearchFor(s));
            }
            return recordOutputMapping;
        }


        /// <summary>
        /// Adds each field name in lower case, skipping names already in the list. Because stored
        /// names are lower case, "Name" and "name" end up as one entry. Names added through
        /// AppendField are not lower-cased, so this check can miss them.
        /// </summary>
        public void MergeFields(string simpleStructure)
        {
            DbfField[] toMerge = DataHelper.ConvertArray(simpleStructure);
            int i = 0;

            for (; i < toMerge.Length; i++)
            {
                DbfField field = toMerge[i];
                if (fields.IndexOf(field.fieldName.ToLower()) == -1)
                {
                    fields.Add(field.fieldName.ToLower());
                }

            }
        }

        /// <summary>
        /// Turns a marker name into a column name by swapping the leading '#' for "sql", so "#1"
        /// becomes "sql1". MergeFields calls it only for names that begin with '#', so the throw is
        /// not reached from there.
        /// </summary>
        private string SqlNames(string field)
        {
            if (field[0] != '#')
            {
                throw new Exception(string.Format("The final filed should be a record overflow marker.  found: {0}", field));
            }
            return "sql" + field.Substring(1);
        }

        /// <summary>
        /// Same merge as the string overload, except that names beginning with '#' are renamed
        /// through SqlNames before the lower-case duplicate check.
        /// </summary>
        public void MergeFields(DbfField[] newFields)
        {
            foreach (DbfField field in newFields)
            {
                string s;
                if (field.fieldName[0] == '#')
                {
                    s = SqlNames(field.fieldName);
                }
                else
                {
                    s = field.fieldName;
                }
                if (fields.IndexOf(s.ToLower()) == -1)
                {
                    fields.Add(s.ToLower());
                }
            }
        }

        /// <summary>
        /// Needs FinaliseStructure to have run first, because it reads organisationInsert,
        /// mergedFieldList, cn and insertParameters. The new table's insert is derived by text
        /// replacement of the main table name inside the main insert statement. The table is
        /// created in its own committed transaction.
        /// </summary>
        public void AddClientDpsTable()
        {
            organisationCreate = organisationInsert.Replace(tableName, nameFieldType);
            using (SQLiteTransaction transaction = cn.BeginTransaction())
            {
                using (SQLiteCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = string.Format("create table {0} ({1});", nameFieldType, mergedFieldList);
                    cmd.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            
            populateOrganisationCommand = cn.CreateCommand();
            populateOrganisationCommand.CommandText = organisationCreate;
            insertOrganisationParameters = new List<SQLiteParameter>();
            // Gives the second insert as many parameters as the main insert has. These are
            // separate objects, so WriteClientRecord never touches the main command's values.
            for (int x = 0; x < insertParameters.Count; x++)
            {
                insertOrganisationParameters.Add(new SQLiteParameter());
            }
            foreach (SQLiteParameter param in insertOrganisationParameters)
            {
                populateOrganisationCommand.Parameters.Add(param);
            }
        }

        /// <summary>
        /// Must be the first database call: it opens cn, creates the table and sets up the insert
        /// statement and its parameters, which every write method relies on.
        /// </summary>
        public void FinaliseStructure(OperationLogger _audit)
        {
            cn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", databaseName));
            cn.Open();
            string parameters = "";
            string names = "";
            string insertNames = "";
            int fieldCount = fields.Count;
            // With fields ["a","b"] this builds names "\"a\" text, \"b\" text", insertNames
            // "\"a\", \"b\"" and parameters "?, ?". With no fields all three strings stay empty.
            if (fieldCount > 0)
            {
                names = "\"" + DataHelper.CorrectAsString(fields[0]) + "\" text";
                insertNames = "\"" + DataHelper.CorrectAsString(fields[0]) + "\"";
                parameters = "?";


                for (int i = 1; i < fieldCount; i++)
                {
                    names = names + string.Format(", \"{0}\" text", DataHelper.CorrectAsString(fields[i]));
                    insertNames = insertNames + ", \"" + DataHelper.CorrectAsString(fields[i]) + "\"";
                    parameters = parameters + ", ?";
                }
            }
            mergedFieldList = names;
            // With the default table name and the fields above, this gives: insert into output
            // ("a", "b") values (?, ?);
            organisationInsert = string.Format("insert into {0} ({1}) values ({2});", tableName, insertNames, parameters);

            using (SQLiteTransaction transaction = cn.BeginTransaction())
            {
                using (SQLiteCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = string.Format("create table {0} ({1})", tableName, names);
                    cmd.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            // The parameters are created without values here; StartWriting and ImportTextFile set
            // each one to "" before use.
            insertParameters = new List<SQLiteParameter>(fieldCount);
            for (int i = 0; i < fieldCount; i++)
            {
                insertParameters.Add(new SQLiteParameter());
            }
        }


        /// <summary>
        /// Opens a transaction that stays open across Write calls until EndWriting commits it.
        /// Close disposes it if it is still open.
        /// </summary>
        public void StartWriting(OperationLogger audit)
        {

            foreach (SQLiteParameter param in insertParameters)
            {
                param.Value = "";
            }
            transaction = cn.BeginTransaction();
            createOrganisationCommand = cn.CreateCommand();
            createOrganisationCommand.CommandText = organisationInsert;

            foreach (SQLiteParameter param in insertParameters)
            {
                createOrganisationCommand.Parameters.Add(param);
            }
        }

        /// <summary>
        /// Needs AddClientDpsTable to have run first. Values are matched to parameters by position:
        /// if there are three parameters and the record has two values, the third gets "", and
        /// extra values are ignored.
        /// </summary>
        public void WriteClientRecord(List<string> record)
        {
            try
            {
                for (int x = 0; x < insertOrganisationParameters.Count; x++)
                {
                    if (x < record.Count)
                    {
                        insertOrganisationParameters[x].Value = record[x];
                    }
                    else
                    {
                        insertOrganisationParameters[x].Value = "";
                    }
                }
                populateOrganisationCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Clears the connection before rethrowing, so the writer is not left holding an
                // open connection after a failure.
                DataHelper.CleanConnection(this);
                throw new Exception("Failed while creating client table", e);
            }
        }

        /// <summary>
        /// Needs StartWriting to have run first. Values fill parameters by position, missing ones
        /// become "" and extra ones are ignored. Each row joins the transaction that EndWriting
        /// commits.
        /// </summary>
        public void Write(List<string> record)
        {
            try
            {
                for (int x = 0; x < insertParameters.Count; x++)
                {
                    if (x < record.Count)
                    {
                        insertParameters[x].Value = record[x];
                    }
                    else
                    {
                        insertParameters[x].Value = "";
                    }
                }
                createOrganisationCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                DataHelper.CleanConnection(this);
                throw new Exception("Failed while writing a record", e);
            }
        }

        /// <summary>
        /// Commits every row written since StartWriting. If the commit fails, the connection is
        /// cleaned and the error is rethrown with context.
        /// </summary>
        public void EndWriting(OperationLogger audit)
        {
            try
            {
                transaction.Commit();
            }
            catch (Exception e)
            {
                DataHelper.CleanConnection(this);
                throw new Exception("Failed while commiting a transaction", e);
            }


        }

        /// <summary>
        /// Reads the file row by row and inserts each row inside one transaction, placing values by
        /// header-name mapping rather than by position. If any row fails, the exception leaves the
        /// using block without Commit, so the transaction's disposal rolls back all rows inserted
        /// by this call. The reader is closed in every case.
        /// </summary>
        public void ImportTextFile(OperationLogger _audit, string fileName, FileDefinitionInput fileDefinition)
        {
            _audit.ToLog("DPS - Adding to Database");
            TextReader r = DataHelper.GetTextReader(fileName, fileDefinition);
            try
            {
                _audit.ToLog("Starting");
                _audit.ToLog("Creating mapping");
                List<int> mapping = CreateMapping(r.HeaderRecord);
                _audit.ToLog("Ready to read lines");

                // Fields with no matching header column are never assigned in the loop below, so
                // this reset makes them "" on every inserted row.
                foreach (SQLiteParameter param in insertParameters)
                {
                    param.Value = "";
                }

                using (SQLiteTransaction transaction = cn.BeginTransaction())
                {
                    using (SQLiteCommand cmd2 = cn.CreateCommand())
                    {
                        cmd2.CommandText = organisationInsert;
                        if (_audit != null)
                        {
                            _audit.ToLog("Command ok: " + cmd2.CommandText);
                        }

                        foreach (SQLiteParameter param in insertParameters)
                        {
                            cmd2.Parameters.Add(param);
                        }

                        int index = 1;
                        // Index 1 is not a multiple of 1024, so this first call does not reach the
                        // callback.
                        OnImportedRecord(this, new ProgressEventArgs(index));
                        bool finished = false;
                        DataRecord record = r.First();
                        // When the definition says the file has a header, the record returned by
                        // First is replaced by the next one so the header is not inserted.
                        if (fileDefinition.header_rec)
                        {
                            record = r.ReadDataRecord();
                        }

                        while (!finished)
                        {
                            if (index == 1 && _audit != null)
                            {
                                _audit.ToLog("Read ok");
                            }
                            //populate the current organisation parameters
                            try
                            {
                                // Example: if field 2 maps to header column 5, parameter 2 takes
                                // record value 5. A field mapped to -1 keeps "".
                                for (int index2 = 0; index2 < fields.Count; index2++)
                                {
                                    if (mapping[index2] != -1)
                                    {
                                        insertParameters[index2].Value = record.Values[mapping[index2]];
                                    }
                                }

                                cmd2.ExecuteNonQuery();
                                // Progress is reported at 1024, 2048 and so on. OnImportedRecord
                                // applies the same test again.
                                if ((index % 1024) == 0)
                                {
                                    OnImportedRecord(this, new ProgressEventArgs(index));
                                }
                            }
                            catch (Exception e)
                            {
                                if (_audit != null)
                                {
                                    _audit.ToLog(string.Format("Record: {0}", record));
                                }
                                throw new Exception("Failed while importing a record", e);
                            }


                            // A null record marks the end of the file and stops the loop after the
                            // current row has been inserted.
                            record = r.ReadDataRecord();
                            finished = record == null;
                            if (finished)
                            {
                                if (finishedImporting != null)
                                {
                                    // Passes the count of lines read; a line that fails to insert
                                    // throws above, so every counted line was inserted.
                                    finishedImporting(index);
                                }
                            }
                            if (index == 1 && _audit != null)
                            {
                                _audit.ToLog("Post ok");
                            }
                            index++;
                        }
                    }
                    transaction.Commit();
                }
            }
            finally
            {
                r.CloseReader();
            }
        }

        /// <summary>
        /// Each handle is disposed only if set, so calling this twice, or before writing, is
        /// harmless. Clearing the connection pools and forcing a collection releases any objects
        /// still holding the database file.
        /// </summary>
        public void Close()
        {
            if (createOrganisationCommand != null)
            {
                createOrganisationCommand.Dispose();
                createOrganisationCommand = null;
            }
            if (transaction != null)
            {
                transaction.Dispose();
                transaction = null;
            }
            if (cn != null)
            {
                cn.Close();
                cn.Dispose();
                cn = null;
            }
            SQLiteConnection.ClearAllPools();
            GC.Collect();
        }

        /// <summary>
        /// Needs Sort to have run first. Without it, the reader, command and connection are null
        /// and the first line throws.
        /// </summary>
        public void DisposeSort()
        {
            nextRecordReader.Close();
            nextRecordReader.Dispose();
            nextRecordReader = null;
            nextRecordCommand.Dispose();
            nextRecordCommand = null;
            sortedConnection.Close();
            sortedConnection = null;
            SQLiteConnection.ClearAllPools();
            GC.Collect();
        }

        /// <summary>
        /// Opens its own connection, separate from cn, and returns a live reader over the whole
        /// table in the given order. The caller must finish with the reader and then call
        /// DisposeSort. orderBy is placed into the SQL text as given.
        /// </summary>
        public SQLiteDataReader Sort(string inputFilename, string orderBy)
        {
            sortedConnection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", inputFilename));
            sortedConnection.Open();
            nextRecordCommand = sortedConnection.CreateCommand();
            nextRecordCommand.CommandText = "select * from " + tableName + " order by " + orderBy;
            nextRecordReader = nextRecordCommand.ExecuteReader();
            return nextRecordReader;
        }

        private void OnImportedRecord(object sender, ProgressEventArgs e)
        {
            if (importedRecord != null)
            {
                if (e.processed % 1024 == 0)
                {
                    importedRecord(e.processed);
                }
            }
        }

        public void AppendField(string fieldName)
        {
            fields.Add(fieldName);
        }

        /// <summary>
        /// Rewrites a table in sorted order: it creates "sortedTable", copies every row in order,
        /// drops the original table and renames the copy to the original name. fieldList must name
        /// the columns in the same order as the input table's columns, because the copy uses select
        /// *. A table already named sortedTable makes the first step fail.
        /// </summary>
        public void SortTable(string inputFilename, string inputTable, string fieldCreationList, string fieldList, string orderBy)
        {
            SQLiteCommand cmd;
            SQLiteCommand cmd2;
            SQLiteCommand cmd3;
            sortedConnection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", inputFilename));
            sortedConnection.Open();
            cmd = sortedConnection.CreateCommand();
            cmd.CommandText = string.Format("create table sortedTable ({0});", fieldCreationList);
            cmd.ExecuteNonQuery();
            cmd2 = sortedConnection.CreateCommand();
            cmd2.CommandText = string.Format("insert into sortedTable ({0}) select * from {1} order by {2};", fieldList, inputTable, orderBy);
            cmd2.ExecuteNonQuery();
            cmd3 = sortedConnection.CreateCommand();
            cmd3.CommandText = string.Format("drop table {0};", inputTable);
            cmd3.ExecuteNonQuery();
            SQLiteCommand cmd4 = sortedConnection.CreateCommand();
            cmd4.CommandText = string.Format("alter table sortedTable rename to {0};", inputTable);
            cmd4.ExecuteNonQuery();
            cmd.Dispose();
            cmd2.Dispose();
            cmd3.Dispose();
            cmd4.Dispose();
            sortedConnection.Close();
        }

        /// <summary>
        /// Makes the database a file that holds all its values on its own, ready to be sent: a write-ahead log is
        /// folded back into it, its journal mode set back to delete, and its free space removed.
        /// </summary>
        public void CreateValueFile(string fileName)
        {
            using (SQLiteConnection valueConnection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", fileName)))
            {
                valueConnection.Open();
                using (SQLiteCommand cmd = valueConnection.CreateCommand())
                {
                    cmd.CommandText = "pragma journal_mode = delete;";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "vacuum;";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Sorts and splits the "consumer" table using fixed names for the table, name field, index
        /// and key column.
        /// </summary>
        public void SortNameCIPTable(string inputFilename)
        {
            string inputTable = "consumer";
            string nameField = "ConsumerName";
            string indexName = "conscons1";
            string uniqueKey = "cid";
            DataHelper.SortSplitConsumerTable(this, inputFilename, indexName, inputTable, nameField, uniqueKey);
        }

        /// <summary>
        /// Opens a fresh connection on the main database. It tries write-ahead logging and falls
        /// back to delete mode if that throws, then turns synchronous writes off to speed up the
        /// copy. The copy relies on both tables having the same columns in the same order, which
        /// AddClientDpsTable ensures by reusing mergedFieldList.
        /// </summary>
        public void MergeTables()
        {
            cn = new SQLiteConnection("Data Source=" + databaseName);
            SQLiteCommand cmd = cn.CreateCommand();
            cn.Open();
            try
            {
                cmd.CommandText = "pragma journal_mode = wal;";
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                cmd.CommandText = "pragma journal_mode = delete;";
                cmd.ExecuteNonQuery();
            }
            cmd.CommandText = "pragma synchronous = off;";
            cmd.ExecuteNonQuery();
            // Any failure of the copy, such as a missing second table, is caught and dropped, so
            // the method still disposes the command, closes the connection and returns normally.
            try
            {
                cmd.CommandText = "insert into " + tableName + " select * from " + nameFieldType;
                cmd.ExecuteNonQuery();
            }
            catch
            {
            }
            cmd.Dispose();
            cn.Close();
        }
    }
}
