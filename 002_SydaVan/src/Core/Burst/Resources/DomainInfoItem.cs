namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// Class to hold information about domains and descriptions.
    /// </summary>
    public class DomainInfoItem : DictionaryDBItem
    {
        /// <summary>
        /// Domain name
        /// </summary>
        public string Domain
        {
            get
            {
                // The domain sits at column 1, after a leading column this class never reads.
                return Fields[1];
            }
        }

        /// <summary>
        /// Domain Description
        /// </summary>
        public string Description
        {
            get
            {
                // Description is the last column read, so a row needs at least three entries or
                // this getter throws.
                return Fields[2];
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="fields"></param>
        public DomainInfoItem(string[] fields) : base(fields, 1, 3, DictionaryType.TLD)
        {
        }

        /// <summary>
        /// Method to return item as a string.
        /// </summary>
        /// <returns>The domain and its description</returns>
        public override string ToString()
        {
            // A null field concatenates as empty text, giving "example.com ()." instead of
            // throwing.
            return Domain + " (" + Description + ").";
        }

    }
}
