/*
 * Returns an integer UDPRN, looked up either by item id or by full address.
 */
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.File;

namespace SydaVan.Core.PAF
{
    public static class UDPRN
    {
        public static int GetUDPRN(int id)
        {
            int udprn=0;
            UDPRNItem item;
            // The starting 0 is always overwritten by the item's UDPRN.
            item= SingletonHolder075.aamb()[id];
            udprn= item.UDPRN;
            
            return udprn;
        }

        public static int GetUDPRN(FullAddress fa)
        {
            int dpsId = -1;
            // The starting -1 is always replaced by this lookup's result.
            dpsId = SingletonHolder078.aamh(StaticHolder534.aadn(fa));
            
            return dpsId;
        }
    }
}
