namespace SydaVan.Core.PAF
{
    /// <summary>
    /// A full burst of an address against PAF (BurstFull).
    /// </summary>
    public interface IBurstFull
    {
    }
}
