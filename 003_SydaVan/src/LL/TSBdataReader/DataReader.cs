/*
 * Gives callers one record-reading interface over two kinds of source: an ODBC reader or a text
 * reader, picked once in the constructor from the file definition's preferred format. XML, SQL,
 * MySQL and SQLite formats get an ODBCreader built from a copied ODBC definition and a newly
 * created HeaderRecord. Every other format gets a TextReader, and its own HeaderRecord is used.
 * The constructor then adds each definition field to that header. Every later call switches on
 * readerType and forwards to whichever reader was created; the other reader field is never
 * assigned and stays null.
 */
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.LLObjects;
using SydaVan.LL.Swift.Fixed;
using SydaVan.LL.TextFileReader;
using System;
using System.Collections.Generic;
using System.Data;

namespace SydaVan.LL.TSBdataReader
{
    public class CysalinDataReader
    {
        /// <summary>
        /// Assigned only in the constructor; every switch below relies on it to reach the one
        /// reader field that is not null.
        /// </summary>
        ReaderEnums.ReaderType readerType;

        ODBCreader odbcReader;
        TextReader textReader;
        /// <summary>
        /// For ODBC sources this is the instance handed to ODBCreader; for text sources it is the
        /// one taken from TextReader, so both paths share a header with the reader.
        /// </summary>
        HeaderRecord SourceHeader;

        /// <summary>
        /// Has only a setter, so callers cannot read this value back.
        /// </summary>
        bool processUnicode = false;

        #region accessors
        public bool ProcessUnicode
        {
            set { processUnicode = value; 
                // Only a text reader receives the flag; for ODBC sources the value is stored here
                // and nothing else is done with it.
                if (readerType == ReaderEnums.ReaderType.Text)
                    textReader.processUnicode = processUnicode;
            }
        }

        /// <summary>
        /// contains HeaderRecord
        /// </summary>
        public HeaderRecord HeaderRecord
        {
            get { return SourceHeader; }
        }
        #endregion

        #region constructor
        public CysalinDataReader(string filePath, FileDefinitionInput fileDefinition)
        {
            // PreferredFormat is cast to FileEnums.Format, so any value outside the four ODBC
            // cases, including an undefined number, falls to the text reader.
            switch ((FileEnums.Format)fileDefinition.PreferredFormat)
            {
                case FileEnums.Format.XML:
                case FileEnums.Format.SQL:
                case FileEnums.Format.MySQL:
                case FileEnums.Format.SQLite:
                    {
                        readerType = ReaderEnums.ReaderType.Odbc;
                        // Can throw before any reader exists, because Enum.Parse in
                        // SetODBCDefinitionProperties raises an ArgumentException when the
                        // ODBCDataType string names no ODBCDataType member.
                        ODBCDefinition odbcDefinition = SetODBCDefinitionProperties(fileDefinition);
                        SourceHeader = new HeaderRecord();
                        odbcReader = new ODBCreader(odbcDefinition, SourceHeader);
                        break;
                    }
                default:
                    {
                        readerType = ReaderEnums.ReaderType.Text;
                        textReader = new TextReader(filePath, fileDefinition);
                        // Taken after the TextReader is constructed, so the definition fields
                        // below are added to whatever header the text reader already built.
                        SourceHeader = textReader.HeaderRecord;
                        break;
                    }
            }
            // add the definition's fields to the header
            foreach (FileDefinitionField field in fileDefinition.Fields)
            {
                // Each field goes into the header twice, first as a header-record field and then
                // as a field definition, in the order of fileDefinition.Fields.
                SourceHeader.AddHeaderRecordField(field.ToHeaderRecordField());
                SourceHeader.AppendFieldDefinition(field);
            }
        }
        #endregion

        public Int64 Current()
        {
            // Stays 0 only if readerType held neither enum value, which the constructor does not
            // allow.
            Int64 linenumber = 0;
            switch (readerType)
            {
                case ReaderEnums.ReaderType.Text:
                {
                    linenumber = textReader.Current();
                    break;
                }
                case ReaderEnums.ReaderType.Odbc:
                {
                    linenumber = odbcReader.Current();
                    break;
                }
            }
            return linenumber;
        }

        /// <summary>
        /// read the first record in the file
        /// </summary>
        public DataRecord First()
        {
            // This placeholder record is replaced in both branches, so callers get whatever the
            // active reader returns, including a null.
            DataRecord rDataRecord = new DataRecord(SourceHeader);
            switch (readerType)
            {
                case ReaderEnums.ReaderType.Text:
                {
                        rDataRecord = textReader.First();
                        break;
                    }
                case ReaderEnums.ReaderType.Odbc:
                    {
                        rDataRecord = odbcReader.First();
                        break;
                    }
            }
            return rDataRecord;
        }

        /// <summary>
        /// read the last record in the file
        /// </summary>
        public DataRecord Last()
        {
            DataRecord rDataRecord = new DataRecord(SourceHeader);
            switch (readerType)
            {
                case ReaderEnums.ReaderType.Text:
                {
                    rDataRecord = textReader.Last();
                    break;
                }
                case ReaderEnums.ReaderType.Odbc:
                    {
                        rDataRecord = odbcReader.Last();
                        break;
                    }
            }
            return rDataRecord;
        }

        /// <summary>
        /// read the current record in the file
        /// </summary>
        public DataRecord ReadDataRecord()
        {
            DataRecord rDataRecord = new DataRecord(SourceHeader);
            switch (readerType)
            {
                case ReaderEnums.ReaderType.Text:
                {
                    rDataRecord = textReader.ReadDataRecord();
                    break;
                }
                case ReaderEnums.ReaderType.Odbc:
                {
                    rDataRecord = odbcReader.ReadDataRecord();
                    break;
                }
            }
            return rDataRecord;
        }

        /// <summary>
        /// read the record with the given number
        /// </summary>
        public DataRecord ReadRecordNumber(Int64 recordNumber)
        {
            // The record number goes unchanged to the active reader, which decides how it is
            // counted and what happens when it is out of range.
            DataRecord rDataRecord = new DataRecord(SourceHeader);
            switch (readerType)
            {
                case ReaderEnums.ReaderType.Text:
                {
                    rDataRecord = textReader.ReadRecordNumber(recordNumber);
                    break;
                }
                case ReaderEnums.ReaderType.Odbc:
                {
                    rDataRecord = odbcReader.ReadRecordNumber(recordNumber);
                    break;
                }
            }
            return rDataRecord;
        }

        /// <summary>
        /// read up to numrows records into a DataTable
        /// </summary>
        public DataTable GetAsDataTable(int numrows)
        {
            // Replaced by the reader's table; numrows is passed through without any check here.
            DataTable dt = new DataTable();
            switch (readerType)
            {
                case ReaderEnums.ReaderType.Text:
                {
                    dt = textReader.GetAsDataTable(numrows);
                    break;
                }
                case ReaderEnums.ReaderType.Odbc:
                {
                    dt = odbcReader.GetAsDataTable(numrows);
                    break;
                }
            }
            return dt;
        }

        /// <returns>int fieldlengths[]</returns>
        public IList<int> GetMaxFieldLengths()
        {
            IList<int> fieldLengths = new List<int>();
            switch (readerType)
            {
                case ReaderEnums.ReaderType.Text:
                {
                        // The text reader's method takes no out parameter, so only the ODBC branch
                        // below has a total line count to discard.
                        fieldLengths = textReader.GetFieldMaxLengths();
                        break;
                    }
                case ReaderEnums.ReaderType.Odbc:
                    {
                        Int64 totalLines = 0;
                        // The reader also reports a total line count through the out parameter;
                        // this wrapper drops it and returns only the lengths.
                        fieldLengths = odbcReader.GetFieldMaxLengths(out totalLines);
                        break;
                    }
            }
            return fieldLengths;
        }

        /// <summary>
        /// Closes only the reader that was created; the wrapper keeps no state showing it has been
        /// closed.
        /// </summary>
        public void CloseReader()
        {
            switch (readerType)
            {
                case ReaderEnums.ReaderType.Text:
                {
                        textReader.CloseFile();
                        break;
                    }
                case ReaderEnums.ReaderType.Odbc:
                    {
                        odbcReader.CloseReader();
                        break;
                    }
            }
        }

        public List<string> GetFieldNames()
        {
            List<string> fieldnameslist = new List<string>();
            switch (readerType)
            {
                case ReaderEnums.ReaderType.Text:
                    // Text sources return the empty list created above, so callers get no names
                    // for non-ODBC input.
                    break;

                case ReaderEnums.ReaderType.Odbc:
                    {
                        // The cast succeeds only if the ODBC reader's result really is a
                        // List<string>; any other collection type throws InvalidCastException
                        // here.
                        fieldnameslist = (List<String>)odbcReader.GetFieldNames();
                        break;
                    }
            }
            return fieldnameslist;
        }

        /// <summary>
        /// make an Odbc Definition parallel to the file definition
        /// </summary>
        private ODBCDefinition SetODBCDefinitionProperties(FileDefinitionInput f)
        {
            // Copies the file definition's connection and query settings field by field; it opens
            // no connection.
            ODBCDefinition o = new ODBCDefinition();
            o.DataSource = f.DataSource;
            // The parse ignores case, so "mysql" and "MySQL" both match an ODBCDataType member.
            o.ODBCDataType = (ODBCDataType)Enum.Parse(typeof(ODBCDataType), f.ODBCDataType, true);
            o.FetchRecords = f.FetchRecords;
            o.ODBCExtractionType = (ODBCExtractionType)f.ODBCExtractionType;
            // The unparsed ODBCDataType string is kept as well, next to the enum parsed from it
            // above.
            o.OdbcFileType = f.ODBCDataType;
            o.SqlLimitString = f.SqlLimitString;
            o.SqlPassword = f.SqlPassword;
            o.SqlTable = f.SqlTable;
            o.SqlUsername = f.SqlUsername;
            return o;
        }
    }

    public class ReaderEnums
    {
        /// <summary>
        /// Numeric values are fixed explicitly, so Odbc is 0 and is also the default for a
        /// ReaderType that has not been assigned.
        /// </summary>
        public enum ReaderType
        {
            Odbc = 0,
            Text = 1,
        }
    }
}
