/*
 * Writes fixed-width text records: each buffer is sliced into fields by a map collection, and each
 * field is padded with spaces to a column width before the joined line is written. The first Write
 * call stores the maps and runs Initialise, which writes a header line when headerWritten is set.
 * Every later call clears the shared indexRecord builder, fills it through WriteIndexRecord, and
 * writes it as one line. CheckForNulls enforces each width, padding short values and throwing on
 * long ones.
 */
using System;
using System.Text;
using SydaVan.LL.Utilities;
using SydaVan.LL.Logger;

namespace SydaVan.IO.Writers
{
    public class FixedWriter : FileWriter
    {
        /// <summary>
        /// Set only on the first Write, so Initialise can build the header from the same maps used
        /// for records.
        /// </summary>
        SimpleDataTableMapCollection Maps;
        /// <summary>
        /// Reused for the header and then for every record, so it must be cleared before each
        /// record is built.
        /// </summary>
        StringBuilder indexRecord = new StringBuilder();

        public FixedWriter(string fileName, Encoding encoding)
            : base(fileName, encoding)
        {
        }

        string PadField(SimpleDataTableMap map, string buffer, int index)
        {
            int at = buffer.IndexOf(map.Padding);
            if (at == -1)
            {
                buffer = "";
            }
            else
            {
                buffer = buffer.Substring(0, at);
            }

            buffer = CheckForNulls(buffer, index);
            return buffer;
        }

        int WriteIndexRecord(string b, OperationLogger audit, int truncations, SimpleDataTableMap item)
        {
            if (item.Ordinal == -1)
            {
                // Maps with Ordinal -1 take no data from the buffer; they become blanks as wide as
                // the field name, or as the header when one is written.
                int width = item.FieldName.Length;
                if (headerWritten)
                {
                    width = GetColumnHeader(item.FieldName).Length;
                }
                indexRecord.Append(CheckForNulls("", width));
                return truncations;
            }

            // Substring throws if Start plus Length runs past the end of the buffer.
            string temp = b.Substring(item.Start, item.Length);

            if (item.Length != 0)
            {
                // CheckForTruncate can raise the running truncation count, and that count is
                // returned to the caller.
                truncations = CheckForTruncate(b, item, audit, truncations, temp);

                if (headerWritten)
                {
                    string header = GetColumnHeader(item.FieldName);
                    // Widens the field to its header so data lines up under the header, whose
                    // width Initialise sets to the larger of the two. Example: Length 4 under a
                    // 6-character header is padded with two spaces.
                    if (item.Length < header.Length)
                    {
                        temp = CheckForNulls(temp, header.Length);
                    }
                }
            }
            else if (item.FieldName.ToUpper() == StringTable.Lookup(46242))
            {
                // A zero-length field matching this looked-up name becomes 15 blanks rather than
                // buffer data.
                temp = CheckForNulls("", 15);
            }
            else
            {
                // Other zero-length fields are built by FormatFixed using the first file column's
                // format.
                temp = FormatFixed(item, temp, fileColumns[0].Format);

                if (headerWritten)
                {
                    string header = GetColumnHeader(item.FieldName);
                    if (header.Length > item.FieldName.Length)
                    {
                        temp = CheckForNulls(temp, header.Length);
                    }
                }
            }

            indexRecord.Append(temp);
            return truncations;
        }

        public override int Write(string buffer, SimpleDataTableMapCollection maps, OperationLogger audit, int truncations)
        {
            if (isOpen)
            {
                Maps = maps;
                Initialise();
                isOpen = false;
            }

            // Clearing here, after Initialise, keeps the header text out of the first data record.
            indexRecord.Clear();

            for (int index = 0; index < maps.Count; index++)
            {
                truncations = WriteIndexRecord(buffer, audit, truncations, maps[index]);
            }

            writer.WriteLine(indexRecord.ToString());
            return truncations;
        }

        public override void Initialise()
        {
            if (!headerWritten)
            {
                return;
            }

            if (Maps == null)
            {
                return;
            }

            if (Maps.Count <= 0)
            {
                return;
            }

            // Each header cell is as wide as the larger of the header text and the map length.
            // Example: header "ID" with Length 5 becomes "ID   ".
            string m = GetColumnHeader(Maps[0].FieldName);

            if (m.Length > Maps[0].Length)
            {
                indexRecord.Append(CheckForNulls(m, m.Length));
            }
            else
            {
                indexRecord.Append(CheckForNulls(m, Maps[0].Length));
            }

            for (int key = 1; key < Maps.Count; key++)
            {
                m = GetColumnHeader(Maps[key].FieldName);

                if (m.Length > Maps[key].Length)
                {
                    indexRecord.Append(CheckForNulls(m, m.Length));
                }
                else
                {
                    indexRecord.Append(CheckForNulls(m, Maps[key].Length));
                }
            }

            writer.WriteLine(indexRecord.ToString());
        }

        string CheckForNulls(string record, int MAX)
        {
            // Pads on the right with spaces up to MAX, so "AB" with MAX 5 gives "AB   ". A value
            // longer than MAX throws, and one already of length MAX is returned unchanged.
            switch (record.Length < MAX)
            {
                case true:
                    return record.PadRight(MAX, ' ');
            }

            switch (record.Length > MAX)
            {
                case true:
                    throw new ApplicationException(string.Format("String ( {0} ) exceeds the map length of {1}.", record, MAX));
                default:
                    return record;
            }
        }
    }
}
