/*
 * Settings for pulling data through ODBC: server, database, credentials, timeout, record count,
 * extraction type and criteria, data source type, parameters, XML tables and a connection string.
 * All are plain properties with no checks. The XML root element name is "dllfilesroot", the same
 * one InputFile uses.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [XmlRoot(ElementName = "dllfilesroot")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ODBCDefinition
    {
        public string FileFormat { get; set; }

        public string Filepath { get; set; }

        public int Timeout { get; set; }

        public int RecordCount { get; set; }

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public ODBCExtractionType ExtractType { get; set; }

        public string ExtractionCriteria { get; set; }

        public ODBCDataType DataSourceType { get; set; }

        public ParameterDefinitionCollection Parameters { get; set; }

        public XmlTableDefinitionCollection XmlTables { get; set; }

        public string ConnectionString { get; set; }
    }
}
