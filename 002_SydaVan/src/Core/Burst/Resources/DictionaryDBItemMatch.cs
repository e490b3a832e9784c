/*
 * Wraps a dictionary item with an integer match size, and converts implicitly to that item or to
 * its tidied text so a match can be used directly.
 */
namespace SydaVan.Core.Burst.Resources {
    public class DictionaryDBItemMatch {
        private DictionaryDBItem baseItem;
        private int size;

        public DictionaryDBItem BaseDBItem { get { return baseItem; } }
        public int MatchSize { get { return size; } }

        public DictionaryDBItemMatch(DictionaryDBItem DBItem, int matchSize) {
            baseItem = DBItem;
            size = matchSize;
        }

        public static implicit operator DictionaryDBItem(DictionaryDBItemMatch DBI) {
            // A null match converts to null.
            return DBI != null ? DBI.baseItem : null;
        }

        public static implicit operator string(DictionaryDBItemMatch item) {
            return item != null ? item.baseItem.Tidied : null;
        }
    }
}
