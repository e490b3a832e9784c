/*
 * Extends Dictionary with methods that copy its values into a new list, either unsorted or sorted
 * by default ordering, an IComparer or a Comparison.
 */
using System;
using System.Collections.Generic;

namespace SydaVan.Core.Indexes {
	public class LDictionary<TKey, TValue> : Dictionary<TKey, TValue> {
		public LDictionary() {
		}
		public LDictionary(int capacity) : base(capacity) {
		}

		public List<TValue> GetList() {
			return GetList(false);
		}
		public List<TValue> GetList(bool sorted) {
			List<TValue> list = null;
			if (sorted) {
				list = new List<TValue>(Values);
				// Uses the default comparer, which throws InvalidOperationException when TValue
				// does not implement IComparable.
				list.Sort();
			} else {
				list = new List<TValue>(Values);
			}
			return list;
		}
		public List<TValue> GetList(IComparer<TValue> comparer) {
			// Each call returns a new list, so sorting it never changes the dictionary.
			List<TValue> list = new List<TValue>(Values);
			list.Sort(comparer);
			return list;
		}
		public List<TValue> GetList(Comparison<TValue> comparer) {
			List<TValue> list = new List<TValue>(Values);
			list.Sort(comparer);
			return list;
		}
	}
}
