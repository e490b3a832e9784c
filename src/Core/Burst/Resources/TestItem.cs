/*
 * TestItem exposes four positional strings of a record as a dictionary entry of type Test, with
 * Name as its text form. WordMatch pairs a matched string with an optional dictionary entry and
 * its own ResourceDictionary of follow-on items, and converts implicitly to that entry.
 */
using System.Xml.Serialization;
using System.Windows.Forms;

namespace SydaVan.Core.Burst.Resources {
    public class TestItem : DictionaryDBItem {

        #region "Properties"

        public string Key {
            get {
				// Positions 0 to 3 of Fields back Key, Name, PrimaryKey and AlternateKey in that
				// order.
				return Fields[0];
			}
        }

        public string Name {
            get {
				return Fields[1];
            }
        }

        public string PrimaryKey {
            get {
				return Fields[2];
            }
        }

        public string AlternateKey {
            get {
				return Fields[3];
            }
        }

		#endregion

		#region "Methods"

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region "Constructors"

        public static TestItem CreateFromSQLTable(string[] fields) => new TestItem(fields);

        public TestItem(string[] fields) : base(fields, 0, 4, DictionaryType.Test) { }

        #endregion

    }

    public class WordMatch {

        #region "Constructors"

        public WordMatch(string value, DictionaryType type) : this(value, null, type){ }
        public WordMatch(string value, DictionaryDBItem dbItem, DictionaryType type) {
            this.DBItem = dbItem;
            this.Value = value;
            // Each match gets its own ResourceDictionary of the given type, so follow-on items are
            // never shared between matches.
            this.NextItems = new ResourceDictionary(type);
        }

        #endregion

        #region "Properties"

        public string Value;

        public DictionaryDBItem DBItem;

        public ResourceDictionary NextItems;

        public static implicit operator DictionaryDBItem(WordMatch match)
        {
            // A null match converts to null instead of throwing, as does a match built without a
            // dbItem.
            return match == null ? null : match.DBItem;
        }

        internal WordMatch ChainedMatch;

        #endregion

        #region "Methods"

        public override string ToString()
        {
			return Value;
		}

		#endregion

    }

}
