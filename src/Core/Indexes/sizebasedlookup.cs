/*
 * Builds an in-memory lookup from integer IDs to fixed-width strings by grouping query rows by
 * string length into one byte pool per length. ReadFromDatabase fills the pools from a reader
 * whose rows give a numeric origin and an ID string. Get finds the pool whose origin covers the
 * requested ID and slices out one item. DictArray and Jumps are indexed by length minus one, and
 * both are serialized with BucketCount. Encoding 1252 gives one byte per character, so byte
 * offsets equal character offsets.
 */
using System;
using System.Text;
using SydaVan.Core.PAF.Resources;
using System.Data.SQLite;

namespace SydaVan.Core.Indexes
{
    [ProtoBuf.ProtoContract]
    public class SizeBasedLookup
    {
        /// <summary>
        /// Holds one length's pool of concatenated strings; the string constructor throws for any
        /// encoding that does not give exactly one byte per character.
        /// </summary>
        [ProtoBuf.ProtoContract]
        public class SizeOrderedData
        {
            [ProtoBuf.ProtoMember(4)]
            public byte[] data { get; set; }

            public SizeOrderedData() { }

            public SizeOrderedData(byte[] b)
            {
                data = b;
            }
            public SizeOrderedData(string s, Encoding enc)
            {
                data = enc.GetBytes(s);
                bool shortfall = data.Length != s.Length;

                if(shortfall) throw new Exception("Non RAW Encoding issue has occurred in SizeOrderedData.");
            }
        }

        [ProtoBuf.ProtoMember(1)]
        private SizeOrderedData[] DictArray;

        [ProtoBuf.ProtoMember(2)]
        private int[] Jumps;

        [ProtoBuf.ProtoMember(3)]
        private int BucketCount;

        private Encoding ENC = Encoding.GetEncoding(1252);

        public SizeBasedLookup() { }

		/// <summary>
		/// DBPath is absolute
		/// </summary>
        public SizeBasedLookup(int NumberOfElements, string dbPath, string dbPwd, string sql, string idField)
        {
            // Applies the password only when it is non-blank, then runs the query; its first
            // column must hold the origin number and its second the ID string.
            SQLiteConnection c = new SQLiteConnection("Data Source=" + dbPath, true);

            bool gotPwd = !string.IsNullOrWhiteSpace(dbPwd);
            if (gotPwd)
                c.SetPassword(dbPwd);

            c.Open();

            SQLiteCommand com = new SQLiteCommand(sql, c);
            com.CommandTimeout = 999;

            SQLiteDataReader r = com.ExecuteReader();

            // NumberOfElements sets the bucket count and so the longest ID length that can be
            // stored.
            BucketCount = NumberOfElements;
            Jumps = new int[NumberOfElements];
            DictArray = new SizeOrderedData[NumberOfElements];

            ReadFromDatabase(r);

            r.Close();
        }

        public SizeBasedLookup(int NumberOfElements, SQLiteDataReader r)
        {
            BucketCount = NumberOfElements;
            Jumps = new int[NumberOfElements];
            DictArray = new SizeOrderedData[NumberOfElements];

            ReadFromDatabase(r);
        }

        private void ReadFromDatabase(SQLiteDataReader r)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < BucketCount; i++)
                DictArray[i] = new SizeOrderedData();

            // ORIGIN is the ID mapped to the first item of the current length group; the first
            // group starts at 1, and each later group takes the first column of its opening row.
            int IDLength = -1, ORIGIN = 1;

            int jump;
            string sID;

            while (r.Read())
            {
                jump = Convert.ToInt32(r[0].ToString());
                sID = r[1].ToString();

                // Rows must arrive grouped by ID length; a change of length stores the finished
                // group's pool and origin at length minus one, so 3-character IDs land in cell 2.
                if (IDLength != -1 && sID.Length != IDLength) //Create POOL:
                {
                    DictArray[IDLength - 1] = new SizeOrderedData(ENC.GetBytes(sb.ToString()));
                    Jumps[IDLength - 1] = ORIGIN;

                    ORIGIN = jump;

                    sb.Clear();
                }

                sb.Append(sID);
                IDLength = sID.Length;
            }

            // Stores the last group; the reader must yield at least one row, because IDLength - 1
            // would otherwise be -2.
            DictArray[IDLength - 1] = new SizeOrderedData(ENC.GetBytes(sb.ToString()));
            Jumps[IDLength - 1] = ORIGIN;

            sb = null;
        }

        public string GetFirst(int ID)
        {
            return Get(ID);
        }

        public string Get(int ID)
        {
            int itemLength, arrayCell = 0, startingPos;
            byte[] fullResult;
            string res;

            // Picks the highest non-empty bucket whose origin is at or below ID, which relies on
            // origins rising with length; cell 0 is the default when none matches.
            for (int i = 1; i < BucketCount; i++)
            {
                if (ID < Jumps[i])
                    break; //We've got our answer

                if (Jumps[i] != 0) //0 is for lengths which have no data
                    arrayCell = i; //This is a working value
            }

            itemLength = arrayCell + 1;

            // Items sit back to back in ID order; with origin 10, length 3 and ID 12, the item
            // starts at byte (12-10)*3 = 6 and spans bytes 6 to 8.
            startingPos = ((ID - Jumps[arrayCell]) * itemLength);

            fullResult = new byte[itemLength];

            // An ID past the end of its pool throws here instead of copying.
            if(startingPos >= DictArray[arrayCell].data.Length)
                throw new Exception("Indexing Value (" + ID +") not Found");

            Buffer.BlockCopy(DictArray[arrayCell].data, startingPos, fullResult, 0, itemLength);

            res = ENC.GetString(fullResult);

            return res;
        }

        /// <summary>
        /// Drops both arrays, so Get cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            DictArray = null;
            Jumps = null;
        }
    }
}
