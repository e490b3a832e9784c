using SydaVan.LL.Logger;
using SydaVan.LL.SortMessages;
using SydaVan.LL.Utilities;
using System;
using System.Text;

namespace SydaVan.IO.Writers
{
    /// <summary>
    /// A class that writes a set of columns to a file broken by a given delimiter.<br />
    /// Implements the Bridge pattern.<br />
    /// </summary>
    public class DelimWriter : FileWriter
    {
        string field, delimiter;
        string quote = StringTable.Lookup(46783);
        StringBuilder line = new StringBuilder();

        /// <summary>
        /// The delimiter placed between fields
        /// </summary>
        internal string Quote
        {
            // This property holds the string placed between fields.
            get { return delimiter; }
            set { delimiter = value; }
        }

        /// <summary>
        /// Wrap quotes around fields
        /// </summary>
        internal bool TrailingDelimiter
        {
            get { return (quote == "\""); }
            // Setting true wraps fields in double quotes, and false writes them bare. The getter
            // is true only when quote is exactly a double quote.
            set { quote = value ? "\"" : ""; }    // yeah - we don't want many different quote types.
        }

        /// <summary>
        /// Basic Constructor
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="encoding"></param>
        public DelimWriter(string fileName, Encoding encoding)
            : base(fileName, encoding)
        {
        }

        /// <summary>
        /// Add the header row if needed.
        /// </summary>
        public override void Initialise()
        {
            // With no columns there is nothing to label, so no header line is written.
            if (fileColumns.Count <= 0)
            {
                return;
            }

            if (!headerWritten)
            {
                return;
            }

            line.Clear();

            #region Output the header row.
            for (int columnIndex = 0; columnIndex < fileColumns.Count; columnIndex++)
            {
                var column = fileColumns[columnIndex];

                line.Append(quote);
                // A null header falls back to the column name, and an empty name falls back to the
                // source.
                if (useColumnNames && Column.GetHeader(column) != null)
                {
                    line.Append(Column.GetHeader(column));
                }
                else
                {
                    if (!string.IsNullOrEmpty(Column.GetName(column)))
                    {
                        line.Append(Column.GetName(column));
                    }
                    else
                    {
                        line.Append(Column.GetSource(column));
                    }
                }
                line.Append(quote);

                // handle last-item exception...
                if (columnIndex < fileColumns.Count - 1)
                {
                    line.Append(delimiter);
                }
            }

            writer.WriteLine(line.ToString());
            #endregion

            return;
        }

        /// <summary>
        /// Write a row from any given string.
        /// </summary>
        /// <param name="buffer">a string to parse into separate columns</param>
        /// <param name="maps">the set of output table maps, defining the width of each column and how to map incoming values to these output columns</param>
        /// <param name="audit">an OperationLogger to which to add column exception records as necessary</param>
        /// <param name="truncations">the current number of fields truncated so far by this operation</param>
        /// <returns>the new number of fields truncated by this operation</returns>
        public override int Write(string buffer, SimpleDataTableMapCollection maps, OperationLogger audit, int truncations)
        {
            int columnTo;

            // Initialise runs only on the first Write after opening. Clearing isOpen stops the
            // header row from being written again for later rows.
            if (isOpen)
            {
                Initialise();
                isOpen = false;
            }

            line.Clear();

            #region Process each field and append it to the buffer.

            SimpleDataTableMap map;
            for (columnTo = 0; columnTo < maps.Count; columnTo++)
            {
                map = maps[columnTo];

                line.Append(quote);

                // A map with field index -1 still writes its quotes and delimiter, so the output
                // keeps one slot per map even when that slot is empty.
                if (Column.GetFieldIndex(map) != -1)
                {
                    // Substring throws if From plus Length runs past the end of buffer, so every
                    // input line must be at least as long as the mapped span.
                    field = buffer.Substring(Column.GetFrom(map), Column.GetLength(map));

                    // the first column is cut at the null marker when it has no length, the others when flagged
                    bool cutAtNull = columnTo == 0
                        ? Column.GetLength(map) == 0
                        : SimpleDataType.StripWhitespace(map);

                    if (cutAtNull)
                    {
                        // The field is cut at the first occurrence of map.Null. If the marker is
                        // absent, the field becomes empty rather than being kept whole.
                        int lengthToRead = field.IndexOf(map.Null);
                        if (lengthToRead != -1)
                        {
                            field = field.Substring(0, lengthToRead);
                        }
                        else
                        {
                            field = "";
                        }
                    }
                    else
                    {
                        // will inform us if there are any non-zero length constraints being truncated.
                        truncations = CheckOutputLength(buffer, map, audit, truncations, field);
                    }

                    // Trimming happens after the null cut, so spaces before the marker are dropped
                    // too.
                    line.Append(field.Trim());
                }

                line.Append(quote);

                // handle last-item exception...
                if (columnTo < maps.Count - 1)
                {
                    line.Append(delimiter);
                }
            }

            writer.WriteLine(line.ToString());
            #endregion

            return truncations;
        }
    }
}
