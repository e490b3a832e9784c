/*
 * Holds the shared string constants and one enumeration that name file formats, XML element tags,
 * system field names and log message templates. None of the types runs any logic. Other code reads
 * these static readonly fields by name, so each text value must match whatever documents or logs
 * use it. The one link between types is Fixed.tag_DBID, which copies SystemField.sys_RECORDID
 * while the class is initialised. The message templates hold numbered %n markers that the caller
 * must replace itself.
 */
using System;

namespace SydaVan.LL.Swift.Fixed
{
    public class FileEnums
    {
        /// <summary>
        /// Every member has an explicit number, so an integer that was stored or compared keeps its
        /// meaning only while these numbers stay fixed. Adding a member with a new number is
        /// harmless, but renumbering an existing one changes what saved values mean.
        /// </summary>
        public enum Format
        {
            /// <summary>
            /// Zero is the enum's default value, so a Format field that was never assigned reads as
            /// NotDefined rather than as a real format.
            /// </summary>
            NotDefined = 0,
            TabDelimited = 1,
            CSVDelimited = 2,
            PipeDelimited = 3,
            FlatDelimited = 4,
            Delimited = 5,
            FlatFixed = 6,
            XLS = 7,
            DBF = 8,
            IBM = 9,
            ICL = 10,
            Foxpro = 11,
            MySQL = 12,
            Oracle = 13,
            Paradox = 14,
            SQL = 15,
            CygnusDBF = 16,
            CygnusDataset = 17,
            Access = 18,
            Text = 19,
            Datastream = 20,
            XML = 21,
            BespokeDB = 22,
            SQLite = 23
        }

        /// <summary>
        /// These are element names for describing a data file. The names they share with
        /// DataInfoTag carry the same text, so either class matches the same element for those
        /// names.
        /// </summary>
        public class DataInfoTags
        {

            public static readonly string tag_FILE_TYPE = "FileType";
            public static readonly string tag_FILENAME = "FileName";
            public static readonly string tag_FILE_FORMAT = "FileFormat";
            public static readonly string tag_DELIMITER = "Delimiter";
            public static readonly string tag_FIELD = "Field";
            public static readonly string tag_LENGTH = "FieldLength";

        }

    }


    /// <summary>
    /// The class is a flat bag of element names and tokens for the definition documents. The fields
    /// are static readonly rather than const, so other assemblies read the current value at run
    /// time instead of a copy baked in when they were compiled.
    /// </summary>
    public class Fixed    {

        public static readonly string clientFieldToken = "Supplied";
        public static readonly string suppliedFieldToken = "Client";
        
        public static readonly string paramsToken = "EXEPARAMS";
        
        public static readonly string iniExtension = "ini";
        public static readonly string xmlExtension = "xml";
        public static readonly string xslExtension = "xsl";


        public static readonly string tag_INPUTDEFINITIONSROOT = "InputDefinitions";
        public static readonly string tag_OUTPUT = "Output";
        public static readonly string tag_ID = "ID";
        public static readonly string tag_NAME = "Name";
        public static readonly string tag_QTY = "Quantity";
        /// <summary>
        /// This holds the same text as tag_INPUTDEFINITIONSROOT, so either name finds the same root
        /// element, and changing one without the other would split them.
        /// </summary>
        public static readonly string tag_ROOT = "InputDefinitions";
        public static readonly string tag_OUTPUTS = "Outputs";
        public static readonly string tag_MODULE = "Module";
        /// <summary>
        /// Reading SystemField.sys_RECORDID here makes the runtime initialise SystemField first, so
        /// this field always holds "RecordID". Changing sys_RECORDID renames this tag too.
        /// </summary>
        public static readonly string tag_DBID = SystemField.sys_RECORDID;
        public static readonly string tag_TOKEN = "Token";
        public static readonly string tag_MODULEDATA = "ModuleData";
        public static readonly string tag_COMMENTS = "Comments";
        public static readonly string tag_COMMENT = "Comment";
        public static readonly string tag_INPUT = "Input";
        public static readonly string tag_ORDER = "Order";
        public static readonly string tag_TYPE = "Type";
        public static readonly string tag_INPUTS = "Inputs";
        public static readonly string tag_FILEPATH = "FilePath";
        public static readonly string tag_FORMAT = "Format";
        public static readonly string tag_HEADER = "Header";
        public static readonly string tag_USER = "User";
        public static readonly string tag_PWD = "Password";
        public static readonly string tag_TABLE = "Table";

        public static readonly string tag_SEPARATOR = "Seperator";
        public static readonly string tag_DELIMITER = "Delimiter";
        public static readonly string tag_FIELDS = "Fields";
        public static readonly string tag_FIELD = "Field";
        public static readonly string tag_LEN = "Len";
        public static readonly string tag_DESCRIPTION = "Description";
        public static readonly string tag_GROUP = "Group";


        public static readonly string tag_Supplied = "Client";

        

        public static readonly string tag_ORIGINAL = "OriginalFile";
        public static readonly string tag_POSSRECORDSIZES = "PossibleRecordSizes";
        public static readonly string tag_RECORDSIZE = "RecordSize";
        public static readonly string tag_SELECTEDRECORDSIZE = "SelectedRecordSize";


        public static readonly string tag_OUTCOME = "Outcome";
        public static readonly string tag_QUESTION = "Question";
        public static readonly string tag_RESULT = "Result";
        public static readonly string tag_OUTCOMES = "Outcomes";

    }


    /// <summary>
    /// This carries the same values as FileEnums.DataInfoTags for the names they share, and adds
    /// names for separator, SQL query, file path item, stored procedure and table.
    /// Fixed.tag_SEPARATOR holds different text from the separator tag here, so the two fields do
    /// not match the same element.
    /// </summary>
    public class DataInfoTag
    {
        public static readonly string tag_FILE_TYPE = "FileType";
        public static readonly string tag_FILENAME = "FileName";
        public static readonly string tag_FILE_FORMAT = "FileFormat";
        public static readonly string tag_DELIMITER = "Delimiter";
        public static readonly string tag_SEPARATOR = "Separator";
        public static readonly string tag_FIELD = "Field";
        public static readonly string tag_LENGTH = "FieldLength";
        public static readonly string tag_SQL_QUERY = "SqlQuery";
        public static readonly string tag_FILEPATH = "FilePathItem";
        public static readonly string tag_STORED_PROCEDURE = "StoredProcedure";
        public static readonly string tag_TABLE = "Table";
    }

    /// <summary>
    /// These are the canonical names of fields the system handles itself, mostly personal-name and
    /// postal-address parts. Fixed reads sys_RECORDID, so renaming that value also changes
    /// Fixed.tag_DBID.
    /// </summary>
    public class SystemField
    {

        public static readonly string sys_AFFIX = "Affix";
        public static readonly string sys_RECORDID = "RecordID";
        public static readonly string sys_TITLE = "Title";
        public static readonly string sys_FORENAME = "Forename";
        public static readonly string sys_SURNAME = "Surname";
        public static readonly string sys_GENDER = "Gender";
        public static readonly string sys_GENERATION = "Generation";
        public static readonly string sys_MARITALSTATUS = "MaritalStatus";
        public static readonly string sys_JOBTITLE = "JobTitle";
        public static readonly string sys_DEPT = "Dept";
        public static readonly string sys_CO = "Co";

        public static readonly string sys_POBOX = "POBox";
        public static readonly string sys_BLOCK = "Block";
        public static readonly string sys_FLAT = "Flat";
        public static readonly string sys_BUILDING = "Building";
        public static readonly string sys_FLOOR = "Floor";
        public static readonly string sys_HOUSE = "House";
        public static readonly string sys_HOUSERANGE = "HouseRange";
        public static readonly string sys_THOROUGHFARE = "Thoroughfare";
        public static readonly string sys_TFARETOKEN = "TfareToken";
        public static readonly string sys_ESTATE = "Estate";
        public static readonly string sys_INDUSTRIALESTATE = "IndustrialEstate";

        public static readonly string sys_INITIALS = "Initials";

        public static readonly string sys_QUALIFYINGHOUSE = "QualifyingHouse";
        public static readonly string sys_QUALIFYINGTHOROUGHFARE = "QualifyingThoroughfare";
        public static readonly string sys_DOUBLEDEPLOCALITY = "DoublyDependantLocality";
        public static readonly string sys_DEPENDANTLOCALITY = "DependantLocality";
        public static readonly string sys_TOWN = "Town";
        public static readonly string sys_AREA = "PostalArea";
        public static readonly string sys_COUNTY = "County";
        public static readonly string sys_ZIP = "ZipCode";
        public static readonly string sys_ZIPIN = "ZipCodeIn";
        public static readonly string sys_ZIPOUT = "ZipCodeOut";
        public static readonly string sys_PROVINCE = "Province";
        public static readonly string sys_COUNTRY = "Country";


        /// <summary>
        /// The field name and its text differ, so search for the text "YourRefPerson" when matching
        /// it against data, not the field name.
        /// </summary>
        public static readonly string sys_DPS = "YourRefPerson";

        public static readonly string AlphaNumAddress = "AlphanumericAddress";
    }


    /// <summary>
    /// These are log and error texts. They use %0, %1 and %2 as position markers, which
    /// String.Format does not recognise, so the caller must replace each marker itself.
    /// </summary>
    public class CommonOperationText
    {
        public static readonly string messageCurrentOperationVersionInstanceIsNull = "CurrentOperationVersion(instance) is null.";
        public static readonly string messageContextIsNull = "context is null.";
        public static readonly string messageOperationVersionInstanceIsNull = "OperationVersion(instance) is null.";
        /// <summary>
        /// For example, if %0 is replaced with "Import", the line reads "Starting to run Import
        /// Process.".
        /// </summary>
        public static readonly string messageStartingToRunNamedProcess = "Starting to run %0 Process.";
        public static readonly string messageMailsortCodeDllRegisterInstance = "MailsortCodeDll_RegisterInstance():";
        public static readonly string messageMailsortCodeRegisterParamsForInstance = "MailsortCodeDll_RegisterParamsForInstance():";
        public static readonly string messageMailsortCodeDllStructureChanges = "MailsortCodeDll_RegisterStructureChanges():";
        public static readonly string messageMailsortCodeDllRegisterStructure = "MailsortCodeDll_RegisterStructure():";
        public static readonly string messageFromDllMessagePrefix = "From MailsortCode.dll: ";
        /// <summary>
        /// This template numbers its markers from %1, so a replacer that fills %0, %1 and %2 in
        /// order needs a value for %0 as well, even though %0 never appears here.
        /// </summary>
        public static readonly string messageErrorInLoop = "Error in loop %1: %2";
        public static readonly string messageTagCouldNotBeFound = "%0 tag could not be found!";
        /// <summary>
        /// This is a name prefix rather than a message, and the caller joins it to other text to
        /// build a file name.
        /// </summary>
        public static readonly string xslTransformationFilePrefix = "XSL_";
        public static readonly string messageDataLength = "Data length = %0 bytes.";
        public static readonly string messageClientName = "Client Name: %0";
        public static readonly string messageClientId = "Client GUID: %0";
        public static readonly string messageJobDescription = "Job Description: %0";
        public static readonly string messageOperationName = "Operation Name: %0";
        public static readonly string messageOperationId = "Operation GUID: %0";
        public static readonly string messageIniFilename = "*.ini filename: %0";
        public static readonly string messageJobDirectory = "Job Directory: %0";
        /// <summary>
        /// %0 takes the file name and %1 takes its Guid. For example, "a.csv" and a Guid give
        /// "Input File Name: a.csv. (Guid: ...)".
        /// </summary>
        public static readonly string messageInputFileNameAndGuid = "Input File Name: %0. (Guid: %1)";
        public static readonly string messageOutputFileNameAndGuid = "Output File Name: %0. (Guid: %1)";
        public static readonly string messageCompletedCancelled = "%0 completed or cancelled; now preserving Operation.";
        /// <summary>
        /// The template takes three values in order. For example, "Import", 2 and 5 give "Completed
        /// Import successfully in 2 minutes and 5 seconds.".
        /// </summary>
        public static readonly string messageCompletedSuccessfullyIn = "Completed %0 successfully in %1 minutes and %2 seconds.";
        /// <summary>
        /// These two tokens are plain words rather than templates, and they match the text of
        /// Fixed.tag_INPUT and Fixed.tag_OUTPUT.
        /// </summary>
        public static readonly string tokenInput = "Input";
        public static readonly string tokenOutput = "Output";
    }



}
