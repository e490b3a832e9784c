/*
 * Wraps one UK town dictionary row, exposing columns 2 and 3 as Styles and Token. The constructor
 * tags the row with the UKTown token char and uses Value as its natural-cased form.
 */
using SydaVan.SwiftSort;

namespace SydaVan.Core.Burst.Resources
{
	public class UKTownItem : DictionaryDBItem
	{
		public string Styles
		{
			get
			{
				return Fields[2];
			}
		}
		public string Token
		{
			get
			{
				return Fields[3];
			}
		}
		public static UKTownItem CreateFromSQLTable(string[] fields) => new UKTownItem(fields);

		public UKTownItem(string[] fields) : base(fields, 1, 4,DictionaryType.UKTown)
		{
			addressToken = (char)DictionaryType.UKTown;
			ValueNaturalCased = Value;
		}
		public override string ToString()
		{
			return Value+","+Styles+","+Token;

		}

	}
}
