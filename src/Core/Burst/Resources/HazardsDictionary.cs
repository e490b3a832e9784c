using System.Data.SQLite;


namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// an extended resource dictionary containing exceptions to hazards
    /// </summary>
    public class HazardsDictionary : ResourceDictionary
    {
        /// <summary>
        /// the Exceptions dictionary
        /// </summary>
        public ResourceDictionary Exceptions;
        /// <summary>
        /// This constructor instantiates this class from an xml file and the exceptions to it.
        /// </summary>
        /// <param name="path">xml file path</param>
        public HazardsDictionary(string path) : base(path, DictionaryType.Hazards)
        {
            // The exceptions are read from the same file as the hazards, under the
            // "hazards_exceptions" name.
            Exceptions = new ResourceDictionary(path, DictionaryType.Hazards, @"hazards_exceptions", 0);
        }

        /// <summary>
        /// this constructor instantiates this class from a sql connection and an exceptions sql connection
        /// </summary>
        /// <param name="conn1">Sql connection to dictionary table</param>
        /// <param name="table">Name of dictionary table</param>
        public HazardsDictionary(SQLiteConnection conn1, string table) : base(conn1, table, DictionaryType.Hazards)
        {
            // The exceptions use the same connection and table as the hazards, with the two extra
            // names passed as they stand.
            Exceptions = new ResourceDictionary(conn1, table, DictionaryType.Hazards, null, @"hazards_exceptions", @"striceptions");
        }
    }
}
