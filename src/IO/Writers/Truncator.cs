namespace SydaVan.IO.Writers
{
    /// <summary>The part of a record that a mapped field leaves out.</summary>
    internal static class Truncator
    {
        /// <summary>The length characters of the value from the offset, cut at the value's end.</summary>
        internal static string GetSimpleMapOutput(string value, int offset, int length)
        {
            if (offset >= value.Length)
                return "";
            return value.Substring(offset, System.Math.Min(length, value.Length - offset));
        }
    }
}
