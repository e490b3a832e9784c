/*
 * Holds fixed tokens, file extensions and upper-case tag names in a region named for module XML,
 * plus a FileFormat enum. All string members are static read-only, and most tag values equal their
 * field names without the tag_ prefix.
 */
namespace SydaVan.LL.Swift.Fixed
{
    public class Fixed
    {
        #region ModuleXmlTags

        /// <summary>
        /// This token and paramsToken both end in the literal text piping[] and differ only in the
        /// marker between the # signs.
        /// </summary>
        public static readonly string clientFieldToken
                      = "#CLIENTFIELD#piping[]";

        public static readonly string suppliedFieldToken
                      = "[*]";

        public static readonly string paramsToken
                      = "#PARAMS#piping[]";

        /// <summary>
        /// The extensions include the leading dot, the same form Path.GetExtension returns, so they
        /// can be compared or appended without adding one.
        /// </summary>
        public static readonly string iniExtension
                      = ".ini";

        public static readonly string xmlExtension
                      = ".xml";

        public static readonly string xslExtension
                      = ".xsl";

        public static readonly string tag_INPUTDEFINITIONSROOT
                      = "INPUTDEFINITIONSROOT";

        public static readonly string tag_OUTPUT
                      = "OUTPUT";

        public static readonly string tag_ID
                      = "ID";

        public static readonly string tag_NAME
                      = "NAME";

        public static readonly string tag_QTY
                      = "QTY";

        public static readonly string tag_ROOT
                      = "ROOT";

        public static readonly string tag_OUTPUTS
                      = "OUTPUTS";

        public static readonly string tag_MODULE
                      = "MODULE";

        public static readonly string tag_DBID
                      = "DBID";

        public static readonly string tag_TOKEN
                      = "TOKEN";

        public static readonly string tag_MODULEDATA
                      = "MODULEDATA";

        public static readonly string tag_COMMENTS
                      = "COMMENTS";

        public static readonly string tag_COMMENT
                      = "COMMENT";

        /// <summary>
        /// INPUT/INPUTS, OUTPUT/OUTPUTS, FIELD/FIELDS, COMMENT/COMMENTS and OUTCOME/OUTCOMES differ
        /// only by a trailing S, so picking the wrong one of a pair still compiles.
        /// </summary>
        public static readonly string tag_INPUT
                      = "INPUT";

        public static readonly string tag_ORDER
                      = "ORDER";

        public static readonly string tag_TYPE
                      = "TYPE";

        public static readonly string tag_INPUTS
                      = "INPUTS";

        public static readonly string tag_FILEPATH
                      = "FILEPATH";

        public static readonly string tag_FORMAT
                      = "FORMAT";

        public static readonly string tag_HEADER
                      = "HEADER";

        public static readonly string tag_USER
                      = "USER";

        public static readonly string tag_PWD
                      = "PWD";

        public static readonly string tag_TABLE
                      = "TABLE";

        public static readonly string tag_SEPARATOR
                      = "SEPARATOR";

        public static readonly string tag_DELIMITER
                      = "DELIMITER";

        public static readonly string tag_FIELDS
                      = "FIELDS";

        public static readonly string tag_FIELD
                      = "FIELD";

        /// <summary>
        /// The value is LEN, not the LENGTH held by FileEnums.DataInfoTags.tag_LENGTH; the two are
        /// separate strings.
        /// </summary>
        public static readonly string tag_LEN
                      = "LEN";

        public static readonly string tag_DESCRIPTION
                      = "DESCRIPTION";

        public static readonly string tag_GROUP
                      = "GROUP";

        /// <summary>
        /// The field name is mixed case, but its value is all upper case like the other tags.
        /// </summary>
        public static readonly string tag_Supplied
                      = "SUPPLIED";

        public static readonly string tag_ORIGINAL
                      = "ORIGINAL";

        /// <summary>
        /// The field name is abbreviated while the value spells out POSSIBLERECORDSIZES, so a
        /// search for the value will not find the field name.
        /// </summary>
        public static readonly string tag_POSSRECORDSIZES
                      = "POSSIBLERECORDSIZES";

        public static readonly string tag_RECORDSIZE
                      = "RECORDSIZE";

        public static readonly string tag_SELECTEDRECORDSIZE
                      = "SELECTEDRECORDSIZE";

        public static readonly string tag_OUTCOME
                      = "OUTCOME";

        public static readonly string tag_QUESTION
                      = "QUESTION";

        public static readonly string tag_RESULT
                      = "RESULT";

        public static readonly string tag_OUTCOMES
                      = "OUTCOMES";

        #endregion

    }

    /// <summary>
    /// Declares 18 members, a subset of FileEnums.Format without IBM, MySQL, Oracle, Paradox,
    /// BespokeDB and SQLite, so the numbers diverge after DBF. ICL is 9 here but 10 in
    /// FileEnums.Format, and a numeric cast maps it to IBM.
    /// </summary>
    public enum FileFormat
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
        ICL,
        Foxpro,
        SQL,
        CygnusDBF,
        CygnusDataset,
        Access,
        Text,
        Datastream,
        XML
    }
}
