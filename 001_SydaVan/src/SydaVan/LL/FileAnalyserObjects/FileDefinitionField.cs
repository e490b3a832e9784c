/*
 * Describes one field of an input file definition: its name, original name and three lengths.
 * XmlSerializer writes it under the element name "field".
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
        /// The lower-case property names become the XML element names that are written and read, so
        /// renaming them changes the file format.
        /// </summary>
        public string name
        {
            get;
            set;
        }

        public string originalName
        {
            get;
            set;
        }


        public int len
        {
            get;
            set;
        }


        public int Headerlen
        {
            get;
            set;
        }


        public int Datalen
        {
            get;
            set;
        }

    }
}
