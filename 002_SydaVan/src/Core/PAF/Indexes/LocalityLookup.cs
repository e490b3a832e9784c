/*
 * Builds an in-memory, protobuf-serializable lookup from integer key to locality records by
 * reading every row of the SQLite locality table. CreateIndex opens the database, wraps each row
 * in a PAFLocalityItem and stores it through Add under the item's own Key, reporting progress as
 * it goes. The dictionary is re-exposed with a ProtoMember tag so the filled index can be
 * serialized.
 */
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.Indexes;
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using SydaVan.Core.Burst.Address;
using ProtoBuf;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes
{
    [ProtoContract]
     public class LocalityLookup : MemorySingleIndex<int, LocalityLookup.PAFLocalityItem>
    {
        /// <summary>
        /// Hides the base DictValues only to attach ProtoMember(22); get and set pass straight
        /// through to the base storage.
        /// </summary>
        [ProtoMember(22)]
        public new Dictionary<int, PAFLocalityItem> DictValues
        {
            get => base.DictValues;
            set => base.DictValues = value;
        }

        public LocalityLookup() : base()
        {
        }
        public void CreateIndex(string DBFilename, string pwd)
        {
            const string INDEX = "Locality_Idx";
           
            try
            {
                SQLiteConnection db = new SQLiteConnection("Data Source=" + DBFilename, true);
                // The password must be set before Open; a blank or whitespace value leaves the
                // database unencrypted.
                if (!string.IsNullOrWhiteSpace(pwd))
                {
                    db.SetPassword(pwd);
                }
                db.Open();


                SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM locality", db);
                cmd.CommandTimeout = 999;
                SQLiteDataReader core = cmd.ExecuteReader();
                bool continueExecution = false;
                int counter = 0;

                while (core.Read())
                {

                  
                    PAFLocalityItem itemId = new PAFLocalityItem(core);
                    Add(itemId);


                    // The modulo test uses the value before the increment, so the first row
                    // (counter 0) triggers a report showing 1, then row 50001 shows 50001,
                    // repeating every 50000 rows.
                    continueExecution = counter++ % 50000 == 0;
                    if (continueExecution)
                    {
                        Console.WriteLine("Locality items processed:\t" + counter);

                        if (SmallStatic.Splash != null)
                        {
                            SmallStatic.Splash.Refresh();
                        }
                    }
                }

                core.Close();
                db.Close();
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading is rethrown wrapped, keeping the original
                // as the inner exception.
                throw new Exception(string.Format( "Cannot create index {0}", m_db, INDEX), ex);
            }
        }

        public void Add(PAFLocalityItem item)
        {
            Add(item.Key, item);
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
            internal PAFLocalityItem() { }

            internal PAFLocalityItem(SQLiteDataReader core)
            {
                // Convert.ChangeType accepts numeric columns stored as other integer types or
                // text, but a NULL column (DBNull) throws.
                Key = (int)Convert.ChangeType(core["Key"], typeof(int));
                PostTownID = (int)Convert.ChangeType(core["PostTownID"], typeof(int));
                DependantLocalityID = (int)Convert.ChangeType(core["DependantLocalityID"], typeof(int));

                // A NULL column becomes an empty string here, since DBNull.ToString returns "".
                DoubleDependantLocality = core["DoubleDependantLocality"].ToString();
            }
        }


    }
}
