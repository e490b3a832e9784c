/*
 * Wraps a row of string fields as a pattern-and-rule dictionary entry read by column position.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class UKRuleItem : DictionaryDBItem
    {
        public string Pattern { get { return Fields[1]; } }
        public string Rule { get { return Fields[2]; } }

        public static UKRuleItem CreateFromSQLTable(string[] fields) => new UKRuleItem(fields);

        public UKRuleItem(string[] fields) : base(fields, 1, 3, DictionaryType.UKRule) { }

        public override string ToString()
        {
            // Shows pattern=rule followed by a looked-up table string.
            return Pattern + "=" + Rule + StringTable.Lookup(28252);
        }
    }
}
