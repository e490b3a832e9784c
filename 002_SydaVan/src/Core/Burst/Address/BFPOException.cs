/*
 * Exception that carries the Burst it concerns, so a handler can inspect that address.
 */
using System;

namespace SydaVan.Core.Burst.Address
{
    public class BFPOException : Exception
    {
        public Burst Address { get; set; }

        public BFPOException(string message, Burst address)
            : base(message)
        {
            this.Address = address;
        }
    }
}
