using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Threading;

namespace SydaVan.Core.Indexes.SQLLite {
	/// <summary>
	/// AddCommand, the preload and create methods and ResetCommands dereference m_engine directly,
	/// so a subclass must set it before they run; Connection alone returns null when there is no
	/// engine.
	/// </summary>
	public abstract class IndexBase {
		/// <summary>
		/// Insert passes 0 with a suffixed name at the start, the running row count every 10000
		/// rows, and the total with another suffix at the end; CreateIndex passes 0 before and -1
		/// after.
		/// </summary>
		public delegate void RecordNotificationHandler(string Table, int count);

		public struct CommandAndSet {
			public CommandAndSet(SQLiteCommand command, StructuredSetType setType = StructuredSetType.Ordered) {
				Command = command;
				SetType = setType;
			}
			public override string ToString() {
				return Command.CommandText;
			}
			public SQLiteCommand Command;
			public StructuredSetType SetType;
		}

		/// <summary>
		/// Runs a two-column query and fills whichever one dictionary its constructor received; the
		/// first column is the key and the second an id list.
		/// </summary>
		internal class SetLoader {
			internal SQLiteCommand Command2;
			internal Dictionary<string, IStructuredSet> SetsDict = null;
			internal Dictionary<string, string> IdsDict = null;

			internal SetLoader(Dictionary<string, IStructuredSet> sets, SQLiteCommand command, bool unused = false) {
				Command2 = command;
				SetsDict = sets;
			}

			internal SetLoader(Dictionary<string, string> ids, SQLiteCommand command, bool unused = false) {
				Command2 = command;
				IdsDict = ids;
			}

			internal void Load() {
				SQLiteDataReader reader = Command2.ExecuteReader();
				while (reader.Read()) {
					string key = reader[0].ToString();
					if (!string.IsNullOrEmpty(key)) {
						string value = reader[1].ToString();
						if (SetsDict != null) {
							// Sets are parsed here once, while the string dictionary keeps the raw
							// text, which MemoryGet parses again on every hit. A key seen twice
							// makes Add throw and ends the load.
							IStructuredSet set = new OrderedSet(IDList.Parse(value));
							SetsDict.Add(key, set);
						} else
							IdsDict.Add(key, value);
					}
				}
				reader.Close();
			}
		}

		public event RecordNotificationHandler recordNotificationHandler;

		/// <summary>The indexes of a database with their SQL, as SQLiteIndexes reads them.</summary>
		public const string SQL_SELECT_IDX = "SELECT name, tbl_name, sql FROM sqlite_master WHERE type = 'index' AND sql IS NOT NULL";
		/// <summary>
		/// Keyed by a caller-chosen ID; AddCommand replaces an entry that already has that ID.
		/// </summary>
		protected Dictionary<string, CommandAndSet> m_Commands = new Dictionary<string, CommandAndSet>();

		protected Engine m_engine;
		/// <summary>
		/// Read only by the Get overloads: when set, the string overload compresses every value and
		/// both overloads read the result column as a byte array decoded with CompressedString.
		/// </summary>
		protected bool m_useCompression = false;
		/// <summary>
		/// When set, Insert binds values and the id list as CompressedString bytes, and Get binds
		/// compressed strings and decodes results.
		/// </summary>
		protected bool m_useObfuscation = false;

		protected object thisLock = new object();

		public SQLiteConnection Connection { get { return m_engine != null ? m_engine.Connection : null; } }


		/// <summary>
		/// Points every stored command at the engine's current connection, under the engine's lock;
		/// commands created before the connection changed would otherwise still use the old one.
		/// </summary>
		internal void ResetCommands() {
			lock (m_engine.lockObject) {
				foreach (var cs in m_Commands.Values)
					cs.Command.Connection = m_engine.Connection;
			}
		}

		/// <summary>
		/// Parsed sets, consulted first by MemoryGet.
		/// </summary>
		protected Dictionary<string, IStructuredSet> m_dictSets = null;
		/// <summary>
		/// Raw id-list strings, consulted after m_dictSets and parsed into a new OrderedSet on each
		/// hit.
		/// </summary>
		protected Dictionary<string, string> m_dictIDS = null;

		protected int m_maxResults = -1;
		/// <summary>
		/// A negative value means no limit. Get checks the limit only between rows, after reading
		/// the next one: with MaxResults 2 and a first row whose ranges bring Count to 3, the
		/// second row is read but not added and the result keeps all 3.
		/// </summary>
		public int MaxResults { get { return m_maxResults; } set { m_maxResults = value;  } }

		public void PreLoadSetsIntoMemory(string SQLCommand) {
			// Passing m_dictSets by reference makes repeated calls add to the same dictionary, so
			// a key loaded twice throws.
			PreLoadSetsIntoMemory(SQLCommand, ref m_dictSets);
		}

		/// <summary>
		/// The ref argument is read but never assigned: a caller passing null keeps null, while
		/// this instance gets the new dictionary.
		/// </summary>
		public void PreLoadSetsIntoMemory(string SQLCommand, ref Dictionary<string, IStructuredSet> SetsDicts) {
			m_dictSets = SetsDicts;

			bool SetsDictCreated = m_dictSets == null;
			if (SetsDictCreated)
				m_dictSets = new Dictionary<string, IStructuredSet>();

			SetLoader loader = new SetLoader(m_dictSets, new SQLiteCommand(SQLCommand, m_engine.Connection), false);
			// The load runs on its own thread, but Join blocks the caller until it ends, so
			// m_dictSets is filled on return.
			Thread loadThread = new Thread(new ThreadStart(loader.Load));
			loadThread.Start();
			loadThread.Join();
		}

		/// <summary>
		/// Unlike the sets preload, this always starts from an empty dictionary, dropping any ids
		/// loaded before.
		/// </summary>
		public void PreLoadIDSIntoMemory(string SQLCommand) {
			// Loading is queued to the thread pool and awaited, so m_dictIDS is full when this
			// method returns.
			m_dictIDS = new Dictionary<string, string>();
			SetLoader loader = new SetLoader(m_dictIDS, new SQLiteCommand(SQLCommand, m_engine.Connection), false);
			WaitCallback threadedWork = delegate(object state) {
				loader.Load();
			};
			ThreadPoolWait tpwait = new SydaVan.Core.Threading.ThreadPoolWait();
			tpwait.QueueUserWorkItem(threadedWork);
			tpwait.WaitOne();
		}

		/// <summary>
		/// The command gets paramCount unnamed parameters that Get fills by position; calling Get
		/// with more values than paramCount fails on Parameters[i].
		/// </summary>
		public CommandAndSet AddCommand(string ID, string Command, int paramCount, StructuredSetType setType = StructuredSetType.Ordered) {
			SQLiteCommand cmd = new SQLiteCommand(Command, m_engine.Connection);
			int count = 0;

			while (count < paramCount) {
				cmd.Parameters.Add(new SQLiteParameter());
				count++;
			}

			if (m_Commands.ContainsKey(ID))
				m_Commands.Remove(ID);

			CommandAndSet ret = new CommandAndSet(cmd, setType);
			m_Commands.Add(ID, ret);
			return ret;
		}

		public void CreateIndexData(DbDataReader sourceReader, string indexName, params string[] Columns) {
			CreateIndexData(sourceReader, indexName, true, Columns);
		}

		/// <summary>
		/// Both statements are built from looked-up fragments around indexName; the create
		/// statement takes the column list with its create-time additions, the insert statement the
		/// plain list and the numbered placeholders in prms.
		/// </summary>
		public void CreateIndexData(DbDataReader sourceReader, string indexName, bool group, params string[] Columns) {
			string createSql = StringTable.Lookup(28949);
			string insertSql = StringTable.Lookup(29322);
			string prms;

			createSql = createSql + StringTable.Lookup(29038) + indexName;
			insertSql = insertSql + StringTable.Lookup(29038) + indexName;
			string columns = GetColumns(out prms, false, Columns);
			// This second call overwrites prms with the same value, since prms depends only on the
			// number of columns.
			createSql = createSql + StringTable.Lookup(29028) + GetColumns(out prms, true, Columns);
			createSql = createSql + StringTable.Lookup(29053) + columns;
			insertSql = insertSql + StringTable.Lookup(29028) + columns;
			insertSql = insertSql + StringTable.Lookup(28940) + prms;

			Insert(sourceReader, indexName, createSql, insertSql, group);
		}

		/// <summary>
		/// Joins the column names with a looked-up separator and trims trailing commas. prms gets
		/// one numbered placeholder per column plus one more: for columns a and b the numbers are
		/// 0, 1 and 2, and Insert binds the id list to that last number.
		/// </summary>
		protected string GetColumns(out string prms, bool forCreate, params string[] Columns) {
			string columns = "";
			string values = "";
			int paramIndex = 0;

			foreach (string column in Columns) {
				// Only when forCreate is true does a column whose name starts with a looked-up
				// prefix get a looked-up suffix appended.
				columns = columns + column + (forCreate && column.StartsWith(StringTable.Lookup(29243)) ? StringTable.Lookup(29638) : "") + StringTable.Lookup(29635);
				values = values + StringTable.Lookup(29646) + paramIndex.ToString() + StringTable.Lookup(29643);
				paramIndex++;
			}

			columns = columns.TrimEnd(new char[] { ',' });
			prms = values + StringTable.Lookup(29646) + paramIndex.ToString();
			return columns;
		}

		/// <summary>
		/// The reader's last column is the record id and the earlier columns are the key values
		/// written per row; when grouping, rows must arrive sorted by those key columns.
		/// </summary>
		private void Insert(DbDataReader aReader, string IndexName, string createSQL, string insertSQL, bool group = true) {
			int fieldCount = aReader.FieldCount;
			object[] row = new object[fieldCount - 1];
			object[] prevRow = new object[fieldCount - 1];
			string prevKey = "";
			List<int> Connectors = new List<int>();

			SQLiteConnection wCon = m_engine.Connection;
			SQLiteTransaction su = wCon.BeginTransaction();
			try {
			SQLiteCommand create = new SQLiteCommand(createSQL, wCon);
			SQLiteCommand insert = new SQLiteCommand(insertSQL, wCon);

			bool sendNotifications = recordNotificationHandler != null;
			if (sendNotifications)
				recordNotificationHandler(IndexName + StringTable.Lookup(29671), 0);

			create.ExecuteNonQuery();

			for (int x = 0; x < fieldCount - 1; x++)
				row[x] = "";
			for (int x = 0; x < fieldCount - 1; x++)
				prevRow[x] = "";

			int index = 0;
			while (aReader.Read()) {
				// The id column is converted through its string form, so a non-numeric value
				// throws FormatException and nothing is committed.
				int thisID = Convert.ToInt32(aReader[fieldCount - 1].ToString());
				// A fresh array per row matters: prevRow keeps a reference to the last row, which
				// must not change when the next row is read.
				row = new object[fieldCount - 1];
				string key = "";

				for (int i = 0; i < row.Length; i++) {
					row[i] = aReader[i];
					// The key is only compared with the previous row's key to detect a change.
					key = key + row[i].ToString() + StringTable.Lookup(29675);
				}

				if (!group) {
					Insert(insert, m_useObfuscation, new IDList(new int[] { thisID }), row);
				} else {
					// Ids accumulate while the key stays the same and are flushed with the
					// previous row's values when it changes. Rows (A,1), (A,2), (B,3), (A,4) give
					// A with 1,2, then B with 3, then A with 4, so only a sorted reader yields one
					// row per key.
					if (prevKey != "" && prevKey != key) {
						Insert(insert, m_useObfuscation, new IDList(Connectors.ToArray()), prevRow);
						Connectors = new List<int>();
						Connectors.Add(thisID);
					} else {
						Connectors.Add(thisID);
					}

					prevKey = key;
					prevRow = row;
				}

				// The post-increment makes this fire on the first row and then every 10000 rows,
				// reporting 1, 10001, 20001 and so on.
				if (index++ % 10000 == 0) {
					System.Diagnostics.Debug.WriteLine(index.ToString());
					if (recordNotificationHandler != null)
						recordNotificationHandler(IndexName, index);
				}
			}

			// final write to index
			if (group) {
				// Writes the last group, which no key change follows.
				if (Connectors != null && Connectors.Count > 0)
					Insert(insert, m_useObfuscation, new IDList(Connectors.ToArray()), prevRow);
			}

			// Table creation and all inserts share one transaction; if anything throws before this
			// point, nothing is committed and it is rolled back.
			su.Commit();

			// Reports the total row count after the commit.
			if (recordNotificationHandler != null)
				recordNotificationHandler(IndexName + StringTable.Lookup(29685), index);
			} finally {
				su.Dispose();
			}
		}

		/// <summary>
		/// Opens a separate SQLite file for reading, with a connection string built from looked-up
		/// fragments around the path, and sets the password before Open when one is given. The
		/// handler stays subscribed after return, so each call adds another and later notifications
		/// reach them all.
		/// </summary>
		public void CreateIndexData(string sourceSQLFile, string SQLPassword, string initSelectSQL, string indexName, RecordNotificationHandler eventHandler, params string[] Columns) {
			SQLiteConnection sourceConn = new SQLiteConnection(StringTable.Lookup(29259) + sourceSQLFile + StringTable.Lookup(29284), true);

			if (!string.IsNullOrEmpty(SQLPassword)) {
				sourceConn.SetPassword(SQLPassword);
			}

			sourceConn.Open();

			SQLiteCommand cmd = new SQLiteCommand(initSelectSQL, sourceConn);
			try {

				using (SQLiteDataReader sourceReader = cmd.ExecuteReader()) {
					recordNotificationHandler += eventHandler;
					CreateIndexData(sourceReader, indexName, Columns);
				}
			} finally {
				if (cmd != null)
					cmd.Dispose();
				sourceConn.Dispose();
			}
		}

		public void CreateIndex(string tableName, string indexName, params string[] Columns) {
			bool reportProgress = recordNotificationHandler != null;
			if (reportProgress) {
				RecordNotificationHandler eventHandler = recordNotificationHandler;
				string tableNameX = indexName;
				int recordCountX = 0;
				eventHandler(tableNameX, recordCountX);
			}

			string sql = StringTable.Lookup(29280);
			string vals;

			sql = sql + StringTable.Lookup(29226) + tableName;
			sql = sql + StringTable.Lookup(29212) + indexName;
			// The placeholder list from GetColumns is not needed for an index and is dropped.
			sql = sql + StringTable.Lookup(29216) + GetColumns(out vals, false, Columns);
			SQLiteCommand cmd = new SQLiteCommand(sql, m_engine.Connection);
			cmd.ExecuteNonQuery();

			if (recordNotificationHandler != null)
				recordNotificationHandler(indexName, -1);
		}
		#region Members the PAF indexes call by other names
		/// <summary>
		/// Most members here forward their arguments unchanged; the string[] forms reach the string
		/// overload of Get and the object[] forms the object overload, which bind parameters
		/// differently.
		/// </summary>
		protected CommandAndSet CreateCommand(string ID, string Command, int paramCount, StructuredSetType setType = StructuredSetType.Ordered) { return AddCommand(ID, Command, paramCount, setType); }
		protected static CommandAndSet CreateCommandAndSet(IndexBase index, string ID, string Command, int paramCount, StructuredSetType setType) { return index.AddCommand(ID, Command, paramCount, setType); }
		protected IStructuredSet GetSet(CommandAndSet cmdandSet, object[] p) { return Get(cmdandSet, p); }
		protected IStructuredSet GetCreate(int lastParamCount, CommandAndSet cmdandSet, object[] p) { return Get(lastParamCount, cmdandSet, p); }
		protected IStructuredSet ExecuteStructuredSetCommand(CommandAndSet cmdandSet, params string[] p) { return Get(cmdandSet, p); }
		protected IStructuredSet ExecuteStructuredSetCommand(CommandAndSet cmdandSet, params object[] p) { return Get(cmdandSet, p); }
		protected IStructuredSet SqlCommand(CommandAndSet cmdandSet, params string[] p) { return Get(cmdandSet, p); }
		protected IStructuredSet runSearch(CommandAndSet cmdandSet, params string[] p) { return Get(cmdandSet, p); }
		protected IStructuredSet GetRaw(CommandAndSet cmdandSet, params string[] p) { return Get(cmdandSet, p); }
		protected IStructuredSet GetFromCache(string key) { return MemoryGet(key); }
		protected IStructuredSet GetCached(string key) { return MemoryGet(key); }
		protected IStructuredSet getCached(string key) { return MemoryGet(key); }
		protected SQLiteConnection GetConnection() { return Connection; }
		protected static void ExecuteNonQuery(SQLiteConnection connection, string sql) { using (var cmd = new SQLiteCommand(sql, connection)) cmd.ExecuteNonQuery(); }
		/// <summary>
		/// Handlers are only added, never removed; one added twice is called twice.
		/// </summary>
		protected void RegisterHandler(RecordNotificationHandler handler) { recordNotificationHandler += handler; }
		protected void SetNotificationHandler(RecordNotificationHandler handler) { recordNotificationHandler += handler; }
		protected void RegisterNotificationHandler(RecordNotificationHandler handler) { recordNotificationHandler += handler; }
		protected static void SQLFiltering(IndexBase index, RecordNotificationHandler handler) { index.recordNotificationHandler += handler; }
		protected void ProcessRecords(DbDataReader reader, string indexName, params string[] Columns) { CreateIndexData(reader, indexName, Columns); }
		protected void LoadRecords(DbDataReader reader, string indexName, params string[] Columns) { CreateIndexData(reader, indexName, Columns); }
		protected void LoadFromReader(DbDataReader reader, string indexName, params string[] Columns) { CreateIndexData(reader, indexName, Columns); }
		protected void BuildIndex(DbDataReader reader, string indexName, params string[] Columns) { CreateIndexData(reader, indexName, Columns); }
		protected void BuildIndex(string tableName, string indexName, params string[] Columns) { CreateIndex(tableName, indexName, Columns); }
		protected static void IgnoreBelow(IndexBase index, DbDataReader reader, string indexName, params string[] Columns) { index.CreateIndexData(reader, indexName, Columns); }
		protected void LoadIndex(string SQLCommand) { PreLoadSetsIntoMemory(SQLCommand); }
		protected void Load(string SQLCommand) { PreLoadSetsIntoMemory(SQLCommand); }
		protected void SetResultLimit(int limit) { MaxResults = limit; }
		/// <summary>
		/// Loads into the given index, not into this one.
		/// </summary>
		protected void LoadIndex(IndexBase index, string SQLCommand, ref Dictionary<string, IStructuredSet> sets) { index.PreLoadSetsIntoMemory(SQLCommand, ref sets); }
		protected static void SetupObfuscation(IndexBase index, string key) { index.m_useObfuscation = index.m_useObfuscation && !string.IsNullOrEmpty(key); }
		/// <summary>The width of the number ranges an index splits its sets into; 0 keeps whole numbers.</summary>
		protected int m_subIntervalWidth;
		protected void SetSubIntervalWidth(int width) { m_subIntervalWidth = width; }
		/// <summary>
		/// Joins keys with ':' before lookup, as MemoryGet does.
		/// </summary>
		internal IStructuredSet FindCached(string[] keys) { return MemoryGet(keys); }
		#endregion

		#region IndexSet logic
		/// <summary>
		/// Throws KeyNotFoundException for an unregistered ID; the set type stored with the command
		/// is used.
		/// </summary>
		public IStructuredSet Get(string Command, params string[] p) {
			CommandAndSet cs = m_Commands[Command];
			return Get(cs, p);
		}

		/// <summary>
		/// The command's parameters are cleared and added again on every call. Values are bound
		/// by name, with the index as suffix; the id list always takes the last index, paramCount.
		/// </summary>
		protected void Insert(SQLiteCommand cmd, bool obfuscate, IDList ids, params object[] p) {
			int paramCount = p.Length;
			cmd.Parameters.Clear();
			// Here ints bind as they are, other values as their text passed through
			// CompressedString with 6, and the id list with 4, the same arguments Get uses for
			// parameters and results.
			if (obfuscate) {
				for (int i = 0; i < paramCount; i++)
					if (p[i].GetType() == typeof(int))
						cmd.Parameters.AddWithValue(StringTable.Lookup(29448) + i.ToString(), p[i]);
					else
						cmd.Parameters.AddWithValue(StringTable.Lookup(29448) + i.ToString(), new CompressedString(p[i].ToString(), 6).CompressedValues);

				cmd.Parameters.AddWithValue(StringTable.Lookup(29448) + paramCount.ToString(), new CompressedString(ids.ToString(), 4).CompressedValues);
			} else {
				for (int i = 0; i < paramCount; i++)
					cmd.Parameters.AddWithValue(StringTable.Lookup(29448) + i.ToString(), p[i]);

				cmd.Parameters.AddWithValue(StringTable.Lookup(29448) + paramCount.ToString(), ids.ToString());
			}

			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Unlike the string overload above, this ignores the stored set type and always builds an
		/// OrderedSet. A call with only string arguments binds to the string[] overload instead.
		/// </summary>
		public IStructuredSet Get(string Command, params object[] p) {
			SQLiteCommand cmd = m_Commands[Command].Command;
			return Get(new CommandAndSet(cmd, StructuredSetType.Ordered), p);
		}

		protected internal IStructuredSet Get(int lastParamCount, CommandAndSet cmdandSet, params object[] p) {
			return Get(cmdandSet, p);
		}

		/// <summary>
		/// Returns null, not an empty set, when the command is missing or the query returns no
		/// rows. Parameters keep their values between calls, so passing fewer values than the
		/// command has leaves the rest as the previous call set them.
		/// </summary>
		public IStructuredSet Get(CommandAndSet cmdandSet, params object[] p) {
			SQLiteCommand cmd = cmdandSet.Command;
			if (cmd == null)
				return null;

			int paramCount = p.Length;
			for (int i = 0; i < paramCount; i++) {
				if (m_useObfuscation && p[i].GetType() == typeof(string))
					cmd.Parameters[i].Value = new CompressedString((string)p[i], 6).CompressedValues;
				else
					cmd.Parameters[i].Value = p[i];
			}

			IStructuredSet ret = null;

			using (SQLiteDataReader rs = cmd.ExecuteReader()) {
				if (rs.HasRows) {

					if (cmdandSet.SetType == StructuredSetType.Ordered)
						ret = new OrderedSet();
					else
						ret = new IntervalTreeSets();

					ret.Lock();

					// Reading stops at the end of the rows or once the set's Count has reached
					// m_maxResults.
					while (rs.Read()
						&& (m_maxResults < 0 || ret.Count < m_maxResults)) {
						if (!m_useCompression && !m_useObfuscation)
							ret.AddRanges(rs[0].ToString());
						else
							ret.AddRanges(new CompressedString((byte[])rs[0], 4).String);
					}

					ret.UnLock();
				}

				rs.Close();
			}

			return ret;
		}

		/// <summary>
		/// obtain a structured set from a command and a string bit
		/// </summary>
		/// <param name="cmdandSet"></param>
		/// <param name="p"></param>
		/// <returns></returns>
		protected internal IStructuredSet Get(CommandAndSet cmdandSet, params string[] p) {
			SQLiteCommand cmd = cmdandSet.Command;
			if (cmd == null)
				return null;

			int paramCount = p.Length;
			for (int i = 0; i < paramCount; i++) {
				// Every value is compressed when either flag is set, unlike the object overload,
				// which ignores m_useCompression and compresses only strings.
				if (m_useCompression || m_useObfuscation)
					cmd.Parameters[i].Value = new CompressedString(p[i], 6).CompressedValues;
				else
					cmd.Parameters[i].Value = p[i];
			}

			IStructuredSet ret = null;

			using (SQLiteDataReader rs = cmd.ExecuteReader()) {
				if (rs.HasRows) {

					if (cmdandSet.SetType == StructuredSetType.Ordered)
						ret = new OrderedSet();
					else
						ret = new IntervalTreeSets();

					ret.Lock();

					while (rs.Read()
						&& (m_maxResults < 0 || ret.Count < m_maxResults)) {
						if (!m_useCompression && !m_useObfuscation)
							ret.AddRanges(rs[0].ToString());
						else
							ret.AddRanges(new CompressedString((byte[])rs[0], 4).String);
					}

					ret.UnLock();
				}

				rs.Close();
			}

			return ret;
		}

		/// <summary>
		/// A set from m_dictSets is returned as the stored instance, so changes a caller makes to
		/// it stay in the cache; ids from m_dictIDS give a new set each time. Returns null when
		/// neither dictionary has the key.
		/// </summary>
		protected IStructuredSet MemoryGet(string key) {
			bool setsCreated = m_dictSets != null;
			if (setsCreated) {
				bool found = m_dictSets.ContainsKey(key);
				if (found) {
					return m_dictSets[key];
				}
			}

			bool found2 = m_dictIDS != null;
			if (found2) {
				bool found3 = m_dictIDS.ContainsKey(key);
				if (found3) {
					string tree = m_dictIDS[key];
					return new OrderedSet(IDList.Parse(tree));
				}
			}
			return null;
		}

		/// <summary>
		/// Keys are joined with ':' to form the lookup key, so ("12", "A") looks up "12:A"; the
		/// preload query must produce keys in that form.
		/// </summary>
		protected IStructuredSet MemoryGet(params string[] keys) {
			bool setsCreated = m_dictSets != null || m_dictIDS != null;
			if (!setsCreated)
				return null;

			System.Text.StringBuilder sb = new System.Text.StringBuilder(keys.Length * 4);
			for (int i = 0; i < keys.Length; i++) {
				sb.Append(keys[i]);

				if (i != keys.Length - 1)
					sb.Append(':');
			}

			string key = sb.ToString();
			if (m_dictSets != null) {
				bool found = m_dictSets.ContainsKey(key);
				if (found) {
					return m_dictSets[key];
				}
			}

			if (m_dictIDS != null) {
				bool found2 = m_dictIDS.ContainsKey(key);
				if (found2) {
					string tree = m_dictIDS[key];
					return new OrderedSet(IDList.Parse(tree));
				}
			}
			return null;
		}

		#endregion
	}
}
