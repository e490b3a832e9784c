/*
 * Exposes one country dictionary row, held as a string array in the base class, through read-only
 * properties that each read a fixed position. The constructor passes the row to the base with the
 * Country dictionary type and sets the address token. ToString builds a short multi-line summary
 * from the base Country value and two of the code fields.
 */
using System;
using SydaVan.Core.PAF.Lookups;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Resources
{
    public class CountryItem : DictionaryDBItem
    {
        public string Styles
        {
            get
            {
                // Every property here reads Fields by a fixed index, so positions 2 through 9 must
                // match the column order of the incoming row.
                return this.Fields[2];
            }
        }

        public string Dependancy
        {
            get
            {
                return this.Fields[3];
            }
        }

        public string Code
        {
            get
            {
                return this.Fields[4];
            }
        }

        public string RMZone
        {
            get
            {
                return this.Fields[5];
            }
        }

        public string Iso2Code
        {
            get
            {
                return this.Fields[6];
            }
        }

        public string Iso3Code
        {
            get
            {
                return this.Fields[7];
            }
        }

        public string IsoNumericCode
        {
            get
            {
                return this.Fields[8];
            }
        }

        public string Format
        {
            get
            {
                return this.Fields[9];
            }
        }

        public CountryItem(string[] fields) : base(fields, 1, 10, DictionaryType.Country)
        {
            this.addressToken = 'C';
        }

        public override string ToString()
        {
            // Produces three lines in order: the base Country value, then Iso2Code, then Iso3Code,
            // separated by the platform's newline sequence.
            return string.Concat(new string[]
            {
                this.Country,
                Environment.NewLine,
                this.Iso2Code,
                Environment.NewLine,
                this.Iso3Code
            });
        }
    }
}
