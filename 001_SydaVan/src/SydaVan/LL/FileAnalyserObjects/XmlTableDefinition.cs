/*
 * Names one table of an XML input and records whether to include it. It is written to XML as an
 * "XmlTable" element.
 */
using System;
using System.Xml.Serialization;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [XmlType(TypeName = "XmlTable")]
    public class XmlTableDefinition
    {
        private string m_name;
        private bool m_include;

        public string TableName
        {
            get;
            set;
        }

        public bool Include
        {
            get;
            set;
        }

    }
}
