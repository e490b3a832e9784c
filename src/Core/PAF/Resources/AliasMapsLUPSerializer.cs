/*
 * Builds four lookup structures from a password-protected SQLite alias database with an attached
 * RMDB database, stores them in one file, and loads them back. CreateIndex runs queries through
 * GetIntervalTree and GetIndex, which map each row with the static Get… methods and add it to an
 * interval tree or a multi-index. Serialise writes four length-prefixed protobuf sections through
 * gzip and then DES: county intervals, town-by-location entries, town-by-PNR_REQ entries, and
 * Tfare intervals. DeSerialise must read the sections in exactly that order. It then rebuilds each
 * structure on its own thread and waits for all four before returning.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;


namespace SydaVan.Core.PAF.Resources
{
    /// <summary>
    /// Holds the two interval trees and the two multi-indexes, filled either by CreateIndex from
    /// the database or by DeSerialise from a file.
    /// </summary>
    public class AliasMapsLUPSerializer
    {
        public IntervalTreeSets County;
        public IntervalTreeSets Tfare;
        /// <summary>
        /// Row mappers that GetIntervalTree and GetIndex call once per reader row, turning the
        /// current row into an interval or a key/value pair.
        /// </summary>
        public delegate Interval GetInterval(SQLiteDataReader r);
        public delegate KeyValuePair<K, V> GetKVP<K, V>(SQLiteDataReader r);

        /// <summary>
        /// Starts empty; both CreateIndex and DeSerialise replace this instance rather than adding
        /// to it.
        /// </summary>
        public MemoryMultiIndex<int, lstring> TownLOC = new MemoryMultiIndex<int, lstring>();
        public MemoryMultiIndex<string, lstring> TownPNRREQ = new MemoryMultiIndex<string, lstring>();

        public void AliasMapsLUPSSerializer()
        {
        }

        public static void Serialise(string filename, AliasMapsLUPSerializer m)
        {
            // The key and IV here must match those in DeSerialise byte for byte, or the file
            // cannot be decrypted; DES needs exactly 8 bytes for each.
            DESCryptoServiceProvider eds = new DESCryptoServiceProvider();
            eds.Key = Encoding.ASCII.GetBytes("CHANGEME");
            eds.IV = Encoding.ASCII.GetBytes("CHANGEME");
            ICryptoTransform cs = eds.CreateEncryptor();
            // FileMode.Create overwrites any existing file of that name.
            Stream fs = System.IO.File.Open(filename, FileMode.Create);
            CryptoStream cos = new CryptoStream(fs, cs, CryptoStreamMode.Write);
            // Written data is compressed first, then encrypted, then sent to the file, so reading
            // must undo the layers in reverse order.
            GZipStream filestream = new GZipStream(cos, CompressionMode.Compress);
            // County and Tfare must both be built before this call, since GetIntervals is invoked
            // on each of them.
            SydaVan.Core.Indexes.Sets.Interval[] oIntervals = m.County.GetIntervals().ToArray();
            // Each interval is cast to CountyInterval, and any interval of another type throws
            // InvalidCastException. CreateIndex fills County only through GetCountyInteval.
            CountyInterval[] CountyGap = Array.ConvertAll(oIntervals, gb => (CountyInterval)gb);
            // Every section uses field number 1, so sections are told apart only by their position
            // in the stream.
            ProtoBuf.Serializer.SerializeWithLengthPrefix<CountyInterval[]>(filestream, CountyGap, ProtoBuf.PrefixStyle.Base128, 1);

            var gs = m.TownLOC.Dictionary;
            // Snapshots the index dictionary as an array of key/entry pairs so protobuf can write
            // it as one repeated message.
            KeyValuePair<int, MemoryMultiIndex<int, lstring>.DictionaryItem>[] Town = gs.ToArray();
            ProtoBuf.Serializer.SerializeWithLengthPrefix<KeyValuePair<int, MemoryMultiIndex<int, lstring>.DictionaryItem>[]>(filestream, Town, ProtoBuf.PrefixStyle.Base128, 1);
            var gf = m.TownPNRREQ.Dictionary;
            KeyValuePair<string, MemoryMultiIndex<string, lstring>.DictionaryItem>[] streetgaz = gf.ToArray();
            ProtoBuf.Serializer.SerializeWithLengthPrefix<KeyValuePair<string, MemoryMultiIndex<string, lstring>.DictionaryItem>[]>(filestream, streetgaz, ProtoBuf.PrefixStyle.Base128, 1);

            oIntervals = m.Tfare.GetIntervals().ToArray();
            TfareInterval[] TfareGap = Array.ConvertAll(oIntervals, gb => (TfareInterval)gb);
            
            ProtoBuf.Serializer.SerializeWithLengthPrefix<TfareInterval[]>(filestream, TfareGap, ProtoBuf.PrefixStyle.Base128, 1);
            // Closing the gzip stream first flushes its last compressed block into the crypto
            // stream. Closing the crypto stream then writes the final padded block to the file.
            filestream.Close();
            cos.Close();
            fs.Close();
        }

        public static AliasMapsLUPSerializer DeSerialise(string filename)
        {
            DESCryptoServiceProvider eds = new DESCryptoServiceProvider();
            eds.Key = Encoding.ASCII.GetBytes("CHANGEME");
            eds.IV = Encoding.ASCII.GetBytes("CHANGEME");
            ICryptoTransform cs = eds.CreateDecryptor();
            // FileShare.Read lets other readers open the same file at the same time.
            Stream ost = System.IO.File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            CryptoStream cos = new CryptoStream(ost, cs, CryptoStreamMode.Read);
            GZipStream zos = new GZipStream(cos, CompressionMode.Decompress);
            AliasMapsLUPSerializer ams = new AliasMapsLUPSerializer();
            CountyInterval[] GBA;
            // Each call consumes one length-prefixed section, so these four reads must keep the
            // order used in Serialise.
            GBA = Serializer.DeserializeWithLengthPrefix<CountyInterval[]>(zos, PrefixStyle.Base128, 1);

            KeyValuePair<int, MemoryMultiIndex<int, lstring>.DictionaryItem>[] t;
            t = Serializer.DeserializeWithLengthPrefix<KeyValuePair<int, MemoryMultiIndex<int, lstring>.DictionaryItem>[]>(zos, PrefixStyle.Base128, 1);
            KeyValuePair<string, MemoryMultiIndex<string, lstring>.DictionaryItem>[] u;
            u = Serializer.DeserializeWithLengthPrefix<KeyValuePair<string, MemoryMultiIndex<string, lstring>.DictionaryItem>[]>(zos, PrefixStyle.Base128, 1);

            TfareInterval[] TGBA;
            TGBA = Serializer.DeserializeWithLengthPrefix<TfareInterval[]>(zos, PrefixStyle.Base128, 1);

            // Each thread assigns a different field of ams, so no two threads write the same
            // member. t2 builds Tfare and is started last.
            Thread t1, t2, t3, t4;
            t1 = new Thread(delegate ()
            {
                ams.County = new IntervalTreeSets(GBA);
            });
            t3 = new Thread(delegate ()
            {
                ams.TownLOC = new MemoryMultiIndex<int, lstring>(t);
            });
            t4 = new Thread(delegate ()
            {
                ams.TownPNRREQ = new MemoryMultiIndex<string, lstring>(u);
            });
            t2 = new Thread(delegate ()
            {
                ams.Tfare = new IntervalTreeSets(TGBA);
            });

            t1.Start();
            t3.Start();
            t4.Start();
            t2.Start();

            // Polls every 100 ms until all four threads have finished, so every field of ams is
            // set before the streams close and ams is returned.
            while ((t1.IsAlive) || (t3.IsAlive) || (t4.IsAlive) || (t2.IsAlive))
            {
                System.Threading.Thread.Sleep(100);
            }
            zos.Close();
            cos.Close();
            ost.Close();
            return ams;
        }

        /// <summary>
        /// pwd is applied before Open so the encrypted alias database can be read. The attached
        /// path is the folder, the given name and the "RMDB" suffix joined with no separator added.
        /// </summary>
        public static void CreateIndex(string AliasMapDBFilename, string RMDBDBFilename, string pwd, string filename)
        {
            AliasMapsLUPSerializer ams = new AliasMapsLUPSerializer();
            SQLiteConnection Aliasmapsqlite;
            // open database
            Aliasmapsqlite = new SQLiteConnection("Data Source=" + AliasMapDBFilename, true);
            Aliasmapsqlite.SetPassword(pwd);
            Aliasmapsqlite.Open();
            Aliasmapsqlite.AttachDatabase(RoyalMailDatabaseFolder.Get() + RMDBDBFilename + "RMDB");

            // Add County index
            // The county tree starts from the alias database's own intervals, the rows the Tfare
            // index reads below, and then takes the county and MOB rows of the attached RMDB.
            ams.County = ams.GetIntervalTree(PNR.GetTFare(), Aliasmapsqlite, GetCountyInteval);
            ams.County = ams.GetIntervalTree(RMDBLIST.GetCounty(), Aliasmapsqlite, GetCountyInteval, ams.County);
            ams.County = ams.GetIntervalTree(RMDBLIST.GetMOB(), Aliasmapsqlite, GetCountyInteval, ams.County);

            // Add Town index for location
            ams.TownLOC = ams.GetIndex<int, lstring>(Pode.Location(), Aliasmapsqlite, GetTownLocKVP);
            // Add Town index for PNR_REQ
            ams.TownPNRREQ = ams.GetIndex<string, lstring>(Pode.PNRREQ(), Aliasmapsqlite, GetTownPNRREQKVP);
            // Add Tfare index
            ams.Tfare = ams.GetIntervalTree(PNR.GetTFare(), Aliasmapsqlite, GetTfareInteval);

            // All readers are already closed inside the helper methods, so the connection can be
            // closed before the file is written.
            Aliasmapsqlite.Close();
            // save to disk
            AliasMapsLUPSerializer.Serialise(filename, ams);
        }

        /// <summary>
        /// Columns 0 and 1 are unboxed directly with (int), so the reader must return Int32 for
        /// them or an InvalidCastException is thrown. Columns 2 and 3 are turned into strings.
        /// </summary>
        public static Interval GetCountyInteval(SQLiteDataReader r)
        {
            return new CountyInterval((int)r[0], (int)r[1], r[2].ToString(), r[3].ToString());
        }

        /// <summary>
        /// Uses the same four-column layout as GetCountyInteval but produces a TownInterval.
        /// </summary>
        public static Interval GetTownInteval(SQLiteDataReader r)
        {
            return new TownInterval((int)r[0], (int)r[1], r[2].ToString(), r[3].ToString());
        }

        /// <summary>
        /// Uses the same four-column layout, producing the TfareInterval objects that Serialise
        /// later casts each Tfare interval to.
        /// </summary>
        public static Interval GetTfareInteval(SQLiteDataReader r)
        {
            return new TfareInterval((int)r[0], (int)r[1], r[2].ToString(), r[3].ToString());
        }

        /// <summary>
        /// Column 1 is converted to a string and then explicitly converted to lstring.
        /// </summary>
        public static KeyValuePair<int, lstring> GetTownLocKVP(SQLiteDataReader r)
        {
            return new KeyValuePair<int, lstring>((int)r[0], (lstring)r[1].ToString());
        }

        public static KeyValuePair<string, lstring> GetTownPNRREQKVP(SQLiteDataReader r)
        {
            return new KeyValuePair<string, lstring>(r[0].ToString(), (lstring)r[1].ToString());
        }

        /// <summary>
        /// When ip is given, the rows are added to that existing tree instead of a new one. This is
        /// how the three County queries accumulate: the first call creates the tree, and the next
        /// two add to it.
        /// </summary>
        private IntervalTreeSets GetIntervalTree(string strSQL, SQLiteConnection sq, GetInterval v, IntervalTreeSets ip = null)
        {
            if (ip == null) ip = new IntervalTreeSets();
            SQLiteDataReader reader = sqlLiteRecordSet(strSQL, sq);
            while (reader.Read())
            {
                Interval i;
                i = v(reader);
                ip.Add(i);
            }
            reader.Close();
            return ip;
        }

        /// <summary>
        /// Adds every row through AddIndex with the mapped key and value, reusing ip when it is
        /// supplied, in the same way as GetIntervalTree.
        /// </summary>
        private MemoryMultiIndex<T0, T1> GetIndex<T0, T1>(string strSQL, SQLiteConnection sq, GetKVP<T0, T1> v, MemoryMultiIndex<T0, T1> ip = null)
        {

            if (ip == null) ip = new MemoryMultiIndex<T0, T1>();
            SQLiteDataReader reader = sqlLiteRecordSet(strSQL, sq);
            while (reader.Read())
            {
                KeyValuePair<T0, T1> i;
                i = v(reader);
                ip.AddIndex(i.Key, i.Value);
            }
            reader.Close();
            return ip;
        }

        /// <summary>
        /// Returns an open reader on the given connection; the calling helper reads it to the end
        /// and closes it.
        /// </summary>
        private SQLiteDataReader sqlLiteRecordSet(string rMDBLIST, SQLiteConnection free)
        {
            SQLiteCommand dd = new SQLiteCommand(rMDBLIST, free);
            return dd.ExecuteReader();
        }
    }
}
