/*
 * Wraps one row of string fields as a Contentious dictionary entry whose word type marks the end
 * of a contentious word, and prints as its tidied text.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class ContentiousItem : DictionaryDBItem
    {
        public static ContentiousItem CreateFromSQLTable(string[] fields) => new ContentiousItem(fields);

        public ContentiousItem(string[] fields) : //phase,wordID,word,base,echo)
            base(fields, 1, 2, DictionaryType.Contentious)
        {
            wordType = Core.Burst.Name.Word.WordTypes.EndOfContentiousWord;
        }

        public override string ToString()
        {
            return Tidied;
        }
    }
}
