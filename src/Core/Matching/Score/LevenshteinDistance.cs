/*
 * Computes the Levenshtein edit distance between two strings after Unicode normalization, and
 * turns a distance into a 0 to 100 similarity percentage. Assess returns 0 for null input and
 * otherwise delegates to ComputeOLD's full matrix. Compute is a separate two-row variant that
 * first strips a loaded string from both inputs. GetScorePercentage takes a distance from either
 * method and scales it by the longer string's length.
 */
using System;
using System.Linq;

namespace SydaVan.Core.Matching.Score
{
    public static class LevenshteinDistance
    {
        /// <summary>
        /// Computes the Levenshtein Distance measure between input and output words
        /// </summary>
        /// <param name="in1">Word 1 to compare</param>
        /// <param name="in2">Word 2 to compare</param>
        public static int Assess(string in1, string in2)
        {
            // A null word scores 0, the same as identical words. Callers cannot tell
            // missing input from a perfect match.
            if (in1 is null)
                return 0;
            else if (in2 is null)
                return 0;
            else
                return ComputeOLD(in1, in2);
        }

        public static int ComputeOLD(string in1, string in2)
        {
            string a = in1.Normalize();
            string b = in2.Normalize();

            System.Int32 m = a.Length;
            var n = b.Length;

            bool amostzero = (m == 0);

            System.Int32 cost;
            if (amostzero)
                cost = n;
            else if (n == 0)
                cost = m;
            else
            {
                // d[i, j] holds the distance between the first i characters of a and the first j
                // characters of b. The first row and column are the cost of inserting or deleting
                // every character.
                var d = new System.Int32[m + 1, n + 1];

                for (var i = 0; i <= m; d[i, 0] = i++) ;
                for (var j = 0; j <= n; d[0, j] = j++) ;

                for (System.Int32 i = 1; i <= m; i++)
                {
                    for (System.Int32 j = 1; j <= n; j++)
                    {
                        var injay = b[j - 1] == a[i - 1] ? 0 : 1;
                        // Takes the cheapest of deletion, insertion or substitution, where
                        // substitution is free if the characters match, so "cat" against "cut"
                        // gives 1.
                        d[i, j] = System.Math.Min(System.Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + injay);
                    }
                }
                cost = d[m, n];
            }

            return cost;
        }


        public static int Compute(string in1, string in2)
        {
            // Every occurrence of the string from PayloadLoader is removed from both inputs, so
            // results can differ from ComputeOLD when that string occurs.
            string a = in1.Normalize().Replace(PayloadLoader.GetString(52500), "");
            string b = in2.Normalize().Replace(PayloadLoader.GetString(52500), "");

            if (a == b)
            {
                return 0;
            }
            if (a.Length == 0)
            {
                return (b.Length);
            }
            if (b.Length == 0)
            {
                return (a.Length);
            }
            // Only the previous and current rows are kept, so memory grows with the length of b
            // alone.
            int[] prev = new int[b.Length + 1];
            for (int i = 0; i < prev.Length; ++i)
            {
                prev[i] = i;
            }
            int[] curr = new int[b.Length + 1];
            for (int j = 0; j < a.Length; ++j)
            {
                curr[0] = j + 1;
                for (int i = 0; i < b.Length; ++i)
                {
                    int cost = a[j] == b[i] ? 0 : 1;
                    curr[i + 1] = Math.Min(Math.Min(curr[i] + 1, prev[i + 1] + 1), prev[i] + cost);
                }
                // Copies the finished row into prev for the next pass, so after the last pass
                // prev[b.Length] is the distance.
                for (int i = 0; i < curr.Length; i++)
                {
                    prev[i] = curr[i];
                }
            }
            return prev[b.Length];
        }

        /// <summary>
        /// Computes score in percentage between matcher input and the source. 100 is a perfect match
        /// </summary>
        /// <param name="str"></param>
        /// <param name="str2"></param>
        /// <param name="score"></param>
        public static short GetScorePercentage(this string str, string str2, int score)
        {
            short percent = 0;
            if(string.IsNullOrEmpty(str) || string.IsNullOrEmpty(str2))
            {
                return 0;
            }
            int maxLength = str.Length > str2.Length ? str.Length : str2.Length;
            int minLength = str.Length <= str2.Length ? str.Length : str2.Length;

            // Integer division truncates, so lengths 5 and 4 with score 1 give (5 - 1) * 100 / 5 =
            // 80.
            percent = (short)((maxLength - score) * 100 / maxLength);

            return percent;
        }
    }
}
