/*
 * An exception that pairs a message with the Burst address it concerns, exposed through a
 * read-write Address property whose backing field is hidden from the debugger view.
 */
using System;
using SydaVan.Core.Burst;

namespace SydaVan.Core.Burst.Address
{
    public class BFPOException : System.Exception
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Burst address;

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

        public BFPOException(string message, Burst address)
            : base(message)
        {
            this.Address = address;
        }
    }
}
