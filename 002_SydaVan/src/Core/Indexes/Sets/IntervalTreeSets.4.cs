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
        /// Cuts item out of every stored interval it overlaps. The pieces of each interval that
        /// fall outside item are added back, so only the covered span is removed.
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

            // The overlaps are copied to a list before the loop because Remove and Add below
            // change the tree while it is walked.
            var overlapping = this.FindOverlapping(item).ToList();
            if (overlapping.Count == 0)
            {
                return false;
            }

            foreach (var interval in overlapping)
            {
                // Subtract is computed before the node is removed so the original interval is
                // still whole. A null result means item covered the interval completely, so
                // nothing is added back.
                var remaining = interval.Subtract(item);
                this.Remove(interval);

                if (remaining != null)
                {
                    foreach (var part in remaining)
                    {
                        this.Add(part);
                    }
                }
            }

            // Returns true once at least one stored interval was touched, even if every one was
            // wholly removed.
            return true;
        }

        /// <summary>
        /// Removes one node whose interval overlaps item. If several overlap, the one equal to item
        /// is chosen, otherwise the first found.
        /// </summary>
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

            var nodes = this.OverlappingNodes(item).ToList();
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
                nodeToRemove = nodes.SingleOrDefault(n => n.Interval.Equals(item)) ?? nodes[0];
            }

            // Parent and side are read before any links change, because the relinking below
            // overwrites them.
            var parent = nodeToRemove.parent;
            var isLeftChild = nodeToRemove.isLeftChild;

            if (nodeToRemove.left is null
               && nodeToRemove.right is null)
            {
                if (parent != null)
                {
                    if (isLeftChild)
                    {
                        parent.left = null;
                    }
                    else
                    {
                        parent.right = null;
                    }

                    // Removing a child can lower the parent's max end, so the max values are
                    // recomputed from the parent upward.
                    this.UpdateMaxValue(parent);
                }
                else
                {
                    this.Root = null;
                }
            }
            else if (nodeToRemove.right is null)
            {
                if (parent != null)
                {
                    if (isLeftChild)
                    {
                        parent.left = nodeToRemove.left;
                    }
                    else
                    {
                        parent.right = nodeToRemove.left;
                    }

                    this.UpdateMaxValue(parent);
                }
                else
                {
                    this.Root = nodeToRemove.left;
                }
            }
            else if (nodeToRemove.left is null)
            {
                if (parent != null)
                {
                    if (isLeftChild)
                    {
                        parent.left = nodeToRemove.right;
                    }
                    else
                    {
                        parent.right = nodeToRemove.right;
                    }

                    this.UpdateMaxValue(parent);
                }
                else
                {
                    this.Root = nodeToRemove.right;
                }
            }
            else
            {
                // With two children the node is replaced by its in-order neighbour, which keeps
                // the ordering.
                IntervalNode replacement;
                IntervalNode updateFrom;

                // When the node leans left (balance > 0), its predecessor, the rightmost node of
                // the left subtree, is used. Otherwise its successor, the leftmost node of the
                // right subtree, is used. This takes from the taller side.
                if (nodeToRemove.balance > 0)
                {
                    if (nodeToRemove.left.right is null)
                    {
                        replacement = nodeToRemove.left;
                        replacement.right = nodeToRemove.right;
                        updateFrom = replacement;
                    }
                    else
                    {
                        replacement = nodeToRemove.left.right;
                        while (replacement.right != null)
                        {
                            replacement = replacement.right;
                        }

                        var replacementParent = replacement.parent;
                        // The replacement has no right child here, so its left child takes its
                        // place under its old parent.
                        replacementParent.right = replacement.left;
                        updateFrom = replacementParent;
                        replacement.left = nodeToRemove.left;
                        replacement.right = nodeToRemove.right;
                    }
                }
                else
                {
                    if (nodeToRemove.right.left is null)
                    {
                        replacement = nodeToRemove.right;
                        replacement.left = nodeToRemove.left;
                        updateFrom = replacement;
                    }
                    else
                    {
                        replacement = nodeToRemove.right.left;
                        while (replacement.left != null)
                        {
                            replacement = replacement.left;
                        }

                        var replacementParent = replacement.parent;
                        // Mirror of the left case: the successor's right child takes its place.
                        replacementParent.left = replacement.right;
                        updateFrom = replacementParent;
                        replacement.left = nodeToRemove.left;
                        replacement.right = nodeToRemove.right;
                    }
                }

                if (parent != null)
                {
                    if (isLeftChild)
                    {
                        parent.left = replacement;
                    }
                    else
                    {
                        parent.right = replacement;
                    }
                }
                else
                {
                    this.Root = replacement;
                }

                // The recompute starts at the deepest node whose subtree changed, so every
                // ancestor up to the root is refreshed.
                this.UpdateMaxValue(updateFrom);
            }

            // Detaches the removed node from the tree.
            nodeToRemove.parent = null;

            var originalSize = this.Count;
            this.Size = originalSize - 1;
            this.TotalSpan = this.TotalSpan - item.Length;
            // Each removal bumps the revision, so the change can be detected.
            this.revision++;

            return true;
        }

        /// <summary>
        /// Adds each interval one at a time in sequence order. A null element is handed to Add as
        /// it is.
        /// </summary>
        public void AddRange(IEnumerable<Interval> intervals)
        {
            if (intervals is null)
            {
                throw new ArgumentNullException(nameof(intervals));
            }

            foreach (var interval in intervals)
            {
                this.Add(interval);
            }
        }

        public Interval[] this[int point] => this.FindAt(point);

        /// <summary>
        /// Returns the stored intervals that contain point, or an empty array when none do or the
        /// tree is empty.
        /// </summary>
        public Interval[] FindAt(int point)
        {
            var results = new List<IntervalNode>();
            this.CollectAt(this.root, point, results);

            return results.Select(s => s.Interval).ToArray();
        }

        public bool ContainsPoint(int point)
        {
            return this.FindAt(point).Any();
        }

        public bool ContainsOverlappingInterval(Interval item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            return this.CollectOverlapping(this.root, item).Count > 0;
        }

        /// <summary>
        /// Builds a temporary interval from the bounds and returns every stored interval that
        /// overlaps it.
        /// </summary>
        public Interval[] FindOverlapping(int start, int end)
        {
            return this.CollectOverlapping(this.root, new Interval(start, end)).Select(s => s.Interval).ToArray();
        }

        public Interval[] FindOverlapping(Interval item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            return this.CollectOverlapping(this.root, item).Select(s => s.Interval).ToArray();
        }
    }
}
