using SydaVan.LL.Proxy;

namespace SydaVan.NorneNia.License
{
    /// <summary>
    /// Creates the licence objects the licence dialogs work on.
    /// </summary>
    public static class LicenseData
    {
        /// <summary>
        /// A new licence; a node-locked one gets its activation object at once, a floating one its lease client
        /// on the first lease request (which names the data file).
        /// </summary>
        public static LimeLmLicense CreateLicense(bool isFloating, ProxySettings proxySettings)
        {
            var license = new LimeLmLicense(isFloating, false, proxySettings);
            if (!isFloating)
                license.CheckActivate();
            return license;
        }

        /// <summary>
        /// The licence kept in the data file: the lease client of a floating licence, or the activation.
        /// </summary>
        public static LimeLmLicense ActivateWithProxy(bool isFloating, bool activatedOffline, ProxySettings proxySettings, string datPath)
        {
            var license = new LimeLmLicense(isFloating, activatedOffline, proxySettings);
            if (isFloating)
                license.CheckFloat(datPath);
            else
                license.CheckActivate();
            return license;
        }

        /// <summary>
        /// Extra data sent with an activation request: none.
        /// </summary>
        public static string GetActivateOptions() => null;
    }
}
