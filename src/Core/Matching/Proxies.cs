// Helpers that the Matching classes call: a literal whole-text match, the parts of a postcode and the burst's
// elements in the styling that matching compares.
using System.Text.RegularExpressions;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using E = SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry.UKElement;

namespace SydaVan.Core.Matching
{
    /// <summary>
    /// Regex.Escape makes every metacharacter in a literal. The $ anchor also matches before a
    /// final newline, so a b ending in one trailing newline still matches.
    /// </summary>
    internal static class LiteralPattern
    {
        // A with its punctuation taken literally matches the whole of B.
        public static bool MatchesWhole(string a, string b, bool caseSensitive) => Regex.IsMatch(b, "^" + Regex.Escape(a) + "$", caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
    }
    internal static class UKOutcodeIncode
    {
        /// <summary>
        /// Spacing is optional and case is ignored. "ab12 3cd" and "AB123CD" both split into
        /// "AB12", "3" and "CD".
        /// </summary>
        static readonly Regex Postcode = new Regex(@"^\s*([A-Z]{1,2}[0-9][A-Z0-9]?)\s*([0-9])([A-Z]{2})\s*$", RegexOptions.IgnoreCase);
        // Splits a full postcode into its outcode, the incode's sector digit and its unit letters.
        public static bool SplitOutcodeIncode(string text, ref string outcode, ref string incode1, ref string incode2)
        {
            // A null text is treated as empty, so the method returns false instead of throwing.
            var m = Postcode.Match(text ?? "");
            // When there is no match, the ref arguments keep whatever values the caller passed in.
            if (!m.Success) return false;
            outcode = m.Groups[1].Value.ToUpperInvariant();
            incode1 = m.Groups[2].Value;
            incode2 = m.Groups[3].Value.ToUpperInvariant();
            return true;
        }
    }
    // The burst's elements in the cleansed upper-case styling that matching compares.
    internal static class UKCountryClean
    {
        static string Get(UKCountry uk, E e, bool whole = false, int pos = -1) => uk.GetElementData(e, Styling.Uppercase, whole, pos);
        /// <summary>
        /// Returns the text the whole element has beyond its name; for example, name "HIGH" and
        /// whole "HIGH STREET" give "STREET". The result is null when either part is empty or the
        /// whole does not start with the name. StartsWith here uses the current culture's
        /// comparison.
        /// </summary>
        static string Descriptor(UKCountry uk, E e, int pos)
        {
            string name = Get(uk, e, false, pos), whole = Get(uk, e, true, pos);
            return !string.IsNullOrEmpty(whole) && !string.IsNullOrEmpty(name) && whole.StartsWith(name) ? whole.Substring(name.Length).Trim() : null;
        }
        public static string CleanOrganisation(this UKCountry uk) => Get(uk, E.Company);
        public static string CleanDepartment(this UKCountry uk) => Get(uk, E.Department);
        public static string CleanFlat(this UKCountry uk) => Get(uk, E.Flat);
        public static string CleanFlatWhole(this UKCountry uk) => Get(uk, E.Flat, true);
        public static string CleanBlock(this UKCountry uk) => Get(uk, E.Block);
        public static string CleanBuildingNumber(this UKCountry uk) => Get(uk, E.House);
        public static string CleanBuildingName(this UKCountry uk) => Get(uk, E.Building);
        public static string CleanDescriptor(this UKCountry uk) => Descriptor(uk, E.Building, -1);
        public static string CleanBuildingNameWhole(this UKCountry uk) => Get(uk, E.Building, true);
        public static string CleanFirstThoroughfare(this UKCountry uk) => Get(uk, E.TFare, false, 0);
        public static string CleanFirstDescriptor(this UKCountry uk) => Descriptor(uk, E.TFare, 0);
        public static string CleanFirstThoroughfareWhole(this UKCountry uk) => Get(uk, E.TFare, true, 0);
        public static string CleanSecondThoroughfare(this UKCountry uk) => Get(uk, E.TFare, false, 1);
        public static string CleanSecondDescriptor(this UKCountry uk) => Descriptor(uk, E.TFare, 1);
        public static string CleanSecondThoroughfareWhole(this UKCountry uk) => Get(uk, E.TFare, true, 1);
        public static string CleanThirdThoroughfare(this UKCountry uk) => Get(uk, E.TFare, false, 2);
        public static string CleanThirdDescriptor(this UKCountry uk) => Descriptor(uk, E.TFare, 2);
        public static string CleanThirdThoroughfareWhole(this UKCountry uk) => Get(uk, E.TFare, true, 2);
        public static string CleanQThoroughfare(this UKCountry uk) => Get(uk, E.QualTFare);
        public static string CleanQDescriptor(this UKCountry uk) => Descriptor(uk, E.QualTFare, -1);
        public static string CleanQThoroughfareWhole(this UKCountry uk) => Get(uk, E.QualTFare, true);
        public static string CleanDependantLocality(this UKCountry uk) => Get(uk, E.DLocality);
        public static string CleanLevel2(this UKCountry uk) => Get(uk, E.DDLocality);
        public static string CleanPostTown(this UKCountry uk) => Get(uk, E.Town);
        public static string CleanOutcode(this UKCountry uk) => Get(uk, E.ZIP_Part1);
        public static string CleanIncode(this UKCountry uk) => Get(uk, E.ZIP_Part2);
        public static string CleanExtras(this UKCountry uk) => Get(uk, E.Extras);
        public static string CleanBottomExtras(this UKCountry uk) => Get(uk, E.BottomExtras);
    }
}
