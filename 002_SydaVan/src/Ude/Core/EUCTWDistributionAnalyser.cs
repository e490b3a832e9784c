namespace Ude.Core
{
	public class EUCTWDistributionAnalyser : CharDistributionAnalyser
	{
		// for euc-TW encoding, we are interested
		//   first  byte range: 0xc4 -- 0xfe
		//   second byte range: 0xa1 -- 0xfe

		static private float SM_TYPICALDISTRIBUTIONRATIO;
		static private int[] SM_EUCTWFREQORDER;

		public EUCTWDistributionAnalyser() : base()
		{
			this.charToFreqOrder = SM_EUCTWFREQORDER;
			this.typicalDistributionRatio = SM_TYPICALDISTRIBUTIONRATIO;
		}

		/// <summary>
		/// Reads buf[offset + 1], so offset must leave room for a second byte. Lead 0xC5 with trail
		/// 0xA1 gives 94.
		/// </summary>
		override public int GetOrder(byte[] buf, int offset)
		{
			if (buf[offset] >= 0xc4)
			{
				return 94*(buf[offset] - 0xc4) + buf[offset + 1] - 0xa1;
			}
			else
			{
				return -1;
			}
		}
	}
}
