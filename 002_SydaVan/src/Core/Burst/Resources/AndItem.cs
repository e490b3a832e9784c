/*
 * Builds an And dictionary entry whose word type is parsed from the enum name in column 2.
 */
using System;

namespace SydaVan.Core.Burst.Resources
{
    public class AndItem : DictionaryDBItem
    {
        public AndItem(string[] fields) : base(fields, 1, 3, DictionaryType.And)
        {
            try
            {
                wordType = (Burst.Name.Word.WordTypes)Enum.Parse(typeof(Burst.Name.Word.WordTypes), Fields[2]);
            }
            catch
            {
                // Any parse failure surfaces as this generic exception, dropping the original
                // error.
                throw new Exception("Failed to assign type");
            }
        }

        public override string ToString()
        {
            return Word + ", " + Type;
        }
    }
}
