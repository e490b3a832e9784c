// Helpers that the scoring classes call and that no part holds.
using System.Text;
using System.Text.RegularExpressions;
using W = SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry.UKWordTypes;

namespace SydaVan.Core.PAF.Score
{
    internal static class Utils
    {
        /// <summary>The edit distance as a percentage of the two lengths' average: 0 edits give 100.</summary>
        public static short CalculateFromAverage(int lengthA, int lengthB, int distance)
        {
            int average = (lengthA + lengthB) / 2;
            return (short)(average == 0 ? 0 : 100 - distance * 100 / average);
        }
    }

    internal static class PremisesPattern
    {
        /// <summary>The numeric pattern of a premises text, as the UK burst's word types name it.</summary>
        public static int WordTypeOf(string text)
        {
            if (string.IsNullOrEmpty(text)) return (int)W.Undefined;
            string t = text.Trim();
            if (Regex.IsMatch(t, @"^\d+$")) return (int)W.Number;
            if (Regex.IsMatch(t, @"^\d+[A-Za-z]$")) return (int)W.NumberWithTrailingAlpha;
            if (Regex.IsMatch(t, @"^\d+[A-Za-z]?\s*-\s*\d+[A-Za-z]?$")) return (int)W.NumberWithEmbeddedHypen;
            if (Regex.IsMatch(t, @"^\d+[A-Za-z]?/\d+[A-Za-z]?$")) return (int)W.NumberWithEmbeddedSlash;
            if (char.IsDigit(t[0])) return (int)W.LeadingNumber;
            if (char.IsDigit(t[t.Length - 1])) return (int)W.TrailingNumber;
            if (Regex.IsMatch(t, @"\d")) return (int)W.HasNumbers;
            if (t.Length == 1) return (int)W.SingleAlpha;
            if (t.Length == 2) return (int)W.TwoAlpha;
            return (int)W.DontKnow;
        }
    }

    internal static class ScoreStringExtensions
    {
        /// <summary>The letters and digits of the text, without the characters given (or any other).</summary>
        public static string AppendCharactersOnly(this string text, char[] skip)
        {
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
                if (char.IsLetterOrDigit(c) && (skip == null || System.Array.IndexOf(skip, c) < 0)) sb.Append(c);
            return sb.ToString();
        }
    }
}
