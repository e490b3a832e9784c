/*
 * Exception raised for a country the code does not handle, carrying that country's name as text
 * and the Burst being built.
 */
using System;

namespace SydaVan.Core.Burst.Address
{
    public class CountryException : Exception
    {
        public string Country { get; set; }
        public Burst Address { get; set; }

        public CountryException(string message, string country, Burst address)
            : base(message)
        {
            this.Country = country;
            this.Address = address;
        }

    }
}
