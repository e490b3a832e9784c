/*
 * Loads the columns of one named table into a list by running a query built around the table name
 * and reading one column from each result row. While reading, it also records on the passed
 * SQLiteTable whether any row marks a primary-key column. The reader and the command are released
 * in finally blocks. Disposing the list disposes each column it holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    public class SQLiteColumns : List<SQLiteColumn>, IEnumerable<SQLiteColumn>, IEnumerable, IDisposable
    {
        public SQLiteColumns(SQLiteMaster master, string tbl_name, SQLiteTable table)
        {
            // Reset first so the flag reflects only this load, and it stays false when no row is
            // flagged or the query returns no rows.
            table.HasPrimaryKey = false;
            SQLiteCommand selectDataCommand = CommandFactory2.Create(MessageBuilder.Concat(StringTable.Lookup(18975), tbl_name, StringTable.Lookup(18997)), ConnectionProvider.GetConnection(MasterConnectionSource.GetSource(master)));
            try
            {
                SQLiteDataReader reader = ReaderFactory.ExecuteReader(selectDataCommand);
                try
                {
                    while (ReaderAdvancer.Read(reader))
                    {
                        DataTable table2 = DataTableReader.GetSchemaTable(reader);
                        // Each row supplies a name, a type and a third field that is turned into
                        // text and then converted to the int not-null flag.
                        ColumnLoader.Add(this, ColumnFactory.Create(BuilderText.ToText(ColumnReader.GetValue(reader, StringTable.Lookup(18992))), BuilderText.ToText(ColumnReader.GetValue(reader, StringTable.Lookup(19005))), CharCodeConverter.ToInt32(BuilderText.ToText(ColumnReader.GetValue(reader, StringTable.Lookup(19002))))));
                        // The cast assumes this field comes back boxed as a long. The flag becomes
                        // true once any row equals 1 and is not cleared again inside the loop.
                        if ((long)ColumnReader.GetValue(reader, StringTable.Lookup(19394)) == 1L)
                        {
                            table.HasPrimaryKey = true;
                        }
                    }
                }
                finally
                {
                    // The reader is released before the command, the reverse of creation, and both
                    // releases run even if reading throws.
                    if (reader != null)
                    {
                        EnumeratorDisposer.Dispose(reader);
                    }
                }
            }
            finally
            {
                if (selectDataCommand != null)
                {
                    EnumeratorDisposer.Dispose(selectDataCommand);
                }
            }
        }

        IEnumerator<SQLiteColumn> IEnumerable<SQLiteColumn>.GetEnumerator()
        {
            return ListEnumeratorFactory.GetEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ListEnumeratorFactory.GetEnumerator(this);
        }

        /// <summary>
        /// Each column is disposed but stays in the list.
        /// </summary>
        public void Dispose()
        {
            foreach (SQLiteColumn item in this)
            {
                ColumnDisposer.Dispose(item);
            }
        }
    }
}
