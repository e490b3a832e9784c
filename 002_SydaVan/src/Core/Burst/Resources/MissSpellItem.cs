/*
 * Holds one misspelling entry whose correction comes from column 2, and ToString prints it as the
 * word, an arrow, then the correction.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class MissSpellItem : DictionaryDBItem
    {
        public string CorrectedValue
        {
            get
            {
                return Fields[2];
            }
        }

        public MissSpellItem(string[] fields) : base(fields, 1, 3, DictionaryType.MissSpell)
        {
        }

        public override string ToString()
        {
            return Word + " -> " + CorrectedValue;
        }
    }
}
