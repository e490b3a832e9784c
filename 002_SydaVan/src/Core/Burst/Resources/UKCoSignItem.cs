/*
 * Dictionary item whose Tidies value is field 1.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class UKCoSignItem : DictionaryDBItem
    {
        public UKCoSignItem(string[] fields) : base(fields, 0, 2, DictionaryType.UKCoSign)
        {

        }

        public string Tidies { get {return Fields[1]; } }

        /// <summary>
        /// Prints Tidies joined to SyntaxTag with a hyphen.
        /// </summary>
        public override string ToString()
        {
            return this.Tidies + "-" + this.SyntaxTag;
        }
    }


}
