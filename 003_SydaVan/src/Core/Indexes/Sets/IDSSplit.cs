/*
 * Turns a comma-separated id list into a lazy sequence of T values. Pieces are converted only
 * during enumeration. A piece containing the string-table marker goes to the nested Range, which
 * splits it at '-' and yields each whole number from start to end. Any other piece is converted
 * directly with Convert.ChangeType.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace SydaVan.Core.Indexes.Sets
{
    public class IDSSplit<T> : IEnumerable<T>
    {


        string[] ids;
        /// <summary>
        /// The cast throws InvalidCastException when the object is not a string.
        /// </summary>
        public IDSSplit(object IDS) : this((string)IDS)
        { }

        public IDSSplit(string IDS) 
        { this.ids = IDS.Split(','); }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < this.ids.Length; i++)
            {
                if (this.ids[i].Contains(StringTable.Lookup(30328)))
                {
                    foreach (var id in new Range(this.ids[i]))
                    {
                  
                        yield return id;
                   
                    }
                }
                else
                {
                    yield return (T)Convert.ChangeType(this.ids[i], typeof(T));
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        protected class Range : IEnumerable<T>
        {
            T a;
            T b;
            public Range(string range)
            {
                Type cType = typeof(T);
              
                // Only the first two parts are read; a piece with no '-' throws
                // IndexOutOfRangeException.
                string[] RungeParts = range.Split('-');
                this.a =(T)Convert.ChangeType(RungeParts[0].Trim(), cType);
                this.b = (T)Convert.ChangeType(RungeParts[1].Trim(), cType);
            }

      
            public IEnumerator<T> GetEnumerator()
            {
                // Both bounds pass through Int64, so "3-5" yields 3, 4 and 5, and an end below the
                // start yields nothing.
                long i = Convert.ToInt64(this.a);
                long n = Convert.ToInt64(this.b);
                for (; i <= n; i++)
                {
                    
                    yield return (T) Convert.ChangeType(i, typeof(T));
                }
            }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }
    }
}
