namespace SydaVan.Core.PAF.Indexes
{
	/// <summary>
	/// Client-facing result of a match: a copy of the matched address that keeps the original and
	/// its score, and adds county and house name only when the settings ask for them.
	/// </summary>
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
				string county = CountyExtractor.aeyc(this);
				// Counts as reinserted only when a county exists and its computed value is above
				// zero; a null county means false.
				bool result = county != null && InstanceHolder076.ubm(CountyExtractor.aeyc(this)) > 0;
				return result;
			}
		}

		public bool HouseNameReInserted
		{
			get
			{
				string houseName = HouseNameExtractor.aeye(this);
				bool result = houseName != null && InstanceHolder076.ubm(HouseNameExtractor.aeye(this)) > 0;
				return result;
			}
		}

		public string County
		{
			get
			{
				// Returns null when the settings check fails, so callers must handle a missing
				// county.
				if (SingletonHolder175.aatt(ref m_oSettings))
				{
					return CountyFormatter.aeyg(SingletonHolder323.abfd(m_oBurstSource));
				}
				return null;
			}
		}

		public string HouseName
		{
			get
			{
				if (SingletonHolder176.aatv(ref m_oSettings))
				{
					return StaticHolder256.zid(SingletonHolder323.abfd(m_oBurstSource));
				}
				return null;
			}
		}

		public ReturnAddress(FullAddress fa, BurstFull burstFull, Settings settings)
			: base(fa)
		{
			m_faOriginal = fa;
			m_Score = StaticHolder485.zzt(fa);
			m_oSettings = settings;
			m_oBurstSource = burstFull;
		}
	}
}
