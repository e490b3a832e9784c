/*
 * An exception that carries a message and, optionally, a list of FullAddress results that a
 * catcher can read back through Results.
 */
using SydaVan.Core.PAF.Indexes;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SydaVan.Core.PAF
{
    public class DPSFinderException : Exception
    {
        /// <summary>
        /// Hidden from the debugger so only the Results property shows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<SydaVan.Core.PAF.Indexes.FullAddress> mgm;

        public List<SydaVan.Core.PAF.Indexes.FullAddress> Results
        {
            get
            {
                return this.mgm;
            }
            set
            {
                this.mgm = value;
            }
        }

        /// <summary>
        /// Results stays null when this constructor is used.
        /// </summary>
        public DPSFinderException(string message) : base(message)
        {
        }

        public DPSFinderException(string message, List<SydaVan.Core.PAF.Indexes.FullAddress> results) : base(message)
        {
            this.Results = results;
        }
    }
}
