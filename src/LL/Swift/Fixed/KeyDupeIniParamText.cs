/*
 * Holds the fixed section name, key names and value templates for a key-duplicate parameter file,
 * shared as static readonly strings.
 */
namespace SydaVan.LL.Swift.Fixed
{
    public class KeyDupeIniParamText
    {
        public static readonly string sectionGeneral = "General Definition";
        public static readonly string keyClient = "Client Codes Per Unit";
        public static readonly string keyJobDescription = "Generic Job Description";
        public static readonly string keyProcessName = "Name of the Kill Process";
        public static readonly string keyIniFilename = "Name of the Kill INI Parameter File";
        /// <summary>
        /// The two filename templates each carry one {0} placeholder, so string.Format needs one
        /// argument. The input and output forms differ only in their third and fifth
        /// semicolon-separated fields.
        /// </summary>
        public static readonly string valueInputFilenameAndGuid = "{0};dbf;D;5000;0;*;";
        public static readonly string valueOutputFilenameAndGuid = "{0};dbf;X;5000;;*;";
        public static readonly string valueOutputMain = "Main Output;dbf;D;5000;;Total Key Duplicates Extracted;";
        public static readonly string valueOutputRest = "Rest Output;dbf;X;5000;;Total Unique Records;";

    }
}
