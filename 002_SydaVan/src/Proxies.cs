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
