/*
 * Wraps one row of string fields as a Title dictionary entry, reading tidied text, base and echo
 * from fixed field positions and computing upper-cased and name-cased forms of the base once, at
 * construction.
 */
using System.Linq;
using SydaVan.Core.Burst.Name;
using SydaVan.Core.Burst.Base;

namespace SydaVan.Core.Burst.Resources
{
    public class TitleItem : DictionaryDBItem
    {
        public override string Tidied => Fields[2];
        public TitleInformationItem Information;
        public string Base => Fields[3];

        /// <summary>
        /// An empty fifth field gives a space; otherwise only its first character is kept.
        /// </summary>
        public char Echo => (Fields[4] != "") ? Fields[4][0] : ' ';
        private string baseNaturalCased;
        public string BaseNaturalCased => baseNaturalCased;
        private string baseUpperCased;
        public string BaseUpperCased => baseUpperCased;
        public string TitleText => ValueNaturalCased;
        public string UpperText => ValueUpperCased;

        public static TitleItem CreateFromSQLTable(string[] fields) => new TitleItem(fields);

        public TitleItem(string[] fields) : //phase,wordID,name,base,echo)
            base(fields, 1, 5, DictionaryType.Title)
        {
            baseUpperCased = Base.ToUpper();
            baseNaturalCased = Base.NameCase();
        }

        public override string ToString()
        {
            // Joins the tidied text, base and echo, with the same looked-up separator string
            // between each pair.
            var t = Tidied + StringTable.Lookup(27956) + Base + StringTable.Lookup(27956) + Echo;
            return t;
        }
    }
}
