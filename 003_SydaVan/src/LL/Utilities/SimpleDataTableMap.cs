namespace SydaVan.LL.Utilities;

public class SimpleDataTableMap
    {
        /// <summary>
        /// The index of the destination DataTable field being mapped TO.
        /// </summary>
        public int DataTableFieldIndex { get; set; }
        /// <summary>
        /// The name of the destination DataTable field being mapped TO.
        /// </summary>
        public string DataTableFieldName { get; set; }
        /// <summary>
        /// The ordinal of the source DataTable field being mapped FROM.
        /// </summary>
        public int SimpleTableFieldIndex { get; set; }
        /// <summary>
        /// The index into the source DataTable field where moving the value FROM.
        /// </summary>
        public int SimpleTableFieldOffset { get; set; }
        /// <summary>
        /// The length of the source field to move the value from
        /// </summary>
        public int SimpleTableFieldLength { get; set; }
        /// <summary>
        /// If UseToken is TRUE, this is the token to find to determine the length of the source characters to move.
        /// </summary>
        public char SimpleTableFieldLengthToken { get; set; }
        /// <summary>
        /// TRUE to use the SimpleTableFieldLengthToken to determine the length of the source field to move.
        /// </summary>
        public bool UseToken { get; set; }

        /// <summary>
        /// TruncationOffset and TruncationLength are copied by Clone but not shown by ToString.
        /// </summary>
        public int TruncationOffset { get; set; }
        public int TruncationLength { get; set; }

        /// <summary>
        /// Output is "destIndex:destName sourceIndex:offset length:token", for example "3:Name 1:0
        /// 10:,".
        /// </summary>
        public override string ToString() =>
            string.Format("{0}:{1} {2}:{3} {4}:{5}", this.DataTableFieldIndex, this.DataTableFieldName, this.SimpleTableFieldIndex, this.SimpleTableFieldOffset, this.SimpleTableFieldLength, this.SimpleTableFieldLengthToken);

        /// <summary>
        /// Makes a member-by-member copy, so a new property must be added here or clones will lose
        /// it.
        /// </summary>
        public SimpleDataTableMap Clone()
        {
            SimpleDataTableMap map = new()
            {
                DataTableFieldName = this.DataTableFieldName,
                DataTableFieldIndex = this.DataTableFieldIndex,
                SimpleTableFieldIndex = this.SimpleTableFieldIndex,
                SimpleTableFieldLength = this.SimpleTableFieldLength,
                SimpleTableFieldLengthToken = this.SimpleTableFieldLengthToken,
                SimpleTableFieldOffset = this.SimpleTableFieldOffset,
                UseToken = this.UseToken,
                TruncationOffset = this.TruncationOffset,
                TruncationLength = this.TruncationLength,
            };

            return map;
        }
    }
