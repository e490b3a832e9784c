using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SydaVan.Core.Matching
{
    /// <summary>
    /// Static class for the fuzzy address matching.
    /// </summary>
    public static class Fuzzy
    {
        /// <summary>
        /// Characters counted separately by the Guth algorithm.
        /// </summary>
        private static string _guthChars = StringTable.Lookup(19690);

        /// <summary>
        /// Characters which are active for fuzzy matching.
        /// </summary>
        private static string _fuzzyActiveChars = StringTable.Lookup(19697);

        /// <summary>
        /// Check whether the passed string contains characters 
        /// which are active for fuzzy matching.
        /// </summary>
        /// <param name="str">String</param>
        /// <returns>Boolean</returns>
        private static bool ContainsFuzzyActiveChars(this string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                char chr = str[i];
                if (_fuzzyActiveChars.Contains(chr))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Swaps two variables.
        /// </summary>
        /// <typeparam name="T">Type of variables.</typeparam>
        /// <param name="a">First variable.</param>
        /// <param name="b">Second variable.</param>
        private static void SortInts<T>(ref T a, ref T b)
        {
            T tmp = b;
            b = a;
            a = tmp;
        }

        /// <summary>
        /// Remove consecutive duplicated characters.
        /// </summary>
        /// <param name="str">String</param>
        /// <returns>String</returns>
        /// <example>
        /// RemoveDuplicates("aeiooou") => "aeiou"
        /// RemoveDuplicates("aabb") => "ab"
        /// RemoveDuplicates("aa22qq33l1ii") => "a2q3l1i"
        /// </example>
        public static string RemoveDuplicates(this string str)
        {
            if (str.IsNullOrEmpty()) return str;

            // The first character is always kept, and each later one is kept only when it differs
            // from the one before it.
            StringBuilder res = new StringBuilder(str.Length);
            res.Append(str[0]);

            for (int i = 0; i < str.Length - 1; i++)
            {
                if (str[i] != str[i + 1])
                {
                    res.Append(str[i + 1]);
                }
            }

            return res.ToString();
        }

        /// <summary>
        /// Match two strings by their edit distances.
        /// The match percentage is an integer between 0 and 100, with 100 being a perfect
        /// match, and 0 being a perfect mismatch.
        /// </summary>
        /// <param name="StrA">Search string.</param>
        /// <param name="StrB">Match value.</param>
        /// <returns>MatchType enumerator.</returns>
        public static MatchType MatchStrings(string StrA, string StrB)
        {
            int m_intWorkStringLength = StrA.Length;
            int m_intValueStringLength = StrB.Length;

            int m_intEditDistanceAB = StrA.EditDistance(StrB);
            if (m_intEditDistanceAB < 0)
            {
                return MatchType.Fail;
            }

            int m_intEditDistanceBA = StrB.EditDistance(StrA);
            if (m_intEditDistanceBA < 0)
            {
                return MatchType.Fail;
            }

            // The score is 100 minus the two directed edit distances as a share of both lengths
            // together. Lengths 4 and 6 with distances 1 and 2 give 100 - 300 / 10 = 70, which
            // grades Blemished. Two empty strings divide by zero.
            int m_intMatchPercent = 100 - ((m_intEditDistanceAB + m_intEditDistanceBA) * 100 / (m_intWorkStringLength + m_intValueStringLength));
            if (m_intMatchPercent < 50)
            {
                return MatchType.Hazardous;
            }
            if (m_intMatchPercent < 70)
            {
                return MatchType.Dangerous;
            }
            if (m_intMatchPercent < 85)
            {
                return MatchType.Blemished;
            }
            if (m_intMatchPercent < 100)
            {
                return MatchType.NearAbsolute;
            }

            // A score of exactly 100 grades Absolute.
            return MatchType.Absolute;
        }

        /// <summary>
        /// Guth string matching algorithm.
        /// </summary>
        /// <param name="strA">String A</param>
        /// <param name="strB">String B</param>
        /// <returns>Integer</returns>
        public static int Guth(string strA, string strB)
        {
            int A_len = strA.Length;
            int B_len = strB.Length;
            int A_piv = 0, A_cnt = 0;
            int B_piv = 0, B_cnt = 0;

            int cost = 0;

            // Walks both strings, trying to realign on up to two skipped characters on either
            // side. Skips in strB are free, and skips in strA cost one per skipped character.
            while ((A_piv < A_len) && (B_piv < B_len))
            {
                if (strA[A_piv] == strB[B_piv])
                {
                    A_piv++;
                    B_piv++;
                }
                else if ((B_piv + 1 < B_len) && (strA[A_piv] == strB[B_piv + 1]))
                {
                    A_piv++;
                    B_piv += 2;
                }
                else if ((A_piv + 1 < A_len) && (strA[A_piv + 1] == strB[B_piv]))
                {
                    A_piv += 2;
                    B_piv++;
                    cost++;
                }
                else if ((A_piv + 1 < A_len) && (B_piv + 1 < B_len) && (strA[A_piv + 1] == strB[B_piv + 1]))
                {
                    A_piv += 2;
                    B_piv += 2;
                    cost++;
                }
                else if ((B_piv != 0) && (strA[A_piv] == strB[B_piv - 1]))
                {
                    A_piv++;
                }
                else if ((A_piv != 0) && (strA[A_piv - 1] == strB[B_piv]))
                {
                    B_piv++;
                }
                else if ((B_piv + 2 < B_len) && (strA[A_piv] == strB[B_piv + 2]))
                {
                    A_piv++;
                    B_piv += 3;
                }
                else if ((A_piv + 1 < A_len) && (B_piv + 2 < B_len) && (strA[A_piv + 1] == strB[B_piv + 2]))
                {
                    A_piv += 2;
                    B_piv += 3;
                    cost++;
                }
                else if ((A_piv + 2 < A_len) && (strA[A_piv + 2] == strB[B_piv]))
                {
                    A_piv += 3;
                    B_piv++;
                    cost += 2;
                }
                else if ((A_piv + 2 < A_len) && (B_piv + 2 < B_len) && (strA[A_piv + 2] == strB[B_piv + 2]))
                {
                    A_piv += 3;
                    B_piv += 3;
                    cost += 2;
                }
                else
                {
                    // Unmatched positions are counted in A_cnt when strA's character is one of
                    // _guthChars and in B_cnt when it is not. A second unmatched position of
                    // either kind returns -1.
                    if (_guthChars.Contains(strA[A_piv]))
                    {
                        A_cnt++;
                    }
                    else
                    {
                        B_cnt++;
                    }

                    if (A_cnt > 1 || B_cnt > 1)
                    {
                        return -1;
                    }

                    A_piv++;
                    B_piv++;
                    cost++;
                }
            }
            // Characters left over in strA add to the cost, but leftover characters in strB add
            // nothing.
            cost += A_len - A_piv;

            // A differing first character costs one more. strA[0] throws on an empty strA even
            // when the loop never runs.
            if (strA[0] != strB[0])
            {
                cost++;
            }

            return cost;
        }

        /// <summary>
        /// Length of the first string as a percentage of the length of the second one.
        /// </summary>
        /// <param name="one">One</param>
        /// <param name="two">Two</param>
        /// <returns>Integer</returns>
        public static int Perc(this string one, string two)
        {
            return one.Length * 100 / two.Length;
        }

        /// <summary>
        /// Get best comparator for fuzzy.
        /// </summary>
        /// <param name="a">Value #1</param>
        /// <param name="b">Value #2</param>
        /// <returns>Best match type.</returns>
        public static MatchType Best(MatchType a, MatchType b)
        {
            // Lower enum values are better, so the smaller value is the better grade.
            return (a < b) ? a : b;
        }

        /// <summary>
        /// Get best comparator for fuzzy.
        /// </summary>
        /// <param name="a">Value #1</param>
        /// <param name="b">Value #2</param>
        /// <param name="c">Value #3</param>
        /// <returns>Best match type.</returns>
        public static MatchType Best(MatchType a, MatchType b, MatchType c)
        {
            // Picks the best of the three grades, since lower means better.
            MatchType d = (a < b) ? a : b;
            return (d < c) ? d : c;
        }

        /// <summary>
        /// Convert internal representation of matching to a character.
        /// </summary>
        /// <param name="mt">Enumerator</param>
        /// <returns>Character</returns>
        public static char MatchTypeChar(byte mt)
        {
            switch (mt)
            {
                // The letters are the stored form of match patterns and must stay in step with
                // MatchTypeToByte. 255 is written as '-'.
                case 0: return 'A';
                case 1: return 'N';
                case 2: return 'B';
                case 3: return 'C';
                case 4: return 'D';
                case 5: return 'H';
                case 6: return 'E';
                case 7: return 'F';
                case 255: return ('-');
                default:
                    // Any other byte becomes the character with that code, so an unlisted value
                    // still round-trips through MatchTypeToByte.
                    return Convert.ToChar(mt);
            }
        }

        /// <summary>
        /// Convert char to internal representation of matching.
        /// </summary>
        /// <param name="chr">Character</param>
        /// <returns>Byte</returns>
        public static byte MatchTypeToByte(char chr)
        {
            switch (chr)
            {
                case '-': return 255;
                case 'A': return 0;
                case 'N': return 1;
                case 'B': return 2;
                case 'C': return 3;
                case 'D': return 4;
                case 'H': return 5;
                case 'E': return 6;
                case 'F': return 7;
                case 'G':
                case 'I':
                case 'J':
                case 'K':
                case 'L':
                case 'M':
                default:
                    // Unlisted characters become their own character code. Codes above 255 make
                    // Convert.ToByte throw an OverflowException.
                    return Convert.ToByte(chr);
            }
        }

        /// <summary>
        /// Convert internal representation of matching to string.
        /// </summary>
        /// <param name="pattern">Byte array</param>
        /// <returns>String</returns>
        public static string MatchTypeToString(byte[] pattern)
        {
            StringBuilder res = new StringBuilder(pattern.Length);

            for (int i = 0; i < pattern.Length; i++)
            {
                res.Append(MatchTypeChar(pattern[i]));
            }

            return res.ToString();
        }

        /// <summary>
        /// Convert string to internal representation of matching.
        /// </summary>
        /// <param name="pattern">String to convert.</param>
        /// <returns>Byte array</returns>
        public static byte[] StringToMatchType(string pattern)
        {
            byte[] m_matchPattern = new byte[pattern.Length];
            int m_matchPosition = 0;
            string m_matchString = pattern;

            for (int c = 0; c < m_matchString.Length; c++)
            {
                // Each pattern character becomes one byte in the same position, so the array
                // length equals the string length.
                m_matchPattern[m_matchPosition++] = Fuzzy.MatchTypeToByte(m_matchString[c]);
            }

            return m_matchPattern;
        }

        /// <summary>
        /// Match first field to second one using fuzzy matching.
        /// </summary>
        /// <param name="e1">Field A.</param>
        /// <param name="e2">Field B.</param>
        /// <returns>Fuzzy match type</returns>
        public static MatchType FuzzyMatch(this MatchableAddress.Field e1, MatchableAddress.Field e2, bool phonetics = false)
        {
            var m = FuzzyMatch(e1?.Value, e2?.Value, phonetics);
            return m;
        }

        /// <summary>
        /// Match first string to second one using fuzzy matching.
        /// </summary>
        /// <param name="e1">String A.</param>
        /// <param name="e2">String B.</param>
        /// <returns>Fuzzy match type</returns>
        public static MatchType FuzzyMatch(this string e1, string e2, bool phonetics = false)
        {
            MatchType match = MatchType.Fail;

            // Two empty values grade Clear and one empty value grades Dangerous, both before any
            // case folding.
            if (e1.IsNullOrEmpty() && e2.IsNullOrEmpty()) return MatchType.Clear;

            if (e1.IsNullOrEmpty() || e2.IsNullOrEmpty()) return MatchType.Dangerous;

            e1 = e1.ToUpper();
            e2 = e2.ToUpper();

            if (string.Compare(e1, e2) == 0) return MatchType.Absolute;

            // Only a one-character first value against a two-character second value fails here;
            // the reverse order goes on to the later tests.
            if (e1.Length == 1 && e2.Length == 2) return MatchType.Fail;

            // Any fuzzy-active character in either value stops the loose comparison with Fail.
            if (e1.ContainsFuzzyActiveChars() || e2.ContainsFuzzyActiveChars()) return MatchType.Fail;

            // After this swap e1 is the shorter value, and later steps rely on that order.
            if (e1.Length > e2.Length) SortInts<string>(ref e1, ref e2);

            // The && binds tighter than ||, so a space anywhere in the longer value enters this
            // branch whatever the shorter one's length is.
            if (e1.Length > 3 && e2.Contains('-') || e2.Contains(' '))
            {
                // e1 is never longer than e2 at this point, so both Substring calls stay in range.
                if ((e1.Equals(e2.Substring(0, e1.Length)) ||
                     e1.Equals(e2.Substring(e2.Length - e1.Length, e1.Length))))
                {
                    return MatchType.Blemished;
                }
            }

            if ((e1.Length > 4 && e2.Length > 4))
            {
                if ((Soundex.MapStrings(e1, e2) || Metaphone.MapStrings(e1, e2)))
                {
                    // Guth gives a cost, so a lower number means a closer match; it is turned
                    // into a percentage of e1's length. A -1 scores over 100 and goes on to the
                    // later tests.
                    int m_matchPercent = 100 - Guth(e1, e2) * 100 / e1.Length;
                    if (m_matchPercent < 20) return MatchType.Hazardous;
                    if (m_matchPercent < 50) return MatchType.Dangerous;
                    if (m_matchPercent < 90) return MatchType.Blemished;
                    if (m_matchPercent < 100) return MatchType.NearAbsolute;
                }
            }

            // True only when the shorter e1, padded with spaces, holds e2 as a whole word. Since
            // e2 is the longer value, that happens only when the two are of equal length.
            if ((' ' + e1 + ' ').Contains(' ' + e2 + ' '))
            {
                int m_matchPercent = Guth(e1, e2);
                if (m_matchPercent < 20) return MatchType.Hazardous;
                if (m_matchPercent < 50) return MatchType.Dangerous;
                if (m_matchPercent < 90) return MatchType.Blemished;
                if (m_matchPercent < 100) return MatchType.NearAbsolute;
            }

            // Spaces are taken out of the longer value before the first-character-drop
            // comparisons.
            string e2_1 = e2.Remove(new[] { ' ' });
            if (e1.Length > 2 && e2_1.Length > 2)
            {
                string e1_1 = e1.Substring(1), e2_2 = e2_1.Substring(1);
                // Matches when dropping the first character of e1, of the space-free e2, or of
                // both makes the values equal.
                if (string.Compare(e1_1, e2_1) == 0 || string.Compare(e2_2, e1) == 0 || string.Compare(e1_1, e2_2) == 0)
                {
                    return MatchType.Blemished;
                }
            }

            // Runs of a repeated character count once before the edit distance, so "STREET"
            // becomes "STRET".
            e1 = e1.RemoveDuplicates();
            e2 = e2.RemoveDuplicates();
            match = MatchStrings(e1, e2);

            if ((match == MatchType.Hazardous || match == MatchType.Error || match == MatchType.Fail) &&
                e1.Length > 3 && e2.Length > 3)
            {
                // e1 is the shorter value, so it can hold e2 only when both have the same length.
                // The 0.5 ratio then applies to the other branch in practice.
                if (e1.Contains(e2))
                {
                    if (((double)e1.Length / (double)e2.Length) > 0.5) return MatchType.Blemished;
                    return MatchType.Hazardous;
                }

                if (e2.Contains(e1))
                {
                    // The shorter value sits inside the longer one. More than half the longer
                    // length grades Blemished, anything less Hazardous. For 4 characters inside
                    // 10, 0.4 grades Hazardous.
                    if (((double)e1.Length / (double)e2.Length) > 0.5) return MatchType.Blemished;
                    return MatchType.Hazardous;
                }
            }

            return match;
        }

        /// <summary>
        /// Fuzzy match grades, from best to worst.
        /// </summary>
        public enum MatchType : int
        {
            Absolute = 0,
            NearAbsolute = 1,
            Blemished = 2,
            Clear = 3,
            Dangerous = 4,
            Hazardous = 5,
            Error = 6,
            Fail = 7,
        }
    }
}
