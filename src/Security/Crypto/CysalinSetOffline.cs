using wyDay.TF;

namespace SydaVan.Security.Crypto
{
    /// <summary>
    /// Holds no state, so each call asks the given TurboFloat instance afresh.
    /// </summary>
    public static class CysalinSetOffline
    {
        public static bool TurboFloatIsLeased(TurboFloat turboFloat) => turboFloat.HasLease();
    }
}
