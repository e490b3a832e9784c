/*
 * Wraps a dictionary row as a surname entry whose word type is always Surname. Tidied comes from
 * field 2, and ToString joins Value and Tidied with a looked-up separator.
 */
using System;
using System.Linq;
using WordTypes = SydaVan.Core.Burst.Name.Word.WordTypes;

namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// Summary description for SurnameItem
    /// </summary>
    public class SurnameItem : DictionaryDBItem
    {
        public override string Tidied
        {
            get
            {
                return Fields[2];
            }
        }

        public static SurnameItem CreateFromSQLTable(string[] fields) => new SurnameItem(fields);

        public SurnameItem(String[] fields)
            : base(fields, 1, 3, DictionaryType.Surname)
        {
            wordType = WordTypes.Surname;
        }

        public override String ToString()
        {
            String output = string.Concat(Value,
                StringTable.Lookup(27946),
                Tidied);

            return output;
        }
    }
}
