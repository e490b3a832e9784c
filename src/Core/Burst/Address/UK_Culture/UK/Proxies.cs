// Helpers the UK culture calls: the dictionary matchers (one marks the words it matches, one gives
// the match length), the pattern setter, the building symbol, the UK burst exception and style, and
// a trailing-character trim.
using System;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    // The sentence matcher the UK tests run a word through. It marks the words it matches.
    internal static class TokenExtractor
    {
        internal static int MarkMatches(Base.Word word, ResourceDictionary dictionary, Set exclude, Base.Sentence.GetMatchPreProcess preProcess, bool flexMode)
        {
            DictionaryDBItem item = null;
            int length = word.Sentence.GetMatch(word, dictionary, ref item, exclude, preProcess, 0, flexMode);
            if (length > 0)
                word.Sentence.ApplyDictionaryEntry(word, dictionary.DictionaryType, item, length);
            return length;
        }
    }
    internal static class DictionaryMatching
    {
        public static int GetMatchLength(string text, Base.Word word, ResourceDictionary dictionary)
        {
            DictionaryDBItem item = null;
            return word.Sentence.GetMatch(word, dictionary, ref item, null, Base.Functions.DoNothing);
        }
    }
    internal static class PatternAdder
    {
        public static void Add(ref Base.Word word, DictionaryType type)
        {
            Word addressWord = (Word)word;
            Country.AddWordStatus(ref addressWord, type);
            word = addressWord;
        }
    }

    internal static class FormattingConsts { public const char BUILDING_SYMBOL = '¦'; }

    /// <summary>
    /// A UK burst function asked of an address it does not apply to (a PAF record).
    /// </summary>
    public class NotSpecifiedException : Exception
    {
        public NotSpecifiedException(string message) : base(message) { }
    }

    /// <summary>
    /// The address styling the UK country prints its elements with.
    /// </summary>
    public class UKStyle : Styling
    {
        public UKStyle(bool setDefaults) : base(setDefaults) { }
    }

    internal static class UKStringExtensions
    {
        public static void RemoveLast(this StringBuilder builder, char c)
        {
            if (builder.Length > 0 && builder[builder.Length - 1] == c)
                builder.Length--;
        }
    }
}
