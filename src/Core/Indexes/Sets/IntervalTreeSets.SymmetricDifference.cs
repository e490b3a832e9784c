/*
 * Builds symmetric differences of interval-tree sets with each other, with integer lists and with
 * ordered sets, by taking a union and removing from it every interval of the intersection. It also
 * serializes the set as one interval array and enumerates it either by interval or by each covered
 * integer point. Interval enumeration goes through IntervalTreeEnumerator, and point enumeration
 * expands each interval in turn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace SydaVan.Core.Indexes.Sets
{
    public partial class IntervalTreeSets : ICollection<Interval>, ICollection, ISerializable, IStructuredSet
    {
        /// <summary>
        /// A union passed in is cloned before intervals are removed, so the removals act on the
        /// clone. A passed intersect is only read.
        /// </summary>
        public static IntervalTreeSets SymetricDifference(IntervalTreeSets list1, IntervalTreeSets list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
        {
            if (union == null) union = Union(list1, list2);
            else union = (IntervalTreeSets)union.Clone();

            if (intersect == null) intersect = Intersection(list1, list2);

            // Each interval of the intersection is removed from the union, so the result keeps the
            // union's points minus the shared ones.
            foreach (var i in intersect) { union.RemoveFromTree(i); }
            
            return union;
        }

        public static IntervalTreeSets SymetricDifference(IntervalTreeSets list1, List<int> list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
        {
            if (union == null) union = Union(list1, list2);
            else union = (IntervalTreeSets)union.Clone();
            if (intersect == null) intersect = Intersection(list1, list2);

            foreach (var i in intersect) { union.RemoveFromTree(i); }

            return union;
        }

        /// <summary>
        /// The OrderedSet overloads forward the set's List to the List&lt;int&gt; overloads. They
        /// pass null for union and intersect, so any precomputed sets given here are ignored and
        /// recomputed.
        /// </summary>
        public static IntervalTreeSets SymetricDifference(IntervalTreeSets list1, OrderedSet list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
        {
            return SymetricDifference(list1, list2.List, null, null);
        }

        public static IntervalTreeSets SymetricDifference(OrderedSet list1, IntervalTreeSets list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
        {
            return SymetricDifference(list1.List, list2, null, null);
        }

        /// <summary>
        /// The tree is passed first to Union and Intersection. Both operations are symmetric, so
        /// the swapped order gives the same sets as the other overload.
        /// </summary>
        public static IntervalTreeSets SymetricDifference(List<int> list1, IntervalTreeSets list2, IntervalTreeSets union = null, IntervalTreeSets intersect = null)
        {
            if (union == null) union = Union(list2, list1);
            else union = (IntervalTreeSets)union.Clone();
            if (intersect == null) intersect = Intersection(list2, list1);

            foreach (var i in intersect) { union.RemoveFromTree(i); }

            return union;
        }

        /// <summary>
        /// Chains to the parameterless constructor for an empty tree, then re-adds the intervals
        /// that GetObjectData stored under "ints".
        /// </summary>
        public IntervalTreeSets(SerializationInfo info, StreamingContext context) : this()
        {
            var ints = (Interval[])info.GetValue("ints", typeof(Interval[]));
            AddRange(ints);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This uses the class's own Count, not the explicit IStructuredSet.Count, which counts
            // points.
            var ints = new Interval[Count];
            CopyTo(ints, 0);
            info.AddValue("ints", ints, typeof(Interval[]));
        }

        public IEnumerable<int> GetPoints()
        {
            foreach (var i in this)
            {
                // Both ends are included, so an interval from 3 to 6 yields 3, 4, 5 and 6.
                for (int j = i.Start; j <= i.End; j++)
                {
                    yield return j;
                }
            }
        }

        public IEnumerable<Interval> GetIntervals()
        {
            foreach (var i in this)
            {
                yield return i;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Counts by enumerating every point, so the cost grows with the total length of the
        /// intervals rather than with their number.
        /// </summary>
        int IStructuredSet.Count => GetPoints().Count();

        /// <summary>
        /// As IEnumerable&lt;int&gt; the set yields points. The generic Interval and non-generic
        /// paths yield intervals.
        /// </summary>
        IEnumerator<int> IEnumerable<int>.GetEnumerator()
        {
            return GetPoints().GetEnumerator();
        }

        public IEnumerator<Interval> GetEnumerator()
        {
            return GetIntervalEnumerator();
        }

        public IEnumerator<Interval> GetIntervalEnumerator()
        {
            return new IntervalTreeEnumerator(this);
        }

        public override string ToString()
        {
            var es = new StringBuilder(2000);
            foreach (var c in this)
            {
                es.Append(c.ToString());
                // Stops once the text passes 1980 characters. The interval that crosses the mark
                // is still appended in full.
                if (es.Length > 1980) break;
            }

            return string.Format("{0}", es, Count);
        }


    }
}
