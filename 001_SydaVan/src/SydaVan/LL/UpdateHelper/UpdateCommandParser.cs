/*
 * Holds command-line switches as lower-case strings with a leading hyphen. Only AUTOUPDATE is
 * public; the rest are visible only inside this class.
 */
namespace SydaVan.LL.UpdateHelper
{
    public static class UpdateCommandParser
    {
        public static readonly string AUTOUPDATE = "-autoupdate";
        
        private static readonly string PRODUCTS = "-products";
        
        private static readonly string PROXY = "-proxy";
        
        private static readonly string AUTOCHECKPROXY = "-autocheckproxy";
        
        private static readonly string LOGPROXY = "-logproxy";
        
        private static readonly string DID = "-did";
    }
}
