/*
 * Loads an integer-keyed string lookup from a SQLite query into memory and answers lookups from
 * it. Init must run before Contains or Get, since m_dict starts out null.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ibex4;
using System.Data.SQLite;
using ProtoBuf;

using SydaVan.Core;

using SydaVan.Core.SplashScreens.EventArgs;

namespace SydaVan.Core.PAF.Resources
{
	[ProtoContract]
	public class POBoxIDLUP
	{
		/// <summary>
		/// Only this member is serialised, so a deserialised instance holds the lookup but not the
		/// path or password.
		/// </summary>
		[ProtoMember(19)]
		public Dictionary<int, string> m_dict = null;

		string m_dbPath;
		string m_dbPwd;

		public POBoxIDLUP() { }

		public POBoxIDLUP(string dbPath, string dbPwd)
		{
			m_dbPath = dbPath;
			m_dbPwd = dbPwd;
		}

		public bool Contains(int ID)
		{
			return m_dict.ContainsKey(ID);
		}

		public string Get(int ID)
		{
			if (m_dict.ContainsKey(ID))
				return m_dict[ID];
			else
				return null;
		}
		
		public void Init()
		{
			Init(null);
		}

		public void Init(ISplash1 iSplash)
		{
			this.m_dict = new Dictionary<int, string>();
			SQLiteConnection sqlc = SQLHelpers.GetSQLiteConnection(PayloadLoader.GetString(59822) + this.m_dbPath, true);
			// The password is applied before the connection opens, and only when it is not blank.
			if (!string.IsNullOrWhiteSpace(this.m_dbPwd))
				SQLHelpers.ApplyPassword(sqlc, this.m_dbPwd);
			SQLHelpers.OpenSQLiteConnection(sqlc);

			string sql = PayloadLoader.GetString(59837);
			SQLiteCommand sqlcmd = new SQLiteCommand(sql, sqlc);
			sqlcmd.CommandTimeout = 999;
			SQLiteDataReader sqlr = sqlcmd.ExecuteReader();

			int lineCount = 0;

			while (sqlr.Read())
			{
				// A repeated ID keeps its last value; progress is reported at rows 1, 50001,
				// 100001 and so on, because the count is tested before it increments.
				this.m_dict[(Int32)sqlr[0]] = Convert.ToString(sqlr[1]);

				// Let the Init() caller know what's happened for UI purposes
				if (lineCount++ % 50000 == 0)
					if (iSplash != null)
						iSplash.setLabel(this, new SplashEventArgs(NumberSource.rts(72), 4));
			}

			// Cleanup:
			sqlcmd = null;
			sqlc.Close();
			sqlc = null;
			sqlr = null;
		}
	}
}
