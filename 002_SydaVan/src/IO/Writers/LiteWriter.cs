using SydaVan.IO.Columns;
using SydaVan.LL.Logger;
using SydaVan.LL.SQLite;
using SydaVan.LL.Utilities;
using System.Collections.Generic;

namespace SydaVan.IO.Writers;

/// <summary>
/// Writes each record as a row of a SQLite table instead of a text line.
/// </summary>
public class LiteWriter : FileWriter
{
    private SQLiteWriter sqliteWriter;

    public LiteWriter()
    {
    }

    /// <summary>
    /// Used to open the file for writing.
    /// </summary>
    public override void Open()
    {
        sqliteWriter = new SQLiteWriter(FileName);
    }

    /// <summary>
    /// Both overloads open a connection to FileName, and only this one also creates the named
    /// table.
    /// </summary>
    public void Open(string tableName)
    {
        sqliteWriter = new SQLiteWriter(FileName);
        sqliteWriter.CreateTable(tableName);
    }

    /// <summary>
    /// Used to write the headers out to the file.
    /// </summary>
    public override void Initialise()
    {
        // Column names are chosen in this order: the name when aliases are in use, then the
        // description, then the alias, then the default name.
        foreach (FileColumn column in Columns)
        {
            if (useAlias && column.Name != null)
            {
                sqliteWriter.AddColumn(column.Name);
            }
            else if (!string.IsNullOrEmpty(column.Description))
            {
                sqliteWriter.AddColumn(column.Description);
            }
            else if (!string.IsNullOrEmpty(column.Alias))
            {
                sqliteWriter.AddColumn(column.Alias);
            }
            else
            {
                sqliteWriter.AddColumn(column.DefaultName);
            }
        }
        // Both row callbacks are cleared so rows are written without any extra per-row handling.
        sqliteWriter.OnWriteNewRow = null;
        sqliteWriter.WriteNewLine = null;
    }

    /// <summary>
    /// Used to write a line out to the file.
    /// </summary>
    /// <param name="buffer">The buffer to write.</param>
    /// <param name="maps">Mapping collection to use to determine current row columns.</param>
    /// <param name="audit">The error log.</param>
    /// <param name="truncations">Number truncated in this row.</param>
    /// <returns>The number of truncated fields in this run.</returns>
    public override int Write(string buffer, SimpleDataTableMapCollection maps, OperationLogger audit, int truncations)
    {
        // The columns are added on the first Write, so Initialise needs an open writer before it
        // runs.
        if (isOpen)
        {
            Initialise();
            isOpen = false;
        }
        List<string> list = new List<string>();
        for (int i = 0; i < maps.Count; i++)
        {
            SimpleDataTableMap simpleDataTableMap = maps[i];
            // Maps with no source index give no value here, unlike the fixed-width writer which
            // writes a placeholder.
            if (simpleDataTableMap.Index == -1)
            {
                continue;
            }
            string text = buffer.Substring(simpleDataTableMap.StartIndex, simpleDataTableMap.Length);
            // Delimited fields keep only the text before the delimiter and are never checked for
            // truncation. A field with no delimiter is stored as an empty string.
            if (simpleDataTableMap.IsDelimited)
            {
                int num = text.IndexOf(simpleDataTableMap.Delimiter);
                if (num == -1)
                {
                    text = "";
                }
                else
                {
                    text = text.Substring(0, num);
                }
            }
            else
            {
                truncations = CheckTruncation(buffer, simpleDataTableMap, audit, truncations, text);
            }
            list.Add(text);
        }
        sqliteWriter.WriteRow(list);
        return truncations;
    }

    /// <summary>
    /// Used to close the file.
    /// </summary>
    public override void Close(bool WriteIniFile)
    {
        // The pending rows are finalised before disconnecting, and WriteIniFile is not used.
        sqliteWriter.Finalise(null);
        sqliteWriter.Disconnect();
    }
}
