using System.Text.RegularExpressions;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.PAF.Import
{
    // Forwarders for the calls in the import's burst of a Royal Mail address, each to the member it stands for.

    /// <summary>One address text from its PAF parts, the form the UK burst reads.</summary>
    internal static class Format
    {
        public static string AM2PAC(string organisationName, string buildingNumber, string buildingName, string subBuildingName, string tfareName, string tfareDesc,
            string dependantTFareName, string dependantTFareDesc, string postTown, string poBoxNumber, string outcode, string incode, bool topOnly) =>
            Functions.CompileAddress(organisationName, buildingNumber, buildingName, subBuildingName, tfareName, tfareDesc, dependantTFareName, dependantTFareDesc, postTown, poBoxNumber, outcode, incode, topOnly);
    }

    /// <summary>A key text of the interim table: upper case, single spaces, no outer spaces.</summary>
    internal static class sqlp
    {
        public static string Q(string text) => text == null ? null : Regex.Replace(text.Trim().ToUpperInvariant(), @"\s+", " ");
    }

    /// <summary>A key text kept to letters, digits and spaces.</summary>
    internal static class pr
    {
        public static string AN(string text) => text == null ? null : Regex.Replace(text, @"[^\p{L}\p{N} ]", string.Empty).Trim();
    }

    /// <summary>A sub element (thoroughfare descriptor …) of a burst UK address.</summary>
    internal static class GU
    {
        public static string SEle(UKCountry country, UKCountry.UKSubElement element, Styling style) => country.GetElementData(element, style);
    }

    /// <summary>The packed form of an index text: codes of the given width (4: digits and separators, 6: letters).</summary>
    internal static class ByteArray
    {
        public static SydaVan.Core.Indexes.Compression.CompressedString ShiftBytesRight(string text, int bits) => new SydaVan.Core.Indexes.Compression.CompressedString(text ?? string.Empty, bits);
        public static byte[] ToByteArray(SydaVan.Core.Indexes.Compression.CompressedString packed) => packed.CompressedValues;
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
