/*
 * Wraps a dictionary row as a territory entry, always tagged with the Territory word type. It has
 * no Tidied override, and ToString returns only Value.
 */
using System;
using WordTypes = SydaVan.Core.Burst.Name.Word.WordTypes;


namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// Summary description for TerritoryItem
    /// </summary>
    public class TerritoryItem : DictionaryDBItem
    {
        public static TerritoryItem CreateFromSQLTable(string[] fields) => new TerritoryItem(fields);

        public TerritoryItem(String[] fields)
            : base(fields, 1, 2, DictionaryType.Territory)
        {
            wordType = WordTypes.Territory;
        }

        public override String ToString()
        {
            return Value;
        }
    }
}
