/*
 * Keeps an in-memory map from each key to the list of values filed under it. The map is filled
 * either one entry at a time through AddIndex or in bulk by Init, which streams records from a
 * database table described by the constructor arguments. Init must run after one of the database
 * constructors, since it reads the stored path, password, table and field names. When the
 * match-key flag is set, Init also fills two companion string-keyed indexes from each record's
 * primary and secondary keys, pointing at the same record ID. The params-array lookups accept
 * exactly one key and throw otherwise.
 */
using SydaVan.Core.PAF.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SydaVan.Core.Indexes
{


    public class MemoryMultiIndex<K, V> : IIndexedResource<K, V>
    {


        /// <summary>
        /// Each key maps to one item whose list holds every value added under that key, in
        /// insertion order; items created by AddIndex start holding their first value, so their
        /// list is not empty.
        /// </summary>
        private Dictionary<K, DictionaryItem> _Dict;
        public Dictionary<K, DictionaryItem> Dictionary { get { return _Dict; } }
        private string _Table;
        private string _DbPath;
        private string _DbPwd;
        private bool _IndexMatchKey;
        private string _IdField;
        /// <summary>
        /// The same comparer is passed to the dictionary through this(comparer); a null comparer
        /// gives the key type's default equality.
        /// </summary>
        private IEqualityComparer<K> _Comparer;
        private string[] _ValueField;


        /// <summary>
        /// Created only by Init when the match-key flag is set; otherwise both stay null.
        /// </summary>
        protected internal MemoryMultiIndex<string, V> m_DictPriKey;
        protected internal MemoryMultiIndex<string, V> m_DictSecKey;
        /// <summary>
        /// After this, any later add or lookup fails with a NullReferenceException, because every
        /// member reads _Dict.
        /// </summary>
        public void Dispose() { _Dict = null; }

        public MemoryMultiIndex()
        {
            _Dict = new Dictionary<K, DictionaryItem>();
        }
        public MemoryMultiIndex(IEqualityComparer<K> comparer)
        {
            _Dict = new Dictionary<K, DictionaryItem>(comparer);
        }

        public MemoryMultiIndex(string dbPath, string dbPwd, string table, string idField, IEqualityComparer<K> comparer, params string[] valueField)
            : this(dbPath, dbPwd, table, idField, false, comparer, valueField) { }
        public MemoryMultiIndex(string dbPath, string dbPwd, string table, string idField, params string[] valueField)
            : this(dbPath, dbPwd, table, idField, false, null, valueField) { }
        public MemoryMultiIndex(string dbPath, string dbPwd, string table, string idField, bool indexMatchKey, params string[] valueField)
            : this(dbPath, dbPwd, table, idField, indexMatchKey, null, valueField) { }
        public MemoryMultiIndex(string dbPath, string dbPwd, string table, string idField, bool indexMatchKey, IEqualityComparer<K> comparer, params string[] valueField)
            : this(comparer)
        {
            _Table = table;
            _IdField = idField;
            _Comparer = comparer;
            _ValueField = valueField;
            _IndexMatchKey = indexMatchKey;
            _DbPath = dbPath;
            _DbPwd = dbPwd;
        }
        /// <summary>
        /// Keeps each item object from the array as is; a repeated key makes Dictionary.Add throw
        /// ArgumentException, and the default key comparer is used.
        /// </summary>
        public MemoryMultiIndex(KeyValuePair<K, DictionaryItem>[] arr)
        {
            _Dict = new Dictionary<K, DictionaryItem>(arr.Length);
            for (int i = 0; i < arr.Length; i++)
            {
                KeyValuePair<K, DictionaryItem> e = arr[i];
                _Dict.Add(e.Key, e.Value);
            }

        }



        public void Init(ISplash iSplash)
        {
            DBRecords<V, K> records = new DBRecords<V, K>(_DbPath, _DbPwd, _Table, _IndexMatchKey);

            var indexMatchKey = _IndexMatchKey;
            if (indexMatchKey)
            {
                m_DictPriKey = new MemoryMultiIndex<string, V>();
                m_DictSecKey = new MemoryMultiIndex<string, V>();
            }
            int i = 0;
            // Each record files its value key under the record ID here, then, with matching on,
            // its primary key and any non-null secondary key in the companion indexes.
            foreach (DBIndexData<V, K> k in records.Records(_IdField, _ValueField))
                {
                    AddIndex(k.Value, k.ID);

                    if (indexMatchKey)
                    {
                        m_DictPriKey.AddIndex(k.PrimaryKey, k.ID);

                        var hasSecondaryKey = k.SecondaryKey != null;

                        if (hasSecondaryKey)
                        {
                            m_DictSecKey.AddIndex(k.SecondaryKey, k.ID);
                        }
                    }
                    // The test uses i before the increment, so the first record prints 1, and the
                    // record seen when i is 50000 prints 50001.
                    if (i++ % 50000 == 0)
                    {
                        Console.WriteLine(string.Concat(this._Table, StringTable.Lookup(31017), i.ToString()));

                        // With no splash the console line is still written, but Update is not
                        // called.
                        var verbose = iSplash!=null;

                        if (verbose)
                        {
                            iSplash.Update();
                        }
                    }
                }
            

            records = null;
        }
        /// <summary>
        /// A null key is skipped silently here, while the single-key overload passes it to the
        /// dictionary, which throws ArgumentNullException for a null reference key.
        /// </summary>
        public void AddIndex(K[] keys, V value)
        {
            bool multi = keys.Length != 1;
            if (multi)
            {
                throw new ArgumentOutOfRangeException("keys", "Usare metodo multi-key");
            }
            K key = keys[0];

            bool hasKey = key != null;
            if (!hasKey)
            {
                return;
            }

            // An existing key gets the value appended, so adding the same value twice stores it
            // twice.
            bool containsKey = _Dict.ContainsKey(key);
            var exists = containsKey;
            if (exists)
            {
                _Dict[key].Values.Add(value);
            }
            else
            {
                _Dict.Add(key, new DictionaryItem(value));
            }
        }
        public void AddIndex(K key, V value)
        {
            bool containsKey = _Dict.ContainsKey(key);
            var exists = containsKey;
            if (exists)
            {
                _Dict[key].Values.Add(value);
            }
            else
            {
                _Dict.Add(key, new DictionaryItem(value));
            }
        }
        /// <summary>
        /// Drops the key together with all its values; a key that is not present is ignored.
        /// </summary>
        public void Remove(params K[] keys)
        {
            bool multi = keys.Length != 1;
            if (multi)
            {
                throw new ArgumentOutOfRangeException("keys", "Usare metodo multi-key");
            }

            K key = keys[0];
            _Dict.Remove(key);
        }
        public List<V> Get(params K[] keys)
        {
            bool multi = keys.Length != 1;
            if (multi)
            {
                throw new ArgumentOutOfRangeException("keys", "Usare metodo multi-key");
            }
            K key = keys[0];

            bool containsKey = _Dict.ContainsKey(key);
            bool exists = containsKey;
            // Returns the stored list itself, so a caller that changes it changes the index; a
            // missing key gives null rather than an empty list.
            return exists ? _Dict[key].Values : null;
        }
        public V GetFirst(params K[] keys)
        {
            bool multi = keys.Length != 1;
            if (multi)
            {
                throw new ArgumentOutOfRangeException("keys", "Usare metodo multi-key");
            }
            K key = keys[0];

            bool containsKey = _Dict.ContainsKey(key);

            bool exists = containsKey;
            // A missing key yields default(V), so for a value type this cannot be told apart from
            // a stored default value.
            V value = default(V);
            if (exists)
            {
                // Values[0] is the first value added for the key.
                value = _Dict[key].Values[0];
            }
            return value;
        }
        public bool Contains(params K[] keys)
        {
            bool multi = keys.Length != 1;
            if (multi)
            {
                throw new ArgumentOutOfRangeException("keys", "Usare metodo multi-key");
            }

            return _Dict.ContainsKey(keys[0]);
        }
        public void Commit() { }


        [ProtoBuf.ProtoContract]
        public class DictionaryItem
        {
            [ProtoBuf.ProtoMember(1)]
            public List<V> Values;
            /// <summary>
            /// This constructor leaves Values null; only the one-value constructor creates the
            /// list.
            /// </summary>
            public DictionaryItem() { }
            public DictionaryItem(V value)
            {
                Values = new List<V>(1);
                Values.Add(value);
            }
            public override string ToString()
            {
                // Values 3 and 7 give the text "3,7".
                return string.Join(",", Values.ToArray());
            }

        }
    }
}
