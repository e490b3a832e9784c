/*
 * Static helpers combine IStructuredSet values by union and intersection, with null meaning "no
 * constraint": a null argument returns the other set unchanged, not an empty result. The params
 * form of Distil folds Intersection left to right over its non-null inputs, and Difference is
 * built from Intersection and SymmetricDifference.
 */
using System;
using System.Linq;
using ProtoBuf;


namespace SydaVan.Core.Indexes.Sets {
    public static class Set {
        public static IStructuredSet Union<T>(IStructuredSet set1, IStructuredSet set2)
        {
            return set1 == null ? set2 : set2 == null ? set1 : set1.Union(set2);
        }


        /// <summary>
        /// diff is written only when both sets are non-null: it gets set1 minus set2 if the
        /// intersection is non-empty, otherwise null, and stays unchanged when either input is
        /// null.
        /// </summary>
        public static IStructuredSet Distil(IStructuredSet set1, IStructuredSet set2, ref IStructuredSet diff) {
            if (set1 == null) return set2;
            if (set2 == null) return set1;
            IStructuredSet result = set1.Intersection(set2);
            diff = result.Count() > 0 ? set1.Difference(set2) : null;
            return result;
        }


        public static IStructuredSet Distil(IStructuredSet set1, IStructuredSet set2)
        {
            return set1 == null ? set2 : set2 == null ? set1 : set1.Intersection(set2);
        }


        public static IStructuredSet Distil(params IStructuredSet[] Sets)
        {
            return Distil(false, Sets);
        }

        public static IStructuredSet Distil(bool treatEmptyAsNulls, params IStructuredSet[] Sets)
        {
            IStructuredSet set = null;
            int idx = 0;
            for (int i = 0; i < Sets.Length; i++)
            {
                // Setting the element to null changes Sets itself, which is the caller's array
                // when an array is passed directly.
                if (treatEmptyAsNulls && Sets[i].IsNullorEmpty()) Sets[i] = null;
                if (idx == 0)
                {
                    if (Sets[i] != null)
                    {
                        set = Sets[i];
                        idx++;
                    }
                } else
                {
                    // Null sets are skipped, so they never narrow the result; all-null input
                    // returns null. With treatEmptyAsNulls false an empty set is intersected too.
                    if (Sets[i] != null) set = set.Intersection(Sets[i]);
                }
            }
            return set;
        }

        /// <summary>
        /// The values of set1 that are not in set2.
        /// </summary>
        public static IStructuredSet Difference(this IStructuredSet set1, IStructuredSet set2) {
            // For example, with set1 = {1,2,3} and set2 = {2,4}, the intersection is {2}, and
            // removing it symmetrically from set1 leaves {1,3}.
            return set1.SymmetricDifference(set1.Intersection(set2));
        }

        public static bool IsNullorEmpty(this IStructuredSet value) {
            return value == null ? true : value.Count() == 0;
        }

    }
}
