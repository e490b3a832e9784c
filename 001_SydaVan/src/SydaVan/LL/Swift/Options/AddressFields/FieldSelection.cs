/*
 * Three integers (start offset, end offset and limit) stored as given. Nothing checks that start
 * is at most end or that the limit is positive, and all three are 0 on a new instance. The type
 * shows as an expandable node in a property grid.
 */
using System;
using System.ComponentModel;

namespace SydaVan.LL.Swift.Options.AddressFields
{
    [Serializable()]
    [TypeConverter(typeof(FieldSelection))]
    public class FieldSelection : ExpandableObjectConverter
    {
        private int _startOffset;
        private int _endOffset;
        private int _limit;

        public int StartOffset
        {
            set
            {
                _startOffset = value;
            }

            get
            {
                return _startOffset;
            }
        }

        public int EndOffset
        {
            set
            {
                _endOffset = value;
            }

            get
            {
                return _endOffset;
            }
        }

        public int Limit
        {
            set
            {
                _limit = value;
            }

            get
            {
                return _limit;
            }
        }
    }
}
