/*
 * Serializable description of one field, written by XmlSerializer as a "field" element. No element
 * attributes are set, so each public property maps to an XML element of the same name; renaming
 * name, originalName, len, Headerlen or Datalen changes the XML format.
 */
using System;
using System.Xml.Serialization;


namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [XmlType(TypeName = "field")]
    public class FileDefinitionField
    {
        private string _inputName;
        private string _originalname;
        private int _len;
        private int _headerLen;
        private int _dataLen;

        /// <summary>
        /// Backed by _inputName, not by a field named after the property.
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

        public int len
        {
            get { return _len; }
            set { _len = value; }
        }

        public int Headerlen
        {
            get { return _headerLen; }
            set { _headerLen = value; }
        }

        public int Datalen
        {
            get { return _dataLen; }
            set { _dataLen = value; }
        }
    }

}
