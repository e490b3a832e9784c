/*
 * Compresses an int array into comma-separated runs of consecutive ids, so 1,2,3,7 becomes
 * "1-3,7", and reads such text back into ids through Parse. The constructor builds the list of
 * IdRange objects once. ToString then joins their texts without rereading the array.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SydaVan.Core.Indexes.SQLLite
{
    public class IDList
    {
        public IDList(int[] values)
        {
            this.values = values;
            int i = 0;
            // Starting from int.MinValue means that, in the usual case, the first element does not
            // count as following a previous one, so it opens the first range.
            int previous = int.MinValue;
            IDList.IdRange indexItem = null;

            for (; i < values.Length; i++)
            {
                int value = values[i];
                // A value opens a new range unless it is exactly one more than the previous value.
                // Duplicates and descending values therefore each open their own range: 5,5 gives
                // "5,5" and 3,2 gives "3,2".
                bool flag = value != previous + 1;
                if (flag)
                {
                    if (indexItem != null)
                    {
                        this.indexItems.Add(indexItem);
                    }
                    indexItem = new IDList.IdRange(value);
                }
                else
                {
                    if (indexItem != null)
                    {
                        // Extending a run only moves End. For 1,2,3, the range opened at 1 ends at
                        // 3.
                        indexItem.End = value;
                    }
                }
                previous = value;
            }
            // The last open range is added after the loop. An empty array leaves the list empty,
            // and ToString then returns an empty string.
            if (indexItem != null)
            {
                this.indexItems.Add(indexItem);
            }
        }

        /// <summary>
        /// The ids of the text that ToString writes ("1-3,7").
        /// </summary>
        public static int[] Parse(string ids)
        {
            // LINQ's ToArray collects the ranges' ids into an array.
            return System.Linq.Enumerable.ToArray(SydaVan.Core.Indexes.Sets.RangeBasedString.GetRanges(ids));
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (IDList.IdRange current in this.indexItems)
            {
                stringBuilder.Append(current.ToString());
                stringBuilder.Append(',');
            }
            // Each range is followed by a comma, so the trailing one is trimmed.
            return stringBuilder.ToString().TrimEnd(new char[] { ',' });
        }

        private int[] values;

        private List<IDList.IdRange> indexItems = new List<IDList.IdRange>();

        internal class IdRange
        {
            public int Start
            {
                get
                {
                    return this.start;
                }
                set
                {
                    this.start = value;
                }
            }

            public int End
            {
                get
                {
                    return this.end;
                }
                set
                {
                    this.end = value;
                }
            }

            public IdRange(int start, int end)
            {
                this.Start = start;
                this.End = end;
            }

            public IdRange(int value)
            {
                this.Start = value;
                // -1 marks a range with no end, which ToString prints as just the start value.
                this.End = -1;
            }

            public override string ToString()
            {
                bool flag = -1 == this.End;
                string result;
                if (flag)
                {
                    result = this.Start.ToString();
                }
                else
                {
                    result = string.Concat(new string[]
                    {
                        this.Start.ToString(),
                        "-",
                        this.End.ToString()
                    });
                }
                return result;
            }

            private int start;

            private int end;
        }
    }
}
