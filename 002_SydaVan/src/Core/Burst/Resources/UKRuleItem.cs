/*
 * Wraps rows of string fields as typed dictionary entries: each class reads its named values from
 * fixed positions of the base Fields array and passes a dictionary type to the base constructor,
 * and the company and numeric-format entries also set addressToken.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class UKRuleItem : DictionaryDBItem
    {
        public string Pattern => Fields[1];
        public string Rule => Fields[2];
        public UKRuleItem(string[] fields) : base(fields, 1, 3, DictionaryType.UKRule)
        {
        }

        public override string ToString()
        {
            return $"{Pattern}, Matches: {Rule}";
        }
    }

    public class UKCompanyKnownItem : DictionaryDBItem
    {
        public string Company => Fields[1];
        public override string Tidied => Fields[2];
        public string Styles => Fields[3];
        public UKCompanyKnownItem(string[] fields) : base(fields, 1, 4, DictionaryType.UKRule)
        {
            addressToken = 'A';
        }

        public override string ToString()
        {
            return $"{Company}, Tidied: {Tidied}";
        }
    }

    public class UKNumericFormatItem : DictionaryDBItem
    {
        public string Pattern => Fields[1];
        /// <summary>
        /// Only the first character of the third field is kept, so "N#" gives 'N'; an empty third
        /// field throws here.
        /// </summary>
        public char Token => Fields[2][0];

        public UKNumericFormatItem(string[] fields) : base(fields, 1, 3, DictionaryType.UKNumericFormats)
        {
            addressToken = Token;
        }

        public override string ToString()
        {
            return $"{Pattern}, Token: '{Token}'";
        }
    }
}
