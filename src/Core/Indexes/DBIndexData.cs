/*
 * Holds one index entry built from a database row: an identifier, the list of values taken from
 * that row, and two optional keys that stay null unless the four-argument constructor supplies
 * them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;


namespace SydaVan.Core.Indexes
{
    public class DBIndexData<TID, TValue>
    {
        public TID ID;

        public List<TValue> Values;

        /// <summary>
        /// Returns the first value; an empty Values list throws NotSupportedException instead of
        /// yielding a default.
        /// </summary>
        public TValue Value { get { if (Values.Count > 0) { return Values[0]; } else { throw new NotSupportedException(); } } }
        public string PrimaryKey = null;
        public string SecondaryKey = null;

        public DBIndexData(TID id, params TValue[] values)
        {
            ID = id;
            Values = new List<TValue>(values);
        }

        public DBIndexData(TID id, string primaryKey, string secondaryKey, params TValue[] values)
        {
            PrimaryKey = primaryKey;
            SecondaryKey = secondaryKey;
            ID = id;
            Values = new List<TValue>(values);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(ID + ": ");
            foreach (var f in Values)
            {
                sb.Append(" " + f.ToString());
            }
            return sb.ToString();
        }
    }
}
