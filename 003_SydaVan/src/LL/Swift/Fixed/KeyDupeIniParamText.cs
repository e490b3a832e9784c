/*
 * Read-only static strings whose prefixes group them as one settings section, four keys and four
 * values. Being static readonly, they can be assigned only by a declaration initializer or by a
 * static constructor of this class.
 */
namespace SydaVan.LL.Swift.Fixed
{
    /// <summary>
    /// Summary description for KeyDupeIniParamText.
    /// </summary>
    public class KeyDupeIniParamText
    {
        public static readonly string sectionGeneral;
        public static readonly string keyClient;
        public static readonly string keyJobDescription;
        public static readonly string keyProcessName;
        public static readonly string keyIniFilename;
        public static readonly string valueInputFilenameAndGuid;
        public static readonly string valueOutputFilenameAndGuid;
        public static readonly string valueOutputMain;
        public static readonly string valueOutputRest;
    }
}
