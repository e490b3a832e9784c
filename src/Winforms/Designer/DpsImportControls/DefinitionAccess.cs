using System.Collections.Generic;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Swift.Fixed;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
    /// <summary>
    /// The get/set form in which the format panels read and write a file definition, forwarded to its members. A
    /// delimiter of the user's own choosing is the separator of the plain Delimited format.
    /// </summary>
    internal static class DefinitionAccess
    {
        public static string GetFormat(this FileDefinitionInput definition) => definition.format;

        public static void SetFormat(this FileDefinitionInput definition, string format) => definition.format = format;

        public static string GetDelimiter(this FileDefinitionInput definition) => definition.seperator;

        public static void SetDelimiter(this FileDefinitionInput definition, string delimiter) => definition.seperator = delimiter;

        public static char GetDelimiterAsChar(this FileDefinitionInput definition) =>
            string.IsNullOrEmpty(definition.seperator) ? ',' : definition.seperator[0];

        public static bool GetDelimiterIsCustom(this FileDefinitionInput definition) =>
            definition.format == FileEnums.Format.Delimited.ToString();

        public static void SetDelimiterIsCustom(this FileDefinitionInput definition, bool isCustom)
        {
            if (isCustom)
                definition.format = FileEnums.Format.Delimited.ToString();
        }

        public static string GetDelimiterCustomText(this FileDefinitionInput definition) => definition.seperator ?? "";

        public static void SetDelimiterCustomText(this FileDefinitionInput definition, string text)
        {
            if (text != "")
                definition.seperator = text;
        }

        public static FileDefinitionFieldCollection GetFields(this FileDefinitionInput definition) =>
            definition.fields ?? (definition.fields = new FileDefinitionFieldCollection());

        public static string GetFileName(this FileDefinitionInput definition) => definition.filepath;

        public static bool GetHasHeaderLines(this FileDefinitionInput definition) => definition.header_rec;

        public static string GetFieldName(this FileDefinitionField field) => field.name;

        public static void SetFieldName(this FileDefinitionField field, string name) => field.name = name;

        public static void SetHeaderText(this FileDefinitionField field, string text) => field.originalName = text;

        /// <summary>A field's column is its place in the definition's field list, so nothing is kept.</summary>
        public static void SetColumnIndex(this FileDefinitionField field, int index)
        {
        }
    }

    /// <summary>
    /// Scans a delimited file with the reader given: the column positions of its widest record, and its record count.
    /// </summary>
    internal class FileAnalyserAndReader
    {
        public FileAnalyserAndReader(string fileName, char delimiter)
        {
        }

        public IList<int> CountHeadersFromFile(CsvReader reader, ref long rowCount)
        {
            var columns = new List<int>();
            for (DataRecord record = reader.ReadDataRecord(); record != null; record = reader.ReadDataRecord())
            {
                rowCount++;
                while (columns.Count < record.Values.Count)
                    columns.Add(columns.Count);
            }
            return columns;
        }
    }
}
