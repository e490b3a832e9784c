/*
 * Static helpers for lists kept in ascending order under Comparer<T>.Default: finding where a new
 * distinct value would go, and combining two sorted lists. Each helper relies on its inputs
 * already being sorted and does not modify them. The combining helpers build and return a new
 * list. The class holds no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SydaVan.Core.Indexes.Sets
{
    public static class OrderedLists<T>
    {
        /// <summary>
        /// Returns the index where item would be selected to be inserted into the list1,
        /// or -1 if an item with the same value is already in the list.
        /// Assumes parameter list1 is sorted.
        /// </summary>
        /// <param name="list1">The list to insert into.</param>
        /// <param name="item">The new item to be inserted.</param>
        /// <returns>The index where item would be inserted into the list, or -1</returns>
        public static int BinaryInsertPosition(List<T> list1, T item)
        {
            int min = 0;
            int max = list1.Count - 1;
            // last stays fixed at the final index so the right-neighbour check can spot when the
            // probe is already at the end of the list.
            int last = list1.Count - 1;
            bool empty = max == -1;
            int test = 0;
            int difference;

            if (empty)
            {
                return 0; //if list1 is empty
            }

            while (min <= max)
            {
                // Taking half the span and adding it to min keeps the midpoint from overflowing,
                // which (min + max) / 2 could do on very large indexes.
                test = min + ((max - min) / 2);
                difference = System.Collections.Generic.Comparer<T>.Default.Compare(item, list1[test]);

                if (difference == 0)
                {
                    return -1; //has same value as other item in list
                }
                else if (difference < 0)
                {
                    // When item sorts below the probe, checking the left neighbour ends the search
                    // once item fits between two entries. For example, with [10,20,30] and item
                    // 15, the probe is index 1 (20), the neighbour 10 is below 15, so 1 is
                    // returned.
                    int before = test - 1;

                    if (before == -1)
                    {
                        return 0;
                    }

                    if (System.Collections.Generic.Comparer<T>.Default.Compare(item, list1[before]) > 0)
                    {
                        return test;
                    }
                    max = test - 1;
                }
                else
                {
                    // Mirror of the left case. With [10,20,30] and item 25, the probe 20 has right
                    // neighbour 30 above 25, so 2 is returned. Item 40 runs past last and gets 3,
                    // which equals Count.
                    int after = test + 1;

                    if (after > last)
                    {
                        return last + 1; //one past list.Count - 1
                    }

                    if (System.Collections.Generic.Comparer<T>.Default.Compare(item, list1[after]) < 0)
                    {
                        return after;
                    }
                    min = test + 1;
                }
            }

            return -1;
        }

        internal static List<T> IntersectSorted(List<T> aList, List<T> bList)
        {
            int bidx, midx;
            List<T> min;
            List<T> max;
            int alen = aList.Count;
            int blen = bList.Count;

            // Equal counts make bList the shorter side. Searching each element of the shorter list
            // in the longer one costs about shorter·log(longer) comparisons.
            if (alen < blen)
            {
                min = aList;
                max = bList;
            }
            else
            {
                max = aList;
                min = bList;
            }

            List<T> toReturn = new List<T>(min.Count);

            for (midx = 0; midx < min.Count; midx++)
            {
                // List.BinarySearch needs the longer list sorted. The result follows the shorter
                // list's order, and each duplicate in the shorter list adds its own entry.
                bidx = max.BinarySearch(min[midx]);
                if (bidx >= 0)
                {
                    toReturn.Add(max[bidx]);
                }
            }

            return toReturn;
        }

        internal static List<T> UnionSorted(List<T> a, List<T> b)
        {
            int alen = a.Count, blen = b.Count, aidx = 0, bidx = 0;
            List<T> toReturn = new List<T>(alen + blen);

            while (aidx < alen && bidx < blen)
            {
                int difference = Comparer<T>.Default.Compare(a[aidx], b[bidx]);

                if (difference > 0)
                {
                    toReturn.Add(b[bidx++]);
                }
                else if (difference < 0)
                {
                    toReturn.Add(a[aidx++]);
                }
                else
                {
                    // Equal values are emitted once, taken from a, and b's copy is skipped. So
                    // [1,3] and [3,4] give [1,3,4].
                    toReturn.Add(a[aidx++]);
                    bidx++;
                }
            }

            // Only one of these tail loops can add anything, since the main loop ends when either
            // list is exhausted.
            while (aidx < alen)
            {
                toReturn.Add(a[aidx++]);
            }

            while (bidx < blen)
            {
                toReturn.Add(b[bidx++]);
            }

            return toReturn;
        }

        internal static List<T> MergeSorted(List<T> a, List<T> b)
        {
            int alen = a.Count, blen = b.Count, aidx = 0, bidx = 0;
            List<T> temp = new List<T>(alen + blen);

            while (aidx < alen && bidx < blen)
            {
                int difference = Comparer<T>.Default.Compare(a[aidx], b[bidx]);

                if (difference > 0)
                {
                    temp.Add(b[bidx++]);
                }
                else if (difference < 0)
                {
                    temp.Add(a[aidx++]);
                }
                else
                {
                    // Equal values are dropped from both lists rather than copied. So [1,3] and
                    // [3,4] give [1,4], keeping only values found on one side.
                    aidx++;
                    bidx++;
                }
            }

            while (aidx < alen)
            {
                temp.Add(a[aidx++]);
            }

            while (bidx < blen)
            {
                temp.Add(b[bidx++]);
            }

            return temp;
        }
    }
}
