/*
 * Wraps one hazard dictionary row held as an array of strings. The status is the first character
 * of the third field, and each constructor also copies it into the inherited word type.
 */
using static SydaVan.Core.Burst.Name.Word;

namespace SydaVan.Core.Burst.Resources
{
    public class HazardItem : DictionaryDBItem
    {
        public override char Status
        {
            // An empty third field makes this index throw.
            get { return Fields[2][0]; }
            set { Fields[2] = value.ToString(); }
        }

        public static HazardItem CreateFromSQLTable(string[] fields) => new HazardItem(fields);

        public HazardItem(string[] fields)
            : base(fields, 1, 3, DictionaryType.Hazards)
        {
            // The character's code is cast straight to the enum, so a status of 'A' gives value
            // 65.
            wordType = (WordTypes)Status;
        }

        /// <summary>
        /// Builds a three-field row with an empty first field.
        /// </summary>
        public HazardItem(string value, char status)
            : base(new string[] { string.Empty, value, status.ToString() }, 1, 3, DictionaryType.Hazards)
        {
            wordType = (WordTypes)Status;
        }

        public override string ToString()
        {
            return Value + StringTable.Lookup(28334) + Status.ToString();
        }
    }
}
