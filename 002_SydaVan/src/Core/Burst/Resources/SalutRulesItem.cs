/*
 * Exposes one salutation-rule row as typed properties over Fields 1 to 5.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class SalutRulesItem : DictionaryDBItem
    {
        public int Ord { get { return int.Parse(Fields[1]); } }
        public string Pattern => Fields[2];
        public string Replace => Fields[3];
        public string Condition => Fields[4];
        /// <summary>
        /// Unlike Ord, this never throws: an empty or non-numeric field gives -1, so "abc" yields
        /// -1 and "4" yields 4.
        /// </summary>
        public int Items { get { try { return (Fields[5] == "") ? -1 : int.Parse(Fields[5]); } catch { return -1; } } }
        public SalutRulesItem(string[] fields) : base(fields, 1, 6, DictionaryType.Affix) { }
    }
}
