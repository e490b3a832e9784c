// Helpers that AliasScore calls: distances from LevenshteinDistance, sentences of the address burst, and
// the check that two names are one company.
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Matching.Score
{
    internal static class DistanceExtensions
    {
        public static int ExactDistance(this string a, string b) => LevenshteinDistance.Assess(a, b);
        public static int CustomDistance(this string a, string b, int distance) => a.GetScorePercentage(b, distance);
        public static Sentence ToSentence(this string s, Styling style) => new Sentence(s, Burst.Address.Resources.Split, Burst.Address.Resources.SplitKeep, Burst.Address.Resources.SplitAttached);
        public static void MatchStacks(this Sentence s, Sentence.MatchDelegate matchDelegate, DictionaryType type, char token) => s.MatchSingleDB(matchDelegate, type, token);
        public static void ClearStacks(this Sentence s) => s.ResetPatterns();
        // The alias matches are already on the words (MatchStacks); ToString(style) writes them out.
        public static void ApplyAliasStacks(this Sentence s, Styling style) { }
    }
    internal static class AddressUtilities
    {
        // The two names are one company written with and without its company words (Ltd, plc ...).
        public static bool CompanyIsCorporate(string a, string b, bool strict)
        {
            string ca = Core(a, out bool companyA), cb = Core(b, out bool companyB);
            return (companyA || companyB) && ca.Length > 0 && (strict ? companyA && companyB : true) && ca == cb;
        }
        private static string Core(string s, out bool company)
        {
            Sentence sen = s.ToSentence(Styling.Uppercase);
            sen.MatchStacks(new Sentence.MatchDelegate(Burst.Address.UK_Culture.UK.Match.Company), DictionaryType.UKCompanyInfomation, 'C');
            var sb = new System.Text.StringBuilder();
            company = false;
            foreach (Word w in sen)
            {
                if (w.PatternType == 'C') company = true;
                else sb.Append(w.Value.ToUpperInvariant());
            }
            return sb.ToString();
        }
    }
}
