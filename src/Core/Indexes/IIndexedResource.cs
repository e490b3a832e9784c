/*
 * Generic index contract: store a value under one key or several, look up all values or the first,
 * test, remove, and commit changes.
 */
using System.Collections.Generic;
namespace SydaVan.Core.Indexes
{
    public interface IIndexedResource<K, V>
    {
        void AddIndex(K[] keys, V obj);
        void AddIndex(K key, V obj);
        void Remove(params K[] keys);
        List<V> Get(params K[] keys);

        bool Contains(params K[] keys);

        V GetFirst(params K[] keys);
        void Commit();
    }
}
