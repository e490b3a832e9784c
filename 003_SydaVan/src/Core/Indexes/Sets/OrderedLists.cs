/*
 * Set operations over lists kept in ascending order by the default comparer of T. One method finds
 * where a new item goes in such a list, or reports that it is already present. Three methods build
 * a new list from two sorted inputs without changing them: an intersection by binary search, a
 * union by a two-pointer merge, and a merge that drops values found in both inputs.
 */
using System;
using System.Collections.Generic;

namespace SydaVan.Core.Indexes.Sets
{
    public static class OrderedLists<T>
    {
        /// <summary>
        /// Returns the index that keeps list1 sorted, or -1 when an equal item is already present.
        /// Each probe also checks the neighbour on the side where item falls, so the search returns
        /// once item lies strictly between two adjacent elements. Example: for [10, 20, 30] and 25,
        /// middle is 1; 25 &gt; 20 and 25 &lt; 30, so it returns 2.
        /// </summary>
        public static int BinaryInsertPosition(List<T> list1, T item)
        {
            int start = 0;

            int count = list1.Count;
            int end = list1.Count - 1;

            // An empty list takes the item at index 0.
            bool count2 = end == -1;

            if (count2)
            {
                return 0;
            }

            int middle = 0;

            while (start <= end)
            {
                middle = start + ((end - start) / 2);
                int compareResult = Comparer<T>.Default.Compare(item, list1[middle]);
                 
                if (compareResult == 0)
                {
                    return -1;
                }
                 
                if (compareResult < 0)
                {
                    bool item2 = (middle - 1) == -1;

                    bool flag2 = (item2) ? false : true;

                    // flag2 is false only when middle is 0, so an item below the first element
                    // goes to the front.
                    if (!flag2)
                    {
                        return 0;
                    }

                    int prevPosition = middle - 1;

                    var flag3 = Comparer<T>.Default.Compare(item, list1[prevPosition]) > 0;

                    bool flag4 = (flag3) ? false : true;

                    // The item lies between list1[middle-1] and list1[middle], so it goes at
                    // middle.
                    if (!flag4)
                    {
                        return middle;
                    }

                    end = middle - 1;
                    continue;
                }

                // flag5 means middle is the last index, so an item above every element is appended
                // at count.
                var flag5 = (middle + 1) > count - 1;

                bool flag6 = (flag5) ? false : true;

                if (!flag6)
                {
                    return count;
                }

                int nextPosition = middle + 1;

                var flag7 = Comparer<T>.Default.Compare(item, list1[nextPosition]) < 0;

                bool flag8= (flag7) ? false : true;

                if (!flag8)
                {
                    return nextPosition;
                }

                start = middle + 1;
            }

            return -1;
        }

        /// <summary>
        /// Binary-searches the longer list for each item of the shorter one, so the result follows
        /// the shorter list's order. When both lengths are equal, b is the short list. The longer
        /// list must be sorted for List.BinarySearch.
        /// </summary>
        internal static List<T> IntersectSorted(List<T> a, List<T> b)
        {
            List<T> shortList;
            List<T> longList;

            int a1 = b.Count;

            bool cfs = a1 <= a.Count;

            if (cfs)
            {
                shortList = b;
                longList = a;
            }
            else
            {
                shortList = a;
                longList = b;
            }

            int shortListCount= shortList.Count;

            List<T> resultList = new List<T>(shortListCount);

            int e;
            for (e = 0; e < shortListCount; ++e)
            {
                int bsc = longList.BinarySearch(shortList[e]);

                bool goc = bsc >= 0;

                if (goc)
                {
                    // The element stored in the longer list is added, not the probe value.
                    resultList.Add(longList[bsc]);
                }
            }

            return resultList;
        }

        /// <summary>
        /// A value present in both lists is written once, from a; for example, [1, 3] and [2, 3]
        /// give [1, 2, 3].
        /// </summary>
        internal static List<T> UnionSorted(List<T> a, List<T> b)
        {
            int i = 0;
            int count = a.Count;
            int count2 = b.Count;
            List<T> list = new List<T>(count + count2);
            int j = 0;

            while (true)
            {
                // Either tail copy leaves i at count, so the check below returns. It must follow
                // both copies: otherwise, when b runs out first, the loop would index past b.
                if (i >= count)
                {
                    for (; j < count2; ++j)
                    {
                        list.Add(b[j]);
                    }
                }

                if (j >= count2)
                {
                    for (; i < count; ++i)
                    {
                        list.Add(a[i]);
                    }
                }

                if (i >= count)
                {
                    return list;
                }

                int comparisonResult = Comparer<T>.Default.Compare(a[i], b[j]);

                if (comparisonResult > 0)
                {
                    list.Add(b[j++]);
                }
                else if (comparisonResult < 0)
                {
                    list.Add(a[i++]);
                }
                else
                {
                    list.Add(a[i++]);
                    j++;
                }
            }
        }

        /// <summary>
        /// Walks both lists like UnionSorted but drops values present in both. For example, [1, 2,
        /// 4] and [2, 3] give [1, 3, 4].
        /// </summary>
        internal static List<T> MergeSortedLists(List<T> a, List<T> b)
        {
            int i = 0;
            int count = a.Count;
            int count2 = b.Count;
            List<T> list = new List<T>(count + count2);
            int j = 0;

            while (true)
            {
                if (i >= count)
                {
                    for (; j < count2; ++j)
                    {
                        list.Add(b[j]);
                    }
                }

                if (j >= count2)
                {
                    for (; i < count; ++i)
                    {
                        list.Add(a[i]);
                    }
                }

                if (i >= count)
                {
                    return list;
                }

                int comparisonResult = Comparer<T>.Default.Compare(a[i], b[j]);

                if (comparisonResult > 0)
                {
                    list.Add(b[j++]);
                }
                else if (comparisonResult < 0)
                {
                    list.Add(a[i++]);
                }
                else
                {
                    // Neither of the two equal elements is added.
                    i++;
                    j++;
                }
            }
        }
    }
}
