/*
 * Part of an interval-tree set: it routes set operations by the other set's kind, parses range
 * text into added intervals, and defines the tree node. Each node keeps its height and the largest
 * end point in its subtree. Assigning Left or Right sets the child's Parent and then recomputes
 * both values for this node only; ancestors are not updated here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;

namespace SydaVan.Core.Indexes.Sets
{
    public partial class IntervalTreeSets : ICollection<Interval>, ICollection, ISerializable, IStructuredSet
    {
        /// <summary>
        /// An interval-tree operand is passed first with this set second. Any other kind is cast
        /// with as to OrderedSet, so a set of another type reaches the helper as null.
        /// </summary>
        public IStructuredSet Union(IStructuredSet otherSet)
        {
            if (otherSet.Type() == StructuredSetType.IntervalTree)
            {
                return Union(otherSet as IntervalTreeSets, this);
            }

            return Union(this, otherSet as OrderedSet);
        }

        public IStructuredSet SymmetricDifference(IStructuredSet otherSet)
        {
            // Unlike Union, this set is always the first argument, and both trailing arguments are
            // passed as null.
            if (otherSet.Type() == StructuredSetType.IntervalTree)
            {
                return SymetricDifference(this, otherSet as IntervalTreeSets, null, null);
            }

            return SymetricDifference(this, otherSet as OrderedSet, null, null);
        }

        public StructuredSetType Type()
        {
            return StructuredSetType.IntervalTree;
        }

        /// <summary>
        /// Lock and UnLock are empty, so calling them has no effect on this set.
        /// </summary>
        public void Lock()
        {
        }

        public void UnLock()
        {
        }

        /// <summary>
        /// Expects comma-separated items, each either one integer or a pair "a-b". For example,
        /// "1-3,7" adds Interval(1,3) and then the single value 7. int.Parse throws on bad text,
        /// and items added before the failing one stay in the set.
        /// </summary>
        public void AddRanges(string ranges)
        {
            // Null or empty text adds nothing.
            if (string.IsNullOrEmpty(ranges))
            {
                return;
            }

            string[] parts = ranges.Split(new char[] { ',' });

            foreach (string part in parts)
            {
                if (part.Contains('-'))
                {
                    // Only the first two pieces are read, so "1-2-3" adds Interval(1,2).
                    string[] bounds = part.Split(new char[] { '-' });
                    Add(new Interval(int.Parse(bounds[0]), int.Parse(bounds[1])), true);
                }
                else
                {
                    Add(int.Parse(part), true);
                }
            }
        }

        [Serializable]
        private partial class IntervalNode
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private int height;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private int priority;

            private IntervalNode leftNode;

            private IntervalNode rightNode;

            public IntervalNode Parent { get; set; }

            public IntervalNode Left
            {
                get => leftNode;
                set
                {
                    leftNode = value;
                    bool flag = leftNode != null;

                    if (flag)
                    {
                        leftNode.Parent = this;
                    }

                    UpdateMaxEndPoint();
                    UpdateHeight();
                }
            }

            public int Start { get; private set; }

            /// <summary>
            /// A leaf has height 0, so height counts edges down to the deepest leaf.
            /// </summary>
            private int Height { get => height; set => height = value; }

            public Interval Data { get; private set; }

            private int Priority { get => priority; set => priority = value; }

            public int MaxEndPoint { get; private set; }

            public IntervalNode Right
            {
                get => rightNode;
                set
                {
                    rightNode = value;

                    if (rightNode != null)
                    {
                        rightNode.Parent = this;
                    }

                    UpdateMaxEndPoint();
                    UpdateHeight();
                }
            }

            public int Balance
            {
                // A positive result means the left side is taller. With child heights 2 and 1 the
                // result is 1. A lone left leaf gives 0+1=1, a lone right leaf gives -1, and no
                // children gives 0.
                get => Left != null && Right != null ? Left.Height - Right.Height : Left != null ? Left.Height + 1 : Right != null ? -(Right.Height + 1) : 0;
            }

            /// <summary>
            /// The root has no parent, so this is false for it.
            /// </summary>
            public bool IsLeftChild { get => Parent != null && Parent.Left == this; }

            public IntervalNode(Interval i, int start, int value)
            {

                // Equal start and value are accepted; only start greater than value is rejected.
                bool gtEnd = start.CompareTo(value) > 0;

                if (gtEnd)
                {
                    throw new ArgumentNullException("intervalToAdd", "Cannot add empty node");
                }

                Data = i;
                Start = start;
                // The starting maximum is the value argument, while UpdateMaxEndPoint later uses
                // Data.End.
                MaxEndPoint = value;
                UpdateHeight();
            }

            public void UpdateHeight()
            {
                if (Left != null && Right != null)
                {
                    Height = LargerOf(Left.Height, Right.Height) + 1;
                }
                else if (Right != null)
                {
                    Height = Right.Height + 1;
                }
                else if (Left != null)
                {
                    Height = Left.Height + 1;
                }
                else
                {
                    Height = 0;
                }
            }

            /// <summary>
            /// The largest end point of this node's interval and of both subtrees.
            /// </summary>
            public void UpdateMaxEndPoint()
            {
                // With Data.End 5, left maximum 9 and right maximum 3, the result is 9.
                int max = Data.End;
                if (Left != null) max = LargerOf(max, Left.MaxEndPoint);
                if (Right != null) max = LargerOf(max, Right.MaxEndPoint);
                MaxEndPoint = max;
            }

            private static int LargerOf(int a, int b)
            {
                // On a tie b is returned, which equals a.
                return a.CompareTo(b) > 0 ? a : b;
            }
        }
    }
}
