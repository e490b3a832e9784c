namespace SydaVan.LL.FileAnalyserObjects
{
    /// <summary>
    /// The keys and values of the list in which FileDefinitionInput.ToStringList shows a definition to the user.
    /// </summary>
    public static class FileDefinitionInputKeys
    {
        /// <summary>
        /// ToStringList uses these constants as keys, so each must differ from every other key and
        /// from the numeric field keys "1", "2" and so on. Dictionary.Add throws ArgumentException
        /// on a repeated key.
        /// </summary>
        public const string FILE_SOURCE_OR_DENTINATION = "Source or Destination";
        public const string FILE_SOURCE = "Source";
        public const string FILE_DENTINATION = "Destination";
        public const string FILE_FORMAT = "Format";
        public const string FILE_FORMAT_NOT_DEFINED = "Not Defined";
        public const string FILE_FORMAT_DELIMITED_TAB = "Tab Delimited";
        public const string FILE_FORMAT_DELIMITED_CSV = "CSV Delimited";
        public const string FILE_FORMAT_DELIMITED_PIPE = "Pipe Delimited";
        public const string FILE_FORMAT_DELIMITED_FLAT = "Flat Delimited";
        public const string FILE_FORMAT_DELIMITED_BASE = "Delimited";
        public const string FILE_FORMAT_SQL = "SQL";
        public const string FILE_FORMAT_MySQL = "MySQL";
        public const string FILE_DELIMITER = "Delimiter";
        public const string FILE_CODEPAGE = "Code Page";
        public const string FILE_ENCODING = "Encoding";
        public const string FILE_HEADER_RECORD = "First Row Header";
        public const string FILE_PATH = "Path";
    }
}
