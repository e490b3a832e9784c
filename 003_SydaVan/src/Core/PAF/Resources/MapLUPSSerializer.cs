/*
 * Builds an address map from a password-protected SQLite database and stores it in a file as
 * protobuf data that is gzip-compressed and then DES-encrypted. DeSerialise reads that file back
 * by undoing the layers in reverse order. A loaded instance answers lookups by address ID with a
 * binary search over m_addressMap. GetPCfromID then turns the incode and outcode IDs of the found
 * entry into text through DBReader.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using ProtoBuf;
using SydaVan.Core.Extentions;
using SydaVan.Core.Indexes;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.PAF.Resources
{
    /// <summary>
    /// The ProtoMember numbers below define the file layout, so renumbering a field stops files
    /// already written from being read back correctly.
    /// </summary>
    [ProtoContract]
    public class MapLUPSSerializer
    {

        [ProtoMember(1)] public TwoValueMap<string, string>[] m_pcMap = null;
        [ProtoMember(2)] internal TwoValueMap<int, byte>[] IntByteMapPrimary = null;
        [ProtoMember(3)] internal TwoValueMap<int, byte>[] IntByteMapSecondary = null;
        [ProtoMember(4)] internal OneValueMap<int>[] IntOneValueMap = null;
        /// <summary>
        /// Must stay sorted by AddressID for the binary searches below; Serialise gets this order
        /// from the ORDER BY in its query.
        /// </summary>
        [ProtoMember(5)] public AddressMap[] m_addressMap = null;


        /// <summary>
        /// Only m_addressMap is filled here, so the other map fields are written as null.
        /// </summary>
        public static void Serialise(string DBFilename, string pwd, string filename, bool PC = true, bool TFare = true, bool Locality = true)
        {
            //This code copies the data into memory for serialisation.
            var me = new MapLUPSSerializer();
            {
                var conn = new SQLiteConnection($"Data Source={DBFilename};Version=3;", true);
                // The password is set before Open so that the encrypted database can be read.
                conn.SetPassword(pwd);
                conn.Open();

                // The text holds two statements: the COUNT result sizes the array, and the ordered
                // rows then fill it.
                me.m_addressMap = GetAddressMap(@"SELECT COUNT(*) FROM AddressMap; SELECT AddressID ,IncodeID ,OutcodeID ,FRACTION ,THOROUGHFARE ,BUILDING_NUMBER ,BUILDING_NUMBER_TYPE ,LOCALITYID ,LOCALITYTYPE FROM AddressMap ORDER BY AddressID;", conn);
                
                conn.Close();

                DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
                // DES needs an 8-byte key and IV, and these 8 ASCII characters give exactly that;
                // DeSerialise must use the same bytes or decryption fails.
                desCrypto.Key = System.Text.Encoding.ASCII.GetBytes("tubelett");
                desCrypto.IV = System.Text.Encoding.ASCII.GetBytes("tubelett");
                ICryptoTransform desEncrypt = desCrypto.CreateEncryptor();
                using (FileStream writer = new FileStream(filename, FileMode.Create))
                {
                    // Data flows from protobuf through gzip, then DES, then into the file.
                    CryptoStream encryptor = new CryptoStream(writer, desEncrypt, CryptoStreamMode.Write);
                    GZipStream compressor = new GZipStream(encryptor, CompressionMode.Compress);

                    Serializer.Serialize(compressor, me);

                    // The order matters: disposing the gzip stream first writes its trailer into
                    // the encryptor, and disposing the encryptor then writes the final padded
                    // block before the file closes.
                    compressor.Dispose();
                    encryptor.Dispose();
                    writer.Dispose();
                }
            }
        }

        public static MapLUPSSerializer DeSerialise(string filename)
        {
            try
            {
                DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
                desCrypto.Key = System.Text.Encoding.ASCII.GetBytes("tubelett");
                desCrypto.IV = System.Text.Encoding.ASCII.GetBytes("tubelett");
                ICryptoTransform desDecrypt = desCrypto.CreateDecryptor();
                MapLUPSSerializer mapOfAddresses;
                using (var reader = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {

                    using (CryptoStream decryptor = new CryptoStream(reader, desDecrypt, CryptoStreamMode.Read))
                    {
                        using (GZipStream decompress = new GZipStream(decryptor, CompressionMode.Decompress))
                        {

                            // The streams are layered in the reverse of Serialise: the file is
                            // decrypted first and then decompressed.
                            mapOfAddresses = Serializer.Deserialize<MapLUPSSerializer>(decompress);
                            
                            decompress.Dispose();
                        }

                    }
                }
                return mapOfAddresses;
            }
            catch (Exception ex)
            {
                // A missing file, a wrong key or corrupt data all surface here as one exception
                // that names the file, with the original error kept as the inner exception.
                throw new MyException($"There is a problem with the mapping file {filename}", ex);
            }
        }

        /// <summary>
        /// The query's first result set must be a single count and its second the rows, and the two
        /// must match in number. More rows than the count overruns the array, and fewer rows leave
        /// null entries at the end.
        /// </summary>
        private static AddressMap[] GetAddressMap(string sqlText, SQLiteConnection conn)
        {
            SQLiteCommand cmd;
            SQLiteDataReader rdr;

            AddressMap[] data = null;
            var i = 0;

            cmd = new SQLiteCommand(sqlText, conn);
            rdr = cmd.ExecuteReader();
            rdr.Read();
            // COUNT comes back as a long, so a count of 3 gives an array of 3 slots.
            data = new AddressMap[(long)rdr[0]];
            rdr.NextResult();
            while (rdr.Read())
            {
                // Columns 2 and 3 are read as short, while columns 6 and 8 are stored as short and
                // narrowed to byte. Columns 5 to 8 become null when the database value is NULL.
                data[i++] = new AddressMap((int)rdr[0], (int)rdr[1], (short)rdr[2], (short)rdr[3], (int)rdr[4],
                    rdr[5] != DBNull.Value ? (int?)rdr[5] : null,
                    rdr[6] != DBNull.Value ? (byte?)(byte)(short)rdr[6] : null,
                    rdr[7] != DBNull.Value ? (int?)rdr[7] : null,
                    rdr[8] != DBNull.Value ? (byte?)(byte)(short)rdr[8] : null);
            }

            rdr.Close();

            return data;

        }

        private static TwoValueMap<T0, T1>[] GetData<T0, T1>(string sqlText, SQLiteConnection conn)
        {
            SQLiteCommand cmd;
            SQLiteDataReader rdr;

            TwoValueMap<T0, T1>[] data = null;
            var i = 0;

            cmd = new SQLiteCommand(sqlText, conn);
            rdr = cmd.ExecuteReader();
            rdr.Read();
            data = new TwoValueMap<T0, T1>[(long)rdr[0]];
            rdr.NextResult();
            while (rdr.Read())
            {
                // A NULL in a value column becomes 0 before conversion, so a NULL converts to
                // (byte)0 for byte and to "0" for string.
                data[i++] = new TwoValueMap<T0, T1>((int)rdr[0], (int)rdr[1],
                    (T0)Convert.ChangeType(rdr[2] == DBNull.Value ? (object)0 : rdr[2], typeof(T0)),
                    (T1)Convert.ChangeType(rdr[3] == DBNull.Value ? (object)0 : rdr[3], typeof(T1)));
            }

            rdr.Close();

            return data;

        }

        /// <summary>
        /// The same as the two-value version, but for a single converted value, with T0 limited to
        /// value types.
        /// </summary>
        private static OneValueMap<T0>[] GetData<T0>(string sqlText, SQLiteConnection conn) where T0 : struct
        {
            SQLiteCommand cmd;
            SQLiteDataReader rdr;

            OneValueMap<T0>[] data = null;
            var i = 0;

            cmd = new SQLiteCommand(sqlText, conn);
            rdr = cmd.ExecuteReader();
            rdr.Read();
            data = new OneValueMap<T0>[(long)rdr[0]];
            rdr.NextResult();
            while (rdr.Read())
            {
                data[i++] = new OneValueMap<T0>((int)rdr[0], (int)rdr[1],
                    (T0)Convert.ChangeType(rdr[2] == DBNull.Value ? (object)0 : rdr[2], typeof(T0)));
            }

            rdr.Close();

            return data;

        }


        public AddressMap GetDataFromMap(int ID)
        {
            if (m_addressMap == null) throw new NullReferenceException(@"The address map is not loaded");

            // A negative result means the ID was not found.
            var i = ArrayExtentions.MyBinarySearch<AddressMap, int>(m_addressMap, ID, -1, -1);
            if (i < 0) throw new NullReferenceException(@"Could not find Id");

            return m_addressMap[i];
        }

        /// <summary>
        /// Unlike GetDataFromMap, this returns null instead of throwing when the map is not loaded
        /// or the ID is missing.
        /// </summary>
        public Tuple<string, string> GetPCfromID(int ID)
        {
            if (m_addressMap == null) return null;

            var i = ArrayExtentions.MyBinarySearch<AddressMap, int>(m_addressMap, ID, -1, -1);
            if (i < 0) return null;
            var add = m_addressMap[i];

            // Each ID is looked up on its own through DBReader, and the result is returned as
            // (outcode, incode).
            var Outcode = DBReader.GetFirst<long, string, RepositoryRow>(new long[] { add.OutcodeID }).Value;
            var Incode = DBReader.GetFirst<long, string, RepositoryRow>(new long[] { add.IncodeID }).Value;
            return new Tuple<string, string>(Outcode, Incode);
        }

    }
}
