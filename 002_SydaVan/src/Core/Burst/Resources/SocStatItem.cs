/*
 * Exposes a social-status record, reading the status from field 1 and its description from field
 * 2.
 */
namespace SydaVan.Core.Burst.Resources {
    public class SocStatItem : DictionaryDBItem {
        public string SocStatus {
            get {
                return Fields[1];
            }
        }
        public string Description {
            get {
                return Fields[2];
            }
        }

        public SocStatItem(string[] fields) : base(fields, 1, 3, DictionaryType.SocStat) { }

        public override string ToString() {
            // Field 0 is joined to the label with no separator.
            return Fields[0] + "SocStat: " + SocStatus;
        }
    }
}
