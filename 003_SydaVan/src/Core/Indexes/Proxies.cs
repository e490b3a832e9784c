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
