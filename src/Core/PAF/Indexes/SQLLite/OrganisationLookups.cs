/*
 * Looks up organisation records in a SQLite file by key. The constructor opens one connection,
 * prepares one query command and reads import details. Each later Get call reuses that command
 * under a lock and turns the first matching row into an OrganisationItem, or returns null when
 * there is none.
 */
using System;
using System.Data.SQLite;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
	public class OrganisationLookups
	{
		ImportInfo _ImportInfo;
		public ImportInfo ImportInfo
		{
			get { return _ImportInfo; }
		}

		SQLiteCommand cmd;
		SQLiteConnection cxn;
		object mylock = new object();
		string _filename;

		public OrganisationLookups()
		{

		}
		public OrganisationLookups(string filename)
		{

			try
			{
				_filename = filename;
				this.cxn = new SQLiteConnection("Data Source=" + filename + ";Version=3;New=False;Compress=False;Day Mask=4gb", true);
				bool hasPassword = !string.IsNullOrEmpty(DB.Password);

				if (hasPassword)
					this.cxn.SetPassword(DB.Password);

				// The password is applied before opening, so the connection opens with it.
				this.cxn.Open();

				new SQLiteCommand("Pragma temp_store=MEMORY", this.cxn).ExecuteNonQuery();
				this.cmd = new SQLiteCommand("   select * from Orgs where Orgs.OrganisationHash = ? ", this.cxn);

				this._ImportInfo = new ImportInfo(cxn);
			}
			catch (Exception ex)
			{
				// Any failure while opening or preparing is rethrown with the file name added,
				// keeping the original as the inner exception.
				throw new Exception("Error Reading:" + filename + "/n", ex);
			}

		}

		public OrganisationItem Get(int orgKey, int addressKey, string postCodeType)
		{
			// For type "M" with orgKey 0 (or below), no query runs and null is returned.
			if (orgKey > 0 || postCodeType != "M")
				return this.Get(this.cmd, orgKey, addressKey, postCodeType);
			else
				return null;
		}

		protected OrganisationItem Get(SQLiteCommand cmd, int orgKey, int addressKey, string postCodeType)
		{
			// The lock serialises use of the single shared command and connection across threads.
			lock (mylock)
			{
				SQLiteDataReader rdr;
				// Type "M" looks up by address key and other types by org key: orgKey 5,
				// addressKey 57 and type "M" give 57.
				int key = postCodeType == "M" ? addressKey : orgKey;


				if (cmd != null)
				{
					// Parameters are cleared and added again on every call, so only this call's
					// values are bound on the shared command.
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@Key", key);
					cmd.Parameters.AddWithValue("@PostCodeType", postCodeType);
					rdr = cmd.ExecuteReader();

					OrganisationItem item;
					if (rdr.Read())
						item = new OrganisationItem(rdr);
					else
						item = null;

					rdr.Close();

					return item;
				}
				return null;
			}
		}

		public override string ToString()
		{
			return this._filename + " - Created on " + Convert.ToString(this.ImportInfo);
		}

		public class OrganisationItem
		{
			public int ID;
			public int Key;
			public Char PostCodeType;
			public string Name;
			public string DepartmentName;


			internal OrganisationItem(SQLiteDataReader rdr)
			{
				Key = (int)rdr["OrgKey"];
				// Only the first character of the stored code is kept.
				PostCodeType = ((string)rdr["PostCodeType"])[0];
				Name = rdr["OrganisationName"] == DBNull.Value ? null : Convert.ToString(rdr["OrganisationName"]);
				DepartmentName = rdr["DepartmentName"] == DBNull.Value ? null : Convert.ToString(rdr["DepartmentName"]);

			}
		}

	}
}
