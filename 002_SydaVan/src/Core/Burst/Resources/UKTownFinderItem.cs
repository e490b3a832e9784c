using System;


namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// Class to hold information about UK town patterns and types.
    /// </summary>
    public class UKTownFinderItem : DictionaryDBItem
    {
        /// <summary>
        /// Pattern
        /// </summary>
        public string Pattern
        {
            get
            {
                // The pattern is taken from column 1. Column 0 is never read here, so rows must
                // keep it.
                return Fields[1];
            }
        }

        /// <summary>
        /// Type
        /// </summary>
        public string Type
        {
            get
            {
                // Type is the last column read, so a row with fewer than three entries throws
                // here.
                return Fields[2];
            }
        }



        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="fields"></param>
        public UKTownFinderItem(string[] fields) : base(fields, 1, 3, DictionaryType.Domain)
        {
        }

        /// <summary>
        /// Method to return item as a string.
        /// </summary>
        /// <returns>The pattern and its type</returns>
        public override string ToString()
        {
            // The text reads as pattern to type, for example "Was Xford. Now Oxford.". Null fields
            // appear as empty text.
            return "Was " + Pattern + ". Now " + Type +".";
        }

    }
}
