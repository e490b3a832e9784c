/*
 * Removes intervals from an interval tree and answers point and overlap queries over it.
 * RemoveFromTree clips stored intervals against a range: it removes each overlapping one through
 * Remove and adds back the pieces that Difference leaves. Remove unlinks a single node, then walks
 * UpdateMaxValue up the parent chain so that each node's max end point and height are recomputed.
 * Each successful Remove lowers Count by one and bumps revision. The query methods start from root
 * and turn the collected nodes into arrays of their Data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SydaVan.Core.Indexes.Sets
{
    public partial class IntervalTreeSets : ICollection<Interval>, IEnumerable<Interval>, IEnumerable, ICollection, ISerializable, IStructuredSet
    {
        /// <summary>
        /// Returns false and changes nothing on an empty tree or when no stored interval overlaps
        /// item; otherwise returns true after clipping every overlap.
        /// </summary>
        public bool RemoveFromTree(Interval item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (this.root is null)
            {
                return false;
            }

            // The overlaps are copied into a list before any Remove or Add runs. The loop
            // therefore works only on intervals present at the start, and pieces added back are
            // not visited again.
            var overlapping = this.FindOverlapping(item).ToList();
            if (overlapping.Count == 0)
            {
                return false;
            }

            foreach (var interval in overlapping)
            {
                // Difference is taken before the interval leaves the tree. On null nothing is
                // added back, and each returned piece is inserted separately. For example, if two
                // pieces come back, one stored interval turns into two entries.
                var remaining = interval.Difference(item);
                this.Remove(interval);

                if (remaining != null)
                {
                    foreach (var part in remaining)
                    {
                        this.Add(part);
                    }
                }
            }

            return true;
        }

        public bool Remove(Interval item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (this.root is null)
            {
                return false;
            }

            // A null root was ruled out above, so an empty list here means nothing overlaps item.
            var nodes = this.WhereOverlapping(item).ToList();
            if (nodes.Count == 0)
            {
                return false;
            }

            IntervalNode nodeToRemove;
            if (nodes.Count == 1)
            {
                nodeToRemove = nodes[0];
            }
            else
            {
                // With several overlapping nodes, one whose Data equals item is preferred; if none
                // does, the first found is taken.
                nodeToRemove = nodes.FirstOrDefault(n => n.Data.Equals(item)) ?? nodes[0];
            }

            // Parent and side are read before any relinking, because the assignments below change
            // the links these come from.
            var parent = nodeToRemove.Parent;
            var isLeftChild = nodeToRemove.IsLeftChild;

            // Leaf: the parent's slot is cleared and values are recomputed from the parent upward.
            // With no parent, null is handed to InsertNode as the new subtree.
            if (nodeToRemove.Left is null
               && nodeToRemove.Right is null)
            {
                if (parent != null)
                {
                    if (isLeftChild)
                    {
                        parent.Left = null;
                    }
                    else
                    {
                        parent.Right = null;
                    }

                    this.UpdateMaxValue(parent);
                }
                else
                {
                    this.InsertNode(null);
                }
            }
            else if (nodeToRemove.Right is null)
            {
                // Only a left child: that child takes the removed node's slot.
                if (parent != null)
                {
                    if (isLeftChild)
                    {
                        parent.Left = nodeToRemove.Left;
                    }
                    else
                    {
                        parent.Right = nodeToRemove.Left;
                    }

                    this.UpdateMaxValue(parent);
                }
                else
                {
                    this.InsertNode(nodeToRemove.Left);
                }
            }
            else if (nodeToRemove.Left is null)
            {
                // Only a right child: that child takes the removed node's slot.
                if (parent != null)
                {
                    if (isLeftChild)
                    {
                        parent.Left = nodeToRemove.Right;
                    }
                    else
                    {
                        parent.Right = nodeToRemove.Right;
                    }

                    this.UpdateMaxValue(parent);
                }
                else
                {
                    this.InsertNode(nodeToRemove.Right);
                }
            }
            else
            {
                IntervalNode replacement;
                IntervalNode updateFrom;

                // With two children and a positive Balance, the replacement is the rightmost node
                // of the left subtree; otherwise it is the leftmost node of the right subtree.
                // Either way the replacement fits between the two remaining subtrees.
                if (nodeToRemove.Balance > 0)
                {
                    // The left child has no right child, so it is itself the rightmost node; it
                    // keeps its own left subtree and adopts the removed node's right one.
                    if (nodeToRemove.Left.Right is null)
                    {
                        replacement = nodeToRemove.Left;
                        replacement.Right = nodeToRemove.Right;
                        updateFrom = replacement;
                    }
                    else
                    {
                        replacement = nodeToRemove.Left.Right;
                        while (replacement.Right != null)
                        {
                            replacement = replacement.Right;
                        }

                        var replacementParent = replacement.Parent;
                        // The rightmost node has no right child, so its left subtree can fill its
                        // old place. The update starts at its former parent, the deepest node
                        // whose children changed.
                        replacementParent.Right = replacement.Left;
                        updateFrom = replacementParent;
                        replacement.Left = nodeToRemove.Left;
                        replacement.Right = nodeToRemove.Right;
                    }
                }
                else
                {
                    if (nodeToRemove.Right.Left is null)
                    {
                        // Mirror of the left-side case: the right child has no left child, so it
                        // is the leftmost and adopts the removed node's left subtree.
                        replacement = nodeToRemove.Right;
                        replacement.Left = nodeToRemove.Left;
                        updateFrom = replacement;
                    }
                    else
                    {
                        replacement = nodeToRemove.Right.Left;
                        while (replacement.Left != null)
                        {
                            replacement = replacement.Left;
                        }

                        var replacementParent = replacement.Parent;
                        // The leftmost node has no left child, so its right subtree fills its old
                        // place.
                        replacementParent.Left = replacement.Right;
                        updateFrom = replacementParent;
                        replacement.Left = nodeToRemove.Left;
                        replacement.Right = nodeToRemove.Right;
                    }
                }

                // The replacement is hung where the removed node was, or handed to InsertNode when
                // the removed node had no parent.
                if (parent != null)
                {
                    if (isLeftChild)
                    {
                        parent.Left = replacement;
                    }
                    else
                    {
                        parent.Right = replacement;
                    }
                }
                else
                {
                    this.InsertNode(replacement);
                }

                // The recompute runs from updateFrom so that every changed node below the
                // replacement is covered on the way up.
                this.UpdateMaxValue(updateFrom);
            }

            // The removed node's Parent link is cleared.
            nodeToRemove.Parent = null;

            var originalSize = this.Count;
            // Exactly one node leaves per call, so Count drops by one and revision changes on each
            // successful removal.
            this.Count = originalSize - 1;
            this.revision++;

            return true;
        }

        /// <summary>
        /// Adds each interval one at a time in sequence order. A null element is handed to Add as
        /// it is.
        /// </summary>
        /// <summary>
        /// Refreshes the end points and heights from the given node up to the root.
        /// </summary>
        private void UpdateMaxValue(IntervalNode node)
        {
            // Nodes are updated bottom-up, so each parent is recomputed after its child below. The
            // loop ends once it passes the root, whose Parent is null.
            for (; node != null; node = node.Parent)
            {
                node.UpdateMaxEndPoint();
                node.UpdateHeight();
            }
        }

        public object Clone()
        {
            return new IntervalTreeSets(this);
        }

        public void AddRange(IEnumerable<Interval> intervals)
        {
            if (intervals is null)
            {
                throw new ArgumentNullException(nameof(intervals));
            }

            // Intervals are added one by one with no rollback: if Add throws partway, the earlier
            // ones stay in the tree.
            foreach (var interval in intervals)
            {
                this.Add(interval);
            }
        }

        public Interval[] this[int point] => this.FindAt(point);

        public Interval[] FindAt(int point)
        {
            var results = new List<IntervalNode>();
            // The search starts at root and fills results with every node whose interval contains
            // point. An empty tree yields an empty array.
            this.CollectNodesContainingPoint(this.root, point, results);

            return results.Select(s => s.Data).ToArray();
        }

        public bool ContainsPoint(int point)
        {
            // The full match array is built even though only its emptiness is checked.
            return this.FindAt(point).Any();
        }

        public bool ContainsOverlappingInterval(Interval item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // The null check guards item; the answer is true when at least one node overlaps it.
            return this.FindOverlappingNodes(this.root, item).Count > 0;
        }

        public Interval[] FindOverlapping(int start, int end)
        {
            // The bounds are wrapped in a new Interval and searched the same way as the overload
            // that takes an interval.
            return this.FindOverlappingNodes(this.root, new Interval(start, end)).Select(s => s.Data).ToArray();
        }

        public Interval[] FindOverlapping(Interval item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            return this.FindOverlappingNodes(this.root, item).Select(s => s.Data).ToArray();
        }
    }
}
