using System.Text.RegularExpressions;
using SydaVan.Core.Burst.Address;

namespace SydaVan.Core.PAF.Import
{
    // Helpers of the PAF import: the key texts of the interim table, number ranges and the UK styling.

    /// <summary>A key text of the interim table: upper case, single spaces, no outer spaces.</summary>
    internal static class KeyNormaliser
    {
        public static string UpperSingleSpaced(string text) => text == null ? null : Regex.Replace(text.Trim().ToUpperInvariant(), @"\s+", " ");
    }

    /// <summary>A key text kept to letters, digits and spaces.</summary>
    internal static class KeyFilter
    {
        public static string AlphanumericAndSpaces(string text) => text == null ? null : Regex.Replace(text, @"[^\p{L}\p{N} ]", string.Empty).Trim();
    }

    /// <summary>A range of numbers such as "3-6" as its members 3, 4, 5, 6; anything else split on '-'.</summary>
    internal static class AddressSplitter
    {
        public static string[] Split(string input, bool expand)
        {
            string[] parts = input.Split('-');
            int from, to;
            if (!expand || parts.Length != 2 || !int.TryParse(parts[0], out from) || !int.TryParse(parts[1], out to) || from >= to) return parts;
            var output = new string[to - from + 1];
            for (int i = from; i <= to; i++) output[i - from] = i.ToString();
            return output;
        }
    }

    internal static class StylingExtensions
    {
        /// <summary>Puts the styling back to its defaults when asked; false keeps it as it stands.</summary>
        public static void SetDefaultStyle(this Styling styling, bool reset) { if (reset) styling.SetDefaults(); }
    }
}
