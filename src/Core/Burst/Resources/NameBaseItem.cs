/*
 * Exposes a name-base row's second to fifth fields, read straight from the inherited Fields array,
 * as pattern, rule, example and timestamp.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class NameBaseItem : DictionaryDBItem
    {
        public string Pattern { get { return Fields[1]; } }
        public string Rule { get { return Fields[2]; } }
        public string Example { get { return Fields[3]; } }
        public string TimeStamp { get { return Fields[4]; } }

        public static NameBaseItem CreateFromSQLTable(string[] fields) => new NameBaseItem(fields);

        public NameBaseItem(string[] fields)
            : base(fields, 1, 5, DictionaryType.NameBase) { }

        public override string ToString()
        {
            // Tab-separated, and the timestamp is left out.
            return Pattern + "\t" + Rule + "\t" + Example;
        }
    }
}
