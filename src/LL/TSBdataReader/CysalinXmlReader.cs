/*
 * Reads an XML data file described by an ODBCDefinition as a flat run of records, turning the
 * elements and attributes inside the tables marked Include into named string fields. The field
 * names come from a full pre-scan of the file (GetFieldNames), and one XmlDataField per name is
 * kept in _xmlfields in that same order. ReadNextLine then refills those shared field objects for
 * each record, and a record ends at the closing tag of the first included table. Public methods
 * follow an open, read, close pattern on the shared XmlTextReader: OpenFile starts at the top and
 * zeroes the record counter, ReadNextLine or ReadDataRecord advance, and CloseReader releases it.
 * As a result, counting, jumping to a record, length profiling and the Unicode checks each rescan
 * the file from the start. Wherever the file is opened, DTDs are parsed with a null resolver.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;

namespace SydaVan.LL.TSBdataReader
{
    public class CysalinXmlReader
    {

        /// <summary>
        /// Supplies the file path and the declared table list; every scan re-reads the file named
        /// here.
        /// </summary>
        ODBCDefinition _absDefinition;

        /// <summary>
        /// Passed into every DataRecord that is built; it stays null when the one-argument
        /// constructor is used.
        /// </summary>
        HeaderRecord _headerRecord;
        long _currentRecord;
        /// <summary>
        /// Counts the records returned by ReadDataRecord since the last OpenFile; ReadRecordNumber
        /// compares its target against it.
        /// </summary>
        public long Current
        {
            get => _currentRecord;
            set => _currentRecord = value;
        }
        bool _checkForUnicodeData = true;
        bool _rejectUnicodeData = true;
        /// <summary>
        /// Shared by the record-reading methods; CloseReader sets it to null, and ReadDataRecord
        /// reopens from the top when it finds it null.
        /// </summary>
        XmlTextReader xtr;
        List<string> _headerBits;
        /// <summary>
        /// Names of the included tables, in definition order; the first one's end tag closes a
        /// record, so at least one table must be included before records are read.
        /// </summary>
        List<string> _keyCols;
        List<string> _tableNames;
        /// <summary>
        /// Built lazily, only once, and reused for every record; only the values are reset between
        /// records.
        /// </summary>
        List<XmlDataField> _xmlfields;
        bool _fileoOpen = false;

        /// <summary>
        /// Each get runs schema inference over the whole file, unlike _tableNames, which comes from
        /// the definition.
        /// </summary>
        public List<string> TableNames
        {
            get
            {
                return XmlTableList();
            }
        }

        public bool CheckForUnicode { set => _checkForUnicodeData = value; }

        public CysalinXmlReader(ODBCDefinition odbcDefinition)

        {
            _absDefinition = odbcDefinition;
            GetTableList();
        }

        public CysalinXmlReader(ODBCDefinition odbcDefinition, HeaderRecord headerRecord)

        {
            _absDefinition = odbcDefinition;
            _headerRecord = headerRecord;
            GetTableList();
        }

        /// <summary>
        /// Splits the declared tables into included names (_keyCols) and the rest (_headerBits),
        /// while _tableNames keeps all of them in definition order.
        /// </summary>
        void GetTableList()

        {
            _keyCols = new List<string>();
            _headerBits = new List<string>();
            _tableNames = new List<string>();

            foreach (XmlTableDefinition definition in _absDefinition.XmlTables)

            {
                _tableNames.Add(definition.TableName);

                if (definition.Include)

                {
                    _keyCols.Add(definition.TableName);

                }

                else

                {
                    _headerBits.Add(definition.TableName);
                }
            }
        }

        /// <summary>
        /// Columns come from the same GetFieldNames scan that builds _xmlfields, so column names
        /// match field names one for one.
        /// </summary>
        DataTable ReturnDataTable()

        {
            DataTable results = new DataTable();

            foreach (string header in GetFieldNames())

            {
                results.Columns.Add(header);
            }

            return results;
        }

        /// <summary>
        /// Scans the whole file with a private reader and keeps a stack (bits) of open table
        /// elements; names are collected only while the innermost open table is included, and
        /// duplicates are dropped so each name appears once in first-seen order.
        /// </summary>
        public List<string> GetFieldNames()

        {
            // gotTable is true only until the first table element or skipped element is met, so
            // the first non-table element before any table (typically the document root) never
            // becomes a field.
            bool gotHeader = true;
            bool gotTable = true;
            List<string> results = new List<string>();

            XmlTextReader xtr = new XmlTextReader(_absDefinition.Filepath);

            xtr.DtdProcessing = DtdProcessing.Parse;
            xtr.XmlResolver = null;
            List<string> bits = new List<string>();

            while (xtr.Read())

            {
                switch (xtr.NodeType)

                { 
                    case XmlNodeType.Element:

                        // A table element is pushed on the stack, and inclusion is decided by its
                        // own name; the attributes of an included table become fields named
                        // table_attribute, so <Order id="7"> gives Order_id.
                        if (_tableNames.Contains(xtr.Name))

                        {
                            gotTable = false;

                            bits.Add(xtr.Name);

                            gotHeader = _keyCols.Contains(xtr.Name);

                            // Inside a switch, continue moves to the next Read of the while loop
                            // rather than leaving the switch.
                            if (!gotHeader || xtr.AttributeCount <= 0)
                            {
                                continue;
                            }

                            while (xtr.MoveToNextAttribute())

                            {
                                string tryField = $"{bits[bits.Count - 1]}_{xtr.Name}";

                                if (results.Contains(tryField))

                                {
                                    continue;
                                }

                                results.Add(tryField);
                            }

                            break;
                        }

                        if (!gotHeader)

                        {
                            continue;
                        }

                        if (gotTable)

                        {
                            gotTable = false;

                            continue;
                        }

                        string fieldName = "";

                        // With two or more included tables, names are prefixed by the innermost
                        // table, e.g. Qty inside Line gives Line_Qty; with one included table, it
                        // stays Qty.
                        if (_keyCols.Count > 1 && bits.Count > 0)

                        {
                            fieldName = $"{bits[bits.Count - 1]}_{xtr.Name}";
                        }

                        else

                        {
                            fieldName = xtr.Name;
                        }

                        if (results.Contains(fieldName))

                        {
                            continue;
                        }

                        results.Add(fieldName);

                        break;

                    case XmlNodeType.EndElement:

                        // The outermost stack entry is never popped, and only the end tag of the
                        // innermost table pops; inclusion is then recomputed from the table now on
                        // top.
                        if (bits.Count <= 1)

                        {
                            continue;
                        }

                        if (!bits[bits.Count - 1].Equals(xtr.Name))

                        {
                            continue;
                        }

                        bits.Remove(xtr.Name);

                        gotHeader = _keyCols.Contains(bits[bits.Count - 1]);

                        break;
                }
            }
            xtr.Close();

            return results;
        }

        /// <summary>
        /// Reads at most numrows records from the start of the file and fills each row by column
        /// name; a field absent from a record stays "" because ReadNextLine resets all values
        /// first.
        /// </summary>
        public DataTable GetAsDataTable(int numrows)

        {
            DataTable results = ReturnDataTable();
            int numRows = 0;

            OpenFile();

            while (numRows < numrows && ReadNextLine())

            {
                DataRow row = results.NewRow();

                foreach (XmlDataField field in _xmlfields)

                {
                    row[field.Name] = field.Value;
                }

                results.Rows.Add(row);

                numRows++;
            }
            CloseReader();

            return results;
        }

        void ResetFields()

        {
            foreach (XmlDataField field in _xmlfields)

            {
                field.Value = "";
            }
        }

        /// <summary>
        /// Advances the shared reader through one record and fills _xmlfields, returning false once
        /// no more records are found. Each call starts with an empty table stack and with
        /// gotInterestingBits false, so nothing is captured until an included table element opens.
        /// </summary>
        bool ReadNextLine()

        {
            bool gotInterestingBits = false;
            bool gotValue = false;
            bool exit = false;
            string test = "";

            List<string> bits = new List<string>();

            // The first call builds the field list; later calls blank the previous record's values
            // so that stale data never carries over.
            if (_xmlfields == null)

            {
                SetXmlDataFieldList();
            }

            else

            {
                ResetFields();
            }

            while (!xtr.EOF && !exit && xtr.Read())

            {
                switch (xtr.NodeType)

                { 
                    case XmlNodeType.Element:

                        if (_tableNames.Contains(xtr.Name))

                        {
                            bits.Add(xtr.Name);

                            gotInterestingBits = _keyCols.Contains(xtr.Name);

                            // Attribute values go to fields named table_attribute, matching the
                            // names built by GetFieldNames.
                            if (gotInterestingBits && xtr.AttributeCount > 0)

                            {
                                while (xtr.MoveToNextAttribute())

                                {
                                    string attField = $"{bits[bits.Count - 1]}_{xtr.Name}";

                                    foreach (XmlDataField field in _xmlfields)

                                    {
                                        if (!field.Name.Equals(attField))

                                        {
                                            continue;
                                        }

                                        field.Value = xtr.Value;

                                        gotValue = true;

                                        break;
                                    }
                                }
                            }

                            break;
                        }

                        // The candidate name is computed for every non-table element, because the
                        // Text case that follows uses the name of the most recent element.
                        if (_keyCols.Count > 1 && bits.Count > 0)

                        {
                            test = $"{bits[bits.Count - 1]}_{xtr.Name}";
                        }

                        else

                        {
                            test = xtr.Name;
                        }

                        if (!gotInterestingBits)

                        {
                            continue;
                        }

                        // An element node's Value is empty, so this sets the field to "" but still
                        // marks the record as having data; the text itself is filled in by the
                        // Text case.
                        foreach (XmlDataField field in _xmlfields)

                        {
                            if (!field.Name.Equals(test))

                            {
                                continue;
                            }

                            field.Value = xtr.Value;

                            gotValue = true;

                            break;
                        }

                        break;

                    // Text nodes do not set gotValue, so a record counts only when at least one
                    // matching element or attribute was seen.
                    case XmlNodeType.Text:

                        if (!gotInterestingBits)

                        {
                            continue;
                        }

                        foreach (XmlDataField field in _xmlfields)

                        {
                            if (!field.Name.Equals(test))

                            {
                                continue;
                            }

                            field.Value = xtr.Value;

                            break;
                        }

                        break;

                    case XmlNodeType.EndElement:


                        // The end tag of the first included table closes one record; nested
                        // included tables' end tags just pop the stack.
                        if (_keyCols[0].Equals(xtr.Name))

                        {
                            exit = true;

                            continue;
                        }

                        if (bits.Count <= 1)

                            continue;

                        if (!bits[bits.Count - 1].Equals(xtr.Name))
                        {
                            continue;
                        }

                        bits.Remove(xtr.Name);

                        gotInterestingBits = _keyCols.Contains(bits[bits.Count - 1]);

                        break;

                    default:

                        break;
                }
            }

            // Returns true only when something matched and the reader is not at EOF. After the
            // last record, the next call reads the remaining closing tags, hits EOF and returns
            // false.
            return gotValue && !xtr.EOF;
        }

        /// <summary>
        /// Restarts from the top of the file and resets Current to 0; the field list is kept if it
        /// was already built.
        /// </summary>
        void OpenFile()

        {
            xtr = new XmlTextReader(_absDefinition.Filepath);
            _currentRecord = 0;
            _fileoOpen = false;
            xtr.DtdProcessing = DtdProcessing.Parse;
            xtr.XmlResolver = null;
            if (_xmlfields == null)

            {
                SetXmlDataFieldList();
            }
        }

        /// <summary>
        /// Field order follows GetFieldNames, and ReadDataRecord and GetMaxFieldLengths rely on
        /// that order.
        /// </summary>
        void SetXmlDataFieldList()

        {
            _xmlfields = new List<XmlDataField>();
            foreach (string col in GetFieldNames())

            {
                XmlDataField aField = new XmlDataField(col);
                _xmlfields.Add(aField);

            }
        }

        /// <summary>
        /// Makes one full pass counting the records that ReadNextLine accepts, then closes the
        /// shared reader, so any read position held before is lost.
        /// </summary>
        public long GetTotalRecords()

        {
            long curRecord = 0;
            OpenFile();
            while (ReadNextLine())

            {
                curRecord++;
            }

            CloseReader();

            return curRecord;
        }

        public DataRecord First()

        {
            OpenFile();
            return ReadDataRecord();
        }

        /// <summary>
        /// Counts the records in one pass, then rereads from the top up to that number; for a file
        /// with no records, ReadRecordNumber(0) returns an empty DataRecord, not null.
        /// </summary>
        public DataRecord Last()

        {
            long currec = GetTotalRecords();

            return ReadRecordNumber(currec);
        }

        /// <summary>
        /// Returns the next record, opening the file first if no reader is open, or null once
        /// ReadNextLine finds no more records.
        /// </summary>
        public DataRecord ReadDataRecord()

        {
            bool endOfFile = true;
            try
            {
                DataRecord results = new DataRecord(_headerRecord);
                if (xtr == null)

                {
                    OpenFile();

                }

                if (ReadNextLine())

                {
                    List<string> dataBits = new List<string>();

                    foreach (XmlDataField field in _xmlfields)

                    {
                        dataBits.Add(field.Value);
                    }

                    // Values are in _xmlfields order, so the header record's columns must follow
                    // the GetFieldNames order.
                    results = new DataRecord(_headerRecord, dataBits);

                    endOfFile = false;

                    _currentRecord++;
                }

                if (endOfFile)
                {
                    return null;
                }
                else
                {
                    return results;
                }
            }

            catch (Exception expError)
            {
                CloseReader();
                // Only the original exception's message is carried into the new exception.
                throw new Exception("Error in CYSALINDataReader.ReadDataRecord, expError.Message" + "Unknown Error" + expError.Message);
            }
        }

        /// <summary>
        /// Reopens the file and reads until Current reaches recordNumber; for 3, it returns the
        /// third record, or null if only two exist. A value of 0 or less returns an empty
        /// DataRecord, and the reader is closed afterwards.
        /// </summary>
        public DataRecord ReadRecordNumber(long recordNumber)

        {
            DataRecord results = new DataRecord(_headerRecord);

            try
            {
                OpenFile();
                while (_currentRecord < recordNumber && results != null)

                {
                    results = ReadDataRecord();
                }

                CloseReader();
            }
            catch (Exception expError)
            {
                CloseReader();
                throw new Exception("Error in CYSALINDataReader.ReadRecordNumber, expError.Message" + "Unknown Error" + expError.Message);
            }

            return results;
        }
        /// <summary>
        /// Must follow OpenFile, since xtr.Close is called on whatever reader is currently held.
        /// </summary>
        public void CloseReader()

        {
            xtr.Close();
            xtr = null;
        }
        /// <summary>
        /// Makes one pass that records the longest value seen per field, in field order, and
        /// returns the record count through totalrecords; e.g. the values "ab" and "abcd" give 4.
        /// </summary>
        public List<int> GetMaxFieldLengths(out long totalrecords)

        {
            List<int> results = null;
            totalrecords = 0;

            results = new List<int>();

            OpenFile();

            for (int i = 0; i < _xmlfields.Count; i++)

            {
                results.Add(0);

            }

            while (ReadNextLine())

            {
                totalrecords++;

                for (int i = 0; i < _xmlfields.Count; i++)

                {
                    // Length is counted in UTF-16 characters, not bytes.
                    int maxLen = int.Parse(_xmlfields[i].Value.Length.ToString());

                    if (maxLen > results[i])

                    {
                        results[i] = maxLen;
                    }
                }
            }
            CloseReader();

            return results;
        }

        /// <summary>
        /// Infers a schema from the file's contents and returns the table names a DataSet produces
        /// for it, wrapping any failure with the file path.
        /// </summary>
        List<string> XmlTableList()

        {
            List<string> tableList = new List<string>();
            XmlReader reader = null;

            try

            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.XmlResolver = null;
                settings.DtdProcessing = DtdProcessing.Parse;

                reader = XmlReader.Create(_absDefinition.Filepath, settings);

                XmlSchemaInference inference = new XmlSchemaInference();

                // Each inferred schema is written to memory and loaded back into a DataSet, so
                // that the names returned are the DataSet's own table names.
                foreach (XmlSchema schema in inference.InferSchema(reader).Schemas())

                {
                    MemoryStream stream = new MemoryStream();
                    XmlWriter writer = XmlWriter.Create(stream);
                    schema.Write(writer);
                    stream.Position = 0;

                    XmlReader schemaReader = XmlReader.Create(stream);
                    DataSet dataSet = new DataSet();
                    dataSet.ReadXmlSchema(schemaReader);

                    foreach (DataTable table in dataSet.Tables)

                    {
                        tableList.Add(table.TableName);
                    }

                    writer.Flush();
                    writer.Close();
                    reader.Close();
                    schemaReader.Close();
                }
            }

            catch (Exception expError)
            {
                throw new Exception($"Error in CYSALINDataReader.XmlTableList, {_absDefinition.Filepath} Unknown Error {expError.Message}");
            }

            return tableList;
        }

        /// <summary>
        /// When the check is enabled, scans every record and throws at the first field value that
        /// holds a character above 255; the message includes that value.
        /// </summary>
        public void CheckForUnicodeData()

        {
            bool doCheck = _checkForUnicodeData;

            if (doCheck)

            {
                OpenFile();
                while (ReadNextLine())

                {
                    for (int i = 0; i < _xmlfields.Count; i++)

                    {
                        if (!ContainsUnicodeCharacter(_xmlfields[i].Value))

                        {
                        }
                        else

                        {
                            throw new Exception($"The provided file contains Unicode characters within the {_xmlfields[i].Value}");
                        }
                    }
                }

                CloseReader();
            }
        }

        /// <summary>
        /// Row numbers count from 1; a row is written to the rejects file and added to the list
        /// once, at its first field holding such a character.
        /// </summary>
        public List<int> RejectUnicodeData(string rejectsFilename, ref List<string> unicodeExamplesList)

        {
            // The caller's list is emptied first, so it holds only this run's examples.
            unicodeExamplesList.Clear();

            List<int> rejects = new List<int>();

            int rowNumber = 0;

            OpenFile();

            while (ReadNextLine())

            {
                rowNumber++;

                for (int i = 0; i < _xmlfields.Count; i++)

                {
                    string cleanString = _xmlfields[i].Value;
                    if (!ContainsUnicodeCharacter(cleanString))

                    {
                    }
                    else

                    {
                        // Builds a CSV line from every field of the row, stripping double quotes
                        // from each value before wrapping it in quotes; He said "hi" becomes "He
                        // said hi".
                        List<string> allbits = new List<string>();
                        foreach (XmlDataField field in _xmlfields)

                        {
                            string temp = field.Value.Replace("\"", "");
                            allbits.Add("\"" + temp + "\"");
                        }
                        string newstring = string.Join(",", allbits);

                        rejects.Add(rowNumber);

                        // One line is appended per rejected row; AppendText creates the file if
                        // needed, and the file is closed again after each write.
                        StreamWriter sw = File.AppendText(rejectsFilename);
                        sw.WriteLine(newstring);
                        sw.Close();

                        // The check runs after the row is added, so only the first three rejected
                        // rows (counts 1 to 3) are kept as examples.
                        if (rejects.Count < 4)

                        {
                            unicodeExamplesList.Add(newstring);
                        }
                        break;
                    }
                }
            }

            CloseReader();

            return rejects;
        }

        /// <summary>
        /// Flags any UTF-16 code unit above 255, that is, outside Latin-1; 'é' (233) passes, while
        /// '€' (8364) is flagged.
        /// </summary>
        public bool ContainsUnicodeCharacter(string input)

        {
            return input.Any(c => c > 255);
        }
    }
}
