/*
 * Wraps a SocStat dictionary record built from a row of string fields, reading its code from field
 * 1 and its description from field 2.
 */
namespace SydaVan.Core.Burst.Resources {
    public class SocStatItem : DictionaryDBItem {
        public string SocStatus {
            get { return Fields[1]; }
        }
        public string Description {
            get { return Fields[2]; }
        }
        public string GetCode() => SocStatus;
        public static SocStatItem CreateFromSQLTable(string[] fields) => new SocStatItem(fields);

        public SocStatItem(string[] fields) : base(fields, 1, 3, DictionaryType.SocStat) {
        }
        public override string ToString() {
            // The code in field 1 is left out of this text form.
            return this.Fields[0] + "\x2C\x30" + this.Description;
        }
    }
}
