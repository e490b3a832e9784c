using System;

using SydaVan.LL.Shared;

namespace SydaVan.IO.Options
{
    public static class Validate
    {
        /// <summary>
        /// Returns true as soon as any character from SharedDefinitions.INVALID_FILE_CHARS appears
        /// anywhere in value; a null value counts as having none.
        /// </summary>
        public static bool InvalidCharacterPresent(string value)
        {
            if (value == null) return false;

            char[] invCharArray = SharedDefinitions.INVALID_FILE_CHARS;

            int i = 0;
            char c;
            while (i < invCharArray.Length)
            {
                c = invCharArray[i];
                if (value.IndexOf(c) != -1)
                    return true;
                i++;
            }
            return false;
        }

        /// <summary>
        /// Runs the same first-match scan against INVALID_FILEROOT_CHARS, but has no null check, so
        /// a null value reaches IndexOf and throws NullReferenceException.
        /// </summary>
        public static bool InvalidFileRootCharacterPresent(string value)
        {
            int i = 0;
            char c;
            char[] invCharArray = SharedDefinitions.INVALID_FILEROOT_CHARS;
            while (i < invCharArray.Length)
            {
                c = invCharArray[i];
                if (value.IndexOf(c) != -1)
                    return true;
                i++;
            }
            return false;
        }
    }
}
