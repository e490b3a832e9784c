/*
 * Holds one input file definition as XML-serializable properties and turns it to and from XML
 * text, files and writers. It also makes a copy of itself and builds a key/value list for display.
 * The text encoding is stored twice: a numeric code page that is serialized, and an Encoding
 * object that is not serialized and is built from the code page on first read. Setting either one
 * keeps the other in step. ToStringList reads format, filepath, header_rec, seperator,
 * UserDefined, CodePage and fields, and the parsed format decides which entries it adds. The
 * get-only input* and columns properties expose the same fields under other names and are left out
 * of XML.
 */
namespace SydaVan.LL.FileAnalyserObjects {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using SydaVan.LL.Swift;
    using SydaVan.LL.Swift.Fixed;
    using SydaVan.LL.Swift.Fixed.Base;
    
    
    /// <summary>
    ///This is the file defintion data structure
    ///</summary>
    [XmlType(TypeName="input")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable()]
    public class FileDefinitionInput {
        
        /// <summary>
        /// The _name field is used to store the name of
        /// this source or destination file, this name must
        /// corespond to the actual use of the file defintion,
        /// for exampleth this input file (FileDefinitionInput) 
        /// the name of the Inputfile is used by the swift engine
        /// to access the commandlinefilename selected by the user
        ///</summary>
        private string _name;
        
        /// <summary>
        /// This field is used when the file is a file
        /// set a directory of similar files that are
        /// to be processed by one file defintion
        /// </summary>
        private string _quantity;
        
        private string _order;
        
        private string _type;
        
        private string _format;
        
        private string _filepath;
        
        private bool _header_rec;
        
        private string _password;
        
        private string _username;
        
        private string _table;
        
        /// <summary>
        /// Compared against a comma and a tab by inputDelimiterid, and passed to
        /// EnumUtils.ConvertTextEnumTo by ToStringList when the format is Delimited.
        /// </summary>
        private string _seperator;
        
        private string _qualifier;
        
        private bool _qualified;
        
        /// <summary>
        /// Starts as an empty string rather than null, so XmlSerializer writes an empty element for
        /// a new definition instead of leaving the element out.
        /// </summary>
        private string _ODBCconnectionString = "";
        
        /// <summary>
        /// Created with the object so fields can be added at once; Clone depends on this when it
        /// adds copied fields to a fresh instance.
        /// </summary>
        private FileDefinitionFieldCollection _fields = new FileDefinitionFieldCollection();
        
        private DateTime _timestamp;
        
        private string _status;
        
        /// <summary>
        /// Stays Guid.Empty until a caller or the XML assigns a value.
        /// </summary>
        private Guid _guid = Guid.Empty;
        
        /// <summary>
        /// Has no initializer, so Parameters is null on a new instance until it is set or read from
        /// XML.
        /// </summary>
        private ParameterDefinitionCollection _parameters;
        
        private int _OdbcExtractionType;

        /// <summary>
        /// Starts as an empty collection, so XmlTables is not null on a new instance.
        /// </summary>
        private XmlTableDefinitionCollection _xmlTableList = new XmlTableDefinitionCollection();

        /// <summary>
        /// Chooses which key label AddValue uses for the code page entry in ToStringList.
        /// </summary>
        private bool _userDefined = false;

        private bool _allRequired = false;

        private bool _formatChanged = false;

        /// <summary>
        /// Defaults to 1252. This number is what reaches XML, and the Encoding setter falls back to
        /// it when given null.
        /// </summary>
        private int _codePage = 1252;

        /// <summary>
        /// Cache for the Encoding getter, where null means rebuild from _codePage on the next read.
        /// The CodePage setter clears it when the numbers disagree.
        /// </summary>
        private System.Text.Encoding _encoding = null;

        private float _encodingConfidence = 0.0F;

        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        public string quantity {
            get {
                return this._quantity;
            }
            set {
                this._quantity = value;
            }
        }
        
        public string order {
            get {
                return this._order;
            }
            set {
                this._order = value;
            }
        }
        
        public string type {
            get {
                return this._type;
            }
            set {
                this._type = value;
            }
        }
        
        /// <summary>
        /// Must be null or text that Enum.Parse accepts for FileEnums.Format, because ToStringList
        /// parses it and throws ArgumentException otherwise.
        /// </summary>
        public string format {
            get {
                return this._format;
            }
            set {
                this._format = value;
            }
        }
        
        /// <summary>
        /// Once format is set, ToStringList calls ToUpper on this value, so a null path then throws
        /// NullReferenceException.
        /// </summary>
        public string filepath {
            get {
                return this._filepath;
            }
            set {
                this._filepath = value;
            }
        }
        
        /// <summary>
        /// Drives inputStartingRow and the header entry that ToStringList writes for the delimited
        /// and flat formats.
        /// </summary>
        public bool header_rec {
            get {
                return this._header_rec;
            }
            set {
                this._header_rec = value;
            }
        }
        
        public string password {
            get {
                return this._password;
            }
            set {
                this._password = value;
            }
        }
        
        public string username {
            get {
                return this._username;
            }
            set {
                this._username = value;
            }
        }
        
        public string table {
            get {
                return this._table;
            }
            set {
                this._table = value;
            }
        }
        
        public string seperator {
            get {
                return this._seperator;
            }
            set {
                this._seperator = value;
            }
        }
        
        public string qualifier {
            get {
                return this._qualifier;
            }
            set {
                this._qualifier = value;
            }
        }

        public bool qualified {
            get {
                return this._qualified;
            }
            set {
                this._qualified = value;
            }
        }
        
        /// <summary>
        /// Returns the same collection as columns, so assigning a new collection here also changes
        /// what columns returns.
        /// </summary>
        public FileDefinitionFieldCollection fields {
            get {
                return this._fields;
            }
            set {
                this._fields = value;
            }
        }
        
        public DateTime Timestamp {
            get {
                return this._timestamp;
            }
            set {
                this._timestamp = value;
            }
        }
        
        public string Status {
            get {
                return this._status;
            }
            set {
                this._status = value;
            }
        }
        
        public Guid Guid {
            get {
                return this._guid;
            }
            set {
                this._guid = value;
            }
        }
        
        public ParameterDefinitionCollection Parameters {
            get {
                return this._parameters;
            }
            set {
                this._parameters = value;
            }
        }
        
        public int odbcExtractionType {
            get {
                return this._OdbcExtractionType;
            }
            set {
                this._OdbcExtractionType = value;
            }
        }
        
        public string odbcConnectionString {
            get {
                return this._ODBCconnectionString;
            }
            set {
                this._ODBCconnectionString = value;
            }
        }
        
        public XmlTableDefinitionCollection XmlTables {
            get {
                return this._xmlTableList;
            }
            set {
                this._xmlTableList = value;
            }
        }
        
        public bool UserDefined {
            get {
                return this._userDefined;
            }
            set {
                this._userDefined = value;
            }
        }

        /// <summary>
        /// Set by the format wizard's "all required" box.
        /// </summary>
        public bool AllRequired {
            get {
                return this._allRequired;
            }
            set {
                this._allRequired = value;
            }
        }

        /// <summary>
        /// Set by the format wizard when its header choice disagrees with the format.
        /// </summary>
        public bool FormatChanged {
            get {
                return this._formatChanged;
            }
            set {
                this._formatChanged = value;
            }
        }

        public int CodePage {
            get {
                return this._codePage;
            }
            set {
                // A cached Encoding is kept only if it already has the new code page; otherwise it
                // is dropped so the getter rebuilds it. Example: with an encoding cached for 1252,
                // setting 850 clears the cache, and the next Encoding read calls
                // RLineUtilties.CodePage(850).
                if ((_encoding != null) && (_encoding.CodePage != value)) {
                    _encoding = null;
                }
                _codePage = value;
            }
        }

        /// <summary>
        /// Left out of XML, so after deserialization only CodePage is restored and this value is
        /// rebuilt from it on first read.
        /// </summary>
        [XmlIgnore()]
        public System.Text.Encoding Encoding {
            get {
                // Builds lazily from the stored code page and caches the result until CodePage
                // changes to a different number or Encoding is set.
                if (_encoding == null) {      
                    _encoding = RLineUtilties.CodePage(_codePage);
                }
                return _encoding;
            }
            set {
                _encoding = value;
                // A null value resets the code page to the 1252 default, so the next read builds
                // that encoding instead of returning null.
                this._codePage = value == null ? 1252 : value.CodePage;
            }
        }

        /// <summary>
        /// This is the confidence that the encodng that was detected
        /// / Identified is correct. Reported back to the user / soft
        /// layer.
        /// </summary>
        public float EncodingConfidence {
            get {
                return this._encodingConfidence;
            }
            set {
                this._encodingConfidence = value;
            }
        }

        /// <summary>The names under which the definition list reads this definition (not written to XML).</summary>
        [XmlIgnore()]
        public string inputFormat {
            // Returns the raw format text, unparsed, from the same field as format.
            get { return this._format; }
        }

        [XmlIgnore()]
        public bool inputHasQualifier {
            get { return this._qualified; }
        }

        /// <summary>0 for a comma, 1 for a tab, 2 for any other separator.</summary>
        [XmlIgnore()]
        public int inputDelimiterid {
            // Examples: a comma gives 0 and a tab character gives 1, while a pipe, a semicolon or
            // a null separator all give 2.
            get { return this._seperator == "," ? 0 : this._seperator == "\t" ? 1 : 2; }
        }

        /// <summary>The row the data starts on: 1 after a header record, else 0.</summary>
        [XmlIgnore()]
        public int inputStartingRow {
            get { return this._header_rec ? 1 : 0; }
        }

        [XmlIgnore()]
        public FileDefinitionFieldCollection columns {
            get { return this._fields; }
        }

        /// <summary>
        /// Builds a new instance through the public setters and copies each field with
        /// FileDefinitionField.Clone. Parameters and XmlTables are assigned as they stand rather
        /// than rebuilt item by item the way fields are.
        /// </summary>
        public FileDefinitionInput Clone() {
            FileDefinitionInput theInput = new FileDefinitionInput();
            theInput.filepath = this._filepath;
            theInput.header_rec = this._header_rec;
            theInput.order = this._order;
            theInput.type = this._type;
            theInput.UserDefined = this._userDefined;
            theInput.AllRequired = this._allRequired;
            theInput.FormatChanged = this._formatChanged;
            theInput.odbcExtractionType = this._OdbcExtractionType;
            // Encoding is set before CodePage, both from the backing fields and not the getter, so
            // no encoding gets built here. Example: a source with code page 65001 and no cached
            // encoding first gets 1252 from Encoding = null, then CodePage = 65001 restores the
            // number. The reverse order would leave 1252.
            theInput.Encoding = this._encoding;
            theInput.CodePage = this._codePage;
            theInput.EncodingConfidence = this._encodingConfidence;

            theInput.Name = this._name;
            theInput.quantity = this._quantity;
            theInput.format = this._format;
            theInput.password = this._password;
            theInput.username = this._username;
            theInput.table = this._table;
            theInput.seperator = this._seperator;
            theInput.qualifier = this._qualifier;
            theInput.qualified = this._qualified;
            theInput.odbcConnectionString = this._ODBCconnectionString;
            theInput.Timestamp = this._timestamp;
            theInput.Status = this._status;
            theInput.Guid = this._guid;
            theInput.Parameters = this._parameters;
            theInput.XmlTables = this._xmlTableList;
            
            // theInput.fields is the collection made by the field initializer, so Add works
            // without assigning a collection first.
            foreach (FileDefinitionField theField in this._fields) {              
                theInput.fields.Add(FileDefinitionField.Clone(theField));
            }
            
            return theInput;
        }
        
        /// <summary>
        /// Adds exactly one entry whose value is the code page number as text, with only the key
        /// changing. FILE_CODEPAGE is used when the definition is not user defined and
        /// FILE_ENCODING when it is. Example: CodePage 1252 with UserDefined false maps
        /// FILE_CODEPAGE to "1252".
        /// </summary>
        private static void AddValue(Dictionary<string, string> keyValueList, FileDefinitionInput theDefinition) {
            if (theDefinition.UserDefined == false) {
                keyValueList.Add(FileDefinitionInputKeys.FILE_CODEPAGE, theDefinition.CodePage.ToString());                
            } else {
                keyValueList.Add(FileDefinitionInputKeys.FILE_ENCODING, theDefinition.CodePage.ToString());
            }
        }
        
        /// <summary>
        /// This method will return the settings of this
        /// fileDefintion as a Dictionary this is used to display
        /// the definition to the user
        /// </summary>
        public static Dictionary<string,string> ToStringList(FileDefinitionInput theDefinition) {
            Dictionary<string,string> keyValueList = new Dictionary<string,string>();
            // A definition with no format yields an empty list, so filepath and fields are never
            // read in that case.
            if (theDefinition.format == null) {
                return keyValueList;
            }
            // The prefix test ignores case: a path beginning with dBase in any letter case is
            // labelled destination, and any other path is labelled source.
            if (theDefinition.filepath.ToUpper().StartsWith("DBASE") != false) {
                keyValueList.Add(FileDefinitionInputKeys.FILE_SOURCE_OR_DENTINATION, FileDefinitionInputKeys.FILE_DENTINATION);
            } else {
                keyValueList.Add(FileDefinitionInputKeys.FILE_SOURCE_OR_DENTINATION, FileDefinitionInputKeys.FILE_SOURCE);
            }
            // Enum.Parse is case sensitive and throws ArgumentException for text that is neither a
            // member name nor a number. A numeric string outside the defined members falls through
            // to the default case.
            FileEnums.Format theFormat = ((FileEnums.Format)(Enum.Parse(typeof(FileEnums.Format), theDefinition.format)));
            switch (theFormat) {
                case FileEnums.Format.NotDefined:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_NOT_DEFINED);
                    break;
                case FileEnums.Format.TabDelimited:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_DELIMITED_TAB);
                    // AddValue is called only for the tab, CSV, pipe and general delimited
                    // formats, so the other formats get no code page entry.
                    AddValue(keyValueList, theDefinition);
                    keyValueList.Add(FileDefinitionInputKeys.FILE_HEADER_RECORD, theDefinition.header_rec.ToString());
                    break;
                case FileEnums.Format.CSVDelimited:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_DELIMITED_CSV);
                    AddValue(keyValueList, theDefinition);
                    keyValueList.Add(FileDefinitionInputKeys.FILE_HEADER_RECORD, theDefinition.header_rec.ToString());
                    break;
                case FileEnums.Format.PipeDelimited:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_DELIMITED_PIPE);
                    AddValue(keyValueList, theDefinition);
                    keyValueList.Add(FileDefinitionInputKeys.FILE_HEADER_RECORD, theDefinition.header_rec.ToString());
                    break;
                case FileEnums.Format.FlatDelimited:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_DELIMITED_FLAT);
                    keyValueList.Add(FileDefinitionInputKeys.FILE_HEADER_RECORD, theDefinition.header_rec.ToString());
                    break;
                case FileEnums.Format.Delimited:
                    // Only this case lists the separator, converted to text by
                    // EnumUtils.ConvertTextEnumTo.
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_DELIMITED_BASE);
                    keyValueList.Add(FileDefinitionInputKeys.FILE_DELIMITER, EnumUtils.ConvertTextEnumTo(theDefinition.seperator));
                    AddValue(keyValueList, theDefinition);
                    keyValueList.Add(FileDefinitionInputKeys.FILE_HEADER_RECORD, theDefinition.header_rec.ToString());
                    break;
                // Fixed-width files are shown with the not-defined label but still list the header
                // setting.
                case FileEnums.Format.FlatFixed:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_NOT_DEFINED);
                    keyValueList.Add(FileDefinitionInputKeys.FILE_HEADER_RECORD, theDefinition.header_rec.ToString());
                    break;
                // The SQL and MySQL formats list only the format label, with no header, delimiter
                // or code page entry.
                case FileEnums.Format.SQL:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_SQL);
                    break;
                case FileEnums.Format.MySQL:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_MySQL);
                    break;
                case FileEnums.Format.XLS:
                case FileEnums.Format.DBF:
                case FileEnums.Format.IBM:
                case FileEnums.Format.ICL:
                case FileEnums.Format.Foxpro:
                case FileEnums.Format.Oracle:
                case FileEnums.Format.Paradox:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_NOT_DEFINED);
                    break;
                default:
                    keyValueList.Add(FileDefinitionInputKeys.FILE_FORMAT, FileDefinitionInputKeys.FILE_FORMAT_NOT_DEFINED);
                    break;
            }

            // Dictionary keys must be unique, so this empty key can be added only once per list.
            // The field keys that follow are the counts 1, 2, 3 in order.
            keyValueList.Add("", "");
            keyValueList.Add(FileDefinitionInputKeys.FILE_PATH, theDefinition.filepath);
            int count = 0;
            foreach (FileDefinitionField theField in theDefinition.fields) {
                count++;
                // Example: the third field gets key "3", and its value is "Field: ", then its
                // address name after StrUtil.ModifyString with 3 and a space, then its type name.
                keyValueList.Add(count.ToString(), ("Field: " + StrUtil.ModifyString(StrUtil.ToString(FileDefinitionField.addrName(theField)), 3, ' ') 
                                + FileDefinitionField.typeName(theField)));
            }
            return keyValueList;
        }
        
        /// <summary>
        /// This method will populate the fields of a 
        /// FileDefinintionInput object from a XML file
        /// </summary>
        public static FileDefinitionInput FromXmlFile(string filename) {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInput));
            // FileMode.Open with read access means a missing file throws FileNotFoundException,
            // and the file is never created or changed.
            System.IO.FileStream fileStream = System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            // Deserialize throws InvalidOperationException when the file content is not a
            // serialized definition.
            FileDefinitionInput feilds = ((FileDefinitionInput)(serializer.Deserialize(fileStream)));
            fileStream.Close();
            return feilds;
        }
        
        /// <summary>
        /// This method will populate a FileDefinitionInput
        /// from a string representing the XML Memento
        /// </summary>
        public static FileDefinitionInput FromXmlString(string xmlString) {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInput));
            // The string is read as text, so the encoding named in its XML declaration is not
            // applied.
            System.IO.StringReader memStream = new System.IO.StringReader(xmlString);
            // Malformed or mismatched XML makes Deserialize throw InvalidOperationException
            // instead of returning null.
            return (FileDefinitionInput)serializer.Deserialize(memStream);
        }
        
        /// <summary>
        /// This method will generate a xml string 
        /// representing a fully described File defintion
        /// </summary>
        public static String ToXmlString(FileDefinitionInput theDefinition) {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInput));
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            // StringWriter reports UTF-16, so the XML declaration in the returned text names
            // utf-16 whatever CodePage holds.
            serializer.Serialize(stringWriter, theDefinition);
            return stringWriter.ToString();
        }

        ///<summary>
        /// This method will create an XML stream for a 
        /// file defintion as above but it will take the
        /// file's path as an argument.
        /// </summary>
        public static void ToXmlFile(FileDefinitionInput theDefinition, string filePath) {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInput));
            // A StreamWriter given only a path creates the file or overwrites an existing one, and
            // writes UTF-8.
            System.IO.TextWriter textWriter = new System.IO.StreamWriter(filePath);
            serializer.Serialize(textWriter, theDefinition);
            textWriter.Close();
        }
        
        /// <summary>
        /// This will represent an object as an XML fragment and
        /// associate it with the textwriter 
        /// </summary>
        public static void ToTextWriter(FileDefinitionInput theDefinition, System.IO.TextWriter textWriter) {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInput));
            // The writer is neither flushed nor closed here; the caller owns it and decides when
            // to flush and close it.
            serializer.Serialize(textWriter, theDefinition);
        }
        
        /// <summary>
        /// This method will output a fragment of XML
        /// that represents a FileInputDefinition which
        /// may then be inserted into larger XML files
        /// </summary>
        public static void ToXmlWriter(FileDefinitionInput theDefinition, System.Xml.XmlWriter xmlWriter) {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInput));
            // Writes the definition at the writer's current position and leaves the writer open,
            // so the caller can go on writing the enclosing document.
            serializer.Serialize(xmlWriter, theDefinition);
        }
    }
}
