/*
 * Wraps a string-array row as a domain dictionary entry, reading value, aliases, type and category
 * from columns one to four, with a factory for table rows.
 */
using System;

namespace SydaVan.Core.Burst.Resources
{
    public class UKAliasItem : DictionaryDBItem
    {
        public string Value => Fields[1];

        public string Aliases => Fields[2];

        public string Type => Fields[3];

        public string Category => Fields[4];

        public static UKAliasItem CreateFromSQLTable(string[] fields) => new UKAliasItem(fields);

        public UKAliasItem(string[] fields) : base(fields, 1, 5, DictionaryType.Domain)
        {
        }

        public override string ToString() => $"{Value} ({Aliases})";
    }
}
