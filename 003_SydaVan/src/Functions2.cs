/*
 * Extension helpers for building and reshaping lists of strings and MatchableAddress.Field values:
 * adding while skipping nulls, stripping or keeping chosen characters with an optional suffix, and
 * testing pairs across two lists. The list transforms return a new list of the same length, and
 * hand a null or empty input back unchanged. The Field versions rebuild each Field from its
 * stripped Value.
 */
using SydaVan.Core.Matching;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SydaVan
{
    public static class Functions2
    {
        /// <summary>
        /// Adds only non-null values. For a non-nullable value type, val is never null, so it
        /// always adds and returns true.
        /// </summary>
        public static bool AddNN<T>(this List<T> list, T val)
        {
            if (val != null)
            {
                list.Add(val);
                return true;
            }
            return false;
        }
        /// <summary>
        /// For a List&lt;string&gt;, this overload wins over the generic one, and it also skips
        /// empty strings, so "" returns false without adding.
        /// </summary>
        public static bool AddNN(this List<string> list, string val)
        {
            if (!string.IsNullOrEmpty(val))
            {
                list.Add(val);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Copies every item, nulls and empties included, unlike the single-value overload. It
        /// returns true only if the source held at least one item.
        /// </summary>
        public static bool AddNN(this List<string> listDest, IEnumerable<string> listSource)
        {
            if (listSource == null) return false;
            var c = listDest.Count();
            foreach (var listSpot in listSource)
            {
                listDest.Add(listSpot);
            }
            return listDest.Count() > c;
        }


        public static string DropChars(this string str, params char[] drops)
        {
            // Splitting on each drop character and joining with "" removes every occurrence, so
            // "12-34 A" with '-' and ' ' gives "1234A". With no drop characters, Split falls back
            // to white-space separators, so white space is removed instead.
            return string.IsNullOrEmpty(str) ? str : string.Join("", str.Split(drops));
        }

        public static List<MatchableAddress.Field> DropChars(this List<MatchableAddress.Field> strl, string append = null,
            params char[] drops)
        {
            if (strl == null || strl.Count == 0) return strl;
            var retlist = new List<MatchableAddress.Field>(strl.Count);
            foreach (var str in strl)
            {
                // The suffix is added after stripping, and a null append adds nothing.
                retlist.AddNN(new MatchableAddress.Field(str.Value.DropChars(drops) + append));
            }
            return retlist;
        }



        public static string DropChars(this string str, string drops)
        {
            // Each character of drops acts as a separator. An empty drops string gives an empty
            // array, which means white-space removal, as above.
            return string.IsNullOrEmpty(str) ? str : str.DropChars(drops.ToArray());
        }


        public static List<string> DropChars(this List<string> strl, string append = null,
            params char[] drops)
        {
            if (strl == null || strl.Count == 0) return strl;
            var retlist = new List<string>(strl.Count);
            // A null element comes out as the suffix alone, or as "" when append is null.
            foreach (var str in strl) retlist.Add((str.DropChars(drops) + append));
            return retlist;
        }

        /// <summary>
        /// Here drops is the set of characters to keep, passed to the string overload as keeps.
        /// </summary>
        public static List<string> KeepOnlyChars(this List<string> strl, string drops, string append = null)
        {
            if (strl == null || strl.Count == 0) return strl;
            var retlist = new List<string>(strl.Count);
            foreach (var str in strl) retlist.Add((str.KeepOnlyChars(drops) + append));
            return retlist;
        }

        public static List<MatchableAddress.Field> KeepOnlyChars(this List<MatchableAddress.Field> strl, string drops, string append = null)
        {
            if (strl == null || strl.Count == 0) return strl;
            var retlist = new List<MatchableAddress.Field>(strl.Count);
            foreach (var str in strl) retlist.AddNN(new MatchableAddress.Field(str.Value.KeepOnlyChars(drops) + append));
            return retlist;
        }

        public static string KeepOnlyChars(this string str, string keeps)
        {
            if (string.IsNullOrEmpty(str)) return str;
            var sb = new StringBuilder(str.Length);
            for (int i = 0; i < str.Length; i++)
            {
                var c = str[i];
                // Tests membership per character, so "A1-B2" with keeps "0123456789" gives "12".
                if (keeps.Contains(c)) sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Has the shape theTest expects, so PassesTest(l2, Functions2.Contains) asks whether any
        /// string in l1 contains any string in l2.
        /// </summary>
        public static bool Contains(string s1, string s2)
        {
            return s1.Contains(s2);
        }
        public static bool PassesTest(this List<string> l1, List<string> l2,
            Func<string, string, bool> theTest, bool bothways = false)
        {
            // Tries every pair, with l1 in the outer loop, and returns on the first true result.
            // If either list is empty, it returns false.
            var passes = false;
            foreach (var s1 in l1)
            {
                foreach (var s2 in l2)
                {
                    passes = theTest(s1, s2);
                    if (passes == true) return true;
                    if (!bothways) continue;
                    passes = theTest(s2, s1);
                    if (passes == true) return true;
                }
            }
            return false;
        }
        public static bool PassesTest(this List<MatchableAddress.Field> l1, List<MatchableAddress.Field> l2,
            Func<string, string, bool> theTest, bool bothways = false)
        {
            var passes = false;
            foreach (var s1 in l1)
            {
                foreach (var s2 in l2)
                {
                    // Same pair search as the string overload, applied to each Field's Value.
                    passes = theTest(s1.Value, s2.Value);
                    if (passes == true) return true;
                    if (!bothways) continue;
                    passes = theTest(s2.Value, s1.Value);
                    if (passes == true) return true;
                }
            }
            return false;
        }
    }
}
