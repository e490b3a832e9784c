/*
 * Wraps one country-specific dictionary row, held as a string array, exposing columns 1 to 6
 * through read-only properties. ZIPFormat, ItemValue and AddressTokens are alternate names for
 * column 3 (Styles), and SuppressVersion is an alternate name for the column 5 flag.
 */
using System;

namespace SydaVan.Core.Burst.Resources
{
	public class CountrySpecificInfomationItem : DictionaryDBItem
	{
		public string Category
		{
			get
			{
				return Fields[1];
			}
		}

		public string Entity
		{
			get
			{
				return Fields[2];				
			}
		}
		public string Styles
		{
			get
			{
				return Fields[3];
			}
		}
		public string GroupID
		{
			get
			{
				return Fields[4];				
			}
		}
		public bool SuppressVersion => Noise;
		public string ZIPFormat => Styles;
		public string ItemValue => Styles;
		public string AddressTokens => Styles;
		public bool Noise
		{
			get
			{
				// Only the exact lowercase text "true" sets the flag; "True" or "1" read as false.
				return Fields[5].Equals("true");
			}
		}
    
        public static CountrySpecificInfomationItem CreateFromSQLTable(string[] fields, DictionaryType type) => new CountrySpecificInfomationItem(fields, type);

        public CountrySpecificInfomationItem(string[] fields, DictionaryType type) : base( fields, 2, 7 ,DictionaryType.CountrySpecificInformation)
		{
			
			// The token char comes from the caller's type, while the base always receives
			// CountrySpecificInformation.
			addressToken = (char)type;
			ValueNaturalCased = this.ValueUpperCased;
            IgnoreStyle = Fields[6].Equals("true");

		}
		public override string ToString()
		{
			return Category+","+Entity+","+Styles;
		}
	}
}
