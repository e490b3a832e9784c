/*
 * Declares static read-only names for an INI section, its keys and several values, all without
 * initializers, so a static constructor of this class is the only place they could be set.
 */
namespace SydaVan.LL.Swift.Fixed
{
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
