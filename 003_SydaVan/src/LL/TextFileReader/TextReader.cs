/*
 * Reads delimited or fixed-width text files record by record through one shared CsvReader, and
 * keeps a HeaderRecord of field names and widths. A constructor picks the format: either directly
 * from a KBFileFormat, or from a file definition whose fields also seed the header and whose
 * format string sets the separator. OpenReader builds and opens the CsvReader and fills the
 * header. The other reading methods then pull records from that same reader. Last, the length scan
 * and the record count all read forward through the stream, so they move the current record
 * number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using SydaVan.LL.kbCsv;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.SortMessages;
using SydaVan.LL.Swift.Fixed;
using Format = SydaVan.LL.Swift.Fixed.FileEnums.Format;

namespace SydaVan.LL.TextFileReader
{
    public partial class TextReader
    {
        private CsvReader csvReader;
        private string fileName;
        private bool bUnicode;
        /// <summary>
        /// Set true only when a file definition has format "Fxd". In that case GetMaxFieldLengths
        /// returns the definition's widths instead of scanning the file.
        /// </summary>
        private bool fromStdXsvFile = false;
        private char sep = ',';
        private FileDefinitionInput fileDef;
        private HeaderRecord originalHeader;
        private KBFileFormat format;
        /// <summary>
        /// When true, the first line read after readHeader counts as a header, and
        /// GetMaxFieldLengths and TotalRecords skip it.
        /// </summary>
        private bool headerRead = false;

        public TextReader()
        {
        }

        public KBFileFormat KbFormat
        {
            get { return format; }
            set { this.format = value; }
        }

        public bool ProcessUnicode
        {
            set { bUnicode = value; }
        }

        public bool HeaderRecordDefined
        {
            get { return headerRead; }
            set { headerRead = value; }
        }

        public char Seperator
        {
            get { return sep; }
            set { sep = value; }
        }

        /// <summary>
        /// Only Delimited takes its separator from the definition, and that separator must be
        /// exactly one character: ";" gives ';', while ";;" throws. Any format string not matched
        /// here also throws.
        /// </summary>
        private void calculateSeperator()
        {
            if (fileDef.Format == Format.CSVDelimited.ToString())
            {
                sep = ',';
                return;
            }

            if (fileDef.Format == Format.PipeDelimited.ToString())
            {
                sep = '|';
                return;
            }

            if (fileDef.Format == Format.TabDelimited.ToString())
            {
                // Character code 9 is the tab character.
                sep = Convert.ToChar(9);
                return;
            }

            if (fileDef.Format == Format.Delimited.ToString())
            {
                if (fileDef.Seperator.Length == 1)
                {
                    sep = fileDef.Seperator[0];
                }
                else
                {
                    throw new Exception("Invalid Seperator Length :" + fileDef.Seperator);
                }
                return;
            }

            if (fileDef.Format == Format.SQL.ToString())
            {
                sep = '!';
                return;
            }
            throw new Exception("Unable to calculate seperator for format :" + fileDef.Format);
        } //calculateSeperator()

        public HeaderRecord HeaderRecord
        {
            get { return originalHeader; }
        }

        /// <summary>
        /// For Fxd the reader gets only the field metadata. For Xsv it also gets the separator and
        /// the Unicode flag. The quote character is taken from the first character of the
        /// definition's Quotes only when Unicode is set. QuotedRecords is switched on only after
        /// open. The header is read into the same originalHeader instance that is returned, so
        /// HeaderRecord reflects it.
        /// </summary>
        public HeaderRecord OpenReader()
        {
            switch (this.format)
            {
                case KBFileFormat.Fxd:
                    csvReader = new CsvReader(this.fileName, this.fileDef != null ? this.fileDef.FileMetaInfo : null, KBFileFormat.Fxd);
                    break;
                case KBFileFormat.Xsv:
                    CsvReader mycsvReader = new CsvReader(this.fileName, this.fileDef != null ? this.fileDef.FileMetaInfo : null, KBFileFormat.Xsv);
                    mycsvReader.Seperator = sep;
                    mycsvReader.Unicode = this.fileDef != null && this.fileDef.Unicode;
                    csvReader = mycsvReader;
                    if (this.fileDef != null && this.fileDef.Unicode)
                    {
                        csvReader.Quotes = fileDef.Quotes[0];
                    }
                    break;
            }
            csvReader.open(true);
            csvReader.QuotedRecords = true;
            csvReader.ReadHeader(originalHeader);
            return originalHeader;
        }

        public void CloseReader()
        {
            csvReader.close();
        }

        public TextReader(string filePath, KBFileFormat format)
        {
            this.fileName = filePath;
            this.format = format;
            this.originalHeader = new HeaderRecord();
            this.fromStdXsvFile = false;
            this.fileDef = null;
        }

        /// <summary>
        /// Header names and widths are copied from the definition's fields in their order. A format
        /// of "Fxd" selects fixed width. Any other value selects Xsv and calls calculateSeperator,
        /// so an unknown format fails here in the constructor.
        /// </summary>
        public TextReader(string filePath, FileDefinitionInput fileDefinition)
        {
            this.fileName = filePath;
            this.fileDef = fileDefinition;
            this.originalHeader = new HeaderRecord();
            foreach (FileDefinitionField field in this.fileDef.FileMetaInfo)
            {
                this.originalHeader.FieldNames.Add(field.Name);
                this.originalHeader.FieldWidths.Add(field.Width);
            }
            if (fileDef.Format == "Fxd")
            {
                this.format = KBFileFormat.Fxd;
                this.fromStdXsvFile = true;
            }
            else
            {
                this.format = KBFileFormat.Xsv;
                calculateSeperator();
                this.fromStdXsvFile = false;
            }

            headerRead = fileDefinition.HeaderRecord;

        }

        /// <summary>
        /// Calls readHeader before taking the next record.
        /// </summary>
        public DataRecord First()
        {
            this.readHeader();
            return csvReader.ReadRecord();
        }

        public DataRecord ReadDataRecord()
        {
            return csvReader.ReadRecord();
        }

        /// <summary>
        /// Keeps reading until ReadRecord returns null and returns the last non-null record, or
        /// null if no records remain. The reader is left at the end of the file.
        /// </summary>
        public DataRecord Last()
        {
            DataRecord y = csvReader.ReadRecord();
            DataRecord x = y;
            while (x != null)
            {
                y = x;
                x = csvReader.ReadRecord();
            }

            return y;
        }

        /// <summary>
        /// The loop only reads forward, so a target behind the current number first goes through
        /// readHeader. The method returns the last record read, or null if the file ends first. If
        /// the current number already equals the target, nothing is read and the result is null;
        /// for example, asking for record 5 while at 5 gives null.
        /// </summary>
        public DataRecord ReadRecordNumber(long recordNumber)
        {
            long current = csvReader.getCurrentRecordNumber();

            if (recordNumber < current)
            {
                HeaderRecord h = this.readHeader();
            }

            DataRecord d = null;
            while (csvReader.getCurrentRecordNumber() < recordNumber)
            {
                d = csvReader.ReadRecord();
                if (d == null)
                {
                    break;
                }
            }
            return d;
        }

        /// <summary>
        /// Values are copied by position. The caller checks that a record never has more values
        /// than the table has columns.
        /// </summary>
        private void assignAColumns(DataTable dt, IList<string> d)
        {
            DataRow r = dt.NewRow();
            for (int i = 0; i < d.Count; i++)
            {
                r[i] = d[i];
            }
            dt.Rows.Add(r);
        }

        /// <summary>
        /// Widths are reset to zero and the file is scanned with QuotedRecords off. A header line
        /// is skipped when headerRead is set. The width list grows for records with more fields
        /// than the header. Each width keeps the longest value seen; for example, "ab" then "xyz"
        /// in column 0 gives 3. The results overwrite originalHeader.FieldWidths.
        /// </summary>
        public IList<int> GetMaxFieldLengths()
        {
            if (fromStdXsvFile == true)
            {
                return this.originalHeader.FieldWidths;
            }

            if (format == KBFileFormat.Xsv)
            {
                DataRecord d = null;
                for (int i = 0; i < this.originalHeader.FieldWidths.Count; i++)
                    this.originalHeader.FieldWidths[i] = 0;
                readHeader();
                csvReader.QuotedRecords = false;
                d = ReadDataRecord();
                if (d != null && headerRead)
                {
                    d = ReadDataRecord();
                }

                while (d != null)
                {
                    if (this.originalHeader.FieldWidths.Count < d.FieldNames.Count)
                    {
                        while (this.originalHeader.FieldWidths.Count < d.FieldNames.Count)
                        {
                            this.originalHeader.FieldWidths.Add(0);
                        }
                    }

                    for (int i = 0; i < d.FieldNames.Count; i++)
                    {
                        int len = d.FieldNames[i].Length;
                        if (len > this.originalHeader.FieldWidths[i])
                        {
                            this.originalHeader.FieldWidths[i] = len;
                        }
                    } //for
                    d = csvReader.ReadRecord();
                }     //while
                return originalHeader.FieldWidths;
            }
            else
            {
                // An Fxd file opened without a definition reaches this point.
                throw new Exception("Invalid format in getMaxFieldLengths : " + this.format);
            }
        } //getMaxFieldLengths()

        /// <summary>
        /// Columns are named from the header. The method enumerates what ReadRecordsInChunks(n)
        /// yields, and a record with more values than columns throws. A record with fewer values
        /// leaves its remaining cells as DBNull.
        /// </summary>
        public DataTable GetAsDataTable(int n)
        {
            if (csvReader == null)
                this.readHeader();

            DataTable d = new DataTable();
            for (int i = 0; i < this.originalHeader.FieldNames.Count; i++)
            {
                d.Columns.Add(this.originalHeader.FieldNames[i]);
            }

            // If csvReader already exists, reading continues from its current position.
            IEnumerator<DataRecord> records = csvReader.ReadRecordsInChunks(n).GetEnumerator();
            while (records.MoveNext())
            {
                DataRecord record = records.Current;
                if (record.FieldNames.Count > d.Columns.Count)
                    throw new SortRuntimeException("No of fields " + record.FieldNames.Count + " in line greater than header fields " + d.Columns.Count);
                assignAColumns(d, record.FieldNames);
            }

            return d;
        }

        /// <summary>
        /// Returns -1 before any reader has been created.
        /// </summary>
        public long Current()
        {
            if (this.csvReader == null)
                return -1;

            return csvReader.getCurrentRecordNumber();
        }

        /// <summary>
        /// Counts the data records remaining after readHeader, dropping one line when headerRead is
        /// set. For example, a header plus three lines gives 3. Quoting is turned off for the
        /// count, and the stream is consumed.
        /// </summary>
        public long TotalRecords()
        {
            if (!(this.format == KBFileFormat.Xsv || this.format == KBFileFormat.Fxd))
                throw new Exception("Invalid File format :" + this.format);

            DataRecord d = null;
            readHeader();
            csvReader.QuotedRecords = false;
            d = ReadDataRecord();
            if (d != null && headerRead)
            {
                d = ReadDataRecord();
            }
            long total = 0;
            while (d != null)
            {
                total++;
                d = csvReader.ReadRecord();
            }
            return total;
        }
    }
}
