/*
 * Describes a database source (server, database, credentials, file path, timeout, extraction type
 * and criteria) plus lists of parameters and XML tables, all as get/set properties that
 * XmlSerializer can round-trip. The one computed member is ConnectionString, which builds a
 * provider-specific string from the other fields the first time it is read and then keeps
 * returning that stored text. ParameterDefinitionCollection puts a typed indexer and Add on top of
 * CollectionBase for the parameter list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Xml.Serialization;
using static SydaVan.LL.Swift.Fixed.FileEnums;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [XmlRoot(ElementName = "dllfilesroot")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ODBCDefinition
    {
        private string m_fileformat;
        private int m_recordcount;
        private string m_filepath;
        private string m_servername = "";
        private string m_databasename = "";
        private string m_username = "";
        private string m_password = "";
        /// <summary>
        /// By default a new definition targets SQL Server and extracts a whole table.
        /// </summary>
        private ODBCDataType m_datatype = ODBCDataType.SQL;
        private ODBCExtractionType m_extractionType = ODBCExtractionType.Table;
        private string m_extractionCriteria;
        /// <summary>
        /// The empty string means the connection string has not been built yet; ConnectionString
        /// fills it in on the first read.
        /// </summary>
        private string m_connectionstring = "";
        /// <summary>
        /// Created up front so callers and XmlSerializer can add parameters without a null check.
        /// </summary>
        private ParameterDefinitionCollection m_parametersList = new ParameterDefinitionCollection();

        private XmlTableDefinitionCollection m_xmlTableList = new XmlTableDefinitionCollection();
        /// <summary>
        /// Goes into the SQL Server string only; the SQLite and MySQL strings leave it out.
        /// </summary>
        private int m_timeout = 15;

        public ODBCDefinition()
        {
        }

        public string FileFormat
        {
            get { return m_fileformat; }
            set { m_fileformat = value; }
        }

        public string Filepath
        {
            get { return m_filepath; }
            set { m_filepath = value; }
        }

        public int Timeout
        {
            get { return m_timeout; }
            set { m_timeout = value; }
        }

        public int RecordCount
        {
            get { return m_recordcount; }
            set { m_recordcount = value; }
        }

        public string ServerName
        {
            get { return m_servername; }
            set { m_servername = value; }
        }

        public string DatabaseName
        {
            get { return m_databasename; }
            set { m_databasename = value; }
        }

        public string Username
        {
            get { return m_username; }
            set { m_username = value; }
        }

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public ODBCExtractionType ExtractType
        {
            get { return m_extractionType; }
            set { m_extractionType = value; }
        }

        public string ExtractionCriteria
        {
            get { return m_extractionCriteria; }
            set { m_extractionCriteria = value; }
        }

        public ODBCDataType DataSourceType
        {
            get { return m_datatype; }
            set { m_datatype = value; }
        }

        public ParameterDefinitionCollection Parameters
        {
            get { return m_parametersList; }
            set { m_parametersList = value; }
        }

        public XmlTableDefinitionCollection XmlTables
        {
            get { return m_xmlTableList; }
            set { m_xmlTableList = value; }
        }

        /// <summary>
        /// Once the first read has built the string, later changes to server, database, user,
        /// password, path or timeout have no effect until the setter puts back an empty string.
        /// Setting null makes the getter return null, because null does not equal the empty string.
        /// Serializing reads this getter, so the built text is saved and then restored through the
        /// setter on load.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (!(m_connectionstring == ""))
                    return m_connectionstring;

                ODBCDataType dataType = DataSourceType;

                switch (dataType)
                {
                    // An empty username selects Windows integrated security; e.g. server db1,
                    // database Sales and the default timeout give
                    // server=db1;database=Sales;Integrated Security=SSPI;Connection Timeout=15.
                    case ODBCDataType.SQL:
                        if (m_username == "")
                            m_connectionstring =
                                $"server={m_servername};database={m_databasename};Integrated Security=SSPI;Connection Timeout={m_timeout}";
                        else
                            m_connectionstring =
                                $"server={m_servername};database={m_databasename};uid={m_username};pwd={m_password};Connection Timeout={m_timeout}";

                        break;

                    // Built from Filepath alone; server, database and credentials play no part.
                    case ODBCDataType.SQLite:
                        m_connectionstring =
                            $"Data Source={Filepath};failifmissing=True;locking_mode=NORMAL;synchronous=OFF;journal mode=MEMORY;journal_size_limit=-1;binary_guid=False;flags=0;default flags=0;connection lifetime=0";
                        break;

                    case ODBCDataType.MySQL:
                        m_connectionstring =
                            $"server={m_servername};user={m_username};pwd={m_password};database={m_databasename};";
                        break;
                }

                // A data type with no case here leaves the field empty, so the empty string is
                // returned and the next read tries again.
                return m_connectionstring;
            }
            set { m_connectionstring = value; }
        }
    }

    #region Parameters Collection

    [Serializable]
    [TypeConverter(typeof(ParameterDefinitionCollection))]
    [Browsable(true)]
    public class ParameterDefinitionCollection : CollectionBase
    {
        /// <summary>
        /// Casts each stored object back to ParameterDefinition; this typed indexer plus Add lets
        /// XmlSerializer treat the collection as a list of Parameter elements.
        /// </summary>
        public ParameterDefinition this[int index]
        {
            get { return (ParameterDefinition)InnerList[index]; }
            set { InnerList[index] = (ParameterDefinition)value; }
        }

        /// <summary>
        /// Returns the zero-based index of the new item and accepts duplicates and null.
        /// </summary>
        public int Add(ParameterDefinition parameterDefinition)
        {
            return InnerList.Add(parameterDefinition);
        }
    }

    #endregion
}
