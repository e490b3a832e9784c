/*
 * Builds and queries SQLite index tables through the connection held by m_engine, turning query
 * results into IStructuredSet objects. CreateIndexData copies rows from a source reader into a new
 * table inside one transaction, optionally grouping consecutive rows that share the same key
 * columns into one row whose last column holds the list of their set IDs. AddCommand registers
 * parameterised queries by ID, and the Get overloads bind values to them positionally and collect
 * the first column of each result row. The PreLoad methods fill in-memory dictionaries that
 * MemoryGet consults, and registered handlers receive progress counts while tables and indexes are
 * built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Threading;
using System;
using System.Threading;
using System.Data.Common;

namespace SydaVan.Core.Indexes.SQLLite
{
    public abstract class IndexBase
    {
        /// <summary>
        /// Registered queries keyed by the ID given to AddCommand; a later AddCommand with the same
        /// ID replaces the entry.
        /// </summary>
        protected Dictionary<string, CommandAndSet> m_Commands = new Dictionary<string, CommandAndSet>();
        protected bool m_useCompression = false;
        protected bool m_useObfuscation = false;
        protected object thisLock = new object();
        /// <summary>
        /// In-memory cache filled by PreLoadSetsIntoMemory and checked first by MemoryGet; null
        /// until a preload runs.
        /// </summary>
        protected Dictionary<string, IStructuredSet> m_dictSets = null;
        /// <summary>
        /// Key-to-ID-list text cache filled by PreLoadIDSIntoMemory; MemoryGet parses an entry into
        /// a new set on each lookup.
        /// </summary>
        protected Dictionary<string, string> m_dictIDS = null;
        protected Engine m_engine;
        /// <summary>
        /// Upper bound on rows collected per Get call; any negative value, including the default
        /// -1, means no limit.
        /// </summary>
        protected int m_maxResults = -1;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private RecordNotificationHandler m_recordNotificationHandler = null;

        public delegate void RecordNotificationHandler(string Table, int count);

        /// <summary>
        /// Add and remove swap the delegate without a lock: each pass reads the current delegate,
        /// builds a combined or reduced copy, and stores it only if the field still holds what was
        /// read, retrying otherwise so concurrent subscribers are not lost.
        /// </summary>
        public event RecordNotificationHandler recordNotificationHandler
        {
            add
            {
                RecordNotificationHandler lHandler = null;
                RecordNotificationHandler handler = m_recordNotificationHandler;
                do
                {
                    lHandler = handler;
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref m_recordNotificationHandler, lHandler + value, lHandler);
                } while (handler != lHandler);
            }
            remove
            {
                RecordNotificationHandler lHandler = null;
                RecordNotificationHandler handler = m_recordNotificationHandler;
                do
                {
                    lHandler = handler;
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref m_recordNotificationHandler, lHandler - value, lHandler);
                } while (handler != lHandler);
            }
        }

        /// <summary>
        /// Runs a two-column query and stores column 0 as the key and column 1 as the value in
        /// whichever cache its constructor received; the constructor overload chosen decides
        /// whether values become parsed sets or stay as raw text.
        /// </summary>
        internal class IndexLoader
        {
            internal SQLiteCommand Command2;
            internal Dictionary<string, IStructuredSet> SetsCache = null;
            internal Dictionary<string, string> IdsCache = null;

            internal IndexLoader(Dictionary<string, IStructuredSet> _dict, SQLiteCommand _Command, bool reserved = false)
            {
                SetsCache = _dict;
                Command2 = _Command;
            }

            internal IndexLoader(Dictionary<string, string> _dict, SQLiteCommand _Command, bool reserved = false)
            {
                Command2 = _Command;
                IdsCache = _dict;
            }

            /// <summary>
            /// Rows whose key converts to null or empty are skipped, and a repeated key overwrites
            /// the earlier entry because the indexer assignment is used rather than Add.
            /// </summary>
            internal void ReadSets()
            {
                string Key = null;
                string value = null;
                bool l = false;
                IStructuredSet list = null;
                SQLiteDataReader Reader = Command2.ExecuteReader();
                while (Reader.Read())
                {
                    Key = Convert.ToString(Reader.GetValue(0));
                    if (!string.IsNullOrEmpty(Key))
                    {
                        value = Convert.ToString(Reader.GetValue(1));
                        // SetsCache is non-null only when the set constructor was used, so this
                        // choice follows from the constructor, not from the row data.
                        l = SetsCache != null;
                        if (l)
                        {
                            list = new SetStructuredSet(IDList.Parse(value));
                            SetsCache[Key] = list;
                        }
                        else
                        {
                            IdsCache[Key] = value;
                        }
                    }
                }
                Reader.Close();
            }
        }

        /// <summary>
        /// Wraps an IndexLoader for a thread-pool callback and signals Done when loading ends,
        /// whether or not ReadSets threw.
        /// </summary>
        internal sealed class LoadWorker
        {
            public IndexLoader Loader;
            internal ManualResetEvent Done = new ManualResetEvent(false);

            internal void Run(object state)
            {
                try
                {
                    Loader.ReadSets();
                }
                finally
                {
                    // Setting the event in finally makes sure a waiter on Done is released even
                    // when the query fails.
                    Done.Set();
                }
            }
        }

        /// <summary>
        /// Pairs a prepared command with the kind of set Get builds from its results: Ordered gives
        /// a SetStructuredSet, any other type a SetDoubleStructuredSet.
        /// </summary>
        public struct CommandAndSet
        {
            public SQLiteCommand Command;
            public StructuredSetType SetType;

            public CommandAndSet(SQLiteCommand command, StructuredSetType setType = StructuredSetType.Ordered)
            {
                SetType = setType;
                Command = command;
            }

            public override string ToString()
            {
                string sCommand = null;
                sCommand = Command.CommandText;
                return sCommand;
            }
        }

        public int MaxResults
        {
            get { return m_maxResults; }
            set { m_maxResults = value; }
        }

        // this allows access to the connection that this index is using
        public SQLiteConnection Connection
        {
            // Returns null when no engine is attached instead of throwing.
            get { return m_engine == null ? null : m_engine.Connection; }
        }

        // this method populates the internal sharing KEY:VALUE pair set referenced by KEY
        public void PreLoadSetsIntoMemory(string SQLCommand)
        {
        	PreLoadSetsIntoMemory(SQLCommand, ref m_dictSets);
        }

        // this method populates the sharing KEY:VALUE pair set referenced by KEY but uses the given dicitonary (partial output).
        public void PreLoadSetsIntoMemory(string SQLCommand, ref Dictionary<string, IStructuredSet> SetsDicts)
        { 
            // The load runs on its own thread, and this method waits for it to finish before
            // returning.
            Thread t;
            IndexLoader dict;
            m_dictSets = SetsDicts;
            if (m_dictSets == null) m_dictSets = new Dictionary<string, IStructuredSet>();
            dict = new IndexLoader(m_dictSets, new SQLiteCommand(SQLCommand, m_engine.Connection), false);
            // The worker thread is joined right away, so the caller is blocked until ReadSets has
            // read every row.
            t = new Thread(new ThreadStart(dict.ReadSets));
            t.Start();
            t.Join();
        }

        // this method populates the internal sharing KEY:VALUE pair dictionary referenced by KEY
        public void PreLoadIDSIntoMemory(string SQLCommand)
        {
            // Replaces any earlier IDs dictionary. It is filled on a pool thread, and this method
            // waits until it is filled.
            LoadWorker m = new LoadWorker();
            // A fresh dictionary is built on each call, so entries from a previous preload are
            // discarded.
            m_dictIDS = new Dictionary<string, string>();
            m.Loader = new IndexLoader(m_dictIDS, new SQLiteCommand(SQLCommand, m_engine.Connection), false);
            ThreadPoolWait m_poolWait = new ThreadPoolWait();
            WaitCallback cb = new WaitCallback(m.Run);
            m_poolWait.QueueUserWorkItem(cb);
            // Blocks until LoadWorker.Run sets Done, then releases the event handle, since this
            // worker is not reused.
            m.Done.WaitOne();
            m.Done.Close();
        }

        // this method adds a command to be used by the object
        public CommandAndSet AddCommand(string ID, string Command, int paramCount, StructuredSetType setType = StructuredSetType.Ordered)
        {
            SQLiteCommand myCommand = null;
            CommandAndSet r;
            myCommand = new SQLiteCommand(Command, m_engine.Connection);
            // Parameters are unnamed and filled by position in Get, so paramCount must be at least
            // the number of values later passed to Get for this ID.
            for (int c = 0; c < paramCount; c++)
                myCommand.Parameters.Add(new SQLiteParameter());
            if (m_Commands.ContainsKey(ID))
                m_Commands.Remove(ID);
            r = new CommandAndSet(myCommand, setType);
            m_Commands.Add(ID, r);
            // Returning the pair lets a caller use Get(CommandAndSet, ...) directly without
            // looking the ID up again.
            return r;
        }

        // this method is used to create the index data from a sourceReader into the Connection of the object
        public void CreateIndexData(DbDataReader sourceReader, string indexName, params string[] Columns)
        {
            // Grouping is on by default, so consecutive source rows with equal key columns are
            // merged into one stored row.
            CreateIndexData(sourceReader, indexName, true, Columns);
        }

        // this method is used to create the index data from a sourceReader into the Connection of the object
        public void CreateIndexData(DbDataReader sourceReader, string indexName, bool group, params string[] Columns)
        {
            string createCommand = "";
            string insertCommand = "";
            string primaryCommand = "";
            string columns = "";

            // The table and column names are placed into the SQL text by string replacement, not
            // bound as parameters, so they become part of the statement as given.
            createCommand = "CREATE TABLE @tableName (@columns";
            insertCommand = "INSERT INTO @indexName @columns";

            createCommand = createCommand.Replace("@tableName", indexName);
            insertCommand = insertCommand.Replace("@indexName", indexName);

            // GetColumns is called twice because the table definition needs INT types on ID
            // columns while the insert needs the plain names; the parameter list it returns does
            // not depend on forCreate, so either call yields the same primaryCommand.
            columns = GetColumns(out primaryCommand, false, Columns);
            createCommand = createCommand.Replace("@columns", GetColumns(out primaryCommand, true, Columns));
            createCommand = createCommand.Replace("@primary", columns);
            insertCommand = insertCommand.Replace("@columns", columns);
            // primaryCommand lists one placeholder per column plus one extra, e.g. for two columns
            // "@param0, @param1, @param2", matching the names Insert adds, where the last slot
            // carries the set-ID list.
            insertCommand = insertCommand.Replace("@params", primaryCommand);

            ReadRecords(sourceReader, indexName, createCommand, insertCommand, group);
        }

        // this method is used to create the index data from a sqllite file into the Connection of the object
        public void CreateIndexData(string sourceSQLFile, string SQLPassword, string initSelectSQL, string indexName, RecordNotificationHandler eventHandler, params string[] Columns)
        {
            SQLiteConnection Src;
            bool haspassword;
            // A password is set only when one is supplied, and it must be set before Open for the
            // connection to use it.
            Src = new SQLiteConnection(string.Concat("Data Source=", sourceSQLFile, ";"), true);
            haspassword = !(string.IsNullOrEmpty(SQLPassword));
            if (haspassword)
                Src.SetPassword(SQLPassword);
            Src.Open();
            SQLiteCommand Command = null;
            SQLiteDataReader reader = null;
            Command = new SQLiteCommand(initSelectSQL, Src);
            try { 
		        reader = Command.ExecuteReader();
		        try { 
                    // The handler stays attached to this index after the call returns, so later
                    // builds and CreateIndex calls also notify it.
                    recordNotificationHandler += eventHandler;
                    CreateIndexData(reader, indexName, Columns);
                } finally {
                    // The reader is disposed before the command and connection that produced it;
                    // the outer finally disposes the command and connection even if ExecuteReader
                    // throws.
                    if (reader != null) reader.Dispose();
                }
            } finally {
				if (Command != null) Command.Dispose();
				Src.Dispose();
			}
        }

        /// <summary>
        /// Listeners get count 0 before the index is created and -1 after it; nothing is reported
        /// if ExecuteNonQuery throws.
        /// </summary>
        public void CreateIndex(string tableName, string indexName, params string[] Columns)
        {
            string createSQL;
            string primaryCommand;

            SQLiteCommand Command = null;
            bool bkgTask;

            if (m_recordNotificationHandler != null)
                m_recordNotificationHandler(indexName, 0);

            createSQL = "CREATE INDEX IF NOT EXISTS @indexName ON @tableName (@index);";

            createSQL = createSQL.Replace("@tableName", tableName);
            createSQL = createSQL.Replace("@indexName", indexName);
            // "@index" is replaced after "@indexName" because it is a prefix of it, and replacing
            // it first would corrupt the index name; e.g. table T, index I, columns A and B give
            // "CREATE INDEX IF NOT EXISTS I ON T (A,B);".
            createSQL = createSQL.Replace("@index", GetColumns(out primaryCommand, false, Columns));

            Command = new SQLiteCommand(createSQL, m_engine.Connection);
            Command.ExecuteNonQuery();

            bkgTask = m_recordNotificationHandler != null;
            if (bkgTask)
                m_recordNotificationHandler(indexName, -1);
        }

        /// <summary>
        /// Reassigns every registered command to the engine's current connection while holding the
        /// engine's SyncLock.
        /// </summary>
        internal void DisposeCommands()
        {
            lock (m_engine.SyncLock)
            {
                foreach (CommandAndSet cmdandSet in m_Commands.Values)
                    cmdandSet.Command.Connection = m_engine.Connection;
            }
        }

        // this method returns a CommandSet if the given Command (ID) exists in the model
        public IStructuredSet Get(string Command, params string[] p)
        {
            CommandAndSet cmdandSet = default(CommandAndSet);
            IStructuredSet result = null;
            if (m_Commands.ContainsKey(Command))
            {
                cmdandSet = m_Commands[Command];
                result = Get(cmdandSet, p);
            }
            return result;
        }

        // this method returns a CommandSet if the given Command (ID) exists in the model
        public IStructuredSet Get(string Command, params object[] p)
        {
            CommandAndSet cmdandSet = default(CommandAndSet);
            IStructuredSet result = null;
            if (m_Commands.ContainsKey(Command))
            {
                cmdandSet = m_Commands[Command];
                result = Get(cmdandSet, p);
            }
            return result;
        }

        // this method allows a command to be connected directly to the index rather than using the commands dictionary.
        protected internal IStructuredSet Get(int lastParamCount, CommandAndSet cmdandSet, params object[] p)
        {
            IStructuredSet result = null;
            result = Get(cmdandSet, p);
            return result;
        }

        // this method creates the actual resultant dataset from within a SQLite reader
        public IStructuredSet Get(CommandAndSet cmdandSet, params object[] p)
        {
            SQLiteCommand myCommand = null;
            IStructuredSet returnSetting = null;

            myCommand = cmdandSet.Command;
            if (myCommand == null)
                return null;
            // Add the Prepared params to the statement
            for (int i = 0; i < p.Length; i++)
            {
                // Only string arguments are packed and scrambled; numbers and other values are
                // bound unchanged so they still compare with the stored integer columns.
                if (m_useObfuscation && p[i].GetType() == typeof(string))
                    myCommand.Parameters[i].Value = Obfuscate.Scramble(Zip.PackString((string)p[i], 6));
                else
                    myCommand.Parameters[i].Value = p[i];
            }

            // fetch the set as usual
            returnSetting = null;
            using (SQLiteDataReader Reader = myCommand.ExecuteReader())
            {
                if (Reader.HasRows)
                {
                    if (cmdandSet.SetType == StructuredSetType.Ordered)
                        returnSetting = new SetStructuredSet();
                    else
                        returnSetting = new SetDoubleStructuredSet();
                    returnSetting.Begin();
                    string newString;
                    // Reader.Read runs before the count test, so with MaxResults 2 and five rows a
                    // third row is read but never appended, and the loop ends after two appends.
                    while (Reader.Read() && (m_maxResults < 0 || returnSetting.Count() < m_maxResults))
                    {
                        // With either flag on, column 0 must contain a byte array or the cast
                        // throws; the text is unpacked and unscrambled in the reverse of the order
                        // used when it was written.
                        if (m_useCompression || m_useObfuscation)
                            newString = Unobfuscate.UnScramble(Unzip.UnpackString((byte[])Reader.GetValue(0), 4));
                        else
                            newString = Convert.ToString(Reader.GetValue(0));
                        returnSetting.Append(newString);
                    }
                    // Begin and End enclose every Append; End is reached only when the reader had
                    // rows.
                    returnSetting.End();
                }
                Reader.Close();
            }
            return returnSetting;
        }
        
        // this method creates the actual resultant dataset from within a SQLite reader
        protected internal IStructuredSet Get(CommandAndSet cmdandSet, params string[] p)
        {
            SQLiteCommand myCommand = null;
            IStructuredSet returnSetting = null;

            myCommand = cmdandSet.Command;
            if (myCommand == null)
                return null;
            // Add the Prepared params to the statement
            for (int i = 0; i < p.Length; i++)
            {
                if (!m_useCompression && !m_useObfuscation)
                    myCommand.Parameters[i].Value = p[i];
                else
                    myCommand.Parameters[i].Value = Obfuscate.Scramble(Zip.PackString(p[i], 6));
            }

            // fetch the set as usual
            returnSetting = null;
            using (SQLiteDataReader Reader = myCommand.ExecuteReader())
            {
                if (Reader.HasRows)
                {
                    if (cmdandSet.SetType == StructuredSetType.Ordered)
                        returnSetting = new SetStructuredSet();
                    else
                        returnSetting = new SetDoubleStructuredSet();
                    returnSetting.Begin();
                    string newString;
                    // The same limit rule applies as in the object overload: a negative
                    // m_maxResults collects every row, otherwise collection stops once Count
                    // reaches it.
                    while (Reader.Read() && (m_maxResults < 0 || returnSetting.Count() < m_maxResults))
                    {
                        if (m_useCompression || m_useObfuscation)
                            newString = Unobfuscate.UnScramble(Unzip.UnpackString((byte[])Reader.GetValue(0), 4));
                        else
                            newString = Convert.ToString(Reader.GetValue(0));
                        returnSetting.Append(newString);
                    }
                    returnSetting.End();
                }
                Reader.Close();
            }
            return returnSetting;
        }

        // this method inserts the record from a source
        protected void Insert(SQLiteCommand cmd, bool obfuscate, IDList ids, params object[] p)
        {
            int c = p.Length;
            bool needSetID;
            cmd.Parameters.Clear();
            if (obfuscate)
            {
                for (int i = 0; i < c; i++)
                {
                    // Integer values are bound unchanged even when scrambling is on, so numeric ID
                    // columns stay comparable.
                    needSetID = p[i].GetType() == typeof(int);
                    if (needSetID)
                        cmd.Parameters.AddWithValue("@param" + i.ToString(), p[i]);
                    else
                        cmd.Parameters.AddWithValue("@param" + i.ToString(), Obfuscate.Scramble(Zip.PackString(Convert.ToString(p[i]), 6)));
                }
                // The ID list is packed with a different level (4) from the row values (6).
                cmd.Parameters.AddWithValue("@param" + c.ToString(), Obfuscate.Scramble(Zip.PackString(Convert.ToString(ids), 4)));
            }
            else
            {
                for (int i = 0; i < c; i++)
                    cmd.Parameters.AddWithValue("@param" + i.ToString(), p[i]);
                cmd.Parameters.AddWithValue("@param" + c.ToString(), Convert.ToString(ids));
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The last source column must hold an integer set ID; every column before it becomes a
        /// table column, so a reader with N fields writes N-1 values plus the ID list.
        /// </summary>
        private void ReadRecords(DbDataReader source, string tableName, string createCommand, string insertCommand, bool group = true)
        {
            int recCount = source.FieldCount;
            int count = 0;
            int setID = 0;
            object[] values = new object[recCount - 1];
            object[] groupedValues = new object[recCount - 1];
            string groupKey = "";
            string curGroup = "";
            List<int> setIDs = new List<int>();
            SQLiteConnection Destin = m_engine.Connection;
            // The table creation and every insert run in one transaction and are committed only
            // after the last row, so a failure part-way leaves none of the rows committed.
            SQLiteTransaction trans = Destin.BeginTransaction();
            try
            {
            SQLiteCommand objCreateCommand = new SQLiteCommand(createCommand, Destin);
            SQLiteCommand objInsertCommand = new SQLiteCommand(insertCommand, Destin);
            bool recordNotify = m_recordNotificationHandler != null;

            if (recordNotify)
                m_recordNotificationHandler(tableName + " (started)", 0);

            objCreateCommand.ExecuteNonQuery();

            for (int i = 0; i < recCount - 1; i++)
                values[i] = "";
            for (int i = 0; i < recCount - 1; i++) 
                groupedValues[i] = "";
            while (source.Read())
            {
                // The set ID is parsed from its text form, so a null or non-numeric value in the
                // last column makes int.Parse throw and ends the whole load.
                setID = int.Parse(Convert.ToString(source.GetValue(recCount - 1)));
                // A new array is allocated for each row because groupedValues keeps a reference to
                // the previous row's array; reusing one array would overwrite the values of the
                // group waiting to be written.
                values = new object[recCount - 1];
                groupKey = "";
                for (int i = 0; i < recCount - 1; i++)
                {
                    values[i] = source.GetValue(i);
                    // The group key joins the column texts with ':' after each one, so rows (a,b)
                    // give "a:b:".
                    groupKey = groupKey + Convert.ToString(values[i]) + ":";
                }
                if (!group)
                {
                    Insert(objInsertCommand, m_useObfuscation, new IDList(new int[] { setID }), values);
                }
                else
                {
                    // A group is written only when the key changes: rows with keys X,X,Y produce
                    // one insert for X carrying both set IDs when Y arrives, and Y starts a new
                    // list holding its own ID.
                    if (curGroup != "" && curGroup != groupKey)
                    {
                        Insert(objInsertCommand, m_useObfuscation, new IDList(setIDs.ToArray()), groupedValues);
                        setIDs = new List<int>();
                        setIDs.Add(setID);
                    }
                    else
                    {
                        setIDs.Add(setID);
                    }
                    curGroup = groupKey;
                    groupedValues = values;
                }
                // count is incremented after the test, so progress is reported on the 1st,
                // 10,001st, 20,001st row and so on.
                if (count++ % 10000 == 0)
                {
                    Console.WriteLine(count.ToString());
                    if (m_recordNotificationHandler != null)
                        m_recordNotificationHandler(tableName, count);
                }
            }
            // The last group is never followed by a key change, so it is written here after the
            // loop ends.
            if (group)
            {
                if (setIDs != null && setIDs.Count > 0)
                    Insert(objInsertCommand, m_useObfuscation, new IDList(setIDs.ToArray()), groupedValues);
            }

            trans.Commit();
            }
            finally
            {
                // Disposing the transaction without a commit rolls it back, so an exception
                // discards everything written by this call.
                trans.Dispose();
            }

            // The completed notification comes only after a successful commit, with the total
            // number of source rows read.
            if (m_recordNotificationHandler != null)
                m_recordNotificationHandler(tableName + " (completed)", count);
        }

        // this method returns the column string from a columns array
        protected string GetColumns(out string prms, bool forCreate, params string[] Columns)
        {
            string rg = "";
            string rt = "";
            int p = 0;
            string[] c = Columns;
            for (int i = 0; i < c.Length; i++) 
            {
                string Column = c[i];
                // The INT type is added to any column whose name contains "ID", a case-sensitive
                // match, and only for table creation.
                rt = string.Concat(rt, Column, (forCreate && Column.Contains("ID")) ? " INT" : "", ",");
                rg = string.Concat(rg, "@param", p.ToString(), ", ");
                p++;
            }
            rt = rt.TrimEnd(new char[] { ',' });
            prms = string.Concat(rg, "@param", p.ToString());
            return rt;
        }

        // this method attempts to load the sharing KEYs for a particular set
        protected IStructuredSet MemoryGet(string key)
        {
            IStructuredSet list = null;
            if (m_dictSets != null && m_dictSets.ContainsKey(key))
                return m_dictSets[key];
            if (m_dictIDS != null && m_dictIDS.ContainsKey(key))
            {
                string value = m_dictIDS[key];
                list = new SetStructuredSet(IDList.Parse(value));
            }
            else
            {
                list = null;
            }
            return list;
        }

        // this method attempts to load the sharing KEYs for a particular set
        protected IStructuredSet MemoryGet(params string[] keys)
        {
            IStructuredSet list = null;
            System.Text.StringBuilder key = null;
            string skey;
            // With no cache loaded, returns null before building the composite key.
            if (m_dictSets == null && m_dictIDS == null)
                return null;
            key = new StringBuilder(keys.Length * 4);
            for (int i = 0; i < keys.Length; i++)
            {
                key.Append(keys[i]);
                if (i != keys.Length - 1)
                    key.Append(':');
            }
            skey = key.ToString();
            if (m_dictSets != null && m_dictSets.ContainsKey(skey))
                return m_dictSets[skey];
            if (m_dictIDS != null && m_dictIDS.ContainsKey(skey))
            {
                string value = m_dictIDS[skey];
                list = new SetStructuredSet(IDList.Parse(value));
            }
            else
            {
                list = null;
            }
            return list;
        }
    }
}
