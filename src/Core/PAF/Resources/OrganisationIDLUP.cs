/*
 * Maps organisation IDs to three comma-separated text fields stored in a SQLite database. Init
 * first reads the keys table into a dictionary from ID to key. It then builds a SizeBasedLookup
 * from a reader over the data table, ordered by key. Get chains the two: it turns an ID into a
 * key, then the key into a stored string. The dictionary and the lookup are both protobuf members,
 * so a deserialised instance works without Init, but the path and password are not kept.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

using ProtoBuf;
using SydaVan.Core.Indexes;

namespace SydaVan.Core.PAF.Resources
{
    [ProtoContract]
	public class OrganisationIDLUP
	{
		private string m_dbPath;
		private string m_dbPwd;

		[ProtoMember(16)]
		public SizeBasedLookup SizeIndex = null;
  	  		
		[ProtoMember(17)]
		public Dictionary<int, int> m_dict = null;  	  		
  	  	
		public OrganisationIDLUP()
		{ }
		
		public OrganisationIDLUP(string dbPath, string dbPwd)
		{
			m_dbPath = dbPath;
			m_dbPwd = dbPwd;
		}
		
		public bool Contains(int ID)
		{
			return m_dict.ContainsKey(ID);
		}
		
		/// <summary>
		/// Returns null for an unknown ID. The stored string is split on every comma and only the
		/// first three parts are used. A string with fewer than three parts throws, and any extra
		/// parts are dropped.
		/// </summary>
		public Tuple<string,string,string> Get(int ID)
		{
			if (!m_dict.ContainsKey(ID))
				return null;
			int m_key = m_dict[ID];
			string _Org = SizeIndex.Get(m_key);
			string[] _s = _Org.Split(',');
			
			return new Tuple<string, string, string>(_s[0],_s[1],_s[2]);
		}
		
		public void Init()
		{
			Init(null);
		}
		
		public void Init(ISplash1 iSplash)
		{
			SQLiteConnection connection = null;
            SQLiteCommand FindOrganisationcmdPAF;
            SQLiteDataReader RecordCountpafDR;


            SQLiteCommand cmdPAF;
            SQLiteDataReader pafDR;
            m_dict = new Dictionary<int, int>();
            int lcount = 0;
            bool isEncrypted = !string.IsNullOrEmpty(m_dbPwd);

            

            connection = new SQLiteConnection(m_dbPath + @";Version=3;Read Only=False;", true);
			
            // if encrypted, decrypt the connection
            if (isEncrypted)
              connection.SetPassword(m_dbPwd);
            
            connection.Open();

            cmdPAF = new SQLiteCommand("SELECT id, key FROM keys ORDER BY id;",connection);
            
            cmdPAF.CommandTimeout = 999;
            pafDR = cmdPAF.ExecuteReader(); 
            
            while(pafDR.Read())
            {
                // The key column is read as a long and narrowed to int. A repeated id makes Add
                // throw.
                m_dict.Add((int)pafDR[0], (int)(long)pafDR[1]);
                if (lcount++%50000==0)
                	
                	PrepareProgress(iSplash);
            }

            cmdPAF = null;
            pafDR = null;
            
            FindOrganisationcmdPAF = new SQLiteCommand("SELECT data FROM data ORDER BY key",connection);


            RecordCountpafDR = FindOrganisationcmdPAF.ExecuteReader();

            // The connection stays open until the lookup has been built from this reader, and is
            // closed only afterwards.
            SizeIndex = new SizeBasedLookup(127,RecordCountpafDR); 
            
            FindOrganisationcmdPAF = null;
            RecordCountpafDR = null;
            connection.Close();

            connection = null;
        }

        private void PrepareProgress(ISplash1 iSplash){   if(iSplash != null){   iSplash.Update();}}
	}
}
