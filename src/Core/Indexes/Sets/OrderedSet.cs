using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SydaVan.Core.Indexes.Sets {
    /// <summary>
    /// An implmentation of an ordered set. Includes no diuplicates.
    /// </summary>
    public class OrderedSet : IEnumerable<int>, IStructuredSet {
        /// <summary>
        /// Backing store of the data
        /// </summary>
        private List<int> _backingStore;

        public int Count => _backingStore.Count;

        /// <summary>
        /// Creates a new ordered set
        /// </summary>
        /// <param name="arr">Elements to add to the array</param>
        public OrderedSet() : this(new int[0]) {
        }

        public OrderedSet(int[] arr) {
            // The array is copied as given and never sorted here. Contains, Add and the equality
            // operators all rely on the list being sorted and duplicate-free, so callers must pass
            // ordered, distinct values or load them through Lock, AddWithLock and UnLock.
            _backingStore = arr.ToList();
        }

        /// <summary>
        /// This exposes the live backing list, so edits through it bypass the sorted,
        /// duplicate-free rule. After AddMany or UnLock it refers to a list the set no longer uses.
        /// </summary>
        public List<int> List => _backingStore;

        private bool _isLocked = false;

        /// <summary>
        /// Checks if item is in the set
        /// </summary>
        /// <param name="i">Item to check</param>
        /// <returns>True if in set</returns>
        public bool Contains(int i) {
            // An empty list returns false without a search.
            return _backingStore.Count == 0 ? false : (_backingStore.BinarySearch(i) > -1);
        }

        /// <summary>
        /// Locks the set
        /// </summary>
        public void Lock() {
            _isLocked = true;
        }

        public void UnLock() {
            // Sorting must come before Distinct. Distinct keeps the order of first occurrences, so
            // the result stays sorted, for example [5, 2, 5] becomes [2, 5, 5] and then [2, 5].
            // This also assigns a new list, so any list taken earlier from List no longer tracks
            // the set.
            _backingStore.Sort();
            _backingStore = _backingStore.Distinct().ToList();
            _isLocked = false;
        }

        /// <summary>
        /// Adds an item to a locked collection
        /// </summary>
        /// <param name="item">Item to add</param>
        public void AddWithLock(int item) {
            if (!_isLocked)
                throw new Exception("Set is not locked");
            // Items are appended unsorted and may repeat. Contains and Add give no reliable answer
            // until UnLock restores the order.
            _backingStore.Add(item);
        }

        /// <summary>
        /// Adds an item to the set
        /// </summary>
        /// <param name="item"></param>
        public void Add(int item) {
            int index = _backingStore.BinarySearch(item);
            bool found = index > -1;
            if (!found) {
                // When the item is missing, BinarySearch returns the bitwise complement of its
                // insertion point, so ~index puts it in sorted position. For [2, 5, 9], adding 7
                // returns ~2 (-3), and inserting at 2 gives [2, 5, 7, 9].
                _backingStore.Insert(~index, item);
            }
        }

        /// <summary>
        /// Adds multiple items to the set
        /// </summary>
        /// <param name="ienum">Items to add</param>
        public void AddMany(IEnumerable<int> ienum) {
            // This replaces the backing list with a new one rather than inserting in place.
            _backingStore = OrderedLists<int>.UnionSorted(_backingStore, ienum.ToList());
        }

        /// <summary>
        /// Adds multiple items to a locked collection
        /// </summary>
        /// <param name="ienum">Items to add</param>
        public void AddManyWithLock(IEnumerable<int> ienum) {
            foreach (int a in ienum) {
                this.AddWithLock(a);
            }
        }

        /// <summary>
        /// Computes the intersection of two sets
        /// </summary>
        /// <param name="otherSet">Set to intersect with</param>
        /// <returns>The intersection of this and otherSet</returns>
        public OrderedSet Intersection(OrderedSet otherSet) {
            return new OrderedSet(OrderedLists<int>.IntersectSorted(this._backingStore, otherSet._backingStore).ToArray());
        }

        /// <summary>
        /// Computes the union of two sets
        /// </summary>
        /// <param name="otherSet">Set to interact with</param>
        /// <returns>Union of two sets</returns>
        public OrderedSet Union(OrderedSet otherSet) {
            return new OrderedSet(OrderedLists<int>.UnionSorted(this._backingStore, otherSet._backingStore).ToArray());
        }

        /// <summary>
        /// Computes the XOR of two sets
        /// </summary>
        /// <param name="otherSet">Set to XOR with</param>
        /// <returns></returns>
        public OrderedSet SymmetricDifference(OrderedSet otherSet) {
            return new OrderedSet(OrderedLists<int>.MergeSorted(this._backingStore, otherSet._backingStore).ToArray());
        }

        /// <summary>
        /// Debug function
        /// </summary>
        /// <returns>Debug info</returns>
        public override string ToString() {
            StringBuilder sb = new StringBuilder("{", 8000);
            int cnt = 0;
            // The loop stops adding values once the text reaches 1985 characters, so large sets
            // print only a prefix. The count appended afterwards still shows the full size.
            while (cnt < _backingStore.Count && sb.Length < 1985) {
                long value = _backingStore[cnt++];
                sb.Append(value.ToString());
                sb.Append(", ");
            }
            // An empty set leaves only "{", which becomes "{}". Otherwise the trailing space of
            // the last ", " is overwritten with '}'.
            if (sb.Length == 1) {
                sb.Append('}');
            } else if (sb.Length > 1) {
                sb[sb.Length - 1] = '}';
            }
            sb.Append(string.Format(" ({0})", this.Count));
            return sb.ToString();
        }

        /// <summary>
        /// Compares two ordered sets for equality
        /// </summary>
        /// <param name="a">First ordered set</param>
        /// <param name="b">Second ordered set</param>
        /// <returns>True if the sets are equal</returns>
        public static bool operator ==(OrderedSet a, OrderedSet b) {
            if (object.ReferenceEquals(a, b))
                return true;
            else if (((object)a == null && (object)b != null) || (object)b == null)
                return false;
            int aC = a.Count;
            int bC = b.Count;
            if (aC != bC)
                return false;
            // Comparing by position gives set equality only because both lists are kept sorted and
            // distinct.
            for (int i = 0; i < aC; i++) {
                if (a._backingStore[i] != b._backingStore[i]) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares two ordered sets for inequality
        /// </summary>
        /// <param name="a">First ordered set</param>
        /// <param name="b">Second ordered set</param>
        /// <returns></returns>
        public static bool operator !=(OrderedSet a, OrderedSet b) {
            if (object.ReferenceEquals(a, b))
                return false;
            else if (((object)a == null && (object)b != null) || (object)b == null)
                return true;
            int aC = a.Count;
            int bC = b.Count;
            if (aC != bC)
                return true;
            // This mirrors operator == and must stay its exact negation.
            for (int i = 0; i < aC; i++) {
                if (a._backingStore[i] != b._backingStore[i]) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if this is equal to <see cref="obj"/>
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>True if equal, false otherwise</returns>
        public override bool Equals(object obj) {
            return this == (obj as OrderedSet);
        }

        /// <summary>
        /// Gets an item by index
        /// </summary>
        /// <param name="i">Index to get</param>
        /// <returns>The element at index i</returns>
        public int this[int i] {
            get { return this._backingStore[i]; }
        }

        #region Implementation of IStructuredSet

        /// <summary>
        /// Gets an enumerator for the ordered set
        /// </summary>
        /// <returns>Enumerator for the set</returns>
        public IEnumerator<int> GetEnumerator() {
            return _backingStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return _backingStore.GetEnumerator();
        }

        public IEnumerable<int> GetPoints() {
            // This yields lazily from the live list, so changing the set while it is being
            // enumerated makes the List enumerator throw.
            foreach (int point in _backingStore) {
                yield return point;
            }
        }

        /// <summary>
        /// Performs an intersection with the other index set
        /// </summary>
        /// <param name="otherSet">Set to intersect with</param>
        /// <returns>Intersected sets</returns>
        public IStructuredSet Intersection(IStructuredSet otherSet) {
            // Any set that is not Ordered is cast to IntervalTreeSets, and the work is handed to
            // it with this set as the argument.
            return otherSet.Type() == StructuredSetType.Ordered ? Intersection((OrderedSet)otherSet) : ((IntervalTreeSets)otherSet).Intersection((IStructuredSet)this);
        }

        /// <summary>
        /// Applies a union of two structured sets together
        /// </summary>
        /// <param name="otherSet">Other set to union with</param>
        /// <returns>Union of the two sets</returns>
        public IStructuredSet Union(IStructuredSet otherSet) {
            // Non-ordered sets take the union themselves, the same way Intersection hands off its
            // work.
            return otherSet.Type() == StructuredSetType.Ordered ? Union((OrderedSet)otherSet) : ((IntervalTreeSets)otherSet).Union((IStructuredSet)this);
        }

        /// <summary>
        /// Performs an XOR between two sets
        /// </summary>
        /// <param name="otherSet">Other set to XOR with</param>
        /// <returns>XOR of the two sets</returns>
        public IStructuredSet SymmetricDifference(IStructuredSet otherSet) {
            // The other set computes the result when it is not Ordered.
            return otherSet.Type() == StructuredSetType.Ordered ? SymmetricDifference((OrderedSet)otherSet) : ((IntervalTreeSets)otherSet).SymmetricDifference((IStructuredSet)this);
        }

        /// <summary>
        /// Gets the stored set type
        /// </summary>
        /// <returns>Set type</returns>
        public StructuredSetType Type() {
            return StructuredSetType.Ordered;
        }

        /// <summary>
        /// Adds sets via ranges
        /// </summary>
        /// <param name="ranges">Ranges to use</param>
        public void AddRanges(string ranges) {
            // The parsed range values are merged through AddMany, so they go through the same
            // union path as any bulk add.
            this.AddMany(RangeBasedString.GetRanges(ranges));
        }

        /// <summary>
        /// Gets the range count
        /// </summary>
        public int RangeCount => ((IEnumerable<int>)this).RangeCount();

        #endregion Implementation of IStructuredSet


    }

}
