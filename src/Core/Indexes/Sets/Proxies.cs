using System;
using System.Collections.Generic;

namespace SydaVan.Core.Indexes.Sets
{
    /// <summary>
    /// Copies intervals into an untyped array, one index at a time (IntervalTreeSets.CopyTo).
    /// </summary>
    internal sealed class ArrayInserter
    {
        public Array Target;

        public void InsertAt(int index, Interval interval)
        {
            Target.SetValue(interval, index);
        }
    }

    /// <summary>
    /// Copies intervals into an interval array, one index at a time (IntervalTreeSets.CopyTo).
    /// </summary>
    internal sealed class ArrayWriter
    {
        public Interval[] Items;

        public void SetAt(int index, Interval interval)
        {
            Items[index] = interval;
        }
    }

    /// <summary>
    /// The text form of a set: comma-separated items, each a number or a "from-to" pair.
    /// </summary>
    public static class RangeBasedString
    {
        public static IEnumerable<int> GetRanges(string ranges)
        {
            if (string.IsNullOrEmpty(ranges)) yield break;
            foreach (string part in ranges.Split(','))
            {
                string[] bounds = part.Split('-');
                int from = int.Parse(bounds[0]);
                int to = bounds.Length > 1 ? int.Parse(bounds[1]) : from;
                for (int i = from; i <= to; i++) yield return i;
            }
        }

        /// <summary>
        /// The number of runs of consecutive values in an ascending sequence.
        /// </summary>
        public static int RangeCount(this IEnumerable<int> values)
        {
            int count = 0;
            int? last = null;
            foreach (int v in values)
            {
                if (last == null || v != last.Value + 1) count++;
                last = v;
            }
            return count;
        }
    }
}
