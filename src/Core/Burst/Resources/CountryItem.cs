/*
 * Wraps one row of string fields as a country dictionary entry and exposes its columns through
 * read-only properties at fixed positions. The constructor passes the row to the base with
 * DictionaryType.Country.
 */
using System.Data.SQLite;

namespace SydaVan.Core.Burst.Resources
{
    public class CountryItem : DictionaryDBItem
    {
        #region Fields
        /// <summary>
        /// Each property reads a fixed position in Fields, so the source row's column order must
        /// match these indexes.
        /// </summary>
        public string Styles { get { return Fields[2]; } }
        public string Dependancy { get { return Fields[3]; } }
        public string Code { get { return Fields[4]; } }
        public string RMZone { get { return Fields[5]; } }
        public string IsoAlpha2Code { get { return Fields[6]; } }
        public string IsoAlpha3Code { get { return Fields[7]; } }
        public string IsoNumericCode { get { return Fields[8]; } }
        public string Format { get { return Fields[9]; } }
        /// <summary>
        /// EnglishName and CountryCode only alias Value and Code.
        /// </summary>
        public string EnglishName { get { return Value; } }
        public string CountryCode { get { return Code; } }
        #endregion

        public static CountryItem CreateFromSQLTable(string[] fields) => new CountryItem(fields);

        public CountryItem(string[] fields) : base(fields, 1, 10, DictionaryType.Country)
        {
            addressToken = 'C';
        }

        public override string ToString()
        {
            // Joins name, styles and code with tabs; Value "A", Styles "B", Code "C" gives
            // "A\tB\tC".
            return string.Concat(new string[] { this.Value, "\t", this.Styles, "\t", this.Code });
        }
    }
}
