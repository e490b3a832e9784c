/*
 * Keeps Interval values in a binary search tree ordered by Start and exposes the tree through the
 * standard collection interfaces. Add(Interval) inserts a node without merging, and then walks
 * upward from the new node through Parent links. Add(Interval, bool) can first collect the
 * overlapping intervals, union them with the new one, remove them, and insert the merged result.
 * Clear, like each successful insert, increments revision so that code comparing it can tell the
 * tree has changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SydaVan.Core.Indexes.Sets
{
    public partial class IntervalTreeSets : ICollection<Interval>, ICollection,
                                    ISerializable, IStructuredSet
    {
        public bool IsSynchronized => false;

        /// <summary>
        /// Returns LockObject as the root even though IsSynchronized reports false.
        /// </summary>
        public object SyncRoot => LockObject;

        public void CopyTo(Array array, int arrayIndex)
        {
            if (array == null) throw new ArgumentNullException(nameof(array));
            ArrayInserter inserter = new ArrayInserter();
            inserter.Target = array;
            // Passes the start index and the full array length to ForEachInRange, with the
            // inserter's callback writing each visited item.
            ForEachInRange(arrayIndex, inserter.Target.Length, inserter.InsertAt);
        }

        public int Count
        {
            get { return count; }
            // The setter is private, so only this class's own operations change Count.
            private set { count = value; }
        }

        public bool IsReadOnly => false;

        public void CopyTo(Interval[] array, int arrayIndex)
        {
            if (array == null) throw new ArgumentNullException(nameof(array));
            ArrayWriter writer = new ArrayWriter();
            writer.Items = (array);
            ForEachInRange(arrayIndex, writer.Items.Length, writer.SetAt);
        }

        public bool Contains(Interval item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));

            IEnumerable<IntervalNode> result = WhereOverlapping(item);
            // Returns true when WhereOverlapping yields at least one node, so the result does not
            // depend on finding an identical stored interval.
            return result.Any();
        }

        public void Clear()
        {
            root = null;
            revision++;
            Count = 0;
        }

        public void Add(int t)
        {
            // Always asks for overlap merging, so integer points join the intervals they overlap.
            Add(t, true);
        }

        public void Add(int t, bool checkOverlaps = true)
        {
            Add(new Interval(t, t), checkOverlaps);
        }

        public void Add(Interval item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));

            var newNode = new IntervalNode(item, item.Start, item.End);

            if (root == null)
            {
                root = newNode;
                Count = 1;
                revision++;
                return;
            }

            IntervalNode parent = root;

            while (true)
            {
                int compareResult = newNode.Start.CompareTo(parent.Start);
                // Counts as a duplicate only when the starts are equal and the node holds the very
                // same Interval object.
                bool exactOverlap = compareResult == 0 && ReferenceEquals(parent.Data, newNode.Data);

                if (!exactOverlap)
                {
                    // Equal starts go left, so different intervals with the same start can
                    // coexist.
                    if (compareResult <= 0)
                    {
                        if (parent.Left == null)
                        {
                            parent.Left = newNode;
                            break;
                        }

                        parent = parent.Left;
                    }
                    else
                    {
                        if (parent.Right == null)
                        {
                            parent.Right = newNode;
                            break;
                        }

                        parent = parent.Right;
                    }
                }
                else
                {
                    // Throws before the tree has changed, so Count and revision stay as they were.
                    throw new InvalidOperationException("There are no duplicates allowed");
                }
            }

            revision++;
            Count++;

            parent = newNode;
            // Refreshes height and max end point on the new node and then on each node reached
            // through Parent.
            while (parent != null)
            {
                parent.UpdateHeight();
                parent.UpdateMaxEndPoint();
                RemoveNode(parent);
                parent = parent.Parent;
            }
        }

        public void Add(Interval item, bool checkOverlaps)
        {
            // Overlap merging runs only when checkOverlaps is set.
            Interval[] newIntervals = checkOverlaps ? FindOverlapping(item) : Array.Empty<Interval>();
            if (newIntervals.Length == 0)
            {
                Add(item);
                return;
            }

            Interval interval = item;
            for (int i = 0; i < newIntervals.Length; i++)
            {
                Interval o = newIntervals[i];
                // For stored overlaps A and B, the merged value is A.Union(item) and then that
                // result's Union with B.
                interval = i == 0 ? o.Union(item) : interval.Union(o);
                Remove(o);
            }
            // Inserts the merged interval only after every overlapping interval has been removed.
            Add(interval);
        }
    }
}
