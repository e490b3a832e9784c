using System;
using SydaVan.LL.Proxy;
using wyDay.TF;

namespace SydaVan.NorneNia.License
{
    /// <summary>
    /// The members the licence dialogs and the main window call. They all read the permissions, so a licence that
    /// is neither activated nor leased (no permissions) is no trial, has no revoke information and needs activation.
    /// </summary>
    public partial class LimeLmLicense
    {
        public LimeLmLicense()
        {
        }

        public LimeLmLicense(bool isFloating, bool activatedOffline, ProxySettings proxySettings)
        {
            _isFloatingActivation = isFloating;
            _skipVerification = activatedOffline;
            _proxySettings = proxySettings;
        }

        /// <summary>
        /// The licence of a batch run, kept in the data file pid: a node-locked one gets its activation object at
        /// once; a floating one asks the lease server given in the settings, where one is given.
        /// </summary>
        public LimeLmLicense(bool isFloating, string leaseManager, ushort leasePort, string pid)
        {
            _isFloatingActivation = isFloating;
            _pid = pid;
            if (!isFloating)
                CheckActivate();
            else if (!string.IsNullOrEmpty(leaseManager))
                TurboFloat.SetServer(leaseManager, leasePort, TF_Flags.TF_SYSTEM);
        }

        /// <summary>
        /// The activation a node-locked licence holds (none for a floating one).
        /// </summary>
        public static explicit operator cysalinLicenseActivate(LimeLmLicense license) => license?.Activation;

        public bool IsValid => Permissions != null && !Permissions.LicenceExpired;

        public bool IsTimeLimited => Permissions != null && Permissions.Expires != default(DateTime);

        public bool GracePeriodExpired => Permissions != null && Permissions.LicenceExpired;

        public bool IsTrial => Permissions?.LicenseType == "Trial";

        public int TrialDaysRemaining => IsTrial ? (int)Permissions.DaysLeft : 0;

        public bool NeedsReactivation => NotGenuine;

        public bool RequiresActivation => !IsActivated;

        public void Refresh()
        {
            if (!_isFloatingActivation)
            {
                CheckActivate();
                _license.Reverify();
            }
        }

        public void RequestLease(string datPath)
        {
            GetLease(datPath);
        }

        public void UpdateActivation(cysalinLicenseActivate activation)
        {
            if (activation != null)
                _license = activation;
        }

        public RevokeInfo GetRevokeInfo()
        {
            Permissions permissions = Permissions;
            return permissions == null ? null : new RevokeInfo(permissions);
        }
    }
}
