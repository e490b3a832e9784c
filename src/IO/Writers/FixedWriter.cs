/*
 * Writes rows as fixed-width text lines, where each map picks a slice of the input buffer and pads
 * it with spaces to its slot. On the first Write the maps are kept, and when appending, Initialise
 * writes a header line of resolved column names. A data column then widens to its header's width
 * so rows line up. One shared StringBuilder holds the line being built. PadValue throws on any
 * value wider than its slot instead of cutting it.
 */
using SydaVan.LL.Logger;
using SydaVan.LL.Utilities;
using System;
using System.Text;

namespace SydaVan.IO.Writers;

public class FixedWriter : FileWriter
{
    /// <summary>
    /// Kept from the first Write call so Initialise builds the header from the same maps.
    /// </summary>
    private SimpleDataTableMapCollection headerMaps;

    /// <summary>
    /// Write clears this before each row, which also drops the header text Initialise left in it.
    /// </summary>
    private StringBuilder lineBuilder = new StringBuilder();

    public FixedWriter(string fileName, Encoding encoding)
        : base(fileName, encoding)
    {
    }

    private string TrimToDelimiter(SimpleDataTableMap maps, string buffer, int idx)
    {
        // Keeps the text before the first occurrence of the map's length token, or nothing if the
        // token is absent, then pads it to idx; for example "AB|xyz" with token "|" and idx 4
        // gives "AB  ".
        int num = buffer.IndexOf(maps.SimpleTableFieldLengthToken);
        if (num != -1)
        {
            buffer = buffer.Substring(0, num);
        }
        else
        {
            buffer = "";
        }
        return PadValue(buffer, idx);
    }

    private int WriteField(string linebuffer, OperationLogger audit, int truncations, SimpleDataTableMap maps)
    {
        // An unmapped field (index -1) is filled with the ¬ marker, padded to the width of the
        // column name, or of its resolved header name when appending, so later columns keep their
        // place.
        if (maps.SimpleTableFieldIndex == -1)
        {
            int width = maps.DataTableFieldName.Length;
            if (appending)
            {
                width = ResolveColumnName(maps.DataTableFieldName).Length;
            }
            lineBuilder.Append(PadValue("¬", width));
            return truncations;
        }
        string value = linebuffer.Substring(maps.SimpleTableFieldOffset, maps.SimpleTableFieldLength);
        if (maps.SimpleTableFieldLength != 0)
        {
            // The returned running truncation count is passed back through Write to the caller.
            truncations = WriteMappedField(linebuffer, maps, audit, truncations, maps.DataTableFieldName);
            if (appending)
            {
                string text = ResolveColumnName(maps.DataTableFieldName);
                // Widen only when the header is wider; a narrower header was already padded to the
                // field length by Initialise.
                if (maps.SimpleTableFieldLength < text.Length)
                {
                    value = PadValue(value, text.Length);
                }
            }
        }
        else if (string.Equals(maps.DataTableFieldName.ToUpper(), "ORGANISATION_NAME"))
        {
            value = PadValue("¬", 15);
        }
        else
        {
            value = TrimToDelimiter(maps, value, columns[0].Len);
            if (appending)
            {
                string text2 = ResolveColumnName(maps.DataTableFieldName);
                if (text2.Length > maps.DataTableFieldName.Length)
                {
                    value = PadValue(value, text2.Length);
                }
            }
        }
        lineBuilder.Append(value);
        return truncations;
    }

    /// <summary>
    /// Used to write a line out to the file.
    /// </summary>
    /// <param name="buffer">The buffer</param>
    /// <param name="maps">Pack file mappings.</param>
    /// <param name="audit">Error Logging file.</param>
    /// <param name="truncations">Number of fields which were truncated.</param>
    /// <returns>Number of fields truncated.</returns>
    public override int Write(string buffer, SimpleDataTableMapCollection maps, OperationLogger audit, int truncations)
    {
        // isOpen means no row has been written yet; clearing it makes the header appear once.
        if (isOpen)
        {
            headerMaps = maps;
            Initialise();
            isOpen = false;
        }
        lineBuilder.Clear();
        for (int i = 0; i < maps.Count; i++)
        {
            truncations = WriteField(buffer, audit, truncations, maps[i]);
        }
        writer.WriteLine(lineBuilder.ToString());
        return truncations;
    }

    /// <summary>
    /// Used to write the header files to the file set.
    /// </summary>
    public override void Initialise()
    {
        if (!appending || headerMaps == null || headerMaps.Count <= 0)
        {
            return;
        }
        string value = ResolveColumnName(headerMaps[0].DataTableFieldName);
        // Each header cell is as wide as the larger of the resolved name and the field length:
        // "ID" with length 5 becomes "ID   ", while "CUSTOMER" with length 5 stays 8 wide.
        if (value.Length > headerMaps[0].SimpleTableFieldLength)
        {
            lineBuilder.Append(PadValue(value, value.Length));
        }
        else
        {
            lineBuilder.Append(PadValue(value, headerMaps[0].SimpleTableFieldLength));
        }
        for (int i = 1; i < headerMaps.Count; i++)
        {
            value = ResolveColumnName(headerMaps[i].DataTableFieldName);
            if (value.Length > headerMaps[i].SimpleTableFieldLength)
            {
                lineBuilder.Append(PadValue(value, value.Length));
            }
            else
            {
                lineBuilder.Append(PadValue(value, headerMaps[i].SimpleTableFieldLength));
            }
        }
        writer.WriteLine(lineBuilder.ToString());
    }

    /// <summary>
    /// Used to pad a line to the specified length.
    /// </summary>
    /// <param name="line">The buffer to operate on.</param>
    /// <param name="length">Length of output.</param>
    /// <returns>Padded line.</returns>
    private string PadValue(string line, int length)
    {
        int length2 = line.Length;
        if (length2 < length)
        {
            return line.PadRight(length, ' ');
        }
        // Example: "ab" to 4 gives "ab  ", but "abcde" to 4 throws.
        if (line.Length > length)
        {
            throw new Exception("Number truncation error:" + line + ":" + length);
        }
        return line;
    }
}
