using System;
using SydaVan.SwiftSort.Updates;

namespace SydaVan.Core.Indexes.Sets {
    /// <summary>
    /// Represents useful extension methods on <see cref="IStructuredSet"/> and related types.
    /// </summary>
    public static class Set {
        #region IStructuredSet Methods

        /// <summary>
        /// Checks if the current <see cref="IStructuredSet"/> contains any data.
        /// </summary>
        /// <param name="value"><see cref="IStructuredSet"/>.</param>
        /// <returns><see cref="bool"/>.</returns>
        public static Boolean IsNullorEmpty(this IStructuredSet value) {
            return value is null || value.Count == 0 ? true : false;
        }

        #endregion

        #region SetRelated Methods

        /// <summary>
        /// Represents the distilled data from both <see cref="IStructuredSet"/> instances.
        /// When either set is null, the other set is returned.
        /// </summary>
        /// <param name="set1"><see cref="IStructuredSet"/> instance 1.</param>
        /// <param name="set2"><see cref="IStructuredSet"/> instance 2.</param>
        /// <returns><see cref="IStructuredSet"/> with all values intersecting in both sets.</returns>
        public static IStructuredSet Distil(IStructuredSet set1, IStructuredSet set2) {
            // When both sets are null, null is returned.
            if (set1 is null) { return set2; }
            return set2 is null ? set1 : SetIntersection.Intersect(set1, set2);
        }

        /// <summary>
        /// Combines both sets. When either set is null, the other set is returned.
        /// </summary>
        /// <param name="set1">IStructuredSet to include with set2.</param>
        /// <param name="set2">IStructuredSet to include with set1.</param>
        /// <returns>IStructuredSet</returns>
        public static IStructuredSet Union<T>(IStructuredSet set1, IStructuredSet set2) {
            if (set1 is null) { return set2; }
            return set2 is null ? set1 : SetUnion.Combine(set1, set2);
        }

        /// <summary>
        /// Identifies the items that both sets share, and the items of set 1 that are not in set 2.
        /// When either set is null, the other set is returned and <paramref name="diff"/> is left unchanged.
        /// </summary>
        /// <param name="set1"><see cref="IStructuredSet"/> instance 1.</param>
        /// <param name="set2"><see cref="IStructuredSet"/> instance 2.</param>
        /// <param name="diff">Receives the difference of set 1 and set 2 when the intersection holds any items; otherwise null.</param>
        /// <returns><see cref="IStructuredSet"/> with all values intersecting in both sets.</returns>
        public static IStructuredSet Distil(IStructuredSet set1, IStructuredSet set2, ref IStructuredSet diff) {
            // The null checks come before any assignment, so diff keeps the caller's value on
            // these early returns.
            if (set1 is null) { return set2; }
            if (set2 is null) { return set1; }
            IStructuredSet pound64 = SetIntersection.Intersect(set1, set2);
            // diff is only computed when the intersection holds items. An empty intersection
            // overwrites any earlier diff with null.
            diff = pound64.Count > 0 ? SetDifference.Subtract(set1, set2) : null;
            return pound64;
        }

        /// <summary>
        /// Distils the specified items.
        /// </summary>
        /// <param name="Sets">The sets.</param>
        /// <returns>IStructuredSet.</returns>
        public static IStructuredSet Distil(params IStructuredSet[] Sets) {
            // Empty sets are not treated as nulls here, so an empty first set is kept.
            return Distil(false, Sets);
        }

        /// <summary>
        /// Obtains the intersections of items between sets.
        /// </summary>
        /// <param name="treatEmptyAsNulls">if set to <c>true</c> [treat empty as nulls].</param>
        /// <param name="Sets">The sets.</param>
        /// <returns>IStructuredSet.</returns>
        public static IStructuredSet Distil(bool treatEmptyAsNulls, params IStructuredSet[] Sets) {
            IStructuredSet inner_working = null; int loop = 0;

            for (int outer_loop = 0; outer_loop < Sets.Length; outer_loop++) {
                if (Sets[outer_loop] is null && treatEmptyAsNulls is false) { continue; }
                // When treatEmptyAsNulls is true, an empty set is written back as null into Sets,
                // so a caller-supplied array is changed in place.
                if (treatEmptyAsNulls && Sets[outer_loop]?.Count is 0) { Sets[outer_loop] = null; }
                // The first non-null set seeds the result without an intersection. With
                // treatEmptyAsNulls false this can be an empty set. For example, {null, empty, A,
                // B} gives empty ∩ A ∩ B with the flag false, but A ∩ B with the flag true.
                if (loop is 0) {
                    if (Sets[outer_loop] != null) { inner_working = Sets[outer_loop]; loop++; }
                    continue;
                }
                // Null sets after the first kept set are always skipped, so they never shrink the
                // result. With treatEmptyAsNulls false an empty set is intersected like any other.
                if (Sets[outer_loop] is null) { continue; }
                inner_working = SetIntersection.Intersect(inner_working, Sets[outer_loop]);
            }
            // Null when Sets is empty or every entry was skipped. A single kept set is returned as
            // the same instance.
            return inner_working;
        }

        #endregion
    }
}
