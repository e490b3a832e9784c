/*
 * Loads per-ID household counts from a SQLite database into an in-memory dictionary and answers
 * lookups from it. The constructor stores the database path and an optional password. Init reads
 * the counts table once. After that, Contains and Get use only the dictionary. The dictionary is
 * the only protobuf member, so a deserialised instance can answer lookups without calling Init.
 */
using SydaVan.Core;
using SydaVan.Core.Indexes;
using SydaVan.LL;
using System.Data.SQLite;
using System.Collections.Generic;
using System;

namespace SydaVan.Core.PAF.Resources
{
    [ProtoBuf.ProtoContract]
    public class NumberOfHouseholdsIDLUP
    {
        private string m_dbPath;
        private string m_dbPwd;

		[ProtoBuf.ProtoMember(19)]
        public System.Collections.Generic.Dictionary<int, ushort> m_dict = null;
    
        public NumberOfHouseholdsIDLUP()
        {
            
        }

        public NumberOfHouseholdsIDLUP(string dbPath, string dbPwd)
        {
        	m_dbPath = dbPath;
        	m_dbPwd = dbPwd;
       	}

		/// <summary>
		/// m_dict starts as null, so Init or deserialisation must run before this or Get.
		/// </summary>
		public bool Contains(int ID)
        {
            return m_dict.ContainsKey(ID);
        }

		/// <summary>
		/// An unknown ID returns 1 rather than failing, so callers cannot tell it apart from an ID
		/// stored with a count of 1.
		/// </summary>
		public ushort Get(int ID)
        {
        	if (!m_dict.ContainsKey(ID))
        	{
        		return 1;
        	}
            return m_dict[ID];
        }
        
         public void Init()
         {
             Init(null);
         }
         
         public void Init(ISplash1 iSplash)
        {
            SQLiteConnection connection = null;

            SQLiteCommand cmdPAF;
        		         SQLiteDataReader pafDR;
            m_dict = new Dictionary<int, ushort>();
            int lcount = 0;
            // A null or empty password opens the file without calling SetPassword.
            bool isEncrypted = !string.IsNullOrEmpty(m_dbPwd);
            
            connection = new SQLiteConnection(m_dbPath + @";Version=3;Read Only=False;", true);        	
			
            // if encrypted, decrypt the connection
            if (isEncrypted)
              connection.SetPassword(m_dbPwd);
             
            connection.Open();
               
            cmdPAF = new SQLiteCommand("SELECT id, count FROM counts ORDER BY id;",connection);
                
            cmdPAF.CommandTimeout = 999;
            pafDR = cmdPAF.ExecuteReader(); 
                
            while(pafDR.Read())
            {
                // Add throws on a repeated id, which stops the load part way.
                m_dict.Add((int)pafDR[0], (ushort)(int)pafDR[1]);
                // The counter is tested before it increments, so progress fires on the first row
                // and then on rows 50000, 100000 and so on.
                if (lcount++%50000==0)
                	PrepareProgress(iSplash);
            }

            cmdPAF = null;
            pafDR = null;
            connection.Close();
            connection = null;
        }
        
        private void PrepareProgress(ISplash1 iSplash){   if(iSplash != null){   iSplash.Update();}}    
    }
}
