/*
 * Builds and loads a compressed, DES-encrypted snapshot of four lookup structures: two interval
 * sets (County, Tfare) and two multi-value indexes that map integer or string keys to lstring
 * values. CreateIndex opens a password-protected SQLite database and attaches a second database as
 * rmdb. It fills each structure through the generic ReadTable helpers and the row-mapping
 * functions, then calls Serialise. Serialise writes the four structures as length-prefixed
 * protobuf arrays through a GZip stream layered on a CryptoStream over the file. DeSerialise peels
 * the same layers in reverse, reads the sections in the order they were written, and rebuilds the
 * structures on four threads that each assign a different field.
 */
using ProtoBuf;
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
    public class AliasMapsLUPSerializer
    {
        /// <summary>
        /// The interval sets are filled by CreateIndex or DeSerialise and stay null on a new
        /// instance until then, unlike the two indexes below, which start empty.
        /// </summary>
        public IntervalTreeSets County;
        public IntervalTreeSets Tfare;
        public MemoryMultiIndex<int, lstring> TownLOC = new MemoryMultiIndex<int, lstring>();
        public MemoryMultiIndex<string, lstring> TownPNRREQ = new MemoryMultiIndex<string, lstring>();

        /// <summary>
        /// Delegete used to retrive an Interval from a SQLite Row
        /// </summary>
        /// <param name="r">SQLite Data Reader passet to each read function</param>
        /// <returns>Interval extracted from the current row.</returns>
        public delegate Interval GetInterval(SQLiteDataReader r);

        /// <summary>
        /// Delegete used to retrive a lookup kvp from a SQLite row
        /// </summary>
        /// <typeparam name="K">Type of the key</typeparam>
        /// <typeparam name="V">Type of the value</typeparam>
        /// <param name="r">SQLIte Data Reader passet to each read function</param>
        /// <returns>Key Value extracted from the current row</returns>
        public delegate KeyValuePair<K,V> GetKVP<K,V>(SQLiteDataReader r);

        public void AliasMapsLUPSSerializer()
        {
        }

        #region Serialise methods
        public static void Serialise(string filename, AliasMapsLUPSerializer m)
        {
            DESCryptoServiceProvider crypto = null;
            ICryptoTransform transform = null;

            crypto = new DESCryptoServiceProvider();
            // The key and IV must match those in DeSerialise byte for byte; DES needs an 8-byte
            // key and IV, so each ASCII string must encode to exactly eight bytes or the
            // assignment throws.
            crypto.Key = Encoding.ASCII.GetBytes("CHANGEME");
            crypto.IV = Encoding.ASCII.GetBytes("CHANGEME");
            transform = crypto.CreateEncryptor();

            // Writes flow from protobuf to gz to cs to raw, so data is compressed before it is
            // encrypted.
            var raw = File.Create(filename);
            CryptoStream cs = new CryptoStream(raw, transform, CryptoStreamMode.Write);

            GZipStream gz = new GZipStream(cs,  System.IO.Compression.CompressionMode.Compress);

            {
                // Flattens the tree set into an array typed as CountyInterval for protobuf; Cast
                // throws if any stored element is not a CountyInterval.
                var stagedInterval = m.County.ToArray().Cast<CountyInterval>().ToArray<CountyInterval>();
                // Each section gets a Base128 length prefix with field number 1, which lets
                // DeSerialise read the four sections back one after another from a single stream.
                Serializer.SerializeWithLengthPrefix<CountyInterval[]>(gz, stagedInterval, PrefixStyle.Base128, 1);
            }
            
            // The multi-index is written as its underlying dictionary entries (key plus
            // DictionaryItem), the same shape the MemoryMultiIndex constructor in DeSerialise
            // takes back.
            var townLocDict = m.TownLOC.Dictionary;
            {
                var stagedDictEntries = townLocDict.ToArray();
                Serializer.SerializeWithLengthPrefix<KeyValuePair<int, MemoryMultiIndex<int, lstring>.DictionaryItem>[]>(gz, stagedDictEntries, PrefixStyle.Base128, 1);
            }

            var townPNRREQdict = m.TownPNRREQ.Dictionary;
            {
                var stagedDictEntries = townPNRREQdict.ToArray();
                Serializer.SerializeWithLengthPrefix<KeyValuePair<string, MemoryMultiIndex<string, lstring>.DictionaryItem>[]>(gz, stagedDictEntries, PrefixStyle.Base128, 1);
            }

            {
                // Tfare is written last; the section order County, TownLOC, TownPNRREQ, Tfare is
                // what DeSerialise relies on.
                var stagedTfareInterval = m.Tfare.ToArray().Cast<TfareInterval>().ToArray<TfareInterval>();
                Serializer.SerializeWithLengthPrefix<TfareInterval[]>(gz, stagedTfareInterval, PrefixStyle.Base128, 1);
             }
           

            // gz must close first so its remaining compressed bytes reach cs, which then emits its
            // final padded DES block before the file is released; another order would truncate the
            // output.
            gz.Close();
            cs.Close();
            raw.Close();
        }
        #endregion

        #region DeSerialise methods
        public static AliasMapsLUPSerializer DeSerialise(string filename)
        {
            DESCryptoServiceProvider crypto = null;
            ICryptoTransform transform = null;
            Stream raw = null;
            CryptoStream cs = null;
            GZipStream gz = null;

            CountyInterval[] countyIntervals = null;
            KeyValuePair<int, MemoryMultiIndex<int, lstring>.DictionaryItem>[] townLocItems = null;
            KeyValuePair<string, MemoryMultiIndex<string, lstring>.DictionaryItem>[] townPnrreqItems = null;
            TfareInterval[] tfareIntervals = null;

            // TownLOC and TownPNRREQ start as empty indexes here, but the threads below replace
            // all four fields.
            AliasMapsLUPSerializer lIn = new AliasMapsLUPSerializer();

            Thread t1 = null, t2 = null, t3 = null, t4 = null;
            bool cont = true;

            crypto = new DESCryptoServiceProvider();
            crypto.Key = Encoding.ASCII.GetBytes("CHANGEME");
            crypto.IV = Encoding.ASCII.GetBytes("CHANGEME");
            transform = crypto.CreateDecryptor();

            // FileShare.Read lets other readers open the same file at the same time.
            raw = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read);

            cs = new CryptoStream(raw, transform, CryptoStreamMode.Read);
         
            {
                // Reading unwinds the layers in reverse: cs decrypts the file bytes, gz
                // decompresses them, and protobuf parses the result.
                gz = new GZipStream(cs, System.IO.Compression.CompressionMode.Decompress);
                { countyIntervals = Serializer.DeserializeWithLengthPrefix<CountyInterval[]>(gz, PrefixStyle.Base128, 1); }
              
                {   
                    // The stream is read only forward, so these calls must keep the order
                    // Serialise used; swapping two would parse one section's bytes as another
                    // type.
                    townLocItems = Serializer.DeserializeWithLengthPrefix<KeyValuePair<int, MemoryMultiIndex<int, lstring>.DictionaryItem>[]>(gz, PrefixStyle.Base128, 1); }
              
                {
                    townPnrreqItems = Serializer.DeserializeWithLengthPrefix<KeyValuePair<string, MemoryMultiIndex<string, lstring>.DictionaryItem>[]>(gz, PrefixStyle.Base128, 1); }
               
                {
                    tfareIntervals = Serializer.DeserializeWithLengthPrefix<TfareInterval[]>(gz, PrefixStyle.Base128, 1);
                }

                // The trees and indexes are built in parallel. All four arrays are fully read
                // before any thread starts, and each thread assigns a different field of lIn, so
                // no two threads write the same state.
                t1 = new Thread(delegate () { lIn.County = new IntervalTreeSets(countyIntervals); });
                t1.Start();

                t2 = new Thread(delegate () { lIn.TownLOC = new MemoryMultiIndex<int, lstring>(townLocItems); });
                t2.Start();

                t3 = new Thread(delegate () { lIn.TownPNRREQ = new MemoryMultiIndex<string, lstring>(townPnrreqItems); });
                t3.Start();

                t4 = new Thread(delegate () { lIn.Tfare = new IntervalTreeSets(tfareIntervals); });
                t4.Start();

                // Joining all four threads ensures every field is set before lIn is returned.
                t1.Join();
                t2.Join();
                t3.Join();
                t4.Join();

                while (cont)
                {
                    if (t1.IsAlive || t2.IsAlive || t3.IsAlive || t4.IsAlive)
                    {
                        Thread.Sleep(100);
                        continue;
                    }
                    else
                        cont = false;
                }

                gz.Close();
            }

            cs.Close();
            raw.Close();

            return lIn;
        }
        #endregion

        #region CreateIndex
        public static void CreateIndex(string AliasMapDBFilename, string RMDBDBFilename, string pwd, string filename)
        {
            AliasMapsLUPSerializer l = null;
            SQLiteConnection aliasConnection = null;

            l = new AliasMapsLUPSerializer();

            aliasConnection = new SQLiteConnection("Data source=" + AliasMapDBFilename, true);
            // The password is set before Open so that the encrypted database can be read with pwd.
            aliasConnection.SetPassword(pwd);
            aliasConnection.Open();

            // Attaching the second file as rmdb lets later queries on this one connection name its
            // tables as rmdb.table. The filename is bound as a parameter instead of being spliced
            // into the SQL.
            SQLiteCommand attachCommand = new SQLiteCommand("ATTACH DATABASE @filename AS rmdb", aliasConnection);
            attachCommand.Parameters.AddWithValue("@filename", RMDBDBFilename);
            attachCommand.ExecuteNonQuery();

            //County 
            l.County = l.ReadTable("SELECT id,paa, effFrom, effTo FROM interval",aliasConnection, GetCountyInteval );
            // Passing the existing set makes ReadTable add these rows to it, so County ends up
            // holding rows from all three tables.
            l.County = l.ReadTable("SELECT id, paa, effFrom, effTo FROM rmdb.countyInterval", aliasConnection, GetCountyInteval, l.County);
            l.County = l.ReadTable("SELECT id, paa, effFrom, effTo FROM rmdb.countyAlias", aliasConnection, GetCountyInteval, l.County);
            //Tfare
            l.Tfare = l.ReadTable("SELECT id, paa, effFrom, effTo FROM interval", aliasConnection, GetTfareInteval);
            //TownPNRREQ
            l.TownPNRREQ = l.ReadTable<string, lstring>("SELECT townCord, townName FROM townPnrReg", aliasConnection, GetTownPNRREQKVP);
            //TownLoc
            l.TownLOC = l.ReadTable<Int32,lstring>("SELECT LocCode, TownName FROM TownsLoc", aliasConnection, GetTownLocKVP);

            aliasConnection.Close();

            // The connection is already closed here, so Serialise works only on the in-memory
            // structures.
            Serialise(filename, l);
        }

        public static Interval GetCountyInteval(SQLiteDataReader r)
        {
            // Columns map by position to id, paa, effFrom and effTo; the first two are unboxed as
            // int, and the last two are passed on through ToString.
            return new Interval((int)r[0], (int)r[1], r[2].ToString(), r[3].ToString());
        }

        public static Interval GetTownInteval(SQLiteDataReader r)
        {
            return new Interval((int)r[0], (int)r[1], r[2].ToString(), r[3].ToString());
        }

        public static Interval GetTfareInteval(SQLiteDataReader r)
        {
            return new Interval((int)r[0], (int)r[1], r[2].ToString(), r[3].ToString());
        }


        public static KeyValuePair<int,lstring> GetTownLocKVP(SQLiteDataReader r)
        {
            // Column 0 becomes the integer key and column 1 is wrapped as the lstring value.
            return new KeyValuePair<int,lstring>((int)r[0], new lstring(r[1].ToString()));
        }

        public static KeyValuePair<string, lstring> GetTownPNRREQKVP(SQLiteDataReader r)
        {
            // Both columns go through ToString, so the key is the text form of column 0 whatever
            // its stored type.
            return new KeyValuePair<string, lstring>(r[0].ToString(), new lstring(r[1].ToString()));
        }

        /// <summary>
        /// Runs q and feeds every row through f into one IntervalTreeSets. With s null a new set is
        /// created; otherwise the rows are added to s and the same instance is returned. An empty
        /// result returns the set as it was, or a new empty set.
        /// </summary>
        IntervalTreeSets ReadTable(string q, SQLiteConnection dbConnection, GetInterval f, IntervalTreeSets s = null)
        {
            SQLiteDataReader r;

            bool reuse = s != null;

            if (!reuse)
                s = new IntervalTreeSets();

            r = ExecuteReader(q, dbConnection);

            while (r.Read())
            {
                Interval i;
                i = f(r);

                s.AddInterval(i);
            }

            // The reader is closed here because ExecuteReader hands it to the caller still open.
            r.Close();

            return s;
        }

        /// <summary>
        /// This follows the same pattern as the interval overload, but each row becomes one
        /// AddIndex call with the key and value of the pair that f returns.
        /// </summary>
        MemoryMultiIndex<T0, T1> ReadTable<T0, T1>(string q, SQLiteConnection dbConnection, GetKVP<T0, T1> f, MemoryMultiIndex<T0, T1> s = null)
        {
            SQLiteDataReader r;
            KeyValuePair<T0, T1> i;

            bool reuse = s != null;

            if (!reuse)
                s = new MemoryMultiIndex<T0, T1>();

            r = ExecuteReader(q, dbConnection);

            while (r.Read())
            {              
                i = f(r);
                s.AddIndex(i.Key, i.Value);
            }

            r.Close();

            return s;
        }

        SQLiteDataReader ExecuteReader(string q, SQLiteConnection dbConnection)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader rOrg;

            rOrg = null;

            cmd = new SQLiteCommand(q, dbConnection);
            // The reader is returned open; callers read it to the end and close it.
            rOrg = cmd.ExecuteReader();

            return rOrg;
        }
        #endregion
    }
}
