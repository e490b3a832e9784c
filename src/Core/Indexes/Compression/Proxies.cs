using System.Text;

namespace SydaVan.Core.Indexes.Compression
{
    // Forwarders for the calls in lstring, each to the framework call it stands for.

    internal static class EncodingProvider
    {
        /// <summary>The encoding of the string as .NET holds it.</summary>
        public static Encoding swi() => Encoding.Unicode;
    }

    internal static class CompressionOptions
    {
        /// <summary>The one-byte-per-character encoding the bytes are kept in.</summary>
        public static Encoding uuz() => Encoding.UTF8;
    }

    internal static class BufferPoolProvider
    {
        public static Encoding uqz() => Encoding.UTF8;
    }

    internal static class StringEncoder
    {
        public static byte[] swk(Encoding encoding, string s) => encoding.GetBytes(s);
    }

    internal static class ByteCompressor
    {
        public static byte[] ufl(Encoding from, Encoding to, byte[] bytes) => Encoding.Convert(from, to, bytes);
    }

    internal static class ByteDecoder
    {
        public static string sww(Encoding encoding, byte[] bytes) => encoding.GetString(bytes);
    }

    internal static class BuilderText
    {
        public static string qsw(object o) => o?.ToString();
    }

    internal static class CompressedStringFactory
    {
        public static lstring uvb(string s) => new lstring(s);
    }

    internal static class CompressedStringComparer
    {
        public static bool uvd(lstring x, lstring y) => string.Equals(x?.ToString(), y?.ToString());
    }

    internal static class CompressedStringHasher
    {
        public static int uvf(lstring obj) => obj.GetHashCode();
    }
}
