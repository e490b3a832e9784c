using System.Text;

namespace SydaVan.LL.Swift.Fixed.Base
{
    /// <summary>The encoding of a code page number.</summary>
    public static class RLineUtilties
    {
        public static Encoding CodePage(int codePage)
        {
            return Encoding.GetEncoding(codePage);
        }
    }

    /// <summary>Text helpers of the definition lists.</summary>
    public static class StrUtil
    {
        /// <summary>The text of a value; null gives "".</summary>
        public static string ToString(object value)
        {
            return value == null ? "" : value.ToString();
        }

        /// <summary>The text followed by count of the given character.</summary>
        public static string ModifyString(string text, int count, char character)
        {
            return text + new string(character, count);
        }
    }

    /// <summary>Names of the values kept as text.</summary>
    public static class EnumUtils
    {
        /// <summary>The name of a delimiter that doesn't show (tab, space); any other is its own text.</summary>
        public static string ConvertTextEnumTo(string delimiter)
        {
            switch (delimiter)
            {
                case "\t":
                    return "Tab";
                case " ":
                    return "Space";
                default:
                    return delimiter;
            }
        }
    }
}
