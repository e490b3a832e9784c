/*
 * Nested helpers of an interval tree set: each node keeps its subtree height and the largest right
 * endpoint in its subtree, and an enumerator walks the nodes using child and parent links. Both
 * node updates read the children's stored values, so they give correct results only once the
 * children have been updated. The enumerator records the tree's modification count when created,
 * and Reset and MoveNext throw once that count has changed. Walking starts at the leftmost node,
 * steps into right subtrees, and otherwise climbs through parents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace SydaVan.Core.Indexes.Sets
{
    public partial class IntervalTreeSets : ICollection<Interval>, IEnumerable<Interval>, IEnumerable, ICollection, ISerializable, IStructuredSet
    {
        private partial class IntervalNode
        {
            /// <summary>
            /// A leaf gets height 0, and a missing child adds nothing. A node with only a leaf
            /// child gets 1; children of height 2 and 0 give 3.
            /// </summary>
            public void UpdateHeight()
            {
                IntervalNode left = this.left;

                if (left != null)
                {
                    if (this.right != null)
                    {
                        this.height = Math.Max(this.left.height, this.right.height) + 1;
                        return;
                    }
                    this.height = this.left.height + 1;
                    return;
                }

                if (this.right != null)
                {
                    this.height = this.right.height + 1;
                    return;
                }

                this.height = 0;
            }

            private static int MaxOf(int a, int b)
            {
                return ((a > b) ? a : b);
            }

            /// <summary>
            /// Stores the largest ToRight among this interval and both children's max. For example,
            /// ToRight 5 with a left max of 9 and a right max of 7 gives 9.
            /// </summary>
            public void RecalculateAggregate()
            {
                int a = this.interval.ToRight;
                if (this.left != null)
                {
                    a = IntervalNode.MaxOf(a, this.left.max);
                }
                if (this.right != null)
                {
                    a = IntervalNode.MaxOf(a, this.right.max);
                }
                this.max = a;
            }

            public override string ToString()
            {
                // The format text comes from StringTable entry 19296 and is filled by three reader
                // calls on this node.
                return string.Format(StringTable.Lookup(19296), FieldReader.vdp(this), VersionReader.vdj(this), CountReader.vdr(this));
            }
        }

        internal class IntervalTreeEnumerator : System.Collections.Generic.IEnumerator<Interval>, System.IDisposable, System.Collections.IEnumerator
        {
            /// <summary>
            /// The tree's ModificationCount at construction, which Reset and MoveNext compare
            /// against.
            /// </summary>
            private readonly ulong initialVersion;

            private readonly IntervalTreeSets tree;

            /// <summary>
            /// Leftmost node of the root, or null for an empty tree; Reset returns here.
            /// </summary>
            private readonly IntervalNode firstNode;

            private IntervalNode currentNode;

            /// <summary>
            /// False means currentNode has not been handed out yet; the next MoveNext only sets
            /// this and returns true without moving.
            /// </summary>
            private bool ignoreCurrent;

            private bool rewindPending;

            public IntervalTreeEnumerator(IntervalTreeSets tree)
            {
                this.tree = tree;
                this.initialVersion = tree.ModificationCount;
                this.firstNode = this.FindLeftmostNode(tree.Root);
                this.Reset();
            }

            public Interval Current
            {
                get
                {
                    if (this.currentNode == null)
                    {
                        throw ExceptionFactory2.qpo(StringTable.Lookup(19205));
                    }

                    // Before the first MoveNext, currentNode already points at firstNode, so
                    // reading Current at that point is rejected here.
                    if (this.currentNode == this.firstNode && !this.ignoreCurrent)
                    {
                        throw ExceptionFactory2.qpo(StringTable.Lookup(19225));
                    }

                    Interval result = this.currentNode.interval;
                    return result;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            public void Reset()
            {
                if (this.initialVersion != this.tree.ModificationCount)
                {
                    throw ExceptionFactory2.qpo(StringTable.Lookup(19256));
                }

                this.currentNode = this.firstNode;
                this.ignoreCurrent = false;
                this.rewindPending = false;
            }

            public bool MoveNext()
            {
                if (this.initialVersion != this.tree.ModificationCount)
                {
                    throw ExceptionFactory2.qpo(StringTable.Lookup(19665));
                }

                // An empty tree ends enumeration at once, even though currentNode is null.
                if (this.tree.Root == null)
                {
                    return false;
                }

                if (!this.ignoreCurrent)
                {
                    this.ignoreCurrent = true;
                    return true;
                }

                // If there is a right subtree, the next node is that subtree's leftmost node.
                if (!this.rewindPending && this.currentNode.Right != null)
                {
                    this.currentNode = this.currentNode.Right;
                    this.MoveToSuccessor();
                    this.ignoreCurrent = true;
                    this.rewindPending = false;
                    return true;
                }

                // Climbs one parent per pass. When the flag from SizeReader.vaj is set, the parent
                // is marked not yet handed out, and the recursive call returns true with it as
                // Current. If the climb reaches null without that, enumeration ends.
                do
                {
                    bool isLeftChild = SizeReader.vaj(this.currentNode);
                    this.currentNode = ParentAccessor.uzt(this.currentNode);

                    if (isLeftChild)
                    {
                        this.ignoreCurrent = false;
                        this.rewindPending = false;
                        return this.MoveNext();
                    }
                }
                while (this.currentNode != null);

                return false;
            }

            private void MoveToSuccessor()
            {
                this.currentNode = this.FindLeftmostNode(this.currentNode);
            }

            private IntervalNode FindLeftmostNode(IntervalNode node)
            {
                if (node == null)
                {
                    return null;
                }

                while (node.Left != null)
                {
                    node = node.Left;
                }

                return node;
            }

            /// <summary>
            /// Holds no resources, so there is nothing to release.
            /// </summary>
            public void Dispose()
            {
            }
        }
    }
}
