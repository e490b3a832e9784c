/*
 * Turns a comma-separated list of values and hyphenated ranges into a lazy sequence of T. The
 * outer enumerator walks the split tokens in order: it converts plain tokens directly and hands
 * hyphenated tokens to the nested Range, which yields each integer between its bounds. Tokens are
 * converted only during enumeration, so a malformed token throws then, not at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SydaVan.Core.Indexes.Sets
{
    public class IDSSplit<T> : IEnumerable<T>
    {
        string[] lsn;

        public IDSSplit(object IDS) : this((string)IDS) { }

        public IDSSplit(string IDS)
        {
            lsn = IDS.Split(',');
        }
        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < lsn.Length; i++)
            {
                // A token such as "3-5" yields 3, 4, 5, while "7" yields just 7.
                if (lsn[i].IndexOf('-') > -1)
                {
                    foreach (T type in new Range(lsn[i]))
                        yield return type;
                }
                else
                    yield return (T)Convert.ChangeType(lsn[i], typeof(T));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        protected class Range : IEnumerable<T>
        {
            T low, high;
            Type type;

            public Range(string range)
            {
                type = typeof(T);
                var r = range.Split('-');
                // Bounds are parsed as long first, so range tokens must be integers whatever T is.
                low = (T)Convert.ChangeType(long.Parse(r[0]), type);
                high = (T)Convert.ChangeType(long.Parse(r[1]), type);
            }
            public IEnumerator<T> GetEnumerator()
            {
                var i = (long)Convert.ChangeType(low, TypeCode.Int64);
                var last = (long)Convert.ChangeType(high, TypeCode.Int64);
                // Both bounds are included, and if low exceeds high nothing is yielded.
                while (i <= last)
                    yield return (T)Convert.ChangeType(i++, type);
            }
            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }
    }
}
