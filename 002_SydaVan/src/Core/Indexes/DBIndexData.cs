/*
 * Holds one indexed record: an ID, its values and optional primary and secondary key strings,
 * which only the second constructor sets.
 */
using System.Collections.Generic;

namespace SydaVan.Core.Indexes
{
    public class DBIndexData<TID, TValue>
    {
        public List<TValue> Values;
        /// <summary>
        /// Returns the first value and throws when the list is empty.
        /// </summary>
        public TValue Value { get { return Values.Count > 0 ? Values[0] : throw new System.Exception("Includes multiple values."); } }
        public TID ID;

        public string PrimaryKey = null;
        public string SecondaryKey = null;

        public DBIndexData(TID id, params TValue[] values)
        {
            ID = id;
            Values = new List<TValue>(values);
        }
        public DBIndexData(TID id, string primaryKey, string secondaryKey, params TValue[] values)
        {
            ID = id;
            PrimaryKey = primaryKey;
            SecondaryKey = secondaryKey;
            Values = new List<TValue>(values);
        }

        public override string ToString()
        {
            // Writes the ID, then each value after a space, e.g. ID 7 with values a and b gives "7
            // a b".
            System.Text.StringBuilder result = new System.Text.StringBuilder($"{ID.ToString()}");
            foreach (var item in Values)
            {
                result.Append($" {item.ToString()}");
            }
            return result.ToString();
        }
    }
}
