// Helpers that FullAddress, LiteAddress and the address files call and that no part holds: the texts
// behind an address record's ids (through the PAF lookups that Resources.Static loads), the packing of
// those ids, the data paths and the clean-up and index keys of the address texts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;

namespace SydaVan.Core.PAF.Indexes
{
    /// <summary>The texts of an address record: its ids resolved through the PAF lookups.</summary>
    public class AddressStrings
    {
        public AddressStrings(string outcode, string incode) { Outcode = outcode; Incode = incode; }
        public string Outcode { get; }
        public string Incode { get; }
        public string SubBuildingName(int id) => Static.SubBuildingNameIDLUP?.Get(id);
        public string BuildingName(int id) => Static.BuildingNameIDLUP?.Get(id);
        public string Number(ushort number) => number.ToString();
        public string ThroughfareDescriptor(int id) => Static.TfareDescIDLUP?.Get(id);
        public string DependantThroughfare(int id) => Static.TfareIDLUP?.Get(id);
    }

    /// <summary>Unsigned numbers of a few bytes, low byte first, as the address records pack their ids.</summary>
    internal static class ByteOps
    {
        public static uint GetUInt(byte[] bytes, int offset, int length)
        {
            uint value = 0;
            for (int i = length - 1; i >= 0; i--) value = (value << 8) | bytes[offset + i];
            return value;
        }
        public static byte[] GetBytes(uint value, int length)
        {
            var bytes = new byte[length];
            for (int i = 0; i < length; i++) { bytes[i] = (byte)(value & 0xFF); value >>= 8; }
            return bytes;
        }
    }

    /// <summary>The files of the PAF data folder (NewAddress).</summary>
    internal static class NamesAndPaths
    {
        public static string DataPath(string name) => System.IO.Path.Combine(Tools.RomCollection.DatabasePath ?? string.Empty, name);
    }

    internal static class Log
    {
        public static void Info(string message) => NLog.LogManager.GetCurrentClassLogger().Info(message);
    }

    /// <summary>The clean-up of LiteAddress's field texts.</summary>
    internal static class ParseString
    {
        public static string Clean(string value) => SQLLite.StructuredSetBase<object>.Clean(value);
    }

    /// <summary>The PO box number of an address, read from the PO box lookup.</summary>
    internal static class PAFRecordOI
    {
        public static string FormatPOBoxNumber(POBoxIDLUP lookup, int id) => id == 0 || lookup == null ? null : lookup.Get(id);
    }

    internal static class PAFUtilities
    {
        /// <summary>One field of the record's text form, followed by its separator.</summary>
        public static string InnerLargeUDPRecordFormat(FullAddress address, string value) => string.IsNullOrEmpty(value) ? string.Empty : value.Trim() + ", ";
    }

    /// <summary>The PAF cache of town localities and of the county and street intervals that aliases read.</summary>
    internal class PAFCache
    {
        public static PAFCache Instance { get; set; }
        public SydaVan.Core.Indexes.MemorySingleIndex<int, string> TownLOC { get; } = new SydaVan.Core.Indexes.MemorySingleIndex<int, string>();
        public SydaVan.Core.Indexes.MemorySingleIndex<string, string> TownPNRREQ { get; } = new SydaVan.Core.Indexes.MemorySingleIndex<string, string>();
        public Intervals County { get; } = new Intervals();
        public Intervals Tfare { get; } = new Intervals();
        internal class Intervals : List<Interval>
        {
            public IEnumerable<Interval> GetIntervals(int from, int to) => this.Where(i => i.Start <= to && i.End >= from);
        }
    }

    internal static class GeneralConstants
    {
        public const string NOT_FOUND = null;
    }

    internal static class TextExtensions
    {
        public static string Unspace(this string text) => text == null ? null : text.Replace(" ", string.Empty);
        public static string Unspace(this lstring text) => text == null ? null : text.ToString().Replace(" ", string.Empty);
    }

    internal static class IndexKeys
    {
        /// <summary>A building name as the indexes key it: upper case, punctuation dropped, single spaces.</summary>
        public static string NormaliseBuilding(string name)
        {
            if (name == null) return null;
            var sb = new StringBuilder(name.Length);
            foreach (char c in name.ToUpperInvariant())
                if (char.IsLetterOrDigit(c) || c == ' ') sb.Append(c);
            return string.Join(" ", sb.ToString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
