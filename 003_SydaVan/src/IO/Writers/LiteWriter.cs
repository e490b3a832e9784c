/*
 * Writes mapped records into a SQLite table through SQLiteWriter rather than a text file. Open
 * creates the writer, the first Write runs Initialise to define the columns and begin a
 * transaction, and Close commits that transaction. Each record becomes a list of field strings cut
 * from the buffer by the maps.
 */
using System;
using System.Collections.Generic;
using SydaVan.LL.SQLite;
using SydaVan.LL.Logger;
using SydaVan.LL.Utilities;

namespace SydaVan.IO.Writers
{
    public class LiteWriter : FileWriter
    {
        SQLiteWriter SQLW;

        public LiteWriter()
        {
        }

        public override void Open()
        {
            SQLW = new SQLiteWriter(FileName);
        }

        /// <summary>
        /// Same as Open, but also creates the named table.
        /// </summary>
        public void Open(string tableName)
        {
            SQLW = new SQLiteWriter(FileName);
            SQLW.CreateTable(tableName);
        }

        public override void Initialise()
        {
            // Picks a column name in this order: ColumnName when useColumnNames is set, then
            // SourceFieldName, then FieldInNewFile, then DataTableColumn.
            foreach (var column in FixedFormat)
            {
                if (useColumnNames && column.ColumnName != null)
                {
                    SQLW.AddColumnForCreation(column.ColumnName);
                    continue;
                }

                if (!string.IsNullOrEmpty(column.SourceFieldName))
                {
                    SQLW.AddColumnForCreation(column.SourceFieldName);
                    continue;
                }

                if (!string.IsNullOrEmpty(column.FieldInNewFile))
                {
                    SQLW.AddColumnForCreation(column.FieldInNewFile);
                    continue;
                }

                SQLW.AddColumnForCreation(column.DataTableColumn);
            }

            // SQLW must already exist, so Open has to run before the first Write.
            SQLW.CreateColumns(null);
            // Rows added by Write stay inside this transaction until Close commits it.
            SQLW.BeginTransaction(null);
        }

        public override int Write(string buffer, SimpleDataTableMapCollection maps, OperationLogger audit, int truncations)
        {
            if (isOpen)
            {
                Initialise();
                isOpen = false;
            }

            List<string> iRow = new List<string>();

            for (int i = 0; i < maps.Count; i++)
            {
                SimpleDataTableMap map = maps[i];

                // Maps with Ordinal -1 add no value, so the row has fewer entries than maps.
                if (map.Ordinal == -1)
                {
                    continue;
                }

                string temp = buffer.Substring(map.Start, map.Length);

                if (map.IsSkipField)
                {
                    // Skip fields are cut at the first padding string, and become empty when the
                    // padding is absent; these fields get no truncation check.
                    int start = temp.IndexOf(map.Padding);

                    if (start == -1)
                    {
                        temp = "";
                    }
                    else
                    {
                        temp = temp.Substring(0, start);
                    }
                }
                else
                {
                    truncations = CheckForTruncate(buffer, map, audit, truncations, temp);
                }

                iRow.Add(temp);
            }

            SQLW.AddRowToTable(iRow);
            return truncations;
        }

        public override void Close(bool WriteIniFile)
        {
            // Commits every row written since Initialise began the transaction, then closes the
            // SQLite writer.
            SQLW.CommitTransaction(null);
            SQLW.Close();
        }
    }
}
