/*
 * Three row wrappers expose the string columns of a stored table row by index and format them for
 * display. Each passes its fields array to the base constructor with two numbers and a dictionary
 * kind.
 */
using System;

namespace SydaVan.Core.Burst.Resources
{
    public class TLDItem : DictionaryDBItem
    {
        /// <summary>
        /// The getters read columns 1 to 3, so a fields array with fewer than four entries throws
        /// IndexOutOfRangeException on access.
        /// </summary>
        public string TLD => Fields[1];
        public string Description => Fields[2];
        public string Type => Fields[3];

        /// <summary>
        /// Lets callers pass a method group wherever a string array to item function is expected.
        /// </summary>
        public static TLDItem CreateFromSQLTable(string[] fields) => new TLDItem(fields);

        public TLDItem(string[] fields) : base(fields, 1, 4, DictionaryType.Domain)
        {
        }

        /// <summary>
        /// The dictionary that TLD entries are looked up in.
        /// </summary>
        internal static class Item
        {
            internal static ResourceDictionary KeyProvider() => Resources.TLD;
        }

        public override string ToString()
        {
            // For fields {x, "com", "Commercial", "generic"} this gives "com - Commercial -
            // generic" followed by a string table entry.
            return (TLD + @" - " + Description + @" - " + Type + StringTable.Lookup(28661));
        }
    }

    public class DomainInfoItem : DictionaryDBItem
    {
        public string Domain => Fields[1];
        public string Description => Fields[2];

        public static DomainInfoItem CreateFromSQLTable(string[] fields) => new DomainInfoItem(fields);

        public DomainInfoItem(string[] fields) : base(fields, 1, 3, DictionaryType.TLD)
        {
        }

        /// <summary>
        /// The dictionary that domain entries are looked up in.
        /// </summary>
        internal static class Item
        {
            internal static ResourceDictionary KeyProvider() => Resources.Domains;
        }

        public override string ToString()
        {
            return (Domain + @" - " + Description + StringTable.Lookup(28647));
        }
    }

    public class UKTownFinderItem : DictionaryDBItem
    { 
        /// <summary>
        /// Type, Position and RoadIndicator all read column 2, so they always return the same
        /// value.
        /// </summary>
        public string Pattern => Fields[1];
        public string Type => Fields[2];
        public string Position => Type;
        public string RoadIndicator => Type;

        public static UKTownFinderItem CreateFromSQLTable(string[] fields) => new UKTownFinderItem(fields);

        public UKTownFinderItem(string[] fields) : base(fields, 1, 3, DictionaryType.Domain)
        {
        }

        public override string ToString()
        {
            return (Pattern + @" - " + Type + StringTable.Lookup(28545));
        }
    }
}
