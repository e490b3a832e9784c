/*
 * Holds a fixed-size array of DictionaryDBItem slots and treats the last slot as the item that
 * defines the set. Its ToString and its implicit conversion to string both return that item's
 * ValueNaturalCased.
 */
using System.Runtime.CompilerServices;

namespace SydaVan.Core.Burst.Resources
{
    public class DictionaryDBSet
    {
        internal DictionaryDBItem[] items;
        /// <summary>
        /// This reads the last slot of the array. A set built with size 0 throws
        /// IndexOutOfRangeException here, and also from ToString.
        /// </summary>
        public DictionaryDBItem DefiningItem
        {
            get
            {
                return items[items.Length - 1];
            }
        }
        public int Length
        {
            get
            {
                return items.Length;
            }
        }
        /// <summary>
        /// All slots start null until they are filled through the indexer.
        /// </summary>
        public DictionaryDBSet(int size)
        {
            items = new DictionaryDBItem[size];
        }
        public DictionaryDBSet(DictionaryDBItem dbItem)
        {
            items = new DictionaryDBItem[1];
            items[0] = dbItem;
        }
        public override string ToString()
        {
            return DefiningItem.ValueNaturalCased;
        }
        [IndexerName("Item")]
        protected internal DictionaryDBItem this[int i]
        {
            get
            {
                return items[i];
            }
            set
            {
                items[i] = value;
            }
        }
        /// <summary>
        /// A null set converts to a null string instead of throwing.
        /// </summary>
        public static implicit operator string(DictionaryDBSet set)
        {
            if (set != null)
            {
                return set.ToString();
            }
            return null;
        }
    }
}
