/*
 * Reads records out of an XML data file named by an ODBC definition, turning each occurrence of
 * the first parent table's element into one flat row of string values. Table definitions without a
 * primary key name count as parent tables. GetFieldNames scans the whole file to build the column
 * list, and InitialiseFields turns that list into the shared _fields buffer.
 * ReadXmlDatasetFromFile moves the shared _xmlReader forward one record at a time and overwrites
 * _fields. The public methods open that reader with StartDataReader, loop over records and close
 * it with CloseReader, so only one pass can be in progress at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml;
using System.IO;
using System.Xml.Schema;

using SydaVan.Core.Logging;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.PAF.Resources;
using SydaVan.LL.kbCsv;
using SydaVan.LL.FileAnalyserObjects;
using System.IO.Compression;
using SydaVan.LL.SortMessages;

namespace SydaVan.LL.TSBdataReader
{
    public class CysalinXmlReader
    {
        private ODBCDefinition _odbcDefinition;
        private HeaderRecord _headerRecord;
        /// <summary>
        /// Counts records returned by ReadDataRecord since StartDataReader last reset it to 0;
        /// ReadRecordNumber loops until it reaches the requested number.
        /// </summary>
        private long _current = 0;
        /// <summary>
        /// Forward-only reader shared by all record reads; it is null after CloseReader, and
        /// ReadDataRecord reopens it at the start of the file when it finds it null.
        /// </summary>
        private XmlTextReader _xmlReader;
        /// <summary>
        /// Tables whose definition has no primary key name, in definition order; the end tag of the
        /// entry at index 0 marks the end of a record, so at least one such definition must exist
        /// before any record is read.
        /// </summary>
        private List<string> _firstparenttablenames;
        private List<string> _childtablenames;
        /// <summary>
        /// Every defined table name; an element with one of these names opens a table context
        /// instead of being read as a field.
        /// </summary>
        private List<string> _availabletablenames;
        /// <summary>
        /// One XmlDataField per name from GetFieldNames, in the same order; it is built once and
        /// reused, and each record read overwrites its values.
        /// </summary>
        private List<XmlDataField> _fields;
        private bool _opentable;

        public long Current
        {
            get { return _current; }
            set { _current = value; }
        }
        /// <summary>
        /// Recomputed on every get by inferring a schema from the whole file, so each access
        /// re-reads the file.
        /// </summary>
        public List<string> TableNames
        {
            get {
                return this.CalculateTableNames(); 
            }
        }

        /// <summary>
        /// When false, CheckForUnicodeData returns without reading the file.
        /// </summary>
        private bool _checkForUnicode = true;
        private bool _multipleDataParent = true;
        public bool CheckForUnicode
        {
            set { _checkForUnicode = value; }
        }

        /// <summary>
        /// Builds the table-name lists immediately from the definition; _headerRecord stays unset
        /// and is later passed as-is to the record factories in ReadDataRecord.
        /// </summary>
        public CysalinXmlReader(ODBCDefinition odbcDefinition)
        {
            _odbcDefinition = odbcDefinition;
            this.CreateTableNamesList();
        }

        public CysalinXmlReader(ODBCDefinition odbcDefinition,HeaderRecord headerRecord)
        {
            _odbcDefinition = odbcDefinition;
            _headerRecord = headerRecord;
            this.CreateTableNamesList();
        }

        /// <summary>
        /// Sorts each table definition into a list. For example, Orders with no key and Lines with
        /// key OrderId give parents [Orders], children [Lines] and available [Orders, Lines].
        /// </summary>
        private void CreateTableNamesList()
        {
            _firstparenttablenames = new List<string>();
            _childtablenames = new List<string>();
            _availabletablenames = new List<string>();
            foreach (XmlTableDefinition xmltable in _odbcDefinition)
            {
                _availabletablenames.Add(xmltable.TableName);
                if (String.IsNullOrEmpty(xmltable.PrimaryKeyName))
                {
                    _firstparenttablenames.Add(xmltable.TableName);
                    continue;
                }
                _childtablenames.Add(xmltable.TableName);
            }

            return;
        }

        /// <summary>
        /// Returns an empty DataTable with a column for each field found in the data file.
        /// </summary>
        /// <returns>Returns an empty DataTable.</returns>
        private DataTable MakeEmptyDataTable()
        {
            // Each column is added by name only, so every column holds strings. Column order
            // matches _fields because both come from GetFieldNames, and building the columns costs
            // a full pass over the file.
            DataTable datatable = new DataTable();
            foreach (string fieldname in this.GetFieldNames())
            {
                datatable.Columns.Add(fieldname);
            }
            return datatable;            
        }

        /// <summary>
        /// Makes one pass over the whole file and collects field names in order of first
        /// appearance, with no duplicates. Attributes on a non-root parent-table element and child
        /// elements inside a parent table become fields. Elements inside non-parent tables are
        /// ignored.
        /// </summary>
        public List<string> GetFieldNames()
        {
            // Stays true until the first element is seen, so a leading non-table element, such as
            // an unlisted root, is never taken as a field.
            bool skipelement = true;
            bool inlatesttableofinterest = true;
            List<string> tablepath = new List<string>();
            List<string> fieldnames = new List<string>();

            XmlTextReader xmlreader = new XmlTextReader(_odbcDefinition.FileName);
            // With no resolver, DTD parsing can still run, but external DTDs or entities are not
            // fetched.
            xmlreader.XmlResolver = null;
            xmlreader.DtdProcessing = DtdProcessing.Parse;
            while (xmlreader.Read())
            {
                switch (xmlreader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (_availabletablenames.Contains(xmlreader.Name))
                        {
                            skipelement = false;
                            tablepath.Add(xmlreader.Name);
                            inlatesttableofinterest = _firstparenttablenames.Contains(xmlreader.Name);
                            // The root element (depth 0), or an element that is not a parent
                            // table, adds no attribute fields, although it is still pushed onto
                            // tablepath.
                            if (!inlatesttableofinterest || xmlreader.Depth <= 0)
                                break;
                            while (xmlreader.MoveToNextAttribute())
                            { // Read the attributes.
                                // Attribute fields are always prefixed with their table, e.g.
                                // <Order id="7"> gives Order_id.
                                string attributename = tablepath[tablepath.Count - 1] + "_" + xmlreader.Name;
                                if (!fieldnames.Contains(attributename))
                                    fieldnames.Add(attributename);
                            }
                            break;
                        }
                        if (!inlatesttableofinterest)
                            break;
                        if (skipelement)
                        {
                            skipelement = false;
                            break;
                        }
                        string fieldname = "";
                        // With parents Customer and Order, <Name> inside Order becomes Order_Name;
                        // with a single parent table it stays Name.
                        if (_firstparenttablenames.Count > 1 && tablepath.Count > 0)
                        {
                            fieldname = tablepath[tablepath.Count - 1] + "_" + xmlreader.Name;
                        }
                        else
                        {
                            fieldname = xmlreader.Name;
                        }
                        if (fieldnames.Contains(fieldname))
                            break;
                        fieldnames.Add(fieldname);
                        break;
                    case XmlNodeType.EndElement:
                        // The outermost table is never popped, so tablepath[Count - 1] stays valid
                        // after a removal and the table context can be re-derived from the new
                        // top.
                        if (tablepath.Count <= 1)
                            break;
                        if (tablepath[tablepath.Count - 1].Equals(xmlreader.Name))
                        {
                            tablepath.Remove(xmlreader.Name);
                            inlatesttableofinterest = _firstparenttablenames.Contains(tablepath[tablepath.Count - 1]);
                        }
                        break;
                    default:
                        break;
                }
            }//end of while loop
            xmlreader.Close();

            return fieldnames;
        }

        /// <summary>
        /// returns a datatable populated with data records read from the start of the file
        /// </summary>
        /// <param name="numrows">maximum number of data records to read</param>
        /// <returns>datatable</returns>
        public DataTable GetAsDataTable(int numrows)
        {
            // A numrows of zero or less returns the empty table without reading any record.
            int rowcount = 0;

            DataTable datatable = this.MakeEmptyDataTable();
            this.StartDataReader();
            while (rowcount < numrows)
            {
                if (!ReadXmlDatasetFromFile())
                    break;
                DataRow row = datatable.NewRow();
                // Columns and _fields share one name list, so every field name has a matching
                // column.
                foreach (XmlDataField field in this._fields)
                {
                    row[field.FieldName] = field.FieldValue;
                }
                datatable.Rows.Add(row);
                rowcount++;
            }
            // The reader is closed through CloseReader, so ReadDataRecord opens a new reader.
            this.CloseReader();
            return datatable;
        }

        /// <summary>
        /// Blanks every value so a field missing from the current record does not keep the previous
        /// record's value.
        /// </summary>
        private void ClearDataFromMemory()
        {
            foreach (XmlDataField field in _fields)
            {
                field.FieldValue = "";
            }
        }

        /// <summary>
        /// Reads from the current position up to the end tag of the first parent table and fills
        /// _fields. For example, &lt;Order id="7"&gt;&lt;Name&gt;Ann&lt;/Name&gt;&lt;/Order&gt;
        /// sets Order_id to 7, sets Name to empty when its start tag is read, then sets Name to Ann
        /// from the text node. Returns false once the end of the document is reached.
        /// </summary>
        private bool ReadXmlDatasetFromFile()
        {
            bool foundrow = false;
            bool inlatesttableofinterest = false;
            bool foundrecord = false;
            string currentfield = "";
            // Table context starts empty on each call, so elements before the next table element
            // are ignored until one sets inlatesttableofinterest.
            List<string> tablepath = new List<string>();
            if (_fields == null)
                InitialiseFields();
            else
                ClearDataFromMemory();
            while (!this._xmlReader.EOF && !foundrecord && this._xmlReader.Read())
            {
                switch (this._xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (_availabletablenames.Contains(_xmlReader.Name))
                        {
                            tablepath.Add(_xmlReader.Name);
                            inlatesttableofinterest = _firstparenttablenames.Contains(_xmlReader.Name);
                            if (!inlatesttableofinterest || _xmlReader.Depth <= 0)
                                break;
                            while (_xmlReader.MoveToNextAttribute())
                            {
                                string attributename = tablepath[tablepath.Count - 1] + "_" + _xmlReader.Name;
                                XmlDataField attributefield = _fields.Find(p => p.FieldName == attributename);
                                if (attributefield != null)
                                {
                                    attributefield.FieldValue = _xmlReader.Value;
                                    foundrow = true;
                                }
                            }
                            break;
                        }
                        // The name is worked out before the interest check because the Text case
                        // below writes to whatever field the latest element named.
                        if (_firstparenttablenames.Count > 1 && tablepath.Count > 0)
                            currentfield = tablepath[tablepath.Count - 1] + "_" + _xmlReader.Name;
                        else
                            currentfield = _xmlReader.Name;
                        if (!inlatesttableofinterest)
                            break;
                        XmlDataField elementfield = _fields.Find(p => p.FieldName == currentfield);
                        if (elementfield != null)
                        {
                            // An element's own Value is empty, so this marks the record as found
                            // even for an empty element; the text node that follows supplies the
                            // content.
                            elementfield.FieldValue = _xmlReader.Value;
                            foundrow = true;
                        }
                        break;
                    case XmlNodeType.Text:
                        if (!inlatesttableofinterest)
                            break;
                        XmlDataField textfield = _fields.Find(p => p.FieldName == currentfield);
                        if (textfield != null)
                        {
                            textfield.FieldValue = _xmlReader.Value;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // The record ends here whatever the table path holds, and the stream stays
                        // positioned just after this end tag for the next call.
                        if (_firstparenttablenames[0].Equals(_xmlReader.Name))
                        {
                            foundrecord = true;
                            break;
                        }
                        if (tablepath.Count <= 1)
                            break;
                        if (tablepath[tablepath.Count - 1].Equals(_xmlReader.Name))
                        { // reset the parent name
                            tablepath.Remove(_xmlReader.Name);
                            inlatesttableofinterest = _firstparenttablenames.Contains(tablepath[tablepath.Count - 1]);
                        }
                        break;
                    default:
                        break;
                }
            }
            // A pass that runs off the end of the document returns false, even if it set values on
            // the way.
            return foundrow && !this._xmlReader.EOF;
        }

        /// <summary>
        /// Starts from the top of the file and resets the record counter. It does not close any
        /// reader already held, which the caller must close with CloseReader.
        /// </summary>
        private void StartDataReader()
        {
            _xmlReader = new XmlTextReader(_odbcDefinition.FileName);
            _xmlReader.XmlResolver = null;
            _xmlReader.DtdProcessing = DtdProcessing.Parse;
            _current = 0;
            _opentable = false;
            if (_fields == null)
                InitialiseFields();
        }

        /// <summary>
        /// Needs a complete pass over the file through GetFieldNames before the first record can be
        /// read.
        /// </summary>
        private void InitialiseFields()
        {
            _fields = new List<XmlDataField>();
            foreach (var fieldname in this.GetFieldNames())
            {
                XmlDataField field = new XmlDataField(fieldname);
                _fields.Add( field);
            }
        }

        /// <summary>
        /// returns the total count of records within the xml file
        /// </summary>
        /// <returns>total count of records within the xml file</returns>
        public long GetTotalRecords()
        {
            long numrecords = 0;
            // Counts successful record reads over one complete pass, then closes the reader.
            for (this.StartDataReader(); this.ReadXmlDatasetFromFile(); ++numrecords)
                ;
            this.CloseReader();
            return numrecords;
        }

        /// <summary>
        /// return the first data record in the xml file
        /// </summary>
        /// <returns>First record in the xml file as a DataRecord</returns>
        public DataRecord First()
        {
            // Leaves the reader open with Current at 1, so later ReadDataRecord calls go on from
            // the second record.
            this.StartDataReader();
            return ReadDataRecord();
        }

        /// <summary>
        /// return the last data record in the xml file
        /// </summary>
        /// <returns>Last record in the xml file as a DataRecord</returns>
        public DataRecord Last()
        {
            // Takes two passes, one to count and one to walk to the last record. For an empty file
            // the count is 0, so ReadRecordNumber reads nothing and returns the blank record made
            // by the factory instead of null.
            long recordCount = GetTotalRecords();
            return ReadRecordNumber(recordCount);
        }

        /// <summary>
        /// Reads the next record from the open reader, or from the start of the file if none is
        /// open. Values are taken in _fields order, Current is incremented, and null is returned
        /// when no record remains.
        /// </summary>
        public DataRecord ReadDataRecord()
        {
            bool eof = true;
            DataRecord dr = DataRecordFactory.CreateDataRecord(_headerRecord);
            try
            {
                if (_xmlReader == null)
                    this.StartDataReader();
                if (this.ReadXmlDatasetFromFile())
                {
                    List<string> fieldValues = new List<string>();

                    foreach (XmlDataField field in _fields)
                    {
                        fieldValues.Add(field.FieldValue);
                    }
                    dr = RecordFactory.CreateDataRecord(_headerRecord, fieldValues);
                    eof = false;
                    _current += 1L;
                }
            }
            catch (Exception ex)
            {
                this.CloseReader();
                // The reader is closed before the new Exception is thrown, and only the original
                // message text is carried over.
                throw new Exception("Exception occured while trying to read the record number: " + ex.Message);
            }
            if (!eof)
                return dr;
            return null;
        }

        /// <summary>
        /// Returns the DataRecord at the given position in the file
        /// </summary>
        /// <param name="recordNumber">record number at which to extract DataRecord</param>
        /// <returns></returns>
        public DataRecord ReadRecordNumber(long recordNumber)
        {
            // Record numbers start at 1: asking for 3 reads records 1, 2 and 3 and returns the
            // third. A number of 0 or less returns the blank factory record, and a number past the
            // end returns null.
            DataRecord dataRecord = DataRecordFactory.CreateDataRecord(_headerRecord);
            try
            {
                this.StartDataReader();
                while (_current < recordNumber)
                {
                    dataRecord = this.ReadDataRecord();
                    if (dataRecord == null)
                        break;
                }
                // Closing here means a later ReadDataRecord starts again from the first record.
                this.CloseReader();
            }
            catch (Exception ex)
            {
                this.CloseReader();
                throw new Exception("Exception occured while trying to read record number " + ex.Message);
            }
            return dataRecord;
        }

        /// <summary>
        /// Must only be called while a reader is open, because _xmlReader is dereferenced without a
        /// null check.
        /// </summary>
        public void CloseReader()
        {
            this._xmlReader.Close();
            this._xmlReader = null;
        }
        
        /// <summary>
        /// Returns a list of the maximum field lengths for each field in the data file.
        /// </summary>
        /// <param name="totalrecords">Number of records read from the data file.</param>
        /// <returns>List of maximum lengths of each field.</returns>
        public List<int> GetMaxFieldLengths(out long totalrecords)
        {
            // Lengths are measured after trimming and follow _fields order. For example, values "
            // ab " and "abcd" in one field give 4; with no records every length stays 0.
            List<int> fieldlengths = new List<int>();
            totalrecords = 0L;
            this.StartDataReader();
            for (int iField = 0; iField < this._fields.Count; iField++)
            {
                fieldlengths.Add(0);
            }
            while (this.ReadXmlDatasetFromFile())
            {
                ++totalrecords;
                int iFieldCounter = 0;
                while (iFieldCounter < this._fields.Count)
                {
                    int iTrueFieldLength = this._fields[iFieldCounter].FieldValue.Trim().Length;
                    if (iTrueFieldLength > fieldlengths[iFieldCounter])
                        fieldlengths[iFieldCounter] = iTrueFieldLength;
                    ++iFieldCounter;
                }
            } //\while
            this.CloseReader();
            return fieldlengths;
        }

        /// <summary>
        /// Infers the schema of the data file and returns the names of the tables it describes.
        /// </summary>
        /// <returns>List of table names within the data file.</returns>
        private List<string> CalculateTableNames()
        {
            // Infers an XSD from the data file, serialises each inferred schema to memory and
            // loads it into a DataSet, then collects the names of the tables that DataSet defines.
            // Any failure is rethrown with the file name in its message.
            XmlReader xmlr = null;
            List<string> tablenames = new List<string>();
            try { 
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.XmlResolver = null;
                settings.DtdProcessing = DtdProcessing.Parse;
                xmlr = XmlReader.Create(_odbcDefinition.FileName, settings);
                IEnumerable<XmlSchema> schemas = new XmlSchemaInference().InferSchema(xmlr).Schemas().Cast<XmlSchema>();
                using (IEnumerator<XmlSchema> enumerator1 = schemas.GetEnumerator())
                {
                    while (enumerator1.MoveNext())
                    {
                        XmlSchema inSchema = enumerator1.Current;

                        // The schema is written to a memory stream and rewound so that
                        // DataSet.ReadXml can read it back through a new reader.
                        var stream = new MemoryStream();
                        var writer = XmlWriter.Create(stream);
                        inSchema.Write(writer);
                        stream.Position = 0;
                        var tmpxmlr = XmlReader.Create(stream);

                        DataSet ds = new DataSet();
                        ds.ReadXml(tmpxmlr);
                        IEnumerable<DataTable> tables = ds.Tables.Cast<DataTable>();
                        using (IEnumerator<DataTable> enumerator2 = tables.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                DataTable t = enumerator2.Current;
                                tablenames.Add(t.TableName);
                            }
                        }
                        writer.Close();
                        tmpxmlr.Close();

                        xmlr.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Some errors were found within the structure of the data file {0}. {1}", this._odbcDefinition.FileName, ex.Message));
            }
            return tablenames;
        }

        /// <summary>
        /// True when any character code is above 255, outside the single-byte Latin-1 range. For
        /// example, é (233) passes and € (8364) does not. A null input throws.
        /// </summary>
        public bool ContainsUnicodeCharacter(string input)
        {
            string SanitisedValue = input;
            return SanitisedValue.Where(c => (c > 255)).Any();
        }

        /// <summary>
        /// Reads every record of the data file and throws when a field value
        /// holds characters outside the single-byte range.
        /// </summary>
        public void CheckForUnicodeData()
        {
            // When the check is turned off, the method returns before any reader is opened.
            bool checkForUnicode = this._checkForUnicode;
            if (!checkForUnicode)
                return;
            this.StartDataReader();
            while (this.ReadXmlDatasetFromFile())
            {
                foreach (var field in _fields)
                {
                    if (ContainsUnicodeCharacter(field.FieldValue))
                        throw new System.ArgumentOutOfRangeException("Outside of range reading the contents of the field " + field.FieldValue);
                }
            }
            this.CloseReader();
        }

        /// <summary>
        /// Reads every record of the data file, writes the records holding characters outside the
        /// single-byte range to the rejects file and collects the record numbers of those records.
        /// </summary>
        /// <param name="rejectsFilename">Filename of the rejects file.</param>
        /// <param name="unicodeExamplesList">Receives examples of the rejected records.</param>
        /// <returns>Record numbers of the rejected records.</returns>
        public List<int> RejectUnicodeData(string rejectsFilename, ref List<string> unicodeExamplesList)
        {
            // The examples list is emptied first, so it only ever holds examples from this call.
            unicodeExamplesList.Clear();
            List<int> badRecordCountList = new List<int>();
            int badPositionsListIndex=0;
            this.StartDataReader();

            while (this.ReadXmlDatasetFromFile())
            {
                // Record numbers start at 1 and count every record read, rejected or not.
                badPositionsListIndex++;
                foreach (var fieldval in this._fields)
                {
                    string fieldValue = fieldval.FieldValue;
                    bool containsUncodeData = ContainsUnicodeCharacter(fieldValue);

                    // The record is handled once, at its first offending field.
                    if (containsUncodeData)
                    {
                        List<string> tmpRecordList = new List<string>();
                        foreach (XmlDataField f in _fields)
                        {
                            // Each value is written as a CSV field: inner quotes are doubled and
                            // the value is wrapped in quotes, so He said "hi" becomes "He said
                            // ""hi""".
                            string tmpFieldValue = f.FieldValue.Replace("\"", "\"\"");
                            tmpFieldValue = String.Concat("\"", tmpFieldValue, "\"");
                            tmpRecordList.Add(tmpFieldValue);
                        }
                        string unicodeExample = String.Join(",", tmpRecordList);
                        badRecordCountList.Add(badPositionsListIndex);
                        System.IO.StreamWriter sw;

                        // The rejects file is opened in append mode for each rejected record, so
                        // lines from earlier runs are kept.
                        sw = System.IO.File.AppendText(rejectsFilename);
                        // Each rejected record is written on its own line.
                        sw.WriteLine(unicodeExample);
                        sw.Close();
                        // Only the first three rejected records are kept as examples, because the
                        // count is checked after the current record is added.
                        if (badRecordCountList.Count < 4)
                        {
                            unicodeExamplesList.Add(unicodeExample);
                        }
                        break;
                    }
                }
            }
            this.CloseReader();

            return badRecordCountList;
        }
    }
}
