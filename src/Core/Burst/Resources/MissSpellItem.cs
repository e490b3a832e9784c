/*
 * Pairs a misspelled dictionary entry with its correction, which is held in field 2.
 */
namespace SydaVan.Core.Burst.Resources
{
	public class MissSpellItem : DictionaryDBItem
	{
		public string CorrectedValue
		{
			get
			{
				return base.Fields[2];
			}
		}

		public static MissSpellItem CreateFromSQLTable(string[] fields) => new MissSpellItem(fields);

		public MissSpellItem(string[] fields) : base(fields, 1, 3, DictionaryType.MissSpell)
		{
		}

		public override string ToString()
		{
			// For example, fields "teh", "x", "the" give "teh=>the".
			return base.Fields[0] + "=>" + base.Fields[2];
		}
	}
}
