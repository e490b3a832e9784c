namespace SydaVan.Core.PAF.Indexes
{
    /// <summary>
    /// One address record read from the PAF address files (NewAddressItem and the file items).
    /// </summary>
    public interface IAddressItem
    {
        int ID { get; }
    }
}
