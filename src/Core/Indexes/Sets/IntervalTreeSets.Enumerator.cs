/*
 * Adds a height calculation to the tree's nodes and an enumerator that walks the intervals in
 * in-order sequence. The enumerator starts at the leftmost node. On each step it goes to the
 * leftmost node of the right subtree, or climbs parent links until it arrives from a left child.
 * It records the tree's revision when created and throws if the tree changes.
 */
#nullable disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace SydaVan.Core.Indexes.Sets
{
    public partial class IntervalTreeSets : ICollection<Interval>, ICollection, ISerializable, IStructuredSet
    {
        private partial class IntervalNode
        {

            public override string ToString() => $"{Data} = {Left} | {Right}";



            /// <summary>
            /// Sets Height to one more than the taller child, so a leaf gets 1 and a node whose
            /// only child has height 2 gets 3.
            /// </summary>
            public void RecomputeHash()
            {
                var num1 = 0L;

                var num2 = Right != null ? 1 : 0;

                if (num2 != 0)
                    num1 = Math.Max(num1, Right.Height);

                if (Left != null)
                    num1 = Math.Max(num1, Left.Height);

                Height = (int)(num1 + 1L);
            }
        }

        internal class IntervalTreeEnumerator : IEnumerator<Interval>, IDisposable, IEnumerator
        {
            private readonly ulong expectedVersion;
            private readonly IntervalTreeSets owner;
            private readonly IntervalNode root;
            private IntervalNode current;
            private bool isFinished;
            private bool hasPending;

            public IntervalTreeEnumerator(IntervalTreeSets tree)
            {
                owner = tree;
                expectedVersion = tree.revision;
                // Holds the leftmost node, which is the first element in order, rather than the
                // tree's top node.
                root = FindNext(tree.root);
                Reset();
            }

            public Interval Current
            {
                get
                {
                    if (current == null)
                        throw new InvalidOperationException("The enumerator is not set");

                    // Before the first MoveNext, current is still the starting node with
                    // isFinished false, so reading Current is rejected.
                    if (current == root && !isFinished)
                        throw new InvalidOperationException("The enumerator is not set");

                    return current.Data;
                }
            }

            object IEnumerator.Current => Current;

            public void Reset()
            {

                if (expectedVersion != owner.revision)
                    throw new InvalidOperationException("This collection has changed since this enumerator was created");

                current = root;
                isFinished = false;
                hasPending = false;
            }

            public bool MoveNext()
            {


                if (expectedVersion != owner.revision)
                    throw new InvalidOperationException("This collection has changed since this enumerator was created");

                if (owner.root == null)
                    return false;

                // The first call only marks the starting node as yielded, because Reset already
                // positioned current on it.
                if (!isFinished)
                {
                    isFinished = true;
                    return true;
                }

                var skipRight = hasPending;

                // With a right subtree, the next element is its leftmost node: for B with children
                // A and C, leaving B yields C.
                if (!skipRight && current.Right != null)
                {
                    current = current.Right;
                    RebuildCurrent();
                    isFinished = true;
                    hasPending = false;
                    return true;
                }

                while (true)
                {
                    var wasLeftChild = current.IsLeftChild;
                    current = current.Parent;

                    // Arriving from a left child means the parent comes next. Clearing isFinished
                    // makes the recursive call yield it at once, so A moves to B.
                    if (wasLeftChild)
                    {
                        isFinished = false;
                        hasPending = false;
                        return MoveNext();
                    }

                    // Climbing past the top from a right child ends the walk and leaves current
                    // null.
                    if (current == null)
                        return false;
                }
            }

            private void RebuildCurrent() => current = FindNext(current);

            private IntervalNode FindNext(IntervalNode node)
            {

                if (node == null)
                    return null;

                while (node.Left != null)
                    node = node.Left;

                return node;
            }

            public void Dispose()
            {
            }
        }

    }
}
