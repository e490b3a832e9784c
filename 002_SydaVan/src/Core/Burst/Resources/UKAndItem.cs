using System.Linq;

namespace SydaVan.Core.Burst.Resources
{
	public class UKAndItem: DictionaryDBItem
	{
		/// <summary>
		/// The Value without any formatting
		/// </summary>
		public string Value 
		{
			get 
			{ 
				return Fields[1]; 
			}
		}
		/// <summary>
		/// Resource Item constructor - a deserialize if something changes
		/// in the order of the fields - bind here first
		/// </summary>
		public UKAndItem(string[] fields) 
			: base(fields, 1, 2, DictionaryType.UKTown)
		{
			// The 'M' token marks this entry's place when an address is split into tokens.
			addressToken = 'M';
			// Natural casing starts as the raw Value, unformatted.
			ValueNaturalCased = Value;
		}
		/// <summary>
		/// string override for SearchInput
		/// </summary>
		public override string ToString()
		{
			// A trailing " and " is appended, so value "ASH" gives "ASH and ".
			return string.Concat(Value, " and ");
		}
	}
}
