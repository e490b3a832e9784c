/*
 * Builds one file that holds every in-memory lookup and index for the address data, and reads that
 * file back. Serialise creates each lookup against one of two SQLite databases and loads most of
 * them. It copies version info from the first database, then writes the whole object through
 * protobuf, GZip and DES in that order. DeSerialise undoes the same layers in reverse, so both
 * must use the same key, IV and stream order. GetPCLookup separately reads postcode rows from a
 * code table file into an int array.
 */
using ProtoBuf;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.PAF.Indexes;
using System;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace SydaVan.Core.PAF.Resources
{
    [ProtoContract]
    public class MemLUPSSerializer
    {
        #region serialised members
        /// <summary>
        /// Protobuf writes each field by its tag number, not by its position here. Existing tags
        /// must never be renumbered or reused, or files already written will load into the wrong
        /// fields. New members need fresh tags.
        /// </summary>
        [ProtoMember(1)] internal SizeBasedLookup LargeLookup;
        [ProtoMember(2)] internal SizeBasedLookup MediumLookup;
        [ProtoMember(3)] internal MemorySingleIndex<int, lstring> FirstIntIndex;
        [ProtoMember(4)] internal SizeBasedLookup ExtraLargeLookup;
        [ProtoMember(5)] internal SizeBasedLookup SmallLookup;
        [ProtoMember(6)] internal MemorySingleIndex<int, lstring> SecondIntIndex;
        [ProtoMember(7)] internal MemorySingleIndex<long, lstring> FirstLongIndex;
        [ProtoMember(8)] internal MemorySingleIndex<long, lstring> SecondLongIndex;
        [ProtoMember(15)] internal OrganisationIDLUP OrganisationLookup;
        [ProtoMember(16)] internal SizeBasedLookup TinyLookup;
        [ProtoMember(17)] internal POBoxIDLUP POBoxLookup;
        [ProtoMember(18)] internal NumberOfHouseholdsIDLUP HouseholdCountLookup;
        [ProtoMember(19)] internal SizeBasedLookup ShortLookup;
        [ProtoMember(10)] internal MemorySingleIndex<string, long> FirstStringIndex;
        [ProtoMember(11)] internal MemorySingleIndex<string, long> SecondStringIndex;
        [ProtoMember(12)] internal LocalityLookup Localities;
        [ProtoMember(13)] internal string DataVersion;
        [ProtoMember(14)] internal long DataStamp;
        #endregion

        /// <summary>
        /// MemDBFilename feeds the street and premise indexes and the version info, and
        /// RMDBFilename feeds every other lookup. Each index and ID lookup is created with Blank
        /// and then filled by Load.
        /// </summary>
        public static void Serialise(string MemDBFilename, string pwd, string filename, string RMDBFilename)
        {
            var memDbFilename = MemDBFilename;

            var s = new MemLUPSSerializer();
            // The six size-based lookups are only created here and get no Load call, unlike the
            // indexes and ID lookups below.
            s.LargeLookup = MemorySizeBasedLookup.Blank(50, RMDBFilename, pwd, "Organisations", "WName");
            s.MediumLookup = MemorySizeBasedLookup.Blank(30, RMDBFilename, pwd, "POBoxes", "WName");
            s.ExtraLargeLookup = MemorySizeBasedLookup.Blank(60, RMDBFilename, pwd, "DependentLocalities", "WName");
            s.SmallLookup = MemorySizeBasedLookup.Blank(20, RMDBFilename, pwd, "Localities", "WName");
            s.TinyLookup = MemorySizeBasedLookup.Blank(2, RMDBFilename, pwd, "Exceptions", "WName");
            s.ShortLookup = MemorySizeBasedLookup.Blank(5, RMDBFilename, pwd, "People", "WName");
            s.SecondIntIndex = MemoryStringIndex.Blank(RMDBFilename, pwd, "DependentLocalities", "Id", new string[] { "WName" });
            s.FirstIntIndex = MemoryStringIndex.Blank(RMDBFilename, pwd, "Organisations", "Id", new string[] { "WName" });
            s.FirstLongIndex = MemoryNumericIndex.Blank(MemDBFilename, pwd, "Streets", "Id", new string[] { "WName" });
            s.SecondLongIndex = MemoryNumericIndex.Blank(MemDBFilename, pwd, "Premises", "Id", new string[] { "WName" });
            s.POBoxLookup = POBoxIDLUP.Blank(RMDBFilename, pwd);
            s.OrganisationLookup = OrganisationIDLUP.Blank(RMDBFilename, pwd);
            s.HouseholdCountLookup = NumberOfHouseholdsIDLUP.Blank(RMDBFilename, pwd);
            s.POBoxLookup.Load();
            s.HouseholdCountLookup.Load();
            s.OrganisationLookup.Load();
            s.SecondIntIndex.Load();
            s.FirstIntIndex.Load();
            s.FirstLongIndex.Load();
            s.SecondLongIndex.Load();
            // These string indexes key on WName and carry Id, the reverse of the numeric indexes
            // above, which key on Id and carry WName.
            s.FirstStringIndex = MemoryStringIndex.Blank(memDbFilename, pwd, "Streets", "WName", new string[] { "Id" });
            s.FirstStringIndex.Load();
            s.SecondStringIndex = MemoryStringIndex.Blank(memDbFilename, pwd, "Premises", "WName", new string[] { "Id" });
            s.SecondStringIndex.Load();
            // The info variables come from the MemDB file, so DataVersion and DataStamp describe
            // that database. The casts throw if the stored values are not a string and a long.
            using (var c = new SQLiteConnection(string.Format("Data Source={0}", MemDBFilename), true))
            {
                // The password has to be set before Open. A null or empty pwd opens the database
                // without one.
                if (!string.IsNullOrEmpty(pwd)) c.SetPassword(pwd);
                c.Open();
                s.DataVersion = (string)MainDbAccess.GetInfoVariable(c, "PAFManifest");
                s.DataStamp = (long)MainDbAccess.GetInfoVariable(c, "PAFLoadDate");
            }
            // The locality lookup starts blank and is then passed to Write with the RMDB file and
            // password before it is serialised.
            s.Localities = LocalityLookup.Blank();
            LocalityLookup.Write(s.Localities, RMDBFilename, pwd);
            // Key and IV are the ASCII bytes of a fixed string and must match DeSerialise exactly.
            // DES takes eight bytes for each.
            var db = new DESCryptoServiceProvider();
            db.Key = Encoding.ASCII.GetBytes("CHANGEME");
            db.IV = Encoding.ASCII.GetBytes("CHANGEME");
            var encryptor = db.CreateEncryptor();
            using (var fs = File.Open(filename, FileMode.Create))
            {
                var os = new CryptoStream(fs, encryptor, CryptoStreamMode.Write);
                // Disposing the GZip stream also closes the CryptoStream beneath it, which writes
                // the final padded DES block. Without that the file would end short and fail to
                // decrypt.
                using (var gz = new GZipStream(os, CompressionMode.Compress))
                {
                    ProtoBuf.Serializer.Serialize<MemLUPSSerializer>(gz, s);
                }
            }
        }

        public static MemLUPSSerializer DeSerialise(string filename)
        {
            // Any failure, including a wrong key, a missing file or corrupt data, is rethrown
            // wrapped with the file name.
            try
            {
                var db = new DESCryptoServiceProvider();
                db.Key = Encoding.ASCII.GetBytes("CHANGEME");
                db.IV = Encoding.ASCII.GetBytes("CHANGEME");
                var decryptor = db.CreateDecryptor();
                // Data passes from the file through DES decryption and then decompression, the
                // exact reverse of Serialise.
                FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                var os = new CryptoStream(fs, decryptor, CryptoStreamMode.Read);
                var gz = new GZipStream(os, CompressionMode.Decompress);
                var s = ProtoBuf.Serializer.Deserialize<MemLUPSSerializer>(gz);
                gz.Close();
                os.Close();
                fs.Close();
                return s;
            }
            catch (Exception ex) { throw new Exception("Problem reading " + filename, ex); }
        }

        /// <summary>
        /// protobuf-net calls this parameterless constructor when it builds the object during
        /// DeSerialise.
        /// </summary>
        public MemLUPSSerializer()
        { }

        public static int[] GetPCLookup(string path)
        {
            try
            {
                path = path.LR(@"\PAFCodeTable.DAT");
                var s = "Data Source = " + path;
                using (var conn = new SQLiteConnection(s))
                {
                    conn.Open();
                    int[] ts;
                    // The count query sizes the array up front, and the second query returns ids
                    // ordered by WName, so each array position follows postcode name order.
                    using (var cmd1 = new SQLiteCommand("SELECT COUNT(*) FROM PostCode", conn))
                    using (var cmd2 = new SQLiteCommand("SELECT Id FROM PostCode ORDER BY WName ASC", conn))
                    {
                        var n = cmd1.ExecuteScalar();
                        // COUNT(*) comes back from SQLite as a long boxed in an object, hence the
                        // unbox to long before narrowing to int.
                        var ids = new int[(int)((long)n)];
                        using (var dr = cmd2.ExecuteReader())
                        {
                            int c = 0;
                            while (dr.Read())
                            {
                                var v1 = (int)dr.GetInt64(0);
                                var v2 = (int)dr.GetInt64(1);
                                ids[c++] = (v1 << 16) + v2;
                            }
                        }
                        ts = ids;
                    }
                    return ts;
                }
            }
            catch (Exception ex) { throw new Exception("Problem reading the postcode lookup", ex); }
        }

    }
}
