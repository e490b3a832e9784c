/*
 * Wraps a matched FullAddress with its burst source and settings, so the burst county or whole
 * building name is exposed only when the matching setting is on.
 */
namespace SydaVan.Core.PAF.Indexes
{
	public class ReturnAddress : FullAddress
	{
		private Settings m_oSettings;

		private string m_strClientCounty;

		private BurstBase m_oBurstSource;

		private FullAddress m_faOriginal;

		public bool CountyReinserted
		{
			get
			{
				string county = this.County;
				// True only when AddBackCounties is set and the burst county is non-empty.
				return county != null && this.County.Length > 0;
			}
		}

		public bool HouseNameReInserted
		{
			get
			{
				string houseName = this.HouseName;
				return houseName != null && this.HouseName.Length > 0;
			}
		}

		public string County
		{
			get
			{
				if (m_oSettings.AddBackCounties)
				{
					return m_oBurstSource.m_county;
				}
				return null;
			}
		}

		public string HouseName
		{
			get
			{
				if (m_oSettings.RetainHouseNames)
				{
					return m_oBurstSource.m_buildingNameWhole;
				}
				return null;
			}
		}

		public ReturnAddress(FullAddress fa, BurstFull burstFull, Settings settings)
			: base(fa)
		{
			m_faOriginal = fa;
			m_Score = fa.Score;
			m_oSettings = settings;
			// County and HouseName read this source when called, not at construction.
			m_oBurstSource = burstFull;
		}
	}
}
