/*
 * Wraps a row of string fields as a dictionary item, reading Country from the second field and
 * TraceElement from the third; CountryNumber returns the same value as Country.
 */
using System;

namespace SydaVan.Core.Burst.Resources
{
    public class CountryTraceElementItem : DictionaryDBItem
    {
        public string Country
        {
            get
            {
                return Fields[1];
            }
        }

        public string TraceElement
        {
            get
            {
                return Fields[2];
            }
        }

        public string CountryNumber => Country;
        public static CountryTraceElementItem CreateFromSQLTable(string[] fields) => new CountryTraceElementItem(fields);

        /// <summary>
        /// The base constructor receives the fields first; then addressToken is set to '}' for
        /// every item of this class.
        /// </summary>
        public CountryTraceElementItem(String[] fields)
            : base(fields, 2, 3, DictionaryType.UKCoSign)
        {
            addressToken = '}';
        }

        public override string ToString()
        {
            // Needs at least three fields, since Fields[0] is printed before the country and the
            // trace element.
            return Fields[0] + ", " + Fields[1] + ", " + Fields[2];
        }
    }
}
