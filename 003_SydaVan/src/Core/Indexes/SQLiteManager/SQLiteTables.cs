/*
 * Builds a dictionary of table descriptions for one master, filtered by a type string placed into
 * a query. Each entry is keyed by a value taken from the table object. Enumerating yields the
 * table objects rather than key-value pairs, and disposing walks that enumeration to dispose each
 * table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    public class SQLiteTables : Dictionary<string, SQLiteTable>, IEnumerable<SQLiteTable>, IEnumerable, IDisposable
    {
        private const int DefaultLimit = 5000;

        protected SQLiteMaster m_master;

        public SQLiteTables(SQLiteMaster master, string type)
        {
            // LoadTables takes its connection from m_master, so the field is set before the load
            // call.
            this.m_master = master;
            TableLoader.Load(this, type);
        }

        private void LoadTables(string type)
        {
            SQLiteTable table = null;
            SQLiteCommand cmd = CommandFactory2.Create(MessageBuilder.Concat(StringTable.Lookup(19362), type, StringTable.Lookup(19284)), ConnectionProvider.GetConnection(MasterConnectionSource.GetSource(this.m_master)));
            try
            {
                SQLiteDataReader reader = ReaderFactory.ExecuteReader(cmd);
                try
                {
                    while (ReaderAdvancer.Read(reader))
                    {
                        // Each result row supplies three text fields for a new table, and the
                        // table variable is reused for every row.
                        table = TableFactory.Create(this.m_master, BuilderText.ToText(ColumnReader.GetValue(reader, StringTable.Lookup(19286))), BuilderText.ToText(ColumnReader.GetValue(reader, StringTable.Lookup(19283))), BuilderText.ToText(ColumnReader.GetValue(reader, StringTable.Lookup(19300))));
                        // The key comes from the built table, not directly from a reader field.
                        TableRegistry.Add(this, TableKeyProvider.GetKey(table), table);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        EnumeratorDisposer.Dispose(reader);
                    }
                }
            }
            finally
            {
                if (cmd != null)
                {
                    EnumeratorDisposer.Dispose(cmd);
                }
            }
        }

        /// <summary>
        /// Returns only the values, so a typed foreach, including the one in Dispose, sees tables
        /// instead of pairs.
        /// </summary>
        public IEnumerator<SQLiteTable> GetEnumerator()
        {
            return EnumeratorWrapper.GetEnumerator(DictionaryEnumeratorSource.GetValues(this));
        }

        public void Dispose()
        {
            // Tables are disposed but remain in the dictionary.
            foreach (SQLiteTable tbl in this)
            {
                TableDisposer.Dispose(tbl);
            }
        }
    }
}
