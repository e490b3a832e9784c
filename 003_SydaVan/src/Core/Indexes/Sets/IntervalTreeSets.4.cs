/*
 * Answers overlap and point queries over an interval tree whose nodes carry a max end value, and
 * holds the rotations that rebalance it. FindOverlapping and FindMatchingNodes both go through
 * SearchNodes, which fills a list by a pruned in-order walk from Root. Rebalance picks a single or
 * double rotation from the balance values, and RemoveNode calls SetRoot when the node it rotates
 * had no parent.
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
		IEnumerable<IntervalTreeSets.IntervalNode> FindMatchingNodes(Interval interval)
		{
			// The Overlaps filter repeats the test SearchNodes already applies, so the node set
			// and its in-order sequence come out unchanged.
			return from n in this.SearchNodes(this.Root, interval)
			where this.Overlaps(n.interval, interval)
			select n;
		}

		public Interval[] FindOverlapping(Interval item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			// Intervals come back in in-order sequence; an empty tree or no overlap gives an empty
			// array.
			List<IntervalTreeSets.IntervalNode> source = this.SearchNodes(this.Root, item);
			return source.Select(node => node.interval).ToArray<Interval>();
		}

		private void ForEachIndexed(int index, int length, Action<int, Interval> action)
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("msg");
			}
			int position = index;
			// position starts at index, so index 2 with length 5 over four items runs the action
			// at 2, 3 and 4, then throws at 5; actions already run are not undone.
			foreach (Interval interval in this)
			{
				if (position >= length)
				{
					throw new ArgumentOutOfRangeException("msg", "Index out of range.");
				}
				action(position, interval);
				position++;
			}
		}

		private void SetRoot(IntervalTreeSets.IntervalNode node)
		{
			this.Root = node;
			if (this.Root != null)
			{
				this.Root.parent = null;
			}
		}

		private bool ContainsPoint2(Interval interval, int val)
		{
			// Both ends are inclusive: [3,7] contains 3 and 7.
			return val >= interval.start && val <= interval.end;
		}

		private bool Overlaps(Interval i1, Interval i2)
		{
			// Closed-interval test: [1,5] and [5,9] overlap because 1 <= 9 and 5 >= 5, while [1,4]
			// and [5,9] do not.
			return i1.start <= i2.end && i1.end >= i2.start;
		}

		private void CollectPointMatches(IntervalTreeSets.IntervalNode node, int key, List<IntervalTreeSets.IntervalNode> intervals)
		{
			if (node == null)
			{
				return;
			}
			// No interval in this subtree ends at or after key, so the whole subtree is skipped.
			if (key > node.max)
			{
				return;
			}
			if (node.Left != null)
			{
				this.CollectPointMatches(node.Left, key, intervals);
			}
			if (this.ContainsPoint2(node.interval, key))
			{
				intervals.Add(node);
			}
			// Right-subtree intervals are taken to start no earlier than this node's, so a key
			// left of this start cannot match there.
			if (key < node.interval.start)
			{
				return;
			}
			if (node.Right != null)
			{
				this.CollectPointMatches(node.Right, key, intervals);
			}
		}

		private List<IntervalTreeSets.IntervalNode> SearchNodes(IntervalTreeSets.IntervalNode node, Interval interval)
		{
			List<IntervalTreeSets.IntervalNode> intervals = new List<IntervalTreeSets.IntervalNode>();
			this.CollectIntervalMatches(node, interval, intervals);
			return intervals;
		}

		private void CollectIntervalMatches(IntervalTreeSets.IntervalNode node, Interval interval, List<IntervalTreeSets.IntervalNode> intervals)
		{
			if (node == null)
			{
				return;
			}
			// Same pruning as the point walk: nothing below ends late enough to reach the query's
			// start.
			if (interval.start > node.max)
			{
				return;
			}
			if (node.Left != null)
			{
				this.CollectIntervalMatches(node.Left, interval, intervals);
			}
			if (this.Overlaps(node.interval, interval))
			{
				intervals.Add(node);
			}
			// The query ends before this node starts, so later-starting right-subtree intervals
			// cannot overlap it.
			if (interval.end < node.interval.start)
			{
				return;
			}
			if (node.Right != null)
			{
				this.CollectIntervalMatches(node.Right, interval, intervals);
			}
		}

		private void Rebalance(IntervalTreeSets.IntervalNode node)
		{
			if (node.balance > 1)
			{
				// In the left-right case, a left rotation of the left child through RemoveNode
				// gives a left-left shape before the right rotation.
				if (node.Left.balance < 0)
				{
					this.RemoveNode(node.Left);
				}
				this.RotateRight(node);
				return;
			}
			if (node.balance < -1)
			{
				// This mirrors the left-heavy branch, and RemoveNode then rotates node left.
				if (node.Right.balance > 0)
				{
					this.RotateRight(node.Right);
				}
				this.RemoveNode(node);
			}
		}

		private void RemoveNode(IntervalTreeSets.IntervalNode node)
		{
			// As a left rotation, node's right child becomes the subtree top with node as its left
			// child, and pivot's old left subtree moves to node's right; parent and side are read
			// first because the links change.
			IntervalTreeSets.IntervalNode parent = node.parent;
			bool isLeftChild = node.IsLeftChild;
			IntervalTreeSets.IntervalNode pivot = node.Right;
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
				this.SetRoot(pivot);
			}
		}
	}
}
