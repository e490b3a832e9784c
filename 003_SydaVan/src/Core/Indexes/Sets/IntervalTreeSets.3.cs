using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SydaVan.Core.Indexes.Sets
{
    /// <summary>
    /// Data structure for representing integer intervals that are not allowed to overlap (generic sets).
    /// </summary>
    public partial class IntervalTreeSets : ICollection<Interval>, ICollection, ISerializable, IStructuredSet
    {
        /// <summary>
        /// Adds an interval to this Interval Tree.
        /// If there are overlapping intervals, it will add the new interval,
        /// and merge then together to form a set of non-overlappig intervals.
        /// </summary>
        /// <param name="item">A negative or a positive interval.</param>
        /// <param name="checkOverlaps">Overlaps are looked for and merged only when set.</param>
        public void Add(Interval item, bool checkOverlaps)
        {
            // The overlapping intervals are collected before anything is removed, because each
            // Remove below changes the tree.
            var overlapping = checkOverlaps ? FindOverlapping(item) : new Interval[0];
            // No overlaps - just add the interval
            if (overlapping.Length == 0)
                AddInternal(item);
            // Overlaps - merge the intervals
            else
            {
                var newInterval = item;
                var merged = 0;
                foreach (var i in overlapping)
                {
                    // The first overlap is merged with the new item, and each later one is folded
                    // into the result, so the final interval spans all of them.
                    if (merged == 0)
                        newInterval = IntervalUtility.RestoreMerge(i, item);
                    else
                        newInterval = IntervalUtility.RestoreMerge(newInterval, i);
                    merged++;
                    // Every merged interval is removed so that only the combined interval remains.
                    // It is inserted once, after the loop.
                    Remove(i);
                }
                AddInternal(newInterval);
            }
        }

        /// <summary>
        /// Removes an interval from the tree and rebalances the tree.
        /// </summary>
        /// <param name="item"></param>
        public bool Remove(Interval item)
        {
            if (item == null)
                throw new ArgumentNullException();
            if (Root == null) return false;
            var deleted = false;
            // The match list is built before any links change, so the tree walk sees a consistent
            // tree.
            var matches = FindOverlappingNodes(item).ToList();
            if (matches.Count == 0)
                return deleted;
            IntervalNode toRemove;
            if (matches.Count == 1)
                toRemove = matches[0];
            else
            {
                // Several intervals can overlap the item, so an exact equal match is preferred. If
                // there is none, the first match is removed.
                toRemove = matches.FirstOrDefault(n => n.Interval.Equals(item));
                if (toRemove == null) toRemove = matches[0];
            }
            var parent = toRemove.Parent;
            var isLeftChild = toRemove.IsLeftChild;
            if (toRemove.Left == null && toRemove.Right == null)
            {
                // No children - just detach the node
                if (parent != null)
                {
                    if (isLeftChild)
                        parent.Left = null;
                    else
                        parent.Right = null;
                    // Detaching a leaf can shorten the parent's subtree, so balancing restarts
                    // there and goes up.
                    Rebalance(parent);
                }
                else
                    NodeReplace(null);
            }
            else if (toRemove.Right == null)
            {
                // Right is empty - replace it with the left node
                if (parent != null)
                {
                    if (isLeftChild)
                        parent.Left = toRemove.Left;
                    else
                        parent.Right = toRemove.Left;
                    Rebalance(parent);
                }
                else
                    NodeReplace(toRemove.Left);
            }
            else if (toRemove.Left == null)
            {
                // Left is empty - replace it with the right node
                if (parent != null)
                {
                    if (isLeftChild)
                        parent.Left = toRemove.Right;
                    else
                        parent.Right = toRemove.Right;
                    Rebalance(parent);
                }
                else
                    NodeReplace(toRemove.Right);
            }
            else
            {
                // Two children - replace the node with its predecessor or
                // its successor, depending on the balance of the node.
                IntervalNode replacement;
                IntervalNode rebalanceFrom;
                // When Balance is positive the node is taken from the left subtree (the in-order
                // predecessor), otherwise from the right (the successor), so the removal comes
                // from the side that can better lose a level.
                if (toRemove.Balance > 0)
                {
                    if (toRemove.Left.Right == null)
                    {
                        // The left child has no right child, so it is the predecessor itself. It
                        // moves up and adopts the right subtree, and its own left subtree stays in
                        // place.
                        replacement = toRemove.Left;
                        replacement.Right = toRemove.Right;
                        // Rebalancing starts at the replacement, the deepest node whose subtree
                        // height changed.
                        rebalanceFrom = replacement;
                    }
                    else
                    {
                        // The predecessor is the rightmost node of the left subtree. Its parent
                        // adopts its left child, and it then takes over both subtrees of the
                        // removed node.
                        replacement = toRemove.Left.Right;
                        while (replacement.Right != null)
                            replacement = replacement.Right;
                        var replacementParent = replacement.Parent;
                        replacementParent.Right = replacement.Left;
                        // Rebalancing starts at the predecessor's old parent, because that is
                        // where a node was taken away.
                        rebalanceFrom = replacementParent;
                        replacement.Left = toRemove.Left;
                        replacement.Right = toRemove.Right;
                    }
                }
                else
                {
                    if (toRemove.Right.Left == null)
                    {
                        replacement = toRemove.Right;
                        replacement.Left = toRemove.Left;
                        rebalanceFrom = replacement;
                    }
                    else
                    {
                        // This mirrors the left side: the leftmost node of the right subtree is
                        // the successor.
                        replacement = toRemove.Right.Left;
                        while (replacement.Left != null)
                            replacement = replacement.Left;
                        var replacementParent = replacement.Parent;
                        replacementParent.Left = replacement.Right;
                        rebalanceFrom = replacementParent;
                        replacement.Left = toRemove.Left;
                        replacement.Right = toRemove.Right;
                    }
                }
                if (parent != null)
                {
                    if (isLeftChild)
                        parent.Left = replacement;
                    else
                        parent.Right = replacement;
                }
                else
                    NodeReplace(replacement);
                Rebalance(rebalanceFrom);
            }
            // The removed node is cut off from the tree so that it no longer points back into it.
            toRemove.Parent = null;
            // Total interval count:
            Count--;
            TotalLength -= toRemove.Interval.Count;
            ModificationCount++;
            deleted = true;
            return deleted;
        }

        /// <summary>
        /// Cuts the given interval out of all intervals of the tree that overlap it.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool RemoveFromTree(Interval item)
        {
            if (item == default(Interval))
            {
                throw new ArgumentNullException();
            }

            if (this.Root == null)
            {
                return false;
            }

            bool removed = false;
            
            // ToList takes a copy of the overlapping intervals, because the loop removes and
            // re-adds intervals while it runs.
            var matches = FindOverlapping(item).ToList();

            if (matches.Count > 0)
            {
                foreach (var match in matches)
                {
                    // Subtract gives the parts of the match that lie outside the item. When it
                    // returns null, nothing of the match is left.
                    Interval[] maybeSplit = IntervalUtility.Subtract(match, item);
                    this.Remove(match);
                    if (maybeSplit != null)
                    {
                        // Add the remaining parts back
                        for (int i = 0; i < maybeSplit.Length; i++)
                        {
                            // The remaining parts lie inside the removed match, so they cannot
                            // overlap the other stored intervals and are added without merging.
                            AddInternal(maybeSplit[i]);
                        }
                    }
                }
                return true;
            }
            return removed;
        }

        /// <summary>
        /// Adds all the intervals in intervals to the tree.
        /// </summary>
        /// <param name="intervals">A list of intervals to add.</param>
        public void AddRange(IEnumerable<Interval> intervals)
        {
            if (intervals == null)
                throw new ArgumentNullException("intervals");
            // Each interval goes straight to AddInternal, so no overlap check or merge is made
            // here.
            foreach (var i in intervals)
                this.AddInternal(i);
        }

        #region Public query properties
        /// <summary>
        /// Finds all intervals, including a value point (start, end]
        /// The range is exclusive from the start position.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        public Interval[] this[int point]
        {
            get { return Query.GetIntervalsAt(this, point); }
        }

        /// <summary>
        /// Finds all intervals, including a value point (start, end]
        /// The range is exclusive from the start position.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        public Interval[] FindAt(int point)
        {
            var intervals =
                new List<IntervalNode>();
            // Matching nodes are collected into the list, and only their intervals are returned.
            Query.GetIntervalsAt(this, Root, point, intervals);
            return intervals.Select(n => n.Interval).ToArray();
        }

        /// <summary>
        /// Checks whether a value point is contained in the intervals, i.e. (start, end]
        /// </summary>
        /// <param name="point"></param>
        /// <returns>True if there is an interval containing the value, false otherwise.</returns>
        public bool ContainsPoint(int point)
        {
            // The same lookup as the indexer is used here, and it stops at the first interval
            // found.
            return Query.GetIntervalsAt(this, point).Any();
        }

        /// <summary>
        /// Checks whether a given interval is overlapping with another interval.
        /// </summary>
        /// <param name="item">The interval to check.</param>
        /// <returns>If any other interval overlaps with the given interval.</returns>
        public bool ContainsOverlappingInterval(Interval item)
        {
            if (item == null)
                throw new ArgumentNullException();
            return Query.GetIntervalsOverlapping(this, Root, item).Count > 0;
        }

        /// <summary>
        /// Finds all intervals which are overlapping (half-closed, start, end].
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <returns></returns>
        public Interval[] FindOverlapping(int start, int end)
        {
            var intervals =
                Query.GetIntervalsOverlapping(
                    this,
                    Root,
                    IntervalUtility.CreateDynamic(start, end));
            return intervals.Select(n => n.Interval).ToArray();
        }
        #endregion
    }
}
