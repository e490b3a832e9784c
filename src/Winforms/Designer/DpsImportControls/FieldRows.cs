namespace SydaVan.Winforms.Designer.DpsImportControls
{
    /// <summary>
    /// A field of a fixed-width file as the field grid shows it: its name, where it starts, its length, its kind
    /// and the sample text it holds in the current record.
    /// </summary>
    public class FixedFieldDelimitedDataRow
    {
        public FixedFieldDelimitedDataRow(string fieldName, int startIndex, int length, string fieldType, string data)
        {
            FieldName = fieldName;
            StartIndex = startIndex;
            Length = length;
            FieldType = fieldType;
            Data = data;
        }

        public string FieldName { get; set; }

        public int StartIndex { get; set; }

        public int Length { get; set; }

        public string FieldType { get; set; }

        public string Data { get; set; }
    }

    /// <summary>
    /// A column name and the value the current record holds in it, as the column-naming grid shows them: the
    /// grid makes a column of each property in this order, and the wizard edits the name in column 0.
    /// </summary>
    public class FieldNameRecord
    {
        public FieldNameRecord(string sampleValue, string fieldName)
        {
            this.sampleValue = sampleValue;
            this.fieldName = fieldName;
        }

        public string fieldName { get; set; }

        public string sampleValue { get; set; }
    }
}
