using System;
using System.Xml.Serialization;

namespace SydaVan.LL.FileAnalyserObjects
{
    /// <summary>
    /// Serialised as an XML "field" element; public property names give the element names, so
    /// renaming a property changes the XML.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "field")]
    public class FileDefinitionField
    {
        string _inputName;
        string _originalname;
        int _len;
        int _headerLen;
        int _dataLen;

        /// <summary>
        /// The lower-case name is used as the XML element name as it stands.
        /// </summary>
        public string name
        {
            get { return _inputName; }
            set { _inputName = value; }
        }

        public string originalName
        {
            get { return _originalname; }
            set { _originalname = value; }
        }

        /// <summary>
        /// Length is written as the "len" element, so the XML name stays fixed even if the property
        /// is renamed.
        /// </summary>
        [XmlElement("len")]
        public int Length
        {
            get
            {
                return _len;
            }
            set
            {
                _len = value;
            }
        }

        public int Headerlen
        {
            get
            {
                return _headerLen;
            }
            set
            {
                _headerLen = value;
            }
        }

        public int Datalen
        {
            get
            {
                return _dataLen;
            }
            set
            {
                _dataLen = value;
            }
        }

        /// <summary>The column of the source this field is read from, its header text.</summary>
        [XmlIgnore]
        public string inputsourcecolumn
        {
            get { return _originalname; }
        }

        /// <summary>A copy of the field.</summary>
        public static FileDefinitionField Clone(FileDefinitionField field)
        {
            return (FileDefinitionField)field.MemberwiseClone();
        }

        /// <summary>The name the field is shown and mapped under.</summary>
        public static string addrName(FileDefinitionField field)
        {
            return field.name;
        }

        /// <summary>A definition's fields are text of their length, for example "Text(30)".</summary>
        public static string typeName(FileDefinitionField field)
        {
            return "Text(" + field.Length + ")";
        }
    }
}
