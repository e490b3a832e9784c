/*
 * Builds and queries an encrypted SQLite postcode-zone lookup on top of LookupBase. CreateIndex
 * copies every source row into a new database: it packs eleven fields into a fixed-width text key,
 * decodes that key as Base64 bytes and inserts them with the row's id and address. Lookups either
 * pass integer ids straight to the base class, or first turn an outcode and incode string into ids
 * through two in-memory indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.Indexes;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.PostZone.Indexes;
using SydaVan.Core.PostZone;

using System.Data.SQLite;
using SydaVan.Core.PostZone.Indexes.SQLLite;
using SydaVan.Core.Indexes.Indexes.SQLLite;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.PostZone.Indexes.SQLLite
{
    public class PostZone : LookupBase<PostZoneItem>
    {
        /// <summary>
        /// Both indexes are null unless they are passed to the constructor, and the string overload
        /// of Get needs both of them.
        /// </summary>
        MemorySingleIndex<string, long> outcodeIDs = null;
        MemorySingleIndex<string, long> incodeIDs = null;


        /// <summary>
        /// The static constructor fills this once with six pairs. Dictionary.Add throws on a
        /// duplicate key, so two keys that load as the same string would make type initialization
        /// fail.
        /// </summary>
        static internal Dictionary<string, string> ReplacementPairs;


        static PostZone()
        {
            // Create the replacement dictionary and add the translation list.
            ReplacementPairs = new Dictionary<string, string>();
            ReplacementPairs.Add(PayloadLoader.GetString(28534), PayloadLoader.GetString(28491));
            ReplacementPairs.Add(PayloadLoader.GetString(28492), PayloadLoader.GetString(28452));
            ReplacementPairs.Add(PayloadLoader.GetString(102470), PayloadLoader.GetString(103271));
            ReplacementPairs.Add(PayloadLoader.GetString(103288), PayloadLoader.GetString(28491));
            ReplacementPairs.Add(PayloadLoader.GetString(103293), PayloadLoader.GetString(28452));
            ReplacementPairs.Add(PayloadLoader.GetString(103253), PayloadLoader.GetString(103271));
        }


        /// <summary>
        /// This instance has no Command and no indexes, so the string overload of Get will always
        /// throw.
        /// </summary>
        public PostZone() { }
        public PostZone(string PZfilename, string pwd, MemorySingleIndex<string, long> outcodeIDs = null, MemorySingleIndex<string, long> incodeIDs = null) : base(PZfilename, pwd)
        {
            // m_conn is inherited from LookupBase, so the base constructor must run before this
            // command is built.
            Command = new SQLiteCommand(PayloadLoader.GetString(26338), m_conn);
            this.outcodeIDs = outcodeIDs;
            this.incodeIDs = incodeIDs;
        }

        public override void CreateIndex(string sourcefilename, string outfilename, string pwd)
        {
            SQLiteConnection source = new SQLiteConnection(PayloadLoader.GetString(26743) + sourcefilename, true);
            source.SetPassword(pwd);
            source.Open();
            SQLiteConnection output = new SQLiteConnection(PayloadLoader.GetString(26743) + outfilename, true);
            output.SetPassword(pwd);
            output.Open();

            SQLiteCommand incommand = new SQLiteCommand(PayloadLoader.GetString(26152), source);
            SQLiteDataReader dr = incommand.ExecuteReader();

            SQLiteCommand outcommand = new SQLiteCommand(PayloadLoader.GetString(26959), output);
            outcommand.ExecuteNonQuery();
            outcommand.Dispose();

            SQLiteCommand workcommand = new SQLiteCommand(PayloadLoader.GetString(26136), output);
            // All inserts run inside one transaction, which is committed only after the last row
            // has been read.
            SQLiteTransaction tran = output.BeginTransaction();

            while (dr.Read())
            {
                string ObjectId = Convert.ToString(dr[PayloadLoader.GetString(26224)]);
                string thisaddress = Convert.ToString(dr[PayloadLoader.GetString(26752)]);
                string thispostcode = Convert.ToString(dr[PayloadLoader.GetString(26724)]);
                if (!string.IsNullOrEmpty(thispostcode))
                {
                    System.Diagnostics.Debug.WriteLine("");
                }

                string field1 = Convert.ToString(dr[PayloadLoader.GetString(26719)]);
                string field2 = Convert.ToString(dr[PayloadLoader.GetString(28115)]);
                string field3 = Convert.ToString(dr[PayloadLoader.GetString(28073)]);
                string field4 = Convert.ToString(dr[PayloadLoader.GetString(26667)]);
                string field5 = Convert.ToString(dr[PayloadLoader.GetString(26662)]);
                string field6 = Convert.ToString(dr[PayloadLoader.GetString(26634)]);
                string field7 = Convert.ToString(dr[PayloadLoader.GetString(26629)]);
                string field8 = Convert.ToString(dr[PayloadLoader.GetString(26654)]);
                string field9 = Convert.ToString(dr[PayloadLoader.GetString(28140)]);
                string field10 = Convert.ToString(dr[PayloadLoader.GetString(28066)]);
                string field11 = Convert.ToString(dr[PayloadLoader.GetString(28090)]);

                // The key is a run of fixed-width fields. PadLeft never truncates, so a value
                // longer than its width shifts every later field. When every field fits, the key
                // is 6+5+5+2+2+2+1+1+3+1+3+3 = 34 characters. For example, postcode "AB1" becomes
                // "DDDAB1".
                string bindvar = thispostcode.PadLeft(6, 'D');
                bindvar += field1.PadLeft(5, '0');
                bindvar += field2.PadLeft(5, '0');
                bindvar += field3.PadLeft(2, '0');
                bindvar += field4.PadLeft(2, 'X');
                bindvar += field5.PadLeft(2, 'X');
                bindvar += field6.PadLeft(1, '0');
                bindvar += field7.PadLeft(1, '0');
                bindvar += field8.PadLeft(3, '0');
                bindvar += field9.PadLeft(1, '0');
                bindvar += field10.PadLeft(3, 'X');
                bindvar += field11.PadLeft(3, 'X');

                // Dropping the six postcode characters leaves 28 characters, a multiple of 4,
                // which decode to 21 bytes. A postcode longer than 6 characters would leave its
                // own characters in this span. Oversized fields or characters outside the Base64
                // alphabet make FromBase64String throw, and that ends the loop before the commit.
                byte[] outcodebytes = Convert.FromBase64String(bindvar.Substring(6));
                // The collection is cleared before each row's values are added, so every insert
                // binds only the current row.
                workcommand.Parameters.Clear();
                workcommand.Parameters.AddWithValue(PayloadLoader.GetString(28126), ObjectId);
                workcommand.Parameters.AddWithValue(PayloadLoader.GetString(26709), thisaddress);
                workcommand.Parameters.AddWithValue(PayloadLoader.GetString(26710), outcodebytes);
                workcommand.ExecuteNonQuery();
            }
            tran.Commit();
            tran.Dispose();
            incommand.Dispose();
            workcommand.Dispose();

            // Single quotes are doubled so the name can sit inside a SQL string literal. A null
            // name becomes empty.
            string safesourcefilename = (sourcefilename ?? string.Empty).Replace("'", "''");
            // The source file name is substituted textually into the final statement, not bound as
            // a parameter.
            using (SQLiteCommand finalcommand = new SQLiteCommand(PayloadLoader.GetString(28084).Replace(PayloadLoader.GetString(27958), safesourcefilename), output))
            {
                finalcommand.ExecuteNonQuery();
            }
            source.Close();
            source.Dispose();
            output.Close();
            output.Dispose();
        }

        /// <summary>
        /// Each int is boxed into an object array so that the call binds to the base object-params
        /// Get rather than back to this overload.
        /// </summary>
        public new PostZoneItem Get(params int[] para)
        {

            return base.Get(para.Cast<object>().ToArray());
        }
      
        public new PostZoneItem Get(params string[] para)
        {

            if (outcodeIDs == null || incodeIDs == null) throw new Exception(PayloadLoader.GetString(27676));

            int outc = 0;
            int inc = 0;
            PostZoneItem thisresult;
            try
            {
                // para[0] is looked up as the outcode and para[1] as the incode. The long ids are
                // cast to int unchecked, so values beyond the int range wrap.
                outc = (int)outcodeIDs.GetFirst(para[0]);
                inc = (int)incodeIDs.GetFirst(para[1]);
                // Two int arguments bind to the int overload above.
                thisresult = Get(outc, inc);
            }
            catch (Exception ex)
            {
                // Any failure, such as a key missing from an index or fewer than two arguments,
                // gives null instead of an exception.
                thisresult = null;
            }
            return thisresult;
        }


    }

}
