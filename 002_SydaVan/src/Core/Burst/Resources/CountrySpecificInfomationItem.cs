/*
 * Wraps one country-specific dictionary row as read-only properties over its Fields array, with
 * Noise and IgnoreStyle read from flag columns. The constructor first hands the row to the base
 * item, then sets the cased value, the address token and IgnoreStyle.
 */
using SydaVan.Core.Address.Burst.Formatter;
using System;
using System.Linq;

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
        public bool Noise
        {
            get
            {
                // Only an exact uppercase "Y" counts as true, so "y", "N" or an empty field all
                // give false.
                return Fields[5] == "Y";
            }
        }
        public CountrySpecificInfomationItem(string[] fields, DictionaryType type)
            : base(fields, 2, 7, DictionaryType.CountrySpecificInformation)
        {
            ValueNaturalCased = ValueNatural.FirstLetterToUpper();
            // The base always receives DictionaryType.CountrySpecificInformation, so the passed
            // type only takes effect here, through its underlying value cast to a char.
            addressToken = (char)type;
            IgnoreStyle = Fields[6] == "Y" ? true : false;
        }
        public override string ToString()
        {
            return String.Concat(ValueRaw, " => ", Category, " => ", Entity);
        }
    }
}
