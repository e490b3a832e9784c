using System.Linq;

namespace SydaVan.Engine.Dps.Api
{
    /// <summary>
    /// Checks the batch run makes on the names it is given.
    /// </summary>
    internal static class Utils
    {
        private static readonly char[] ForbiddenCharacters = "<>:\"/\\|?*".ToCharArray();

        /// <summary>
        /// True when the name holds a character that a Windows file name can't: a control
        /// character or one of &lt; &gt; : " / \ | ? *.
        /// </summary>
        public static bool HasForbiddenCharacter(string name)
        {
            return name != null && (name.IndexOfAny(ForbiddenCharacters) >= 0 || name.Any(char.IsControl));
        }
    }
}
