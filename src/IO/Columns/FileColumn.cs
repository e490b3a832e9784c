using System;

namespace SydaVan.IO.Columns
{
    /// <summary>
    /// Describes a File Column
    /// </summary>
    public class FileColumn
    {
        /// <summary>
        /// File Column with ordinal and offset
        /// </summary>
        /// <param name="columnName">Column Name</param>
        /// <param name="dataType">Data Type</param>
        /// <param name="ordinal">Ordinal (column number in the table row)</param>
        /// <param name="offset">Offset (physical offset into DiskOperations File)</param>
        public FileColumn(string columnName, Type dataType, int ordinal, int offset)
        {
            this.ColumnName = columnName;
            this.Ordinal = ordinal;
            this.Offset = offset;
            // dataType is stored but has no public accessor.
            this.dataType = dataType;
        }

        /// <summary>
        /// File Column with ordinal and offset
        /// </summary>
        /// <param name="columnName">Column Name</param>
        /// <param name="dataType">Data Type</param>
        /// <param name="len">Len</param>
        /// <param name="ordinal">Ordinal (column number in the table row)</param>
        /// <param name="offset">Offset (physical offset into DiskOperations File)</param>
        public FileColumn(string columnName, Type dataType, int len, int ordinal, int offset)
        {
            this.ColumnName = columnName;
            this.Len = len;
            this.Ordinal = ordinal;
            this.Offset = offset;
            this.dataType = dataType;
        }

        /// <summary>
        /// Column Name
        /// </summary>
        public string ColumnName
        {
            get { return this.columnName; }
            set { columnName = value; }
        }

        /// <summary>
        /// Name from source file e.g. Swift2 name
        /// </summary>
        public string SourceName
        {
            get { return this.rewriteRule; }
            set { rewriteRule = value; }
        }

        /// <summary>
        /// Client name
        /// </summary>
        public string ClientName
        {
            get { return this.clientName; }
            set { clientName = value; }
        }

        /// <summary>
        /// Length of the column
        /// </summary>
        public int Len
        {
            get { return this.len; }
            set { len = value; }
        }

        /// <summary>
        /// What's the ordinality of the column
        /// </summary>
        public int Ordinal
        {
            get { return this.ordinal; }
            set
            {
                ordinal = value;
            }
        }

        /// <summary>
        /// Relative position within an array
        /// </summary>
        public int Offset
        {
            get { return this.offset; }
            set { offset = value; }
        }

        /// <summary>
        /// Output name
        /// </summary>
        public string OutputName
        {
            get
            {
                return this.outputName;
            }

            set
            {
                this.outputName = value;
            }
        }

        /// <summary>The value, key type, input column and conversion formula an output field hands its column.</summary>
        public string DefaultValue { get; set; }

        public string KeyType { get; set; }

        public string InputColumn { get; set; }

        public string ConversionFormula { get; set; }


        // Private member
        private string columnName;
        private Type dataType;
        private int len;
        private int ordinal;
        private int offset;
        private string rewriteRule;
        private string clientName;
        private string outputName;
    }
}
