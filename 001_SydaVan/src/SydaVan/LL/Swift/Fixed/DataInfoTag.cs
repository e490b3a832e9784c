/*
 * Declares eleven static read-only tag fields with no initializers, so only a static constructor
 * of this class could assign them. FileEnums.DataInfoTags holds string values for six of these
 * names.
 */
namespace SydaVan.LL.Swift.Fixed
{
    public class DataInfoTag
    {
        public static readonly string tag_FILE_TYPE;
        public static readonly string tag_FILENAME;
        public static readonly string tag_FILE_FORMAT;
        public static readonly string tag_DELIMITER;
        public static readonly string tag_SEPARATOR;
        public static readonly string tag_FIELD;
        public static readonly string tag_LENGTH;
        public static readonly string tag_SQL_QUERY;
        public static readonly string tag_FILEPATH;
        public static readonly string tag_STORED_PROCEDURE;
        public static readonly string tag_TABLE;
    }
}
