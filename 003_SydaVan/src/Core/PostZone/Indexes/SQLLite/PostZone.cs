/*
 * Converts a password-protected SQLite source table into a second database whose rows hold two
 * keys and a binary blob, and reads items back by key. CreateIndex streams every source row, pads
 * and joins eleven column values into a fixed-layout string, Base64-decodes it and inserts the
 * bytes inside one transaction. Lookup by two strings needs both in-memory indexes passed to the
 * opening constructor: each string maps to a numeric ID, and the ID pair goes to the base integer
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Indexes.SQLLite;


namespace SydaVan.Core.PostZone.Indexes.SQLLite
{
    public class PostZone : LookupBase<PostZoneItem>
    {
        public PostZone()
            : base()
        {
        }
        /// <summary>
        /// Shared by every instance; the keys and values come from StringTable, and three of the
        /// six values repeat.
        /// </summary>
        internal static Dictionary<string, string> Abbreviations = new Dictionary<string, string> {
            { StringTable.Lookup(41018), StringTable.Lookup(41413) },
            { StringTable.Lookup(41427), StringTable.Lookup(41406) },
            { StringTable.Lookup(41312), StringTable.Lookup(41535) },
            { StringTable.Lookup(41530), StringTable.Lookup(41413) },
            { StringTable.Lookup(41940), StringTable.Lookup(41406) },
            { StringTable.Lookup(41869), StringTable.Lookup(41535) } };
        /// <summary>
        /// Both indexes stay null unless given to the opening constructor, and the string Get
        /// throws while either is null.
        /// </summary>
        private MemorySingleIndex<string, long> outcodeJD = null;
        private MemorySingleIndex<string, long> incodeJD = null;
        /// <summary>
        /// Opens the index file through the base class and prepares one reusable command on the
        /// base connection.
        /// </summary>
        public PostZone(string PZfilename, string pwd, MemorySingleIndex<string, long> outcodeIDs = null, MemorySingleIndex<string, long> incodeIDs = null)
            : base(PZfilename, pwd)
        {
            Command = new SQLiteCommand(StringTable.Lookup(54486), m_conn);
            outcodeJD = outcodeIDs;
            incodeJD = incodeIDs;
        }

        public override void CreateIndex(string sourcefilename, string outfilename, string pwd)
        {
            var conn = new SQLiteConnection(StringTable.Lookup(54362) + sourcefilename, true);
            conn.SetPassword(pwd);
            conn.Open();

            var db = new SQLiteConnection(StringTable.Lookup(54362) + outfilename, true);
            db.SetPassword(pwd);
            db.Open();

            SQLiteCommand cmd = new SQLiteCommand(StringTable.Lookup(54390), conn);
            var r = cmd.ExecuteReader();

            // Turns off synchronous writes and keeps the journal in memory for the bulk insert,
            // trading crash safety for speed.
            var cmd2 = new SQLiteCommand("PRAGMA synchronous = OFF; PRAGMA journal_mode = MEMORY;", db);
            cmd2.ExecuteNonQuery();
            cmd2.Dispose();

            var insertCmd = new SQLiteCommand(StringTable.Lookup(54416), db);
            var tr = db.BeginTransaction();

            while (r.Read())
            {
                // Both keys are copied to the output unchanged, and null columns become empty
                // strings through ToString.
                string primaryKey = r[StringTable.Lookup(54541)].ToString();
                string secondaryKey = r[StringTable.Lookup(54608)].ToString();
                string prefix = r[StringTable.Lookup(54641)].ToString();
                if (!string.IsNullOrEmpty(prefix))
                {
                    Console.WriteLine("");
                }
                string part1 = r[StringTable.Lookup(54572)].ToString();
                string part2 = r[StringTable.Lookup(55019)].ToString();
                string part3 = r[StringTable.Lookup(55025)].ToString();
                string part4 = r[StringTable.Lookup(54916)].ToString();
                string part5 = r[StringTable.Lookup(54921)].ToString();
                string part6 = r[StringTable.Lookup(54983)].ToString();
                string part7 = r[StringTable.Lookup(54984)].ToString();
                string part8 = r[StringTable.Lookup(54946)].ToString();
                string part9 = r[StringTable.Lookup(54896)].ToString();
                string part10 = r[StringTable.Lookup(54995)].ToString();
                string part11 = r[StringTable.Lookup(55003)].ToString();

                // PadLeft only widens and never truncates. At minimum widths the eleven parts give
                // 28 characters (5+5+2+2+2+1+1+3+1+3+3), and 28 Base64 characters decode to 21
                // bytes. For example, part1 "42" becomes "00042".
                string record = prefix.PadLeft(6, 'D');
                record = record + part1.PadLeft(5, '0');
                record = record + part2.PadLeft(5, '0');
                record = record + part3.PadLeft(2, '0');
                record = record + part4.PadLeft(2, 'X');
                record = record + part5.PadLeft(2, 'X');
                record = record + part6.PadLeft(1, '0');
                record = record + part7.PadLeft(1, '0');
                record = record + part8.PadLeft(3, '0');
                record = record + part9.PadLeft(1, '0');
                record = record + part10.PadLeft(3, 'X');
                record = record + part11.PadLeft(3, 'X');

                // Substring(6) drops the first six characters, which is the whole padded prefix
                // when it is six characters or fewer. The remainder must be valid Base64, or
                // FromBase64String throws and the load stops before the commit.
                byte[] packed = Convert.FromBase64String(record.Substring(6));

                insertCmd.Parameters.Clear();
                insertCmd.Parameters.AddWithValue(StringTable.Lookup(54578), primaryKey);
                insertCmd.Parameters.AddWithValue(StringTable.Lookup(55021), secondaryKey);
                insertCmd.Parameters.AddWithValue(StringTable.Lookup(55016), packed);
                insertCmd.ExecuteNonQuery();
            }

            // The commit comes after the loop, so a failed row leaves no committed rows.
            tr.Commit();
            tr.Dispose();
            cmd.Dispose();
            insertCmd.Dispose();

            // Writes the source file name into the output database, with null stored as empty and
            // single quotes doubled so the name can sit inside a quoted literal.
            using (var cmd3 = new SQLiteCommand(string.Format(StringTable.Lookup(54907), StringTable.Lookup(55173), (sourcefilename ?? string.Empty).Replace("'", "''")), db))
            {
                cmd3.ExecuteNonQuery();
            }

            conn.Close();
            conn.Dispose();
            db.Dispose();
        }
        /// <summary>
        /// Boxes each int into an object array for the base lookup, and hides the base method
        /// rather than overriding it.
        /// </summary>
        public new PostZoneItem Get(params int[] para)
        {
            return base.Get((from d in para select d as Object).ToArray());
        }

        public new PostZoneItem Get(params string[] para)
        {
            if (outcodeJD == null || incodeJD == null)
            {
                throw new Exception("Must be preloaded with indexes");
            }
            try
            {
                // Each long ID is cast to int. A missing second key or any failed lookup lands in
                // the catch below.
                var id = (int)outcodeJD.GetFirst(para[0]);
                var olci = (int)incodeJD.GetFirst(para[1]);
                return Get(id, olci);
            }
            catch (Exception)
            {

            }
            // Reached after any exception in the lookup, so the caller gets null rather than an
            // error.
            return null;

        }
    }
}
