/*
 * Carries a thread count and offers option listings in dictionary form for display.
 */
using System.Collections.Generic;

namespace SydaVan.Engine.Dps.Params
{       
    public class ApplicationParams
    {
        #region Public Properties

        public int Threads { get; set; }


        #endregion Public Properties

        #region Public Methods

        /// <summary>
        ///     Gets a list of options that a SydaVan.Engine.Dps.Params.ApplicationParams instance
        /// </summary>
        /// <returns>A list of options</returns>
        public Dictionary<string, string> OptionsToDictionary()
        {
            // Returns a new, empty dictionary on each call; Threads is not written into it.
            return new Dictionary<string, string>();
        }

        public List<string> DictionaryHeaders()
        {
            var headers = new List<string>();
            headers.Add("Option");

            return headers;
        }

        /// <summary>
        /// Wraps the dictionary from OptionsToDictionary in a one-item list, so the result has a
        /// single, empty entry to go with the single Option header from DictionaryHeaders.
        /// </summary>
        public List<Dictionary<string, string>> ToDictionaries()
        {
            var item = new List<Dictionary<string, string>>();
            item.Add(this.OptionsToDictionary());
            return item;
        }

        #endregion Public Methods

    }


}
