/*
 * Writes delimited text records: Write slices each mapped field out of a fixed-position buffer,
 * wraps it in the optional text qualifier, joins the fields with the delimiter and writes one line
 * per call. On the first call while isOpen is set, Write runs Initialise, which may first emit a
 * header row built from the column list. One StringBuilder serves both the header and the record
 * paths and is cleared before each use. The columns, writer, isOpen, appending and useAlias
 * members come from the base class.
 */
using SydaVan.LL.Logger;
using SydaVan.LL.Utilities;
using System;
using System.Text;

namespace SydaVan.IO.Writers
{
    public class DelimWriter : FileWriter
    {
        /// <summary>
        /// Text placed between fields; it is set and read through RecordTerminator.
        /// </summary>
        string delimiter;
        internal string RecordTerminator 
        {
            get
            {
                return delimiter;
            }
            set 
            {
                delimiter = value;
            }
        }

        string textQualifier = "";
        internal Boolean IncludeDelimiter 
        {
            get
            {
                // True only when the qualifier is a double quote; setting false stores an empty
                // string, so fields are written unquoted.
                return textQualifier == "\"" ? true : false;
            }
            set 
            {
                textQualifier = value == true ? "\"" : "";
            }
        }


        string fieldValue;
        StringBuilder sb = new StringBuilder();

        public DelimWriter(string fileName, Encoding encoding) : base(fileName, encoding)
        {
        }
        public override void Initialise()
        {
            for (int h = 0; h < columns.Count; h++)
            {
                // The outer loop acts only on its first pass, so the header is built at most once
                // and nothing is written when columns is empty.
                if (h == 0)
                {
                    if (appending == true)
                    {
                        sb.Clear();

                        for (int i= 0; i < columns.Count; i++)
                        {
                            if (i > 0)
                            {
                                sb.Append(delimiter);
                            }

                            sb.Append(textQualifier);

                            // The alias wins when allowed and present; a name starting with a
                            // digit gets a prefix, so "3" becomes "Column3". Char.IsDigit(string,
                            // 0) throws on an empty name.
                            if (useAlias && columns[i].ClientName != null)
                            {
                                sb.Append(columns[i].ClientName);
                            }
                            else if (Char.IsDigit(columns[i].ColumnName, 0))
                            {
                                sb.Append("Column");
                                sb.Append(columns[i].ColumnName);
                            }
                            else
                            {
                                sb.Append(columns[i].ColumnName);
                            }

                            sb.Append(textQualifier);
                        }
                        
                        writer.WriteLine(sb.ToString());
                    }
                }
            }
        }
        public override int Write(string buffer, SimpleDataTableMapCollection maps, OperationLogger audit, int truncations)
        {
            SimpleDataTableMap map;

            // Clearing isOpen after Initialise keeps the header from being written again before
            // later records.
            if (isOpen)
            {
                Initialise();
                isOpen = false;
            }

            sb.Clear();

            // The first map is handled apart so that no delimiter comes before it; with no maps an
            // empty line is still written.
            if (maps.Count > 0)
            {
                map = maps[0];
                sb.Append(textQualifier);
                fieldValue = null;

                // With an index of -1 the field stays empty but its qualifiers are still written,
                // giving "a","","c" for three quoted fields.
                if (map.SimpleTableFieldIndex != -1)
                {
                    // Substring throws when offset plus length runs past the end of the buffer.
                    fieldValue = buffer.Substring(map.SimpleTableFieldOffset, map.SimpleTableFieldLength);

                    if (map.SimpleTableFieldLength == 0)
                    {
                        // The field is cut at the first token, so a slice "AB|xyz" with token "|"
                        // gives "AB"; with no token the field becomes empty.
                        int index = fieldValue.IndexOf(map.SimpleTableFieldLengthToken);
                        if (index == -1)
                        {
                            fieldValue = "";
                        }
                        else
                        {
                            fieldValue = fieldValue.Substring(0, index);
                        }
                    }
                    else
                    {
                        // WriteMappedField returns the updated truncation count, while fieldValue
                        // keeps the whole slice.
                        truncations = WriteMappedField(buffer, map, audit, truncations, map.DataTableFieldName);
                    }

                    sb.Append(fieldValue.TrimEnd());
                }

                sb.Append(textQualifier);

                for (int i = 1; i < maps.Count; i++)
                {
                    map = maps[i];
                    sb.Append(delimiter);
                    sb.Append(textQualifier);

                    if (map.SimpleTableFieldIndex != -1)
                    {
                        fieldValue = buffer.Substring(map.SimpleTableFieldOffset, map.SimpleTableFieldLength);

                        // Later fields use UseToken to choose token cutting, whereas the first
                        // field uses a zero length.
                        if (map.UseToken)
                        {
                            int index = fieldValue.IndexOf(map.SimpleTableFieldLengthToken);
                            if (index == -1)
                            {
                                fieldValue = "";
                            }
                            else
                            {
                                fieldValue = fieldValue.Substring(0, index);
                            }
                        }
                        else
                        {
                            truncations = WriteMappedField(buffer, map, audit, truncations, map.DataTableFieldName);
                        }

                        // TrimEnd drops trailing padding from the fixed-width slice.
                        sb.Append(fieldValue.TrimEnd());
                    }

                    sb.Append(textQualifier);
                }
            }

            writer.WriteLine(sb.ToString());
            // Returns the running truncation total so the caller can pass it into the next call.
            return truncations;
        }
    }
}
