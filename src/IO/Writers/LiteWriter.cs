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
        sqliteWriter.TableName = tableName;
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
            if (useAlias && column.ClientName != null)
            {
                sqliteWriter.AppendField(column.ClientName);
            }
            else if (!string.IsNullOrEmpty(column.OutputName))
            {
                sqliteWriter.AppendField(column.OutputName);
            }
            else if (!string.IsNullOrEmpty(column.SourceName))
            {
                sqliteWriter.AppendField(column.SourceName);
            }
            else
            {
                sqliteWriter.AppendField(column.ColumnName);
            }
        }
        // Both row callbacks are cleared so rows are written without any extra per-row handling.
        sqliteWriter.FinaliseStructure(null);
        sqliteWriter.StartWriting(null);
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
            if (simpleDataTableMap.SimpleTableFieldIndex == -1)
            {
                continue;
            }
            string text = buffer.Substring(simpleDataTableMap.SimpleTableFieldOffset, simpleDataTableMap.SimpleTableFieldLength);
            // Delimited fields keep only the text before the delimiter and are never checked for
            // truncation. A field with no delimiter is stored as an empty string.
            if (simpleDataTableMap.UseToken)
            {
                int num = text.IndexOf(simpleDataTableMap.SimpleTableFieldLengthToken);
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
                truncations = WriteMappedField(buffer, simpleDataTableMap, audit, truncations, simpleDataTableMap.DataTableFieldName);
            }
            list.Add(text);
        }
        sqliteWriter.Write(list);
        return truncations;
    }

    /// <summary>
    /// Used to close the file.
    /// </summary>
    public override void Close(bool WriteIniFile)
    {
        // The pending rows are finalised before disconnecting, and WriteIniFile is not used. A
        // writer that was given no row makes its table here, so an empty load leaves an empty table.
        if (isOpen)
        {
            Initialise();
            isOpen = false;
        }
        sqliteWriter.EndWriting(null);
        sqliteWriter.Close();
    }
}
