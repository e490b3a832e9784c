using System;


namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// a class to abstract a row of the salutes rules database
    /// </summary>
    public class SalutRulesItem : DictionaryDBItem
    {
        /// <summary>
        /// The order of the salute rule (zero is first).
        /// </summary>
        public int Ord
        {
            get
            {
                // Parse throws on an empty, non-numeric or overflowing field. There is no fallback
                // here, unlike Items.
                return Int32.Parse(Fields[1]);
            }
        }

        /// <summary>
        /// the pattern of the rule
        /// </summary>
        public string Pattern => Fields[2];
        /// <summary>
        /// the replacement field in the rule
        /// </summary>
        public string Replace => Fields[3];
        /// <summary>
        /// a condition that must be met in order for the rule to be applied
        /// </summary>
        public string Condition => Fields[4];
        public int Index => Items;
        public string Prefix => Pattern;
        public string Suffix => Replace;
        public string Rule => Condition;
        /// <summary>
        /// the number of items to be operated on in the rule
        /// </summary>
        public int Items
        {
            get
            {
                try
                {
                    // An empty field gives -1. A non-numeric or overflowing field also gives -1
                    // through the catch, so callers see one "unset" value either way.
                    return String.IsNullOrEmpty(Fields[5]) ? -1 : Int32.Parse(Fields[5]);
                }
                catch { return -1; }
            }
        }
        public static SalutRulesItem CreateFromSQLTable(string[] fields) => new SalutRulesItem(fields);

        /// <summary>
        /// the constructor for this item from an array of fields
        /// </summary>
        /// <param name="fields">array of field values from database.</param>
        public SalutRulesItem(string[] fields) : base(fields, 1, 6, DictionaryType.Affix)
        {
        }

    }
}
