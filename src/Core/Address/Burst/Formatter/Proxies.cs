// Obfuscator helpers the formatter calls: each member forwards to the framework or to an existing
// member, worked out from the call site and its parallel line in the 002 copy.
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Address.Burst.Formatter
{
    internal static class ChunkText { public static string GetText(AddressChunk chunk) => chunk.Value; }
    internal static class RuleEvaluator { public static int Evaluate(IUKAddressRefomattable address, string building, string subBuilding, string buildingNumber) => address.GetPremiseElemetRule(building, subBuilding, buildingNumber); }
    internal static class PremiseSource { public static string GetRule(IUKAddressRefomattable address) => address.Flat; }
    internal static class BuildingSource { public static string GetRule(IUKAddressRefomattable address) => address.Building; }
    internal static class ThroughfareSource { public static string GetRule(IUKAddressRefomattable address) => address.BuildingNumber; }
    internal static class StringChecks { public static bool IsEmpty(string text) => string.IsNullOrEmpty(text); }
    internal static class MessageFormatter2 { public static string FormatMessage(string text, string detail) => string.Concat(text, detail); }
    internal static class StringBuilderExtensions { public static void TrimEnd(ref StringBuilder builder, string chars) => Case.TrimRightChars(ref builder, chars); }
    internal static class CommonDictionaryCache
    {
        /// <summary>
        /// The split tokens of the organisation dictionary with the join tokens that restore them.
        /// </summary>
        public static IEnumerable<UKSplitJoinLineInformation> GetReversedDictionaryResource(DictionaryType type) => UKSplitJoinLineInformation.JoinItems;
    }

    internal static class FormatterExtensions
    {
        public static StringBuilder ToSBuilder(this string text) => new StringBuilder(text);
        public static bool SPChar(this char c) => char.IsPunctuation(c);

        /// <summary>
        /// A PAF record seen as an address whose parts can be reformatted.
        /// </summary>
        public static IUKAddressRefomattable ToIUKAddressRefomattable(this IFullAddress address) => new UkAddressFormatter(address);

        public static string AddressTops(this Formatter formatter, bool topOnly) => formatter.Reformatted(topOnly);
    }
}
