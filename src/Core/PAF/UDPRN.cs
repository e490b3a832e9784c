/*
 * Looks up an id in the static UDPRN resource and returns the item's UDPRN; the FullAddress
 * overload forwards fa.ID.
 */
using SydaVan.Core.Indexes;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.File;

namespace SydaVan.Core.PAF
{
	public static class UDPRN
	{
		public static int GetUDPRN(int id)
		{
			UDPRNItem uPr = (UDPRNItem)Resources.Static.UDPRN.Get(id);
			return uPr.UDPRN;
		}

		public static int GetUDPRN(FullAddress fa)
		{
			return UDPRN.GetUDPRN(fa.ID);
		}
	}
}
