namespace SydaVan.LL.Swift.Options.Inputs
{
    public static class StringUtilities
    {
        /// <summary>
        /// True when the text is the format character followed by a number, such as "F3" for 'F'.
        /// </summary>
        public static bool CheckProfile(string text, char format)
        {
            int number;
            return text.Length > 1 && text[0] == format && int.TryParse(text.Substring(1), out number);
        }
    }
}
