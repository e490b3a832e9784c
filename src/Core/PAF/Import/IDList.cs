/*
 * Compresses an ID array into runs of consecutive values and prints them as a comma-separated
 * list. The constructor walks the array once, opening an IdRange for each break in sequence and
 * extending the open one otherwise, and ToString joins the ranges' own text.
 */
using System.Text;
using System.Collections.Generic;

namespace SydaVan.Core.PAF.Import
{
    public partial class IDList
    {
        private int[] ids;

        private List<IdRange> ranges;

        public IDList(int[] values)
        {
            ids = values;
            ranges = new List<IdRange>();
            int[] array = ids;
            int previous = int.MinValue;
            IdRange current = null;
            for (int index = 0; index < array.Length; index++)
            {
                int value = array[index];
                // For example, 4,5,6,9 yields the ranges 4 to 6 and 9 alone; repeated or
                // descending values also start a new range.
                bool startsNewRange = value != previous + 1;
                if (startsNewRange)
                {
                    if (current != null)
                    {
                        ranges.Add(current);
                    }
                    current = new IdRange(value);
                }
                else
                {
                    if (current != null)
                    {
                        current.End = value;
                    }
                }
                previous = value;
            }
            // Adds the last open range, since the loop only adds a range when the next one begins;
            // an empty array adds nothing.
            if (current != null)
            {
                ranges.Add(current);
            }
        }

        public override string ToString()
        {
            StringBuilder val = new StringBuilder();
            foreach (IdRange current in ranges)
            {
                val.Append(current.ToString());
                val.Append(',');
            }
            // Trims the comma left after the last range, so no IDs give an empty string.
            return val.ToString().TrimEnd(',');
        }
    }
}
