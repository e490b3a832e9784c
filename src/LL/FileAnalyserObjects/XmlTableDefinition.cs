/*
 * Pairs an XML table name with an Include flag, written as an XmlTable element; Include starts
 * false, so a table is left out unless set.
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
            get { return m_name; }
            set { m_name = value; }
        }

        public bool Include
        {
            get { return m_include; }
            set { m_include = value; }
        }
    }
}
