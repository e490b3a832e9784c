/*
 * Builds an in-memory multimap from keys to lists of values, loaded from a database table through
 * DBRecords. Init has two modes. In one, it fills this instance's dictionary from each record's
 * Value and ID. When indexMatchKey is false, it instead fills two string-keyed sub-indexes from
 * each record's primary and secondary keys. The lookup, add and remove methods take a params key
 * array but accept exactly one key, and throw ArgumentException otherwise. Each key maps to a
 * protobuf-serializable DictionaryItem, whose Values list grows as more values arrive under that
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.Indexes
{
    public partial class MemoryMultiIndex<K, V> : IIndexedResource<K, V>
    {
        /// <summary>
        /// Maps each key to the item holding every value added under it; the Dictionary property
        /// and Get hand out this live object and its lists, not copies.
        /// </summary>
        Dictionary<K, DictionaryItem> dictIntDelivery;
        public void Dispose()
        {
            // After this, every member that reads the dictionary fails with
            // NullReferenceException.
            dictIntDelivery = null;
        }
        public Dictionary<K, DictionaryItem> Dictionary
        {
            get
            {
                return dictIntDelivery;
            }
        }
        /// <summary>
        /// Database location, credentials, table and key column, set by the database constructors
        /// and read only by Init.
        /// </summary>
        string dbPath, dbPwd, table, primaryKey;
        /// <summary>
        /// Chooses Init's mode: true indexes this instance directly, false fills m_DictPriKey and
        /// m_DictSecKey instead.
        /// </summary>
        bool isContainsKey;

        private IEqualityComparer<K> comparer;
        private string[] ValuesFields;

        /// <summary>
        /// String-keyed sub-indexes, created and filled by Init only when isContainsKey is false.
        /// </summary>
        protected internal MemoryMultiIndex<string, V> m_DictPriKey, m_DictSecKey;

        public MemoryMultiIndex(string dbPath, string dbPwd, string table, string idField, IEqualityComparer<K> comparer, params string[] valueField)
            : this(dbPath, dbPwd, table, idField, false, comparer, valueField)
        {
        }

        /// <summary>
        /// These overloads default indexMatchKey to false and the comparer to null.
        /// </summary>
        public MemoryMultiIndex(string dbPath, string dbPwd, string table, string idField, params string[] valueField)
            : this(dbPath, dbPwd, table, idField, false, null, valueField)
        {

        }

        public MemoryMultiIndex(string dbPath, string dbPwd, string table, string idField, bool indexMatchKey, params string[] valueField)
            : this(dbPath, dbPwd, table, idField, indexMatchKey, null, valueField)
        {

        }

        public MemoryMultiIndex(string dbPath, string dbPwd, string table, string idField, bool indexMatchKey, IEqualityComparer<K> comparer, params string[] valueField)
            : this(comparer)
        {
            this.dbPath = dbPath;
            this.dbPwd = dbPwd;
            this.table = table;
            this.primaryKey = idField;
            this.comparer = comparer;
            this.ValuesFields = valueField;
            isContainsKey = indexMatchKey;
        }

        /// <summary>
        /// Rebuilds an index from stored pairs; Dictionary.Add throws on a repeated key, so the
        /// array must hold unique keys.
        /// </summary>
        public MemoryMultiIndex(KeyValuePair<K, DictionaryItem>[] arr)
        {
            dictIntDelivery = new Dictionary<K, DictionaryItem>(arr.Length);
            for (int i = 0; i < arr.Length; i++)
            {
                KeyValuePair<K,DictionaryItem> kv = arr[i];
                dictIntDelivery.Add(kv.Key, kv.Value);
            }
        }

        public void Init(ISplash iSplash)
        {
            DBRecords<V, K> idRecord = new DBRecords<V, K>(dbPath, dbPwd, table, isContainsKey);

            if (!isContainsKey)
            {
                m_DictPriKey = new MemoryMultiIndex<string, V>();
                m_DictSecKey = new MemoryMultiIndex<string, V>();
            }


            int i = 0;


            foreach (var record in idRecord.Records(primaryKey, this.ValuesFields))
            {
                if (isContainsKey)
                {
                    AddIndex(record.Value, record.ID);
                }
                else
                {
                    m_DictPriKey.AddIndex(record.PrimaryKey, record.ID);
                    // Records without a secondary key go only into the primary sub-index.
                    if (record.SecondaryKey != null)
                    {
                        m_DictSecKey.AddIndex(record.SecondaryKey, record.ID);
                    }
                }

                // The check reads i before incrementing, so it fires on the first record (logging
                // 1) and then on every 50000th after it, e.g. the 50001st record logs 50001.
                if (i++ % 50000 == 0)
                {
                    Logger.WriteLog(table + " record " + i.ToString());
                    if (iSplash != null)
                    {
                        SplashTools.SetStatusText(iSplash);
                    }
                }
            }


            idRecord = null;
        }

        public void AddIndex(K[] keys, V value)
        {
            if (keys.Length != 1)
            {
                throw new ArgumentException("Keys with multiple keys are not supported in this function", "keys");
            }

            K key = keys[0];
            // A null key is silently skipped here, unlike the single-key overload, where
            // Dictionary.Add throws ArgumentNullException.
            if (key != null)
            {
                if (!dictIntDelivery.ContainsKey(key))
                {
                    dictIntDelivery.Add(key, new DictionaryItem(value));
                }
                else
                {
                    // A repeated key appends, so one key may collect many values, duplicates
                    // included.
                    dictIntDelivery[key].Values.Add(value);
                }
            }
        }
        public void AddIndex(K key, V value)
        {
            if (!dictIntDelivery.ContainsKey(key))
            {
                dictIntDelivery.Add(key, new DictionaryItem(value));
            }
            else
            {
                dictIntDelivery[key].Values.Add(value);
            }
        }
        public void Remove(params K[] keys)
        {
            if (keys.Length != 1)
            {
                throw new ArgumentException("Keys with multiple keys are not supported in this function", "keys");
            }
            // Removing a key that is absent does nothing.
            this.dictIntDelivery.Remove(keys[0]);
        }

        public List<V> Get(params K[] keys)
        {
            if (keys.Length != 1)
            {
                throw new ArgumentException("Keys with multiple keys are not supported in this function", "keys");
            }
            K key = keys[0];
            // Returns the stored list itself, so changing it changes the index; an absent key
            // gives null, not an empty list.
            return dictIntDelivery.ContainsKey(key) ? dictIntDelivery[key].Values : null;
        }

        public V GetFirst(params K[] keys)
        {
            if (keys.Length != 1)
            {
                throw new ArgumentException("Keys with multiple keys are not supported in this function", "keys");
            }

            K key = keys[0];
            // An absent key yields default(V), which cannot be told apart from a stored default
            // value.
            return dictIntDelivery.ContainsKey(key) ? dictIntDelivery[key].Values[0] : default(V);



        }
        public bool Contains(params K[] keys)
        {
            if (keys.Length != 1)
            {
                throw new ArgumentException("Keys with multiple keys are not supported in this function", "keys");
            }
            return dictIntDelivery.ContainsKey(keys[0]);
        }

        public void Commit()
        {

        }

        [ProtoContract]
        public class DictionaryItem
        {
            [ProtoMember(1)]
            public List<V> Values;
            /// <summary>
            /// Lets the serializer create an instance; Values stays null until filled.
            /// </summary>
            public DictionaryItem() { }
            public DictionaryItem(V value)
            {
                // Starts with capacity one, holding just the first value for the key.
                this.Values = new List<V>(1);

                this.Values.Add(value);
            }

            /// <summary>
            /// Lists the values separated by commas, each through its own ToString.
            /// </summary>
            public override string ToString()
            {
                return string.Join(",", Values.ToArray());
            }
        }
    }
}
