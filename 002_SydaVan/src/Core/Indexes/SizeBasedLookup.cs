/*
 * Maps integer ids to strings, from rows of id and text. Consecutive rows whose text has the same
 * length are packed into one single-byte block, stored at index length minus one. Both loading
 * constructors pass a reader to Load, which fills dataBlocks and startIds together. Get then reads
 * those two arrays to find and slice a string. The arrays and elementCount are protobuf members.
 */
namespace SydaVan.Core.Indexes
{
    using System;
    using System.Data.SQLite;
    using System.Diagnostics;
    using System.Text;
    using ProtoBuf;

    [ProtoContract]
    public class SizeBasedLookup
    {
        /// <summary>
        /// Slot k holds all strings of length k+1, concatenated in id order. Lengths never seen
        /// keep an empty SizeOrderedData with a null payload.
        /// </summary>
        [ProtoMember(1)]
        private SizeOrderedData[] dataBlocks;

        /// <summary>
        /// First id of the group in the matching dataBlocks slot. Zero marks a length with no
        /// group, and Get skips it.
        /// </summary>
        [ProtoMember(2)]
        private int[] startIds;

        [ProtoMember(3)]
        private int elementCount;

        /// <summary>
        /// Code page 1252 uses one byte per character, so a string of length n takes exactly n
        /// bytes and Get's offset arithmetic holds.
        /// </summary>
        private Encoding encoding = Encoding.GetEncoding(1252);

        public SizeBasedLookup()
        {
        }

        public SizeBasedLookup(int NumberOfElements, string dbPath, string dbPwd, string sql, string idField)
        {
            SQLiteConnection connection = null;
            SQLiteCommand command = null;
            SQLiteDataReader reader = null;
            bool hasPassword = false;

            hasPassword = !string.IsNullOrWhiteSpace(dbPwd);
            connection = new SQLiteConnection("Data Source=" + dbPath, true);
            if (hasPassword)
            {
                connection.SetPassword(dbPwd);
            }

            connection.Open();
            command = new SQLiteCommand(sql, connection);
            command.CommandTimeout = 999;
            reader = command.ExecuteReader();
            elementCount = NumberOfElements;
            startIds = new int[NumberOfElements];
            dataBlocks = new SizeOrderedData[NumberOfElements];
            this.Load(reader);
            reader.Close();
            command = null;
            connection = null;
        }

        public SizeBasedLookup(int NumberOfElements, SQLiteDataReader r)
        {
            elementCount = NumberOfElements;
            startIds = new int[NumberOfElements];
            dataBlocks = new SizeOrderedData[NumberOfElements];
            this.Load(r);
        }

        /// <summary>
        /// Column 0 must be the id and column 1 the text. Equal-length texts must be contiguous,
        /// with consecutive ids inside each group, and every length must be between 1 and
        /// elementCount. With no rows, currentLength stays -1 and the final store throws.
        /// </summary>
        private void Load(SQLiteDataReader reader)
        {
            int currentLength = -1;
            // The first group is recorded as starting at id 1, whatever the first row's id. Later
            // groups start at the id of their first row.
            int groupStartId = 1;
            int id = 0;
            string value = null;
            StringBuilder buffer = new StringBuilder();
            for (int i = 0; i < elementCount; ++i)
            {
                dataBlocks[i] = new SizeOrderedData();
            }

            while (reader.Read())
            {
                id = int.Parse(reader[0].ToString());
                value = reader[1].ToString();
                // For example, rows 1 "ab", 2 "cd" and 3 "xyz" store "abcd" in slot 1 with start 1
                // when row 3 arrives.
                if (currentLength != -1 && value.Length != currentLength)
                {
                    dataBlocks[currentLength - 1] = new SizeOrderedData(Encoding.Convert(Encoding.Unicode, encoding, Encoding.Unicode.GetBytes(buffer.ToString())));
                    startIds[currentLength - 1] = groupStartId;
                    groupStartId = id;
                    buffer.Clear();
                }

                buffer.Append(value);
                currentLength = value.Length;
            }

            // The last group is never closed inside the loop, so it is stored here.
            dataBlocks[currentLength - 1] = new SizeOrderedData(Encoding.Convert(Encoding.Unicode, encoding, Encoding.Unicode.GetBytes(buffer.ToString())));
            startIds[currentLength - 1] = groupStartId;
            buffer = null;
        }

        public string GetFirst(int ID)
        {
            string result = null;
            result = Get(ID);
            return result;
        }

        public string Get(int ID)
        {
            int location = 0;
            int offset = 0;
            byte[] bytes = null;
            bool outOfRange = false;
            // Picks the highest slot with a nonzero start id, stopping at the first start id above
            // ID. This assumes start ids rise with length. Slot 0 is used if none matches.
            for (int i = 1; i < elementCount; ++i)
            {
                if (ID < startIds[i])
                {
                    break;
                }

                if (startIds[i] != 0)
                {
                    location = i;
                }
            }

            int length = location + 1;
            // Strings of length 3 starting at id 10 give ID 12 an offset of (12 - 10) * 3 = 6, so
            // bytes 6 to 8 are copied.
            offset = (ID - startIds[location]) * length;
            bytes = new byte[length];
            outOfRange = offset >= dataBlocks[location].Payload.Length;
            if (outOfRange)
            {
                throw new Exception(string.Format("Location: {0} Index: {0}", ID));
            }

            Buffer.BlockCopy(dataBlocks[location].Payload, offset, bytes, 0, length);
            string str = encoding.GetString(bytes);
            return str;
        }

        public void Dispose()
        {
            startIds = null;
            dataBlocks = null;
        }

        [ProtoContract]
        public class SizeOrderedData
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private byte[] payload;

            [ProtoMember(4)]
            public byte[] Payload
            {
                get
                {
                    return payload;
                }

                set
                {
                    payload = value;
                }
            }

            public SizeOrderedData()
            {
            }

            public SizeOrderedData(byte[] b)
            {
                Payload = b;
            }

            /// <summary>
            /// Rejects text whose converted byte count differs from its character count.
            /// </summary>
            public SizeOrderedData(string s, Encoding enc)
            {
                bool lengthChanged = false;
                Payload = Encoding.Convert(Encoding.Unicode, enc, Encoding.Unicode.GetBytes(s));
                lengthChanged = !(Payload.Length == s.Length);
                if (lengthChanged)
                {
                    throw new Exception("Encoding issue resulted in a change of lengths");
                }
            }
        }
    }
}
