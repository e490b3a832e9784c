/*
 * Exposes a forename record's fields, a gender character from field 2 and a base form from field
 * 3, and tags its word type as forename.
 */
using SydaVan.Core.Burst.Name;

namespace SydaVan.Core.Burst.Resources {
    public class ForenameItem : DictionaryDBItem {
        public char Gender {
            get {
                // An empty gender field yields a space.
                char gender = Fields[2] != "" ? Fields[2][0] : ' ';
                return gender;
            }
        }
        public string Base {
            get {
                return Fields[3];
            }
        }

        public ForenameItem(string[] fields) : base(fields, 1, 4, DictionaryType.Forename) {
            wordType = Word.WordTypes.Forename;
        }

        public override string ToString() {
            return Fields[0] + " " + Gender + " " + Base;
        }
    }
}
