/*
 * Adds symmetric difference, serialization, enumeration and text output to an interval set. Each
 * symmetric-difference overload either builds a union itself or clones the one supplied, then
 * removes every interval of the intersection from that union. The overloads that take an
 * OrderedSet turn it into a List<int> and pass null for union and intersect, so any values the
 * caller gave for those are ignored. Serialization stores all intervals as one array under
 * "intervals" and rebuilds the set from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace SydaVan.Core.Indexes.Sets
{
	public partial class IntervalTreeSets : ICollection<Interval>, IEnumerable<Interval>, IEnumerable, ICollection, ISerializable, IStructuredSet
	{
		public static IntervalTreeSets SymetricDifference(IntervalTreeSets list1, IntervalTreeSets list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
		{
			if (union == null)
			{
				union = list1.Union(list2);
			}
			else
			{
				// Cloning keeps a union supplied by the caller unchanged, because the removals
				// below edit this set in place.
				union = (IntervalTreeSets)union.Clone();
			}
			if (intersect == null)
			{
				// The intersection is only enumerated, never modified, so an intersection supplied
				// by the caller is used as it is.
				intersect = list1.Intersect(list2);
			}
			IEnumerator<Interval> enumerator = intersect.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Interval current = enumerator.Current;
					union.Remove(current);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			return union;
		}

		public static IntervalTreeSets SymetricDifference(IntervalTreeSets list1, List<int> list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
		{
			if (union == null)
			{
				union = list1.Union(list2);
			}
			else
			{
				union = (IntervalTreeSets)union.Clone();
			}
			if (intersect == null)
			{
				intersect = list1.Intersect(list2);
			}
			IEnumerator<Interval> enumerator = intersect.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Interval current = enumerator.Current;
					union.Remove(current);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			return union;
		}

		public static IntervalTreeSets SymetricDifference(IntervalTreeSets list1, OrderedSet list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
		{
			// Passing null forces the List<int> overload to compute both the union and the
			// intersection.
			IntervalTreeSets result = SymetricDifference(list1, list2.ToList(), null, null);
			return result;
		}

		public static IntervalTreeSets SymetricDifference(OrderedSet list1, IntervalTreeSets list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
		{
			IntervalTreeSets result = SymetricDifference(list1.ToList(), list2, null, null);
			return result;
		}

		public static IntervalTreeSets SymetricDifference(List<int> list1, IntervalTreeSets list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
		{
			if (union == null)
			{
				// The calls go through list2, the tree operand, because Union and Intersect are
				// instance methods of the set.
				union = list2.Union(list1);
			}
			else
			{
				union = (IntervalTreeSets)union.Clone();
			}
			if (intersect == null)
			{
				intersect = list2.Intersect(list1);
			}
			IEnumerator<Interval> enumerator = intersect.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Interval current = enumerator.Current;
					union.Remove(current);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			return union;
		}

		public IntervalTreeSets(SerializationInfo info, StreamingContext context)
			: this()
		{
			Interval[] array = (Interval[])info.GetValue("intervals", typeof(Interval[]));
			// The chained this() constructor runs first, so CopyFrom fills a freshly initialized
			// set from the array that GetObjectData wrote.
			this.CopyFrom(array);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Interval[] array = new Interval[this.Count];
			// The array is sized from Count so that CopyTo fills it exactly from index 0.
			this.CopyTo(array, 0);
			info.AddValue("intervals", array, typeof(Interval[]));
		}

		public IEnumerable<int> GetPoints()
		{
			return new IntervalIndexEnumerable(-2)
			{
				Owner = this
			};
		}

		public IEnumerable<Interval> GetIntervals()
		{
			return new IntervalEnumerator(-2)
			{
				Owner = this
			};
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new IntervalTreeEnumerator(this);
		}

		public IEnumerator<Interval> GetEnumerator()
		{
			return new IntervalTreeEnumerator(this);
		}

		public IEnumerator<Interval> GetIntervalEnumerator()
		{
			return new IntervalTreeEnumerator(this);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(2000);
			foreach (Interval current in this)
			{
				sb.Append(current.ToString());
				// This caps the text near 2000 characters, but one long interval can still push it
				// past 1980 before the loop stops.
				if (sb.Length > 1980)
				{
					break;
				}
			}
			// The closing "]" and the total count are appended even when the loop stopped early,
			// so the count stays visible in truncated output.
			return sb.ToString() + "]" + this.Count;
		}
	}
}
