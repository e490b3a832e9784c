using System;

namespace SydaVan.Encode
{
    public static class StringExtensions
    {
        /// <summary>
        /// True for a licence feature value of "true" (any case).
        /// </summary>
        public static bool IsTrue(this string value) => string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
    }
}
