using SydaVan.NorneNia.License;

/// <summary>
/// Members that the top-level files call on other classes.
/// </summary>
internal static class PermissionsExtensions
{
    /// <summary>
    /// No permissions, or permissions that carry no product key.
    /// </summary>
    public static bool IsEmpty(this Permissions permissions) => permissions == null || string.IsNullOrEmpty(permissions.ProductKey);
}

// Obfuscator helpers that AddressMatcher calls: list building on MatchableAddress fields and the
// element comparisons of Matching.Resources and Fuzzy.
internal static class SelfHolder364 { public static char wra(string s) => string.IsNullOrEmpty(s) ? '\0' : s[0]; }
internal static class StaticHolder321 { public static SydaVan.Core.Matching.Fuzzy.MatchType znd(System.Collections.Generic.List<SydaVan.Core.Matching.MatchableAddress.Field> a, System.Collections.Generic.List<SydaVan.Core.Matching.MatchableAddress.Field> b) => SydaVan.Core.Matching.Resources.ListMatch(a, b); }
internal static class StaticHolder334 { public static SydaVan.Core.Matching.Fuzzy.MatchType zod(System.Collections.Generic.List<SydaVan.Core.Matching.MatchableAddress.Field> a, System.Collections.Generic.List<SydaVan.Core.Matching.MatchableAddress.Field> b, SydaVan.Core.Burst.Address.Sentence.MatchDelegate d, bool noInits) => SydaVan.Core.Matching.Resources.CompoundListMatch(a, b, d, noInits); }
internal static class StaticHolder335 { public static SydaVan.Core.Matching.Fuzzy.MatchType zof(SydaVan.Core.Matching.Fuzzy.MatchType a, SydaVan.Core.Matching.Fuzzy.MatchType b) => SydaVan.Core.Matching.Fuzzy.Best(a, b); }
internal static class StaticHolder341 { public static SydaVan.Core.Matching.Fuzzy.MatchType zor(SydaVan.Core.Matching.Fuzzy.MatchType a, SydaVan.Core.Matching.Fuzzy.MatchType b, SydaVan.Core.Matching.Fuzzy.MatchType c) => SydaVan.Core.Matching.Fuzzy.Best(a, b, c); }
internal static class StaticHolder331 { public static SydaVan.Core.Matching.Fuzzy.MatchType znx(SydaVan.Core.Matching.MatchableAddress.Field a, SydaVan.Core.Matching.MatchableAddress.Field b, bool phonetics) => SydaVan.Core.Matching.Fuzzy.FuzzyMatch(a, b, phonetics); }
internal static class StaticHolder215 { public static SydaVan.Core.Matching.Fuzzy.MatchType zez(string a, string b, bool phonetics) => SydaVan.Core.Matching.Fuzzy.FuzzyMatch(a, b, phonetics); }
internal static class StaticHolder340 { public static void zop(SydaVan.Core.Matching.MatchableAddress a) => a.ParseDependantLocalities(); }
internal static class StaticHolder342 { public static System.Collections.Generic.List<SydaVan.Core.Matching.MatchableAddress.Field> zot(System.Collections.Generic.List<SydaVan.Core.Matching.MatchableAddress.Field> l) => new System.Collections.Generic.List<SydaVan.Core.Matching.MatchableAddress.Field>(l); }
internal static class StaticHolder324 { public static SydaVan.Core.Matching.Fuzzy.MatchType znj(AddressMatcher m) => m.MatchFlat(); }
internal static class StaticHolder325 { public static SydaVan.Core.Matching.Fuzzy.MatchType znl(AddressMatcher m) => m.MatchBlock(); }
internal static class StaticHolder326 { public static SydaVan.Core.Matching.Fuzzy.MatchType znn(AddressMatcher m) => m.MatchHouse(); }
internal static class StaticHolder327 { public static SydaVan.Core.Matching.Fuzzy.MatchType znp(AddressMatcher m) => m.MatchBuildingNameAlias(); }
internal static class StaticHolder328 { public static SydaVan.Core.Matching.Fuzzy.MatchType znr(AddressMatcher m) => m.MatchBuildingNameDesc(); }
internal static class StaticHolder329 { public static SydaVan.Core.Matching.Fuzzy.MatchType znt(AddressMatcher m) => m.MatchThroughfare(); }
internal static class StaticHolder330 { public static SydaVan.Core.Matching.Fuzzy.MatchType znv(AddressMatcher m) => m.MatchThroughfareDescriptor(); }
internal static class StaticHolder332 { public static SydaVan.Core.Matching.Fuzzy.MatchType znz(AddressMatcher m) => m.MatchPostTownAndLocality(); }
internal static class SingletonHolder459 { public static bool tkl(string s) => string.IsNullOrEmpty(s); }
internal static class SingletonHolder2702 { public static bool svv(string a, string b) => string.Equals(a, b, System.StringComparison.OrdinalIgnoreCase); }
internal static class SharedInstanceHolder015 { public static string xid(string s, char from, char to) => s.Replace(from, to); }

// Helper that FieldScorer calls: a building name marked with '%' holds several elements.
internal static class FieldScorerStrings
{
    public static string[] SplitElements(this string value, char[] separators, string[] exclude) => value.Split(new[] { '%' }, System.StringSplitOptions.RemoveEmptyEntries);
}

internal static class StringAppendExtensions
{
    /// <summary>The text with the suffix after it; a null suffix adds nothing.</summary>
    public static string AppendConditional(this string text, string append) => text + append;
}

/// <summary>
/// A target that Detect.WeakCache's DispatchCache keeps: one for every declaring type when it is per type.
/// </summary>
internal sealed class CachedTarget
{
    public bool IsPerType { get; set; }
}
