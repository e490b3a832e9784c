/*
 * Wraps a forename record built from a row of string fields. It reads gender and base name from
 * fixed field positions and marks the item's word type as a forename.
 */
using static SydaVan.Core.Burst.Name.Word;

namespace SydaVan.Core.Burst.Resources {
    public class ForenameItem : DictionaryDBItem {
        public char Gender {
            // An empty field 2 gives a space as the gender; otherwise its first character is used.
            get { return ((Fields[2] != "") ? Fields[2][0] : ' '); }
        }
        public string Base {
            get { return Fields[3]; }
        }
        public string Forename => Base;
        public static ForenameItem CreateFromSQLTable(string[] fields) => new ForenameItem(fields);

        public ForenameItem(string[] fields) : base(fields, 1, 4, DictionaryType.Forename) {
            wordType = WordTypes.Forename;
        }
        public override string ToString() {
            return this.Fields[0] + "\x2C\x30" + this.Gender + "\x2C\x30" + this.Base;
        }
    }
}
