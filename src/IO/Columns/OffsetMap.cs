namespace SydaVan.IO.Columns
{
    /// <summary>
    /// Describing a mapping from one Simple structure to another 
    /// </summary>
    public class OffsetMap
    {
        public int Offset { get { return _offset; } set { _offset = value; } }
        public int Len { get { return _len; } set { _len = value; } }

        private int _offset;
        private int _len;
    }
}
