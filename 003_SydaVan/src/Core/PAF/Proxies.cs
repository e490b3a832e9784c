// Forwarders for the obfuscator's helper classes that the PAF classes (BurstBase, BurstFull, DPSFinder,
// BuildingInfo, CompanyInfo …) call, and the UK burst's element reads under the names they use.
using System;
using System.Text;
using System.Text.RegularExpressions;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Addresses
{
    internal static class Fields
    {
        public static string FormatName(BurstBase b, bool clean) { return b.SubBuildingName(clean); }
    }
}

namespace SydaVan.Core.PAF
{
    /// <summary>The UK burst's elements as the PAF classes read them.</summary>
    internal static class UKCountryElements
    {
        public static string GetRaw(this UKCountry country, UKCountry.UKElement element, Styling style, bool whole, int position, bool noSplit) => country.GetElementData(element, style, whole, position, noSplit);
        public static string Product(this UKCountry country, UKCountry.UKElement element, Styling style, bool whole = true, int position = -1, bool noSplit = false) => country.GetElementData(element, style, whole, position, noSplit);
        public static string GetIdentifier(this UKCountry country, UKCountry.UKSubElement element, Styling style) => country.GetElementData(element, style);
        public static string Product(this UKCountry country, UKCountry.UKSubElement element, Styling style) => country.GetElementData(element, style);
        /// <summary>Readies a paragraph made for this country, as the burst does after making it.</summary>
        public static void SetParagraph(this UKCountry country, Paragraph paragraph)
        {
            paragraph.CountHazardousSentences();
            paragraph.ResolveCountrySelection();
        }
        public static void Burst(this UKCountry country, Paragraph paragraph, bool assumeClean) => country.FindDBMatches(paragraph, null, assumeClean);
    }

    /// <summary>Building numbers and ranges as PAF writes them ("10", "10A", "10-14").</summary>
    internal static class BuildingNumbers
    {
        static readonly Regex Run = new Regex(@"(\d+)\s*[-/]\s*(\d+)");
        static readonly Regex Number = new Regex(@"\d+");

        public static int? GetBuildingNumber(string text)
        {
            var m = Number.Match(text ?? "");
            return m.Success ? int.Parse(m.Value) : (int?)null;
        }

        /// <summary>True when the number of one text falls within the range of the other.</summary>
        public static bool ContainsNumberRun(string a, string b, bool raw)
        {
            return InRun(a, b) || InRun(b, a);
        }

        static bool InRun(string range, string number)
        {
            var m = Run.Match(range ?? "");
            int? n = GetBuildingNumber(number);
            if (!m.Success || !n.HasValue || Run.IsMatch(number ?? "")) return false;
            int from = int.Parse(m.Groups[1].Value), to = int.Parse(m.Groups[2].Value);
            return n.Value >= Math.Min(from, to) && n.Value <= Math.Max(from, to);
        }

        /// <summary>One line of the address parts given, in PAF order.</summary>
        public static string Compose(string organisation, string buildingNumber, string buildingName, string subBuildingName, string tfare, string tfareDescriptor,
            string dependantTfare, string dependantTfareDescriptor, string locality, string postTown, string outcode, string incode, bool oneLine)
        {
            var sb = new StringBuilder();
            foreach (string part in new[] { organisation, subBuildingName, buildingName, (buildingNumber + " " + tfare).Trim(), tfareDescriptor, dependantTfare, dependantTfareDescriptor, locality, postTown, (outcode + " " + incode).Trim() })
                if (!string.IsNullOrWhiteSpace(part)) sb.Append(sb.Length > 0 ? (oneLine ? ", " : Environment.NewLine) : "").Append(part.Trim());
            return sb.ToString();
        }
    }

    internal static class StringChecks
    {
        public static bool qno(string text) => string.IsNullOrEmpty(text);
        public static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);
        public static bool IsEmpty(string text) => string.IsNullOrEmpty(text);
    }

    // CompanyInfo: the organisation and department of a text, read by a burst of their own.
    internal static class SingletonHolder079 { public static string aamj(FullAddress a) => a.OrganisationName; }
    internal static class SingletonHolder080 { public static string aaml(FullAddress a) => a.DepartmentName; }
    internal static class SelfHolder400 { public static UKCountry wtu() => new UKCountry(); }
    internal static class SelfHolder412 { public static SydaVan.Core.Burst.Resources.Set wus() => SydaVan.Core.Burst.Address.Resources.SecondarySplit; }
    internal static class SelfHolder413 { public static SydaVan.Core.Burst.Resources.Set wuu() => SydaVan.Core.Burst.Address.Resources.Split; }
    internal static class SelfHolder414 { public static SydaVan.Core.Burst.Resources.Set wuw() => SydaVan.Core.Burst.Address.Resources.SplitKeep; }
    internal static class SelfHolder415 { public static SydaVan.Core.Burst.Resources.Set wuy() => SydaVan.Core.Burst.Address.Resources.SplitAttached; }
    internal static class SelfHolder416
    {
        public static Paragraph wva(string text, string lineSplit, SydaVan.Core.Burst.Resources.Set secondary, SydaVan.Core.Burst.Resources.Set split, SydaVan.Core.Burst.Resources.Set keep, SydaVan.Core.Burst.Resources.Set attached, UKCountry country)
            => new Paragraph(text, lineSplit, secondary, split, keep, attached, country);
    }
    internal static class SingletonHolder086 { public static void aamx(UKCountry c, Paragraph p) => c.SetParagraph(p); }
    internal static class StaticHolder422 { public static void zux(UKCountry c, Paragraph p, bool assumeClean) => c.Burst(p, assumeClean); }
    internal static class StaticHolder257 { public static string zif(UKCountry c, UKCountry.UKElement e, Styling s, bool whole, int position, bool noSplit) => c.GetElementData(e, s, whole, position, noSplit); }

    // ReturnAddress: what the incoming address adds back to the PAF one.
    internal static class CountyExtractor { public static string aeyc(ReturnAddress a) => a.County; }
    internal static class HouseNameExtractor { public static string aeye(ReturnAddress a) => a.HouseName; }
    internal static class InstanceHolder076 { public static int ubm(string s) => s.Length; }
    internal static class SingletonHolder175 { public static bool aatt(ref Settings s) => s.AddBackCounties; }
    internal static class SingletonHolder176 { public static bool aatv(ref Settings s) => s.RetainHouseNames; }
    internal static class SingletonHolder323 { public static BurstBase abfd(BurstBase b) => b; }
    internal static class CountyFormatter { public static string aeyg(BurstBase b) => b.m_county; }
    internal static class StaticHolder256 { public static string zid(BurstBase b) => b.m_buildingNameWhole; }
    internal static class StaticHolder485 { public static SydaVan.Core.PAF.Score.IAddressScorer zzt(FullAddress a) => a.Score; }
}
