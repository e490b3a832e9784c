/*
 * Wraps a row of string fields as a numeric-format entry whose address token is its own token
 * character.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class UKNumericFormatItem : DictionaryDBItem
    {
        public string Pattern { get { return Fields[1]; } }
        /// <summary>
        /// Only the first character of column 2 counts, and an empty column 2 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public char Token { get { return Fields[2][0]; } }

        public static UKNumericFormatItem CreateFromSQLTable(string[] fields) => new UKNumericFormatItem(fields);

        public UKNumericFormatItem(string[] fields) : base(fields, 1, 3, DictionaryType.UKNumericFormats)
        {
            addressToken = Token;
        }

        public override string ToString()
        {
            return Token.ToString() + "=" + Pattern + " (" + Token + ")";
        }
    }
}
