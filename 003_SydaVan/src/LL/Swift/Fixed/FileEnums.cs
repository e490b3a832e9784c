namespace SydaVan.LL.Swift.Fixed
{
    public class FileEnums
    {
        public class DataInfoTags
        {
            public static readonly string tag_FILE_TYPE = StringTable.Lookup(93000);
            public static readonly string tag_FILENAME = StringTable.Lookup(93020);
            public static readonly string tag_FILE_FORMAT = StringTable.Lookup(93050);
            public static readonly string tag_DELIMITER = StringTable.Lookup(92954);
            public static readonly string tag_FIELD = StringTable.Lookup(92942);
            public static readonly string tag_LENGTH = StringTable.Lookup(93029);
        }
        
        /// <summary>
        /// NotDefined is 0, so a default or unassigned Format reads as NotDefined. After
        /// TabDelimited = 1, each member is the previous value plus one, so XLS is 7 and SQLite is
        /// 23, and inserting a member anywhere but the end renumbers every member after it.
        /// </summary>
        public enum Format
        {
            NotDefined = 0,
            TabDelimited = 1,
            CSVDelimited,
            PipeDelimited,
            FlatDelimited,
            Delimited,
            FlatFixed,
            XLS,
            DBF,
            IBM,
            ICL,
            Foxpro,
            MySQL,
            Oracle,
            Paradox,
            SQL,
            CygnusDBF,
            CygnusDataset,
            Access,
            Text,
            Datastream,
            XML,
            BespokeDB,
            SQLite
        };
    }
}
