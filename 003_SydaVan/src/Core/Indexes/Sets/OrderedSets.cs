/*
 * Keeps a set of ints in a sorted, duplicate-free list, so membership tests use binary search and
 * set operations hand both sorted lists to OrderedLists. Single adds insert at the binary-search
 * position. Bulk loading can skip ordering: call Lock, append with AddWithLock or AddManyWithLock,
 * then UnLock, which sorts and removes duplicates. Operations taking IStructuredSet check Type():
 * another OrderedSet uses the local overload, otherwise the argument is cast to IntervalTreeSets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SydaVan.Core.Indexes.Sets
{
    public partial class OrderedSet : IEnumerable<int>, IStructuredSet
    {
        private List<int> items;
        private bool isLocked = false;
        public OrderedSet() { items = new List<int>(); }

        /// <summary>
        /// ToList copies the sequence but does not sort it, so it must already be sorted and
        /// distinct for Contains and Add to work.
        /// </summary>
        public OrderedSet(IEnumerable<int> ienum) {
            items = ienum.ToList<int>();
        }

        /// <summary>
        /// The list becomes the storage itself, not a copy, so the caller must pass it sorted and
        /// distinct.
        /// </summary>
        public OrderedSet(List<int> list) { items = list; }

        public int Count { get { return items.Count; } }

        /// <summary>
        /// Exposes the internal list, so edits through it bypass the ordering.
        /// </summary>
        public List<int> List { get { return items; } }

        public bool Contains(int i) {
           
            // BinarySearch returns a non-negative index only when the value is found, and is
            // correct only while items are sorted.
            return items.Count ==0? false : items.BinarySearch(i) > -1;
        }

        public void Lock() {
            isLocked = true;
        }
        public void UnLock() {
            items.Sort();
            // Distinct keeps first occurrences in order, so the sorted order survives; appended
            // 5,2,5 sorts to 2,5,5 and becomes 2,5.
            items = items.Distinct().ToList<int>();
            isLocked = false;
        }
        public void AddWithLock(int item) {
            // Appended items stay unsorted until UnLock, so Contains and Add are unreliable in
            // between.
            if (isLocked==false) throw new Exception("Database is not locked");
            items.Add(item);
        }
        public void Add(int item) {
           
            int n = items.BinarySearch(item);
            bool ex = n > -1;
            // A negative result is the complement of the insertion point; for {2,5,9}, Add(6)
            // gives ~2, and inserting at 2 puts 6 before 9. Values already present are ignored.
            if(ex==false)items.Insert(~n, item);
        }

        public void AddMany(IEnumerable<int> ienum)
        {
            items = OrderedLists<int>.UnionSorted(items, ienum.ToList());
        }

        public void AddManyWithLock(IEnumerable<int> ienum)
        {
            foreach(int a in ienum )
            { 
                AddWithLock(a);              
            }
        }

        public OrderedSet Intersection(OrderedSet otherSet)  {
            return new OrderedSet(OrderedLists<int>.IntersectSorted(items, otherSet.items)); 
        }

        public OrderedSet Union(OrderedSet otherSet)  { 
            return new OrderedSet(OrderedLists<int>.UnionSorted(items, otherSet.items)); }
        public OrderedSet SymmetricDifference(OrderedSet otherSet)  { 
            return new OrderedSet(OrderedLists<int>.MergeSortedLists(items, otherSet.items)); 
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{", 8000);
            int i=0;
            long item=0;
            // Output is cut off once the text reaches 1985 characters; the last number appended
            // can go past that.
            while (i < items.Count && sb.Length < 1985) { 
                sb.Append(item = items[i++]).Append(",");
            }
            // An empty set gives "{}"; otherwise the trailing comma becomes '}', so {1,2} prints
            // "{1,2}Count: 2".
            if (sb.Length==1) { sb.Append("}"); } 
            else if (sb.Length > 1) {sb[sb.Length - 1] = '}'; }
            sb.Append("Count: " + this.Count);
            return sb.ToString();
        }

        public static bool operator==(OrderedSet a, OrderedSet b)
        {
            if (ReferenceEquals(a, b)) return true;
            if ((object)a == null || (object)b == null) return false;

            if (a.items.Count != b.items.Count) return false;
            int n = 0;
            while (n < a.items.Count)
            {
                // Comparing by position works because both lists are kept sorted and distinct.
                if (EqualityComparer<int>.Default.Equals(a.items[n], b.items[n]) == false) return false; n++;
            }
            
            return true;
        }
        public static bool operator !=(OrderedSet a, OrderedSet b)
        {
            if (ReferenceEquals(a, b)) return false;
            if ((object)a == null || (object)b == null) return true;

            if (a.items.Count != b.items.Count) return true;
            int n = 0;
            while (n < a.items.Count)
            {
                if (EqualityComparer<int>.Default.Equals(a.items[n], b.items[n]) == false) return true;
                n++;
            }

            return false;
        }
        public override bool Equals(Object obj)
        {
            // A non-OrderedSet argument becomes null, which yields false.
            return this == (obj as OrderedSet);
        }

        public int this[int i]
        {
            get { return items[i]; }
        }

        public IEnumerator<int> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public IStructuredSet Intersection(IStructuredSet otherSet)
        {
            // Any set not of the ordered type is treated as IntervalTreeSets.
            return (otherSet.Type()  == StructuredSetType.Ordered)? Intersection(otherSet as OrderedSet) : (otherSet as IntervalTreeSets).Intersection(this);
        }

        public IStructuredSet Union(IStructuredSet otherSet)
        {
            return (otherSet.Type() == StructuredSetType.Ordered) ? Union(otherSet as OrderedSet) : (otherSet as IntervalTreeSets).Union(this);
        }

        public IStructuredSet SymmetricDifference(IStructuredSet otherSet)
        {
            return (otherSet.Type() == StructuredSetType.Ordered) ? SymmetricDifference(otherSet as OrderedSet) : this.SymmetricDifference(otherSet as
                            IntervalTreeSets, null, null);
        }

        public IEnumerable<int> GetPoints()
        {
            foreach (int point in items)
            {
                yield return point;
            }
        }
         
        public StructuredSetType Type() {
            return StructuredSetType.Ordered;
        }
        public void AddRanges(string ranges)
        { 
            // The string is turned into ints by ToIntervals and merged through AddMany.
            AddMany(ranges.ToIntervals());
        }
        public int RangeCount { get {

                // Each point counts as its own range, so this equals Count.
                return Convert.ToInt32(this.Count); }
        }
    }

}
