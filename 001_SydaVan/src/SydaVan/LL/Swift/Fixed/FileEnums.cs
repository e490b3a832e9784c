/*
 * Groups a file-format enum and a nested class of data-information tag names under one class.
 */
namespace SydaVan.LL.Swift.Fixed
{
    public class FileEnums
    {
        /// <summary>
        /// Members have implicit values from NotDefined 0 to SQLite 23. Inserting a member
        /// renumbers every one after it, which changes the meaning of any stored integer.
        /// </summary>
        public enum Format
        {
            NotDefined,
            TabDelimited,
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
        }

        /// <summary>
        /// Each value equals its field name without the tag_ prefix; for example, tag_FILE_TYPE is
        /// FILE_TYPE.
        /// </summary>
        public class DataInfoTags
        {
            

            public static readonly string tag_FILE_TYPE 
                          = "FILE_TYPE";
            public static readonly string tag_FILENAME  
                          = "FILENAME";
            public static readonly string tag_FILE_FORMAT
                          = "FILE_FORMAT";
            public static readonly string tag_DELIMITER 
                          = "DELIMITER"; 
            public static readonly string tag_FIELD     
                          = "FIELD";
            public static readonly string tag_LENGTH    
                          = "LENGTH";

        }


    }
}
