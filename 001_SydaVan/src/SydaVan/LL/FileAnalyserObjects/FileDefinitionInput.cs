/*
 * Describes one data input: its name, type and format, and where the data comes from, either a
 * file path or an ODBC connection with credentials, table and extraction type. It also holds how
 * the text is split (separator, qualifier, header record), its fields, parameters and XML tables,
 * and the encoding found for it. XmlSerializer writes it under the element name "input", and the
 * expandable converter lets a property grid show it as a node.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [XmlType(TypeName = "input")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FileDefinitionInput
    {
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
        private string _seperator;
        private string _qualifier;
        private bool _qualified;
        private DateTime _timestamp;
        private string _status;
        private Guid _guid;
        private ParameterDefinitionCollection _parameters;
        private int _OdbcExtractionType;
        private string _ODBCconnectionString;
        private FileDefinitionFieldCollection _fields;
        private XmlTableDefinitionCollection _xmlTableList;
        private bool _userDefined;
        private int _codePage;
        private Encoding _encoding;
        private float _encodingConfidence;

        public string Name
        {
            get;
            set;
        }


        /// <summary>
        /// Kept as a string, so no numeric check is made here.
        /// </summary>
        public string quantity
        {
            get;
            set;
        }


        public string order
        {
            get;
            set;
        }


        public string type
        {
            get;
            set;
        }


        public string format
        {
            get;
            set;
        }


        public string filepath
        {
            get;
            set;
        }


        public bool header_rec
        {
            get;
            set;
        }


        public string password
        {
            get;
            set;
        }


        public string username
        {
            get;
            set;
        }


        public string table
        {
            get;
            set;
        }

        /// <summary>
        /// Separator and qualifier are free strings stored as given; their length is not checked.
        /// </summary>
        public string seperator
        {
            get;
            set;
        }


        public string qualifier
        {
            get;
            set;
        }


        public bool qualified
        {
            get;
            set;
        }

        /// <summary>
        /// A CollectionBase list that nothing here creates, so it is null until assigned.
        /// </summary>
        public FileDefinitionFieldCollection fields
        {
            get;
            set;
        }

        /// <summary>
        /// A copy of the definition; the field collection is shared with the original.
        /// </summary>
        public FileDefinitionInput Clone()
        {
            // MemberwiseClone copies every field as it stands, so Parameters, XmlTables and
            // Encoding are also the same objects in both copies. Assigning a new string, number or
            // Guid to one copy does not affect the other.
            return (FileDefinitionInput)MemberwiseClone();
        }


        public DateTime Timestamp
        {
            get;
            set;
        }


        public string Status
        {
            get;
            set;
        }


        public Guid Guid
        {
            get;
            set;
        }


        public ParameterDefinitionCollection Parameters
        {
            get;
            set;
        }

        public int odbcExtractionType
        {
            get;
            set;
        }

        public string odbcConnectionString
        {
            get;
            set;
        }


        public XmlTableDefinitionCollection XmlTables
        {
            get;
            set;
        }

        public bool UserDefined
        {
            get;
            set;
        }

        public int CodePage
        {
            get;
            set;
        }

        /// <summary>
        /// Left out of the XML, so after a load this is null until set again. CodePage, a plain
        /// int, is written to the XML.
        /// </summary>
        [XmlIgnore]
        public Encoding Encoding
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as given; its range is not checked here.
        /// </summary>
        public float EncodingConfidence
        {
            get;
            set;
        }
    }
}
