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

// The first character of a text, or '\0' when it is empty: AddressMatcher reads the '%' and '#' markers with it.
internal static class FirstCharacter { public static char OrNul(string s) => string.IsNullOrEmpty(s) ? '\0' : s[0]; }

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
