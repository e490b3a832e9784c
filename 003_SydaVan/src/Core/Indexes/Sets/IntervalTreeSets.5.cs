/*
 * Keeps intervals in a balanced binary tree and exposes set operations over it. Each node stores
 * an interval, its start and the largest end point in its subtree. Assigning a node's Left or
 * Right child also sets the child's Parent, updates the stored maximum and calls Repair, so every
 * relink keeps these values current. Union, Intersection and SymmetricDifference check the other
 * set's Type() tag and choose the overload for an interval tree or for an OrderedSet. AddRanges
 * builds the tree from a comma-separated text list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace SydaVan.Core.Indexes.Sets
{
    /// <summary>
    /// Mutable IntervalTree with Set Operations.
    /// </summary>
    public partial class IntervalTreeSets : ICollection<Interval>, ISerializable, ICollection, IEnumerable<Interval>, IEnumerable, IStructuredSet
    {
        /// <summary>
        /// Rotates right around node: its left child takes node's place and node becomes that
        /// child's right child. node.Left must not be null.
        /// </summary>
        private void DeleteNode(IntervalNode node)
        {
            // Parent and side are read first because assigning left.Right = node below sets
            // node.Parent to left.
            IntervalNode parent = node.Parent;
            bool isLeftChild = node.IsLeftChild;
            IntervalNode left = node.Left;
            // The left child's right subtree holds keys between left and node, so it moves under
            // node as node's new left subtree.
            node.Left = left.Right;
            left.Right = node;
            if (parent != null)
            {
                if (isLeftChild)
                {
                    parent.Left = left;
                }
                else
                {
                    parent.Right = left;
                }
            }
            else
            {
                // With no parent, node was the root, so the rotated-up child becomes the tree's
                // new root.
                left.Parent = null;
                this.Root = left;
            }
        }
        [Serializable]
        private partial class IntervalNode
        {
            /// <summary>
            /// Rejects start greater than end; start equal to end is a single point. MaxEndPoint
            /// starts at end because a new node has no children.
            /// </summary>
            public IntervalNode(Interval data, int start, int end)
            {
                if (start.CompareTo(end) > 0)
                {
                    throw new ArgumentException("Interval node cannot be null", "start");
                }
                this.Data = data;
                this.Start = start;
                this.MaxEndPoint = end;
                Repair(this);
            }
            public IntervalNode Parent { get; set; }
            public IntervalNode Left
            {
                get
                {
                    return left;
                }
                set
                {
                    // The new child's Parent is set here, so callers link only in one direction.
                    left = value;
                    if (left != null) left.Parent = this;
                    UpdateMaxEndPoint(this);
                    Repair(this);
                }
            }
            public IntervalNode Right
            {
                get
                {
                    return right;
                }
                set
                {
                    right = value;
                    if (right != null) right.Parent = this;
                    UpdateMaxEndPoint(this);
                    Repair(this);
                }
            }
            /// <summary>
            /// Positive means left-heavy. With both children it is the height difference. With one
            /// child it is that child's height plus one, so a single left child of height 0 gives
            /// 1. A leaf gives 0.
            /// </summary>
            public int Balance
            {
                get
                {
                    if (Left != null && Right != null)
                    {
                        return Left.Height - Right.Height;
                    }
                    if (Left != null)
                    {
                        return Left.Height + 1;
                    }
                    if (Right != null)
                    {
                        return -(Right.Height + 1);
                    }
                    return 0;
                }
            }
            public bool IsLeftChild
            {
                get
                {
                    return (Parent != null && Parent.Left == this);
                }
            }
            public int Start { get; private set; }
            /// <summary>
            /// Plain backing fields, hidden from the debugger view; Balance reads Height on both
            /// children.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private int height;
            private int Height
            {
                get
                {
                    return height;
                }
                set
                {
                    height = value;
                }
            }
            public Interval Data { get; private set; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private int subtreeCount;
            private int SubtreeCount
            {
                get
                {
                    return subtreeCount;
                }
                set
                {
                    subtreeCount = value;
                }
            }
            public int MaxEndPoint { get; private set; }
            private IntervalNode left;
            private IntervalNode right;
        }
        /// <summary>
        /// Returns the set type of the invoking instance
        /// </summary>
        /// <returns></returns>
        public StructuredSetType Type()
        {
            return StructuredSetType.IntervalTree;
        }
        /// <summary>
        /// Returns the intersection of this set with <param name="otherSet"></param>
        /// </summary>
        /// <param name="otherSet"></param>
        /// <returns></returns>
        public IStructuredSet Intersection(IStructuredSet otherSet)
        {
            // When the other set is an interval tree, the call goes to its typed overload with
            // this as the argument. Otherwise the `as` cast gives the OrderedSet overload a null
            // for any set that is not an OrderedSet.
            return otherSet.Type() == StructuredSetType.IntervalTree ?
            //set op on interval tree
            (otherSet as IntervalTreeSets).Intersection(this)
            // cross structure set Op
            : (IStructuredSet)this.Intersection(otherSet as OrderedSet);
        }
        /// <summary>
        /// Returns the union of this set with <param name="otherSet"/>
        /// </summary>
        /// <param name="otherSet"></param>
        /// <returns></returns>
        public IStructuredSet Union(IStructuredSet otherSet)
        {
            // Same dispatch as Intersection: the typed interval-tree union is called on the other
            // set with this as the argument.
            return otherSet.Type() == StructuredSetType.IntervalTree ?
            //set op on interval tree
                (otherSet as IntervalTreeSets).Union(this)
                : (IStructuredSet)this.Union(otherSet as OrderedSet);
        }
        /// <summary>
        /// Returns the symmetric difference of this set and otherSet.
        /// </summary>
        /// <param name="otherSet"></param>
        /// <returns>The new IntervalTreeSets</returns>
        public IStructuredSet SymmetricDifference(IStructuredSet otherSet)
        {
            // Unlike Union and Intersection, the typed overload is called on this set with the
            // other set as the argument.
            return otherSet.Type() == StructuredSetType.IntervalTree ?
                this.SymmetricDifference(otherSet as IntervalTreeSets)
                : (IStructuredSet)this.SymmetricDifference(otherSet as OrderedSet);
        }
        public void Lock()
        {

        }
        public void UnLock()
        {
        }
        /// <param name="ranges"></param>
        public void AddRanges(String ranges)
        {
            // A null, empty or whitespace-only string adds nothing.
            if (!String.IsNullOrWhiteSpace(ranges))
            {
                // For "1-5,8" the tokens are "1-5" and "8". Int32.Parse accepts spaces around a
                // number, so "1 - 5, 8" gives the same result.
                string[] split_r = ranges.Split(',');
                string range;
                for (int i = 0; i < split_r.Length; i++)
                {
                    range = split_r[i];
                    //is it range or value ?
                    if (range.Contains('-'))
                    //is range
                    {
                        // "1-5" splits into "1" and "5", giving Interval(1, 5). Text after a
                        // second dash is ignored.
                        string[] se = range.Split('-');
                        // A token that does not parse throws a FormatException, and the tokens
                        // before it stay added.
                        this.Add(new Interval(Int32.Parse(se[0]), Int32.Parse(se[1])), true);
                        continue;
                    }
                    //is value
                    this.Add(Int32.Parse(range), true);
                }
            }
        }
    }
}
