// Helpers the Burst folders share: a null-safe trim, the punctuation set, the exception a failed
// word cast throws, lookups in the resource dictionaries and a two-ended trim of a StringBuilder.
using System;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst
{
    internal static class NullSafeText
    {
        public static string Trim(string text) => text == null ? null : text.Trim();
    }

    internal static class Character
    {
        /// <summary>
        /// The printable ASCII characters the framework classes as punctuation.
        /// </summary>
        public static readonly Set Punctuation = new Set(new string(Enumerable.Range(32, 95).Select(i => (char)i).Where(char.IsPunctuation).ToArray()));
    }
    internal static class BavUtils
    {
        public class BavException : Exception { public BavException(string message, Exception inner) : base(message, inner) { } }
    }

    internal static class ResourceDictionaryLookup
    {
        /// <summary>
        /// A dotted name (".com", "example.co.uk") looked up label by label, as the dictionary
        /// stores entries split on their dots.
        /// </summary>
        public static WordMatch FindMatch(ResourceDictionary dictionary, string key)
        {
            DictionaryDBItem item = dictionary.GetItem(key.Replace('.', ' '));
            return item == null ? null : new WordMatch(key, item, dictionary.DictionaryType);
        }
        public static bool ExactDictionaryItemExists(DictionaryType type, string key) => Dictionary(type).Contains(key);
        public static WordMatch GetItem(DictionaryType type, string key) => Dictionary(type)[key];

        private static ResourceDictionary Dictionary(DictionaryType type)
        {
            switch (type)
            {
                case DictionaryType.Title: return Name.Resources.Title;
                case DictionaryType.Affix: return Name.Resources.Affix;
                case DictionaryType.Forename: return Name.Resources.Forename;
                case DictionaryType.Surname: return Name.Resources.Surname;
                default: throw new ArgumentException(type.ToString());
            }
        }
    }

    internal static class StringBuilderExtensions
    {
        /// <summary>
        /// Removes the given characters from both ends.
        /// </summary>
        public static void Trim(ref StringBuilder builder, string chars)
        {
            Case.TrimRightChars(ref builder, chars);
            int start = 0;
            while (start < builder.Length && chars.IndexOf(builder[start]) >= 0)
                start++;
            builder.Remove(0, start);
        }
    }
}
