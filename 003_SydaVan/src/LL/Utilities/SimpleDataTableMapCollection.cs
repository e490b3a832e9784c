/*
 * Keeps SimpleDataTableMap entries in a CollectionBase list, exposing a typed indexer plus Add,
 * Insert, Remove and Contains wrappers over that list.
 */
using System.Collections;
namespace SydaVan.LL.Utilities;

public class SimpleDataTableMapCollection : CollectionBase
    {
        public SimpleDataTableMap this[int index] { get => (SimpleDataTableMap)List[index]; set => this.List[index] = value; }

        public int Add(SimpleDataTableMap map) => List.Add(map);

        public void Insert(int index, SimpleDataTableMap map) => List.Insert(index, map);

        public void Remove(SimpleDataTableMap map) => List.Remove(map);

        public bool Contains(SimpleDataTableMap map) => List.Contains(map);

        /// <summary>
        /// Compares against each map's destination DataTableFieldName, not a source field, ignoring
        /// case, and returns the first match in list order or null.
        /// </summary>
        public SimpleDataTableMap? FindSourceField(string field)
        {
            var fType = field.ToLower();

            foreach (SimpleDataTableMap map in this)
            {
                if (map.DataTableFieldName.ToLower() == fType) return map;
            }

            return null;
        }
    }
