/*
 * Turns a ResourceDictionary into a flat list of its DictionaryDBItem entries. Each constructor
 * either takes an existing dictionary or builds one from a file path or an SQLite table,
 * optionally filtered on one field. It then copies that dictionary's minimum and maximum key
 * lengths and appends the DBItem of each enumerated WordMatch, in enumeration order. Matches with
 * a null DBItem are skipped, so the constructors add no null entries.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace SydaVan.Core.Burst.Resources
{
    public class ResourceList : List<DictionaryDBItem>
    {
        /// <summary>
        /// These bounds are copied once from the source dictionary. They are not updated when items
        /// are later added or removed through the List methods.
        /// </summary>
        private int minkeylength;
        private int maxkeylength;
        public ResourceList(ResourceDictionary initialDictionary)
        {
            maxkeylength = initialDictionary.MaxKeyLength;
            minkeylength = initialDictionary.MinKeyLength;
            foreach (WordMatch ma in initialDictionary)
            {
                DictionaryDBItem dbitem = ma.DBItem;
                if (dbitem != null)
                {
                    Add(dbitem);
                    continue;
                }
            }
        }
        public ResourceList(string path, DictionaryType type)
        {
            // Any exception from building the dictionary propagates out of this constructor before
            // any item is added.
            ResourceDictionary resourceDictionary = new ResourceDictionary(path, type, true);
            maxkeylength = resourceDictionary.MaxKeyLength;
            minkeylength = resourceDictionary.MinKeyLength;
            foreach (WordMatch ma in resourceDictionary)
            {
                DictionaryDBItem dbitem = ma.DBItem;
                if (dbitem != null)
                {
                    Add(dbitem);
                    continue;
                }
            }
        }
        public ResourceList(SQLiteConnection sqlConnection, string table, DictionaryType type)
        {
            ResourceDictionary resourceDictionary = new ResourceDictionary(sqlConnection, table, type, true);
            maxkeylength = resourceDictionary.MaxKeyLength;
            minkeylength = resourceDictionary.MinKeyLength;
            foreach (WordMatch ma in resourceDictionary)
            {
                DictionaryDBItem dbitem = ma.DBItem;
                if (dbitem != null)
                {
                    Add(dbitem);
                    continue;
                }
            }
        }
        public ResourceList(SQLiteConnection sqlConnection, string table, DictionaryType type, string filter, string fieldNameToFilter)
        {
            // Nulls are passed for the two arguments before the filter, and filter and
            // fieldNameToFilter are forwarded unchanged.
            ResourceDictionary resourceDictionary = new ResourceDictionary(sqlConnection, table, type, null, null, filter, fieldNameToFilter, true);
            maxkeylength = resourceDictionary.MaxKeyLength;
            minkeylength = resourceDictionary.MinKeyLength;
            foreach (WordMatch ma in resourceDictionary)
            {
                DictionaryDBItem dbitem = ma.DBItem;
                if (dbitem != null)
                {
                    Add(dbitem);
                    continue;
                }
            }
        }
        public ResourceList(string path, DictionaryType type, string filter, int fieldNumberToFilter)
        {
            // This forwards filter and the field number, so the list holds only what the filtered
            // dictionary enumerates.
            ResourceDictionary resourceDictionary = new ResourceDictionary(path, type, filter, fieldNumberToFilter, true);
            maxkeylength = resourceDictionary.MaxKeyLength;
            minkeylength = resourceDictionary.MinKeyLength;
            foreach (WordMatch ma in resourceDictionary)
            {
                DictionaryDBItem dbitem = ma.DBItem;
                if (dbitem != null)
                {
                    Add(dbitem);
                    continue;
                }
            }
        }
    }
}
