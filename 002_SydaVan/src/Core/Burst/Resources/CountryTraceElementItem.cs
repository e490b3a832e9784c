/*
 * Dictionary item pairing a country (field 1) with a trace element (field 2).
 */
namespace SydaVan.Core.Burst.Resources
{
    public class CountryTraceElementItem : DictionaryDBItem
    {
        public CountryTraceElementItem(string[] fields) : base(fields, 2, 3, DictionaryType.UKCoSign)
        {

        }

        public string Country { get { return Fields[1]; } }
        public string TraceElement { get { return Fields[2]; } }

        /// <summary>
        /// Prints as country-element-tag, for example "X-Y-tag".
        /// </summary>
        public override string ToString()
        {
            return this.Country + "-" + this.TraceElement + "-" + this.SyntaxTag;
        }
    }


}
