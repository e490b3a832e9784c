/*
 * Wraps a contentious dictionary row, passing 1 and 2 to the base constructor, tagging it
 * end-of-contentious, and printing only its tidied text.
 */
using SydaVan.Core.Burst.Name.Word;

namespace SydaVan.Core.Burst.Resources
{
    public class ContentiousItem : DictionaryDBItem
    {
        public ContentiousItem(string[] fields) : base(fields, 1, 2, DictionaryType.Contentious)
        {
            wordType = WordTypes.EndOfContentiousWord;
        }
        public override string ToString()
        {
            string value = Tidied;
            return value;
        }

    }
}
