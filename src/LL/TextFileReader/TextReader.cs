/*
 * Reads a delimited or fixed-width text file through a CsvReader, set up either from a path and
 * format or from a FileDefinitionInput whose fields seed a HeaderRecord of names and lengths. The
 * definition constructor takes the Xsv path with a separator for the four delimited formats and
 * Fxd for any other. OpenReader builds a fresh CsvReader on each call, so First, backward
 * ReadRecordNumber, GetMaxFieldLengths and TotalRecords restart at the top of the file.
 * ReadDataRecord, Last and GetAsDataTable (once a reader exists) carry on from the current
 * position. The scanning methods treat a null record as end of file and skip the first record when
 * a header is flagged.
 */
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Swift.Fixed;
using System;
using System.Collections.Generic;
using System.Data;


namespace SydaVan.LL.TextFileReader
{
    public class TextReader
    {
        /// <summary>
        /// Replaced by every OpenReader call; until the first call it is null and the reading
        /// methods that don't open it themselves cannot be used.
        /// </summary>
        private CsvReader myReader;
        private string myFileName;
        private bool myProcessUnicode;
        /// <summary>
        /// True when the definition describes a fixed-width file, which lets GetMaxFieldLengths
        /// return the definition's lengths without scanning.
        /// </summary>
        private bool myOpenReturn;
        private FileDefinitionInput myFileDefinition;
        private HeaderRecord myHeaderRecord;
        private KBFileFormat myFormat;
        private bool myHeaderDefined;
        /// <summary>
        /// Used by OpenReader on the Xsv path; the definition constructor overwrites it through
        /// getSeperator.
        /// </summary>
        private char mySeperator = ',';

        public TextReader()
        {
        }

        public KBFileFormat KbFormat { get { return myFormat; } set { myFormat = value; } }
        public bool ProcessUnicode { set { myProcessUnicode = value; } }
        public bool HeaderRecordDefined
        {
            get
            {
                return myHeaderDefined;
            }
            set
            {
                myHeaderDefined = value;
            }
        }
        public char Seperator
        {
            get
            {
                return mySeperator;
            }
            set
            {
                mySeperator = value;
            }
        }

        /// <summary>
        /// Maps the definition's format string to a character, e.g. "TabDelimited" gives char 9.
        /// For Delimited it takes the first character of the definition's separator and throws
        /// unless that string is exactly one character long; SQL gives '!' and any other format
        /// throws.
        /// </summary>
        private void getSeperator()
        {
            if (myFileDefinition.format == FileEnums.Format.CSVDelimited.ToString())
                mySeperator = ',';
            else
            {
                if (myFileDefinition.format == FileEnums.Format.PipeDelimited.ToString())
                    mySeperator = '|';
                else
                {
                    if (myFileDefinition.format == FileEnums.Format.TabDelimited.ToString())
                        mySeperator = (char)9;
                    else
                    {
                        if (myFileDefinition.format == FileEnums.Format.Delimited.ToString())
                        {
                            mySeperator = myFileDefinition.seperator[0];

                            if (myFileDefinition.seperator.Length != 1)
                                throw new Exception("Input file is specified as seperated, but the seperator symbol '" + myFileDefinition.seperator);
                        }
                        else
                            if (myFileDefinition.format == FileEnums.Format.SQL.ToString())
                            mySeperator = '!';
                        else
                            throw new Exception("Cannot find seperator for unknown file type '" + myFileDefinition.format);
                        
                        
                    }
                }
            }

        }

        public HeaderRecord HeaderRecord
        {
            get
            {
                return myHeaderRecord;
            }
        }

        /// <summary>
        /// Opens with the definition's encoding, or Encoding.Default when there is no definition or
        /// it gives none.
        /// </summary>
        public HeaderRecord OpenReader()
        {
            switch (myFormat)
            {
                case KBFileFormat.Fxd:
                    myReader = new CsvReader(new System.IO.StreamReader(myFileName, myFileDefinition?.Encoding ?? System.Text.Encoding.Default), KBFileFormat.Fxd);
                    break;
                case KBFileFormat.Xsv:
                    myReader = new CsvReader(new System.IO.StreamReader(myFileName, myFileDefinition?.Encoding ?? System.Text.Encoding.Default), KBFileFormat.Xsv);
                    myReader.FieldDelimiter = this.Seperator;

                    // A qualifier is only set when a definition exists and marks the file as
                    // qualified; its first character is used.
                    if (myFileDefinition != null && myFileDefinition.qualified)
                        myReader.QualifierCharacter = myFileDefinition.qualifier[0];
                    break;
            }

            // Applies to both formats; GetMaxFieldLengths and TotalRecords switch it off again
            // right after opening.
            myReader.Qualified = true;
            myReader.HeadersRecord = myHeaderRecord;
            // Returns the same HeaderRecord object this instance holds, so changes made through it
            // are shared.
            return myHeaderRecord;
        }

        public void CloseReader()
        {
            myReader.Close();
        }


        /// <summary>
        /// Starts with an empty header and no definition, so the reader uses Encoding.Default, sets
        /// no qualifier and keeps the current Seperator value.
        /// </summary>
        public TextReader(string filePath, KBFileFormat format)
        {
            myFileName = filePath;
            myHeaderRecord = new HeaderRecord();
            myOpenReturn = false;
            myFileDefinition = null;
            myFormat = format;
        }

        public TextReader(string filePath, FileDefinitionInput fileDefinition)
        {
            myFileName = filePath;

            myHeaderRecord = new HeaderRecord();

            // Names and lengths are added at the same index, keeping Fields and FieldLengths
            // parallel.
            foreach (FileDefinitionField f in fileDefinition.fields)
            {
                myHeaderRecord.Fields.Add(f.name);
                myHeaderRecord.FieldLengths.Add(f.Length);
            }

            myFileDefinition = fileDefinition;

            // The delimited types (Delimited, CSVDelimited, PipeDelimited, TabDelimited) take the
            // delimited path with their separator; any other type is read as fixed width.
            if (myFileDefinition.format != FileEnums.Format.Delimited.ToString() && myFileDefinition.format != FileEnums.Format.CSVDelimited.ToString()
                && myFileDefinition.format != FileEnums.Format.PipeDelimited.ToString() && myFileDefinition.format != FileEnums.Format.TabDelimited.ToString())
            {
                myFormat = KBFileFormat.Fxd;
                myOpenReturn = true;
            }
            else
            {
                myFormat = KBFileFormat.Xsv;
                getSeperator();

                myOpenReturn = false;

            }

            myHeaderDefined = fileDefinition.header_rec; ;
        
        }

        /// <summary>
        /// Restarts the file, so the record returned is the header line when the file has one.
        /// </summary>
        public DataRecord First()
        {
            OpenReader();
            return myReader.ReadDataRecord();

        }

        public DataRecord ReadDataRecord()
        {
            return myReader.ReadDataRecord();
        }
        /// <summary>
        /// Reads from the current position to the end and keeps the last non-null record. It
        /// returns null when nothing is left, and leaves the reader exhausted.
        /// </summary>
        public DataRecord Last()
        {
            DataRecord n = myReader.ReadDataRecord();
            DataRecord r = n;

            while (n != null)
            {
                r = n;

                n = myReader.ReadDataRecord();
            }


            return r;
        }

        /// <summary>
        /// If the target is behind the reader's Current, the file is reopened. It then reads until
        /// Current reaches the target. It returns null when the end comes first or when no read was
        /// needed. Example: Current 5, request 3, so the file is reopened and read until Current is
        /// 3.
        /// </summary>
        public DataRecord ReadRecordNumber(long recordNumber)
        {
            long tmpCurrent = recordNumber;
            long cur = myReader.Current;
            DataRecord n = null;

            if (tmpCurrent < cur)
            {
                HeaderRecord z = OpenReader();

            }

            while (myReader.Current < recordNumber)
            {
                n = myReader.ReadDataRecord();

                if (n == null)
                    break;
            }

            return n;

        }

        /// <summary>
        /// Values go into columns by position; GetAsDataTable ensures there are no more values than
        /// columns.
        /// </summary>
        private void FillRow(DataTable dt, IList<string> vals)
        {
            DataRow row = dt.NewRow();
            int i = 0;

            while (i < vals.Count)
            {
                row.SetField(i, vals[i]);
                i++;
            }
            dt.Rows.Add(row);


        }

        /// <summary>
        /// Fixed-width files return the definition's length list itself. For Xsv files it resets
        /// every length to zero, rescans the whole file unqualified without the header line, and
        /// raises each length to the longest value seen. Any other format throws.
        /// </summary>
        public IList<int> GetMaxFieldLengths()
        {
            DataRecord data = null;
            bool openedFile = myOpenReturn;

            if (openedFile == true)
                return myHeaderRecord.FieldLengths;

            if (myFormat != KBFileFormat.Xsv)
                throw new Exception(" File format is " + myFormat);

            bool headerDefined = myHeaderDefined;
            int i = 0;

            while (i < myHeaderRecord.FieldLengths.Count)
            {
                myHeaderRecord.FieldLengths[i] = 0;
                i++;
            }

            OpenReader();
            myReader.Qualified = false;

            data = ReadDataRecord();

            if (data != null && headerDefined)
                data = ReadDataRecord();

            while (data != null)
            {
                // A wider row extends the list with zeros, e.g. 3 known lengths and a 5-field row
                // append two zeros that this row's values then raise.
                if (data.Fields.Count > myHeaderRecord.FieldLengths.Count)
                {
                    // pad the records out
                    while (data.Fields.Count > myHeaderRecord.FieldLengths.Count)
                    {
                        myHeaderRecord.FieldLengths.Add(0);
                    }
                }


                int j = 0;

                while (j < data.Fields.Count)
                {
                    int newLength = data.Fields[j].Length;

                    if (newLength > myHeaderRecord.FieldLengths[j])
                    {
                        myHeaderRecord.FieldLengths[j] = newLength;
                    }

                    j++;

                }

                data = myReader.ReadDataRecord();
            }
            // The measured lengths stay on the shared HeaderRecord, so OpenReader later hands them
            // to the next CsvReader.
            return myHeaderRecord.FieldLengths;
        }


        /// <summary>
        /// Opens only when no reader exists yet, so repeated calls continue from where the last
        /// read stopped.
        /// </summary>
        public DataTable GetAsDataTable(int n)
        {

            if (myReader == null)
            {
                HeaderRecord z = OpenReader();

            }

            DataTable datas = new DataTable();

            int i = 0;


            // Columns come from the header names. With the path-only constructor there are none,
            // so any record with fields throws below.
            while (i < myHeaderRecord.Fields.Count)
            {
                datas.Columns.Add(myHeaderRecord.Fields[i]);
                i++;


            }

            IEnumerator<DataRecord> records = myReader.ReadDataRecords(n).GetEnumerator();

            while (records.MoveNext())
            {
                DataRecord newRecord = records.Current;

                // Records with fewer fields than columns are accepted, and their remaining columns
                // stay DBNull.
                if (newRecord.Fields.Count > datas.Columns.Count)
                    throw new Exception(string.Format("Data Record has {0} fields, more than the {1} defined in header record", newRecord.Fields.Count, datas.Columns.Count));

                FillRow(datas, newRecord.Fields);

            }

            return datas;
        }
        /// <summary>
        /// Returns -1 until a reader has been opened.
        /// </summary>
        public long Current()
        {
            if (myReader == null)
                return -1;
            else
                return myReader.Current;
        }

        /// <summary>
        /// Counts data records from a fresh reader, leaving it at end of file. Example: a header
        /// plus 3 rows gives 4 reads; the first is skipped, so the count is 3.
        /// </summary>
        public long TotalRecords()
        {

            DataRecord n = null;

            bool isCsv = (myFormat == KBFileFormat.Xsv || myFormat == KBFileFormat.Fxd);

            if (isCsv == false)
                throw new Exception("File format is " + myFormat);

            bool nHeaderDefinedRec = myHeaderDefined;

            OpenReader();
            myReader.Qualified = false;

            n = ReadDataRecord();

            if (n != null && nHeaderDefinedRec == true)
            {
                n = ReadDataRecord();
            }


            long i = 0;

            while (n != null)
            {
                i++;
                n = myReader.ReadDataRecord();
            }

            return i;

        }

    }

}
