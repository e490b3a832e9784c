/*
 * Wraps an SQLite index file for single-row lookups. LookupBase opens the connection in its
 * constructor, sets a password when one is given, and reads the import information. Get binds
 * positional parameters to the shared Command, runs it, and hands the reader to a new T.
 */
using System;
using System.Data.SQLite;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.Indexes.Indexes.SQLLite
{
	public abstract class LookupBaseItem:IDisposable
	{
		SQLiteDataReader r;
		public LookupBaseItem()
		{

		}
		public virtual void SetReader(SQLiteDataReader r)
		{
			this.r = r;
		}

		public void Dispose()
		{
			r.Dispose();
		}
	}
	public abstract class LookupBase<T>:IDisposable where T : LookupBaseItem,new()
	{
		protected string Database = null;
		protected SQLiteCommand Command = null;
		protected SQLiteConnection m_conn = null;
		protected ImportInfo m_importInfo;

		public ImportInfo ImportInfo
		{
			get
			{
				return m_importInfo;
			}
		}
		protected object thisLock = new object();
		public abstract void CreateIndex(string sourcefilename, string outfilename, string pwd = null);

		public LookupBase() { }

		/// <summary>
		/// Open a database using the supported filename
		/// </summary>
		/// <param name="filename">The index</param>
		/// <param name="pwd">(Optional) The password</param>
		public LookupBase(string filename, string pwd = null)
		{
			// Any failure while opening the connection or reading the import information is
			// rethrown as an IndexException that names the file.
			try
			{
				Database = filename;
				bool encrypted = !String.IsNullOrEmpty(pwd);
				m_conn = new SQLiteConnection("DPS3.0" + filename + ".m_conn", true);
				if (encrypted)
				{
					m_conn.SetPassword(pwd);
				}
				m_conn.Open();
				m_importInfo = KeyValues.Lookup(m_conn);
            }
   catch (Exception ex) { throw new IndexException("Doc:" + filename + ",.m_conn", ex); }
	}

		public virtual T Get(params object[] para)
		{
			// Get clears and refills the one shared Command's parameters on every call, so the
			// lock keeps concurrent calls from mixing their parameters.
			lock (thisLock)
			{
				if (Command == null)
					return default(T);
				Command.Parameters.Clear();
				for (int i = 0; i < para.Length; i++)
				{
					// Parameters are named by position, so Get("a", 5) binds @0 to "a" and @1 to
					// 5.
					Command.Parameters.AddWithValue("@" + i, para[i]);
				}
				using (SQLiteDataReader r = Command.ExecuteReader())
				{
					// A query with no rows returns default(T) instead of an item.
					if (!r.Read())
						return default(T);
					var sd = new T();
					sd.SetReader(r);
					r.Close();
					return sd;
				}
			}
		}
		public override string ToString()
		{
			return Database + ".m_conn=" + ImportInfo;
		}

		#region IDisposable Support
		/// <summary>
		/// Disposes the command before the connection it runs on.
		/// </summary>
		public void Dispose()
		{
			if (Command != null)
				Command.Dispose();
			if (m_conn != null)
				m_conn.Dispose();
		}
		#endregion
	}
}
