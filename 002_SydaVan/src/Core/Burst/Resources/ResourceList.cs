/*
 * Builds a list of dictionary items from a ResourceDictionary, which each constructor either
 * receives or reads from a file path or an SQLite table, some of them with a filter. Every
 * constructor follows the same path. It copies the dictionary's shortest and longest key lengths
 * into fields, then walks its word matches in enumeration order and appends each non-null item, so
 * matches without an item are dropped.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace SydaVan.Core.Burst.Resources
{
    public class ResourceList
      : List<DictionaryDBItem>
    {
        /// <summary>
        /// These lengths are copied only at construction and are not updated when items are later
        /// added to or removed from the list.
        /// </summary>
        int minKeyLength;
        int maxKeyLength;
        /// <summary>
        /// Takes a dictionary that is already loaded, so nothing is read here.
        /// </summary>
        public ResourceList (ResourceDictionary initialDictionary)
        {
            maxKeyLength=initialDictionary.MaxKeyLength;
            minKeyLength=initialDictionary.MinKeyLength;
            foreach(WordMatch wordMatch in initialDictionary)
            {
                // Null items are skipped, so the list can be shorter than the match count: three
                // matches with one lacking an item give a list of two.
                bool cond=wordMatch.DBItem!=null;
                if(cond)
                {
                    Add(wordMatch.DBItem);
                }
            }
        }
        public ResourceList (
            string path, DictionaryType type)
        {
            // Nothing here catches exceptions, so any exception thrown by Read leaves the
            // constructor and no list is built.
            ResourceDictionary dictionary=
                ResourceDictionary.Read(path, type, true);
            maxKeyLength=dictionary.MaxKeyLength;
            minKeyLength=dictionary.MinKeyLength;
            foreach(WordMatch wordMatch in dictionary)
            {
                bool cond=wordMatch.DBItem!=null;
                if(cond)
                {
                    Add(wordMatch.DBItem);
                }
            }
        }
        public ResourceList(SQLiteConnection sqlConnection, 
            string table, DictionaryType type)
        {
            ResourceDictionary dictionary=
                ResourceDictionary.Read(sqlConnection,
                table, type, true);
            maxKeyLength=dictionary.MaxKeyLength;
            minKeyLength=dictionary.MinKeyLength;
            foreach(WordMatch wordMatch in dictionary)
            {
                bool cond=wordMatch.DBItem!=null;
                if(cond)
                {
                    Add(wordMatch.DBItem);
                }
            }
        }
        public ResourceList(SQLiteConnection sqlConnection, 
            string table, DictionaryType type, string filter, 
            string fieldNameToFilter)
        {
            // Passes the filter and the field name through to Read, with null for the two
            // arguments between the type and the filter.
            ResourceDictionary dictionary=
                ResourceDictionary.Read(sqlConnection,
                table, type, null, null, filter, 
                fieldNameToFilter, true);
            maxKeyLength=dictionary.MaxKeyLength;
            minKeyLength=dictionary.MinKeyLength;
            foreach(WordMatch wordMatch in dictionary)
            {
                bool cond=wordMatch.DBItem!=null;
                if(cond)
                {
                    Add(wordMatch.DBItem);
                }
            }
        }
        public ResourceList (
            string path, DictionaryType type, string filter, 
            int fieldNumberToFilter)
        {
            // This is the file form of the filtered read, where the field is given by its number
            // instead of its name.
            ResourceDictionary dictionary=
                ResourceDictionary.Read(path, type, filter, 
                fieldNumberToFilter, true);
            maxKeyLength=dictionary.MaxKeyLength;
            minKeyLength=dictionary.MinKeyLength;
            foreach(WordMatch wordMatch in dictionary)
            {
                bool cond=wordMatch.DBItem!=null;
                if(cond)
                {
                    Add(wordMatch.DBItem);
                }
            }
        }
    }
}
