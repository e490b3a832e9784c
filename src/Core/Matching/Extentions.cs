/*
 * Extension methods that append address text to a list of MatchableAddress.Field, trimming strings
 * and skipping empty single values; string inputs rely on an implicit conversion from string to
 * Field.
 */
using System.Collections.Generic;

namespace SydaVan.Core.Matching
{
    public static class Extentions
    {
        public static void AddNN(this List<MatchableAddress.Field> t, string add)
        {
            if (!string.IsNullOrEmpty(add)) t.Add(add.Trim());
        }

        public static void AddNN(this List<MatchableAddress.Field> t, MatchableAddress.Field f)
        {
            // Null, ignored or empty fields are skipped, and only the trimmed value is kept.
            if (f != null && !f.Ignored && !string.IsNullOrEmpty(f.Value)) t.Add(f.Value.Trim());
        }

        public static bool AddNN(this List<MatchableAddress.Field> listDest, IEnumerable<MatchableAddress.Field> listSource)
        {
            if (listSource == null) return false;
            int before = listDest.Count;
            foreach (MatchableAddress.Field f in listSource)
            {
                // Fields are added as given, without the single-field overload's null and Ignored
                // checks.
                listDest.Add(f);
            }

            // True only when the source held at least one item; an empty source gives false.
            return (listDest.Count > before);
        }

        public static bool AddNN(this List<MatchableAddress.Field> listDest, IEnumerable<string> listSource)
        {
            if (listSource == null) return false;
            int before = listDest.Count;
            foreach (string s in listSource)
            {
                listDest.Add(s.Trim());
            }

            return (listDest.Count > before);
        }
    }
}
