/*
 * An exception that Burst throws when the default country has no starting country object; it
 * carries the message, the country as text and the Burst being built. Each value can be read or
 * replaced through a property, and the backing fields are hidden from the debugger view.
 */
using System;

namespace SydaVan.Core.Burst.Address
{
    public class CountryException : System.Exception
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string country;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Burst address;

        public string Country
        {
            get
            {
                return this.country;
            }
            set
            {
                this.country = value;
            }
        }

        public Burst Address
        {
            get
            {
                return this.address;
            }
            set
            {
                this.address = value;
            }
        }

        public CountryException(string message, string country, Burst address) : base(message)
        {
            this.Country = country;
            this.Address = address;
        }
    }
}
