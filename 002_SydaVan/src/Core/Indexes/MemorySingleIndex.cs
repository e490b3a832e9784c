/*
 * An in-memory index that maps one key to one value through a Dictionary, and can be filled from a
 * database table through DBRecords. The database constructors only store the path, password,
 * table, key field and value fields. Init must then be called to load rows, and it replaces any
 * existing dictionary. Every method that takes a key array accepts exactly one key and throws
 * ArgumentException otherwise. Only the dictionary, key field and value fields are protobuf
 * members, so the comparer and connection settings are not serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;

using ProtoBuf;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Indexes
{
    [ProtoContract]
    public class MemorySingleIndex<K, V> : IIndexedResource<K, V>, IDisposable
    {
        [ProtoMember(13)]
        protected Dictionary<K, V> m_DictValues;
        public Dictionary<K, V> DictValues { get { return m_DictValues; } set { m_DictValues = value; } }
        protected string m_table;
        protected string m_db;
        protected string m_dbPwd;
        [ProtoMember(14)]
        protected string m_idField;
        /// <summary>
        /// A null comparer gives default equality for K, both here and when Init rebuilds the
        /// dictionary.
        /// </summary>
        protected IEqualityComparer<K> m_comparer;
        [ProtoMember(15)]
        protected string[] m_valueField;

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
            m_comparer = comparer;
            m_DictValues = new Dictionary<K, V>(comparer);
        }

        /// <summary>
        /// Chains with a null comparer, so keys use default equality.
        /// </summary>
        public MemorySingleIndex(string dbPath, string dbPwd, string table, string idField, params string[] valueField)
            : this(dbPath, dbPwd, table, idField, null, valueField) { }

        public MemorySingleIndex(string dbPath, string dbPwd, string table, string idField, IEqualityComparer<K> comparer, params string[] valueField)
            : this(comparer)
        {
            this.m_table = table;
            this.m_db = dbPath;
            this.m_dbPwd = dbPwd;
            this.m_idField = idField;
            m_comparer = comparer;
            this.m_valueField = valueField;
        }

        public void Init()
        {
            Init(null);
        }

        /// <summary>
        /// Reads records by the first value field and the id field, so m_valueField needs at least
        /// one entry. A repeated ID makes Dictionary.Add throw, which stops the load partway
        /// through.
        /// </summary>
        public void Init(ISplash iSplash)
        {
            m_DictValues = new Dictionary<K, V>(m_comparer);
            DBRecords<K, V> Dict = new DBRecords<K,V>(m_db, m_dbPwd, m_table);
            int i = 0;
            bool validSplash = iSplash != null;
            foreach (DBIndexData<K, V> item in Dict.Records(m_valueField[0], m_idField))
            {
                AddIndex(item.ID, item.Value);
                // The post-increment tests the old count. The first record (i=0) prints "1", and
                // the next report comes at the 50001st record.
                if (i++ % 50000 == 0)
                {
                    Console.WriteLine($"{m_table}: {i}");
                    if (validSplash)
                        iSplash.Update();
                }
            }

            Dict = null;
        }

        /// <summary>
        /// Add keys to index (allows duplications)
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="value"></param>
        public void AddIndex(K[] keys, V value)
        {
            if (keys.Length != 1)
            {
                throw new ArgumentException("Single Index Only", "MemorySingleIndex");
            }
            K key = keys[0];
            m_DictValues.Add(key, value);
        }
        public void AddIndex(K key, V value)
        {
            m_DictValues.Add(key, value);
        }
        /// <summary>
        /// remove a key from an index
        /// </summary>
        /// <param name="keys"></param>
        public void Remove(params K[] keys)
        {
            if (keys.Length != 1)
            {
                throw new ArgumentException("Single Index Only", "MemorySingleIndex");
            }
            K key = keys[0];
            // Removing a key that is absent does nothing.
            m_DictValues.Remove(key);
        }
        /// <summary>
        /// Get from index
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public V Get(params K[] keys)
        {
            if (keys.Length != 1)
            {
                throw new ArgumentException("Single Index Only", "MemorySingleIndex");
            }
            K key = keys[0];
            // The indexer throws KeyNotFoundException for a missing key, so call Contains first
            // when a key may be absent.
            V value = m_DictValues[key];
            return value;
        }

        public bool Contains(params K[] keys)
        {
            if (keys.Length != 1)
            {
                throw new ArgumentException("Single Index Only", "MemorySingleIndex");
            }
            bool check = m_DictValues.ContainsKey(keys[0]);
            return check;
        }
        /// <summary>
        /// Left empty because changes go straight into the dictionary.
        /// </summary>
        public void Commit()
        {

        }
        // IIndexesResource
        List<V> IIndexedResource<K, V>.Get(params K[] a)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same as Get, since each key holds a single value.
        /// </summary>
        public V GetFirst(params K[] keys)
        {
            V val = Get(keys);
            return val;
        }
        #region IDisposable Members

        /// <summary>
        /// Called when the object is disposed through IDisposable. Unlike the public Dispose, it
        /// also clears the value fields, so a later Init fails.
        /// </summary>
        void IDisposable.Dispose()
        {
            m_DictValues = null;
            m_valueField = null;
        }

        #endregion


    }
}
