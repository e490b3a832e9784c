/*
 * Stores the settings for one data input (file path and layout, separator and qualifier, header
 * flag, username, password and table, ODBC options, field list and text encoding) and moves them
 * to and from XML with XmlSerializer. The public read/write properties are what the serializer
 * writes, so their names become the XML element names and renaming one breaks previously saved
 * definitions. Encoding is left out of the XML and is rebuilt on demand from CodePage. Clone
 * copies a definition with its own field list, ToStringList flattens it into key/value pairs
 * chosen by format, and the static To/From methods each build a fresh serializer and differ only
 * in their source or target.
 */
using SydaVan.LL.dataEntities;
using SydaVan.LL.Swift.Fixed;
using System.Collections.Generic;
using System.Xml.Serialization;
using SydaVan.LL.Swift.Util;
using System.Text;
using System;

namespace SydaVan.LL.FileAnalyserObjects
{
    /// <summary>
    /// The XmlType attribute names the serialized type "input", and the TypeConverter lets a
    /// property grid expand an instance into its properties.
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "input")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class FileDefinitionInput
    {

        #region variables

        private string _name;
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
        /// Starts as an empty string rather than null, so a new instance reports an empty
        /// connection string until one is assigned.
        /// </summary>
        private string _ODBCconnectionString = "";
        private string _seperator;
        private string _qualifier;
        private bool _qualified;
        /// <summary>
        /// Created with the instance so that Clone and ToStringList, which both enumerate it, find
        /// a collection even when no fields have been added.
        /// </summary>
        private FileDefinitionFieldCollection _fields = new FileDefinitionFieldCollection();
        private DateTime _timestamp;
        private string _status;
        private Guid _guid;
        /// <summary>
        /// XmlTables also starts as an empty collection, whereas _parameters below stays null until
        /// it is assigned.
        /// </summary>
        private XmlTableDefinitionCollection _xmlTableList = new XmlTableDefinitionCollection();
        private ParameterDefinitionCollection _parameters;
        private int _OdbcExtractionType;
        private bool _userDefined;
        /// <summary>
        /// Default code page used until CodePage or Encoding is set; the Encoding setter also falls
        /// back to this value when given null.
        /// </summary>
        private int _codePage = 1252;
        /// <summary>
        /// Cache for the Encoding getter; it is not serialized, so after deserialization it is null
        /// and is recreated from _codePage on first read.
        /// </summary>
        private Encoding _encoding;
        private float _encodingConfidence;
        #endregion

        #region properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        public string quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
        public string order
        {
            get { return _order; }
            set { _order = value; }
        }

        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string format
        {
            get { return _format; }
            set { _format = value; }
        }

        public string filepath
        {
            get { return _filepath; }
            set { _filepath = value; }
        }

        public bool header_rec
        {
            get { return _header_rec; }
            set { _header_rec = value; }
        }

        public string password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string username
        {
            get { return _username; }
            set { _username = value; }
        }

        public string table
        {
            get { return _table; }
            set { _table = value; }
        }

        public string seperator
        {
            get { return _seperator; }
            set { _seperator = value; }
        }

        public string qualifier
        {
            get { return _qualifier; }
            set { _qualifier = value; }
        }

        public bool qualified
        {
            get { return _qualified; }
            set { _qualified = value; }
        }

        public FileDefinitionFieldCollection fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public ParameterDefinitionCollection Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        public int odbcExtractionType
        {
            get { return _OdbcExtractionType; }
            set { _OdbcExtractionType = value; }
        }

        public string odbcConnectionString
        {
            get { return _ODBCconnectionString; }
            set { _ODBCconnectionString = value; }
        }
        public XmlTableDefinitionCollection XmlTables
        {
            get { return _xmlTableList; }
            set { _xmlTableList = value; }
        }
        public bool UserDefined
        {
            get { return _userDefined; }
            set { _userDefined = value; }
        }

        public int CodePage
        {
            get { return _codePage; }
            set
            {
                // Drops the cached encoding only when the new page differs, so the next Encoding
                // read rebuilds it; setting the same page keeps the existing instance.
                if (_encoding != null && _encoding.CodePage != value)
                    _encoding = null;

                _codePage = value;
            }
        }

        /// <summary>
        /// Only CodePage is written to XML; this property is rebuilt from it, so both must describe
        /// the same page.
        /// </summary>
        [XmlIgnore]
        public Encoding Encoding
        {
            get
            {
                // Encoding.GetEncoding throws when _codePage names no supported code page, so an
                // invalid CodePage value surfaces here on read rather than in its setter.
                if (_encoding == null)
                    _encoding = Encoding.GetEncoding(_codePage);

               return _encoding;
            }
            set
            {
                _encoding = value;

                // Keeps _codePage in step with the assigned encoding; assigning null resets it to
                // 1252, and the getter then creates a 1252 encoding.
                if (value == null)
                    _codePage = 1252;
                else
                    _codePage = value.CodePage;
            }
        }

        public float EncodingConfidence
        {
            get { return _encodingConfidence; }
            set { _encodingConfidence = value; }
        }

        #endregion

        #region constructors

        public FileDefinitionInput()
        {
        }

        /// <summary>
        /// Copies every scalar setting and builds new FileDefinitionField objects, so adding or
        /// removing fields on the clone leaves the source untouched; each field copy carries only
        /// its name, order, start, length and type.
        /// </summary>
        public FileDefinitionInput Clone()
        {
            FileDefinitionInput new_input_clone = new FileDefinitionInput();
            new_input_clone.Name = _name;
            new_input_clone.quantity = _quantity;
            new_input_clone.order = _order;
            new_input_clone.type = _type;
            new_input_clone.format = _format;
            new_input_clone.filepath = _filepath;
            new_input_clone.header_rec = _header_rec;
            new_input_clone.password = _password;
            new_input_clone.username = _username;
            new_input_clone.table = _table;
            new_input_clone.seperator = _seperator;
            new_input_clone.qualifier = _qualifier;
            new_input_clone.qualified = _qualified;
            foreach (FileDefinitionField theField in fields)
            {
                FileDefinitionField new_field_clone = new FileDefinitionField();
                new_field_clone.name = theField.name;
                new_field_clone.order = theField.order;
                new_field_clone.start = theField.start;
                new_field_clone.length = theField.length;
                new_field_clone.type = theField.type;
                new_input_clone.fields.Add(new_field_clone);
            }
            new_input_clone.Timestamp = _timestamp;
            new_input_clone.Status = _status;
            new_input_clone.Guid = _guid;
            // Parameters and XmlTables are assigned by reference, so the clone and the source
            // share those collections and changes to their contents show in both.
            new_input_clone.Parameters = _parameters;
            new_input_clone.odbcExtractionType = _OdbcExtractionType;
            new_input_clone.odbcConnectionString = _ODBCconnectionString;
            new_input_clone.XmlTables = _xmlTableList;
            new_input_clone.UserDefined = _userDefined;
            new_input_clone.EncodingConfidence = _encodingConfidence;
            // Encoding must be set before CodePage, because a null _encoding resets the clone's
            // page to 1252 and the next line restores it. For a source with CodePage 65001 whose
            // Encoding was never read, this step gives 1252 and the next gives 65001 with no
            // cached encoding; the other order would leave 1252.
            new_input_clone.Encoding = _encoding;
            new_input_clone.CodePage = _codePage;

            return new_input_clone;
        }
        #endregion

        /// <summary>
        /// Adds one entry whose value is the qualifier, keyed "codepage" when qualified is true and
        /// "encoding" otherwise; Dictionary.Add throws if that key is already present.
        /// </summary>
        private static void insertKVPair(Dictionary<string, string> theList, FileDefinitionInput theDefinition)
        {
            if (theDefinition.qualified)
                theList.Add("codepage", theDefinition.qualifier);
            else
                theList.Add("encoding", theDefinition.qualifier);
        }

        /// <summary>
        /// Returns an empty dictionary when type is null. Otherwise it adds the name and
        /// EncodingConfidence, then the entries for the format, then a blank separator entry, a
        /// "field_definitions_start" marker and one entry per field.
        /// </summary>
        public static Dictionary<string, string> ToStringList(FileDefinitionInput theDefinition)
        {
            Dictionary<string, string> theList = new Dictionary<string, string>();
            string theFormat = theDefinition.type;
            if (theFormat != null)
            {
                // Name must be non-null whenever type is set, since ToString is called on it.
                theList.Add("definition_name", theDefinition.Name.ToString());
                theList.Add("definition_progress_level", theDefinition.EncodingConfidence.ToString());
                // Enum.Parse is case-sensitive here and throws ArgumentException when type is
                // neither a FileEnums.Format member name nor a number.
                FileEnums.Format enumFormat = (FileEnums.Format)Enum.Parse(typeof(FileEnums.Format), theDefinition.type);
                switch (enumFormat)
                {
                    case FileEnums.Format.NotDefined:
                        theList.Add("information_source_value", "not_defined");    
                        break;
                    case FileEnums.Format.TabDelimited:
                        theList.Add("information_source_value", "tab_delimited");
                        insertKVPair(theList, theDefinition);
                        theList.Add("has_header_record", theDefinition.header_rec.ToString());
                        break;
                    case FileEnums.Format.CSVDelimited:
                        theList.Add("information_source_value", "csv_delimited");
                        insertKVPair(theList, theDefinition);
                        theList.Add("has_header_record", theDefinition.header_rec.ToString());
                        break;
                    case FileEnums.Format.PipeDelimited:
                        theList.Add("information_source_value", "pipe_delimited");
                        insertKVPair(theList, theDefinition);
                        theList.Add("has_header_record", theDefinition.header_rec.ToString());
                        break;
                    case FileEnums.Format.FlatDelimited:
                        theList.Add("information_source_value", "flat_delimited");
                        theList.Add("has_header_record", theDefinition.header_rec.ToString());
                        break;
                    // Delimited is the only case that also writes the separator, since its
                    // character is not implied by the format.
                    case FileEnums.Format.Delimited:
                        theList.Add("information_source_value", "unknown_delimiter");
                        theList.Add("seperator", theDefinition.seperator);
                        insertKVPair(theList, theDefinition);
                        theList.Add("has_header_record", theDefinition.header_rec.ToString());
                        break;
                    case FileEnums.Format.FlatFixed:
                        theList.Add("information_source_value", "not_defined");
                        theList.Add("has_header_record", theDefinition.header_rec.ToString());
                        break;
                    // The database formats add only the source value, with no header or encoding
                    // entries.
                    case FileEnums.Format.SQL:
                        theList.Add("information_source_value", "sql");
                        break;
                    case FileEnums.Format.MySQL:
                        theList.Add("information_source_value", "mysql");
                        break;
                    case FileEnums.Format.XLS:
                    case FileEnums.Format.DBF:
                    case FileEnums.Format.IBM:
                    case FileEnums.Format.ICL:
                    case FileEnums.Format.Foxpro:
                    case FileEnums.Format.Oracle:
                    case FileEnums.Format.Paradox:
                    default:
                        theList.Add("information_source_value", "not_defined");
                        break;
                }

                // The entry with an empty key and value acts as a blank separator line between the
                // settings and the field list.
                theList.Add("", "");
                theList.Add("field_definitions_start", "");
                int index = 0;
                foreach (FileDefinitionField theRecord in theDefinition.fields)
                {
                    index += 1;
                    // Keys count from 1 in enumeration order, independently of each field's own
                    // order, which is right-aligned to width 3 and followed by a tab and the name.
                    // For example, a first field with order 7 named Amount gives key "1" and value
                    // "  7\tAmount"; orders wider than three digits are not cut.
                    theList.Add(index.ToString(), $"{(theRecord.order).ToString().PadLeft(3)}\t{theRecord.name}");
                }
            }
            return theList;
        }

        /// <summary>
        /// Opens the file read-only; Deserialize throws InvalidOperationException when the XML does
        /// not match this type's serialized shape.
        /// </summary>
        public static FileDefinitionInput FromXmlFile(string filename)
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(FileDefinitionInput));
            System.IO.FileStream fs = System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            FileDefinitionInput check;
            check = (FileDefinitionInput)xs.Deserialize(fs);
            fs.Close();
            return check;
        }
        public static FileDefinitionInput FromXmlString(string xmlString)
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(FileDefinitionInput));
            // The string is read as text, so the encoding named in its XML declaration is not
            // applied.
            System.IO.StringReader ms = new System.IO.StringReader(xmlString);
            return (FileDefinitionInput)xs.Deserialize(ms);
        }

        /// <summary>
        /// StringWriter reports UTF-16, so the XML declaration in the returned string names utf-16.
        /// </summary>
        public static string ToXmlString(FileDefinitionInput theDefinition)
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(FileDefinitionInput));
            System.IO.StringWriter sw = new System.IO.StringWriter();
            xs.Serialize(sw, theDefinition);
            return sw.ToString();
        }
        /// <summary>
        /// File.CreateText creates the file or overwrites an existing one and writes UTF-8 text.
        /// </summary>
        public static void ToXmlFile(FileDefinitionInput theDefinition, string filePath)
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(FileDefinitionInput));
            System.IO.TextWriter txtWriter = System.IO.File.CreateText(filePath);
            xs.Serialize(txtWriter, theDefinition);
            txtWriter.Close();
        }

        /// <summary>
        /// The writer is left open and is not flushed here; the caller owns it and must flush or
        /// close it.
        /// </summary>
        public static void ToTextWriter(FileDefinitionInput theDefinition, System.IO.TextWriter textWriter)
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(FileDefinitionInput));
            xs.Serialize(textWriter, theDefinition);
        }

        public static void ToXmlWriter(FileDefinitionInput theDefinition, System.Xml.XmlWriter xmlWriter)
        {
            // The caller's XmlWriter settings control the output, and the writer stays open
            // afterwards.
            new System.Xml.Serialization.XmlSerializer(typeof(FileDefinitionInput)).Serialize(xmlWriter, theDefinition);
        }
    }
}
