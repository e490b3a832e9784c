namespace SydaVan.Core.Indexes.Sets
{
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using System.Runtime.Serialization;
	using System.Diagnostics;

	/// <summary>
	/// Simple Interval Tree implementation of Range Set
	/// </summary>
	[Serializable]
	public partial class IntervalTreeSets : ICollection<Interval>, IEnumerable<Interval>, IEnumerable, ICollection, ISerializable, IStructuredSet
	{
		internal readonly object SyncLock;
		private IntervalNode Root;
		private ulong ModificationCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		int rangeCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int Tally;

		/// <summary>
		/// Default Class Constructor.
		/// </summary>
		public IntervalTreeSets()
		{
			SyncLock = LockFactory.Create();
		}

		/// <summary>
		/// This constructor leaves SyncLock unassigned, unlike the default one.
		/// </summary>
		public IntervalTreeSets(IEnumerable<Interval> intervals)
		{
			AddRange(intervals);
		}

		/// <summary>
		/// The maximum range endpoint.
		/// </summary>
		/// <remarks>The MaxEndPoint is the value of the largest endpoint in any interval.</remarks>
		public int MaxEndPoint
		{
			get
			{
				if (Root == null)
				{
					// An empty set has no largest endpoint, so reading it throws instead of
					// returning a value.
					throw ExceptionFactory2.Create(StringTable.Lookup(30217));
				}

				int lClumsyWorkaroundItsCalledClumsyForAReason = Root.MaxEndPoint;
				return lClumsyWorkaroundItsCalledClumsyForAReason;
			}
		}

		public bool Contains(int i)
		{
			throw ExceptionFactory3.Create(StringTable.Lookup(30656));
		}

		/// <summary>
		/// The total number of ranges held by the set.
		/// </summary>
		public int RangeCount
		{
			get
			{
				return rangeCount;
			}
			internal set
			{
				rangeCount=value;
			}
		}

		public static IntervalTreeSets Intersection(IntervalTreeSets list1, IntervalTreeSets list2)
		{
			IntervalTreeSets result = new IntervalTreeSets();
			int i = 0;
			IEnumerator<Interval> intervals1 = list1.GetEnumerator();
			intervals1.MoveNext();
			// RangeCount, not MoveNext's result, bounds the loop; if the count exceeds what the
			// enumerator yields, Current is read past the end.
			while (i < list1.RangeCount)
			{
				// Each range of list1 is clipped against every range of list2 it overlaps, so one
				// input range can add several results.
				Interval[] intervals = list2.FindOverlapping(intervals1.Current);
				for (int intervalsI = 0; intervalsI < intervals.Length; intervalsI++)
				{
					Interval interval2 = intervals[intervalsI];
					result.Add(Interval.Intersection(interval2, intervals1.Current), true);
				}
				i++;
				intervals1.MoveNext();
			}

			return result;
		}

		public static IntervalTreeSets Intersection(IntervalTreeSets itList1, OrderedSet list2)
		{
			// This only forwards to another overload, fed with the set's own Intervals.
			IntervalTreeSets result = Intersection(itList1, list2.Intervals);
			return result;
		}


		public static IntervalTreeSets Intersection(IntervalTreeSets itList1, List<int> list2)
		{
			var res = new IntervalTreeSets();
			var id = 0;
			IEnumerator<int> l2 = list2.GetEnumerator();
			l2.MoveNext();
			// Each point is treated as the one-wide range [p, p]; duplicate points add the same
			// range again.
			while (id < list2.Count)
			{
				Interval x = new Interval(l2.Current, l2.Current);
				Interval[] ints = itList1.FindOverlapping(x);
				for (int j = 0; j < ints.Length; j++)
				{
					Interval v = ints[j];
					res.Add(Interval.Intersection(v, x), true);
				}
				id++;
				l2.MoveNext();
			}
			return res;
		}

		public static IntervalTreeSets Union(IntervalTreeSets list1, IntervalTreeSets list2)
		{
			IntervalTreeSets res = new IntervalTreeSets();
			var j = 0; // position of list1
			var k = 0; // position of list2
			IEnumerator<Interval> intervals1 = list1.GetEnumerator();
			IEnumerator<Interval> intervals2 = list2.GetEnumerator();
			intervals1.MoveNext();
			intervals2.MoveNext();
			// This is a merge by Start, so both inputs must already be ordered by Start for the
			// output to come out in order.
			while (j < list1.RangeCount || k < list2.RangeCount)
			{
				if (j >= list1.RangeCount)
				{
					// we have exhausted this one completely, so take from other list
					res.Add(intervals2.Current, true);
					k++;
					intervals2.MoveNext();
					continue;
				}
				if (k >= list2.RangeCount)
				{
					// we have exhausted this one completely, so take from other list
					res.Add(intervals1.Current, true);
					j++;
					intervals1.MoveNext();
					continue;
				}
				Interval potential;
				// On equal starts the list2 range goes first, because the test is strictly
				// less-than.
				if (intervals1.Current.Start < intervals2.Current.Start)
				{
					potential = intervals1.Current;
					j++;
					intervals1.MoveNext();
				}
				else
				{
					potential = intervals2.Current;
					k++;
					intervals2.MoveNext();
				}
				res.Add(potential, true);
			}
			return res;
		}

		public static IntervalTreeSets Union(IntervalTreeSets list1, List<int> list2)
		{
			IntervalTreeSets res = new IntervalTreeSets();
			var j = 0; // position of list1
			var k = 0; // position of list2
			IEnumerator<Interval> intervals1 = list1.GetEnumerator();
			intervals1.MoveNext();
			// Points in list2 must be sorted ascending for this merge to keep order.
			while (j < list1.RangeCount || k < list2.Count)
			{
				if (j >= list1.RangeCount)
				{
					// we have exhausted this one completely, so take from other list
					res.Add(list2[k], true);
					k++;
					continue;
				}
				if (k >= list2.Count)
				{
					// we have exhausted this one completely, so take from other list
					res.Add(intervals1.Current, true);
					intervals1.MoveNext();
					j++;
					continue;
				}
				Interval potential;
				// A point equal to a range start is taken before that range.
				if (intervals1.Current.Start < list2[k])
				{
					potential = intervals1.Current;
					intervals1.MoveNext();
					j++;
				}
				else
				{
					// A point becomes the range [p, p]; no check is made for it already lying
					// inside a range of list1.
					potential = new Interval(list2[k], list2[k]);
					k++;
				}
				res.Add(potential, true);
			}
			return res;
		}

		public static IntervalTreeSets Union(IntervalTreeSets list1, OrderedSet list2)
		{
			// This only forwards to another overload, fed with the set's own Intervals.
			IntervalTreeSets res = Union(list1, list2.Intervals);
			return res;
		}
	}
}
