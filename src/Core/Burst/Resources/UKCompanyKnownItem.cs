/*
 * Wraps a row of string fields as a known-company dictionary entry, reading company, tidied text
 * and styles from columns 1 to 3.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class UKCompanyKnownItem : DictionaryDBItem
    {
        public string Company { get { return Fields[1]; } }
        public override string Tidied { get { return Fields[2]; } }
        public string Styles { get { return Fields[3]; } }

        public static UKCompanyKnownItem CreateFromSQLTable(string[] fields) => new UKCompanyKnownItem(fields);

        public UKCompanyKnownItem(string[] fields) : base(fields, 1, 4, DictionaryType.UKRule)
        {
            addressToken = 'A';
        }

        public override string ToString()
        {
            // Shows company=tidied followed by a looked-up table string.
            return Company + "=" + Tidied + StringTable.Lookup(28617);
        }
    }
}
