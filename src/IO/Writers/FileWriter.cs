/*
 * Builds a list of output columns and opens, writes and closes one output file, with a static
 * factory that picks the concrete writer for a chosen output format. Columns are added in order,
 * and each new column's offset is worked out from the column before it, so the list describes
 * consecutive positions in a record. The factory fills that list from the output options, and name
 * resolution reads it to pick either the column name or its client alias. A caller runs Open
 * before writing and Close afterwards, because both use the shared writer field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.Core;
using SydaVan.IO.Columns;
using SydaVan.IO.Options;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Logger;
using SydaVan.LL.Utilities;

namespace SydaVan.IO.Writers
{
    public class FileWriter
    {
        private string Filename;
        internal System.IO.StreamWriter writer;
        internal Boolean isOpen;
        internal Boolean appending;
        internal Boolean useAlias;

        public string FileName
        {
            get { return Filename; }
            set { Filename = value; }
        }

        internal bool Appending
        {
            get { return appending; }
            set { appending = value; }
        }

        internal bool UseAlias
        {
            get { return useAlias; }
            set { useAlias = value; }
        }

        internal List<FileColumn> columns = new List<FileColumn>();
        /// <summary>
        /// Code page 1252 is the default unless a constructor supplies another encoding.
        /// </summary>
        internal Encoding encoding = Encoding.GetEncoding(1252);

        public FileWriter()
        {
            isOpen = true;
        }

        public FileWriter(string fileName, Encoding encoding)
        {
            Filename = fileName;
            this.encoding = encoding;
            isOpen = true;
        }

        public FileWriter(Encoding encoding)
        {
            isOpen = true;
            this.encoding = encoding;
        }


        /// <summary>
        /// Only an exactly empty name is rejected here; the writer is created with append set to
        /// false, so an existing file is overwritten.
        /// </summary>
        public virtual void Open()
        {
            if (Filename == String.Empty)
            {
                throw new Exception("The output file name is empty");
            }
            this.writer = new System.IO.StreamWriter(Filename, false, this.encoding);
            this.isOpen = true;
        }


        public virtual void Close(Boolean WriteIniFile)
        {
            this.writer.Close();
            this.writer.Dispose();
            this.isOpen = false;
        }

        //columns to use in this table
        public List<FileColumn> Columns
        {
            get { return columns; }
            set { columns = value; }
        }

        /// <summary>
        /// The offset is the previous column's Offset plus its Len. For example, columns of length
        /// 10 and 5 give offsets 0, 10 and 15 for the next three columns.
        /// </summary>
        public void AddField(string name, Type type)
        {
            int offset = 0;
            if (columns.Count > 0)
            {
                FileColumn lastColumn = columns[columns.Count - 1];
                offset = lastColumn.Len + lastColumn.Offset;
            }
            columns.Add(new FileColumn(name, type, columns.Count, offset));
        }

        public void AddField(string name, Type type, int len)
        {
            int offset = 0;
            if (columns.Count > 0)
            {
                FileColumn lastColumn = columns[columns.Count - 1];
                offset = lastColumn.Len + lastColumn.Offset;
            }
            columns.Add(new FileColumn(name, type, len, columns.Count, offset));
        }

        public void AddFields(List<OutputField> list)
        {
            foreach (OutputField f in list)
            {
                this.AddField(f.FieldName, typeof(string), f.Len);
            }
        }

        /// <summary>
        /// The base version writes nothing and returns 0; the concrete writers returned by
        /// GetWriter can override it.
        /// </summary>
        public virtual Int32 Write(string buffer, SimpleDataTableMapCollection maps, OperationLogger audit,
            int truncations)
        {
            return 0;
        }

        public virtual Int32 Write(List<string> data, string informationondata, OperationLogger audit, int truncations)
        {
            return 0;
        }

        public virtual void Initialise()
        {
        }

        /// <summary>
        /// The first loop creates one string column per output field. The second loop copies
        /// settings onto every column whose name matches exactly, including columns added earlier.
        /// With duplicate field names, the last match wins for each setting except DefaultValue,
        /// which is copied only when it is not null.
        /// </summary>
        public void AddFields(DataFileOptions outputInfo)
        {
            foreach (OutputField o in outputInfo.OutputFields)
            {
                this.AddField(o.FieldName, typeof(String), o.Len);
            }

            foreach (FileColumn column in this.columns)
            {
                foreach (OutputField o in outputInfo.OutputFields)
                {
                    if (column.ColumnName == o.FieldName)
                    {
                        if (o.DefaultValue != null)
                        {
                            column.DefaultValue = o.DefaultValue;
                        }

                        column.KeyType = o.KeyType;
                        column.InputColumn = o.InputColumn;
                        column.ConversionFormula = o.ConversionFormula;
                        column.SourceName = o.SourceField;
                        column.ClientName = o.ClientAddressFieldName;
                    }
                }
            }
        }

        /// <summary>
        /// Fields and FieldLengths are read by the same index, so FieldLengths needs at least as
        /// many entries as Fields.
        /// </summary>
        public void AddFields(HeaderRecord headerRec)
        {
            for (int i = 0; i < headerRec.Fields.Count; i++)
            {
                this.AddField(headerRec.Fields[i], typeof(string), headerRec.FieldLengths[i]);
            }
        }

        /// <summary>
        /// The count is passed by value, so the caller must keep the returned number. A truncation
        /// is counted and logged only when the structure is not NotTruncated and the truncator's
        /// output is not blank after trimming.
        /// </summary>
        internal static int WriteMappedField(string value, SimpleDataTableMap map, OperationLogger audit, int truncations, string fieldName)
        {
            int structureType = map.StructureType;
            if (structureType != SimpleStructure.NotTruncated)
            {
                string simpleMapOutput = Truncator.GetSimpleMapOutput(value, map.StructureType, map.Width);
                if (simpleMapOutput.Trim() != string.Empty)
                {
                    audit.LogException(string.Concat(new[]
                    {
                        @"String Truncated - field ", fieldName, @" value has been truncated to ", simpleMapOutput, @"!"
                    }));
                    truncations++;
                }
            }

            return truncations;
        }

        /// <summary>
        /// Each concrete writer is returned as a FileWriter with its columns already filled from
        /// the options. An unknown format throws, and the format is added to the message.
        /// </summary>
        public static FileWriter GetWriter(string fileName, DataFileOptions outputInfo, Encoding encoding)
        {
            OutputFileFormat recordFormat = outputInfo.Format;
            switch (recordFormat)
            {
                case OutputFileFormat.Delimited:
                {
                    // RecordTerminator takes the options' FieldDelimiter, and Appending takes
                    // IncludeFieldHeaderRow.
                    var writer = new DelimWriter(fileName, encoding)
                    {
                        RecordTerminator = outputInfo.FieldDelimiter,
                        IncludeDelimiter = outputInfo.EncloseField,
                        Appending = outputInfo.IncludeFieldHeaderRow,
                        UseAlias = outputInfo.UseClientAddressFieldnames
                    };
                    writer.AddFields(outputInfo);
                    return writer;
                }
                case OutputFileFormat.FixedWidth:
                {
                    var writer2 = new FixedWriter(fileName, encoding)
                    {
                        Appending = outputInfo.IncludeFieldHeaderRow,
                        UseAlias = outputInfo.UseClientAddressFieldnames
                    };
                    writer2.AddFields(outputInfo);
                    return writer2;
                }
                case OutputFileFormat.Dbf:
                {
                    var writer3 = new DbfWriter(encoding)
                    {
                        Filename = fileName
                    };
                    writer3.AddFields(outputInfo);
                    // After AddFields, each output field is also appended with type 'C' and its
                    // own length.
                    foreach (OutputField outputField in outputInfo.OutputFields)
                    {
                        writer3.AppendField(outputField.FieldName, 'C', outputField.Len);
                    }

                    return writer3;
                }
                case OutputFileFormat.Xml:
                {
                    var writer4 = new XmlWriter(encoding)
                    {
                        UseAlias = outputInfo.UseClientAddressFieldnames,
                        Filename = fileName
                    };
                    writer4.AddFields(outputInfo);
                    return writer4;
                }
                case OutputFileFormat.Sqlite:
                {
                    var writer5 = new LiteWriter();
                    writer5.UseAlias = outputInfo.UseClientAddressFieldnames;
                    writer5.Filename = fileName;
                    writer5.AddFields(outputInfo);
                    return writer5;
                }
            }

            throw new Exception("Unsupported output type" + outputInfo.Format);
        }

        /// <summary>
        /// Names are compared without regard to case, and the first matching column wins. For
        /// example, with a column "Surname" whose ClientName is "LastName", the input "SURNAME"
        /// gives "LastName" when useAlias is set and "Surname" when it is not. A name that matches
        /// no column is returned unchanged.
        /// </summary>
        internal string ResolveColumnName(string name)
        {
            string oldName = name;
            foreach (FileColumn col in this.columns)
            {
                if (col.ColumnName.ToUpper() == oldName.ToUpper())
                {
                    if (useAlias)
                    {
                        if (col.ClientName != null)
                        {
                            return col.ClientName;
                        }
                    }

                    return col.ColumnName;
                }
            }

            return name;
        }
    }
}
