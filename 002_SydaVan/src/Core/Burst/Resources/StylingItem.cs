/*
 * Exposes a styling record whose tidied text comes from field 2 rather than from the base item,
 * with two single-character flags read from fields 3 and 4.
 */
namespace SydaVan.Core.Burst.Resources {
    public class StylingItem : DictionaryDBItem {
        public override string Tidied {
            get {
                return Fields[2];
            }
        }
        public char FullWidthMarker {
            get {
                // Each flag takes the first character of its field, or a space when that field is
                // empty.
                char toReturn = Fields[3].Length > 0 ? Fields[3][0] : ' ';
                return toReturn;
            }
        }
        public char Indicator {
            get {
                char toReturn = Fields[4].Length > 0 ? Fields[4][0] : ' ';
                return toReturn;
            }
        }

        public StylingItem(string[] fields) : base(fields, 1, 5, DictionaryType.Styling) { }

        public override string ToString() {
            return Fields[0] + " FLFW: " + FullWidthMarker + " IND: " + Indicator.ToString();
        }
    }
}
