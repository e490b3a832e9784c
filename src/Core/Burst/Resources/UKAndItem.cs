/*
 * Wraps a string-array row as a UK town dictionary entry, tagging it with address token 'M' and
 * storing a camel-cased copy of column one.
 */
using SydaVan.Core.Burst.Base;

namespace SydaVan.Core.Burst.Resources
{
    public class UKAndItem : DictionaryDBItem
    {
        public string Value => Fields[1];

        public UKAndItem(string[] fields) : base(fields, 1, 2, DictionaryType.UKTown)
        {
            addressToken = 'M';
            ValueNaturalCased = Value.CamelCase();
        }

        public override string ToString() => string.Concat(Value, StringTable.Lookup(28587));
    }
}
