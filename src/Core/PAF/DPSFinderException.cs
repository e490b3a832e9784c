/*
 * An exception that carries a message and, optionally, a list of FullAddress results, which a
 * catcher can read or replace through Results.
 */
using SydaVan.Core.PAF.Indexes;
using System.Collections.Generic;
using System.Diagnostics;

namespace SydaVan.Core.PAF
{
    public class DPSFinderException : System.Exception
    {
        /// <summary>
        /// Hidden from debugger variable windows, so the list appears only through Results.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<FullAddress> results;

        public List<FullAddress> Results
        {
            get
            {
                return this.results;
            }
            set
            {
                this.results = value;
            }
        }

        /// <summary>
        /// Leaves Results null, so catchers must check it before use.
        /// </summary>
        public DPSFinderException(string message) : base(message)
        {
        }

        public DPSFinderException(string message, List<FullAddress> results) : base(message)
        {
            this.Results = results;
        }
    }
}
