using SydaVan.LL.Proxy;

namespace SydaVan.NorneNia.License
{
    public partial class LimeLmLicense
    {
        /// <summary>
        /// The calls written as TurboActivate.X(_license) go to the activation object this licence
        /// holds.
        /// </summary>
        private static class TurboActivate
        {
            /// <summary>
            /// LimeLmLicense calls this only while it holds no activation, so one licence keeps a
            /// single activation object.
            /// </summary>
            public static cysalinLicenseActivate GetActivation(string versionGuid, bool activatedOffline, ProxySettings proxySettings) => new cysalinLicenseActivate(versionGuid, activatedOffline, proxySettings);

            public static void SetProxy(cysalinLicenseActivate activation, ProxySettings proxySettings) => activation.SetProxy(proxySettings);

            public static bool IsActivated(cysalinLicenseActivate activation) => activation.IsActivated;

            public static bool IsGenuine(cysalinLicenseActivate activation) => activation.IsGenuine;

            public static bool NotGenuine(cysalinLicenseActivate activation) => activation.NotGenuine;

            /// <summary>
            /// Reverify throws when the library call fails, so RetryVerification can throw instead
            /// of returning false.
            /// </summary>
            public static bool RetryVerification(cysalinLicenseActivate activation) => activation.Reverify();

            public static bool InternetError(cysalinLicenseActivate activation) => activation.InternetError;

            public static bool IsRevoked(cysalinLicenseActivate activation) => activation.IsRevoked;

            /// <summary>
            /// Cached in the activation after the first read; null while not activated or when the
            /// features can't be read.
            /// </summary>
            public static License.Permissions Permissions(cysalinLicenseActivate activation) => activation.Permissions;

            public static void SetPermissions(cysalinLicenseActivate activation, License.Permissions permissions) => activation.Permissions = permissions;

            public static void Deactivate(cysalinLicenseActivate activation) => activation.Deactivate();

            /// <summary>
            /// Takes the licence rather than the activation, and reads it through the Activation
            /// property.
            /// </summary>
            public static int GraceDaysLeft(LimeLmLicense license) => license.Activation.GraceDaysLeft;
        }
    }
}
