/*
 * Holds a set of integer intervals in a tree hanging from an IntervalNode root, and offers static
 * intersection and union operations that build new sets from existing ones. Intersection asks one
 * set's FindOverlapping for each interval or point of the other operand and adds each clipped
 * overlap. Union merges two operands by repeatedly taking whichever current element has the
 * smaller start and passing it to Add with a second argument of true. Count drives every loop, so
 * it must match what the enumerators yield. MaxEndPoint reads a maximum kept on the root node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SydaVan.Core.Indexes.Sets
{
	[Serializable()]
	public partial class IntervalTreeSets : ICollection<Interval>, ICollection, ISerializable, IStructuredSet
	{
		#region Constructors
		internal readonly Object LockObject = new Object();     

		/// <summary>
		/// Initializes a new empty instance of the IntervalTree class.
		/// </summary>
		public IntervalTreeSets()
		{
			// Nothing to do
		}

		/// <summary>
		/// Initializes a new instance of the IntervalTree class.
		/// </summary>
		/// <param name="intervals">Intervals that bound the tree.</param>
		public IntervalTreeSets(IEnumerable<Interval> intervals)
			: this()
		{
			// Runs after the parameterless constructor through the this() chain, so field
			// initializers have run before any interval is added.
			AddRange(intervals);
		}
		#endregion

		/// <summary>
		/// A null root means the tree is empty, which MaxEndPoint checks before reading it.
		/// </summary>
		IntervalNode root;
		ulong revision;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		int count;

		/// <summary>
		/// Gets the largest end point of any of the intervals stored within the tree.
		/// </summary>
		public int MaxEndPoint
		{
			get 
			{
                // An empty tree throws instead of returning a default value, so callers must not
                // read this before adding anything.
                if (root == null)
                    throw new ApplicationException("Cannot design span of empty tree.");

				return root.MaxEndPoint;
			}
		}

		public bool Contains(int i)
		{
			// Point membership is not answered here; this overload always throws.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Kept apart from count, which counts stored intervals; the internal setter lets other
		/// code in the assembly update it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		int rangeCount;

		/// <summary>
		/// The number of unoverlapped sequential ranges in the set.
		/// </summary>
		public int RangeCount { get => rangeCount; internal set => rangeCount = value; }

		#region Set theory
		public static IntervalTreeSets Intersection(IntervalTreeSets list1, IntervalTreeSets list2)
		{
			IntervalTreeSets intersected = new IntervalTreeSets();
			IEnumerator<Interval> list1enumerator = list1.GetEnumerator();
			// Advanced once before the loop so Current holds the first interval; the loop then
			// runs list1.Count times and ignores MoveNext's result.
			list1enumerator.MoveNext();
			for (int i = 0; i < list1.Count; i++)
			{
				Interval[] list2Overlaps = list2.FindOverlapping(list1enumerator.Current);
				foreach (Interval iv in list2Overlaps)
				{
					// Each overlapping interval from list2 is clipped to the current list1
					// interval through Interval.Intersection before being added.
					intersected.Add(iv.Intersection(list1enumerator.Current), true);
				}
				list1enumerator.MoveNext();
			}
			return intersected;
		}

		public static IntervalTreeSets Intersection(IntervalTreeSets itList1, OrderedSet list2)
		{
			// The ordered set is copied into a List<int>, and the work is handed to the list
			// overload.
			return Intersection(itList1, list2.ToList());
		}

		public static IntervalTreeSets Intersection(IntervalTreeSets itList1, List<int> list2)
		{
			IntervalTreeSets intersected = new IntervalTreeSets();
			IEnumerator<int> list2enumerator = ((IEnumerable<int>)list2).GetEnumerator();
			list2enumerator.MoveNext();
			for (int i = 0; i < list2.Count; i++)
			{
				// Each integer becomes the one-point interval [n,n], so the value 4 matches any
				// stored interval that covers 4.
				Interval point = new Interval(list2enumerator.Current, list2enumerator.Current);
				Interval[] list2Overlaps = itList1.FindOverlapping(point);
				foreach (Interval iv in list2Overlaps)
				{
					intersected.Add(iv.Intersection(point), true);
				}
				list2enumerator.MoveNext();
			}
			return intersected;
		}

		public static IntervalTreeSets Union(IntervalTreeSets list1, IntervalTreeSets list2)
        {
            IntervalTreeSets union = new IntervalTreeSets();
            // The cast picks the generic ICollection<Interval> enumerator, so Current is typed as
            // Interval.
            var list1enumerator = ((ICollection<Interval>)list1).GetEnumerator();
            var list2enumerator = ((ICollection<Interval>)list2).GetEnumerator();
            list1enumerator.MoveNext();
            list2enumerator.MoveNext();
            int list1Index = 0,
                list2Index = 0;
            Interval assimilationInterval;
            // Runs until both counts are used up; once one side is exhausted, the earlier branches
            // copy the rest of the other side unchanged.
            while (list1Index < list1.Count || list2Index < list2.Count)
            {
                if (list1Index >= list1.Count)
                {
                    union.Add(list2enumerator.Current, true);
                    list2enumerator.MoveNext();
                    list2Index++;
                    continue;
                }
                else if (list2Index >= list2.Count)
                {
                    union.Add(list1enumerator.Current, true);
                    list1enumerator.MoveNext();
                    list1Index++;
                    continue;
                }

                int intervalMin1 = list1enumerator.Current.Start;
                int intervalMin2 = list2enumerator.Current.Start;
                // Ties go to list2: if both current starts are 3, the else branch takes list2's
                // interval first and list1's on a later pass.
                if (intervalMin1.CompareTo(intervalMin2) < 0)
                {
                    assimilationInterval = list1enumerator.Current;
                    list1enumerator.MoveNext();
                    list1Index++;
                }
                else
                {
                    assimilationInterval = list2enumerator.Current;
                    list2enumerator.MoveNext();
                    list2Index++;
                }
                union.Add(assimilationInterval, true);
            }
            return union;
        }

        public static IntervalTreeSets Union(IntervalTreeSets list1, List<int> list2)
        {
            IntervalTreeSets union = new IntervalTreeSets();
            var list1enumerator = ((ICollection<Interval>)list1).GetEnumerator();
            list1enumerator.MoveNext();
            int list1Index = 0;
            int list2Index = 0;
            Interval assimilationInterval;
            while (list1Index < list1.Count || list2Index < list2.Count)
            {
                if (list1Index >= list1.Count)
                {
                    // Once the intervals run out, the remaining integers are passed straight to
                    // Add without being wrapped in an Interval.
                    union.Add(list2.ElementAt(list2Index), true);
                    list2Index++;
                    continue;
                }
                else if (list2Index >= list2.Count)
                {
                    union.Add(list1enumerator.Current, true);
                    list1enumerator.MoveNext();
                    list1Index++;
                    continue;
                }

                int intervalMin1 = list1enumerator.Current.Start;
                // The interval's start is compared with the raw integer; on a tie or a smaller
                // integer, the integer is wrapped as [n,n] and taken first.
                if (intervalMin1.CompareTo(list2.ElementAt(list2Index)) < 0)
                {
                    assimilationInterval = list1enumerator.Current;
                    list1enumerator.MoveNext();
                    list1Index++;
                }
                else
                {
                    assimilationInterval = new Interval(list2.ElementAt(list2Index), list2.ElementAt(list2Index));
                    list2Index++;
                }
                union.Add(assimilationInterval, true);
            }
            return union;
        }

        public static IntervalTreeSets Union(IntervalTreeSets list1, OrderedSet list2)
		{
			// The ordered set is copied into a List<int> and merged through the list overload.
			return Union(list1, list2.ToList());
		}


        #endregion
    }
}
