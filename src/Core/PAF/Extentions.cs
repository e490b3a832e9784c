namespace SydaVan.Core.PAF
{
	public static class Extentions
	{
		/// <summary>
		/// Returns true if the integer is is greater or equal to 0 and less than the limit.
		/// </summary>
		public static bool NotInLimit(this int val, int limit)
		{
			// Lower bound is included and upper bound is not. For example, a limit of 5 accepts 0
			// to 4.
			return val >= 0 && val < limit;
		}
	}
}
