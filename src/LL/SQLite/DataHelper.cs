using System.Data.SQLite;
using SydaVan.IO.Columns;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.TextFileReader;

namespace SydaVan.LL.SQLite
{
    /// <summary>
    /// The helpers SQLiteWriter calls: the structure parser, quoting of a column name, clean-up after a failed
    /// write, the text reader for an import, and the name index of the consumer table.
    /// </summary>
    public static class DataHelper
    {
        public static DbfField[] ConvertArray(string simpleStructure)
        {
            return SimpleStructure.DbfFieldArrayFromSimpleStructure(simpleStructure);
        }

        /// <summary>A column name as it stands between double quotes in SQL: each quote doubled.</summary>
        public static string CorrectAsString(string field)
        {
            return field.Replace("\"", "\"\"");
        }

        public static void CleanConnection(SQLiteWriter writer)
        {
            writer.Close();
        }

        public static TextReader GetTextReader(string fileName, FileDefinitionInput fileDefinition)
        {
            return new TextReader(fileName, fileDefinition);
        }

        /// <summary>Orders the consumer table by name through an index on the name and the unique key.</summary>
        public static void SortSplitConsumerTable(SQLiteWriter writer, string inputFilename, string indexName, string inputTable, string nameField, string uniqueKey)
        {
            using (SQLiteConnection cn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", inputFilename)))
            {
                cn.Open();
                using (SQLiteCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = string.Format("create index if not exists {0} on {1} ({2}, {3});", indexName, inputTable, nameField, uniqueKey);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
