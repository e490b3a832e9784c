using System;
using System.Linq;

namespace SydaVan.Core.Burst.Resources
{
	/// <summary>
	/// Fields holds, in order, key, value, pipe separated aliases, type and category, so the
	/// indexers below depend on that order.
	/// </summary>
	public class UKAliasItem: DictionaryDBItem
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
		/// The Pipe seperated list of aliases
		/// </summary>
		public string Aliases 
		{
			get 
			{ 
				// Aliases stay one pipe separated string here; splitting is left to the caller.
				return Fields[2]; 
			}
		}
		/// <summary>
		/// From UKPAF Single, Double or Central
		/// </summary>
		public string Type 
		{
			get 
			{
				return Fields[3];
			}
		}
		/// <summary>
		/// Line 5, DPS, Postcode etc from functions of Types
		/// </summary>
		public string Category 
		{
			get 
			{
				return Fields[4];
			}
		}
		/// <summary>
		/// Resource Item constructor - a deserialize if something changes
		/// in the order of the fields - bind here first
		/// </summary>
		public UKAliasItem(string[] fields) 
			: base(fields, 1, 5, DictionaryType.Domain)
		{			
		}
		/// <summary>
		/// string override for SearchInput
		/// </summary>
		public override string ToString()
		{
			// Key joined with Value by a colon, e.g. key "RD" and value "ROAD" give "RD:ROAD".
			return string.Concat(Key, ":", Value);
		}
	}
}
