namespace SydaVan.Core.PAF.Indexes.File
{
    /// <summary>The record read that the other Address piece calls.</summary>
    public partial class Address
    {
        private AddressItem GetItem(int key, bool compact) => new AddressItem(GetBytesAtID(key), key, compact);
    }
}
