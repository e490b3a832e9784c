using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO.Compression;
using ProtoBuf;
using SydaVan.Core.Extentions;
using SydaVan.Core.Indexes.SQLLite;
using System.Collections.Concurrent;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;

namespace SydaVan.Core.PAF.Resources
{
    /// <summary>
    /// Serialize the data needed for the PAF address DB to a single file.
    /// </summary>
    [ProtoContract]
    public class MapLUPSSerializer
    {
        /// <summary>
        /// Serialises the PAF data needed to a single basic file.  The Database passed over to us contains all the
        /// basic address data, we read that and all the data at once.  It's memory intensive, but basically it's PAF
        /// data.
        /// </summary>
        /// <param name="DBFilename">Database to read PAF data from.</param>
        /// <param name="pwd">Datebase is encrypted, pass the password.</param>
        /// <param name="filename">Serialise the data to this single file.</param>
        /// <param name="PC"></param>
        /// <param name="TFare"></param>
        /// <param name="Locality"></param>
        public static void Serialise(string DBFilename,
                                     string pwd,
                                     string filename,
                                     bool PC = true,
                                     bool TFare = true,
                                     bool Locality = true)
        {
            MapLUPSSerializer mapLUPS = new MapLUPSSerializer();

            // read the serialised data we need from the database.

            SQLiteConnection sqLiteConnection = new SQLiteConnection(string.Format("Data Source={0}", DBFilename), true);
            sqLiteConnection.SetPassword(pwd);
            sqLiteConnection.Open();

            mapLUPS.m_addressMap = ReadAddressMap("SELECT COUNT(*) FROM AddressMap; SELECT * FROM AddressMap ORDER BY AddressMap.ID", sqLiteConnection);

            sqLiteConnection.Close();

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            des.Key = Encoding.ASCII.GetBytes("CHANGEME");
            des.IV = Encoding.ASCII.GetBytes("CHANGEME");

            ICryptoTransform sse = des.CreateEncryptor();
            Stream fs = new FileStream(filename, FileMode.Create);
            CryptoStream cs = new CryptoStream(fs, sse, CryptoStreamMode.Write);
            GZipStream gs = new GZipStream(cs, CompressionMode.Compress);

            Serializer.Serialize<MapLUPSSerializer>(gs, mapLUPS);

            gs.Close();
            cs.Close();
            fs.Close();
        }

        /// <summary>
        /// Read a serialised PAF data file:
        /// </summary>
        /// <param name="filename">File to read</param>
        /// <returns>Data file object to use.</returns>
        public static MapLUPSSerializer DeSerialise(string filename)
        {
            try
            {
                MapLUPSSerializer mapLUPS = null;

                var des = new DESCryptoServiceProvider();

                des.Key = Encoding.ASCII.GetBytes("CHANGEME");
                des.IV = Encoding.ASCII.GetBytes("CHANGEME");

                ICryptoTransform desDecrypt = des.CreateDecryptor();
                Stream fStream = System.IO.File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                CryptoStream encStream = new CryptoStream(fStream, desDecrypt, CryptoStreamMode.Read);
                GZipStream gs = new GZipStream(encStream, CompressionMode.Decompress);

                mapLUPS = Serializer.Deserialize<MapLUPSSerializer>(gs);

                gs.Close();
                encStream.Close();
                fStream.Close();

                return mapLUPS;
            }
            catch (Exception e)
            {
                throw new Exception($"Loading error: {filename}", e);
            }
        }

        /// <summary>
        /// Read an AddressMap array.  The first result holds the record count, the second the records.
        /// </summary>
        /// <param name="SQL">Construct from this</param>
        /// <param name="connection">DB connection</param>
        /// <returns>Address map.</returns>
        private static AddressMap[] ReadAddressMap(string SQL, SQLiteConnection connection)
        {
            var cmd = new SQLiteCommand(SQL, connection);
            var reader = cmd.ExecuteReader();
            AddressMap[] map = null;

            reader.Read();
            map = new AddressMap[(long)reader.GetValue(0)];
            reader.NextResult();

            int pos = 0;

            while (reader.Read())
            {
                map[pos++] = new AddressMap((int)reader.GetValue(0),
                                         (int)reader.GetValue(1),
                                         (short)reader.GetValue(2),
                                         (short)reader.GetValue(3),
                                         (int)reader.GetValue(4),
                                         reader.GetValue(5) == DBNull.Value ? (int?)null : (int?)reader.GetValue(5),
                                         reader.GetValue(6) == DBNull.Value ? (byte?)null : (byte?)(byte)(short)reader.GetValue(6),
                                         reader.GetValue(7) == DBNull.Value ? (int?)null : (int?)reader.GetValue(7),
                                         reader.GetValue(8) == DBNull.Value ? (byte?)null : (byte?)(byte)(short)reader.GetValue(8)
                                         );
            }

            reader.Close();

            return map;
        }

        /// <summary>
        /// Read a TwoValueMap array.  The first result holds the record count, the second the records.
        /// </summary>
        /// <typeparam name="T0">Index 0 data type.</typeparam>
        /// <typeparam name="T1">Index 1 data type.</typeparam>
        /// <param name="SQL">Construct from this</param>
        /// <param name="connection">DB connection</param>
        /// <returns>Two value map.</returns>
        private static TwoValueMap<T0, T1>[] ReadTwoValueMap<T0, T1>(string SQL, SQLiteConnection connection)
        {
            var cmd = new SQLiteCommand(SQL, connection);
            var reader = cmd.ExecuteReader();
            TwoValueMap<T0, T1>[] map = null;

            reader.Read();
            map = new TwoValueMap<T0, T1>[(long)reader.GetValue(0)];
            reader.NextResult();

            int pos = 0;

            while (reader.Read())
            {
                map[pos++] = new TwoValueMap<T0, T1>((int)reader.GetValue(0),
                                                     (int)reader.GetValue(1),
                                                     (T0)Convert.ChangeType(reader.GetValue(2) == DBNull.Value ? (object)0 : reader.GetValue(2), typeof(T0)),
                                                     (T1)Convert.ChangeType(reader.GetValue(3) == DBNull.Value ? (object)0 : reader.GetValue(3), typeof(T1)));
            }

            reader.Close();

            return map;
        }

        /// <summary>
        /// Read a OneValueMap array.  The first result holds the record count, the second the records.
        /// </summary>
        /// <typeparam name="T0">Value data type.</typeparam>
        /// <param name="SQL">Construct from this</param>
        /// <param name="connection">DB connection</param>
        /// <returns>One value map.</returns>
        private static OneValueMap<T0>[] ReadOneValueMap<T0>(string SQL, SQLiteConnection connection) where T0 : struct
        {
            SQLiteCommand command = new SQLiteCommand(SQL, connection);
            SQLiteDataReader reader = command.ExecuteReader();
            OneValueMap<T0>[] values = null;

            reader.Read();
            values = new OneValueMap<T0>[(long)reader.GetValue(0)];
            reader.NextResult();

            int pos = 0;

            while (reader.Read())
            {
                values[pos++] = new OneValueMap<T0>((int)reader.GetValue(0),
                                                    (int)reader.GetValue(1),
                                                    (T0)Convert.ChangeType(reader.GetValue(2) == DBNull.Value ? (object)0 : reader.GetValue(2), typeof(T0)));
            }

            reader.Close();

            return values;
        }

        [ProtoMember(1)]
        public TwoValueMap<string, string>[] m_pcMap = null;
        
        [ProtoMember(2)]
        internal TwoValueMap<int, byte>[] IncodeMap = null;
        [ProtoMember(3)]
        internal TwoValueMap<int, byte>[] OutcodeMap = null;
        [ProtoMember(4)]
        internal OneValueMap<int>[] SingleValueMap = null;
        [ProtoMember(5)]
        public AddressMap[] m_addressMap = null;

        // The street, dependent street and locality intervals by address id, as NewAddressItem reads them.
        internal TwoValueMap<int, byte>[] m_throughfareList => IncodeMap;
        internal TwoValueMap<int, byte>[] m_dependantthroughfareList => OutcodeMap;
        internal OneValueMap<int>[] m_loclookupList => SingleValueMap;
        internal static MapLUPSSerializer Read(string filename) => DeSerialise(filename);

        /// <summary>
        /// Get the main address data from map:
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public AddressMap GetDataFromMap(int ID)
        {
            if (m_addressMap == null)
            {
                throw new ArgumentNullException("Address map not loaded");
            }

            var pos = m_addressMap.MyBinarySearch(ID, -1, -1);

            if (pos < 0)
            {
                throw new ArgumentNullException("Not found");
            }

            return m_addressMap[pos];
        }

        /// <summary>
        /// Given an ID, map to the PC
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Tuple<string, string> GetPCfromID(int ID)
        {
            if (m_addressMap == null)
            {
                return null;
            }

            var pos = m_addressMap.MyBinarySearch(ID, -1, -1);

            if (pos < 0)
            {
                return null;
            }

            var address = m_addressMap[pos];

            var PIN = Static.IncodeIDLUP.GetFirst(address.IncodeID);
            string PC = Static.OutcodeIDLUP.GetFirst(address.OutcodeID);

            return new Tuple<string, string>(PC, PIN);
        }
    }
}
