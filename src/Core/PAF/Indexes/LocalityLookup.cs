/*
 * Loads every row of a SQLite locality table into an in-memory dictionary keyed by locality ID,
 * which protobuf can serialize. CreateIndex opens the database, applying a password if one is
 * given, and reads the table named by m_db. Each row becomes a PAFLocalityItem and is stored
 * through Add and the base AddIndex, with progress reported as rows stream in.
 */
using ProtoBuf;
using SydaVan.Core.Indexes;
using SydaVan.Core.PAF.Resources;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace SydaVan.Core.PAF.Indexes
{
    [ProtoContract]
    public class LocalityLookup : MemorySingleIndex<int, LocalityLookup.PAFLocalityItem>
    {
        /// <summary>
        /// Hides the base property only to attach a protobuf member number; reads and writes go
        /// straight to the base dictionary, so serializing this member saves and restores the whole
        /// index.
        /// </summary>
        [ProtoMember(22)]
        public new Dictionary<int, PAFLocalityItem> DictValues
        {
            get
            {
                return base.DictValues;
            }
            set
            {
                base.DictValues = value;
            }
        }

        public LocalityLookup()
        { }

        public void CreateIndex(string DBFilename, string pwd)
        {
            try
            {
                SQLiteConnection m_sqlCon = new SQLiteConnection("Data Source=" + DBFilename, true);
                if (!string.IsNullOrEmpty(pwd))
                {
                    m_sqlCon.SetPassword(pwd);
                }
                m_sqlCon.Open();
                SQLiteCommand m_cmdSelect = new SQLiteCommand("SELECT * From " + m_db, m_sqlCon);
                m_cmdSelect.CommandTimeout = 999;
                SQLiteDataReader rsRead = m_cmdSelect.ExecuteReader();
                int counter = 0;
                while (rsRead.Read())
                {
                    PAFLocalityItem item = new PAFLocalityItem(rsRead);
                    Add(item);
                    // The post-increment tests the count before this row is counted, so output
                    // fires on rows 1, 50001, 100001 and so on.
                    if (counter++ % 50000 == 0)
                    {
                        Console.WriteLine("\nPAF Locality Records read: " + counter);
                        bool ShowOutput = SmallStatic.Splash != null;
                        if (ShowOutput)
                        {
                            SmallStatic.Splash.Refresh();
                        }
                    }
                }
                rsRead.Close(); m_sqlCon.Close();
            }
            catch (Exception e)
            {
                // Any failure, including a bad column conversion, is rethrown with the table name
                // and the original as inner exception.
                throw new Exception($"Error CreateIndex reading table: {m_db}.", e);
            }
        }

        public void Add(PAFLocalityItem item)
        {
            AddIndex(item.Key, item);
        }

        [ProtoContract]
        public class PAFLocalityItem
        {
            [ProtoMember(1)]
            public int Key;

            [ProtoMember(2)]
            public int PostTownID;

            [ProtoMember(3)]
            public int DependantLocalityID;

            [ProtoMember(4)]
            public string DoubleDependantLocality;

            internal PAFLocalityItem()
            { }

            internal PAFLocalityItem(SQLiteDataReader r)
            {
                // ChangeType turns whatever integer type the reader returns, such as a boxed long,
                // into int, where a direct unboxing cast would throw.
                Key = (int)Convert.ChangeType(r["LocalityID"], typeof(int));
                PostTownID = (int)Convert.ChangeType(r["PostTownID"], typeof(int));
                DependantLocalityID = (int)Convert.ChangeType(r["DependantLocalityID"], typeof(int));
                // A NULL column comes back as DBNull, which this cast rejects with an exception.
                DoubleDependantLocality = (string)r["DoubleDependantLocality"];
            }
        }
    }
}
