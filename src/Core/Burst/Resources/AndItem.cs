/*
 * Builds a conjunction dictionary entry whose word type is the first character of field 2, cast to
 * WordTypes.
 */
using WordTypes = SydaVan.Core.Burst.Name.Word.WordTypes;

namespace SydaVan.Core.Burst.Resources
{
	public class AndItem : DictionaryDBItem
	{
		public static AndItem CreateFromSQLTable(string[] fields) => new AndItem(fields);

		public AndItem(string[] fields) : base(fields, 1, 3, DictionaryType.And)
		{
			try
			{
				// An empty or null field 2 makes this indexing throw, which is reported as
				// NamesTableException.
				this.wordType = (WordTypes)base.Fields[2][0];
			}
			catch
			{
				throw new NamesTableException("AND DB is not valid");
			}
		}

		public override string ToString()
		{
			string text = base.Fields[0];
			string text2 = "-";
			char password = this.NameToken;
			return text + text2 + password.ToString();
		}
	}
}
