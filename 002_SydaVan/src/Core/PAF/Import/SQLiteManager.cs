/*
 * Loads fixed-length record files into SQLite databases, then builds interim address tables and
 * grouped index tables from them. ImportRMToSQLlite and ImportAliasToSQLlite read records through
 * fixed-length readers. Header records become setting and name updates, and every other record is
 * bound to parameterised inserts inside one transaction, where constraint violations skip the row.
 * CreateInterimPAFBurst turns each source row into a burst address and writes it through
 * SaveBurstAddress or SaveFullBurstAddress, optionally from a thread pool. CreateMultiIndex
 * collapses runs of rows that share a key into one row holding their ID list. Progress goes
 * through OutputWrite to the console and to the static UpdateMethod callback.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Data.SQLite;

using SevenZip;
using SydaVan.Core;
using SydaVan.Core.Threading;
using SydaVan.Core.Address.Burst;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Phonetics;
using SydaVan.Core.Indexes.Exceptions;
using SydaVan.Core.Indexes.SQLLite;
using UKElement = SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry.UKElement;
using UKSubElement = SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry.UKSubElement;

namespace SydaVan.Core.PAF.Import
{
    /// <summary>
    /// Every member is static, so UpdateMethod and thisLock are shared by every caller in the
    /// process rather than held per import.
    /// </summary>
    public static class SQLiteManager
    {
        /// <summary>
        /// SaveBurstAddress and SaveFullBurstAddress take this lock around all binding and
        /// execution, so pool threads that share one insert command run one at a time; it is
        /// public, so outside code can take the same lock.
        /// </summary>
        public static object thisLock = new object();
        /// <summary>
        /// OutputWrite reads this progress callback. Each call to the connection-based
        /// CreateInterimPAFBurst overload replaces it with its updateMethod argument, which may be
        /// null.
        /// </summary>
        public static Update UpdateMethod;
        /// <summary>
        /// SaveBurstAddress tests house and flat ranges against these characters to decide whether
        /// a range is expanded into single values.
        /// </summary>
        private static char[] RangeSeparators = new char[] { '-' };

        /// <summary>
        /// Signature of the hook that ImportRMToSQLlite applies to the phonetic field's text before
        /// computing its double metaphone key.
        /// </summary>
        public delegate string PreProcessPhonetic(string Input);
        /// <summary>
        /// Progress callback signature: a message and the record count it refers to.
        /// </summary>
        public delegate void Update(string msg, int record);

        /// <summary>
        /// Identity PreProcessPhonetic, used by the shorter ImportRMToSQLlite overload so the
        /// phonetic text is encoded exactly as read.
        /// </summary>
        public static string DoNothing(string input)
        {
            return input;
        }

        /// <summary>
        /// Runs one non-query statement on a connection of its own, which is opened and disposed
        /// here, for statements that do not need to share a connection or transaction with other
        /// work.
        /// </summary>
        public static void RunCmd(string SQLFilename, string SQLPassword, string cmd)
        {
            using (SQLiteConnection SQLconn = new SQLiteConnection("Data Source = " + SQLFilename, true))
            {
                // The password is applied only when non-empty, and before Open, because
                // System.Data.SQLite accepts SetPassword only on a closed connection.
                if(!string.IsNullOrEmpty(SQLPassword))
                    SQLconn.SetPassword(SQLPassword);

                SQLconn.Open();

                using (SQLiteCommand SQLcmd = new SQLiteCommand(cmd, SQLconn))
                {
                    SQLcmd.ExecuteNonQuery();
                }

                SQLconn.Close();
            }
        }

        /// <summary>
        /// Runs on the caller's already-open connection, so the statement is part of any
        /// transaction the caller has begun there. Exceptions reach the caller.
        /// </summary>
        public static void RunCmd(SQLiteConnection SQLconn, string cmd)
        {
            using (SQLiteCommand SQLcmd = new SQLiteCommand(cmd, SQLconn))
            {
                SQLcmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns ExecuteScalar's result: the first column of the first row, or null when the
        /// query yields no rows.
        /// </summary>
        public static Object RunScaler(SQLiteConnection SQLconn, string cmd)
        {
            using (SQLiteCommand SQLcmd = new SQLiteCommand(cmd, SQLconn))
            {
                return SQLcmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Passes DoNothing as the phonetic pre-processor, so phonetic keys come from the field
        /// text unchanged.
        /// </summary>
        public static void ImportRMToSQLlite(string RMFilename, string Map, string SQLFilename, string SQLPassword, string SQLCreateTable, string SQLInsert, string TableName, string PreProcessingCommand, string PostProcessingCommands, int? IDField, int csvStartField, int numberOfFields, int numberOfParams, int? PhoneticStarts, int PhoneticField, bool uniqueInsertsOnly = false)
        {
            ImportRMToSQLlite(RMFilename, Map, SQLFilename, SQLPassword, SQLCreateTable, SQLInsert, TableName, PreProcessingCommand, PostProcessingCommands, IDField, csvStartField, numberOfFields, numberOfParams, PhoneticStarts, PhoneticField, DoNothing, uniqueInsertsOnly);
        }

        public static void ImportRMToSQLlite(string RMFilename, string Map, string SQLFilename, string SQLPassword, string SQLCreateTable, string SQLInsert, string TableName, string PreProcessingCommand, string PostProcessingCommands, int? IDField, int csvStartField, int numberOfFields, int numberOfParams, int? PhoneticStarts, int PhoneticField, PreProcessPhonetic preProcessPhoneticFunction, bool uniqueInsertsOnly = false)
        {
            // count is both the number of rows inserted and the sequential value bound to the ID
            // parameter.
            int i = 0, count = 0;
            FixedLengthReader reader = new FixedLengthReader(RMFilename, Map, System.Text.Encoding.GetEncoding(1252));
            using (SQLiteConnection SQLconn = new SQLiteConnection("Data Source = " + SQLFilename, true))
            {
                if(!string.IsNullOrEmpty(SQLPassword))
                    SQLconn.SetPassword(SQLPassword);

                SQLconn.Open();

                // NORMAL makes SQLite sync to disk less often than its FULL default, which speeds
                // up this bulk load.
                RunCmd(SQLconn, "PRAGMA synchronous = NORMAL");

                // Runs before the transaction opens, so it takes effect even if the import later
                // fails.
                if (!string.IsNullOrEmpty(PreProcessingCommand))
                    RunCmd(SQLconn, PreProcessingCommand);

                if (!string.IsNullOrEmpty(SQLCreateTable))
                    RunCmd(SQLconn, SQLCreateTable);
                    
                // Disposing the transaction without reaching Commit rolls back every insert,
                // header update and post-processing command made inside it.
                using (SQLiteTransaction trans = SQLconn.BeginTransaction())
                {
                    using (SQLiteCommand SQLcmd = new SQLiteCommand(SQLInsert, SQLconn))
                    {
                        // Parameters are positional: parameter x is named "@" + x and is reused
                        // for every record, with only its Value changing.
                        SQLiteParameter[] parameters = new SQLiteParameter[numberOfParams];

                        for (int x = 0; x < numberOfParams; x++)
                        {
                            parameters[x] = new SQLiteParameter("@" + x);
                            SQLcmd.Parameters.Add(parameters[x]);
                        }
                        
                        // With uniqueInsertsOnly, a record is skipped when its phonetic field text
                        // equals that of the previous accepted record, so only adjacent duplicates
                        // are removed. The input must be ordered on that field for duplicates to
                        // be removed completely.
                        string lastPhonetic = "";
                        while (!reader.EndOfStream)
                        {
                            // A null record is skipped without touching count or lastPhonetic.
                            List < Field > record = reader.ReadRecord();
                            if (record != null)
                            {
                                // A record whose first field carries the header name inserts
                                // nothing. Its fields instead update the setting and name stored
                                // under TableName.
                                if (record[0].Name == PayloadLoader.GetString(1622))
                                {
                                    string number = GetFieldValue(record, PayloadLoader.GetString(2557));
                                    string prevnumber = GetFieldValue(record, PayloadLoader.GetString(2510));
                                    string name = GetFieldValue(record, PayloadLoader.GetString(2529));

                                    if (number != null )
                                    {
                                        SQLiteManager.SetSetting(SQLconn, TableName, prevnumber);
                                    }

                                    if (name != null)
                                    {
                                        SQLiteManager.SetName(SQLconn, TableName, name);
                                    }

                                    // continue also skips the progress check below, so header
                                    // records never trigger a progress message.
                                    i++;
                                    continue;
                                }

                                // addrfield walks the record's fields independently of the
                                // parameter index x, because some fields are skipped without
                                // consuming a parameter.
                                int addrfield = csvStartField;

                                if (uniqueInsertsOnly == false || (uniqueInsertsOnly == true && record[PhoneticField].Text != lastPhonetic))
                                {
                                    // count is raised before binding, so the first accepted record
                                    // gets ID 1, the second 2, and so on.
                                    lastPhonetic = record[PhoneticField].Text;
                                    count++;
                                    for (int x = 0; x < numberOfParams; x++)
                                    {
                                        // The ID slot receives count instead of a field value and
                                        // does not advance addrfield.
                                        if(IDField.HasValue && x == IDField.Value)
                                            parameters[x].Value = count;
                                        else if(PhoneticStarts.HasValue && x == PhoneticStarts.Value)
                                        {
                                            // An empty or null phonetic text binds null instead of
                                            // a key.
                                            string ph = record[PhoneticField].Text;
                                            if (string.IsNullOrEmpty(ph))
                                            {
                                                parameters[x].Value = null;
                                            }
                                            else
                                            {
                                                // The pre-processor runs before encoding, and only
                                                // the PrimaryDistinct form of the double metaphone
                                                // result is stored.
                                                DoubleMetaphone dms = preProcessPhoneticFunction(record[PhoneticField].Text).GetDoubleMetaphone();
                                                parameters[x].Value = dms.PrimaryDistinct;
                                            }
                                            // break ends binding at the phonetic slot, so
                                            // PhoneticStarts must be the last parameter the insert
                                            // needs filled for this record. Any later slots keep
                                            // whatever value they already held.
                                            break;
                                        }
                                        else
                                        {
                                            // A field with the skipped name binds nothing: x--
                                            // keeps the same parameter for the next field. For
                                            // example, with csvStartField 3 and field 4 skipped,
                                            // @0 gets field 3 and @1 gets field 5.
                                            if (record[addrfield].Name != PayloadLoader.GetString(2502))
                                                parameters[x].Value = record[addrfield].Text;
                                            else
                                                x--;
                                            addrfield++;
                                        }
                                    }

                                    // When uniqueInsertsOnly is false, every row executes. When it
                                    // is true, a row executes if its phonetic text is non-null, or
                                    // if the text is null and this is the first accepted row
                                    // (count 1). Otherwise count is lowered again so the next ID
                                    // is not left unused.
                                    if (uniqueInsertsOnly == false || record[PhoneticField].Text != null || (record[PhoneticField].Text == null && uniqueInsertsOnly == true && count == 1))
                                        try
                                        {
                                            SQLcmd.ExecuteNonQuery();
                                        }
                                        catch (SQLiteException e)
                                        {
                                            // A constraint violation, such as a duplicate key,
                                            // skips the row and returns its ID, so the next row
                                            // reuses it. Any other SQLite error propagates and
                                            // ends the import uncommitted.
                                            if (e.ResultCode != SQLiteErrorCode.Constraint)
                                                throw (e);
                                            count--;
                                        }
                                    else
                                        count--;
                                }

                                // This runs after every non-header record, including skipped ones.
                                // It reports at count 0 and again for each record processed while
                                // count stays on a multiple of 10000.
                                if (count % 10000 == 0)
                                    OutputWrite("Rows imported: ", count);

                            }
                        }
                    }
                    // Post-processing runs inside the same transaction, so it commits or rolls
                    // back together with the inserts.
                    if (!string.IsNullOrEmpty(PostProcessingCommands))
                        RunCmd(SQLconn, PostProcessingCommands);

                    trans.Commit();
                }
                SQLconn.Close();
            }
        }

        /// <summary>
        /// Imports a file holding five record layouts. Each layout has its own insert statement and
        /// prepared command. Header records store their values as settings and names under the
        /// "aliases" key. The creation script runs before the transaction and the post-processing
        /// script after the commit.
        /// </summary>
        public static void ImportAliasToSQLlite(string AliasFilename, string Map, string SQLFilename, string SQLPassword, string PreProcessingCommand, string PostProcessingCommands)
        {
            string aliasesTable = "aliases";
            // The position of each statement in this array is the layout number that selects it.
            // Each statement's text also encodes its parameter count, which is read back below.
            string[] SQLInsert = new string[] { PayloadLoader.GetString(9901), PayloadLoader.GetString(9817),
                                           PayloadLoader.GetString(10411), PayloadLoader.GetString(10329),
                                           PayloadLoader.GetString(10252) };
            string createTables = PayloadLoader.GetString(11070);
            // Runs after the commit, outside the import transaction.
            string postProTable = PayloadLoader.GetString(21181);
            string lastUpdateId = null;
            string lastUpdateName = null;
            int count = 0;
            int headerCount = 0;
            // The reader is built for five record layouts, matching the five commands below.
            MultiFixedLengthReader multiReader = new MultiFixedLengthReader(AliasFilename, Map, 5, System.Text.Encoding.GetEncoding(1252));
            using (SQLiteConnection SQLconn = new SQLiteConnection("Data Source = " + SQLFilename, true))
            {
                if(!string.IsNullOrEmpty(SQLPassword))
                    SQLconn.SetPassword(SQLPassword);

                SQLconn.Open();

                // One command per layout, created once and reused for every record of that layout.
                SQLiteCommand[] cmd = new SQLiteCommand[5];

                // OFF skips disk syncs entirely, a faster setting than the NORMAL used by
                // ImportRMToSQLlite.
                RunCmd(SQLconn, "PRAGMA synchronous = OFF;");    
                
                if (!string.IsNullOrEmpty(PreProcessingCommand))
                    RunCmd(SQLconn, PreProcessingCommand);

                if (!string.IsNullOrEmpty(createTables))
                    RunCmd(SQLconn, createTables);
                    
                using (SQLiteTransaction trans = SQLconn.BeginTransaction())
                {
                    for(int i = 0; i < 5; i++)
                    {
                        cmd[i] = new SQLiteCommand(SQLInsert[i], SQLconn);
                        int ps = 0;

                        try
                        {
                            // The parameter count is taken from the statement text: it is split on
                            // a delimiter string and the second piece is parsed. Any failure, such
                            // as fewer than two pieces or a non-numeric piece, becomes an
                            // IndexException.
                            string[] split = SQLInsert[i].Split(new string[] { PayloadLoader.GetString(21620) }, StringSplitOptions.RemoveEmptyEntries);
                            ps = int.Parse(split[1]);
                        }
                        catch
                        {
                            throw new IndexException("Unable to split the string correctly.");
                        }

                        // Creates @0..@(ps-1) on this layout's command, mirroring
                        // ImportRMToSQLlite.
                        SQLiteParameter[] parameters = new SQLiteParameter[ps];

                        for (int x = 0; x < ps; x++)
                        {
                            parameters[x] = new SQLiteParameter("@" + x);
                            cmd[i].Parameters.Add(parameters[x]);
                        }
                    }

                    while (!multiReader.EndOfStream)
                    {
                        // The reader's layout code is shifted to a 0-based index into cmd. It must
                        // land in 0–4, or the cmd lookup below throws for data records.
                        int map = multiReader.Map - 49;

                        List<Field> record = multiReader.ReadRecord(map);

                        if (record != null)
                        {
                            // Header records write settings and names only, and do not change
                            // count.
                            if (record[0].Name == PayloadLoader.GetString(21525))
                            {
                                string number = GetFieldValue(record, PayloadLoader.GetString(22500));
                                string imported = GetFieldValue(record, PayloadLoader.GetString(22517));
                                string format = GetFieldValue(record, PayloadLoader.GetString(22477));

                                // The presence test is on the field read into number, but the
                                // value stored is the one read into imported.
                                if (number != null)
                                {
                                    lastUpdateId = imported;
                                    SetSetting(SQLconn, aliasesTable, lastUpdateId);
                                }

                                if (format != null)
                                {
                                    lastUpdateName = format;
                                    SetName(SQLconn, aliasesTable, lastUpdateName);
                                }
                                headerCount++;
                            }
                            else
                            {
                                // Binds the current count before it is incremented below, so IDs
                                // here start at 0. A row rejected by a constraint gives its ID
                                // back to the next row.
                                cmd[map].Parameters[PayloadLoader.GetString(22489)].Value = count;

                                // Field values go to @1, @2, … in record order. Fields with either
                                // of two excluded names are skipped without using a slot.
                                int paramIndex = 1;
                                foreach (Field field in record)
                                {
                                    if (field.Name != PayloadLoader.GetString(22490) && field.Name != PayloadLoader.GetString(22487))
                                    {
                                        cmd[map].Parameters["@" + paramIndex].Value = field.Text;
                                        paramIndex++;
                                    }
                                }

                                string phonetic = null;
                                // Layouts 0–3 each take the phonetic key from a different field
                                // position, with null text treated as "". Layout 4 gets no key.
                                switch (map)
                                {
                                    case 0:
                                        phonetic = (record[4].Text ?? "").GetDoubleMetaphone().PrimaryKey;
                                        break;
                                    case 1:
                                        phonetic = (record[1].Text ?? "").GetDoubleMetaphone().PrimaryKey;
                                        break;
                                    case 2:
                                        phonetic = (record[6].Text ?? "").GetDoubleMetaphone().PrimaryKey;
                                        break;
                                    case 3:
                                        phonetic = (record[2].Text ?? "").GetDoubleMetaphone().PrimaryKey;
                                        break;
                                }

                                if (map != 4)
                                    cmd[map].Parameters["@" + paramIndex].Value = phonetic;

                                try
                                {
                                    // count is raised before execution and lowered on a constraint
                                    // violation, so skipped rows leave no gap in the IDs.
                                    count++;
                                    cmd[map].ExecuteNonQuery();
                                }
                                catch (SQLiteException e)
                                {
                                    if (e.ResultCode != SQLiteErrorCode.Constraint)
                                        throw (e);
                                    count--;
                                }

                                // Progress fires whenever count lands on a multiple of 10000. A
                                // row rejected at such a count repeats the message.
                                if (count % 10000 == 0)
                                    OutputWrite("Rows imported: ", count);
                            }
                        }
                    }

                    for (int y = 0; y < 5; y++)
                    {
                        // Commands are disposed inside the transaction and before the
                        // post-processing commands run on the connection.
                        cmd[y].Dispose();
                    }
                    
                    if (!string.IsNullOrEmpty(PostProcessingCommands))
                        RunCmd(SQLconn, PostProcessingCommands);

                    trans.Commit();
                }

                // Runs after the commit, in SQLite's autocommit mode on the same connection.
                RunCmd(SQLconn, postProTable);
                    
                SQLconn.Close();
            }
        }

        /// <summary>
        /// Runs two statements built by string.Format from setting and value. Any exception from
        /// the first is discarded, so a failure there does not stop the second. The second
        /// statement's errors propagate.
        /// </summary>
        private static void SetSetting(SQLiteConnection conn, string setting, string value)
        {
            try
            {
                RunCmd(conn, string.Format(PayloadLoader.GetString(22220), setting, value));
            }
            catch
            {
            }

            RunCmd(conn, string.Format(PayloadLoader.GetString(22157), setting, value));
        }

        private static void SetName(SQLiteConnection conn, string setting, string value)
        {
            // One formatted statement writes the name for the given setting key. Errors propagate.
            RunCmd(conn, string.Format(PayloadLoader.GetString(22051), setting, value));
        }

        /// <summary>
        /// Returns the Text of the first field with the given name. It returns null when no field
        /// matches, and also when the lookup throws, for example on a null record.
        /// </summary>
        private static string GetFieldValue(List<Field> record, string fieldName)
        {
            try
            {
                Field field = record.Find(f => f.Name == fieldName);
                return field != null ? field.Text : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies every row of the reader into SQLInsert inside one transaction on SQLconn. Columns
        /// listed in PointersToSearchTables are compressed first. The pointers must be in ascending
        /// order, since y only advances on a match: with {2, 5}, column 2 is compressed and the
        /// loop then looks for 5. Each parameter is named by a fixed prefix plus the column index.
        /// </summary>
        private static void ReadRecordm(SQLiteDataReader namesAndAddressesReader, string SQLInsert, SQLiteConnection SQLconn, params int[] PointersToSearchTables)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(SQLInsert, SQLconn))
            {
                using (SQLiteTransaction tran = SQLconn.BeginTransaction())
                {
                    while (namesAndAddressesReader.Read())
                    {
                        int y = 0;
                        for (int x = 0; x < namesAndAddressesReader.FieldCount; x++)
                        {
                            bool found = y < PointersToSearchTables.Length && x == PointersToSearchTables[y];

                            if (found)
                            {
                                // The one column with a specific name is compressed with LZMA;
                                // every other selected column uses PPMd.
                                if (namesAndAddressesReader.GetName(x) == PayloadLoader.GetString(22989))
                                    cmd.Parameters.AddWithValue(PayloadLoader.GetString(22993) + x, CompressionHelper.Compress(namesAndAddressesReader.GetValue(x).ToString(), CompressionMethod.Lzma).ToArray());
                                else
                                    cmd.Parameters.AddWithValue(PayloadLoader.GetString(22993) + x, CompressionHelper.Compress(namesAndAddressesReader.GetValue(x).ToString(), CompressionMethod.Ppmd).ToArray());
                                y++;
                            }
                            else
                                cmd.Parameters.AddWithValue(PayloadLoader.GetString(22993) + x, namesAndAddressesReader.GetValue(x));
                        }

                        cmd.ExecuteNonQuery();                        
                    }

                    tran.Commit();
                }
            }
        }

        /// <summary>
        /// Opens the source, optionally deletes the destination file, then builds the burst table
        /// in a single destination transaction. Everything, including index creation, commits only
        /// if the whole build succeeds. Passing null as the callback clears UpdateMethod for this
        /// run.
        /// </summary>
        public static void CreateInterimPAFBurst(string SourceSQLFilename, string DestSQLFilename, string srcTable, string destTable, string SQLPassword, bool createIndexes, bool multiThread, string filter = null, bool fullDetails = false, bool deleteFile = true)
        {
            using (SQLiteConnection sourceSQLConn = new SQLiteConnection("Data Source = " + SourceSQLFilename, true))
            {
                if (!string.IsNullOrEmpty(SQLPassword))
                    sourceSQLConn.SetPassword(SQLPassword);

                sourceSQLConn.Open();

                // Deleting before the destination connection opens means SQLite creates a fresh,
                // empty file. With deleteFile false, the create statement runs against whatever
                // the file already holds.
                if (deleteFile && File.Exists(DestSQLFilename))
                    File.Delete(DestSQLFilename);

                using (SQLiteConnection destSQLConn = new SQLiteConnection("Data Source = " + DestSQLFilename, true))
                {
                    if (!string.IsNullOrEmpty(SQLPassword))
                        destSQLConn.SetPassword(SQLPassword);

                    destSQLConn.Open();

                    using (SQLiteTransaction trans = destSQLConn.BeginTransaction())
                    {
                        CreateInterimPAFBurst(sourceSQLConn, destSQLConn, srcTable, destTable, createIndexes, multiThread, filter, fullDetails, null);
                        trans.Commit();
                    }

                    destSQLConn.Close();
                }

                sourceSQLConn.Close();
            }
        }

        /// <summary>
        /// Builds the select from fixed text, srcTable and an optional filter clause. It then
        /// creates destTable and reads rows one at a time, writing each either directly or through
        /// the thread pool. Pool work is awaited before indexes are built, and a pool failure is
        /// rethrown at that point.
        /// </summary>
        public static void CreateInterimPAFBurst(SQLiteConnection SourceSQLConnection, SQLiteConnection DestSQLConnection, string srcTable, string destTable, bool createIndexes, bool multiThread, string filter = null, bool fullDetails = false, Update updateMethod = null)
        {
            // Setting the shared callback here lets OutputWrite report through it during this run.
            UpdateMethod = updateMethod;
            ThreadPoolWait threadPool = new ThreadPoolWait(10000);
            string filterClause = "";

            // filter is raw SQL text appended after a fixed prefix, not a bound parameter.
            if (!string.IsNullOrEmpty(filter))
                filterClause = PayloadLoader.GetString(22852) + filter;

            SQLiteCommand selectSQLcmd = new SQLiteCommand(PayloadLoader.GetString(22877) + srcTable + PayloadLoader.GetString(22829) + filterClause + PayloadLoader.GetString(22830), SourceSQLConnection);
            // CommandTimeout is in seconds, so 99999 allows about 27.8 hours.
            selectSQLcmd.CommandTimeout = 99999;
            Console.WriteLine(PayloadLoader.GetString(23520));
            SQLiteDataReader SQLreader = selectSQLcmd.ExecuteReader();
            Console.WriteLine(PayloadLoader.GetString(23551));

            // One Styling instance, with abbreviations disabled, is shared by every row, including
            // rows processed on pool threads.
            Styling styling = new Styling(true);
            styling.UseAbbreviations = false;

            SQLiteCommand createSQLcmd = new SQLiteCommand(PayloadLoader.GetString(22845) + destTable + PayloadLoader.GetString(22786) + destTable + PayloadLoader.GetString(22805), DestSQLConnection);
            // In full-details mode the basic create command object is replaced before it ever
            // runs, so only the full-details table is created.
            if (fullDetails)
                createSQLcmd = new SQLiteCommand(PayloadLoader.GetString(22845) + destTable + PayloadLoader.GetString(22786) + destTable + PayloadLoader.GetString(23542), DestSQLConnection);
            createSQLcmd.ExecuteNonQuery();

            SQLiteCommand insertIntoSQLcmd = new SQLiteCommand(PayloadLoader.GetString(23390) + destTable + PayloadLoader.GetString(23340), DestSQLConnection);
            // The insert command is likewise swapped for its full-details form. Every row, on
            // every thread, binds into this one command.
            if (fullDetails)
                insertIntoSQLcmd = new SQLiteCommand(PayloadLoader.GetString(23390) + destTable + PayloadLoader.GetString(23826), DestSQLConnection);

            Console.WriteLine(PayloadLoader.GetString(24459));

            int count = 0;
            Exception importError = null;
            while (SQLreader.Read())
            {
                // Full-details rows are always written directly, as only SaveFullBurstAddress fills
                // the full-details insert.
                if (!multiThread || fullDetails)
                {
                    BurstAddress burstAddress = new BurstAddress(SQLreader, styling);

                    if (fullDetails)
                        SaveFullBurstAddress(insertIntoSQLcmd, int.Parse(SQLreader[PayloadLoader.GetString(24470)].ToString()), burstAddress);
                    else
                        SaveBurstAddress(insertIntoSQLcmd, int.Parse(SQLreader[PayloadLoader.GetString(24470)].ToString()), int.Parse(SQLreader[PayloadLoader.GetString(24442)].ToString()), int.Parse(SQLreader[PayloadLoader.GetString(24392)].ToString()), burstAddress);
                }
                else
                {
                    // The AddressRecord is built here, while the reader is still on this row,
                    // because the reader moves to the next row before the queued work runs.
                    AddressRecord addressRecord = new AddressRecord(SQLreader, styling);
                    AddressImportWriter writer = new AddressImportWriter(addressRecord, styling, int.Parse(SQLreader[PayloadLoader.GetString(24470)].ToString()), insertIntoSQLcmd);
                    // SaveBurstAddress takes thisLock, which keeps the pool threads from binding
                    // and executing the shared insert command at the same time.
                    writer.SaveHandler = new AddressImportWriter.AddressSaveHandler(SaveBurstAddress);
                    // A failed row is kept and thrown to the caller once the queue is done, as the
                    // direct path throws it; a throw on a pool thread would end the process.
                    threadPool.QueueUserWorkItem(new WaitCallback(state =>
                    {
                        try { writer.Save(); }
                        catch (Exception ex) { importError = ex; }
                    }));
                }

                // The test uses count before the increment, so updates fire at rows 0, 10000,
                // 20000 and so on, reporting 1, 10001, 20001. Each message includes the pool's
                // current Count.
                if (count++ % 10000 == 0)
                {
                    if (updateMethod != null)
                        updateMethod(PayloadLoader.GetString(24390) + threadPool.Count.ToString() + PayloadLoader.GetString(24405), count);
                }
            }

            if (multiThread)
            {
                Console.WriteLine(PayloadLoader.GetString(24367));
                // Waits for all queued saves before index creation. A stored failure is thrown
                // only after every queued item has finished.
                threadPool.WaitAll();
                if (importError != null)
                    throw importError;
            }

            if (createIndexes)
            {
                Console.WriteLine(PayloadLoader.GetString(24335));
                // Indexes are created after all rows are written, inside the caller's destination
                // transaction.
                RunCmd(DestSQLConnection, PayloadLoader.GetString(24300));
            }

            Console.WriteLine(PayloadLoader.GetString(24224));
        }

        /// <summary>
        /// Splits on '-' and, when both pieces parse as integers with the first smaller, returns
        /// every integer between them inclusive: "3-6" gives 3, 4, 5, 6. Otherwise it returns the
        /// raw pieces: "6-3" gives "6", "3", "3A-6" gives "3A", "6", and "5" gives "5".
        /// </summary>
        private static string[] SplitRange(string range)
        {
            string[] parts = range.Split(new char[] { '-' });

            try
            {
                int[] bounds = Array.ConvertAll(parts, s => int.Parse(s));

                if (bounds.Length != 2 || !(bounds[0] < bounds[1]))
                    return parts;

                string[] values = new string[bounds[1] - bounds[0] + 1];
                int index = 0;

                for (int value = bounds[0]; value <= bounds[1]; value++)
                    values[index++] = value.ToString();

                return values;
            }
            catch
            {
                return parts;
            }
        }

        /// <summary>
        /// Writes one row per combination of house number and flat value, with all binding and
        /// execution under thisLock. For example, one house number with FlatNumber "A" and no flat
        /// range gives two executions: one for "A" and one for the empty range.
        /// </summary>
        private static void SaveBurstAddress(SQLiteCommand cmd, int id, int secondaryId, int tertiaryId, BurstAddress burstAddress)
        {
            lock (thisLock)
            {
                List<string> houseNumbers = new List<string>();

                // The single house number and the expanded range values are both used, so an
                // address with both produces rows for each.
                if (!string.IsNullOrEmpty(burstAddress.HouseNumber))
                    houseNumbers.Add(burstAddress.HouseNumber);

                // A range is expanded only when it contains a separator. A range without one adds
                // nothing beyond HouseNumber.
                if (!string.IsNullOrEmpty(burstAddress.HouseNumberRange) && burstAddress.HouseNumberRange.IndexOfAny(RangeSeparators) > -1)
                    houseNumbers.AddRange(burstAddress.HouseNumberRange.ExpandRange(true));

                // An empty string ensures an address with no house number still gets one pass of
                // the loop.
                if (houseNumbers.Count == 0)
                    houseNumbers.Add("");

                foreach (string houseNumber in houseNumbers)
                {
                    List<string> flats = new List<string>();
                    string flatRange = burstAddress.FlatRange;
                    // flats always starts with FlatNumber and FlatRange themselves, even when null
                    // or empty. Expanded range values are appended after them.
                    flats.Add(burstAddress.FlatNumber);
                    flats.Add(flatRange);

                    if (!string.IsNullOrEmpty(flatRange) && flatRange.IndexOfAny(RangeSeparators) > -1)
                        flats.AddRange(flatRange.ExpandRange(true));

                    foreach (string flat in flats)
                    {
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24207), burstAddress.PostTown);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24247), burstAddress.Postcode);
                        // The house number is stored twice: once in numeric form, and once as a
                        // double metaphone primary key with trailing '0' characters removed, or
                        // null when empty.
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24198), houseNumber.ToNumeric());
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24214), string.IsNullOrEmpty(houseNumber) ? null : houseNumber.GetDoubleMetaphone().PrimaryKey.RemoveTrailing('0'));
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24184), string.IsNullOrEmpty(burstAddress.BuildingName) ? null : burstAddress.BuildingName);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24136), string.IsNullOrEmpty(flat) ? null : flat.GetDoubleMetaphone().PrimaryKey.RemoveTrailing('0'));

                        // For an address with more than one household, the suffix slot gets a
                        // fixed marker string instead of NumberSuffix.
                        if (burstAddress.NumberOfHouseholds > 1)
                            cmd.Parameters.AddWithValue(PayloadLoader.GetString(24157), PayloadLoader.GetString(24097));
                        else
                            cmd.Parameters.AddWithValue(PayloadLoader.GetString(24157), string.IsNullOrEmpty(burstAddress.NumberSuffix) ? null : burstAddress.NumberSuffix.RemoveTrailing('0'));

                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24101), burstAddress.Thoroughfare);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24113), burstAddress.DependentThoroughfare);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24068), string.IsNullOrEmpty(burstAddress.Locality) ? null : burstAddress.Locality);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(24095), string.IsNullOrEmpty(burstAddress.DependentLocality) ? null : burstAddress.DependentLocality);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(16874), string.IsNullOrEmpty(burstAddress.Organisation) ? null : burstAddress.Organisation);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(16841), string.IsNullOrEmpty(burstAddress.Department) ? null : burstAddress.Department);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(16825), burstAddress.County);
                        // The three source IDs are bound on every row, so every row expanded from
                        // one address carries the same IDs.
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(16749), secondaryId);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(16782), tertiaryId);
                        cmd.Parameters.AddWithValue(PayloadLoader.GetString(16754), id);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Writes exactly one full-details row per address. Most elements are read with
        /// GetElement's flag set to true, the two thoroughfare elements with it set to false, and
        /// their identifiers come from GetSubElement. Binding and execution happen under thisLock.
        /// </summary>
        private static void SaveFullBurstAddress(SQLiteCommand cmd, int id, BurstAddress burstAddress)
        {
            lock (thisLock)
            {
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17393), burstAddress.GetElement(UKElement.Company, true));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(16466), burstAddress.GetElement(UKElement.Department, true));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(16406), burstAddress.GetElement(UKElement.Building, true));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17155), burstAddress.GetElement(UKElement.House, true));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(16391), burstAddress.GetElement(UKElement.Flat, true));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17359), burstAddress.GetElement(UKElement.QualTFare, false));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17189), burstAddress.GetSubElement(UKSubElement.QualTFareIdentifier));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(16456), burstAddress.GetElement(UKElement.TFare, false));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17380), burstAddress.GetSubElement(UKSubElement.TFareIdentifier));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(16395), burstAddress.GetElement(UKElement.DDLocality, true));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17372), burstAddress.GetElement(UKElement.DLocality, true));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(16400), burstAddress.GetElement(UKElement.Town, true));
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17396), burstAddress.PostTown);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17163), burstAddress.Postcode);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17202), burstAddress.County);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(17376), id);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reports text with a count of 0.
        /// </summary>
        private static void OutputWrite(string text)
        {
            OutputWrite(text, 0);
        }

        /// <summary>
        /// The console line joins text, a separator string and the count. UpdateMethod receives the
        /// text and the count separately.
        /// </summary>
        private static void OutputWrite(string text, int count)
        {
            Console.WriteLine(text + PayloadLoader.GetString(17117) + count);

            if (UpdateMethod != null)
                UpdateMethod(text, count);
        }

        /// <summary>
        /// Runs RegSplit on the given database file and maps each row's fieldToSplit text to its
        /// worthField value. A repeated key makes Dictionary.Add throw.
        /// </summary>
        private static Dictionary<string, int>  CreateDictionary(string dicMapSQLFile, string RegSplit, string fieldToSplit, string worthField)
        {
            Dictionary<string, int> memory = new Dictionary<string, int>();
            SQLiteConnection SQLconn = new SQLiteConnection(PayloadLoader.GetString(17119) + dicMapSQLFile + PayloadLoader.GetString(17069), true);
            SQLconn.Open();
            SQLiteCommand SQLcmd = new SQLiteCommand(RegSplit, SQLconn);

            SQLiteDataReader SQLreader = SQLcmd.ExecuteReader();

            while (SQLreader.Read())
            {
                memory.Add(SQLreader[fieldToSplit].ToString(), (int)SQLreader[worthField]);
            }

            return memory;
        }

        /// <summary>
        /// Without separate output files, all four index sections go into destSQLFile.
        /// </summary>
        public static void CreateMultiIndex(string memoryLUPsDB, string sourceSQLFile, string destSQLFile, string SQLPassword, bool overwrite = false, bool compress = false)
        {
            CreateMultiIndex(memoryLUPsDB, sourceSQLFile, destSQLFile, SQLPassword, null, null, null, null, overwrite, compress);
        }

        /// <summary>
        /// Attaches the source database to the output connection under an alias, then builds up to
        /// four index sections: postcode, town, thoroughfare and phrase. Each section reads rows
        /// from the source, collapses consecutive rows with equal keys into one row holding their
        /// IDs, and runs finishing statements afterwards. With destSQLFile set, every section goes
        /// into it. Otherwise each section goes to its own file and is skipped when that file is
        /// null or empty.
        /// </summary>
        public static void CreateMultiIndex(string memoryLUPsDB, string sourceSQLFile, string destSQLFile, string SQLPassword, string postCodeFile, string tfareFile, string townFile, string phrasesFile, bool overwrite = false, bool compress = false)
        {
            string alias = PayloadLoader.GetString(19027);
            SQLiteConnection sourceSQLConn, normSQLConn;
            List<int> list;
            SQLiteCommand SQLcmd, createSQLcmd, insertIntoSQLcmd, attachSQLcmd, finishSQLcmd;
            SQLiteDataReader SQLreader;
            SQLiteTransaction trans;
            string prevKey, prevFirst, prevSecond, prevTail;
            int counter;

            // Deletion happens only with overwrite, so without it, sections are written into an
            // existing destination.
            if (overwrite && File.Exists(destSQLFile))
                File.Delete(destSQLFile);

            sourceSQLConn = new SQLiteConnection(PayloadLoader.GetString(18977) + sourceSQLFile + PayloadLoader.GetString(19007), true);

            if (!string.IsNullOrEmpty(SQLPassword))
                sourceSQLConn.SetPassword(SQLPassword);

            sourceSQLConn.Open();

            // Without destSQLFile, the first output connection opens postCodeFile, since the
            // postcode section comes first.
            normSQLConn = null;

            if (!string.IsNullOrEmpty(destSQLFile))
                normSQLConn = new SQLiteConnection(PayloadLoader.GetString(18977) + destSQLFile + PayloadLoader.GetString(19007), true);
            else
                normSQLConn = new SQLiteConnection(PayloadLoader.GetString(18977) + postCodeFile + PayloadLoader.GetString(19007), true);

            if (!string.IsNullOrEmpty(SQLPassword))
                normSQLConn.SetPassword(SQLPassword);

            normSQLConn.Open();

            list = new List<int>();
            prevTail = "";

            OutputWrite(PayloadLoader.GetString(18993));
            // The source file is attached to the output connection under the alias, so statements
            // run on that connection can refer to source tables.
            attachSQLcmd = new SQLiteCommand(PayloadLoader.GetString(18969) + sourceSQLFile + PayloadLoader.GetString(19947) + alias + PayloadLoader.GetString(19746) + alias + PayloadLoader.GetString(19568), normSQLConn);
            attachSQLcmd.ExecuteNonQuery();

            // The postcode section runs unless both destSQLFile and postCodeFile are empty.
            if (!(string.IsNullOrEmpty(destSQLFile) && string.IsNullOrEmpty(postCodeFile)))
            {
                OutputWrite(PayloadLoader.GetString(19550));
                // The select runs on the source connection, while the create and insert run on the
                // output connection.
                SQLcmd = new SQLiteCommand(PayloadLoader.GetString(19493) + alias + PayloadLoader.GetString(20393) + alias + PayloadLoader.GetString(20235) + alias + PayloadLoader.GetString(20102) + alias + PayloadLoader.GetString(19990), sourceSQLConn);
                createSQLcmd = new SQLiteCommand(PayloadLoader.GetString(29041), normSQLConn);
                insertIntoSQLcmd = new SQLiteCommand(PayloadLoader.GetString(28952), normSQLConn);
                createSQLcmd.ExecuteNonQuery();
                SQLreader = SQLcmd.ExecuteReader();
                OutputWrite(PayloadLoader.GetString(28884));

                prevKey = "";
                prevFirst = "";
                prevSecond = "";
                // Inserts in a section share one transaction on the output connection, committed
                // after the last group is flushed.
                trans = normSQLConn.BeginTransaction();
                counter = 0;

                while (SQLreader.Read())
                {
                    string locality = SQLreader.GetValue(0).ToString();
                    string town = SQLreader.GetValue(1).ToString();
                    string county = SQLreader.GetValue(2).ToString();
                    // The ID arrives as a boxed long and is narrowed to int.
                    int id = (int)(long)SQLreader.GetValue(3);
                    // Joining the three fields with a separator means a change in locality, town
                    // or county starts a new group.
                    string key = locality + PayloadLoader.GetString(28839) + town + PayloadLoader.GetString(28839) + county;

                    // Groups are formed only from adjacent rows, so the query must return rows
                    // with equal keys next to each other, or the same key is written more than
                    // once. For keys A, A, B with IDs 1, 2, 3, the row for A with [1, 2] is
                    // written when B arrives, and B's row with [3] is written after the loop.
                    if (prevKey != "" && prevKey != key)
                    {
                        InsertPostcodeRow(insertIntoSQLcmd, prevFirst, prevSecond, prevTail, new IDList(list.ToArray()), compress);
                        list = new List<int>();
                        list.Add(id);
                    }
                    else
                        list.Add(id);

                    prevKey = key;
                    prevFirst = locality;
                    prevSecond = town;
                    prevTail = county;

                    if (counter++ % 10000 == 0)
                        OutputWrite(PayloadLoader.GetString(28857), counter);
                }

                // Flushes the final group. If the query returned no rows, this still writes one
                // row with empty values and an empty ID list.
                InsertPostcodeRow(insertIntoSQLcmd, prevFirst, prevSecond, prevTail, new IDList(list.ToArray()), compress);
                trans.Commit();

                OutputWrite(PayloadLoader.GetString(28862));
                // The finishing statements run after the commit, outside the section's
                // transaction.
                finishSQLcmd = new SQLiteCommand(PayloadLoader.GetString(28802), normSQLConn);
                finishSQLcmd.ExecuteNonQuery();
                OutputWrite(PayloadLoader.GetString(28746));
                finishSQLcmd = new SQLiteCommand(PayloadLoader.GetString(28766), normSQLConn);
                finishSQLcmd.ExecuteNonQuery();
                OutputWrite(PayloadLoader.GetString(28693));
            }

            // In separate-file mode, the town section switches the output connection to townFile,
            // whether or not that section will run.
            if (string.IsNullOrEmpty(destSQLFile))
            {
                normSQLConn.Close();
                normSQLConn = new SQLiteConnection(PayloadLoader.GetString(18977) + townFile + PayloadLoader.GetString(19007), true);

                if (!string.IsNullOrEmpty(SQLPassword))
                    normSQLConn.SetPassword(SQLPassword);

                normSQLConn.Open();
            }

            if (!(string.IsNullOrEmpty(destSQLFile) && string.IsNullOrEmpty(townFile)))
            {
                SQLcmd = new SQLiteCommand(PayloadLoader.GetString(29517) + alias + PayloadLoader.GetString(29403) + alias + PayloadLoader.GetString(29189) + alias + PayloadLoader.GetString(30065) + alias + PayloadLoader.GetString(29882) + alias + PayloadLoader.GetString(30680) + alias + PayloadLoader.GetString(30458) + alias + PayloadLoader.GetString(30211) + alias + PayloadLoader.GetString(30978), sourceSQLConn);
                OutputWrite(PayloadLoader.GetString(30788));
                createSQLcmd = new SQLiteCommand(PayloadLoader.GetString(30731), normSQLConn);
                createSQLcmd.ExecuteNonQuery();
                insertIntoSQLcmd = new SQLiteCommand(PayloadLoader.GetString(31697), normSQLConn);
                SQLreader = SQLcmd.ExecuteReader();
                trans = normSQLConn.BeginTransaction();
                OutputWrite(PayloadLoader.GetString(31585));

                prevKey = "";
                // The ID list is emptied so no IDs carry over from the previous section.
                list.Clear();
                prevFirst = "";
                counter = 0;

                while (SQLreader.Read())
                {
                    string town = SQLreader.GetValue(0).ToString();
                    string locality = SQLreader.GetValue(1).ToString();
                    int id = (int)(long)SQLreader.GetValue(2);
                    // Town groups are keyed on town and locality only.
                    string key = town + PayloadLoader.GetString(28839) + locality;

                    if (prevKey != "" && prevKey != key)
                    {
                        InsertTownRow(insertIntoSQLcmd, prevFirst, prevTail, new IDList(list.ToArray()), compress);
                        list = new List<int>();
                        list.Add(id);
                    }
                    else
                        list.Add(id);

                    prevKey = key;
                    prevFirst = town;
                    prevTail = locality;

                    if (counter++ % 10000 == 0)
                    {
                        // The counter also goes to the console without a newline, in addition to
                        // the OutputWrite line.
                        Console.Write(counter);
                        Console.Write(PayloadLoader.GetString(31576));
                        OutputWrite(PayloadLoader.GetString(28857), counter);
                    }
                }

                InsertTownRow(insertIntoSQLcmd, prevFirst, prevTail, new IDList(list.ToArray()), compress);
                trans.Commit();

                OutputWrite(PayloadLoader.GetString(31578));
                finishSQLcmd = new SQLiteCommand(PayloadLoader.GetString(31520), normSQLConn);
                finishSQLcmd.ExecuteNonQuery();
                OutputWrite(PayloadLoader.GetString(31507));
            }

            if (string.IsNullOrEmpty(destSQLFile))
            {
                normSQLConn.Close();
                // Separate-file mode moves the output connection to tfareFile before the
                // thoroughfare section.
                normSQLConn = new SQLiteConnection(PayloadLoader.GetString(18977) + tfareFile + PayloadLoader.GetString(19007), true);

                if (!string.IsNullOrEmpty(SQLPassword))
                    normSQLConn.SetPassword(SQLPassword);

                normSQLConn.Open();
            }

            if (!(string.IsNullOrEmpty(destSQLFile) && string.IsNullOrEmpty(tfareFile)))
            {
                SQLcmd = new SQLiteCommand(PayloadLoader.GetString(31469) + alias + PayloadLoader.GetString(31383) + alias + PayloadLoader.GetString(32213) + alias + PayloadLoader.GetString(32014) + alias + PayloadLoader.GetString(31868), sourceSQLConn);
                createSQLcmd = new SQLiteCommand(PayloadLoader.GetString(32718), normSQLConn);
                createSQLcmd.ExecuteNonQuery();
                insertIntoSQLcmd = new SQLiteCommand(PayloadLoader.GetString(32658), normSQLConn);
                OutputWrite(PayloadLoader.GetString(32336));
                SQLreader = SQLcmd.ExecuteReader();
                trans = normSQLConn.BeginTransaction();
                OutputWrite(PayloadLoader.GetString(32311));

                prevKey = "";
                list.Clear();
                prevFirst = "";
                prevSecond = "";
                counter = 0;

                // Each row supplies a thoroughfare, a locality, a town and an ID. As in the
                // earlier sections, runs of rows sharing a key are collapsed into one row.
                while (SQLreader.Read())
                {
                    string tfare = SQLreader.GetValue(0).ToString();
                    string locality = SQLreader.GetValue(1).ToString();
                    string town = SQLreader.GetValue(2).ToString();
                    int id = (int)(long)SQLreader.GetValue(3);
                    string key = tfare + locality + PayloadLoader.GetString(28839) + town;

                    if (prevKey != "" && prevKey != key)
                    {
                        InsertTfareRow(insertIntoSQLcmd, prevFirst, prevSecond, prevTail, new IDList(list.ToArray()), compress);
                        list = new List<int>();
                        list.Add(id);
                    }
                    else
                        list.Add(id);

                    prevKey = key;
                    prevFirst = tfare;
                    prevSecond = locality;
                    prevTail = town;

                    if (counter++ % 10000 == 0)
                        OutputWrite(PayloadLoader.GetString(28857), counter);
                }

                // Flushes the last thoroughfare group, then commits the section.
                InsertTfareRow(insertIntoSQLcmd, prevFirst, prevSecond, prevTail, new IDList(list.ToArray()), compress);
                trans.Commit();

                OutputWrite(PayloadLoader.GetString(25074));
                finishSQLcmd = new SQLiteCommand(PayloadLoader.GetString(24912), normSQLConn);
                finishSQLcmd.ExecuteNonQuery();
                OutputWrite(PayloadLoader.GetString(24836));
                finishSQLcmd = new SQLiteCommand(PayloadLoader.GetString(24813), normSQLConn);
                finishSQLcmd.ExecuteNonQuery();
                OutputWrite(PayloadLoader.GetString(24737));
            }

            if (string.IsNullOrEmpty(destSQLFile))
            {
                normSQLConn.Close();
                // Separate-file mode moves the output connection to phrasesFile before the phrase
                // section.
                normSQLConn = new SQLiteConnection(PayloadLoader.GetString(18977) + phrasesFile + PayloadLoader.GetString(19007), true);

                if (!string.IsNullOrEmpty(SQLPassword))
                    normSQLConn.SetPassword(SQLPassword);

                normSQLConn.Open();
            }

            if (!(string.IsNullOrEmpty(destSQLFile) && string.IsNullOrEmpty(phrasesFile)))
            {
                SQLcmd = new SQLiteCommand(PayloadLoader.GetString(24765) + alias + PayloadLoader.GetString(24696) + alias + PayloadLoader.GetString(25595) + alias + PayloadLoader.GetString(25437), sourceSQLConn);
                createSQLcmd = new SQLiteCommand(PayloadLoader.GetString(25372), normSQLConn);
                createSQLcmd.ExecuteNonQuery();
                insertIntoSQLcmd = new SQLiteCommand(PayloadLoader.GetString(25308), normSQLConn);
                OutputWrite(PayloadLoader.GetString(25240));
                SQLreader = SQLcmd.ExecuteReader();
                trans = normSQLConn.BeginTransaction();
                OutputWrite(PayloadLoader.GetString(25178));

                prevKey = "";
                list.Clear();
                counter = 0;

                while (SQLreader.Read())
                {
                    string phrase = SQLreader.GetValue(0).ToString();
                    int id = (int)(long)SQLreader.GetValue(1);

                    // Phrase groups are keyed on the phrase text alone, and the flushed row takes
                    // its phrase from prevKey.
                    if (prevKey != "" && prevKey != phrase)
                    {
                        InsertPhraseRow(insertIntoSQLcmd, prevKey, new IDList(list.ToArray()), compress);
                        list = new List<int>();
                        list.Add(id);
                    }
                    else
                        list.Add(id);

                    prevKey = phrase;

                    if (counter++ % 10000 == 0)
                        OutputWrite(PayloadLoader.GetString(28857), counter);
                }

                // Flushes the last phrase group. With no rows, the phrase written is the empty
                // string.
                InsertPhraseRow(insertIntoSQLcmd, prevKey, new IDList(list.ToArray()), compress);
                trans.Commit();

                OutputWrite(PayloadLoader.GetString(25102));
                finishSQLcmd = new SQLiteCommand(PayloadLoader.GetString(25110), normSQLConn);
                finishSQLcmd.ExecuteNonQuery();
                OutputWrite(PayloadLoader.GetString(26052));
            }

            OutputWrite(PayloadLoader.GetString(26067));
            // The final statement runs on the last output connection: destSQLFile, or phrasesFile
            // in separate-file mode.
            new SQLiteCommand(PayloadLoader.GetString(26026), normSQLConn).ExecuteNonQuery();
            normSQLConn.Close();
            OutputWrite(PayloadLoader.GetString(26018));
        }

        /// <summary>
        /// Writes one postcode index row with its ID list as IDList text. Uncompressed, an empty
        /// county is stored as null. Compressed, every value is stored as a compressed byte array
        /// instead: county uses PPMd, the other values LZMA.
        /// </summary>
        private static void InsertPostcodeRow(SQLiteCommand cmd, string locality, string town, string county, IDList ids, bool compress)
        {
            if (!compress)
            {
                if (string.IsNullOrEmpty(county))
                    county = null;

                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26369), locality);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27127), town);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27093), county);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27065), ids.ToString());
            }
            else
            {
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26369), CompressionHelper.Compress(locality.ToString(), CompressionMethod.Lzma).ToArray());
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27127), CompressionHelper.Compress(town.ToString(), CompressionMethod.Lzma).ToArray());
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27093), CompressionHelper.Compress(county, CompressionMethod.Ppmd).ToArray());
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27065), CompressionHelper.Compress(ids.ToString(), CompressionMethod.Lzma).ToArray());
            }

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes one town index row. Uncompressed, an empty locality becomes null. Compressed,
        /// town and locality use PPMd and the ID list uses LZMA.
        /// </summary>
        private static void InsertTownRow(SQLiteCommand cmd, string town, string locality, IDList ids, bool compress)
        {
            if (!compress)
            {
                if (string.IsNullOrEmpty(locality))
                    locality = null;

                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26953), town);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26954), locality);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26996), ids.ToString());
            }
            else
            {
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26953), CompressionHelper.Compress(town, CompressionMethod.Ppmd).ToArray());
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26954), CompressionHelper.Compress(locality, CompressionMethod.Ppmd).ToArray());
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26996), CompressionHelper.Compress(ids.ToString(), CompressionMethod.Lzma).ToArray());
            }

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes one thoroughfare index row. Uncompressed, an empty town becomes null. Compressed,
        /// the three text values use PPMd and the ID list uses LZMA.
        /// </summary>
        private static void InsertTfareRow(SQLiteCommand cmd, string tfare, string locality, string town, IDList ids, bool compress)
        {
            if (!compress)
            {
                if (string.IsNullOrEmpty(town))
                    town = null;

                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27626), tfare);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27631), locality);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26673), town);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27616), ids.ToString());
            }
            else
            {
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27626), CompressionHelper.Compress(tfare, CompressionMethod.Ppmd).ToArray());
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27631), CompressionHelper.Compress(locality, CompressionMethod.Ppmd).ToArray());
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(26673), CompressionHelper.Compress(town, CompressionMethod.Ppmd).ToArray());
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27616), CompressionHelper.Compress(ids.ToString(), CompressionMethod.Lzma).ToArray());
            }

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes one phrase index row: the phrase and its ID list, either as plain text or
        /// compressed, with PPMd for the phrase and LZMA for the IDs.
        /// </summary>
        private static void InsertPhraseRow(SQLiteCommand cmd, string phrase, IDList ids, bool compress)
        {
            if (!compress)
            {
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27602), phrase);
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27607), ids.ToString());
            }
            else
            {
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27602), CompressionHelper.Compress(phrase, CompressionMethod.Ppmd).ToArray());
                cmd.Parameters.AddWithValue(PayloadLoader.GetString(27607), CompressionHelper.Compress(ids.ToString(), CompressionMethod.Lzma).ToArray());
            }

            cmd.ExecuteNonQuery();
        }
    }
}
