/*
 * Defines the base output writer that holds an ordered column layout, a target file name, an
 * encoding and an open stream. Callers build the layout with the AddField and AddFields overloads,
 * which place each new column directly after the previous one. GetWriter picks a concrete writer
 * from the output format, copies the relevant options onto it and loads its columns from the same
 * options. The base Write overloads and Initialise do nothing, so derived writers supply the
 * actual output. Open creates the stream from FileName and Close releases it.
 */
using System;
using System.Collections.Generic;

using cellsOleDb;
using ibex;
using protobuf_dpsFiles;
using SydaVan.IO.Columns;
using SydaVan.IO.Options;
using SydaVan.LL.Exceptions;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Logger;
using SydaVan.LL.Utilities;

namespace SydaVan.IO.Writers
{
    public class FileWriter
    {
        #region Properties

        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Created by Open and released in Close, so Close needs a prior successful Open.
        /// </summary>
        internal System.IO.StreamWriter writer;

        /// <summary>
        /// Every constructor sets this to true, so it reads true before Open is called; only Close
        /// sets it back to false.
        /// </summary>
        internal bool isOpen;

        internal bool headerWritten;

        /// <summary>
        /// When true, GetColumnName prefers a column's AnonMap over its MapTo.
        /// </summary>
        internal bool useColumnNames;

        internal bool HeaderWritten
        {
            get { return headerWritten; }
            set { headerWritten = value; }
        }

        internal bool UseColumnNames
        {
            get { return useColumnNames; }
            set { useColumnNames = value; }
        }

        /// <summary>
        /// List order matters: each column's ordinal is its index here and its offset is derived
        /// from the column before it.
        /// </summary>
        internal List<FileColumn> fileColumns = new List<FileColumn>();

        public List<FileColumn> Columns
        {
            get { return fileColumns; }
            set { fileColumns = value; }
        }

        /// <summary>
        /// Defaults to code page 1252 unless a constructor that takes an encoding replaces it.
        /// </summary>
        internal System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);

        #endregion

        public FileWriter()
        {
            isOpen = true;
        }

        public FileWriter(string fileName, System.Text.Encoding encoding)
        {
            _fileName = fileName;
            this.encoding = encoding;
            isOpen = true;
        }

        public FileWriter(System.Text.Encoding encoding)
        {
            isOpen = true;
            this.encoding = encoding;
        }


        #region Methods

        public virtual void Open()
        {
            // Only an empty name is rejected here.
            if (_fileName == "")
            {
                throw new IbexException("Output File Name Required.");
            }

            writer = SydaVan.IO.SBFileUtils.OpenOutputFileAsStream(_fileName, false, encoding);

            isOpen = true;
        }


        public virtual void Close(bool WriteIniFile)
        {
            // The stream is closed through SafeClose and then disposed.
            SydaVan.IO.SBFileUtils.SafeClose(writer);
            writer.Dispose();

            isOpen = false;
        }


        /// <summary>
        /// The offset is the previous column's Offset plus its Length, so lengths 10 and 5 put a
        /// third column at offset 15. The column's ordinal is the count before it is added.
        /// </summary>
        public void AddField(string name, Type type)
        {
            int offset;

            if (this.fileColumns.Count == 0)
            {
                offset = 0;
            }
            else
            {
                FileColumn lastColumn = this.fileColumns[this.fileColumns.Count - 1];
                offset = lastColumn.Offset + lastColumn.Length;
            }

            // Without an explicit length, the new column's Length is whatever FileColumn sets, and
            // the next column's offset is based on it.
            FileColumn col = new FileColumn(name, type, this.fileColumns.Count, offset);

            this.fileColumns.Add(col);
        }


        public void AddField(string name, Type type, int len)
        {
            int offset;

            if (this.fileColumns.Count == 0)
            {
                offset = 0;
            }
            else
            {
                FileColumn lastColumn = this.fileColumns[this.fileColumns.Count - 1];
                offset = lastColumn.Offset + lastColumn.Length;
            }

            FileColumn col = new FileColumn(name, type, len, this.fileColumns.Count, offset);

            this.fileColumns.Add(col);
        }

        /// <summary>
        /// Each field becomes a string column of its declared length, added in list order.
        /// </summary>
        public void AddFields(List<OutputField> list)
        {
            foreach (OutputField f in list)
            {
                this.AddField(f.Name, typeof(string), f.Length);
            }
        }


        /// <summary>
        /// Base implementation writes nothing and returns 0; derived writers override both Write
        /// overloads.
        /// </summary>
        public virtual int Write(string buffer, SimpleDataTableMapCollection maps, OperationLogger audit, int truncations)
        {
            return 0;
        }

        public virtual int Write(List<string> data, string informationondata, OperationLogger audit, int truncations)
        {
            return 0;
        }

        public virtual void Initialise()
        {
        }

        public void AddFields(DataFileOptions outputInfo)
        {
            // First pass: every option becomes a string column with its length, in option order.
            foreach (var q in outputInfo.ToList())
            {
                this.AddField(q.Name, typeof(string), q.Length);
            }

            // Second pass: each column takes mapping data from the first option with the same name
            // (case-sensitive) that has a SimpleStructure. The break stops the search there, and
            // columns with no such option keep their mapping values unchanged.
            foreach (FileColumn col in this.fileColumns)
            {
                foreach (var q in outputInfo.ToList())
                {
                    if (col.Name.Equals(q.Name))
                    {
                        if (q.SimpleStructure != null)
                        {
                            col.SimpleStructure = q.SimpleStructure;
                            col.AnonMap = q.SimpleStructure;
                            col.MapTo = q.Name;
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Field i takes its name from GetAllFields()[i] and its length from FieldLengths[i], so
        /// both must hold at least FieldCount entries.
        /// </summary>
        public void AddFields(HeaderRecord headerRec)
        {
            for (int i = 0; i < headerRec.FieldCount; i++)
            {
                this.AddField(headerRec.GetAllFields()[i], typeof(string), headerRec.FieldLengths[i]);
            }
        }

        internal static int ReportEmptyMappings(string toConvert, SimpleDataTableMap aliasMap, OperationLogger audit, int conversions, string section)
        {
            // The check only applies when the map's Length differs from the NotTruncated marker.
            // Otherwise the count comes back unchanged.
            if (SimpleStructure.NotTruncated != aliasMap.Length)
            {
                // ConvertedValue is laid over toConvert at the map's length.
                string newContent = Global.OverLayString(toConvert, aliasMap.Length, aliasMap.ConvertedValue);

                // Only a result that is blank after trimming is audited and counted. The caller
                // gets the updated running count back.
                if (newContent.Trim().Equals(""))
                {
                    audit.Audit(string.Concat(new string[] { cellsOleDb.Constant.Converted, section, cellsOleDb.Constant.To, newContent, cellsOleDb.Constant.Was }));
                    conversions++;
                }

            }

            return conversions;
        }
        #endregion


        #region Static Get Writer

        public static FileWriter GetWriter(string fileName, DataFileOptions outputInfo, System.Text.Encoding encoding)
        {

            // Delimited writers also get the separator setting and header flag. Fixed-width, XML
            // and SQLite writers get the overwrite flag, and the file name is set through the
            // constructor or the FileName property.
            switch (outputInfo._Format)
            {
                case OutputFileFormat.Delimited:
                    var sep = new DelimWriter(fileName, encoding);
                    sep.Fd = outputInfo._Fd;
                    sep.IncludeHeaders = outputInfo.IncludeHeaders;
                    sep.ValueDelimiter = outputInfo.getValueDelimiter();
                    sep.OverwriteExisting = outputInfo.OverwriteExisting;
                    sep.AddFields(outputInfo);
                    return sep;

                case OutputFileFormat.FixedWidth:
                    var fix = new FixedWriter(fileName, encoding);
                    fix.ValueDelimiter = outputInfo.getValueDelimiter();
                    fix.OverwriteExisting = outputInfo.OverwriteExisting;
                    fix.AddFields(outputInfo);
                    return fix;

                case OutputFileFormat.Dbf:
                    var dbf = new DbfWriter(encoding);
                    dbf.FileName = fileName;
                    dbf.AddFields(outputInfo);

                    foreach (OutputField q in outputInfo.ToList())
                    {
                        dbf.AddField(q.Name, 'C', q.Length);
                    }

                    return dbf;

                case OutputFileFormat.Xml:
                    var xml = new XmlWriter(encoding);
                    xml.OverwriteExisting = outputInfo.OverwriteExisting;
                    xml.FileName = fileName;
                    xml.AddFields(outputInfo);


                    return xml;

                case OutputFileFormat.Sqlite:
                    LiteWriter writer = new LiteWriter();
                    writer.OverwriteExisting = outputInfo.OverwriteExisting;
                    writer.FileName = fileName;
                    writer.AddFields(outputInfo);
                    return writer;

                default:
                    // Any other format value stops with an IbexException whose message includes
                    // the format.
                    throw new IbexException(Constant.cannotParseOuputFormat + outputInfo._Format);
            }
        }

        /// <summary>
        /// Matches columns by name without regard to case, and the first match wins.
        /// </summary>
        internal string GetColumnName(string a)
        {
            string origValue = a;
            foreach (FileColumn c in this.fileColumns)
            {
                if (c.Name.ToLower().Equals(origValue.ToLower()))
                {
                    if (this.useColumnNames)
                    {
                        // AnonMap is returned only when column names are in use and it is set.
                        // Otherwise MapTo is returned.
                        if (c.AnonMap != null)
                        {
                            return c.AnonMap;
                        }
                    }

                    return c.MapTo;
                }
            }

            // A name that matches no column is returned as given.
            return a;
        }

        #endregion


    }
}
