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

/// <summary>
/// A target that Detect.WeakCache's DispatchCache keeps: one for every declaring type when it is per type.
/// </summary>
internal sealed class CachedTarget
{
    public bool IsPerType { get; set; }
}
