namespace Ude.Core
{
	public class EUCKRDistributionAnalyser : CharDistributionAnalyser
	{
		public const float EUCKR_TYPICAL_DISTRIBUTION_RATIO = 6.0f;

		// for euc-KR encoding, we are interested
		//   first  byte range: 0xb0 -- 0xfe
		//   second byte range: 0xa1 -- 0xfe
		public static int[] EUCKR_CHAR2FREQ_ORDER;

		public EUCKRDistributionAnalyser() : base()
		{
			this.charToFreqOrder = EUCKR_CHAR2FREQ_ORDER;
			this.typicalDistributionRatio = EUCKR_TYPICAL_DISTRIBUTION_RATIO;
		}

		/// <summary>
		/// Same 94-per-row layout starting at lead 0xB0: 0xB0 0xA3 gives 2; leads below 0xB0 return
		/// -1.
		/// </summary>
		override public int GetOrder(byte[] buf, int offset)
		{
			if (buf[offset] >= 0xb0)
			{
				return 94*(buf[offset] - 0xb0) + buf[offset + 1] - 0xa1;
			}
			else
			{
				return -1;
			}
		}
	}
}
