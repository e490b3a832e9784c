/*
 * Loads fixed-width record files into SQLite tables, copies address rows from one SQLite table
 * into a styled output table, and builds grouped lookup indexes from a source database. The two
 * import methods stream rows from FixedLengthReader or MultiFixedLengthReader into reusable
 * parameterized insert commands inside one transaction per import. Constraint violations are
 * dropped and the running record count is taken back. CreateInterimPAFBurst reads source rows,
 * turns each into a BurstAddress and hands it to BurstCreateInterimPAF or its extended form,
 * either directly or through a thread-pool queue. CreateMultiIndex collects the IDs of consecutive
 * rows sharing a key into an IDList and writes one row per group. Progress flows through UpdateNDI
 * to the static UpdateMethod, and thisLock serializes writes through a shared command.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Data.SQLite;
using System.Threading;

using SydaVan;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Threading;

namespace SydaVan.Core.PAF.Import
{
    /// <summary>
    /// Every member is static, so UpdateMethod and thisLock are shared by all callers in the
    /// process. Two imports running at the same time report to whichever callback
    /// CreateInterimPAFBurst stored last.
    /// </summary>
    public static class SQLiteManager
    {
        /// <summary>
        /// Rewrites the text of the phonetic source field before ImportRMToSQLlite hands it to
        /// DoubleMetaphone. DoNothing is the identity version used when the caller supplies none.
        /// </summary>
        public delegate string PreProcessPhonetic(string Input);
        /// <summary>
        /// Progress callback that takes a message and a running count. UpdateNDI calls it through
        /// UpdateMethod, and CreateInterimPAFBurst also calls its own argument directly.
        /// </summary>
        public delegate void Update(string msg, int record);

        /// <summary>
        /// Taken by both Burst writer methods around binding and executing. Queued work items on
        /// pool threads share one SQLiteCommand, so without the lock two rows could mix their
        /// parameter values or execute at the same moment.
        /// </summary>
        public static Object thisLock = new Object();

        /// <summary>
        /// Read by UpdateNDI. Only the connection overload of CreateInterimPAFBurst assigns it, and
        /// it does so on every call, even with null. A later call without a callback therefore
        /// silences progress from the import and index methods too.
        /// </summary>
        public static SQLiteManager.Update UpdateMethod = null;

        /// <summary>
        /// A hyphen in a thoroughfare or town makes BurstCreateInterimPAF add the AddressSplitter
        /// parts as extra variants, and so extra rows.
        /// </summary>
        private static char[] MultipleSeparators = new char[] { '-' };

        /// <summary>
        /// Identity pre-processor: the phonetic text passes to DoubleMetaphone unchanged.
        /// </summary>
        public static string DoNothing(string input)
        {
            return input;
        }

        /// <summary>
        /// Opens a private connection for a single non-query statement and closes it again. The
        /// password is applied before Open, because the connection needs it at that point. The
        /// nested finally blocks dispose the command and then the connection even when the
        /// statement throws, and the exception still reaches the caller.
        /// </summary>
        public static void RunCmd(string SQLFilename, string SQLPassword, string cmd)
        {
            SQLiteConnection SQLconn = new SQLiteConnection("data source=" + SQLFilename, true);

            try
            {

                if (!String.IsNullOrEmpty(SQLPassword)) SQLconn.SetPassword(SQLPassword);

                SQLconn.Open();

                // Execute!

                SQLiteCommand CreateCommand = new SQLiteCommand(cmd, SQLconn);
                // The inner try lets the command be disposed before the outer finally disposes the
                // connection.
                try
                {
                    CreateCommand.ExecuteNonQuery();
                }
                finally
                {
                    if (CreateCommand != null) CreateCommand.Dispose();
                }

                SQLconn.Close();
            }
            finally
            {
                if (SQLconn != null) SQLconn.Dispose();
            }
        }


        /// <summary>
        /// The connection must already be open. The statement runs on it as given, so it sees any
        /// transaction already open on that connection. The command is disposed whether or not
        /// execution succeeds, and any exception propagates.
        /// </summary>
        public static void RunCmd(SQLiteConnection SQLconn, string cmd)
        {
            SQLiteCommand cmds = new SQLiteCommand(cmd, SQLconn);
            try
            {
                cmds.ExecuteNonQuery();
            }
            finally
            {
                if (cmds != null) cmds.Dispose();
            }
        }

        /// <summary>
        /// The database at the path copied into memory: the tables and indexes named, or all of them.
        /// </summary>
        internal static SQLiteConnection Open(string path, string[] tables, string[] indexes) => SydaVan.Core.Indexes.SQLLite.Engine.MoveDBToMemory(path, tables, indexes);

        /// <summary>
        /// Returns the first column of the first result row, or null when the statement returns no
        /// rows. The command is disposed before the value reaches the caller.
        /// </summary>
        public static object RunScaler(SQLiteConnection SQLconn, string cmd)
        {
            SQLiteCommand cmds = new SQLiteCommand(cmd, SQLconn);
            try
            {
                return cmds.ExecuteScalar();
            }
            finally
            {
                if (cmds != null) cmds.Dispose();
            }
        }





        /// <summary>
        /// Same import with no phonetic pre-processing: DoNothing is passed as the pre-processor.
        /// </summary>
        public static void ImportRMToSQLlite(string RMFilename, string Map,
            string SQLFilename, string SQLPassword, string SQLCreateTable, string SQLInsert, string TableName, string PreProcessingCommand, string PostProcessingCommands,
            int? IDField, int csvStartField, int numberOfFields, int numberOfParams, int? PhoneticStarts, int PhoneticField, bool uniqueInsertsOnly = false)
        {
            SQLiteManager.ImportRMToSQLlite(RMFilename, Map,
                SQLFilename, SQLPassword, SQLCreateTable, SQLInsert, TableName, PreProcessingCommand, PostProcessingCommands,
                IDField, csvStartField, numberOfFields, numberOfParams, PhoneticStarts, PhoneticField,
                new SQLiteManager.PreProcessPhonetic(SQLiteManager.DoNothing), uniqueInsertsOnly);
        }
        public static void ImportRMToSQLlite(string RMFilename, string Map,
            string SQLFilename, string SQLPassword, string SQLCreateTable, string SQLInsert, string TableName, string PreProcessingCommand, string PostProcessingCommands,
            int? IDField, int csvStartField, int numberOfFields, int numberOfParams, int? PhoneticStarts, int PhoneticField, PreProcessPhonetic preProcessPhoneticFunction, bool uniqueInsertsOnly = false)
        {
            // Counts stored rows and also supplies the ID value, starting at 1. Every path that
            // does not store a row subtracts it again, so the IDs stay consecutive.
            int records = 0;
            // Reads the file as Windows code page 1252 text, laid out by Map.
            FixedLengthReader Bulk = new FixedLengthReader(RMFilename, Map, Encoding.GetEncoding(1252));

            SQLiteConnection sRetVal = new SQLiteConnection("data source=" + SQLFilename, true);
            try
            {
                // Applied before Open, because the key has to be in place when the file is opened.
                if (!String.IsNullOrEmpty(SQLPassword)) sRetVal.SetPassword(SQLPassword);

                // Every statement in this method, including the pre-processing, create and
                // post-processing statements, runs on this one connection.
                sRetVal.Open();

                // SQLite stops waiting for writes to reach the disk. This speeds up the bulk load,
                // but a power loss or OS crash during the import can leave the file damaged.
                RunCmd(sRetVal, "PRAGMA synchronous = OFF");

                // Execute Pre-processing first...
                if (!String.IsNullOrEmpty(PreProcessingCommand)) RunCmd(sRetVal, PreProcessingCommand);

                // Execute Create table command (if needed)
                if (!String.IsNullOrEmpty(SQLCreateTable)) RunCmd(sRetVal, SQLCreateTable);

                // Create Transaction
                SQLiteTransaction sTrans = sRetVal.BeginTransaction();
                // All inserts and the post-processing run inside this transaction. If anything
                // throws before Commit, disposing the uncommitted transaction rolls back every row
                // from this import, although the pre-processing and create statements stay in
                // effect.
                try
                {
                    // One command is prepared for the whole file and re-run for each line with new
                    // parameter values.
                    SQLiteCommand cmd = new SQLiteCommand(SQLInsert, sRetVal);
                    try
                    {
                        // The parameters persist across lines. A parameter that is not reassigned
                        // for a line keeps the previous line's value; before the first assignment
                        // that value is null. For example, numberOfParams = 3 creates @Param0,
                        // @Param1 and @Param2.
                        SQLiteParameter[] Params = new SQLiteParameter[numberOfParams];
                        for (int i = 0; i < numberOfParams; i++)
                        {
                            Params[i] = new SQLiteParameter("@Param" + System.Convert.ToString(i));
                            cmd.Parameters.Add(Params[i]);
                        }

                        // The starting value for the duplicate check comes from the string table.
                        // With uniqueInsertsOnly set, the first line is dropped only if its
                        // phonetic text equals that value.
                        string lastPhonetic = StringTable.Lookup(7895);

                        // Load the RM Data
                        while (!Bulk.EndOfFile)
                        {
                            // A null line from the reader is skipped completely, including the
                            // progress check.
                            List<Field> CurrentLine = Bulk.GetFields();

                            if (CurrentLine != null)
                            {
                                // A line of record type "25" carries metadata, not data. Its
                                // fields are looked up by name, and the continue below keeps it
                                // out of the insert and the record count.
                                if (CurrentLine[0].Name == "25")
                                {
                                    string metaDataMarker = ReadField(CurrentLine, StringTable.Lookup(7924));
                                    string metaDataCreated = ReadField(CurrentLine, StringTable.Lookup(7931));
                                    string metaDataSource = ReadField(CurrentLine, StringTable.Lookup(7811));

                                    // A marker field leads to NullCheckInsert with the created
                                    // value, and a source field leads to AddMetadata. A line can
                                    // trigger both, one, or neither.
                                    if (metaDataMarker != null)
                                    {
                                        NullCheckInsert(sRetVal, TableName, metaDataCreated);
                                    }
                                    if (metaDataSource != null)
                                    {
                                        AddMetadata(sRetVal, TableName, metaDataSource);
                                    }

                                    continue; // Don't insert into DB
                                }

                                // csvPos walks the reader fields separately from the parameter
                                // index, because placeholder fields use up a field without using
                                // up a parameter.
                                int csvPos = csvStartField;
                                bool cmdInsert = true;
                                // Only adjacent duplicates are caught, because the comparison is
                                // with the last inserted line only. Phonetic texts A, A, B, A
                                // insert A, B, A.
                                if (uniqueInsertsOnly) cmdInsert = CurrentLine[PhoneticField].AsString != lastPhonetic;
                                if (cmdInsert)
                                {

                                    // The count rises before binding, so the first stored row gets
                                    // ID 1.
                                    lastPhonetic = CurrentLine[PhoneticField].AsString;
                                    records++;
                                    // Bind the values
                                    for (int fld = 0; fld < numberOfParams; ++fld)
                                    {
                                        // IDField is a nullable int. When it is null, this
                                        // comparison is false for every fld.
                                        if (IDField == fld)
                                        {
                                            (Params[fld]).Value = records;
                                        }
                                        else if (PhoneticStarts.HasValue && fld == PhoneticStarts.Value)
                                        {
                                            // An empty or missing source value becomes NULL.
                                            // Otherwise the parameter gets the DoubleMetaphone
                                            // primary key of the pre-processed text.
                                            string checkNull = CurrentLine[PhoneticField].AsString;
                                            if (String.IsNullOrEmpty(checkNull))
                                            {
                                                (Params[fld]).Value = null;
                                            }
                                            else
                                            {
                                                var dm = new DoubleMetaphone(preProcessPhoneticFunction(CurrentLine[PhoneticField].AsString));

                                                (Params[fld]).Value = dm.PrimaryKey;
                                            }
                                            // Binding ends at the phonetic parameter. Any
                                            // parameters after it keep the values they already
                                            // had.
                                            break;
                                        }
                                        else
                                        {
                                            // A reader field named "null" is a placeholder. fld--
                                            // makes the same parameter take the next field while
                                            // csvPos still advances. Example: the fields x, null,
                                            // y feeding @Param0 and @Param1 give @Param0 = x and
                                            // @Param1 = y.
                                            if (CurrentLine[csvPos].Name != "null")
                                            {
                                                (Params[fld]).Value = CurrentLine[csvPos].AsString;
                                            }
                                            else
                                            {
                                                fld--;
                                            }
                                            csvPos++;
                                        }
                                    }

                                    // Without uniqueInsertsOnly every line is inserted. With it, a
                                    // line whose phonetic text is null is inserted only when it is
                                    // the first counted row. Any other skipped line takes the
                                    // count back at the else branch.
                                    if (!uniqueInsertsOnly || CurrentLine[PhoneticField].AsString != null || (CurrentLine[PhoneticField].AsString == null && uniqueInsertsOnly && records == 1))
                                    {
                                        try
                                        {
                                            cmd.ExecuteNonQuery();
                                        }
                                        catch (System.Data.SQLite.SQLiteException sqlErr)
                                        {
                                            // A constraint violation, such as a duplicate key,
                                            // drops only that row and takes its count back. Any
                                            // other SQLite error is rethrown, which ends the
                                            // import and rolls the transaction back.
                                            if (sqlErr.ErrorCode != (int)SQLiteErrorCode.Constraint)
                                            {
                                                throw sqlErr;
                                            }
                                            else
                                            {
                                                --records;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        --records;
                                    }
                                }

                                // Runs for every non-null line, stored or not. Because a skipped
                                // line leaves records unchanged, a value such as 10000 can be
                                // reported several times. Lines read before the first insert
                                // report 0.
                                if (records % 10000 == 0)
                                    UpdateNDI("Importing entry", records);
                            }
                        }
                    }
                    finally
                    {
                        // The insert command is released before post-processing, which then runs
                        // on the same connection inside the still-open transaction.
                        if (cmd != null) cmd.Dispose();
                    }


                    // Execute post-processing
                    if (!String.IsNullOrEmpty(PostProcessingCommands))
                        RunCmd(sRetVal, PostProcessingCommands);

                    // Committing after post-processing makes the post-processing statements part
                    // of the same all-or-nothing unit as the inserts.
                    sTrans.Commit();
                }
                finally
                {
                    if (sTrans != null) sTrans.Dispose();
                }

                // Done         
                sRetVal.Close();
            }
            finally
            {
                if (sRetVal != null) { sRetVal.Dispose(); }
            }
        }
        /// <summary>
        /// Imports a file that mixes five record layouts. Each line is routed by its entry number
        /// to one of five fixed insert statements, and the running count is bound as the first
        /// parameter of each.
        /// </summary>
        public static void ImportAliasToSQLlite(string AliasFilename, string Map,
            string SQLFilename, string SQLPassword, string PreProcessingCommand, string PostProcessingCommands)
        {
            // Metadata lines of type "25" are recorded against this table name, whatever layout
            // they come from.
            string cTable = "PheApos";
            // The array order sets the entry index: 0 PheApos, 1 TfarAlias, 2 TownAlias, 3
            // PostAlias, 4 PheAlias. The parameter names of each command are parsed from the text
            // after VALUES, so editing a statement here also changes its binding.
            string[] SQLInsert = new string[]
                {
                    "INSERT INTO PheApos (PostCodeKey, PeoplePhonetic) VALUES (@PostCodeKey,@PeoplePhonetic)",
                    "INSERT INTO TfarAlias (TransAliasID, TransAliasVar, TransactionID) VALUES (@TransAliasID, @TransAliasVar, @TransactionID)",
                    "INSERT INTO TownAlias (TownAliasID, TownAliasVar, TownID) VALUES (@TownAliasID, @TownAliasVar, @TownID)",
                    "INSERT INTO PostAlias (PostAliasID, PostAliasVar, PostCodeKey) VALUES (@PostAliasID, @PostAliasVar, @PostCodeKey)",
                    "INSERT INTO PheAlias (PostCodeKey, PeoplePhonetic) VALUES (@PostCodeKey,@PeoplePhonetic)"
                };
            // This MetaData row is inserted before the transaction opens, on every run, so it
            // stays even if the import later fails.
            string regenCoords = "INSERT INTO MetaData(Data_Created, Data_Source) VALUES ('','REGENCOORDS')";
            // Read from the string table now and run only after the commit, outside the
            // transaction.
            string finalCommand = StringTable.Lookup(59050);
            int records = 0;

            // The reader is built with five layouts from Map, matching the five insert statements.
            MultiFixedLengthReader Bulk = new MultiFixedLengthReader(AliasFilename, Map, 5, Encoding.GetEncoding(1252));

            // Create connection
            SQLiteConnection sRetVal = new SQLiteConnection("data source=" + SQLFilename, true);
            try
            {
                if (!String.IsNullOrEmpty(SQLPassword)) sRetVal.SetPassword(SQLPassword);

                sRetVal.Open();

                // The five commands are created inside the transaction's try and disposed only
                // after the load loop completes.
                SQLiteCommand[] createCommand = new SQLiteCommand[5];

                // As in ImportRMToSQLlite, disk syncs are turned off for speed, at the same risk
                // if power or the OS fails.
                RunCmd(sRetVal, "PRAGMA synchronous = OFF");

                if (!String.IsNullOrEmpty(PreProcessingCommand))
                    RunCmd(sRetVal, PreProcessingCommand);
                // regenCoords is a non-empty literal, so this test is always true.
                if (!String.IsNullOrEmpty(regenCoords))
                    RunCmd(sRetVal, regenCoords);

                // Create Transaction
                SQLiteTransaction sTrans = sRetVal.BeginTransaction();
                try
                {
                    // Each command gets parameters named exactly as its VALUES list spells them.
                    for (int i = 0; i < 5; i++)
                    {
                        createCommand[i] = new SQLiteCommand(SQLInsert[i], sRetVal);

                        int numberOfParams = 0;
                        string[] paramNames = null;
                        try
                        {
                            // The parameter names are read from the list after " VALUES ". Any
                            // parse failure is reported as a corrupt definition.
                            string[] fieldList = SQLInsert[i].Split(new string[] { " VALUES " }, StringSplitOptions.RemoveEmptyEntries);

                            // For TownAlias, fieldList[1] is "(@TownAliasID, @TownAliasVar,
                            // @TownID)". Trimming spaces and brackets and splitting on commas
                            // gives "@TownAliasID", " @TownAliasVar" and " @TownID". The spaces
                            // are trimmed off when the parameters are created.
                            paramNames = fieldList[1].Trim(' ', '(', ')').Split(',');
                            numberOfParams = paramNames.Length;
                        }
                        catch
                        {
                            // A statement with no " VALUES " part splits into one piece, so
                            // fieldList[1] throws, and that surfaces here as a corrupt definition.
                            throw new Exception("Import XML or Create XML is corrupt");
                        }

                        SQLiteParameter[] Params = new SQLiteParameter[numberOfParams];
                        for (int j = 0; j < numberOfParams; j++)
                        {
                            Params[j] = new SQLiteParameter(paramNames[j].Trim());
                            createCommand[i].Parameters.Add(Params[j]);
                        }
                    }

                    // Load the RM Data
                    while (!Bulk.EndOfFile)
                    {
                        // Subtracting 49 turns the reader's entry value into an index into
                        // createCommand. Only results 0 to 4 have a command.
                        int cEntry = Bulk.GetCurrentEntry() - 49;

                        // Reads the current line using the layout for that entry.
                        List<Field> CurrentMultiLine = Bulk.GetFields(cEntry);

                        if (CurrentMultiLine != null)
                        {
                            // Metadata lines are handled as in ImportRMToSQLlite but without a
                            // continue. The else branch is what keeps them out of the inserts and
                            // the count.
                            if (CurrentMultiLine[0].Name == "25")
                            {
                                string metaDataMarker = ReadField(CurrentMultiLine, StringTable.Lookup(63878));
                                string metaDataCreated = ReadField(CurrentMultiLine, StringTable.Lookup(63893));
                                string metaDataSource = ReadField(CurrentMultiLine, StringTable.Lookup(63901));

                                if (metaDataMarker != null)
                                    NullCheckInsert(sRetVal, cTable, metaDataCreated);
                                if (metaDataSource != null)
                                    AddMetadata(sRetVal, cTable, metaDataSource);
                            }
                            else
                            {
                                // The first parameter takes the running record count. Data fields
                                // then bind by position from the second onwards.
                                createCommand[cEntry].Parameters[0].Value = records;

                                // Data parameters start at index 1 because parameter 0 holds the
                                // count. Fields with either of the two string-table names are
                                // skipped, and the rest fill the parameters in field order.
                                int paramNo = 1;
                                foreach (Field field in CurrentMultiLine)
                                {
                                    if (field.Name != StringTable.Lookup(63916) && field.Name != StringTable.Lookup(63927))
                                    {
                                        createCommand[cEntry].Parameters[paramNo].Value = field.AsString;
                                        paramNo++;
                                    }
                                }

                                // Each of entries 0 to 3 takes its phonetic from one fixed
                                // position in the field list, counted before any fields are
                                // skipped. Entry 4 gets none, so phonetic stays null.
                                string phonetic = null;
                                switch (cEntry)
                                {
                                    case 0:
                                        // A missing value is encoded as "" so that DoubleMetaphone
                                        // is never given null.
                                        phonetic = new DoubleMetaphone(CurrentMultiLine[4].AsString ?? "").ToString();
                                        break;
                                    case 1:
                                        phonetic = new DoubleMetaphone(CurrentMultiLine[1].AsString ?? "").ToString();
                                        break;
                                    case 2:
                                        phonetic = new DoubleMetaphone(CurrentMultiLine[6].AsString ?? "").ToString();
                                        break;
                                    case 3:
                                        phonetic = new DoubleMetaphone(CurrentMultiLine[2].AsString ?? "").ToString();
                                        break;
                                }

                                // The phonetic goes into the parameter after the last data field.
                                // Each layout for entries 0 to 3 must leave exactly one such
                                // parameter free.
                                if (cEntry != 4)
                                    createCommand[cEntry].Parameters[paramNo].Value = phonetic;

                                try
                                {
                                    // The count advances before the insert and is taken back if
                                    // the row is rejected.
                                    records++;
                                    // The value bound as parameter 0 is the count before this
                                    // increment, so the first stored row gets 0. After a rejected
                                    // row, the next row reuses the same number.
                                    createCommand[cEntry].ExecuteNonQuery();
                                }
                                catch (System.Data.SQLite.SQLiteException sqlErr)
                                {
                                    // Constraint violations drop only the row. Any other error is
                                    // rethrown, which leaves the transaction uncommitted so it
                                    // rolls back.
                                    if (sqlErr.ErrorCode != (int)SQLiteErrorCode.Constraint)
                                    {
                                        throw sqlErr;
                                    }
                                    // On a constraint violation the row is skipped and the count
                                    // is taken back.
                                    records--;
                                }

                                // Checked after every data line. A rejected row leaves the count
                                // unchanged, so the same multiple of 10000, including 0, can be
                                // reported again.
                                if (records % 10000 == 0)
                                    UpdateNDI("Importing entry", records);
                            }
                        }
                    }

                    for (int ae = 0; ae < 5; ae++)
                    {
                        createCommand[ae].Dispose();
                    }

                    // Execute post-processing
                    if (!String.IsNullOrEmpty(PostProcessingCommands))
                        RunCmd(sRetVal, PostProcessingCommands);

                    // The inserts and the post-processing commit together. finalCommand runs
                    // afterwards as its own statement.
                    sTrans.Commit();
                }
                finally
                {
                    if (sTrans != null) sTrans.Dispose();
                }

                // Done
                RunCmd(sRetVal, finalCommand);
                sRetVal.Close();
            }
            finally
            {
                if (sRetVal != null) { sRetVal.Dispose(); }
            }
        }
        /// <summary>
        /// Formats two string-table statements with the table name and the escaped value. Any
        /// exception from the first statement is discarded, so the second one runs in every case. A
        /// failure in the second propagates and stops the import.
        /// </summary>
        private static void NullCheckInsert(SQLiteConnection SQLconn, string TableName, string a)
        {
            try
            {
                // Escaping lets the value sit inside a quoted SQL literal in the formatted text.
                RunCmd(SQLconn, String.Format(StringTable.Lookup(63828), TableName, EscapeLiteral(a)));
            }
            catch
            {
            }
            RunCmd(SQLconn, String.Format(StringTable.Lookup(63753), TableName, EscapeLiteral(a)));
        }

        /// <summary>
        /// Writes one statement from the string table, built from the table name and the escaped
        /// source value.
        /// </summary>
        private static void AddMetadata(SQLiteConnection outdb, string TableName, string coords)
        {
            RunCmd(outdb, String.Format(StringTable.Lookup(64245), TableName, EscapeLiteral(coords)));
        }

        /// <summary>
        /// Doubles each single quote so that the text fits inside a SQL string literal, for example
        /// O'Neil becomes O''Neil. Null stays null, and String.Format then inserts nothing in its
        /// place.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the text of the first field with the given name. It returns null when the row is
        /// null, no field matches, or the lookup throws.
        /// </summary>
        private static string ReadField(List<Field> Row, string FieldName)
        {
            if (Row == null) return null;

            try
            {
                Field fRetVal = Row.Find(i => i.Name == FieldName);
                return (fRetVal != null ? fRetVal.AsString : null);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Copies every row of indata into outsql within one transaction, binding values as Param0,
        /// Param1 and so on by column index. numericFields must list column indexes in ascending
        /// order, because fPos only moves forward when it finds a match. With {1,3}, columns 1 and
        /// 3 are compressed. With {3,1}, column 1 is never matched, and only column 3 is
        /// compressed.
        /// </summary>
        private static void Bind_NumericParameters(SQLiteDataReader indata, string outsql, SQLiteConnection conn, params int[] numericFields)
        {
            SQLiteCommand command = new SQLiteCommand(outsql, conn);
            try
            {
                SQLiteTransaction transaction = conn.BeginTransaction();
                try
                {
                    while (indata.Read()) // next row
                    {
                        int fPos = 0;
                        for (int field = 0; field < indata.FieldCount; field++)
                        {
                            bool numericField = (fPos < numericFields.Length && field == numericFields[fPos]);
                            if (numericField)
                            {
                                // The column's declared type chooses the CompressedString width: 4
                                // when it matches the string-table name, 6 otherwise.
                                if (indata.GetDataTypeName(field) == StringTable.Lookup(64179))
                                    command.Parameters.AddWithValue("Param" + field.ToString(), new CompressedString(indata[field].ToString(), 4).CompressedValues);
                                else
                                    command.Parameters.AddWithValue("Param" + field.ToString(), new CompressedString(indata[field].ToString(), 6).CompressedValues);
                                fPos++;
                            }
                            else
                            {
                                command.Parameters.AddWithValue("Param" + field.ToString(), indata[field]);
                            }
                        }

                        // Executes once per source row. The transaction is committed only after
                        // the reader is exhausted.
                        command.ExecuteNonQuery();
                    }

                    // Do once per input file...                
                    transaction.Commit();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                }
            }
            finally
            {
                if (command != null) command.Dispose();
            }
        }
        /// <summary>
        /// Opens the source and destination files with the same password and runs the whole copy in
        /// a single destination transaction. It passes no progress callback, so it also clears
        /// UpdateMethod.
        /// </summary>
        public static void CreateInterimPAFBurst(string SourceSQLFilename, string DestSQLFilename, string srcTable, string destTable, string SQLPassword, bool createIndexes, bool multiThread, string filter = null, bool fullDetails = false, bool deleteFile = true)
        {
            SQLiteConnection SourceSQLConnection = new SQLiteConnection("data source=" + SourceSQLFilename, true);
            try
            {
                if (!String.IsNullOrEmpty(SQLPassword)) SourceSQLConnection.SetPassword(SQLPassword);

                SourceSQLConnection.Open();

                // With deleteFile set, the destination starts empty. Otherwise the rows are added
                // to the existing file, where the create statement has to coexist with what is
                // already there.
                if (deleteFile && System.IO.File.Exists(DestSQLFilename))
                    System.IO.File.Delete(DestSQLFilename);
                SQLiteConnection DestSQLConnection = new SQLiteConnection("data source=" + DestSQLFilename, true);

                try
                {
                    if (!String.IsNullOrEmpty(SQLPassword)) DestSQLConnection.SetPassword(SQLPassword);

                    DestSQLConnection.Open();

                    // Create Transaction
                    SQLiteTransaction DestSQLTrans = DestSQLConnection.BeginTransaction();
                    try
                    {
                        CreateInterimPAFBurst(SourceSQLConnection, DestSQLConnection, srcTable, destTable, createIndexes, multiThread, filter, fullDetails, null);
                        // Commit is reached only if the copy returns normally. An exception,
                        // including one rethrown from a queued work item, disposes the transaction
                        // without committing.
                        DestSQLTrans.Commit();
                    }
                    finally
                    {
                        if (DestSQLTrans != null) DestSQLTrans.Dispose();
                    }

                    DestSQLConnection.Close();
                }
                finally
                {
                    if (DestSQLConnection != null) DestSQLConnection.Dispose();
                }

                SourceSQLConnection.Close();
            }
            finally
            {
                if (SourceSQLConnection != null) SourceSQLConnection.Dispose();
            }
        }

        /// <summary>
        /// The caller owns both connections and any transaction around them. The method selects
        /// rows from srcTable, optionally filtered, creates destTable, converts each source row
        /// into a styled address and writes it, then optionally runs the index statement.
        /// </summary>
        public static void CreateInterimPAFBurst(SQLiteConnection SourceSQLConnection, SQLiteConnection DestSQLConnection, 
            string srcTable, string destTable, bool createIndexes, bool multiThread, string filter = null, 
            bool fullDetails = false, Update updateMethod = null)
        {
            // Overwrites the shared callback, even with null, so UpdateNDI reports to this call's
            // caller from now on.
            UpdateMethod = updateMethod;

            // Queues work items in multi-thread mode. WaitOne later blocks until all of them have
            // finished.
            ThreadPoolWait waitHandle = new ThreadPoolWait(10000);

            string condition = "";

            // filter is placed into the SQL text as written. For example, "x = 1" becomes " WHERE
            // x = 1".
            if (!String.IsNullOrEmpty(filter))
                condition = " WHERE " + filter;


            // Set up Command Output Strings.
            SQLiteCommand SourceSQLCmd;
            SourceSQLCmd = new SQLiteCommand(String.Concat(new string[] {
                StringTable.Lookup(64039),
                srcTable,
                StringTable.Lookup(64055),
                condition,
                StringTable.Lookup(64050) }), SourceSQLConnection);

            // CommandTimeout is in seconds, so this allows a very long-running source query.
            SourceSQLCmd.CommandTimeout = 99999;
            Debug.WriteLine(StringTable.Lookup(64645));
            SQLiteDataReader SourceData = SourceSQLCmd.ExecuteReader();
            Debug.WriteLine(StringTable.Lookup(64764));

            // Prepare command
            SydaVan.Core.Burst.Address.Styling UKAddressStyling = new SydaVan.Core.Burst.Address.Styling(true);
            UKAddressStyling.SetDefaultStyle(false);

            // The create statement names destTable twice. fullDetails replaces it with a version
            // whose final part comes from a different string-table entry, matching the extended
            // insert.
            SQLiteCommand IndSQLCmd = new SQLiteCommand(String.Concat(new string[] {
                StringTable.Lookup(64455),
                destTable,
                StringTable.Lookup(64478),
                destTable,
                StringTable.Lookup(64495) }), DestSQLConnection);

            if (fullDetails)
            {
                IndSQLCmd = new SQLiteCommand(String.Concat(new string[] {
                    StringTable.Lookup(64455),
                    destTable,
                    StringTable.Lookup(64478),
                    destTable,
                    StringTable.Lookup(64660) }), DestSQLConnection);
            }
            // Executed immediately on the destination connection, before any row is read.
            IndSQLCmd.ExecuteNonQuery();

            // Time to create!
            SQLiteCommand SQLCmd = new SQLiteCommand(StringTable.Lookup(64550) + destTable + StringTable.Lookup(64566), DestSQLConnection);

            // The extended insert goes with BurstCreateInterimPAFExtended. Its parameter set
            // differs from the basic writer's.
            if (fullDetails)
            {
                SQLCmd = new SQLiteCommand(StringTable.Lookup(64550) + destTable + StringTable.Lookup(65503), DestSQLConnection);
            }

            Debug.WriteLine(StringTable.Lookup(61576));

            int count = 0;
            // Assigned inside queued work items and read after WaitOne, which is what carries a
            // pool-thread failure back to this thread.
            Exception importError = null;

            while (SourceData.Read())
            {
                // In single-thread mode, and always in full-details mode, rows are written directly
                // from the reader. In multi-thread mode each row is copied into an AddressRecord
                // first, because the reader moves on before the queued work runs.
                if (!multiThread || fullDetails)
                {
                    // The address is built straight from the current reader row, which is valid
                    // only until the next Read.
                    BurstAddress UnitAddress = new BurstAddress(SourceData, UKAddressStyling);

                    if (fullDetails)
                    {
                        // The ID column is parsed as Int32. A non-numeric value throws and ends
                        // the copy.
                        BurstCreateInterimPAFExtended(SQLCmd, Int32.Parse(SourceData[StringTable.Lookup(61598)].ToString()), UnitAddress);
                    }
                    else
                    {
                        // The ID and both coordinate columns are parsed as Int32 before the
                        // address is written.
                        BurstCreateInterimPAF(SQLCmd, Int32.Parse(SourceData[StringTable.Lookup(61598)].ToString()),
                            Int32.Parse(SourceData[StringTable.Lookup(61593)].ToString()),
                            Int32.Parse(SourceData[StringTable.Lookup(61613)].ToString()),
                            UnitAddress);
                    }
                }
                else
                {
                    // Holds the row's values for later, so the queued work does not depend on the
                    // reader position.
                    AddressRecord addressRecord = new AddressRecord(SourceData, UKAddressStyling);
                    PafAddressImporter importer = new PafAddressImporter(addressRecord, UKAddressStyling, Int32.Parse(SourceData[StringTable.Lookup(61598)].ToString()), SQLCmd);
                    // The callback is the same writer the direct path uses, so queued rows also
                    // take thisLock and write through the one shared SQLCmd.
                    importer.SetImportCallback(new PafAddressImporter.ImportCallback(BurstCreateInterimPAF));
                    waitHandle.QueueUserWorkItem(new WaitCallback(delegate(object state)
                    {
                        // A failed row is kept and thrown to the caller once the queue is done, as
                        // the direct path throws it; a throw on a pool thread would end the process.
                        try
                        {
                            importer.Run();
                        }
                        catch (Exception ex)
                        {
                            // When more than one work item fails, the stored error is whichever
                            // assignment happened last.
                            importError = ex;
                        }
                    }));
                }

                // The test uses count before the increment, so reports come after rows 1, 10001,
                // 20001 and so on, showing counts 1, 10001 and so on. pending is the number of
                // queued items still outstanding.
                if (count++ % 10000 == 0)
                {
                    if (updateMethod != null)
                    {
                        int pending = waitHandle.RemainingWorkItems;
                        updateMethod(StringTable.Lookup(61616) + pending.ToString() + StringTable.Lookup(61509), count);
                    }
                }
            }

            // The wait also runs in fullDetails mode, where nothing was queued, and then returns
            // without blocking on any work.
            if (multiThread)
            {
                Debug.WriteLine(StringTable.Lookup(61517));
                // Every queued row is written before the index statement runs or the caller
                // commits.
                waitHandle.WaitOne();
                if (importError != null)
                    throw importError;
            }

            // Runs after every row, including queued ones, has been written.
            if (createIndexes)
            {
                Debug.WriteLine(StringTable.Lookup(61539));
                RunCmd(DestSQLConnection, StringTable.Lookup(61564));
            }

            Debug.WriteLine(StringTable.Lookup(61482));
        }

        /// <summary>
        /// Expands a numeric range: "3-6" gives "3", "4", "5", "6". Input that is not a rising pair
        /// of integers is just split on hyphens. "6-3" gives "6", "3", "5-5" gives "5", "5", and
        /// "a-b" gives "a", "b".
        /// </summary>
        private static string[] ParseCSVRange(String input)
        {
            try
            {
                int[] ranges = Array.ConvertAll<string, int>(input.Split('-'),
                                                  delegate(string x)
                                                  {
                                                      return Int32.Parse(x);
                                                  });

                // Any count other than two numbers, for example "1-2-3", falls back to a plain
                // split.
                if (ranges.Length != 2) return input.Split('-');
                if (ranges[0] >= ranges[1]) return input.Split('-');

                String[] output = new String[ranges[1] - ranges[0] + 1];


                // we have found ranges
                int j = 0;
                for (int i = ranges[0]; i <= ranges[1]; i++)
                {
                    output[j++] = i.ToString();
                }

                return output;
            }
            catch
            {
                return input.Split('-');
            }
        }
        /// <summary>
        /// Writes one row for each pairing of a thoroughfare variant with a locality variant. The
        /// thoroughfare variants are TFare if it is non-empty, plus the split parts of
        /// DependentTFare when it contains a hyphen. The locality variants are Locality, Town, plus
        /// Town's split parts when it contains a hyphen. So TFare "High St" with Town "A-B" writes
        /// 1 × (2 + number of parts) rows.
        /// </summary>
        private static void BurstCreateInterimPAF(SQLiteCommand SQLCmd, int CurrentRecord, int fLatitude, int fLongitude, BurstAddress UnitAddress)
        {
            lock (thisLock)
            {
                List<string> tfares = new List<string>();
                if (!String.IsNullOrEmpty(UnitAddress.TFare))
                    tfares.Add(UnitAddress.TFare);

                if (!String.IsNullOrEmpty(UnitAddress.DependentTFare) && UnitAddress.DependentTFare.IndexOfAny(MultipleSeparators) > -1)
                    tfares.AddRange(AddressSplitter.Split(UnitAddress.DependentTFare, true));

                // With no thoroughfare at all, one empty variant still lets the address be written
                // once for each locality.
                if (tfares.Count == 0)
                    tfares.Add("");

                foreach (string tfare in tfares)
                {
                    List<string> localities = new List<string>();
                    string town = UnitAddress.Town;
                    // Locality is added even when empty. Such a variant is written with a null
                    // locality phonetic.
                    localities.Add(UnitAddress.Locality);
                    localities.Add(town);

                    if (!String.IsNullOrEmpty(town) && town.IndexOfAny(MultipleSeparators) > -1)
                        localities.AddRange(AddressSplitter.Split(town, true));

                    foreach (string locality in localities)
                    {
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62021), UnitAddress.PostCode);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62121), UnitAddress.Easting);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62047), tfare.ToUpper());
                        // Empty text becomes NULL. Otherwise the DoubleMetaphone text with leading
                        // zeros removed is stored. Only the locality's phonetic is bound, not its
                        // text.
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62076), String.IsNullOrEmpty(tfare) ? null : new DoubleMetaphone(tfare).ToString().TrimStart('0'));
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(61968), String.IsNullOrEmpty(UnitAddress.Organisation) ? null : UnitAddress.Organisation);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62407), String.IsNullOrEmpty(locality) ? null : new DoubleMetaphone(locality).ToString().TrimStart('0'));

                        // For more than one household, a fixed string-table value stands in for
                        // the building number. Otherwise leading zeros are trimmed: "0012" becomes
                        // "12", and "000" becomes "" rather than null.
                        if (UnitAddress.householdCount > 1)
                        {
                            SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62446), StringTable.Lookup(62338));
                        }
                        else
                        {
                            SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62446), String.IsNullOrEmpty(UnitAddress.BuildingNumber) ? null : UnitAddress.BuildingNumber.TrimStart('0'));
                        }

                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62359), UnitAddress.SubBuilding);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62391), UnitAddress.Building);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62300), String.IsNullOrEmpty(UnitAddress.POBox) ? null : UnitAddress.POBox);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62314), String.IsNullOrEmpty(UnitAddress.County) ? null : UnitAddress.County);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62229), String.IsNullOrEmpty(UnitAddress.Country) ? null : UnitAddress.Country);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62241), String.IsNullOrEmpty(UnitAddress.Region) ? null : UnitAddress.Region);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62265), UnitAddress.Northing);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62670), fLatitude);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62686), fLongitude);
                        SQLCmd.Parameters.AddWithValue(StringTable.Lookup(62674), CurrentRecord);

                        SQLCmd.ExecuteNonQuery();
                    }
                }
            }
        }
        /// <summary>
        /// Writes exactly one row per address, taking each element from UnitAddress.TownLocality,
        /// with no splitting or phonetic encoding. It holds thisLock for the same reason as
        /// BurstCreateInterimPAF.
        /// </summary>
        private static void BurstCreateInterimPAFExtended(SQLiteCommand SQLCmd, int CurrentRecord, BurstAddress UnitAddress)
        {
            lock (thisLock)
            {
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63125), UnitAddress.TownLocality(UKCountry.UKElement.Company, true));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63452), UnitAddress.TownLocality(UKCountry.UKElement.Department, true));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63363), UnitAddress.TownLocality(UKCountry.UKElement.Building, true));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63105), UnitAddress.TownLocality(UKCountry.UKElement.House, true));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63458), UnitAddress.TownLocality(UKCountry.UKElement.Flat, true));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63433), UnitAddress.TownLocality(UKCountry.UKElement.QualTFare, false));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63484), UnitAddress.TownLocality(UKCountry.UKSubElement.QualTFareIdentifier));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63426), UnitAddress.TownLocality(UKCountry.UKElement.TFare, false));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63212), UnitAddress.TownLocality(UKCountry.UKSubElement.TFareIdentifier));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63017), UnitAddress.TownLocality(UKCountry.UKElement.DDLocality, true));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63122), UnitAddress.TownLocality(UKCountry.UKElement.DLocality, true));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63119), UnitAddress.TownLocality(UKCountry.UKElement.Town, true));
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63033), UnitAddress.PostCode);
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63450), UnitAddress.Easting);
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63477), UnitAddress.Northing);
                SQLCmd.Parameters.AddWithValue(StringTable.Lookup(63037), CurrentRecord);

                SQLCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reports a message with a count of 0.
        /// </summary>
        private static void UpdateNDI(string a)
        {
            UpdateNDI(a, 0);
        }

        /// <summary>
        /// Writes the message and count to the debug output and then forwards them to UpdateMethod
        /// if one is set.
        /// </summary>
        private static void UpdateNDI(string a, int b)
        {
            Debug.WriteLine(a + StringTable.Lookup(51411) + b);
            if (UpdateMethod != null)
                UpdateMethod(a, b);
        }

        /// <summary>
        /// Maps each key column's text to the value column read as an int. Dictionary.Add throws on
        /// a repeated key, so the query must return each key only once.
        /// </summary>
        private static Dictionary<string, int> ConstructAliases(string SQLFilename, string SQLQuery, string KeyColumn, string ValueColumn)
        {
            Dictionary<string, int> fRetVal = new Dictionary<string, int>();

            SQLiteConnection cDB = new SQLiteConnection(StringTable.Lookup(51370) + SQLFilename + StringTable.Lookup(51273), true);
            cDB.Open();

            SQLiteCommand SQLCmd = new SQLiteCommand(SQLQuery, cDB);
            SQLiteDataReader drdr = SQLCmd.ExecuteReader();

            while (drdr.Read())
            {
                fRetVal.Add(drdr[KeyColumn].ToString(), (int)drdr[ValueColumn]);
            }

            return fRetVal;
        }

        /// <summary>
        /// Passes null for all four separate file names, so every index section goes into
        /// destSQLFile.
        /// </summary>
        public static void CreateMultiIndex(string memoryLUPsDB, string sourceSQLFile, string destSQLFile, string SQLPassword,
            bool overwrite = false, bool compress = false)
        {
            CreateMultiIndex(memoryLUPsDB, sourceSQLFile, destSQLFile, SQLPassword,
                null, null, null, null, overwrite, compress);
        }

        /// <summary>
        /// Writes up to four grouped indexes: postcode, town, thoroughfare and phrase. If
        /// destSQLFile is named, all four go into it. Otherwise each section writes to its own file
        /// and is skipped when that file name is empty. In each section, consecutive source rows
        /// with the same key become one row holding their IDs.
        /// </summary>
        public static void CreateMultiIndex(string memoryLUPsDB, string sourceSQLFile, string destSQLFile, string SQLPassword,
            string postCodeFile, string tfareFile, string townFile, string phrasesFile, bool overwrite = false, bool compress = false)
        {
            const string key = "data source=";

            // The alias comes from the string table and is placed into every source query below.
            string sourceAlias = StringTable.Lookup(51262);

            // Overwrite the existing file.
            if (overwrite && System.IO.File.Exists(destSQLFile))
                System.IO.File.Delete(destSQLFile);

            SQLiteConnection connSource = new SQLiteConnection(key + sourceSQLFile + ";compress=true", true);

            if (!String.IsNullOrEmpty(SQLPassword)) connSource.SetPassword(SQLPassword);

            connSource.Open();

            // We open / create / overwrite a dest file in a couple of ways...
            SQLiteConnection connDest = null;
            // Without a single destination file, the postcode file is opened first.
            if (!String.IsNullOrEmpty(destSQLFile))
                connDest = new SQLiteConnection(key + destSQLFile + ";compress=true", true);
            else
                connDest = new SQLiteConnection(key + postCodeFile + ";compress=true", true);

            if (!String.IsNullOrEmpty(SQLPassword)) connDest.SetPassword(SQLPassword);
            connDest.Open();

            // Collects the IDs of the group currently being built. It is flushed whenever the key
            // changes and once more after the last row.
            List<int> IndexKeeper = new List<int>();

            // At a group boundary, this still holds the previous row's phonetic, because the flush
            // happens before it is updated. It is not reset between sections.
            string lastValue = "";

            UpdateNDI(StringTable.Lookup(51588));

            SQLiteCommand AttachCmd = new SQLiteCommand(String.Concat(new string[] {
                StringTable.Lookup(51625), sourceSQLFile, StringTable.Lookup(51529), sourceAlias,
                StringTable.Lookup(51858), sourceAlias, StringTable.Lookup(52214) }), connDest);
            // Runs on the destination connection, before any section, using sourceSQLFile and
            // sourceAlias.
            AttachCmd.ExecuteNonQuery();

            SQLiteCommand SQLCmd;
            SQLiteCommand CreateCmd;
            SQLiteCommand InsCmdLUP;
            SQLiteCommand FinishCmd;
            SQLiteDataReader rdr;
            SQLiteTransaction tnx;
            string prevIndex;
            int cnt;

            // Runs when there is a single destination file or a postCodeFile is named.
            if (!(String.IsNullOrEmpty(destSQLFile) && String.IsNullOrEmpty(postCodeFile)))
            {
                UpdateNDI(StringTable.Lookup(52130));
                SQLCmd = new SQLiteCommand(String.Concat(new string[] {
                    StringTable.Lookup(52048), sourceAlias, StringTable.Lookup(52455), sourceAlias,
                    StringTable.Lookup(52248), sourceAlias, StringTable.Lookup(52556), sourceAlias, StringTable.Lookup(52962) }), connSource);
                CreateCmd = new SQLiteCommand(StringTable.Lookup(52765), connDest);
                InsCmdLUP = new SQLiteCommand(StringTable.Lookup(53125), connDest);
                CreateCmd.ExecuteNonQuery();
                // The reader columns are taken by position: postcode, key, phonetic and ID.
                rdr = SQLCmd.ExecuteReader();
                UpdateNDI(StringTable.Lookup(53092));

                prevIndex = "";
                string prevPostCode = "";
                string prevKey = "";

                // Create a transaction for performance
                tnx = connDest.BeginTransaction();
                cnt = 0;

                while (rdr.Read())
                {
                    string postCode = rdr[0].ToString();
                    string keyValue = rdr[1].ToString();
                    string phonetic = rdr[2].ToString();
                    // SQLite integers come back boxed as long. They are unboxed first and then
                    // narrowed to int.
                    int id = (int)(long)rdr[3];
                    // The key joins postcode, key and phonetic with a separator. Rows with equal
                    // keys group only when they arrive next to each other. For example,
                    // (AB1,k,P,5), (AB1,k,P,9), (AB2,k,P,3) give the groups [5,9] and [3].
                    string tmp = String.Concat(new string[] { postCode, StringTable.Lookup(52993), keyValue, StringTable.Lookup(52993), phonetic });

                    // An empty prevIndex marks the first row, which starts the first group without
                    // flushing.
                    if (prevIndex != "" && prevIndex != tmp)
                    {
                        InsertPostCodeIndex(InsCmdLUP, prevPostCode, prevKey, lastValue, new IDList(IndexKeeper.ToArray()), compress);
                        IndexKeeper = new List<int>();
                        IndexKeeper.Add(id);
                    }
                    else
                    {
                        IndexKeeper.Add(id);
                    }
                    prevIndex = tmp;
                    prevPostCode = postCode;
                    prevKey = keyValue;
                    lastValue = phonetic;

                    if (cnt++ % 10000 == 0)
                        UpdateNDI("Indexing entry ", cnt);
                }
                // Flushes the last group. This also runs when the reader returned no rows, and
                // then it writes the empty starting values with an empty IDList.
                InsertPostCodeIndex(InsCmdLUP, prevPostCode, prevKey, lastValue, new IDList(IndexKeeper.ToArray()), compress);

                tnx.Commit();

                UpdateNDI(StringTable.Lookup(49344));
                FinishCmd = new SQLiteCommand(StringTable.Lookup(49372), connDest);
                FinishCmd.ExecuteNonQuery();
                UpdateNDI(StringTable.Lookup(49311));
                FinishCmd = new SQLiteCommand(StringTable.Lookup(49323), connDest);
                FinishCmd.ExecuteNonQuery();
                UpdateNDI(StringTable.Lookup(49164));
            }

            // In separate-file mode, each section closes the current destination and opens its own
            // file with the same password.
            if (String.IsNullOrEmpty(destSQLFile))
            {
                connDest.Close();
                connDest = new SQLiteConnection(key + townFile + ";compress=true", true);
                if (!String.IsNullOrEmpty(SQLPassword)) connDest.SetPassword(SQLPassword);
                connDest.Open();
            }

            // Runs when there is a single destination file or a townFile is named.
            if (!(String.IsNullOrEmpty(destSQLFile) && String.IsNullOrEmpty(townFile)))
            {
                SQLCmd = new SQLiteCommand(String.Concat(new string[] {
                    StringTable.Lookup(49172), sourceAlias, StringTable.Lookup(49565), sourceAlias,
                    StringTable.Lookup(49464), sourceAlias, StringTable.Lookup(49766), sourceAlias,
                    StringTable.Lookup(50072), sourceAlias, StringTable.Lookup(50431), sourceAlias,
                    StringTable.Lookup(50661), sourceAlias, StringTable.Lookup(50480), sourceAlias, StringTable.Lookup(50715) }), connSource);
                UpdateNDI(StringTable.Lookup(50947));
                CreateCmd = new SQLiteCommand(StringTable.Lookup(50970), connDest);
                CreateCmd.ExecuteNonQuery();
                InsCmdLUP = new SQLiteCommand(StringTable.Lookup(55529), connDest);
                rdr = SQLCmd.ExecuteReader();
                tnx = connDest.BeginTransaction();
                UpdateNDI(StringTable.Lookup(55482));

                prevIndex = "";
                IndexKeeper.Clear();
                string prevTown = "";
                cnt = 0;

                while (rdr.Read())
                {
                    string town = rdr[0].ToString();
                    string phonetic = rdr[1].ToString();
                    // The columns are town, phonetic and ID. Groups are keyed on town and phonetic
                    // together.
                    int id = (int)(long)rdr[2];
                    string tmp = town + StringTable.Lookup(52993) + phonetic;

                    if (prevIndex != "" && prevIndex != tmp)
                    {
                        InsertTownIndex(InsCmdLUP, prevTown, lastValue, new IDList(IndexKeeper.ToArray()), compress);
                        IndexKeeper = new List<int>();
                        IndexKeeper.Add(id);
                    }
                    else
                    {
                        IndexKeeper.Add(id);
                    }
                    prevIndex = tmp;
                    prevTown = town;
                    lastValue = phonetic;

                    if (cnt++ % 10000 == 0)
                    {
                        // This section also writes its progress count to the console.
                        Console.Write(cnt);
                        Console.WriteLine(StringTable.Lookup(55404));
                        UpdateNDI("Indexing entry ", cnt);
                    }
                }
                InsertTownIndex(InsCmdLUP, prevTown, lastValue, new IDList(IndexKeeper.ToArray()), compress);

                tnx.Commit();

                UpdateNDI(StringTable.Lookup(55417));
                FinishCmd = new SQLiteCommand(StringTable.Lookup(55348), connDest);
                FinishCmd.ExecuteNonQuery();
                UpdateNDI(StringTable.Lookup(55779));
            }

            if (String.IsNullOrEmpty(destSQLFile))
            {
                connDest.Close();
                connDest = new SQLiteConnection(key + tfareFile + ";compress=true", true);
                if (!String.IsNullOrEmpty(SQLPassword)) connDest.SetPassword(SQLPassword);
                connDest.Open();
            }

            // Runs when there is a single destination file or a tfareFile is named.
            if (!(String.IsNullOrEmpty(destSQLFile) && String.IsNullOrEmpty(tfareFile)))
            {
                SQLCmd = new SQLiteCommand(String.Concat(new string[] {
                    StringTable.Lookup(55802), sourceAlias, StringTable.Lookup(55559), sourceAlias,
                    StringTable.Lookup(55892), sourceAlias, StringTable.Lookup(56200), sourceAlias, StringTable.Lookup(56126) }), connSource);
                CreateCmd = new SQLiteCommand(StringTable.Lookup(56412), connDest);
                CreateCmd.ExecuteNonQuery();
                InsCmdLUP = new SQLiteCommand(StringTable.Lookup(56375), connDest);
                UpdateNDI(StringTable.Lookup(56825));
                rdr = SQLCmd.ExecuteReader();
                tnx = connDest.BeginTransaction();
                UpdateNDI(StringTable.Lookup(56737));

                prevIndex = "";
                IndexKeeper.Clear();
                string prevFirst = "";
                string prevSecond = "";
                cnt = 0;

                while (rdr.Read())
                {
                    string first = rdr[0].ToString();
                    string second = rdr[1].ToString();
                    string phonetic = rdr[2].ToString();
                    int id = (int)(long)rdr[3];
                    // The two name columns are joined directly, with a separator only before the
                    // phonetic.
                    string tmp = String.Concat(first, second, StringTable.Lookup(52993), phonetic);

                    if (prevIndex != "" && prevIndex != tmp)
                    {
                        InsertTFareIndex(InsCmdLUP, prevFirst, prevSecond, lastValue, new IDList(IndexKeeper.ToArray()), compress);
                        IndexKeeper = new List<int>();
                        IndexKeeper.Add(id);
                    }
                    else
                    {
                        IndexKeeper.Add(id);
                    }
                    prevIndex = tmp;
                    prevFirst = first;
                    prevSecond = second;
                    lastValue = phonetic;

                    if (cnt++ % 10000 == 0)
                        UpdateNDI("Indexing entry ", cnt);
                }
                InsertTFareIndex(InsCmdLUP, prevFirst, prevSecond, lastValue, new IDList(IndexKeeper.ToArray()), compress);

                tnx.Commit();

                UpdateNDI(StringTable.Lookup(56653));
                FinishCmd = new SQLiteCommand(StringTable.Lookup(56678), connDest);
                FinishCmd.ExecuteNonQuery();
                UpdateNDI(StringTable.Lookup(56594));
                FinishCmd = new SQLiteCommand(StringTable.Lookup(56617), connDest);
                FinishCmd.ExecuteNonQuery();
                UpdateNDI(StringTable.Lookup(57080));
            }

            if (String.IsNullOrEmpty(destSQLFile))
            {
                connDest.Close();
                connDest = new SQLiteConnection(key + phrasesFile + ";compress=true", true);
                if (!String.IsNullOrEmpty(SQLPassword)) connDest.SetPassword(SQLPassword);
                connDest.Open();
            }

            // Runs when there is a single destination file or a phrasesFile is named.
            if (!(String.IsNullOrEmpty(destSQLFile) && String.IsNullOrEmpty(phrasesFile)))
            {
                SQLCmd = new SQLiteCommand(String.Concat(new string[] {
                    StringTable.Lookup(56972), sourceAlias, StringTable.Lookup(56905), sourceAlias,
                    StringTable.Lookup(57280), sourceAlias, StringTable.Lookup(57158) }), connSource);
                CreateCmd = new SQLiteCommand(StringTable.Lookup(57108), connDest);
                CreateCmd.ExecuteNonQuery();
                InsCmdLUP = new SQLiteCommand(StringTable.Lookup(53460), connDest);
                UpdateNDI(StringTable.Lookup(53385));
                rdr = SQLCmd.ExecuteReader();
                tnx = connDest.BeginTransaction();
                UpdateNDI(StringTable.Lookup(53410));

                prevIndex = "";
                IndexKeeper.Clear();
                cnt = 0;

                while (rdr.Read())
                {
                    string phrase = rdr[0].ToString();
                    int id = (int)(long)rdr[1];
                    // Groups are keyed on the phrase text alone, and prevIndex itself is written
                    // as the phrase.
                    string tmp = phrase;

                    if (prevIndex != "" && prevIndex != tmp)
                    {
                        InsertPhraseIndex(InsCmdLUP, prevIndex, new IDList(IndexKeeper.ToArray()), compress);
                        IndexKeeper = new List<int>();
                        IndexKeeper.Add(id);
                    }
                    else
                    {
                        IndexKeeper.Add(id);
                    }
                    prevIndex = tmp;

                    if (cnt++ % 10000 == 0)
                        UpdateNDI("Indexing entry ", cnt);
                }
                // As in the other sections, the final group is written even when no rows were
                // read.
                InsertPhraseIndex(InsCmdLUP, prevIndex, new IDList(IndexKeeper.ToArray()), compress);

                tnx.Commit();

                UpdateNDI(StringTable.Lookup(53439));
                FinishCmd = new SQLiteCommand(StringTable.Lookup(53335), connDest);
                FinishCmd.ExecuteNonQuery();
                UpdateNDI(StringTable.Lookup(53253));
            }

            // The closing statement runs on whichever destination connection is current at the
            // end: the single file or, in separate-file mode, the last one opened.
            UpdateNDI(StringTable.Lookup(53258));
            new SQLiteCommand(StringTable.Lookup(53267), connDest).ExecuteNonQuery();
            connDest.Close();
            UpdateNDI(StringTable.Lookup(53275));
        }

        /// <summary>
        /// Binds one group as four parameters and executes. Uncompressed, an empty phonetic is
        /// stored as NULL. Compressed, a null value becomes "" before encoding, with width 4 for
        /// most fields and 6 for the phonetic.
        /// </summary>
        private static void InsertPostCodeIndex(SQLiteCommand InsCmdLUP, string postCode, string keyValue, string phonetic, IDList ids, bool compress)
        {
            if (!compress)
            {
                if (String.IsNullOrEmpty(phonetic))
                    phonetic = null;

                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54131), postCode);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54142), keyValue);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54137), phonetic);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54020), ids.ToString());
            }
            else
            {
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54131), new CompressedString(postCode ?? string.Empty, 4).CompressedValues);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54142), new CompressedString(keyValue ?? string.Empty, 4).CompressedValues);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54137), new CompressedString(phonetic ?? string.Empty, 6).CompressedValues);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54020), new CompressedString(ids.ToString(), 4).CompressedValues);
            }

            InsCmdLUP.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes one town group. Compressed, the town and phonetic use width 6 and the ID list
        /// width 4, with null replaced by "". Uncompressed, an empty phonetic becomes NULL.
        /// </summary>
        private static void InsertTownIndex(SQLiteCommand InsCmdLUP, string town, string phonetic, IDList ids, bool compress)
        {
            if (compress)
            {
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54475), new CompressedString(town ?? string.Empty, 6).CompressedValues);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54073), new CompressedString(phonetic ?? string.Empty, 6).CompressedValues);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54472), new CompressedString(ids.ToString(), 4).CompressedValues);
            }
            else
            {
                if (String.IsNullOrEmpty(phonetic))
                    phonetic = null;

                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54475), town);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54073), phonetic);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54472), ids.ToString());
            }

            InsCmdLUP.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes one thoroughfare group from both name parts, the phonetic and the ID list. The
        /// compression and NULL rules are the same as for the town index.
        /// </summary>
        private static void InsertTFareIndex(SQLiteCommand InsCmdLUP, string first, string second, string phonetic, IDList ids, bool compress)
        {
            if (compress)
            {
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54530), new CompressedString(first ?? string.Empty, 6).CompressedValues);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54294), new CompressedString(second ?? string.Empty, 6).CompressedValues);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54613), new CompressedString(phonetic ?? string.Empty, 6).CompressedValues);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54646), new CompressedString(ids.ToString(), 4).CompressedValues);
            }
            else
            {
                if (String.IsNullOrEmpty(phonetic))
                    phonetic = null;

                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54530), first);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54294), second);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54613), phonetic);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(54646), ids.ToString());
            }

            InsCmdLUP.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes one phrase group. The phrase is compressed at width 6 and the ID list at width 4.
        /// Uncompressed, both are stored as plain text.
        /// </summary>
        private static void InsertPhraseIndex(SQLiteCommand InsCmdLUP, string phrase, IDList ids, bool compress)
        {
            if (compress)
            {
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(43077), new CompressedString(phrase ?? string.Empty, 6).CompressedValues);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(43166), new CompressedString(ids.ToString(), 4).CompressedValues);
            }
            else
            {
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(43077), phrase);
                InsCmdLUP.Parameters.AddWithValue(StringTable.Lookup(43166), ids.ToString());
            }

            InsCmdLUP.ExecuteNonQuery();
        }
    }
}
