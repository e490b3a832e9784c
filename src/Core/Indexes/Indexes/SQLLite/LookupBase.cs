using System;
using System.Data;
using System.Data.SQLite;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.Indexes.Indexes.SQLLite
{

	/// <summary>
	/// Base for result items: it keeps the reader passed to SetReader and disposes it in Dispose.
	/// </summary>
	public abstract class LookupBaseItem : IDisposable
	{

		private SQLiteDataReader m_Rdr;

		public LookupBaseItem()
		{ }

		public virtual void SetReader(SQLiteDataReader r)
		{
			m_Rdr = r;
		}

		public void Dispose()
		{
			m_Rdr.Dispose();
		}
	}

	/// <summary>
	/// Opens one SQLite connection per instance. Get runs whatever Command a subclass has prepared
	/// and wraps the first row in a new T.
	/// </summary>
	public abstract class LookupBase<T> : IDisposable where T : LookupBaseItem, new()
	{
		protected string DbPath;
		public abstract void CreateIndex(string sourcefilename, string outfilename, string pwd = null);

		public ImportInfo ImportInfo
		{
			get
			{
				return m_importInfo;
			}
		}
		protected object thisLock = new object();
		protected SQLiteCommand Command;
		protected SQLiteConnection m_conn;
		protected ImportInfo m_importInfo;

		public LookupBase()
		{ }

		/// <summary>
		/// The password is set before Open, so the connection opens with it. Any failure is
		/// rethrown with the file name added and the original kept as the inner exception.
		/// </summary>
		public LookupBase(string filename,string pwd = null)
		{
			try
			{
				DbPath = filename;
				m_conn = new SQLiteConnection(PayloadLoader.GetString(64641) + filename + PayloadLoader.GetString(64618), true);

				bool usePass = !String.IsNullOrEmpty(pwd);

				if (usePass)
				{
					m_conn.SetPassword(pwd);
				}

				m_conn.Open();
				m_importInfo = new ImportInfo(m_conn);
			}
			catch (Exception ex)
			{
				throw new Exception(PayloadLoader.GetString(64620) + filename + PayloadLoader.GetString(64588), ex);
			}
		}

		public virtual T Get(params object[] para)
		{
			T item;
			lock (this.thisLock)
			{
				if (Command == null)
				{
					item = default(T);
				}
				else
				{
					Command.Parameters.Clear();
					// Parameters are named by position: a fixed prefix plus the index, so para[0]
					// gets suffix 0 and para[1] gets suffix 1.
					for (int i = 0; i < para.Length; i++)
					{
						Command.Parameters.AddWithValue(PayloadLoader.GetString(65530) + i.ToString(), para[i]);
					}

					using (SQLiteDataReader r = Command.ExecuteReader())
					{
						// A query with no rows returns default(T) instead of an item.
						if (!r.Read())
							return default(T);
						item = new T();
						// The reader is closed right after this call, so SetReader overrides must
						// read their columns here.
						item.SetReader(r);

						r.Close();
					}
				}
			}
			return item;
		}

		public override string ToString()
		{
			return DbPath + PayloadLoader.GetString(65142) + this.ImportInfo;
		}

		/// <summary>
		/// The command is disposed before the connection it uses.
		/// </summary>
		public void Dispose()
		{
			if (Command != null)
			{
				Command.Dispose();
			}

			if (m_conn != null)
			{
				m_conn.Dispose();
			}
		}
	}
}
