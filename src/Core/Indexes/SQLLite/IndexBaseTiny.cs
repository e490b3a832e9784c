/*
 * Builds and queries SQLite index tables. Rows from a source reader are grouped and written into
 * an index table, and lookups later read back the stored value lists and id lists and collect the
 * ids for a searched value into a structured set. CreateIndexData assembles the CREATE and INSERT
 * text from the string table and the column names. FillIndexTable then streams the reader inside
 * one transaction and calls InsertIndexRow once per finished group. Get keeps the last command,
 * parameters and result in three fields, so an identical repeated lookup returns the earlier set
 * without querying again. Progress is reported through recordNotificationHandler.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using SydaVan.Core.Extentions;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.Indexes.SQLLite
{
    public abstract class IndexBaseTiny : IndexBase
    {
        /// <summary>
        /// Receives a label and a count: 0 when work starts, a running row count while filling, and
        /// -1 when CreateIndex finishes.
        /// </summary>
        public event RecordNotificationHandler recordNotificationHandler;

        /// <summary>
        /// The three m_last fields form a one-entry cache for Get. It is hit only when both the
        /// parameter sequence and the command reference match the previous call, and a null result
        /// is cached too.
        /// </summary>
        private CommandAndSet m_lastCommandAndSet;
        private object[] m_lastParameters = null;
        private SydaVan.Core.Indexes.Sets.IStructuredSet m_lastResultSet;

        protected IndexBaseTiny() { }

        /// <summary>
        /// Defaults to grouped filling.
        /// </summary>
        public void CreateIndexData(System.Data.Common.DbDataReader sourceReader, string indexName, params string[] Columns)
        {
            CreateIndexData(sourceReader, indexName, true, Columns);
        }

        /// <summary>
        /// The group flag reaches FillIndexTable as useTransactions. It chooses between grouped
        /// rows and one inserted row per source record, while a transaction is begun either way.
        /// </summary>
        public void CreateIndexData(System.Data.Common.DbDataReader sourceReader, string indexName, bool group, params string[] Columns)
        {
            string parameterList = null;
            string SQLColumns = StringTable.Lookup(29937);
            string SQLInsert = StringTable.Lookup(29496);
            SQLColumns += StringTable.Lookup(29477) + indexName;
            SQLInsert += StringTable.Lookup(29477) + indexName;
            // parameterList is written by both GetColumns calls, so the value used for the INSERT
            // comes from the second call on the next line.
            string columnList = GetColumns(out parameterList, false, Columns);
            SQLColumns += StringTable.Lookup(29450) + GetColumns(out parameterList, true, Columns);
            SQLColumns += StringTable.Lookup(29481) + columnList;
            SQLInsert += StringTable.Lookup(29450) + columnList;
            SQLInsert += StringTable.Lookup(29468) + parameterList;
            FillIndexTable(sourceReader, indexName, SQLColumns, SQLInsert, group);
        }

        /// <summary>
        /// Opens its own connection to the source file only to read from it, while the index is
        /// written through m_engine.Connection. eventHandler is added to the event and stays
        /// subscribed after this call returns, so repeated calls add it again.
        /// </summary>
        public void CreateIndexData(string sourceSQLFile, string SQLPassword, string initSelectSQL, string indexName, RecordNotificationHandler eventHandler, params string[] Columns)
        {
            using (SQLiteConnection connection = new SQLiteConnection(StringTable.Lookup(29812) + sourceSQLFile + StringTable.Lookup(29714), true))
            {
                bool hasPassword = !string.IsNullOrEmpty(SQLPassword);
                if (hasPassword)
                    connection.SetPassword(SQLPassword);
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(initSelectSQL, connection))
                {
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        recordNotificationHandler += eventHandler;
                        CreateIndexData(reader, indexName, Columns);
                    }
                }
            }
        }

        /// <summary>
        /// Sends 0 before and -1 after running the CREATE statement on the engine connection.
        /// </summary>
        public void CreateIndex(string tableName, string indexName, params string[] Columns)
        {
            string parameterList = null;
            if (recordNotificationHandler != null)
                recordNotificationHandler(indexName, 0);
            string SQLCreate = StringTable.Lookup(29721);
            SQLCreate += StringTable.Lookup(30197) + tableName;
            SQLCreate += StringTable.Lookup(30180) + indexName;
            SQLCreate += StringTable.Lookup(30165) + GetColumns(out parameterList, false, Columns);
            SQLiteCommand command = new SQLiteCommand(SQLCreate, m_engine.Connection);
            command.ExecuteNonQuery();
            if (recordNotificationHandler != null)
                recordNotificationHandler(indexName, -1);
        }

        /// <summary>
        /// The reader must deliver at least two columns: the last is the record id, the one before
        /// it is the value whose ids are grouped, and the rest form the key prefix. Only
        /// consecutive rows are merged, so a reader not ordered by those columns yields several
        /// rows per key. Example with rows (A,x,1),(A,x,2),(A,y,3),(B,z,4): ids 1 and 2 share a
        /// group, y opens a second group, and B flushes one row holding x.y and both id groups; z
        /// is written after the loop.
        /// </summary>
        private void FillIndexTable(System.Data.Common.DbDataReader reader, string tableName, string SQLColumns, string SQLInsert, bool useTransactions = true)
        {
            int fieldCount = reader.FieldCount;
            object[] values = new object[fieldCount - 1];
            object[] lastValues = new object[fieldCount - 1];
            string SQLlasthandle = "";
            string SQLhandle = "";
            List<int> lastIds = new List<int>();
            List<string> lastVals = new List<string>();
            string idList = "";
            SQLiteConnection activeConnection = m_engine.Connection;
            // Everything below runs in one transaction. Commit is reached only when no step
            // throws; otherwise the finally block disposes the transaction uncommitted.
            SQLiteTransaction useTransaction = activeConnection.BeginTransaction();
            try
            {
            SQLiteCommand creatingCommand = new SQLiteCommand(SQLColumns, activeConnection);
            SQLiteCommand insertCommand = new SQLiteCommand(SQLInsert, activeConnection);
            bool eventExists = recordNotificationHandler != null;

            if (eventExists)
                recordNotificationHandler(tableName + " - Columns created", 0);
            creatingCommand.ExecuteNonQuery();
            for (int i = 0; i < fieldCount - 1; i++)
                values[i] = "";
            for (int i = 0; i < fieldCount - 1; i++)
                lastValues[i] = "";

            int CurrentId = 0;
            while (reader.Read())
            {
                // rindex goes through ToString and Convert.ToInt32, so a non-numeric id column
                // throws and abandons the whole transaction.
                int rindex = Convert.ToInt32(reader.GetValue(fieldCount - 1).ToString());
                string CurrentValue = reader.GetValue(fieldCount - 2).ToString();
                // A fresh array each row matters, because lastValues keeps a reference to the
                // previous row's array at the end of the loop.
                values = new object[fieldCount - 1];
                string SQLInsertTemp = "";
                string SQLPrefixTemp = "";
                for (int i = 0; i < fieldCount - 1; i++)
                {
                    values[i] = reader.GetValue(i);
                    // SQLInsertTemp joins every key column plus the value, and SQLPrefixTemp
                    // leaves the value out. Comparing both with the previous row decides whether
                    // the row extends the current id group, starts a new value under the same
                    // prefix, or closes the prefix.
                    SQLInsertTemp += values[i].ToString() + ",";
                    if (i < fieldCount - 2)
                        SQLPrefixTemp += values[i].ToString() + ",";
                }
                if (!useTransactions)
                {
                    IDList hex = new IDList(new int[] { rindex });
                    Insert(insertCommand, m_useObfuscation, hex, values);
                }
                else
                {
                    // Same prefix and same value: only the id list grows.
                    if (SQLlasthandle == SQLInsertTemp)
                    {
                        lastIds.Add(rindex);
                    }
                    else if (SQLhandle == SQLPrefixTemp)
                    {
                        // Same prefix, new value: the finished id group is appended to idList with
                        // a separator and the new value starts its own group. This keeps lastVals
                        // and the id groups in matching order.
                        IDList hex = new IDList(lastIds.ToArray());
                        idList = idList + hex.ToString() + StringTable.Lookup(30102);
                        lastIds = new List<int>();
                        lastIds.Add(rindex);
                        lastVals.Add(CurrentValue);
                    }
                    else if (SQLlasthandle != "" && SQLlasthandle != SQLInsertTemp)
                    {
                        // New prefix: the pending group completes idList, and one row is written
                        // with the previous row's values. Setting idList to null is harmless
                        // because string concatenation treats null as empty.
                        IDList hex = new IDList(lastIds.ToArray());
                        idList += hex.ToString();
                        InsertIndexRow(insertCommand, m_useObfuscation, idList, lastVals, lastValues);
                        lastIds = new List<int>();
                        lastVals = new List<string>();
                        idList = null;
                        lastVals.Add(CurrentValue);
                        lastIds.Add(rindex);
                    }
                    else
                    {
                        // Reached only for the first row, when no previous key exists.
                        lastIds.Add(rindex);
                        lastVals.Add(CurrentValue);
                    }
                    SQLlasthandle = SQLInsertTemp;
                    SQLhandle = SQLPrefixTemp;
                    lastValues = values;
                }
                // Fires on the first row and then every 10000 rows. The test sees 0, 10000 and so
                // on before the increment, so the reported counts are 1, 10001 and so on.
                if (CurrentId++ % 10000 == 0)
                {
                    Debug.WriteLine(CurrentId.ToString());
                    eventExists = recordNotificationHandler != null;
                    if (eventExists)
                        recordNotificationHandler(tableName, CurrentId);
                }
            }
            if (useTransactions)
            {
                // Flushes the group still pending at the end of input. With an empty reader
                // lastIds is empty and nothing is written.
                if (lastIds != null && lastIds.Count > 0)
                {
                    IDList hex = new IDList(lastIds.ToArray());
                    idList += hex.ToString();
                    InsertIndexRow(insertCommand, m_useObfuscation, idList, lastVals, lastValues);
                }
            }
            useTransaction.Commit();
            if (recordNotificationHandler != null)
                recordNotificationHandler(tableName + " - Records processed!", CurrentId);
            }
            finally
            {
                useTransaction.Dispose();
            }
        }

        private void InsertIndexRow(SQLiteCommand command, bool useObfuscation, string ParameterName, List<string> Columns, params object[] Parameters)
        {
            var parCount = Parameters.Length;
            command.Parameters.Clear();
            if (useObfuscation)
            {
                int i;
                for (i = 0; i < parCount - 1; i++)
                {
                    // Integers go in as they are; any other key is turned into a string and
                    // compressed with size 6, the size Get decodes the value column with.
                    if (Parameters[i].GetType() == typeof(int))
                        command.Parameters.AddWithValue("@PARAM" + i, Parameters[i]);
                    else
                        command.Parameters.AddWithValue("@PARAM" + i, Nibble.Compress(Parameters[i].ToString(), 6).ToArray());
                }
                command.Parameters.AddWithValue("@PARAM" + (parCount - 1), Nibble.Compress(Columns.ToSeperatedString('.'), 6).ToArray());
                // The id string uses size 4, the same size Get decodes column 0 with.
                command.Parameters.AddWithValue("@PARAM" + parCount, Nibble.Compress(ParameterName, 4).ToArray());
            }
            else
            {
                for (int i = 0; i < parCount - 1; i++)
                    command.Parameters.AddWithValue("@PARAM" + i, Parameters[i]);
                command.Parameters.AddWithValue("@PARAM" + parCount, ParameterName);
            }
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Uses the CommandAndSet stored under the name, so its registered set type applies.
        /// </summary>
        public SydaVan.Core.Indexes.Sets.IStructuredSet Get(string Command, params string[] p)
        {
            CommandAndSet set = m_Commands[Command];
            return Get(set, p);
        }

        /// <summary>
        /// Reuses the stored SQL command but always builds an ordered set. A new wrapper on each
        /// call still hits the cache, because the cache compares commands, not wrappers.
        /// </summary>
        public SydaVan.Core.Indexes.Sets.IStructuredSet Get(string Command, params object[] p)
        {
            SQLiteCommand command = m_Commands[Command].Command;
            return Get(new CommandAndSet(command, StructuredSetType.Ordered), p);
        }

        protected internal SydaVan.Core.Indexes.Sets.IStructuredSet Get(CommandAndSet cmdandSet, params object[] p)
        {
            return Get(1, cmdandSet, p);
        }

        /// <summary>
        /// The first p.Length - lastParamCount values are bound to the command's parameters by
        /// position. The last lastParamCount values are never sent to the database; they pick
        /// entries out of each returned row. For p = {"k", 7, "x"} and lastParamCount 1, parameters
        /// 0 and 1 are bound and "x" is searched for in each row's value list.
        /// </summary>
        protected internal SydaVan.Core.Indexes.Sets.IStructuredSet Get(int lastParamCount, CommandAndSet cmdandSet, params object[] p)
        {
            // On a cache hit the same set instance handed out before is returned, so callers share
            // it.
            if (m_lastParameters != null && Enumerable.SequenceEqual(p, m_lastParameters) && m_lastCommandAndSet.Command == cmdandSet.Command)
                return m_lastResultSet;
            SQLiteCommand command = cmdandSet.Command;
            // Returns null without updating the cache.
            if (command == null)
                return null;
            for (int i = 0; i < p.Length - lastParamCount; i++)
            {
                if (!m_useObfuscation && p[i].GetType() == typeof(string))
                    command.Parameters[i].Value = Nibble.Compress((string)p[i], 6).ToArray();
                else
                    command.Parameters[i].Value = p[i];
            }

            string[] WhereParams = new string[lastParamCount];
            for (int i = 0; i < lastParamCount; i++)
                WhereParams[i] = p[p.Length - lastParamCount + i].ToString();

            IStructuredSet resultSet = null;
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                if (reader.HasRows)
                {
                    // With no rows, resultSet stays null, and that null is what gets cached and
                    // returned.
                    resultSet = (cmdandSet.SetType == StructuredSetType.Ordered) ? new OrderedSet() : (IStructuredSet)(new IntervalTreeSets());
                    resultSet.Lock();
                    // A negative m_maxResults means no limit. Otherwise reading stops once the
                    // set's Count reaches the limit, checked before each row.
                    while (reader.Read() && (m_maxResults < 0 || resultSet.Count < m_maxResults))
                    {
                        // Column 1 holds the '.'-joined values and column 0 the id groups in the
                        // same order. The position of a searched value in the first therefore
                        // selects its id group in the second.
                        string IndexString = DecodeIndexValue(reader.GetValue(1), 6);
                        string[] whereValues = WhereParams;
                        for (int indexParam = 0; indexParam < whereValues.Length; indexParam++)
                        {
                            string IndexValue = whereValues[indexParam];
                            int index = FindValuePosition(IndexString, IndexValue);
                            string theColumn = DecodeIndexValue(reader.GetValue(0), 4);
                            // A negative position means the value is absent from this row, and the
                            // row adds nothing.
                            bool retain = (index >= 0);
                            if (retain)
                            {
                                theColumn = theColumn.Split('.')[index];
                                resultSet.AddRanges(theColumn);
                            }
                        }
                    }
                    resultSet.UnLock();
                }
                reader.Close();
            }
            m_lastResultSet = resultSet;
            m_lastParameters = p;
            m_lastCommandAndSet = cmdandSet;
            return resultSet;
        }

        private string DecodeIndexValue(object text, int target_size)
        {
            // Stored columns are bytes and are decoded when either flag is set; otherwise the
            // value is used in its string form.
            return (m_useCompression || m_useObfuscation) ? Nibble.Decompress((byte[])text, target_size).ToString() : text.ToString();
        }

        /// <summary>
        /// Returns -1 for null input. Otherwise the position comes from MyBinarySearch over the
        /// '.'-split values, and a binary search needs them sorted, while the filling step keeps
        /// them in reader order.
        /// </summary>
        private int FindValuePosition(string indexSearchValues, string searchvalue)
        {
            if (indexSearchValues == null)
                return -1;
            string[] arr = indexSearchValues.Split('.');
            return arr.MyBinarySearch(searchvalue, -1, -1);
        }
    }
}
