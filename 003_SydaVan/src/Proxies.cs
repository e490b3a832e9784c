using System.Data.SQLite;

/// <summary>
/// Members that the top-level files of 003 call on other classes.
/// </summary>
// The dictionary lookups of NameWordLookups: each forwards to the sentence that holds the word.
internal static class WordKeyResolver { public static SydaVan.Core.Burst.Base.Sentence Resolve(SydaVan.Core.Burst.Base.Word word) => word.Sentence; }
internal static class DictionaryLookup2
{
    public static int Lookup(SydaVan.Core.Burst.Base.Sentence sentence, SydaVan.Core.Burst.Base.Word word, SydaVan.Core.Burst.Resources.ResourceDictionary dictionary, ref SydaVan.Core.Burst.Resources.DictionaryDBItem item) =>
        sentence.GetMatch(word, dictionary, ref item, null, SydaVan.Core.Burst.Base.Functions.DoNothing);
}
internal static class ExtendedDictionaryLookup
{
    public static int Lookup(SydaVan.Core.Burst.Base.Sentence sentence, SydaVan.Core.Burst.Base.Word word, SydaVan.Core.Burst.Resources.ResourceDictionary dictionary, ref SydaVan.Core.Burst.Resources.DictionaryDBItem item, SydaVan.Core.Burst.Resources.Set exclude) =>
        sentence.GetMatch(word, dictionary, ref item, exclude, SydaVan.Core.Burst.Base.Functions.DoNothing);
}
internal static class MatchLookup
{
    public static int Lookup(SydaVan.Core.Burst.Base.Sentence sentence, SydaVan.Core.Burst.Base.Word word, SydaVan.Core.Burst.Resources.ResourceDictionary dictionary, ref SydaVan.Core.Burst.Resources.DictionaryDBItem item, SydaVan.Core.Burst.Resources.Set exclude, SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess preProcess, bool flexMode) =>
        sentence.GetMatch(word, dictionary, ref item, exclude, preProcess, 0, flexMode);
}
internal static class DictionaryWriter
{
    public static void Write(SydaVan.Core.Burst.Base.Sentence sentence, SydaVan.Core.Burst.Base.Word word, SydaVan.Core.Burst.Resources.DictionaryType type, SydaVan.Core.Burst.Resources.DictionaryDBItem item, int length) =>
        sentence.ApplyDictionaryEntry(word, type, item, length);
}
internal static class ForenameLookup
{
    public static void Write(SydaVan.Core.Burst.Base.Sentence sentence, SydaVan.Core.Burst.Base.Word word, SydaVan.Core.Burst.Resources.DictionaryType type, SydaVan.Core.Burst.Resources.DictionaryDBItem item, int length, bool flexMode) =>
        sentence.MarkDictionaryMatches(word, type, item, length, flexMode);
}
internal static class SearchCriteriaFactory { public static SydaVan.Core.Burst.Resources.ResourceDictionary Create() => SydaVan.Core.Burst.Name.Resources.And; }
internal static class CriteriaFactory { public static SydaVan.Core.Burst.Resources.ResourceDictionary Create() => SydaVan.Core.Burst.Name.Resources.Title; }
internal static class ResourceFactory { public static SydaVan.Core.Burst.Resources.ResourceDictionary Create() => SydaVan.Core.Burst.Name.Resources.Preposition; }
internal static class MatchProcessFactory { public static SydaVan.Core.Burst.Resources.ResourceDictionary Create() => SydaVan.Core.Burst.Name.Resources.Forename; }
internal static class ResourceQueryFactory { public static SydaVan.Core.Burst.Resources.ResourceDictionary Create() => SydaVan.Core.Burst.Name.Resources.Surname; }
internal static class TerritoryCriteriaFactory { public static SydaVan.Core.Burst.Resources.ResourceDictionary Create() => SydaVan.Core.Burst.Name.Resources.Terrirory; }
internal static class ContentiousCriteriaFactory { public static SydaVan.Core.Burst.Resources.ResourceDictionary Create() => SydaVan.Core.Burst.Name.Resources.Contentious; }
internal static class ContextProvider { public static SydaVan.Core.Burst.Resources.Set GetContext() => SydaVan.Core.Burst.Name.Resources.RemovePunctuations; }
internal static class ContextFactory { public static SydaVan.Core.Burst.Resources.Set Create() => SydaVan.Core.Burst.Name.Resources.Punctuations; }
