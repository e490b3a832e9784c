using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Indexes
{
    /// <summary>
    /// A store of PAF address records read by key (NewAddress, File.Address, File.Address2).
    /// </summary>
    public interface IAddress : System.IDisposable
    {
        IAddressItem[] Get(IStructuredSet keys, string Outcode = null, string Incode = null);
    }
}
