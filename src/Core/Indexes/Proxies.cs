using System;

namespace SydaVan.Core.Indexes
{
    // Forwarders for the calls in the memory indexes, each to the call it stands for.

    internal static class DebugLogger
    {
        public static void Write(string message) => Console.WriteLine(message);
        public static void qlo(string message) => Console.WriteLine(message);
    }

    internal static class MessageBuilder
    {
        public static string Concat(string a, string b, string c) => string.Concat(a, b, c);
    }

    internal static class DbItemIndexer
    {
        public static string ToText(ref int i) => i.ToString();
    }

    internal static class SplashCloser
    {
        public static void Close(ISplash splash) => splash.Update();
        public static void ufb(ISplash splash) => splash.Update();
    }
}

namespace SydaVan.Core.Indexes.SQLLite
{
    using SydaVan.Core.Indexes.Compression;

    // Forwarders for the packed values of IndexBase: text packed into 6-bit (values) or
    // 4-bit (id lists) codes by CompressedString.

    internal static class ByteArrayExtractor
    {
        public static byte[] Extract(string text, int bits) => new CompressedString(text, bits).CompressedValues;
    }

    internal static class ByteArrayConverter
    {
        public static byte[] Convert(byte[] bytes) => bytes;
    }

    internal static class ByteArrayUnpacker
    {
        public static CompressedString Unpack(byte[] bytes, int bits) => new CompressedString(bytes, bits);
    }

    internal static class UnpackedTextConverter
    {
        public static string Convert(CompressedString packed) => packed.String;
    }
}
