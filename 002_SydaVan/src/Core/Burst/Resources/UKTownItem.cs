/*
 * Wraps one UK town dictionary row, exposing its styles and token columns and fixing its address
 * token to 'M'.
 */
using System;
using System.Linq;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Matching.Dictionaries;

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

        public UKTownItem(string[] fields)
            : base(fields, 1, 4, DictionaryType.UKTown)
        {
            // The cased value is built from ValueRaw here, whereas the country-specific item
            // builds it from ValueNatural.
            ValueNaturalCased = ValueRaw.FirstLetterToUpper();
            addressToken = 'M';

        }

         public override string ToString()
        {
            return String.Concat(ValueRaw, " => ", Token, " => ", Styles, ")");
        }
    }
}
