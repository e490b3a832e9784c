/*
 * Adds an int check that is true only when 0 <= val < limit.
 */
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF
{
	public static class Extentions
	{
		public static bool NotInLimit(this int val, int limit)
		{
			return val < limit && val >= 0;
		}
	}
}
