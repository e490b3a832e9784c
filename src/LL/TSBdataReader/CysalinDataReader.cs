using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SydaVan.LL.kbCsv;
using SydaVan.LL.FileAnalyserObjects;
using System.Data.Odbc;
using SydaVan.LL.TextFileReader;
using SydaVan.LL.Swift.Fixed;

namespace SydaVan.LL.TSBdataReader
{
	public class CysalinDataReader
	{
        private ReaderEnums.ReaderType rType;
        ODBCreader odbr = null;
        SydaVan.LL.TextFileReader.TextReader tfr = null;
        HeaderRecord hr;

        private bool useUnicode = false;
        /// <summary>
        /// Set to true to read unicode encoded files.
        /// </summary>
        public bool ProcessUnicode
        {
            set {
                useUnicode = value;
                // Only the text reader takes the flag; for ODBC sources the value is stored but
                // not passed on.
                if(rType == ReaderEnums.ReaderType.Text)
                {
                    // Setting this before construction has finished is impossible, so tfr is never
                    // null here when rType is Text.
                    tfr.ProcessUnicode = useUnicode;
                }
            }
        }

        /// <summary>
        /// Field header columns from the StreamReader
        /// </summary>
        public HeaderRecord HeaderRecord
        {
            get { return hr; }
        }
       
        

        /// <summary>
        /// Construct object. This is the quick start constructor and reliese soelyon the included field definition
        /// code ot provide the field names and types etc. If the ODBC pass throough method is used, it is
        /// assumed that the ODBC system has details of the data types, prescisions etc, in which case the
        /// FileDefintionInput object need only have the fields added, not defined.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileDefintion"></param>
        public CysalinDataReader(string filePath, FileDefinitionInput fileDefinition)
        {
           // File type to use?
            switch (Enum.TryParse(fileDefinition.format, true, out FileEnums.Format format) ? format : FileEnums.Format.NotDefined)
            {
                // All database and XML formats share the ODBC path; any other format falls to the
                // text reader.
                case FileEnums.Format.XML:
                case FileEnums.Format.MySQL:
                case FileEnums.Format.SQL:
                case FileEnums.Format.SQLite:
                    rType = ReaderEnums.ReaderType.Odbc;
                    // construct ODBC Table definition based on field defintion
                    ODBCDefinition odbc = ConstructOdbcDefs(fileDefinition);

                    hr = new HeaderRecord();
                    odbr = new ODBCreader(odbc, hr);

                    // work out data transformers for all DefinitionFields
                    // One entry is added per field in GetFileFields order, so FixedFieldLengths
                    // and IncludedFields stay index-aligned with the field list.
                    foreach (FileDefinitionField fdf in fileDefinition.fields)
                    {
                        hr.FieldLengths.Add(fdf.Length);
                        hr.Fields.Add(fdf.name);
                    }
                    break;
                default:
                    rType = ReaderEnums.ReaderType.Text;
                    // construct fixed or variable text reader
                    if (fileDefinition.format == FileEnums.Format.Text.ToString())
                    {
                        tfr = new TextReader(filePath, fileDefinition);
                    }
                    else // source is into flat file from file parser
                    {
                        tfr = new TextReader(filePath, fileDefinition);
                    }
                    // For text sources the header comes from the opened file rather than from the
                    // field definition.
                    hr = tfr.HeaderRecord;
                    break;
            }
            
            return;
        }

        /// <summary>
        /// Get the address that is currently at the head of the cursoe in ODBC
        /// or Textfile readers
        /// </summary>
        /// <returns></returns>
        public long Current()
        {
            // Each public reader method below dispatches on rType: Text goes to tfr and anything
            // else to odbr, so exactly one of the two is non-null after construction.
            long retVal = 0;

            switch(rType)
            {
                case ReaderEnums.ReaderType.Text:
                    retVal = tfr.Current();
                    break;
                default:
                    retVal = odbr.Current();
                    break;
            }


            return retVal;
        }

        /// <summary>
        /// Open the source at its start, before the first record. The ODBC readers open their source on the
        /// first read.
        /// </summary>
        public void Open()
        {
            if (rType == ReaderEnums.ReaderType.Text)
                tfr.OpenReader();
        }

        /// <summary>
        /// Read forwards as far as the record number, so the next read returns the record after it
        /// </summary>
        /// <param name="recordNumber"></param>
        public void GotoRecord(long recordNumber)
        {
            ReadRecordNumber(recordNumber);
        }

        /// <summary>
        /// Go to the First record and return it. A null is returned if no more records in file
        /// </summary>
        /// <returns></returns>
        public DataRecord First()
        {
            // This placeholder is always overwritten by the reader call, so a null from the reader
            // is what reaches the caller.
            DataRecord retVal= new DataRecord(hr);

            switch (rType)
            {
                case ReaderEnums.ReaderType.Text:
                    retVal = tfr.First();
                    break;
                default:
                    retVal = odbr.First();
                    break;
            }


            return retVal;
        }

        /// <summary>
        /// Go the the last record in the input file and return it as an object
        /// </summary>
        /// <returns></returns>
        public DataRecord Last()
        {
            DataRecord retVal = new DataRecord(hr);

            switch (rType)
            {
                case ReaderEnums.ReaderType.Text:
                    retVal = tfr.Last();
                    break;
                default:
                    retVal = odbr.Last();
                    break;
            }


            return retVal;
        }

        /// <summary>
        /// Read next sequential Data Record
        /// Return a null is there are no more records.
        /// </summary>
        /// <returns></returns>
        public DataRecord ReadDataRecord()
        {
            DataRecord retVal = new DataRecord(hr);

            switch (rType)
            {
                case ReaderEnums.ReaderType.Text:
                    retVal = tfr.ReadDataRecord();
                    break;
                default:
                    retVal = odbr.ReadDataRecord();
                    break;
            }


            return retVal;
        }

        /// <summary>
        /// Read a record we know the specific PAF record number. Returns a null record if the
        /// record is not found
        /// </summary>
        /// <param name="recordNumber"></param>
        /// <returns></returns>
        public DataRecord ReadRecordNumber(long recordNumber)
        {
            DataRecord retVal = new DataRecord(hr);

            switch (rType)
            {
                case ReaderEnums.ReaderType.Text:
                    retVal = tfr.ReadRecordNumber(recordNumber);
                    break;
                default:
                    retVal = odbr.ReadRecordNumber(recordNumber);
                    break;
            }


            return retVal;
        }

        /// <summary>
        /// Reeturns all records as a DataTable. If numrows given, method returns the fisrt numrows
        /// </summary>
        /// <param name="numrows"></param>
        /// <returns></returns>
        public System.Data.DataTable GetAsDataTable (int numrows)
        {
            // The default table is always replaced; the caller gets whatever the underlying reader
            // builds for numrows.
            DataTable retVal = new DataTable();

            switch (rType)
            {
                case ReaderEnums.ReaderType.Text:
                    retVal = tfr.GetAsDataTable(numrows);
                    break;
                default:
                    retVal = odbr.GetAsDataTable(numrows);
                    break;
            }


            return retVal;
        }

        /// <summary>
        /// Returns the longest length for each of the fixed length fields in the file. This was originally developed to work out
        /// the maximum field length needed in the Royal mail PAF file.
        /// </summary>
        /// <returns></returns>
        public IList<int> GetMaxFieldLengths()
        {
            IList<int> retVal = new List<int>();

            switch (rType)
            {
                case ReaderEnums.ReaderType.Text:
                    retVal = tfr.GetMaxFieldLengths();
                    break;
                default:
                    // The record count produced alongside the lengths is not returned to the
                    // caller.
                    long numrecs = 0;
                    retVal = odbr.GetMaxFieldLengths(out numrecs);
                    break;
            }


            return retVal;
        }

        /// <summary>
        /// Close the reader
        /// </summary>
        public void CloseReader()
        {
            // Calling other methods after this depends on the underlying reader's behaviour once
            // closed.
            switch (rType)
            {
                case ReaderEnums.ReaderType.Text:
                    tfr.CloseReader();
                    break;
                default:
                    odbr.CloseReader();
                    break;
            }
        }


        /// <summary>
        /// Throws FieldConflictException when the source names a field twice (in any case): a merge joins the
        /// inputs' columns by name, so the two would become one.
        /// </summary>
        public void VerifyFormatsPermitMerge()
        {
            var names = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (string name in hr.Fields)
            {
                if (!names.Add(name))
                    throw new SydaVan.LL.Exceptions.FieldConflictException("The field " + name + " stands twice in the input");
            }
        }

        /// <summary>
        /// Returns a list of Field names used in the source. For ODBC sources only
        /// </summary>
        /// <returns></returns>
        public List<string> GetFieldNames()
        {
            List<string> retVal = new List<string>();

            // Text sources always get an empty list, never null.
            if (rType == ReaderEnums.ReaderType.Odbc) retVal = odbr.GetFieldNames();

            return retVal;
        }

        /// <summary>
        /// Converst the field definition into an ODbc table definition for OleDb use
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private ODBCDefinition ConstructOdbcDefs (FileDefinitionInput a)
        {
            ODBCDefinition retDef = new ODBCDefinition();
            retDef.XmlTables = a.XmlTables;
            // The enum member is matched by name, ignoring case, so each database format must
            // have an ODBCDataType member of the same name; if one is missing, Enum.Parse throws
            // ArgumentException and construction fails.
            retDef.DataSourceType = (ODBCDataType)Enum.Parse(typeof(ODBCDataType), a.format, true);
            retDef.Filepath = a.filepath;
            // A plain cast copies the underlying integer, so the two extraction enums must keep
            // matching numeric values.
            retDef.ExtractType = (ODBCExtractionType)a.odbcExtractionType;
            retDef.ExtractionCriteria = a.table;
            retDef.Username = a.username;
            retDef.Password = a.password;
            retDef.ConnectionString = a.odbcConnectionString ?? "";
            retDef.Parameters = a.Parameters;
            return retDef;
        }
	}

    public class ReaderEnums
    {
        /// <summary>
        /// Odbc is the default value, which is why each switch treats the default branch as the
        /// ODBC reader.
        /// </summary>
        public enum ReaderType { Odbc, Text};
    }
}
