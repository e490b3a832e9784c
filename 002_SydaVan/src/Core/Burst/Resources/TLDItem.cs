using System;


namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// Class to hold information about TLD codes and descriptions.
    /// </summary>
    public class TLDItem : DictionaryDBItem
    {
        /// <summary>
        /// TLD name
        /// </summary>
        public string TLD
        {
            get
            {
                // The TLD code is read from column 1. Column 0 is never read by this class, so
                // every stored row must keep that leading column for the offsets to line up.
                return Fields[1];
            }
        }

        /// <summary>
        /// TLD Description
        /// </summary>
        public string Description
        {
            get
            {
                return Fields[2];
            }
        }

        /// <summary>
        /// TLD type
        /// </summary>
        public string Type
        {
            get
            {
                // Type is the last column read here, so a row needs at least four entries or this
                // getter throws IndexOutOfRangeException.
                return Fields[3];
            }
        }



        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="fields"></param>
        public TLDItem(string[] fields) : base(fields, 1, 4, DictionaryType.Domain)
        {
        }

        /// <summary>
        /// Method to return item as a string.
        /// </summary>
        /// <returns>The TLD code, description and type</returns>
        public override string ToString()
        {
            // String concatenation turns a null field into empty text, so a missing description
            // gives "com -  - x" rather than an exception.
            return TLD + " - " + Description + " - " + Type;
        }

    }
}
