/*
 * Keeps one value per key in an in-memory dictionary that serves IIndexedResource lookups, and can
 * fill it from a database table. The database constructors only store the path, password, table,
 * id field and value field names. Init then replaces the dictionary with a new one that uses the
 * stored comparer, and adds each row from DBRecords under its ID. The key-array methods require
 * exactly one key. Protobuf serializes only the dictionary, the id field and the value field
 * names.
 */
using ProtoBuf;
using SydaVan.Core.PAF.Resources;
using System;
using System.Collections.Generic;

namespace SydaVan.Core.Indexes
{
    [ProtoContract]
    public class MemorySingleIndex<K, V> : IIndexedResource<K, V>, IDisposable
    {
        [ProtoMember(13)]
        protected Dictionary<K, V> m_DictValues;
        protected string m_table;
        protected string m_db;
        protected string m_dbPwd;
        [ProtoMember(14)]
        protected string m_idField;
        protected IEqualityComparer<K> m_comparer;
        [ProtoMember(15)]
        protected string[] m_valueField;

        public Dictionary<K, V> DictValues
        {
            get { return m_DictValues; }
            set { m_DictValues = value; }
        }

        public void Dispose()
        {
            m_DictValues = null;
        }

        public MemorySingleIndex()
        {
            m_DictValues = new Dictionary<K, V>();
        }

        public MemorySingleIndex(IEqualityComparer<K> comparer)
        {
            m_DictValues = new Dictionary<K, V>(comparer);
            // The comparer is stored because Init builds a new dictionary and must use the same
            // key equality.
            this.m_comparer = comparer;
        }

        public MemorySingleIndex(string dbPath,
            string dbPwd,
            string table,
            string idField,
            params string[] valueField)
            :
            this(dbPath, dbPwd, table, idField, null, valueField)
        { }

        public MemorySingleIndex(string dbPath,
            string dbPwd,
            string table,
            string idField,
            IEqualityComparer<K> comparer,
            params string[] valueField)
            :
            this(comparer)
        {
            m_table = table;
            m_idField = idField;
            m_comparer = comparer;
            m_valueField = valueField;

            m_db = dbPath;
            m_dbPwd = dbPwd;
        }


        public void Init()
        {
            Init(null);
        }

        public void Init(ISplash iSplash)
        {
            var o = new DBRecords<K, V>(m_db, m_dbPwd, m_table);
            uint i = 0;
            bool b;
            bool verbose = (iSplash != null);

            // Init replaces the dictionary instead of clearing it, so entries added before Init
            // are dropped and repeated calls do not collide on keys.
            m_DictValues = new Dictionary<K, V>(m_comparer);

            // Only the first value field name is read, and an empty array throws here.
            foreach (var r in o.Records(m_valueField[0], m_idField))
            {
                // Dictionary.Add throws if the table contains the same ID twice.
                AddIndex(r.ID, r.Value);

                // The test runs before i is incremented, so progress is reported at the 1st,
                // 50,001st and 100,001st records, printing 1, 50,001 and 100,001.
                b = ((i++) % 50000) == 0;

                if (b && verbose)
                {
                    Console.WriteLine($"Loading {m_table} Records [{i:n0} loaded]");
                    iSplash.Update();
                }
            }
        }



        #region IIndexedResource<K,V> implementation

        public void AddIndex(K[] keys, V value)
        {
            if (keys.Length != 1)
                throw new ArgumentException("Memory Index All Requests Are Unique", "keys");

            var k = keys[0];

            m_DictValues.Add(k, value);
        }

        public void AddIndex(K key, V value)
        {

            m_DictValues.Add(key, value);
        }

        public void Remove(params K[] keys)
        {
            if (keys.Length != 1)
                throw new ArgumentException("Memory Index All Requests Are Unique", "keys");

            var k = keys[0];

            // A key that is not present is ignored.
            m_DictValues.Remove(k);
        }

        public V Get(params K[] keys)
        {
            if (keys.Length != 1)
                throw new ArgumentException("Memory Index All Requests Are Unique", "keys");

            var k = keys[0];

            // The indexer throws KeyNotFoundException for a missing key.
            return m_DictValues[k];
        }

        public bool Contains(params K[] keys)
        {
            if (keys.Length != 1)
                throw new ArgumentException("Memory Index All Requests Are Unique", "keys");

            return m_DictValues.ContainsKey(keys[0]);
        }

        public void Commit()
        {
            //do nothing you can't commit non existent data
        }

        List<V> IIndexedResource<K, V>.Get(params K[] keys)
        {
            // Callers who use the list-returning interface overload always get this exception.
            throw new NotSupportedException();
        }

        public V GetFirst(params K[] keys)
        {
            V results = default(V);
            // GetFirst behaves like Get, including throwing on a missing key.
            results = Get(keys);
            return results;
        }
        #endregion

        void IDisposable.Dispose()
        {
            // A using statement calls this explicit method, which also clears the value field
            // names; the public Dispose clears only the dictionary.
            m_DictValues = null;
            m_valueField = null;
        }
    }
}
