/*
 * Static extension helpers for list building and string normalisation, likely used ahead of
 * address matching. The AddNN overloads add only values that are present, and the list-wide
 * DropChars and KeepOnlyChars variants use them, so an element that ends up empty is left out.
 * Those list variants rebuild plain strings or MatchableAddress.Field values character by
 * character and can add a suffix to each. PassesTest then compares two such lists pair by pair
 * with a caller-supplied predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF;
using SydaVan.Core.Indexes.SQLLite;
using NLog.Layouts;

namespace SydaVan
{
    public static class Functions2
    {
        /// <summary>
        /// Returns true only when the value was added. For a value type T the null check never
        /// fires, so the value is always added.
        /// </summary>
        public static bool AddNN<T>(this List<T> list, T val)
        {
            bool retval = false;
            if (val == null) return retval;
            retval = true;
            list.Add(val);
            return retval;
        }

        /// <summary>
        /// For a List&lt;string&gt;, C# prefers this non-generic overload over the generic one, so
        /// empty strings are skipped as well as nulls.
        /// </summary>
        public static bool AddNN(this List<string> list, string val)
        {
            bool retval = false;
            if (string.IsNullOrEmpty(val)) return retval;
            retval = true;
            list.Add(val);
            return retval;
        }

        public static bool AddNN(this List<string> listDest, IEnumerable<string> listSource)
        {
            int count0 = listDest.Count(); bool retval = false;
            if (listSource == null) return retval;
            else
            {
                foreach(string val in listSource)
                {
                    // This uses the string overload, so null or empty elements are skipped without
                    // stopping the loop.
                    listDest.AddNN(val);
                }
                // The result is true only if at least one element was added, judged by comparing
                // counts before and after.
                retval = listDest.Count() > count0;
            }
            return retval;
        }

        /// <summary>
        /// Creates a new string without any of the characters provided in the chars parameter.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="drops"></param>
        /// <returns></returns>
        public static string DropChars(this string str, params char[] drops)
        {
            // Splitting on the drop characters and joining the pieces removes them: "A-B C" with
            // '-' and ' ' becomes "ABC". If no characters are given, Split breaks on whitespace
            // instead, so whitespace is what gets removed.
            return (string.IsNullOrEmpty(str)? str: string.Join(string.Empty, str.Split(drops, StringSplitOptions.None)));
        }

        public static List<MatchableAddress.Field> DropChars(this List<MatchableAddress.Field> strl, string append = null, params char[] drops)
        {
            // A null or empty input is returned as is, not as a new list.
            if (strl == null || strl.Count() == 0) return strl;
            var retval = new List<MatchableAddress.Field>(strl.Count());
            foreach (var n in strl)
            {
                string s = n.Value;
                // Concatenating a null append adds nothing. The new Field is never null, so every
                // input element produces an output element.
                AddNN<MatchableAddress.Field>(retval, new MatchableAddress.Field(s.DropChars(drops) + append));
            }
            return retval;
        }


        public static string DropChars(this string str, string drops)
        {
            return (string.IsNullOrEmpty(str) ? str : str.DropChars(drops.ToCharArray()));
        }
        /// <summary>
        /// Apply Drop operation to Values of a List, i.e. drop characters from Strings within the List
        /// </summary>
        /// <param name="strl"></param>
        /// <param name="drops"></param>
        /// <returns></returns>

        public static List<string> DropChars(this List<string> strl, string append = null, params char[] drops)
        {
            if (strl == null || strl.Count() == 0) return strl;
            var retval = new List<string>(strl.Count());
            foreach (var s in strl)
            {
                // An element becomes empty only when every character was dropped and append is
                // null or empty. AddNN then skips it, so the result can be shorter than the input.
                retval.AddNN(s.DropChars(drops) + append);
            }
            return retval;
        }

        public static List<string> KeepOnlyChars(this List<string> strl, string drops, string append = null)
        {
            if (strl == null || strl.Count() == 0) return strl;
            var retval = new List<string>(strl.Count());
            foreach (var s in strl)
            {
                // The same skipping applies here: a string with no kept characters and no append
                // is left out.
                retval.AddNN(s.KeepOnlyChars(drops) + append);
            }
            return retval;
        }

        public static List<MatchableAddress.Field> KeepOnlyChars(this List<MatchableAddress.Field> strl, string drops, string append = null)
        {
            if (strl == null || strl.Count() == 0) return strl;
            var retval = new List<MatchableAddress.Field>(strl.Count());
            foreach (var n in strl)
            {
                string s = n.Value;
                AddNN<MatchableAddress.Field>(retval, new MatchableAddress.Field(s.KeepOnlyChars(drops) + append));
            }
            return retval;
        }

        /// <summary>
        /// This matches the Func&lt;string,string,bool&gt; shape that PassesTest takes as its test.
        /// </summary>
        public static bool Contains(string s1, string s2)
        {
            return  s1.Contains(s2);
        }

        /// <summary>
        /// Characters are kept in their original order. For example, "AB12 3" with keeps
        /// "0123456789" gives "123". A null or empty str is returned unchanged.
        /// </summary>
        public static string KeepOnlyChars(this string str, string keeps)
        {
            var retval = str;
            if (!string.IsNullOrEmpty(str))
            {
                var sb = new StringBuilder(str.Length);
                for (int l = 0; l < str.Length; l++)
                {
                    char v = str[l];
                    if (keeps.Contains(v)) sb.Append(v);
                }
                retval = sb.ToString();
            }
            return retval;
        }
        /// <summary>
        /// Check whether any data point has a match in the provided list using the given test
        /// </summary>
        /// <param name="l1"></param>
        /// <param name="l2"></param>
        /// <param name="theTest"></param>
        /// <param name="bothways"></param>
        /// <returns></returns>
        public static bool PassesTest(this List<string> l1, List<string> l2, Func<string,string,bool> theTest, bool bothways = false)
        {
            // The result is true as soon as any pair (val1, val2) passes. It stays false if either
            // list is empty.
            bool retval = false;
            foreach(var val1 in l1)
            {
                foreach(var val2 in l2)
                {
                    // With bothways set, the test is also tried with its arguments swapped.
                    // Short-circuiting skips that second call when the first call passes.
                    if ( theTest(val1,val2) || ( bothways && theTest(val2,val1) ))
                    {
                        retval = true; break;
                    }
                }
                // The inner break only leaves the inner loop, so this check ends the outer loop
                // too.
                if ( retval ) break;

            }
            return retval;
        }

        public static bool PassesTest(this List<MatchableAddress.Field> l1, List<MatchableAddress.Field> l2, Func<string, string, bool> theTest, bool bothways = false)
        {
            bool retval = false;
            foreach (var val1 in l1)
            {
                foreach (var val2 in l2)
                {
                    // Same pairwise search as the string version, applied to each Field's Value.
                    if (theTest(val1.Value, val2.Value) || (bothways && theTest(val2.Value,val1.Value)))
                    {
                        retval = true; break;
                    }
                }
                if (retval) break;

            }
            return retval;
        }
    }
}
