// Helpers that the PAF classes (BurstBase, BurstFull, BuildingInfo, DPSFinder, TopInfo …) call: building numbers,
// the burst's texts, key sets and fields, and the folders the PAF data is read from.
using System;
using System.Text;
using System.Text.RegularExpressions;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;

namespace SydaVan.Core.PAF
{
    /// <summary>What the burst does with a paragraph made for the UK country.</summary>
    internal static class UKCountryParagraphs
    {
        /// <summary>Readies a paragraph made for this country, as the burst does after making it.</summary>
        public static void SetParagraph(this UKCountry country, Paragraph paragraph)
        {
            paragraph.CountHazardousSentences();
            paragraph.ResolveCountrySelection();
        }
    }

    /// <summary>Building numbers and ranges as PAF writes them ("10", "10A", "10-14").</summary>
    internal static class BuildingNumbers
    {
        internal struct Parts { public int Value, RangeFrom, RangeTo; }

        public static Parts GetParts(string number, string range)
        {
            var m = Run.Match(range ?? number ?? "");
            int value = GetBuildingNumber(number) ?? 0;
            return m.Success ? new Parts { Value = value, RangeFrom = int.Parse(m.Groups[1].Value), RangeTo = int.Parse(m.Groups[2].Value) } : new Parts { Value = value, RangeFrom = value, RangeTo = value };
        }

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
    }

    internal static class SeparatorStripper { public static string Strip(string text, char[] separators) => text == null ? null : string.Concat(text.Where(c => Array.IndexOf(separators ?? new char[0], c) < 0 && c != '%')); }

    // BurstBase: the incoming address's texts and the key sets of its lookups.
    internal static class PAFStrings
    {
        public static string MakeMatchable(this string text) => text == null ? null : text.Trim().ToUpperInvariant();
        public static string ToTitleCase(this string text) => text == null ? null : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
        public static string StripPunct(this string text) => text == null ? null : string.Concat(text.Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)));
        public static string RemovePostbox(this string text) => text == null ? null : Regex.Replace(text, @"\bP\.?\s*O\.?\s*BOX\s*\w+", string.Empty, RegexOptions.IgnoreCase).Trim();
        /// <summary>The text with every character of the set replaced by the given text.</summary>
        public static string Replace(this string text, SydaVan.Core.Burst.Resources.Set set, string with)
        {
            if (text == null || set == null) return text;
            var sb = new StringBuilder(text.Length);
            foreach (char c in text) { if (set.Contains(c)) sb.Append(with); else sb.Append(c); }
            return sb.ToString();
        }
        public static bool IncodeMatch(this MatchableAddress address, string incode) => !string.IsNullOrEmpty(incode) && string.Equals(address.Incode, incode, StringComparison.OrdinalIgnoreCase);
    }
    internal static class PostcodeText
    {
        public static string TrimToUpper(string postcode) => postcode == null ? null : postcode.Trim().ToUpperInvariant();
    }
    internal static class FieldValueSplitter
    {
        public static string[] Split(string text, char[] separators, string[] exclude) => (text ?? string.Empty).Split(separators ?? new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
    }
    internal static class StrMan
    {
        public static bool AreEqual(string a, string b) => string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.OrdinalIgnoreCase);
    }
    internal static class NameEqualityChecker
    {
        public static bool Check(string town, string originalTown) => !string.IsNullOrEmpty(originalTown) && !string.Equals(town, originalTown, StringComparison.OrdinalIgnoreCase);
        public static bool Differ(string a, string b) => !string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.OrdinalIgnoreCase);
    }
    internal static class TextEnds { public static char LastChar(string text) => string.IsNullOrEmpty(text) ? '\0' : text[text.Length - 1]; }
    internal static class StringJoiner { public static string Join(string separator, string[] parts) => string.Join(separator, parts.Where(p => !string.IsNullOrEmpty(p))); }
    internal static class NullSafeText
    {
        public static string Trim(string number) => number == null ? null : number.Trim();
        public static string ToText(object value) => value == null ? null : value.ToString();
    }
    internal static class StringExtensions
    {
        /// <summary>Orders two premises texts by their numbers first, then as text.</summary>
        public static int CompareNumber(string a, string b)
        {
            int? x = BuildingNumbers.GetBuildingNumber(a), y = BuildingNumbers.GetBuildingNumber(b);
            if (x.HasValue && y.HasValue && x.Value != y.Value) return x.Value.CompareTo(y.Value);
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
    internal static class KeySetCounter
    {
        public static int Count(IStructuredSet set) => set == null ? 0 : set.Count;
    }
    internal static class StructuredSets { public static IStructuredSet Union(IStructuredSet a, IStructuredSet b) => b == null ? a : a.Union(b); }
    internal static class NanoStopwatchLogger { public static void Log(SydaVan.Core.Debugging.NanoStopwatch sw, string text) { if (sw != null) sw.Lap(text); } }

    internal static class StructuredSetText { public static string ToText(IStructuredSet set) => set == null ? string.Empty : set.ToString(); }
    internal static class DatabaseSettingsCheck { public static bool IsValidDatabase(DBSettings settings) => settings != null; }

    // The addresses a burst gathers, read from the address store.
    internal static class StructSet { public static IAddressItem[] GetArray(IAddress store, IStructuredSet ids, string outcode, string incode) => store == null || ids == null ? new IAddressItem[0] : store.Get(ids, outcode, incode); }
    internal static class AddressHelper
    {
        public static void AddScore(LDictionary<int, FullAddress> addresses, int id)
        {
            if (addresses.ContainsKey(id) || Static.PAFAddress == null) return;
            IAddressItem[] items = Static.PAFAddress.Get(new OrderedSet(new[] { id }));
            if (items.Length > 0) addresses.Add(id, new FullAddress(items[0]));
        }
    }

    // The scored fields of a burst.
    internal static class FieldListExtensions
    {
        /// <summary>Adds a field for a non-empty value and returns it; an empty value adds nothing.</summary>
        public static IField AddField(this List<IField> fields, BurstBase owner, FieldCategory category, FieldType type, string value)
        {
            if (string.IsNullOrEmpty(value)) return null;
            IField field = new Field(category, type, value);
            fields.Add(field);
            return field;
        }
    }

    internal class AddressTypeMismatchException : Exception
    {
        public AddressTypeMismatchException(string message, Type type, SydaVan.Core.Burst.Address.Burst burst) : base(message) { }
    }
    internal class BurstFormatException : Exception
    {
        public BurstFormatException(string message, SydaVan.Core.Burst.Address.Burst burst) : base(message) { }
    }

    // BurstFull: the cleaned parameters of an incoming address, and what is kept of the best match.
    internal static class ParameterStrings
    {
        public static string DefaultIfNullOrWhiteSpace(this string text) => string.IsNullOrWhiteSpace(text) ? null : text.Trim();
        /// <summary>Roman numerals (a word of I, V, X, L only) in upper case, the rest as given.</summary>
        public static string CapitaliseRomanNumeral(this string text) => text == null ? null : Regex.Replace(text, @"\b[IVXLivxl]+\b", m => m.Value.ToUpperInvariant());
    }
    internal static class RetDADataFull
    {
        public static string GetLastKnownFromAddress(FullAddress address) => address == null ? null : address.ToString();
        public static int Count(List<FullAddress> addresses) => addresses == null ? 0 : addresses.Count;
    }

    /// <summary>A UK postcode's outcode and incode are well formed.</summary>
    internal static class Postcode
    {
        static readonly Regex Outcode = new Regex(@"^[A-Z]{1,2}[0-9][A-Z0-9]?$", RegexOptions.IgnoreCase);
        static readonly Regex Incode = new Regex(@"^[0-9][A-Z]{2}$", RegexOptions.IgnoreCase);
        public static bool IsValid(string outcode, string incode) => outcode != null && incode != null && Outcode.IsMatch(outcode.Trim()) && Incode.IsMatch(incode.Trim());
    }

    /// <summary>The folders the PAF and burst data are read from and worked in.</summary>
    internal static class SBSSettings
    {
        public static string DataPath { get; set; }
        public static string KeyPath { get; set; }
        public static string WorkPath { get; set; }
    }

    /// <summary>The splash window that loading reports to, when the program shows one.</summary>
    internal static class SmallStatic { public static SydaVan.Core.PAF.Resources.ISplash1 Splash { get; set; } }

    /// <summary>Where the PAF data files are: the folder the PAF database path names.</summary>
    internal static class Tools
    {
        internal static class RomCollection
        {
            public static string DatabasePath
            {
                get
                {
                    string path = Database.GetPath();
                    return string.IsNullOrEmpty(path) || System.IO.Directory.Exists(path) ? path : System.IO.Path.GetDirectoryName(path);
                }
            }
        }
    }

    internal static class PAFBase
    {
        internal static class Strings
        {
            public const string DataSource = "Data Source=";
            public const string OutOfBoundsFormat = "{0} does not fit in {1} bytes.";
        }
    }
}
