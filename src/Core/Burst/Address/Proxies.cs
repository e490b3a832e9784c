// Helpers the Address folders call: parsing text into an address paragraph, the casing extensions
// that take the word's country, and the element an address word makes.
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address
{
    internal static class AddressParser
    {
        /// <summary>
        /// Splits the text into address lines and words, marks the hazards and picks the country.
        /// </summary>
        public static Paragraph ParseParagraph(string text, string lineSplit, Set split, Set keep, Set attached, Set secondarySplit, Country defaultCountry)
        {
            Paragraph paragraph = new Paragraph(text, lineSplit, secondarySplit, split, keep, attached, defaultCountry);
            paragraph.CountHazardousSentences();
            paragraph.ResolveCountrySelection();
            return paragraph;
        }
    }

    internal static class AddressStringExtensions
    {
        public static string Capitalise(this string text, CountryItem country) => text.AddressCase();
        public static string Title(this string text, CountryItem country) => text.AddressCase();
        public static string TitleGeographic(this string text, CountryItem country) => text.AddressCase();
        public static string TitleEntityName(this string text, CountryItem country) => text.CompanyCase();
    }
}

namespace SydaVan.Core.Burst.Address.Components
{
    /// <summary>
    /// The element an address word makes, with the hazard it carries.
    /// </summary>
    public class Word : Element
    {
        public HazardItem Hazard { get; }

        public Word(string baseValue, string naturalValue, int startPos, HazardItem hazard, char patternType, DictionaryDBItem matchedResource, int elementType)
            : base(baseValue, naturalValue, startPos, patternType, patternType, matchedResource, elementType)
        {
            Hazard = hazard;
        }
    }
}
