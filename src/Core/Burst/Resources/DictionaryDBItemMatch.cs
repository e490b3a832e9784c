/*
 * Pairs a dictionary entry with an integer match size. Both are exposed through several alias
 * properties, and implicit conversions let the pair be used wherever a DictionaryDBItem or a
 * string is expected.
 */
namespace SydaVan.Core.Burst.Resources {
    public class DictionaryDBItemMatch {
        private DictionaryDBItem dbItem;
        private int size;
        public DictionaryDBItem BaseDBItem { get { return dbItem; } }
        public int MatchSize { get { return size; } }
        public DictionaryDBItem Item { get { return dbItem; } }
        public DictionaryDBItem DictionaryItem { get { return dbItem; } }
        public DictionaryDBItem BaseItem { get { return dbItem; } }
        public DictionaryDBItem SpecificInformation { get { return dbItem; } }
        public int KeyLength { get { return size; } }
        public DictionaryDBItemMatch(DictionaryDBItem DBItem, int matchSize) {
            dbItem = DBItem;
            size = matchSize;
        }
        /// <summary>
        /// A null match converts to a null entry instead of throwing.
        /// </summary>
        public static implicit operator DictionaryDBItem(DictionaryDBItemMatch DBI) {
            if (DBI != null) {
                return DBI.dbItem;
            } else {
                return null;
            }
        }
        /// <summary>
        /// The string form is the wrapped entry's own ToString text, and a null match gives null.
        /// </summary>
        public static implicit operator string(DictionaryDBItemMatch item) {
            if (item != null) {
                return item.BaseDBItem.ToString();
            } else {
                return null;
            }
        }
    }
}
