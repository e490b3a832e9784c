using SydaVan.Engine.Dps.Params.SortplanLayouts;
using SydaVan.SwiftSort.OperatingSystem;
using System;
using System.Collections.Generic;
using SydaVan.Engine.Dps.Api;

namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Implements standard handling methods for the params classes.
    /// </summary>
    public class ApplicationParams
    {
        private int _threads;
        /// <summary>
        /// Gets or sets the number of threads used by DPS.
        /// </summary>
        public int Threads
        {
            get { return _threads; }
            set { _threads = value; }
        }

        /// <summary>
        /// Convert a set of options to a dictionary.
        /// </summary>
        /// <returns>The generated dictionary.</returns>
        public Dictionary<string, string> OptionsToDictionary()
        {
            // Always returns an empty dictionary, so Threads is never included even though
            // DictionaryHeaders lists it.
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Retrieves the dictionary headers for ApplicationParams
        /// </summary>
        public List<string> DictionaryHeaders()
        {
            var headers = new List<string>();

            headers.Add("Threads");

            return headers;
        }

        /// <summary>
        /// Dumps this to a string-based dictionary.
        /// </summary>
        /// <returns>Producded.</returns>
        public List<Dictionary<string, string>> ToDictionaries()
        {
            // The result always holds exactly one dictionary.
            var dictionaries = new List<Dictionary<string, string>>();
            dictionaries.Add(this.OptionsToDictionary());
            return dictionaries;
        }
    }
}
