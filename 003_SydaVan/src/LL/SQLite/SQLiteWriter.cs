/*
 * Builds a SQLite table from a list of column names and fills it with text records, either one
 * record at a time or by bulk-importing a delimited text file. Column names are collected first
 * through MergeFields or AppendField. FinaliseStructure then opens the connection, creates the
 * table with one column per name, and builds a positional insert statement with one parameter per
 * column. After that, records go in through StartWriting, Write and EndWriting, or through
 * ImportTextFile; AddClientDpsTable and WriteClientRecord feed a second table with the same
 * columns. Sorting and merging open their own connections from the given file names.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite; 
using System.Linq; 

using SydaVan.LL.kbCsv;
using SydaVan.LL.Logger;
using SydaVan.LL.TextFileReader;
using SydaVan.LL.FileAnalyserObjects;

using SydaVan.IO;
using SydaVan.IO.Columns;

namespace SydaVan.LL.SQLite
{
    public class SQLiteWriter
    {
        #region Private Variables

        #region String Variables

        /// <summary>
        /// Used in every generated statement. Changing it after FinaliseStructure does not rewrite
        /// the SQL already built.
        /// </summary>
        private string tableName = Resources.Resources.defaultTableName;
        /// <summary>
        /// Name of the second table that AddClientDpsTable creates and MergeTables refers to.
        /// </summary>
        private string OutputKeyField = Resources.Resources.defaultOutputKeyField;
        /// <summary>
        /// Column definition text saved by FinaliseStructure so AddClientDpsTable can create its
        /// table with identical columns.
        /// </summary>
        private string insertionListFields = "";
        /// <summary>
        /// Lower-cased column names, in column order. This order fixes parameter positions and the
        /// CreateMapping indexes, so it must not change after FinaliseStructure.
        /// </summary>
        private List<string> fieldList = new List<string>();
        private string writeInsertSQLString;
        private string clientInsertSQLString;
        #endregion String Variables

        #region SQLite Variables
        private SQLiteConnection sqlCNN;
        /// <summary>
        /// Unnamed parameters, one per column, bound by position. The same instances are added to
        /// each insert command, so setting a Value here feeds whichever command runs next.
        /// </summary>
        private List<SQLiteParameter> inputFieldList;
        private List<SQLiteParameter> clientFieldList;
        /// <summary>
        /// Opened by StartWriting and committed by EndWriting. Every Write in between runs inside
        /// it.
        /// </summary>
        private SQLiteTransaction Transaction;
        private SQLiteCommand sqlCmd;
        private SQLiteCommand clientInsertCmd;
        /// <summary>
        /// Separate connection used only by Sort, DisposeSort and SortTable, so sorting never
        /// touches sqlCNN.
        /// </summary>
        private SQLiteConnection sortCNN;
        private SQLiteCommand sortCmd;
        private SQLiteDataReader sortReader;
        #endregion SQLite Variables


        #region ImportedRecord ImportedRecord Property
        private ImportedRecord importedRecord;

        /// <summary>
        /// Callback that ImportTextFile invokes with the running record count on every 1024th
        /// record.
        /// </summary>
        public ImportedRecord ImportedRecord
        {
            get { return importedRecord; }
            set { importedRecord = value; }
        } 
        #endregion ImportedRecord ImportedRecord Property


        #region FinishedImporting FinishedImporting Property
        private FinishedImporting finishedImporting;

        /// <summary>
        /// Callback that ImportTextFile invokes once with the total number of records written when
        /// the file runs out.
        /// </summary>
        public FinishedImporting FinishedImporting
        {
            get { return finishedImporting; }
            set { finishedImporting = value; }
        } 
        #endregion FinishedImporting FinishedImporting Property
        


        #region String DatabaseName Property
        private string databaseName;

        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }

        #endregion String DatabaseName Property

        #endregion Private Variables

        #region Constructor
        public SQLiteWriter(string databaseName)
        {
            this.databaseName = databaseName;
        }
        #endregion Constructor

        #region String TableName Property
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        #endregion String TableName Property


        #region List fieldList Property
        public List<string> Fields
        {
            get { return fieldList; }
            set { fieldList = value; }
        }
        #endregion List fieldList Property


        #region Fields Methods
        public void ClearFields()
        { 
            fieldList.Clear(); 
        }


        #region Create the mapping
        /// <summary>
        /// Returns one header index per entry in fieldList, in the same order, so indexList[col]
        /// lines up with inputFieldList[col]. A field the header lacks is expected to yield -1, and
        /// ImportTextFile skips such columns.
        /// </summary>
        public List<int> CreateMapping(HeaderRecord headerRecord)
        {
            List<int> indexList = new List<int>();

            foreach (string field in fieldList)
                indexList.Add(headerRecord.GetIndexOf(field));

            return indexList;
        }
        #endregion Create the mapping

        #region Merge Fields
        /// <summary>
        /// Duplicates are detected after lower-casing, so "Name" and "NAME" merge into a single
        /// column "name".
        /// </summary>
        public void MergeFields(string simpleStructure)
        {
            int index;
            DbfField[] newFields = SimpleStructure.StrucToDbfFields(simpleStructure);

            for (index = 0; index <= (newFields.Length - 1); index++)
            {
                DbfField field = newFields[index];

                if (fieldList.IndexOf(field.fieldName.ToLower()) == -1)
                {
                    fieldList.Add(field.fieldName.ToLower());
                }
            }
        }
        #endregion Merge Fields

        #region Merge Real Fields
        /// <summary>
        /// Turns a name beginning with '#' into Constants.OutputField followed by the rest, e.g.
        /// "#Key" becomes OutputField + "Key". Any other first character throws, and an empty name
        /// fails at the index read.
        /// </summary>
        private string GetNameFromHashField(string fieldname)
        {
            if (fieldname[0] != '#')
        {
                throw new Exception(Constants.Invalid_Name_for_Hash_Field + fieldname);
        }

            return Constants.OutputField + fieldname.Substring(1);
        }

        /// <summary>
        /// Merge additional fields based upon the fields Name. 
        /// Hash fields are renamed before being merged.
        /// </summary>
        /// <param name="newFields"></param>
        public void MergeFields(DbfField[] newFields)
        {
            string fieldname;
            // Hash names are renamed before the duplicate check, so "#Key" and the renamed form of
            // an existing field collapse into one column.
            foreach (DbfField field in newFields)
            {
                if (field.fieldName[0] != '#')
                {
                    fieldname = field.fieldName;
                }
                else
                {
                    fieldname = GetNameFromHashField(field.fieldName);
                }

                if (fieldList.IndexOf(fieldname.ToLower()) == -1)
                {
                    fieldList.Add(fieldname.ToLower());
                }
            }
        }
        #endregion Merge Real Fields

        #endregion Fields Methods


        #region Client DPS Methods
        #region AddClientDPSTable
        /// <summary>
        /// Requires FinaliseStructure to have run, because it reuses sqlCNN, writeInsertSQLString,
        /// insertionListFields and the parameter count from inputFieldList.
        /// </summary>
        public void AddClientDpsTable()
        {
            #region Start
            // Swaps every occurrence of the table name in the insert SQL for OutputKeyField, so
            // the same column list and placeholders target the second table.
            clientInsertSQLString = writeInsertSQLString.Replace(tableName, OutputKeyField);
            #endregion Start

            #region Create the Table
            using (SQLiteTransaction createTableTransaction = sqlCNN.BeginTransaction())
            {
                using (SQLiteCommand cmd = sqlCNN.CreateCommand())
                {
                    cmd.CommandText = string.Format(Constants.CreateClientDPSTableFormat, OutputKeyField, insertionListFields);
                    cmd.ExecuteNonQuery();
                }

                createTableTransaction.Commit();
            }
            #endregion Create the Table

            #region Create the parameterised sql command
            clientInsertCmd = sqlCNN.CreateCommand();
            clientInsertCmd.CommandText = clientInsertSQLString;

            clientFieldList = new List<SQLiteParameter>();

            // One parameter per main-table column keeps the placeholder count equal to the
            // parameter count for positional binding.
            for (int paramNo = 0; paramNo < inputFieldList.Count; paramNo++)
                clientFieldList.Add(new SQLiteParameter());

            foreach (SQLiteParameter parameter in clientFieldList)
                clientInsertCmd.Parameters.Add(parameter);
            #endregion Create the parameterised sql command
        }
        #endregion AddClientDPSTable

        #region FinaliseStructure
        /// <summary>
        /// FinaliseStructure
        /// Called after having read the file to discover the structure that it contains
        /// </summary>
        public void FinaliseStructure(OperationLogger _audit)
        {
            #region Local Variables

            string fieldListString;
            string fieldNameString;
            string fieldvalueString;
            int fieldCount;
            
            #endregion Local Variables


            #region Start
            // Opens the connection that stays open for all later writes until Close.
            sqlCNN = new SQLiteConnection(Constants.DataSource + databaseName);
            sqlCNN.Open();

            fieldListString = "";
            fieldNameString = "";
            fieldvalueString = "";
            fieldCount = fieldList.Count;

            #region Add each of the fieldList to the fieldListString and create the fieldvalueString
            // With an empty fieldList all three strings stay empty, and the create and insert
            // statements are formatted with nothing in them.
            if (fieldCount > 0)
            {
                // The first column gets its own prefix and the TEXT type. Each later one is joined
                // with the list separators, so e.g. three fields give one ParamStem and two
                // ParamListStem placeholders.
                fieldListString = Constants.FieldDefinitionListCBracketStem + fieldList[0].ToString() + Constants.TypeDeclareTEXT;
                fieldNameString = Constants.FieldDefinitionListCBracketStem + fieldList[0].ToString() + Constants.FieldDefinitionListCBracketStem;
                fieldvalueString = Constants.ParamStem;

                for (int i = 1; i <= (fieldCount - 1); i++)
                {
                    fieldListString += Constants.FieldDefinitionListStem + fieldList[i];
                    fieldNameString = fieldNameString + Constants.FieldNameListStem + fieldList[i].ToString() + Constants.FieldDefinitionListCBracketStem;
                    fieldvalueString = fieldvalueString + Constants.ParamListStem;
                }
            }
            #endregion Add each of the fieldList to the fieldListString and create the fieldvalueString

            #region Create the Table
            insertionListFields = fieldListString;

            writeInsertSQLString = string.Format(Constants.InsertIntoStemWithClosingCBracket, tableName, fieldNameString, fieldvalueString);

            // Table creation is committed in its own transaction before any insert transaction is
            // started.
            using (SQLiteTransaction createTableTransaction = sqlCNN.BeginTransaction())
            {
                using (SQLiteCommand cmd = sqlCNN.CreateCommand())
                {
                    cmd.CommandText = string.Format(Constants.CreateTableFormat, tableName, fieldListString);
                    cmd.ExecuteNonQuery();
                }

                createTableTransaction.Commit();
            }
            #endregion Create the Table

            #endregion Start

            // Parameters are created here with no values. StartWriting or ImportTextFile blanks
            // them before the first insert.
            inputFieldList = new List<SQLiteParameter>(fieldCount);

            for (int i = 0; i < fieldCount; i++)
                inputFieldList.Add(new SQLiteParameter());
        }

        #endregion FinaliseStructure
        #endregion Client DPS Methods


        #region Start Writing
        /// <summary>
        /// Needs FinaliseStructure first, and must be paired with EndWriting to commit. The
        /// transaction stays open between them.
        /// </summary>
        public void StartWriting(OperationLogger audit)
        {
            #region Start

            // Starts every parameter at "" so columns left unset by a short first record are not
            // null.
            foreach (SQLiteParameter parameter in inputFieldList)
                parameter.Value = "";

            Transaction = sqlCNN.BeginTransaction();

            sqlCmd = sqlCNN.CreateCommand();
            sqlCmd.CommandText = writeInsertSQLString;

            foreach (SQLiteParameter parameter in inputFieldList)
                sqlCmd.Parameters.Add(parameter);

            #endregion Start
        }
        #endregion Start Writing


        #region Write 

        /// <summary>
        /// Requires AddClientDpsTable. Missing trailing values become "" and extra values beyond
        /// the column count are ignored.
        /// </summary>
        public void WriteClientRecord(List<string> record)
        {
            #region Try
            try
            {
                for (int j = 0; j <= (clientFieldList.Count - 1); j++)
                {
                    if (j < record.Count)
                    {
                        clientFieldList[j].Value = record[j];
                    }
                    else
                    {
                        clientFieldList[j].Value = "";
                    }
                }
                
                clientInsertCmd.ExecuteNonQuery();
            }
            #endregion Try

            #region Catch
            catch (Exception e)
            {
                Close();
                throw new Exception("Error Writing Client Record: ", e);
            }
            #endregion Catch         
        }

        public void Write(List<string> record)
        {
            #region Try
            try
            {
                // Pads short records, e.g. three columns and record ["a"] give "a", "", "". Values
                // past the last column are dropped.
                for (int j = 0; j <= (inputFieldList.Count - 1); j++)
                {
                    if (j < record.Count)
                    {
                        inputFieldList[j].Value = record[j];
                    }
                    else
                    {
                        inputFieldList[j].Value = "";
                    }
                }
                sqlCmd.ExecuteNonQuery();
            }
            #endregion Try

            #region Catch
            catch (Exception e)
            {
                Close();
                throw new Exception("Error Writing CSV Record: " , e);
            }
            #endregion Catch         
        }

        #endregion Write

        #region End Writing
        public void EndWriting(OperationLogger audit)
        {
            #region Try
            // Commits every Write since StartWriting in one step.
            try {  Transaction.Commit(); }
            #endregion Try

            #region Catch
            catch (Exception e) 
            {
                Close();
                throw new Exception("Error Ending Writing Client File Record : ", e);
            }
            #endregion Catch
        }
        #endregion End Writing


        #region ImportTextFile
        /// <summary>
        /// Bulk loader: needs FinaliseStructure first and runs its own transaction, independent of
        /// StartWriting and EndWriting.
        /// </summary>
        public void ImportTextFile(OperationLogger _audit, string fileName, FileDefinitionInput fileDefinition)
        {
            _audit.Write("Entering Import Text File");
            List<int> indexList;
            bool endOfFile;
            DataRecord readerRecord;

            TextReader tf = new TextReader(fileName, fileDefinition);

            try
            {
                _audit.Write("Setup code");

                #region Start
                _audit.Write(Constants.ImportCreatingMapping);

                // Maps each table column to its position in the file header, so file columns may
                // appear in any order.
                indexList = CreateMapping(tf.HeaderRecord);

                _audit.Write(Constants.ImportMappingCreated);

                // Columns with no header match are never assigned in the loop below, so they keep
                // this "" for every row.
                foreach (var p in inputFieldList)
                    p.Value = "";
                #endregion Start

                using (SQLiteTransaction transaction = sqlCNN.BeginTransaction())
                {
                    using (var cmd = sqlCNN.CreateCommand())
                    {
                        cmd.CommandText = writeInsertSQLString;

                        if (_audit != null)
                        {
                            _audit.Write("Create name table: \r\n" + cmd.CommandText);
                        }

                        foreach (var descriptor in inputFieldList)
                            cmd.Parameters.Add(descriptor);

                        int i = 1;

                        // Called with 1, which is not a multiple of 1024, so no progress callback
                        // fires here.
                        OnImportedRecord(this, new ProgressEventArgs(i));

                        endOfFile = false;

                        // When the file has a header, the first line read is that header and is
                        // skipped by reading again.
                        readerRecord = tf.ReadFirstLine();

                        if (fileDefinition.HasHeader)
                            readerRecord = tf.ReadLine();

                        // Each pass inserts the current record, then reads the next. A null read
                        // ends the loop after reporting the count i to finishedImporting.
                        while (!endOfFile)
                        {
                            if (i == 1)
                            {
                                if (_audit != null)
                                {
                                    _audit.Write("ClientTableInputString (1):");
                                }
                            }

                            try
                            {
                                for (int col = 0; col < fieldList.Count; col++)
                                {
                                    // Only mapped columns are overwritten, so a value from an
                                    // earlier row is never left behind in a mapped column.
                                    if (indexList[col] != -1)
                                        inputFieldList[col].Value = readerRecord.Fields[indexList[col]];
                                }

                                cmd.ExecuteNonQuery();

                                // Reports progress every 1024 rows, e.g. at 1024 and 2048.
                                // OnImportedRecord repeats the modulo check before calling the
                                // delegate.
                                if ((i % 1024) == 0) OnImportedRecord(this, new ProgressEventArgs(i));
                            }
                            catch (Exception e)
                            {
                                if (_audit != null)
                                {
                                    _audit.Write("Import to client fields failed:" + readerRecord);
                                }
                                // The exception leaves the using block without Commit, so the
                                // transaction is rolled back and none of this file's rows are
                                // kept. Unlike Write, the connection is not closed here.
                                throw new Exception("Error Importing Client Record: ", e);
                            }

                            readerRecord = tf.ReadLine();
                            endOfFile = readerRecord == null;
                            if (endOfFile)
                            {
                                if (finishedImporting != null)
                                {
                                    finishedImporting(i);
                                }
                            }

                            if (i == 1)
                            {
                                if (_audit != null)
                                {
                                    _audit.Write("ClientTableInputString (2):");
                                }
                            }

                            i = (i + 1);
                        }
                    }

                    // All rows from the file are committed together only after the whole file has
                    // been read.
                    transaction.Commit();
                }

                return;
            }
            finally
            {
                // Releases the text reader on both success and failure.
                tf.Dispose();
            }
        }
        #endregion ImportTextFile


        #region Dispose
        /// <summary>
        /// Safe to call more than once because each field is nulled after disposal. ClearAllPools
        /// then empties the SQLite provider's connection pools.
        /// </summary>
        public void Close()
        {
            if (sqlCmd != null) sqlCmd.Dispose();
            sqlCmd = null;

            if (Transaction != null) Transaction.Dispose();
            Transaction = null;

            if (sqlCNN != null)
            {
                sqlCNN.Close();
                sqlCNN.Dispose();
            }
            sqlCNN = null;

            SQLiteConnection.ClearAllPools();
            GC.Collect();
        }

        /// <summary>
        /// Must only follow Sort, since it dereferences the reader, command and connection without
        /// null checks.
        /// </summary>
        public void DisposeSort()
        {
            sortReader.Close();
            sortReader.Dispose();
            sortReader = null;

            sortCmd.Dispose();
            sortCmd = null;

            sortCNN.Close();
            sortCNN = null;

            SQLiteConnection.ClearAllPools();
            GC.Collect();
        }
        #endregion Dispose


        #region Sort
        /// <summary>
        /// Returns a reader left open on sortCNN. The caller reads it and then calls DisposeSort to
        /// release it.
        /// </summary>
        public SQLiteDataReader Sort(string inputFilename, string orderBy)
        {
            sortCNN = new SQLiteConnection(Constants.SortDataSource + inputFilename);
            sortCNN.Open();

            sortCmd = sortCNN.CreateCommand();
            // The statement is the select stem, tableName, the order-by stem and orderBy joined as
            // text.
            sortCmd.CommandText = Constants.SelectAllFromStem + tableName + Constants.OrderByStem + orderBy;

            sortReader = sortCmd.ExecuteReader();

            return sortReader;
        }
        #endregion Sort


        #region Progress
        private void OnImportedRecord(object sender, ProgressEventArgs e)
        {
            if (importedRecord != null)
            {
                // Only multiples of 1024 reach importedRecord, whatever count the caller passes.
                if ((e.processed % 1024) == 0)
                    importedRecord(e.processed);
            }
        }
        #endregion Progress


        #region AppendField
        /// <summary>
        /// Unlike MergeFields, the name is neither lower-cased nor checked for duplicates.
        /// </summary>
        public void AppendField(string fieldName)
        {
            fieldList.Add(fieldName);
        }
        #endregion AppendField


        #region SortTable
        /// <summary>
        /// Runs four statements in order on one connection with no transaction: create from
        /// fieldCreationList, insert formatted with fieldList, inputTable and orderBy, drop, then
        /// rename. The insert must come before the drop because it names inputTable. If any
        /// statement throws, the earlier ones stay applied and sortCNN is left open.
        /// </summary>
        public void SortTable(string inputFilename, string inputTable, string fieldCreationList, string fieldList, string orderBy)
        {
            sortCNN = new SQLiteConnection(string.Format(Constants.PasswordDataSourceFormat, inputFilename, CIPWriter.Password));
            sortCNN.Open();

            SQLiteCommand createCmd = sortCNN.CreateCommand();
            createCmd.CommandText = Constants.SortTableCreateStem + fieldCreationList;
            createCmd.ExecuteNonQuery();

            SQLiteCommand insertCmd = sortCNN.CreateCommand();
            insertCmd.CommandText = string.Format(Constants.SortTableInsertFormat, fieldList, inputTable, orderBy);
            insertCmd.ExecuteNonQuery();

            SQLiteCommand dropCmd = sortCNN.CreateCommand();
            dropCmd.CommandText = Constants.SortTableDropStem + inputTable;
            dropCmd.ExecuteNonQuery();

            SQLiteCommand renameCmd = sortCNN.CreateCommand();
            renameCmd.CommandText = Constants.SortTableRenameStem + inputTable;
            renameCmd.ExecuteNonQuery();

            createCmd.Dispose();
            insertCmd.Dispose();
            dropCmd.Dispose();
            renameCmd.Dispose();

            sortCNN.Close();
        }

        /// <summary>
        /// Calls SortTable with the table, columns and ordering fixed by the NameCIP constants.
        /// </summary>
        public void SortNameCIPTable(string inputFilename)
        {
            string fieldCreationList = Constants.NameCIPFieldCreationList;
            string fieldList = Constants.NameCIPFieldList;
            string inputTable = Constants.NameCIPTable;
            string orderBy = Constants.NameCIPOrderBy;

            SortTable(inputFilename, inputTable, fieldCreationList, fieldList, orderBy);
        }
        #endregion SortTable


        #region MergeTables
        /// <summary>
        /// Reassigns sqlCNN to a new connection on MergeDataSource + databaseName. The connection
        /// is closed at the end but the field is not nulled.
        /// </summary>
        public void MergeTables()
        {
            sqlCNN = new SQLiteConnection(Constants.MergeDataSource + databaseName);

            SQLiteCommand cmd = sqlCNN.CreateCommand();

            sqlCNN.Open();

            // If the first statement throws for any reason, the fallback statement runs instead. A
            // failure in the fallback propagates.
            try
            {
                cmd.CommandText = Constants.MergeTablesFirstStatement;
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                cmd.CommandText = Constants.MergeTablesFallbackStatement;
                cmd.ExecuteNonQuery();
            }

            cmd.CommandText = Constants.MergeTablesStatement;
            cmd.ExecuteNonQuery();

            // The statement built from tableName and OutputKeyField may fail, e.g. when
            // AddClientDpsTable was never called. Any failure is ignored and the merge continues.
            try
            {
                cmd.CommandText = Constants.MergeClientTableStem + tableName + Constants.MergeClientTableMid + OutputKeyField;
                cmd.ExecuteNonQuery();
            }
            catch
            {
            }

            cmd.Dispose();

            sqlCNN.Close();
        }
        #endregion MergeTables
    } // SQLiteWriter
}
