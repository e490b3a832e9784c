/*
 * Builds in-memory lookup tables and indexes from two SQLite databases, adds a data version and
 * start timestamp, and writes them all to one file as a single protobuf message. On writing, the
 * message passes through gzip compression and then DES encryption before reaching the file.
 * DeSerialise reverses that chain with the same key and IV. GetPCLookup separately reads one table
 * from a .sqlite file beside a given path and packs each row into an int.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using ProtoBuf;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;

namespace SydaVan.Core.PAF.Resources
{
    /// <summary>
    /// Protobuf matches fields by the ProtoMember numbers, not by declaration order, so existing
    /// numbers must not be renumbered or reused while files written with them are still read.
    /// </summary>
    [ProtoContract]
    public class MemLUPSSerializer
    {
        [ProtoMember(1)] internal SizeBasedLookup PrimarySizeLookup;

        [ProtoMember(2)] internal SizeBasedLookup SecondarySizeLookup;

        [ProtoMember(3)] internal MemorySingleIndex<int, lstring> PrimaryIntIndex;

        [ProtoMember(4)] internal SizeBasedLookup TertiarySizeLookup;

        [ProtoMember(5)] internal SizeBasedLookup QuaternarySizeLookup;

        [ProtoMember(6)] internal MemorySingleIndex<int, lstring> SecondaryIntIndex;

        [ProtoMember(7)] internal MemorySingleIndex<long, lstring> LongIndex;

        [ProtoMember(8)] internal MemorySingleIndex<long, lstring> SecondaryLongIndex;

        /// <summary>
        /// Tags 15 to 19 are declared here among the lower tags; only the numbers fix the wire
        /// layout.
        /// </summary>
        [ProtoMember(15)] internal OrganisationIDLUP OrganisationLookup;

        [ProtoMember(16)] internal SizeBasedLookup ExtraSizeLookup;

        [ProtoMember(17)] internal POBoxIDLUP POBoxLookup;

        [ProtoMember(18)] internal NumberOfHouseholdsIDLUP HouseholdCountLookup;

        [ProtoMember(19)] internal SizeBasedLookup FinalSizeLookup;

        [ProtoMember(10)] internal MemorySingleIndex<string, long> StringKeyedIndex;

        [ProtoMember(11)] internal MemorySingleIndex<string, long> SecondaryStringKeyedIndex;

        [ProtoMember(12)] internal LocalityLookup LocalityIndex;

        /// <summary>
        /// Version of the data
        /// </summary>
        [ProtoMember(13)] internal string DataVersion;

        /// <summary>
        /// Start date of the data
        /// </summary>
        [ProtoMember(14)] internal long DataTimestamp;

        public static void Serialise(string MemDBFilename, string pwd, string filename, string RMDBFilename)
        {
            // Holds the same string as MemDBFilename; both string-keyed indexes below are built
            // from it.
            string MemDBFilename2 = MemDBFilename;
            MemLUPSSerializer mLUPSSerializer = new MemLUPSSerializer();
            // All six size-based lookups read from RMDBFilename with the same data-file argument,
            // differing only in table name and the leading number.
            mLUPSSerializer.PrimarySizeLookup = LoadSizeBasedLookups.ReadTable(50, RMDBFilename, pwd, "Buildings", "Buildings_data.bin");
            mLUPSSerializer.SecondarySizeLookup = LoadSizeBasedLookups.ReadTable(30, RMDBFilename, pwd, "Streets", "Buildings_data.bin");
            mLUPSSerializer.TertiarySizeLookup = LoadSizeBasedLookups.ReadTable(60, RMDBFilename, pwd, "Thoroughfares", "Buildings_data.bin");
            mLUPSSerializer.QuaternarySizeLookup = LoadSizeBasedLookups.ReadTable(20, RMDBFilename, pwd, "Building_Name", "Buildings_data.bin");
            mLUPSSerializer.ExtraSizeLookup = LoadSizeBasedLookups.ReadTable(2, RMDBFilename, pwd, "DependentStreets", "Buildings_data.bin");
            mLUPSSerializer.FinalSizeLookup = LoadSizeBasedLookups.ReadTable(5, RMDBFilename, pwd, "WelshStreets", "Buildings_data.bin");
            mLUPSSerializer.SecondaryIntIndex = new MemorySingleIndex<int, lstring>(RMDBFilename, pwd, "Postcode_Administrative_area", "Postcode_Administrative_area", new string[1] { "[Rev]" });
            mLUPSSerializer.PrimaryIntIndex = new MemorySingleIndex<int, lstring>(RMDBFilename, pwd, "Locality", string.Empty, new string[1] { "[Rev]" });
            // Long-keyed indexes come from the MemDB database, taking "[Data]" as one column and
            // "[Rev]" as the other.
            mLUPSSerializer.LongIndex = new MemorySingleIndex<long, lstring>(MemDBFilename, pwd, "Postcode_index", "[Data]", new string[1] { "[Rev]" });
            mLUPSSerializer.SecondaryLongIndex = new MemorySingleIndex<long, lstring>(MemDBFilename, pwd, "Department", "[Data]", new string[1] { "[Rev]" });
            mLUPSSerializer.POBoxLookup = new POBoxIDLUP(RMDBFilename, pwd);
            mLUPSSerializer.OrganisationLookup = new OrganisationIDLUP(RMDBFilename, pwd);
            mLUPSSerializer.HouseholdCountLookup = new NumberOfHouseholdsIDLUP(RMDBFilename, pwd);
            // Each MemorySingleIndex and ID lookup is compacted once it is built and before it is
            // serialised; the size-based lookups and LocalityIndex get no Compact call here.
            mLUPSSerializer.POBoxLookup.Compact();
            mLUPSSerializer.HouseholdCountLookup.Compact();
            mLUPSSerializer.OrganisationLookup.Compact();
            mLUPSSerializer.SecondaryIntIndex.Compact();
            mLUPSSerializer.PrimaryIntIndex.Compact();
            mLUPSSerializer.LongIndex.Compact();
            mLUPSSerializer.SecondaryLongIndex.Compact();
            // Uses the same tables as LongIndex and SecondaryLongIndex with "[Rev]" and "[Data]"
            // swapped, giving string-to-long indexes over the same data.
            mLUPSSerializer.StringKeyedIndex = new MemorySingleIndex<string, long>(MemDBFilename2, pwd, "Postcode_index", "[Rev]", new string[1] { "[Data]" });
            mLUPSSerializer.StringKeyedIndex.Compact();
            mLUPSSerializer.SecondaryStringKeyedIndex = new MemorySingleIndex<string, long>(MemDBFilename2, pwd, "Department", "[Rev]", new string[1] { "[Data]" });
            mLUPSSerializer.SecondaryStringKeyedIndex.Compact();
            using (SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format("Data Source={0}", MemDBFilename), true))
            {
                // The password must be set before Open for an encrypted database; a null or empty
                // pwd opens it without one.
                if (!string.IsNullOrEmpty(pwd))
                {
                    sQLiteConnection.SetPassword(pwd);
                }
                sQLiteConnection.Open();
                // Both values come from key/value rows in LUPSInfo, under the keys 'version' and
                // 'StartDate'.
                mLUPSSerializer.DataVersion = SqLiteHelper.GetDataFromDatabase<string>(sQLiteConnection, "Select Data from LUPSInfo where Key='version'");
                mLUPSSerializer.DataTimestamp = SqLiteHelper.GetDataFromDatabase<long>(sQLiteConnection, "Select Data from LUPSInfo where Key='StartDate'");
            }
            mLUPSSerializer.LocalityIndex = new LocalityLookup();
            // LocalityIndex is filled by CreateIndex after construction rather than by a
            // constructor that takes the database.
            mLUPSSerializer.LocalityIndex.CreateIndex(RMDBFilename, pwd);
            DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
            // Key and IV are the UTF-8 bytes of the same fixed string; DES needs 8 bytes for each,
            // and DeSerialise must use identical bytes or decryption fails.
            dESCryptoServiceProvider.Key = Encoding.UTF8.GetBytes("11563451");
            dESCryptoServiceProvider.IV = Encoding.UTF8.GetBytes("11563451");
            ICryptoTransform cryptoTransform = dESCryptoServiceProvider.CreateEncryptor();
            using Stream stream2 = System.IO.File.Open(filename, FileMode.Create);
            using CryptoStream cryptoStream = new CryptoStream(stream2, cryptoTransform, CryptoStreamMode.Write);
            using GZipStream destination = new GZipStream(cryptoStream, CompressionMode.Compress);
            // The using declarations dispose in reverse order when the method ends: gzip writes
            // its trailer into the crypto stream, the crypto stream writes its final padded block,
            // then the file closes, so the file is complete only after return.
            Serializer.Serialize(destination, mLUPSSerializer);
        }

        public static MemLUPSSerializer DeSerialise(string filename)
        {
            try
            {
                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                dESCryptoServiceProvider.Key = Encoding.UTF8.GetBytes("11563451");
                dESCryptoServiceProvider.IV = Encoding.UTF8.GetBytes("11563451");
                ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor();
                using (Stream stream = System.IO.File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read))
                    {
                        using (GZipStream gZipStream = new GZipStream(cryptoStream, CompressionMode.Decompress))
                        {
                            // Deserialisation pulls bytes file to decryptor to decompressor, the
                            // reverse of the write chain; the streams are disposed after the
                            // object is built.
                            return Serializer.Deserialize<MemLUPSSerializer>(gZipStream);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error starting with worker thread.\nFilename:{0}.", filename), ex);
            }
        }

        public static int[] GetPCLookup(string path)
        {
            try
            {
                // Only the extension changes, so for example "data/lups.bin" is read from
                // "data/lups.sqlite".
                string text = Path.ChangeExtension(path, ".sqlite");
                using SQLiteConnection database = new SQLiteConnection($"Data Source={text}", true);
                int i = 0;
                int num = 0;
                int num2 = 0;
                database.Open();
                // The array is sized by a COUNT(*) query issued before the rows are read.
                int[] array = new int[SqLiteHelper.GetDataFromDatabase<long>(database, "SELECT COUNT(*) FROM Postcode_index_OHost_MLFS")];
                SQLiteCommand sQLiteCommand = new SQLiteCommand("SELECT Data FROM Postcode_index_OHost_MLFS", database);
                using SQLiteDataReader reader = sQLiteCommand.ExecuteReader();
                while (reader.Read())
                {
                    i = (int)reader.GetValue(0);
                    num = (int)reader.GetValue(1);
                    // Packs i into the upper 16 bits and adds num, so i=3, num=7 gives 3<<16 =
                    // 196608, plus 7 = 196615; num must stay in 0..65535 for i and num to be
                    // separable again.
                    array[num2++] = (i << 16) + num;
                }
                return array;
            }
            catch (Exception ex)
            {
                // Errors from opening, counting or reading are wrapped with a fixed message and
                // the original as inner exception.
                throw new Exception("Error getting postcode lookup.", ex);
            }
        }
    }
}
