using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes
{
    /// <summary>
    /// The members NewAddressItem and NewAddressItemExt call on the address file: its records and the
    /// outcode and incode texts by id (the lookups Resources.Static loads).
    /// </summary>
    public partial class NewAddress
    {
        internal static MemorySingleIndex<long, lstring> OutcodeIndex => Static.OutcodeIDLUP;
        internal static MemorySingleIndex<long, lstring> IncodeIndex => Static.IncodeIDLUP;

        internal byte[] ReadRecord(int id) => ReadBuildingRecord(id);
        internal byte[] Read(int id) => ReadExRecord(id);
        internal NewAddressItemExt GetLiteAddressItem(int id, bool lite) => new NewAddressItemExt(this, id, lite);
    }
}
