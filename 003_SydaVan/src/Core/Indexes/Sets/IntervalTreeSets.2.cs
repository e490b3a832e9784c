/*
 * Keeps a set of intervals as a binary search tree ordered by interval start, where each node also
 * carries a height and a max value. Add walks down from Root comparing starts, with ties going
 * left, and attaches the new node as a leaf. It then climbs back up through Parent links,
 * refreshing each node and rebalancing it. Count, TotalLength and ModificationCount are shared
 * state that these mutations update, and the two CopyTo overloads differ only in how each item is
 * written into the destination.
 */
namespace SydaVan.Core.Indexes.Sets {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;

	/// <summary>
	/// like classic interval tree but this is sorted and sortable by interval.
	/// </summary>
	public partial class IntervalTreeSets : ICollection<Interval>, ICollection, ISerializable, IStructuredSet {
		public bool IsSynchronized => false;

		public object SyncRoot => SyncLock;

		public void CopyTo(Array array, int arrayIndex) {
			if (array == null) {
				throw ExceptionFactory.Create(StringTable.Lookup(30626));
			}
			// Both CopyTo overloads pass CopyToInternal the destination length and a per-item
			// writer, so they share one traversal.
			CopyToInternal(arrayIndex, array.Length, delegate (int index, Interval item) {
				array.SetValue(item, index);
			});
		}

		public int Count {
			get {
				return Tally;
			}
			private set {
				Tally = value;
			}
		}

		public bool IsReadOnly => false;

		public void CopyTo(Interval[] array, int arrayIndex) {
			if (array == null) {
				throw ExceptionFactory.Create(StringTable.Lookup(30655));
			}
			CopyToInternal(arrayIndex, array.Length, delegate (int index, Interval item) {
				array[index] = item;
			});
		}

		public bool Contains(Interval item) {
			if (item == null) {
				throw ExceptionFactory.Create(StringTable.Lookup(30531));
			}
			// The result is true as soon as FindNodes yields any node for the item, because Any
			// stops at the first match.
			return FindNodes(item).Any();
		}

		public void Clear() {
			SetRoot(null);
			Count = 0;
			ModificationCount++;
		}

		public void Add(int t) {
			Add(t, true);
		}

		public void Add(int t, bool checkOverlaps = true) {
			// A single point t is stored as the interval from t to t.
			Add(new Interval(t, t), checkOverlaps);
		}

		public void Add(Interval item) {
			if (item == null) {
				throw ExceptionFactory.Create(StringTable.Lookup(30466));
			}
			TotalLength = TotalLength + item.Count;
			IntervalNode intervalNode = new IntervalNode(item, item.Start, item.End);
			// An empty tree takes the node as its root directly, so no descent or rebalancing
			// happens.
			if (Root == null) {
				SetRoot(intervalNode);
				Count = 1;
				ModificationCount++;
				return;
			}
			IntervalNode current = Root;
			while (true) {
				int key = intervalNode.Start;
				int comparison = key.CompareTo(current.Start);
				if (comparison <= 0) {
					// Only the same Interval instance counts as a duplicate, and only when its Start
					// ties. An equal but separate Interval object is accepted and goes into the
					// left subtree.
					if (comparison == 0 && ReferenceEquals(current.Interval, intervalNode.Interval)) {
						throw ExceptionFactory2.Create(StringTable.Lookup(30479));
					}
					if (current.Left == null) {
						current.Left = intervalNode;
						break;
					}
					current = current.Left;
				} else {
					if (current.Right == null) {
						current.Right = intervalNode;
						break;
					}
					current = current.Right;
				}
			}
			ModificationCount++;
			Count = Count + 1;
			current = intervalNode;
			// Heights and max values are refreshed before Rebalance at each level, so each
			// rebalance sees values already updated from below.
			while (current != null) {
				current.UpdateHeight();
				current.UpdateMax();
				Rebalance(current);
				current = current.Parent;
			}
		}
	}
}
