/*
 * Extends a dictionary with helpers that copy its values into a new list, optionally sorted.
 * Changing a returned list leaves the dictionary untouched.
 */
using System;
using System.Collections.Generic;

namespace SydaVan.Core.Indexes
{
    public class LDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {


        public LDictionary() : base()
        {

        }

        public LDictionary(int capacity) : base(capacity)
        {

        }


        public List<TValue> GetList()
        {
            return GetList(false);
        }
        public List<TValue> GetList(bool sorted) {
            List<TValue> rList = new List<TValue>(this.Values);
            // The default comparer throws InvalidOperationException when TValue lacks IComparable.
            if (sorted)
                rList.Sort();

            return rList;
        }


        public List<TValue> GetList(IComparer<TValue> comparer)
        {
            List<TValue> rList = new List<TValue>(this.Values);

            // A null comparer falls back to the default comparer; equal values may come back in
            // any order.
            rList.Sort(comparer);

            return rList;
        }



        public List<TValue> GetList(Comparison<TValue> comparer)
        {
            List<TValue> rList = new List<TValue>(this.Values);

            rList.Sort(comparer);

            return rList;
        }
    }
}
