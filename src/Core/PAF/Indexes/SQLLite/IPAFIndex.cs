namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    /// <summary>
    /// A PAF index that the engine keeps and hands new settings to.
    /// </summary>
    public interface IPAFIndex
    {
        void ChangeSettings(IPAFSettings settings);
    }
}
