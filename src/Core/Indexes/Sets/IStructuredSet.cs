/*
 * Integer set contract with intersection, union and symmetric difference, membership tests, points
 * enumeration, loading ranges from a string, and lock/unlock. The enum says whether an
 * implementation is ordered, an interval tree or another kind, and RangeCount reports its ranges.
 */
using System.Collections.Generic;

namespace SydaVan.Core.Indexes.Sets
{
    public enum StructuredSetType
    {
        Ordered,
        IntervalTree,
        Other
    }
    public interface IStructuredSet : IEnumerable<int>
    {
        StructuredSetType Type();
        IStructuredSet Intersection(IStructuredSet otherSet);
        IStructuredSet Union(IStructuredSet otherSet);
        IStructuredSet SymmetricDifference(IStructuredSet otherSet);
        bool Contains(int i);
        IEnumerable<int> GetPoints();
        void AddRanges(string ranges);
        void Add(int t);
        void Lock();
        void UnLock();
        int RangeCount { get; }
        /// <summary>
        /// The number of values in the set.
        /// </summary>
        int Count { get; }
        string ToString();
    }
}
