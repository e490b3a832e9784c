/*
 * Builds grouped index tables in the SQLite connection m_engine and answers queries against them.
 * Creation streams a source reader whose last column is an integer id and whose second-to-last
 * column is a chain part. Adjacent rows with equal key columns are merged into one inserted row
 * holding their id lists and joined chain parts, encoded when the flags are set. Queries run a
 * stored command, decode each row's chain, search it for the requested parts and add the matching
 * id segments to an ordered or unordered set. The last command, parameters and result are cached,
 * so an identical repeat returns the earlier set without running SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;

using SydaVan.Core.Extentions;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.Indexes.SQLLite
{
	public abstract class IndexBaseTiny : IndexBase
	{
		/// <summary>
		/// Hides the base event, so only handlers added through this type hear progress: the index
		/// name with 0 at start, a running row count, and -1 after CreateIndex finishes.
		/// </summary>
		public new event RecordNotificationHandler recordNotificationHandler;

		/// <summary>
		/// Cache for the parameterised Get; m_lastParams being null means nothing has been cached
		/// yet.
		/// </summary>
		private CommandAndSet m_lastCommandAndSet;
		private IStructuredSet m_lastSet;
		private object[] m_lastParams = null;

		#region "Creation"

		public new void CreateIndexData(DbDataReader sourceReader, string indexName, params string[] Columns)
		{
			CreateIndexData(sourceReader, indexName, true, Columns);
		}
		/// <summary>
		/// CreateParamString fills chain through ref, and that value closes the insert statement,
		/// so the two calls must run before insertSQL is built.
		/// </summary>
		public new void CreateIndexData(DbDataReader sourceReader, string indexName, bool group, params string[] Columns)
		{
			string chain = null;
			string parameterNames = CreateParamString(ref chain, false, Columns);
			string fieldNames = CreateParamString(ref chain, true, Columns);

			string createSQL = PayloadLoader.GetString(50337) + PayloadLoader.GetString(50213) + indexName
				+ PayloadLoader.GetString(50412) + fieldNames
				+ PayloadLoader.GetString(50226) + parameterNames;
			string insertSQL = PayloadLoader.GetString(50406) + PayloadLoader.GetString(50213) + indexName
				+ PayloadLoader.GetString(50412) + parameterNames
				+ PayloadLoader.GetString(50218) + chain;

			GetRecords(sourceReader, indexName, createSQL, insertSQL, group);
		}

		/// <summary>
		/// The handler is subscribed before creation starts, so it receives the start,
		/// every-10000-rows and finish notifications from GetRecords.
		/// </summary>
		public void CreateIndexData(string sourceSQLFile, string SQLPassword, string initSelectSQL, string indexName, IndexBase.RecordNotificationHandler eventHandler, params string[] Columns)
		{
			SQLiteConnection sourceSQLLite;
			// create a new SQLite database object (for c#) with the connection string
			sourceSQLLite = new System.Data.SQLite.SQLiteConnection("Data Source=" + sourceSQLFile + ";Version=3;", true);
			// A null or empty password opens the file without calling SetPassword.
			bool noSQLLitePassword = SQLPassword == null || SQLPassword == "";
			if (!noSQLLitePassword)
			{
				sourceSQLLite.SetPassword(SQLPassword);
			}
			// open the connection using the password (unlocks the database file).
			sourceSQLLite.Open();
			using (sourceSQLLite)
			using (var initSelectCommand = new System.Data.SQLite.SQLiteCommand(initSelectSQL, sourceSQLLite))
			using (var sourceReader = initSelectCommand.ExecuteReader())
			{
				recordNotificationHandler += eventHandler;
				CreateIndexData(sourceReader, indexName, Columns);
			}
		}

		/// <summary>
		/// Runs one index statement on m_engine, with no transaction, between the 0 and -1 progress
		/// calls.
		/// </summary>
		public new void CreateIndex(string tableName, string indexName, params string[] Columns)
		{
			string chain = null;
			bool raiseProgress = recordNotificationHandler != null;
			if (raiseProgress)
			{
				recordNotificationHandler(indexName, 0);
			}

			string createSQL = PayloadLoader.GetString(51195)
				+ PayloadLoader.GetString(51125) + tableName
				+ PayloadLoader.GetString(51119) + indexName
				+ PayloadLoader.GetString(51131) + CreateParamString(ref chain, false, Columns);
			System.Data.SQLite.SQLiteCommand sqlCmd = new System.Data.SQLite.SQLiteCommand(createSQL, m_engine);
			sqlCmd.ExecuteNonQuery();
			raiseProgress = recordNotificationHandler != null;
			if (raiseProgress)
			{
				recordNotificationHandler(indexName, -1);
			}
		}
		#endregion
		#region Order By

		/// <summary>
		/// The string array binds to the params object[] overload taking a CommandAndSet, so the
		/// stored set type is kept and the last argument is the chain part.
		/// </summary>
		public new IStructuredSet Get(string Command, params string[] p)
		{
			CommandAndSet cmdandSet;
			IStructuredSet set;
			cmdandSet = m_Commands[Command];
			set = Get(cmdandSet, p);
			return set;
		}

		/// <summary>
		/// Each row is compared only with the previous one, so rows with equal keys merge only when
		/// the reader returns them next to each other.
		/// </summary>
		private void GetRecords(DbDataReader sourceReader, string indexName, string createSQL, string insertSQL, bool group = true)
		{
			string separator = PayloadLoader.GetString(51049);
			int Columns = sourceReader.FieldCount;
			// Holds every column except the trailing id, including the chain column.
			object[] o = new object[Columns - 1];
			object[] oldO = new object[Columns - 1];
			string oldKey = "";
			string oldGroupKey = "";
			List<int> ids = new List<int>();
			List<string> ChainSplit = new List<string>();
			string idChain = "";

			var sourceSQLLite = m_engine;

			//start transaction
			System.Data.SQLite.SQLiteTransaction tran = sourceSQLLite.BeginTransaction();
			try
			{
			//sql commands
			System.Data.SQLite.SQLiteCommand SQLCreateCommand = new System.Data.SQLite.SQLiteCommand(createSQL, sourceSQLLite);
			System.Data.SQLite.SQLiteCommand SQLInsertCommand = new System.Data.SQLite.SQLiteCommand(insertSQL, sourceSQLLite);

			if (recordNotificationHandler != null)
			{
				recordNotificationHandler(indexName + PayloadLoader.GetString(51102), 0);
			}
			SQLCreateCommand.ExecuteNonQuery();
			for (int i = 0; i < Columns - 1; i++)
			{
				o[i] = "";
			}
			for (int i = 0; i < Columns - 1; i++)
			{
				oldO[i] = "";
			}

			int count = 0;
			while (sourceReader.Read())
			{
				// The id is parsed from its text; a non-integer value throws, and the transaction
				// is disposed in finally without a commit.
				int id = int.Parse(sourceReader.GetValue(Columns - 1).ToString());
				string chain = sourceReader.GetValue(Columns - 2).ToString();
				o = new object[Columns - 1];
				string key = "";
				string groupKey = "";
				// key covers all columns but the id; groupKey also drops the chain column. For
				// columns (A, chain, id) and row (x, c1, 7), key is x, sep, c1, sep and groupKey
				// is x, sep, where sep is the separator string.
				for (int i = 0; i < Columns - 1; i++)
				{
					o[i] = sourceReader.GetValue(i);
					key = key + o[i].ToString() + separator;
					if (i < Columns - 2)
					{
						groupKey = groupKey + o[i].ToString() + separator;
					}
				}

				if (!group)
				{
					//write the data itself with its own id
					IDList IDStore = FileSetFactory.GetIDs(new int[] { id });
					ExecuteNonQuery(SQLInsertCommand, m_useObfuscation, IDStore, o);
				}
				else
				{
					// Same key and chain part: the id joins the current id list.
					if (key == oldKey)
					{
						ids.Add(id);
					}
					else if (groupKey == oldGroupKey)
					{
						//same key, next chain part
						IDList IDStore = FileSetFactory.GetIDs(ids.ToArray());
						idChain = idChain + IDStore.ToString() + PayloadLoader.GetString(51055);
						ids = new List<int>();
						ids.Add(id);
						ChainSplit.Add(chain);
					}
					else if (oldKey != "" && oldKey != key)
					{
						//our key is changing - write the Data for the old Key
						IDList IDStore = FileSetFactory.GetIDs(ids.ToArray());
						idChain = idChain + IDStore.ToString();
						ExecuteNonQuery(SQLInsertCommand, m_useObfuscation, idChain, ChainSplit, oldO);
						ids = new List<int>();
						ChainSplit = new List<string>();
						idChain = null;
						ChainSplit.Add(chain);
						ids.Add(id);
					}
					else
					{
						ids.Add(id);
						ChainSplit.Add(chain);
					}
					oldKey = key;
					oldGroupKey = groupKey;
					oldO = o;
				}
				// count is incremented after the test, so the first report shows 1 and later ones
				// come every 10000 rows.
				if ((count++ % 10000) == 0)
				{
					Console.WriteLine(count.ToString());
					if (recordNotificationHandler != null)
					{
						recordNotificationHandler(indexName, count);
					}
				}
			}
			// The final group is never followed by a key change, so it is written here.
			if (group)
			{
				if (ids != null && ids.Count > 0)
				{
					IDList IDStore = FileSetFactory.GetIDs(ids.ToArray());
					idChain = idChain + IDStore.ToString();
					//write the Data for the last Key
					ExecuteNonQuery(SQLInsertCommand, m_useObfuscation, idChain, ChainSplit, oldO);
				}
			}
			// Commit happens only after every row has been written.
			tran.Commit();
			if (recordNotificationHandler != null)
			{
				recordNotificationHandler(indexName + PayloadLoader.GetString(51041), count);
			}
			}
			finally
			{
				tran.Dispose();
			}
		}
		/// <summary>
		/// Parameters are named prefix plus position. Slots 0 to n-2 take the key columns, slot n-1
		/// takes the chain parts joined with '.', and slot n takes the id chain. The chain value in
		/// values itself is never bound.
		/// </summary>
		private void ExecuteNonQuery(SQLiteCommand cmd, bool useObfuscation, string ids, List<string> ChainSplit, params object[] values)
		{
			string prefix = PayloadLoader.GetString(50885);
			int Columns = values.Length;
			cmd.Parameters.Clear();
			if (useObfuscation)
			{
				for (int i = 0; i < Columns - 1; i++)
				{
					// Integers are bound unchanged even when encoding is on; all other values are
					// bound as strings.
					if (values[i].GetType() == typeof(int))
					{
						cmd.Parameters.AddWithValue(prefix + i.ToString(), values[i]);
						continue;
					}
					cmd.Parameters.AddWithValue(prefix + i.ToString(), values[i].ToString().Obfuscate(6).Compress());
				}
				int chainIndex = Columns - 1;
				cmd.Parameters.AddWithValue(prefix + chainIndex.ToString(), ChainSplit.ToSeperatedString('.').Obfuscate(6).Compress());
				cmd.Parameters.AddWithValue(prefix + Columns.ToString(), ids.Obfuscate(4).Compress());
			}
			else
			{
				for (int i = 0; i < Columns - 1; i++)
				{
					cmd.Parameters.AddWithValue(prefix + i.ToString(), values[i]);
				}
				int chainIndex = Columns - 1;
				cmd.Parameters.AddWithValue(prefix + chainIndex.ToString(), ChainSplit.ToSeperatedString('.'));
				cmd.Parameters.AddWithValue(prefix + Columns.ToString(), ids);
			}
			cmd.ExecuteNonQuery();
		}
		/// <summary>
		/// Returns -1 for a null chain; otherwise it returns MyBinarySearch's result over the
		/// '.'-split parts, and callers treat a negative result as absent.
		/// </summary>
		private int ParameterGroup(string chain, string SortKey)
		{
			int Location = -1;
			if (chain == null)//if there is nothing
			{
				return Location;//then end
			}
			string[] SortKeySplit = chain.Split('.');
			Location = SortKeySplit.MyBinarySearch(SortKey, -1, -1);
			return Location;
		}
		#endregion

		#region "Parameterised"
		/// <summary>
		/// Reuses the stored command but always forces an ordered result set.
		/// </summary>
		public IStructuredSet Get(string Command, params object[] p)
		{
			SQLiteCommand cmd;
			IStructuredSet sset;
			cmd = m_Commands[Command].Command;
			sset = Get(new CommandAndSet(cmd, StructuredSetType.Ordered), p);
			return sset;
		}
		protected internal IStructuredSet Get(CommandAndSet cmdandSet, params object[] p)
		{
			return Get(1, cmdandSet, p);
		}

		/// <summary>
		/// The last lastParamCount arguments are chain parts to look up, and the others fill the
		/// command's parameters by position. With p = ("x", "c2") and a count of 1, parameter 0
		/// gets "x" and chainSplit is ["c2"].
		/// </summary>
		protected internal IStructuredSet Get(int lastParamCount, CommandAndSet cmdandSet, params object[] p)
		{
			// A cache hit needs the same command object and an element-wise equal parameter
			// sequence; it returns the same set instance.
			if (m_lastParams == null || !p.SequenceEqual(m_lastParams) || m_lastCommandAndSet.Command != cmdandSet.Command)
			{
				System.Data.SQLite.SQLiteCommand cmd;
				string[] chainSplit;
				IStructuredSet outSet;

				cmd = cmdandSet.Command;
				if (cmd == null)
				{
					return null;
				}
				//create Params - but we don't include the last ones as they are not technically part
				//of the where clause
				for (int i = 0; i < p.Length - lastParamCount; i++)
				{
					if (m_useObfuscation && p[i].GetType() == typeof(string))
					{
						cmd.Parameters[i].Value = ((string)p[i]).Obfuscate(6).Compress();
					}
					else
					{
						cmd.Parameters[i].Value = p[i];
					}
				}
				//create the chain split - this is the last set of parameters you need
				chainSplit = new string[lastParamCount];
				for (int i = 0; i < lastParamCount; i++)
				{
					chainSplit[i] = p[p.Length - lastParamCount + i].ToString();
				}
				int SortLocation;
				string SortKey;
				string ChainPart;
				string Data;
				outSet = null;
				using (System.Data.SQLite.SQLiteDataReader reader = cmd.ExecuteReader())
				{
					if (reader.HasRows)
					{
						bool ordered = (cmdandSet.SetType == StructuredSetType.Ordered);
						if (ordered)
						{
							outSet = FileSetFactory.GetFileSetOrdered();
						}
						else
						{
							outSet = FileSetFactory.GetFileSetUnordered();
						}
						outSet.BeginUpdate();
						// A negative m_maxResults means no limit; otherwise reading stops once the
						// set reaches that count.
						while (reader.Read() && ((m_maxResults < 0) || (outSet.Count() < m_maxResults)))
						{
							//read the fields
							SortKey = ResolveString(reader.GetValue(1), 6);
							string[] parts = chainSplit;
							for (int i = 0; i < parts.Length; i++)
							{
								ChainPart = parts[i];
								//get param field value
								SortLocation = ParameterGroup(SortKey, ChainPart);
								Data = ResolveString(reader.GetValue(0), 4);
								//if this does not contain what we require then move along
								if (SortLocation >= 0)
								{
									//otherwise get the Chain part
									Data = Data.Split('.')[SortLocation];
									outSet.Add(Data);
								}
							}
						}
						outSet.EndUpdate();
					}
					reader.Close();
				}
				// The cache is updated even when no rows matched, so a repeat of that query
				// returns null.
				m_lastSet = outSet;
				m_lastParams = p;
				m_lastCommandAndSet = cmdandSet;
				return outSet;
			}
			return m_lastSet;
		}
		private string ResolveString(object value, int Columns)
		{
			string s = (m_useCompression || m_useObfuscation)
				? ((byte[])value).Deobfuscate(Columns).ToCompressedString()
				: value.ToString();
			return s;
		}
		#endregion
	}
}
