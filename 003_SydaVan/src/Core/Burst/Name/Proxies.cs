// Obfuscator helpers the Name folder calls: each member forwards to the framework or to an existing
// member, worked out from the call site and its parallel line in the 002 copy.
using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
    internal static class ElementItem { public static DictionaryDBItem Get(Element element) => element.MatchedResource; }
    internal static class CharFromInt { public static string GetText(Element element) => element.BaseValue; }
    internal static class TitleCriteriaFactory { public static ResourceDictionary Create() => Resources.Affix; }
    internal static class AffixMatcher { public static bool IsMatch(ResourceDictionary dictionary, string text) => dictionary.ContainsItem(text); }
    internal static class AffixItemFactory { public static AffixItem Create(string[] fields) => new AffixItem(fields); }
    internal static class AffixCategoryReader { public static string GetCategory(AffixItem item) => item.Merit; }
    internal static class ResourceTextSource { public static string GetText(AffixItem item) => item.Tidied; }
    internal static class DictionaryLookup { public static string FormName(Element element, DictionaryType type, Styling style) => element.GetValue(type, style); }
    internal static class ItemTypeReader { public static string GetSalutation(TitleInformationItem item) => item.SalStyle; }
    internal static class TitleTextReader2 { public static string GetTalk(TitleInformationItem item) => item.TalkStyle; }
    internal static class DelProportionalTokens { public static Set ShallowCopy() => Resources.Split; }
    internal static class EFlags { public static Set ShallowCopy() => Resources.SplitAttached; }
}
