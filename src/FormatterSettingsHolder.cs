/// <summary>
/// Shared by the whole program; one instance, not copied per caller.
/// </summary>
internal static class FormatterSettingsHolder
{
    /// <summary>
    /// Every formatting option is enabled here.
    /// </summary>
    internal static SydaVan.Core.Address.Burst.Formatter.Formatter.Settings FormatterSettings = SingletonHolder494.wze(true, true, true, true, true, true, true, true);
}
