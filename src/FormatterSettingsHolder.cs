/// <summary>
/// Holds one process-wide Formatter.Settings instance, built with all eight constructor arguments
/// set to true.
/// </summary>
internal static class FormatterSettingsHolder
{
    internal static SydaVan.Core.Address.Burst.Formatter.Formatter.Settings FormatterSettings = new SydaVan.Core.Address.Burst.Formatter.Formatter.Settings(true, true, true, true, true, true, true, true);
}
