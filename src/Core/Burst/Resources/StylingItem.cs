/*
 * Wraps a styling record built from a row of string fields. It overrides Tidied to read field 2
 * and takes one-character flags from fields 3 and 4.
 */
namespace SydaVan.Core.Burst.Resources {
    public class StylingItem : DictionaryDBItem {
        public override string Tidied {
            get { return Fields[2]; }
        }
        public char FirstLetterFlag {
            // An empty field gives a space, so both flags always yield a character for ToString.
            get { return ((Fields[3].Length > 0) ? Fields[3][0] : ' '); }
        }
        public char IndicatorCode {
            get { return ((Fields[4].Length > 0) ? Fields[4][0] : ' '); }
        }
        public static StylingItem CreateFromSQLTable(string[] fields) => new StylingItem(fields);

        public StylingItem(string[] fields) : base(fields, 1, 5, DictionaryType.Styling) {
        }
        public override string ToString() {
            return this.Fields[0] + "\x2C\x30" + this.Tidied + "\x2C\x30" + this.FirstLetterFlag.ToString() + "\x2C\x30" + this.IndicatorCode.ToString();
        }
    }
}
