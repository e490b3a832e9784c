/*
 * Holds the query and balancing helpers of an interval tree whose nodes are ordered by interval
 * start, and whose MaxEndPoint lets a whole subtree be skipped. The point and overlap searches
 * walk the tree in order and prune branches that cannot match. Intervals are closed, so shared
 * endpoints count. RemoveNode restores balance with single or double rotations, and a rotation at
 * the root installs the new root through InsertNode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SydaVan.Core.Indexes.Sets
{
    public partial class IntervalTreeSets :  ICollection<Interval>, ICollection, ISerializable , IStructuredSet
    {
        public IStructuredSet Intersection(IStructuredSet otherSet)
        {
            // When both sets are interval trees, the other set goes first in the call; any other
            // set is treated as an OrderedSet.
            return otherSet.Type() == StructuredSetType.IntervalTree ? Intersection(otherSet as IntervalTreeSets, this) : Intersection(this, otherSet as OrderedSet);
        }
        /// <summary>
        /// Gives each enumerated interval a running index from start and calls action with it. It
        /// throws if start is negative, or if the index reaches end before enumeration ends. For
        /// example, with start 2 and end 5, three intervals get indices 2, 3 and 4, while a fourth
        /// throws.
        /// </summary>
        private void ForEachInRange(int start, int end, Action<int, Interval> action)
        {
            if (start < 0)
            {
                throw new ArgumentOutOfRangeException(PayloadLoader.GetString(52502));
            }
            int index = start;
            IEnumerator<Interval> enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (index >= end)
                {
                    throw new ArgumentOutOfRangeException(PayloadLoader.GetString(52502), PayloadLoader.GetString(52451));
                }
                action(index, enumerator.Current);
                index++;
            }
        }
        private IEnumerable<IntervalNode> WhereOverlapping(Interval interval)
        {
            // The tree walk runs as soon as this method is called; only the Overlaps filter is
            // deferred until enumeration.
            var result = from node in FindOverlappingNodes(root, interval)
                         where Overlaps(node.Data, interval)
                         select node;
            return result;
        }
        /// <summary>
        /// Makes node the root and clears its Parent, so the root never points upward; null empties
        /// the tree.
        /// </summary>
        private void InsertNode(IntervalNode node)
        {
            root = node;
            if (root != null)
            {
                root.Parent = null;
            }
        }
        private bool ContainsPoint2(Interval interval, int point)
        {
            // Both ends are inclusive: [2,4] contains 2 and 4.
            return interval.Start.CompareTo(point) <= 0 && interval.End.CompareTo(point) >= 0;
        }
        private bool Overlaps(Interval first, Interval second)
        {
            // Closed-interval test, so [1,3] and [3,5] overlap.
            return first.Start.CompareTo(second.End) <= 0 && first.End.CompareTo(second.Start) >= 0;
        }
        
        private void CollectNodesContainingPoint(IntervalNode node, int point, List<IntervalNode> nodes)
        {
            if (node == null)
            {
                return;
            }
            // A point beyond the largest end in this subtree cannot lie in any of its intervals,
            // so the whole subtree is skipped.
            if (point.CompareTo(node.MaxEndPoint) > 0)
            {
                return;
            }
            if (node.Left != null)
            {
                CollectNodesContainingPoint(node.Left, point, nodes);
            }
            if (ContainsPoint2(node.Data, point))
            {
                nodes.Add(node);
            }
            // Right-hand nodes start at or after this node's start, so none of them can contain a
            // point that lies before it.
            if (point.CompareTo(node.Start) < 0)
            {
                return;
            }
            if (node.Right != null)
            {
                CollectNodesContainingPoint(node.Right, point, nodes);
            }
        }
        private List<IntervalNode> FindOverlappingNodes(IntervalNode node, Interval interval)
        {
            List<IntervalNode> nodes = new List<IntervalNode>();
            CollectNodesOverlapping(node, interval, nodes);
            return nodes;
        }
        private void CollectNodesOverlapping(IntervalNode node, Interval interval, List<IntervalNode> nodes)
        {
            if (node == null)
            {
                return;
            }
            // Same pruning as the point search: nothing here ends at or after the query's start.
            if (interval.Start.CompareTo(node.MaxEndPoint) > 0)
            {
                return;
            }
            if (node.Left != null)
            {
                CollectNodesOverlapping(node.Left, interval, nodes);
            }
            if (Overlaps(node.Data, interval))
            {
                nodes.Add(node);
            }
            // Right-hand nodes start at or after this start, so if the query ends before it they
            // cannot overlap.
            if (interval.End.CompareTo(node.Start) < 0)
            {
                return;
            }
            if (node.Right != null)
            {
                CollectNodesOverlapping(node.Right, interval, nodes);
            }
        }
        private void RemoveNode(IntervalNode node)
        {
            // A positive balance means the left side is too tall. A left child leaning right needs
            // a double rotation, left then right.
            if (node.Balance > 1)
            {
                if (node.Left.Balance < 0)
                {
                    RotateLeft(node.Left);
                }
                RotateRight(node);
            }
            else if (node.Balance < -1)
            {
                if (node.Right.Balance > 0)
                {
                    RotateRight(node.Right);
                }
                RotateLeft(node);
            }
        }
        
        private void RotateLeft(IntervalNode node)
        {
            IntervalNode parent = node.Parent;
            // Read before relinking, because the rotation changes where node sits under its
            // parent.
            bool isLeftChild = node.IsLeftChild;
            IntervalNode pivot = node.Right;
            // The pivot's left subtree lies between node and pivot in order, so it becomes node's
            // right subtree.
            node.Right = pivot.Left;
            pivot.Left = node;
            if (parent != null)
            {
                if (isLeftChild)
                {
                    parent.Left = pivot;
                }
                else
                {
                    parent.Right = pivot;
                }
            }
            else
            {
                // With no parent, node was the root, so the pivot takes its place.
                InsertNode(pivot);
            }
        }

        private void RotateRight(IntervalNode node)
        {
            IntervalNode parent = node.Parent;
            bool isLeftChild = node.IsLeftChild;
            IntervalNode pivot = node.Left;
            node.Left = pivot.Right;
            pivot.Right = node;
            if (parent != null)
            {
                if (isLeftChild)
                {
                    parent.Left = pivot;
                }
                else
                {
                    parent.Right = pivot;
                }
            }
            else
            {
                InsertNode(pivot);
            }
        }
    }
}
