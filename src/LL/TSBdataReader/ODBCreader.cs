using System.Collections.Generic;
using System.Data;
using System.Linq;
using SydaVan.LL.kbCsv;
using SydaVan.LL.FileAnalyserObjects;

namespace SydaVan.LL.TSBdataReader
    {
    /// <summary>
    /// Reader for all types of ODBC data source
    /// </summary>
    public class ODBCreader
        {
        private ODBCDefinition ODBCSource;
        private SqlReader SQLreader;
        private CysalinXmlReader XMLreader;
        private HeaderRecord hdr;
        private TSBSQLiteReader SQLiteReader;
        private CYSALINMySqlReader MySQLreader;
        private bool DoCheckForUnicode=true;
        /// <summary>
        /// Write-only switch; the value is copied into each new per-call reader only by
        /// GetAsDataTable and read here only by CheckForUnicodeData, so other reads ignore it.
        /// </summary>
        public bool CheckForUnicode
            {
            set
                {
                DoCheckForUnicode = value;
                }
            }
        //List of datarecords containing Unicode characters
        private List<string> Unicodeexamples = new List<string>();
        /// <summary>
        /// Holds the examples from the latest RejectUnicodeData call; it stays empty until that
        /// method runs against one of the four handled types.
        /// </summary>
        public List<string> UnicodeExamples
            {
            get
                {
                return Unicodeexamples;
                }
            }
        
        /// <summary>
        /// Default contructor, supply 
        /// </summary>
        /// <param name="odbcDefinition"></param>
        /// <param name="headerRecord"></param>
        public ODBCreader(ODBCDefinition odbcDefinition, HeaderRecord headerRecord)
            {
            ODBCSource = odbcDefinition;
            hdr = headerRecord;
            }

        /// <summary>
        /// Leaves hdr null, so every reader built from this instance receives a null header record.
        /// </summary>
        public ODBCreader(ODBCDefinition odbcDefinition)
            {
            ODBCSource = odbcDefinition;
            }


        /// <summary>
        /// Retrieve the first 1000 rows (or whatever value is passed in) from the data source
        /// specified in the ODBCDefinition.  Includes header row.
        /// </summary>
        /// <returns></returns>
        public DataTable GetAsDataTable(int numrows)
            {
            // Each call builds a new reader that is not cached, so previews do not move the
            // position seen by Current or ReadDataRecord.
            switch(ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    // The unicode flag must be set before GetAsDataTable, since it is a property
                    // of the new reader.
                    SqlReader sqlreader = new SqlReader(ODBCSource, hdr);
                    sqlreader.CheckForUnicode = DoCheckForUnicode;
                    return sqlreader.GetAsDataTable(numrows);

                case ODBCDataType.SQLite:
                    TSBSQLiteReader sqlitereader = new TSBSQLiteReader(ODBCSource, hdr);
                    sqlitereader.CheckForUnicode = DoCheckForUnicode;
                    return sqlitereader.GetAsDataTable(numrows);

                case ODBCDataType.Xml:
                    CysalinXmlReader Xmlreader = new CysalinXmlReader(ODBCSource, hdr);
                    Xmlreader.CheckForUnicode = DoCheckForUnicode;
                    return Xmlreader.GetAsDataTable(numrows);

                case ODBCDataType.MySQL:
                    CYSALINMySqlReader MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                    MySQLreader.CheckForUnicode = DoCheckForUnicode;
                    return MySQLreader.GetAsDataTable(numrows);

                // Null for a connection type outside the four handled; callers must check before
                // using the table.
                default:
                    return null;
                }
            }


        /// <summary>
        /// Gets an List of ints containing the maximum field lengths in the supplied file.
        /// Note that this will read every record in the database, if called for a large
        /// file it could take a long time to complete
        /// </summary>
        /// <returns></returns>
        public List<int> GetMaxFieldLengths(out long totalrecords)
            {
            // Each call builds a new uncached reader and, per the summary, reads every record, so
            // avoid calling this repeatedly on large sources.
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    SqlReader sqlreader = new SqlReader(ODBCSource, hdr);
                    return sqlreader.GetMaxFieldLengths(out totalrecords);

                case ODBCDataType.SQLite:
                    TSBSQLiteReader sqlitereader = new TSBSQLiteReader(ODBCSource, hdr);
                    return sqlitereader.GetMaxFieldLengths(out totalrecords);

                case ODBCDataType.Xml:
                    CysalinXmlReader Xmlreader = new CysalinXmlReader(ODBCSource, hdr);
                    return Xmlreader.GetMaxFieldLengths(out totalrecords);

                case ODBCDataType.MySQL:
                    CYSALINMySqlReader MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                    return MySQLreader.GetMaxFieldLengths(out totalrecords);

                // totalrecords must be assigned on every path as an out parameter, hence zero here
                // with a null list.
                default:
                    totalrecords = 0;
                    return null;
                }
            }


        /// <summary>
        /// Ensure field lengths fit with the underlying data types. MS Access databases
        /// especially are known for putting too-small field lengths in
        /// </summary>
        /// <returns>True if all field lengths fit the underlying database, false if it found a problem</returns>
        public bool CheckSQLDataTypes(ref string errormsg)
            {
            // Only SQL and MySQL sources have their column types checked; SQLite and any other
            // type always pass, and errormsg is left unchanged for them.
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    // Uses AdoNetReader and MySqlReader, not the SqlReader or CYSALINMySqlReader
                    // types used elsewhere, and none is cached.
                    return (new SqlReader(ODBCSource)).CheckSQLDataTypes(ref errormsg);

                case ODBCDataType.MySQL:
                    return (new CYSALINMySqlReader(ODBCSource)).CheckSQLDataTypes(ref errormsg);

                case ODBCDataType.SQLite:
                    return true;

                default:
                    return true; 
                }
            }


        /// <summary>
        /// Gets the total records in the ODBC source, dependent on the data source type
        /// For file system based data sources, this will be record count minus header record,
        /// for ODBC sources this will be the record count in the database based on the SQL query
        /// passed to this function in the ODBC definition query
        /// </summary>
        /// <returns></returns>
        public long GetTotalRecords()
            {
            // Zero for an unhandled connection type, which cannot be told apart from an empty
            // source.
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    SqlReader sqlreader = new SqlReader(ODBCSource, hdr);
                    return sqlreader.GetTotalRecords();

                case ODBCDataType.SQLite:
                    TSBSQLiteReader sqlitereader = new TSBSQLiteReader(ODBCSource, hdr);
                    return sqlitereader.GetTotalRecords();

                case ODBCDataType.Xml:
                    CysalinXmlReader Xmlreader = new CysalinXmlReader(ODBCSource, hdr);
                    return Xmlreader.GetTotalRecords();

                case ODBCDataType.MySQL:
                    CYSALINMySqlReader MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                    return MySQLreader.GetTotalRecords();

                default:
                    return 0;
                }
            }


        /// <summary>
        /// Gets the fieldnames from the current ODBC source
        /// </summary>
        /// <returns></returns>
        public List<string> GetFieldNames()
            {
            // Null for an unhandled connection type.
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    SqlReader sqlreader = new SqlReader(ODBCSource, hdr);
                    return sqlreader.GetFieldNames();

                case ODBCDataType.SQLite:
                    TSBSQLiteReader sqlitereader = new TSBSQLiteReader(ODBCSource, hdr);
                    return sqlitereader.GetFieldNames();

                case ODBCDataType.Xml:
                    CysalinXmlReader Xmlreader = new CysalinXmlReader(ODBCSource, hdr);
                    return Xmlreader.GetFieldNames();

                case ODBCDataType.MySQL:
                    CYSALINMySqlReader MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                    return MySQLreader.GetFieldNames();

                default:
                    return null;

                }
            }


        /// <summary>
        /// Returns the current record number in the data source, this is so totalrecords-currentrecord
        /// can be used to give an update of records left to process in a SortMessages.CYSALINWarningEventArgs
        /// </summary>
        /// <returns></returns>
        public long Current()
            {
            // Reads the position only from the cached reader, so it reflects records stepped
            // through by First, Last or the Read methods; it returns 0 before any of these or for
            // an unhandled type.
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    if (SQLreader != null)
                        {
                        return SQLreader.Current;
                        }
                    break;
                case ODBCDataType.SQLite:
                    if (SQLiteReader != null)
                        {
                        return SQLiteReader.Current;
                        }
                    break;
                case ODBCDataType.Xml:
                    if (XMLreader != null)
                        {
                        return XMLreader.Current;
                        }
                    break;
                case ODBCDataType.MySQL:
                    if (MySQLreader != null)
                        {
                        return MySQLreader.Current;
                        }
                    break;
                }
            return 0;
            }


        /// <summary>
        /// Returns the first database record only
        /// </summary>
        /// <returns></returns>
        public DataRecord First()
            {
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    // First() always replaces the cached reader for this type, so a later
                    // ReadDataRecord or Current continues from this new reader, not from any
                    // earlier position.
                    SQLreader = new SqlReader(ODBCSource, hdr);
                    return SQLreader.First();

                case ODBCDataType.SQLite:
                    SQLiteReader = new TSBSQLiteReader(ODBCSource, hdr);
                    return SQLiteReader.First();

                case ODBCDataType.Xml:
                    XMLreader = new CysalinXmlReader(ODBCSource, hdr);
                    return XMLreader.First();

                case ODBCDataType.MySQL:
                    MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                    return MySQLreader.First();

                default:
                    return null;
                }

            }


        /// <summary>
        /// Returns the last database record only
        /// </summary>
        /// <returns></returns>
        public DataRecord Last()
            {
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    // Last() also replaces the cached reader, so later ReadDataRecord and Current
                    // calls act on the reader left after the last record.
                    SQLreader = new SqlReader(ODBCSource, hdr);
                    return SQLreader.Last();

                case ODBCDataType.SQLite:
                    SQLiteReader = new TSBSQLiteReader(ODBCSource, hdr);
                    return SQLiteReader.Last();

                case ODBCDataType.Xml:
                    XMLreader = new CysalinXmlReader(ODBCSource, hdr);
                    return XMLreader.Last();

                case ODBCDataType.MySQL:
                    MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                    return MySQLreader.Last();

                default:
                    return null;
                }
            }


        
        /// <summary>
        /// Closes the reader and disposes of the underlying DB connection and sources
        /// </summary>
        public void CloseReader()
            {
            // Only a reader cached by an earlier call (First, Last, ReadDataRecord,
            // ReadRecordNumber, a unicode check or CheckDataSource) is closed. GetAsDataTable,
            // GetMaxFieldLengths, GetTotalRecords and GetFieldNames use local readers that are
            // never cached here.
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    SQLreader?.CloseReader();
                    break;
                case ODBCDataType.SQLite:
                    SQLiteReader?.CloseReader();
                    break;
                case ODBCDataType.Xml:
                    XMLreader?.CloseReader();
                    break;
                case ODBCDataType.MySQL:
                    MySQLreader?.CloseReader();
                    break;
                }
            }


        /// <summary>
        /// Reads one data record from the current source, exposing the reader to allow 
        /// closing of the reader if required
        /// </summary>
        /// <returns></returns>
        public DataRecord ReadDataRecord()
            {
            // The first call for SQL or SQLite builds a reader and returns First(); later calls
            // step on with ReadDataRecord(). Xml and MySQL call ReadDataRecord() even on the first
            // call.
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    // A null reader means no First, Last, ReadRecordNumber, unicode or
                    // CheckDataSource call has cached one yet for this source.
                    if (SQLreader == null)
                        {
                        SQLreader = new SqlReader(ODBCSource, hdr);
                        return SQLreader.First();
                        }
                    return SQLreader.ReadDataRecord();

                case ODBCDataType.SQLite:
                    if (SQLiteReader == null)
                        {
                            SQLiteReader = new TSBSQLiteReader(ODBCSource, hdr);
                            return SQLiteReader.First();
                        }
                    return SQLiteReader.ReadDataRecord();

                case ODBCDataType.Xml:
                    // Unlike SQL and SQLite, the new Xml reader goes straight to ReadDataRecord()
                    // rather than First().
                    if (XMLreader == null)
                        {
                        XMLreader = new CysalinXmlReader(ODBCSource, hdr);
                        }
                    return XMLreader.ReadDataRecord();

                case ODBCDataType.MySQL:
                    if (MySQLreader == null)
                        {
                        MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                        }
                    return MySQLreader.ReadDataRecord();

                default:
                    return null;
                }
            }


        /// <summary>
        /// Reads forwards in the data source as far as the supplied record number, exposing 
        /// the reader to allow closing of the stream if required. Of the three methods of
        /// getting at a database record in the current schema, ReadDataRecord() is the
        /// fastest followed by this method then First() and Last()
        /// </summary>
        /// <returns></returns>
        public DataRecord ReadRecordNumber(long recordNumber)
            {
            // Reuses the cached reader when one exists, so the seek starts from whatever state
            // earlier First, Last or ReadDataRecord calls left it in.
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    if (SQLreader == null)
                        {
                        SQLreader = new SqlReader(ODBCSource, hdr);
                        }
                    return SQLreader.ReadRecordNumber(recordNumber);

                case ODBCDataType.SQLite:
                    if (SQLiteReader == null)
                        {
                        SQLiteReader = new TSBSQLiteReader(ODBCSource, hdr);
                        }
                    return SQLiteReader.ReadRecordNumber(recordNumber);

                case ODBCDataType.Xml:
                    if (XMLreader == null)
                        {
                        XMLreader = new CysalinXmlReader(ODBCSource, hdr);
                        }
                    return XMLreader.ReadRecordNumber(recordNumber);

                case ODBCDataType.MySQL:
                    if (MySQLreader == null)
                        {
                        MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                        }
                    return MySQLreader.ReadRecordNumber(recordNumber);

                default:
                    return null;
                }
            }


        /// <summary>
        /// Check underlying data source for unicode data, this will
        /// typically take a lot of time and is optional
        /// </summary>
        /// <param name="rejectsFileName"></param>
        /// <returns></returns>
        public List<int> RejectUnicodeData(string rejectsFileName)
            {
            // Stays empty for a connection type outside the four handled, so callers get an empty
            // list, not null, when nothing was checked.
            List<int> result = new List<int>();
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    if (SQLreader == null)
                        {
                        SQLreader = new SqlReader(ODBCSource, hdr);
                        }
                    // The out argument replaces the Unicodeexamples list, so a list obtained
                    // earlier from UnicodeExamples is no longer the one this reader holds.
                    result = SQLreader.RejectUnicodeData(rejectsFileName, ref Unicodeexamples);
                    break;
                case ODBCDataType.MySQL:
                    if (MySQLreader == null)
                        {
                        MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                        }
                    result = MySQLreader.RejectUnicodeData(rejectsFileName, ref Unicodeexamples);
                    break;
                case ODBCDataType.Xml:
                    if (XMLreader == null)
                        {
                        XMLreader = new CysalinXmlReader(ODBCSource, hdr);
                        }
                    result = XMLreader.RejectUnicodeData(rejectsFileName, ref Unicodeexamples);
                    break;
                case ODBCDataType.SQLite:
                    if (SQLiteReader == null)
                        {
                        SQLiteReader = new TSBSQLiteReader(ODBCSource, hdr);
                        }
                    result = SQLiteReader.RejectUnicodeData(rejectsFileName, ref Unicodeexamples);
                    break;
                }
            return result;
            }


        /// <summary>
        /// Determine whether there are valid Unicode characters contained in the database table
        /// </summary>
        public void CheckForUnicodeData()
            {
            // When the switch is off this returns without building or caching any reader.
            if (DoCheckForUnicode)
                {
                switch (ODBCSource.DataSourceType)
                    {
                    case ODBCDataType.SQL:
                        if (SQLreader == null)
                            {
                            SQLreader = new SqlReader(ODBCSource, hdr);
                            }
                        SQLreader.CheckForUnicodeData();
                        break;
                    case ODBCDataType.MySQL:
                        if (MySQLreader == null)
                            {
                            MySQLreader = new CYSALINMySqlReader(ODBCSource, hdr);
                            }
                        MySQLreader.CheckForUnicodeData();
                        break;
                    case ODBCDataType.Xml:
                        if (XMLreader == null)
                            {
                            XMLreader = new CysalinXmlReader(ODBCSource, hdr);
                            }
                        XMLreader.CheckForUnicodeData();
                        break;
                    case ODBCDataType.SQLite:
                        if (SQLiteReader == null)
                            {
                            SQLiteReader = new TSBSQLiteReader(ODBCSource, hdr);
                            }
                        SQLiteReader.CheckForUnicodeData();
                        break;
                    }
                }
            }



        /// <summary>
        /// Check to see if the supplied data source can be accessed (and conveniently loads all pertinent data)
        /// </summary>
        /// <returns></returns>
        public void CheckDataSource()
            {
            // Builds readers with the one-argument constructors, with no header record, and caches
            // them, so later First, Last or Read calls on this instance replace or reuse these
            // header-less readers.
            switch (ODBCSource.DataSourceType)
                {
                case ODBCDataType.SQL:
                    SQLreader = new SqlReader(ODBCSource);
                    SQLreader.GetFieldNames();
                    break;
                case ODBCDataType.MySQL:
                    MySQLreader = new CYSALINMySqlReader(ODBCSource);
                    MySQLreader.TestConnection();
                    break;
                case ODBCDataType.Xml:
                    XMLreader = new CysalinXmlReader(ODBCSource);
                    XMLreader.GetFieldNames();
                    break;
                case ODBCDataType.SQLite:
                    SQLiteReader = new TSBSQLiteReader(ODBCSource);
                    SQLiteReader.GetFieldNames();
                    break;
                }

            }


        }
    }
