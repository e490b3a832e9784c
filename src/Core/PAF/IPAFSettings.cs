namespace SydaVan.Core.PAF
{
    /// <summary>
    /// The PAF lookup settings that the engine hands to its indexes (Settings).
    /// </summary>
    public interface IPAFSettings
    {
        int PAFVersion { get; }
    }
}
