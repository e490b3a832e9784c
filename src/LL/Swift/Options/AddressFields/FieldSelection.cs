/*
 * Picks a contiguous slice of an ordered list of address field names and returns it as one
 * semicolon-joined string; GetFieldString is the only code here that reads the three integer
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
namespace SydaVan.LL.Swift.Options.AddressFields
{
    [Serializable]
    [TypeConverter(typeof(FieldSelection))]
    public class FieldSelection : ExpandableObjectConverter
    {
        private int _startOffset;
        private int _endOffset;
        private int _limit;
        public int StartOffset
        {
            get { return _startOffset; }
            set { _startOffset = value; }
        }

        public int EndOffset
        {
            get { return _endOffset; }
            set { _endOffset = value; }
        }

        public int Limit
        {
            get { return _limit; }
            set { _limit = value; }
        }

        /// <summary>
        /// Works on a copy, so the caller's list is untouched. It drops StartOffset names from the
        /// front, then EndOffset names from the back, then, if Limit is not zero, drops from the
        /// front until at most Limit remain. For A,B,C,D,E with both offsets 1 and Limit 2, this
        /// gives B,C,D, then C,D, so "C;D". Negative offsets drop nothing, and an empty result
        /// gives an empty string.
        /// </summary>
        public string GetFieldString(List<string> availableAddressFields)
        {
            List<string> WorkFields = new List<string>(availableAddressFields);
            for (int i = 0; i < StartOffset; i++)
            {
                if (WorkFields.Count == 0)
                {
                    break;
                }
                WorkFields.RemoveAt(0);
            }

            for (int i = 0; i < EndOffset; i++)
            {
                if (i < 0 || WorkFields.Count == 0)
                {
                    break;
                }
                WorkFields.RemoveAt(WorkFields.Count - 1);
            }

            if ((Limit != 0))
            {
                while (WorkFields.Count > Limit)
                {
                    WorkFields.RemoveAt(0);
                }
            }
            return string.Join(";", WorkFields.ToArray());
        }

    }
}
