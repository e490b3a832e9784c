/*
 * Holds the settings for pulling data from a database (server, database, credentials, source type,
 * extraction command or table, timeout, query parameters and mapped XML tables), plus the
 * collection and item types for those parameters and tables. Each property carries category and
 * description attributes for a property grid. Public parameterless constructors, read-write
 * properties, and typed collections with an Add method and an indexer let XmlSerializer write the
 * whole definition to XML and read it back. ConnectionString ties the other settings together:
 * unless a string was set explicitly, its getter builds one on first read from DataSourceType,
 * server, database, credentials and Timeout, then keeps it.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Data.SQLite;
using MySql.Data.MySqlClient;
using SydaVan.LL.Misc;
using System.ComponentModel;
using System.Collections;

namespace SydaVan.LL.FileAnalyserObjects
{
    /// <summary>
    /// The definition object that holds ODBC DataBase settings.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "dllfilesroot")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ODBCDefinition
    {
        /// <summary>
        /// Format, record count and path have no initializer, so FileFormat and Filepath start as
        /// null and RecordCount as 0.
        /// </summary>
        private String m_fileformat;
        private int m_recordcount;
        private String m_filepath;

        #region Private Implementation

        /// <summary>
        /// Server, database and credentials start as empty strings; while Username is still empty,
        /// the SQL branch of ConnectionString chooses Integrated Security.
        /// </summary>
        private string m_servername = "";
        private string m_databasename = "";
        private string m_username = "";
        private string m_password = "";
        /// <summary>
        /// SQL is the default source type, so an untouched definition builds the SQL Server ODBC
        /// driver string.
        /// </summary>
        private ODBCDataType m_datatype = ODBCDataType.SQL;
        private ODBCExtractionType m_extractionType = ODBCExtractionType.Table;
        /// <summary>
        /// Null until set; nothing in this class reads it, so it is only carried as a setting.
        /// </summary>
        private String m_extractionCriteria;
        /// <summary>
        /// Cache behind ConnectionString: an empty value means build on the next read, and any
        /// other value is returned as it is.
        /// </summary>
        private string m_connectionstring = "";
        private ParameterDefinitionCollection m_parametersList = new ParameterDefinitionCollection();
        private XmlTableDefinitionCollection m_xmlTableList = new XmlTableDefinitionCollection();
        /// <summary>
        /// Defaults to 15; only the SQL branch of ConnectionString writes it into the string, as
        /// Connect Timeout.
        /// </summary>
        private int m_timeout = 15;
        #endregion Implementation

        /// <summary>
        /// Provides an initialized parameter instance.
        /// </summary>
        public ODBCDefinition() { }

        /// <summary>
        /// The format of the file being imported.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Format"),
        Description("The format of the data being imported.")]
        public string FileFormat { get { return m_fileformat; } set { m_fileformat = value; } }

        /// <summary>
        /// The path of the file being imported.
        /// </summary>
        [Browsable(false)]
        public string Filepath { get { return m_filepath; } set { m_filepath = value; } }

        /// <summary>
        /// The timeout of the connection to the data source.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Extraction"),
        Description("The timeout in the ODBC DriverManager for this ODBC connection.")]
        public int Timeout
        {
            get { return m_timeout; }
            set { m_timeout = value; }
        }

        /// <summary>
        /// The count of records to be extracted.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Extraction"),
        Description("The count of lines to read from the source file.")]
        public int RecordCount { get { return m_recordcount; } set { m_recordcount = value; } }

        /// <summary>
        /// The name of the server containing the data.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Source"),
        Description("The name of the server or IP Address.")]
        public string ServerName { get { return m_servername; } set { m_servername = value; } }

        /// <summary>
        /// The database name containing the tables or views.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Source"),
        Description("The name of the database or catalog to connect to.")]
        public string DatabaseName { get { return m_databasename; } set { m_databasename = value; } }

        /// <summary>
        /// The username used to connect to the server and database.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Source"),
        Description("The username on the data source to use.")]
        public string Username { get { return m_username; } set { m_username = value; } }

        /// <summary>
        /// The password to gain permission to the server and database.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Source"),
        Description("The password of the user specified in the Username property.")]
        public string Password { get { return m_password; } set { m_password = value; } }

        /// <summary>
        /// The definition of how to extract the data.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Extraction"),
        Description("The criteria used to extract the data."),
        TypeConverter(typeof(EnumExtractionTypeConverter))]
        public ODBCExtractionType ExtractType { get { return m_extractionType; } set { m_extractionType = value; } }

        /// <summary>
        /// The definition of how to extract the data.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Extraction"),
        Description("The command, table, or stored procedure used to extract the data."),
        Editor("System.Windows.Forms.Design.MultilineStringEditor, System.Design", 
               typeof(System.Drawing.Design.UITypeEditor))]
        public string ExtractionCriteria { get { return m_extractionCriteria; } set { m_extractionCriteria = value; } }

        /// <summary>
        /// The definition of the data source to be queried.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Source"),
        Description("The type of database or data source to connect to."),
        TypeConverter(typeof(EnumODBCDataSourceTypeConverter))]
        public ODBCDataType DataSourceType { get { return m_datatype; } set { m_datatype = value; } }

        /// <summary>
        /// The collection of paramters used in parameterized queries.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Command Parameters"),
        Description("Collection of parameters used in parameterized queries."),
        Editor(typeof(ParameterDefinitionCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ParameterDefinitionCollection Parameters
        {
            // Returns the live collection, so edits made through it change this definition; the
            // setter replaces the whole collection.
            get { return m_parametersList; }
            set { m_parametersList = value; }
        }

        /// <summary>
        /// The mamped tables from the XML document.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Tables"),
        Description("The mapped tables from the XML document."),
        Editor(typeof(XmlTableDefinitionCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public XmlTableDefinitionCollection XmlTables
        {
            get { return m_xmlTableList; }
            set { m_xmlTableList = value; }
        }
        #region sql connection objects
        /// <summary>
        /// The connection string built from server and database name
        /// if the user has not entered a custom connection string
        /// already.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Data Source"),
        Description(@"The custom connection string or the one build from the Server and DatabaseName properties."),
        TypeConverter(typeof(EmptyStringExpandableObjectConverter)),
        Editor("System.Windows.Forms.Design.MultilineStringEditor, System.Design", 
               typeof(System.Drawing.Design.UITypeEditor))]
        public string ConnectionString
        {
            get
            {
                // Only an empty value triggers a build. A built string is kept, so later changes
                // to ServerName, credentials, DataSourceType or Timeout do not show until
                // ConnectionString is set back to an empty string; a null assigned through the
                // setter is returned as null.
                if (m_connectionstring == "")
                {
                    switch (this.DataSourceType)
                    {
                        case ODBCDataType.MySQL:
                            // The placeholders are not in argument order: {1} is the database, {2}
                            // the user and {3} the password. With server db1, database sales, user
                            // u and password p the result is server=db1;user id=u; password=p;
                            // database=sales; pooling=false.
                            m_connectionstring = String.Format(@"server={0};user id={2}; password={3}; database={1}; pooling=false", m_servername, m_databasename, m_username, m_password);
                            break;
                        case ODBCDataType.SQLite:
                            // SQLite takes ServerName as its Data Source; database name,
                            // credentials and Timeout are not used for this type.
                            m_connectionstring = String.Format(@"Data Source={0};Version=3;New=True;Compress=True;", m_servername);
                            break;
                        case ODBCDataType.SQL:
                            // A non-empty Username gives UID/PWD login, and an empty one switches
                            // to Integrated Security. With server db1, database sales, no user and
                            // Timeout 15, the result ends DATABASE=sales;Integrated
                            // Security=True;Connect Timeout=15.
                            if (m_username != "")
                                m_connectionstring = "DRIVER={SQL Server};SERVER=" + m_servername + ";DATABASE=" + m_databasename + ";UID=" + m_username + ";PWD=" + m_password + ";Connect Timeout=" + m_timeout + "";
                            else
                                m_connectionstring = "DRIVER={SQL Server};SERVER=" + m_servername + ";DATABASE=" + m_databasename + ";Integrated Security=True;Connect Timeout=" + m_timeout + "";
                            break;
                    }
                }
                // A source type with no case above leaves the field empty, so an empty string is
                // returned and the build is tried again on every read.
                return m_connectionstring;
            }

            set
            {
                // Any assigned value replaces the built one; assigning an empty string makes the
                // next read rebuild from the other properties.
                m_connectionstring = value;
            }
        }
        #endregion sql connection objects
    }

    /// <summary>
    /// Typed list of query parameters on CollectionBase; because the indexer and Add take
    /// ParameterDefinition, XmlSerializer writes and reads the items as that type.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ParameterDefinitionCollection))]
    [Browsable(true)]
    public class ParameterDefinitionCollection : System.Collections.CollectionBase
    {

        public new ParameterDefinition this[int index]
        {
            // The cast throws InvalidCastException if the underlying list holds another type,
            // which can only be added through the non-generic IList interface.
            get { return ((ParameterDefinition)List[index]); }
            set { List[index] = value; }
        }

        public int Add(ParameterDefinition parameterDefinition)
        {
            // Returns the zero-based index of the new item; CollectionBase rejects null with
            // ArgumentNullException, but duplicates are accepted.
            return List.Add(parameterDefinition);
        }
    }

    /// <summary>
    /// One query parameter whose name, value and type are all free text, so nothing here checks the
    /// value against the type; XmlType names its XML element Parameter.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Parameter")]
    public class ParameterDefinition
    {
        // name, value, type
        private string _name;
        private string _value;
        private string _type;

        public string ParameterName
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ParameterValue
        {
            get { return _value; }
            set { _value = value; }
        }

        public string ParameterType
        {
            get { return _type; }
            set { _type = value; }
        }

    }

    /// <summary>
    /// One table mapped from an XML document, with an Include flag that defaults to false.
    /// </summary>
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

    /// <summary>
    /// Typed list of XmlTableDefinition items, built the same way as ParameterDefinitionCollection.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(XmlTableDefinitionCollection))]
    [Browsable(true)]
    public class XmlTableDefinitionCollection : System.Collections.CollectionBase
    {
        public new XmlTableDefinition  this[int index]
        {
            get { return ((XmlTableDefinition)List[index]); }
            set { List[index] = value; }
        }

        public int Add(XmlTableDefinition tableDefinition)
        {
            // Returns the new item's index; CollectionBase rejects null with
            // ArgumentNullException.
            return List.Add(tableDefinition);
        }
    }
}
