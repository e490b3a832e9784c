using System;
using System.Collections.Generic;
using System.Data.SQLite;
using SydaVan.Engine.Base;
using SydaVan.LL.Swift.Options.Dps.Inputs;

namespace SydaVan.Engine.Dps.Api
{
    /// <summary>
    /// The members the batch run calls on itself besides those of BaseAPI.
    /// </summary>
    public partial class BatchProcessor
    {
        private void Update(string message) => SignalMessage(message);

        private void ShowUnlicensedMessage(string message, Exception ex) => SignalError(message, ex);

        /// <summary>
        /// The widest value of each indexed field in the table, at least 1, as the width of its
        /// fixed-width or dBase column.
        /// </summary>
        private void CalculateRecordLengths(string interimDb, string table, List<FieldIndex> indexes, ref List<int> lengths)
        {
            lengths = new List<int>();
            for (int i = 0; i < indexes.Count; i++)
                lengths.Add(1);

            WidenToValues(interimDb, table, indexes, lengths);
        }

        /// <summary>
        /// As CalculateRecordLengths, over every table that goes into the merged output.
        /// </summary>
        private void CalculateMergedRecordLengths(string interimDb, List<string> tables, List<InputDataFile> inputs, List<string> headers, int addressLines, ref List<int> lengths)
        {
            lengths = new List<int>();
            for (int i = 0; i < headers.Count; i++)
                lengths.Add(1);

            foreach (string table in tables)
            {
                SQLiteConnection connection;
                List<FieldIndex> indexes;
                using (SQLiteDataReader reader = OpenSqliteReader(interimDb, "SELECT * FROM " + table, out connection))
                    indexes = GetFieldIndexes(reader, headers, addressLines);
                connection.Close();

                WidenToValues(interimDb, table, indexes, lengths);
            }
        }

        private void WidenToValues(string interimDb, string table, List<FieldIndex> indexes, List<int> lengths)
        {
            SQLiteConnection connection;
            using (SQLiteDataReader reader = OpenSqliteReader(interimDb, "SELECT * FROM " + table, out connection))
            {
                while (reader.Read())
                {
                    for (int i = 0; i < indexes.Count; i++)
                        lengths[i] = Math.Max(lengths[i], GetValue(reader, indexes[i]).Length);
                }
            }
            connection.Close();
        }
    }
}
