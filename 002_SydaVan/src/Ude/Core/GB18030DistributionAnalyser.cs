/*
 * Maps two-byte GB18030 characters to an index in a 94-column frequency table; a lead byte below
 * 0xb0 or a trail byte below 0xa1 gives -1.
 */
namespace Ude.Core
{
	public class GB18030DistributionAnalyser : CharDistributionAnalyser
	{
		static private float SM_TYPICALDISTRIBUTIONRATIO;

		static private int[] SM_GB18030FREQORDER;

		public GB18030DistributionAnalyser() : base()
		{
			this.charToFreqOrder = SM_GB18030FREQORDER;
			this.typicalDistributionRatio = SM_TYPICALDISTRIBUTIONRATIO;
		}

		/// <summary>
		/// For example, bytes 0xb1 0xa2 give 94*1 + 1 = 95.
		/// </summary>
		override public int GetOrder(byte[] buf, int offset)
		{
			// we only care about 2-bytes character in our distribution analysis
			if (buf[offset] >= 0xb0 && buf[offset + 1] >= 0xa1)
				return 94*(buf[offset] - 0xb0) + buf[offset+1] - 0xa1;
			return -1;
		}
	}
}
