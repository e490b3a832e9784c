/*
 * Wraps a title dictionary row: fields 2 to 4 give the tidied text, base word and echo character,
 * with cased base copies computed once at construction.
 */
using SydaVan.Core.Burst.Name.Word;

namespace SydaVan.Core.Burst.Resources
{
    public class TitleItem : DictionaryDBItem
    {
        private string baseNaturalCased;
        private string baseUpperCased;
        public override string Tidied => Fields[2];

        public string Base => Fields[3];

        /// <summary>
        /// An empty fifth field yields a space; otherwise only its first character counts.
        /// </summary>
        public char Echo => (Fields[4] != "") ? Fields[4][0] : ' ';

        public string BaseNaturalCased => baseNaturalCased;

        public string BaseUpperCased => baseUpperCased;
        public TitleItem(string[] fields) : base(fields, 1, 5, DictionaryType.Title)
        {
            baseUpperCased = Base.ToUpper();
            // Trims the base and uppercases just its first letter, so " lord " becomes "Lord".
            baseNaturalCased = Base.TrimStart().TrimEnd()[0].ToString().ToUpper() + Base.TrimStart().TrimEnd().Substring(1);
            wordType = WordTypes.Title;

        }
        public TitleInformationItem Information;
        public override string ToString()
        {
            string value = Tidied + "|" + Base + "|" + Echo.ToString();
            return value;
        }

    }
}
