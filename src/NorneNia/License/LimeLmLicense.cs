/*
 * Wraps two licensing modes behind one object: a node-locked activation queried through static
 * TurboActivate calls on _license, and a floating lease held by a CysalinFloat. The
 * _isFloatingActivation flag picks the path for each query, and in floating mode the node-locked
 * checks return fixed answers instead of calling TurboActivate. Both backing objects are created
 * lazily and then reused: CheckActivate builds _license, and CheckFloat builds _CysalinFloat from
 * the server code and a data path. IsActivated and the other node-locked checks pass _license as
 * it stands, without calling CheckActivate themselves.
 */
using System;
using NLog;
using wyDay.TurboActivate;
using wyDay.TF;

namespace SydaVan.NorneNia.License
{
    public partial class LimeLmLicense : ILimeLmLicense
    {
        private readonly string _pid;

        /// <summary>
        /// Passed to every CysalinFloat that CheckFloat creates.
        /// </summary>
        private const string c_ServerCode = "YOUR-TURBOFLOAT-SERVER-CODE";

        public bool Testing { get; set ; }

        /// <summary>
        /// Returns _license as it stands; reading it never creates the activation.
        /// </summary>
        public cysalinLicenseActivate Activation
        {
            get
            {
                return _license;
            }
        }

        public void SetProxy(LL.Proxy.ProxySettings proxySettings)
        {
            TurboActivate.SetProxy(_license, proxySettings);
        }

        public bool IsFloating
        {
            get
            {                
                return _isFloatingActivation;
            }
            set
            {
                _isFloatingActivation = value;
            }
        }

        public bool FailedToGetLease
        {
            get
            {
                return _failedToGetLease;
            }
            set
            {
                _failedToGetLease = value;
            }
        }
              

        public bool IsActivated
        {
            get
            {
                // In floating mode this reports false, so a floating lease never counts as a
                // node-locked activation.
                return !_isFloatingActivation ? TurboActivate.IsActivated(_license) : false;
            }
        }

        public bool IsGenuine
        {
            get
            {
                // Returns true without asking TurboActivate when floating, not activated or
                // skipping verification; for example, a floating license reads as genuine.
                return !_isFloatingActivation && IsActivated && !_skipVerification ? TurboActivate.IsGenuine(_license) : true;
            }
        }

        public bool NotGenuine
        {
            get
            {
                return !_isFloatingActivation ? TurboActivate.NotGenuine(_license) : false;
            }            
        }

        public bool RetryVerification()
        {            
            // Because IsGenuine is true in floating or skip mode, the retry only reaches
            // TurboActivate for an activated node-locked license that failed verification.
            return !IsGenuine ? TurboActivate.RetryVerification(_license) : true;
        }

        public bool InternetError
        {
            get
            {
                return !_isFloatingActivation && !_skipVerification ? TurboActivate.InternetError(_license) : false;
            }
        }

        public bool IsRevoked
        {
            get
            {
                return !_isFloatingActivation ? TurboActivate.IsRevoked(_license) : false;
            }
        }

        public TurboFloat TurboFloat
        {
            get
            {
                // The first read creates the float with _pid as its data path.
                CheckFloat(_pid);
                return _CysalinFloat.TurboFloat;
            }
        }

        public void CleanUpFloat()
        {
            // Going through the TurboFloat property means a CysalinFloat is created first if none
            // exists yet.
            TurboFloat.Cleanup();
        }

        private Permissions ThirdPartyPermissions
        {
            get
            {
                var permissions = new Permissions();

                permissions.LimitedPermissions = true;
                permissions.LimitingReason = "";
                // A new object is built on each read, so the expiry is always 365 days from that
                // read.
                permissions.ActivationExpiry = DateTime.Now.AddDays(365);
                permissions.GraceBehaviour = true;
                permissions.ProductEdition = ProductEdition.Full;
                permissions.PreventOfflineActivation = true;

                return permissions;
            }
        }

        public Permissions Permissions
        {
            get
            {
                // Third-party billing takes precedence in the getter only; the setter ignores it
                // and writes to the float or the activation.
                if (_thirdPartyBilling)
                    return ThirdPartyPermissions;

                if (_isFloatingActivation)
                {
                    CheckFloat(_pid);
                    return _CysalinFloat.Permissions;
                }

                CheckActivate();
                return TurboActivate.Permissions(_license);
            }

            set
            {
                if (_isFloatingActivation)
                {
                    CheckFloat(_pid);
                    _CysalinFloat.Permissions = value;
                }
                else
                {
                    CheckActivate();
                    TurboActivate.SetPermissions(_license, value);
                }
            }
        }

        public void GetLease(string datPath)
        {
            if (_isFloatingActivation)
            {
                // datPath is only used if no float exists yet; once one is created, later paths
                // passed here are ignored.
                CheckFloat(datPath);

                // Asks for a lease only when none is held, so repeated calls don't request a
                // second one.
                if (!_CysalinFloat.TurboFloat.HasLease())
                    _CysalinFloat.GetLease();
            }
        }

        public void DropLease()
        {
            // The null check means calling this before any float exists does nothing, unlike the
            // TurboFloat property, which would create one.
            if (_isFloatingActivation && _CysalinFloat != null && _CysalinFloat.TurboFloat.HasLease())
            {
                _CysalinFloat.DropLease();
            }
        }

        public void Deactivate()
        {
            if (!_isFloatingActivation)
            {
                TurboActivate.Deactivate(_license);
                // Clears the stored permissions once the activation is released.
                TurboActivate.SetPermissions(_license, null);
            }
        }

        public void CheckFloat(string datPath)
        {
            if (_CysalinFloat == null)
            {
                log.Info("Checking floating license...");
                _CysalinFloat = new CysalinFloat(c_ServerCode, datPath);
            }
            else
                log.Info("A floating license has been located");
        }

        public void CheckActivate()
        {
            if (_license == null)
            {
                log.Info("Checking activation...");
                // Built once with the current _skipVerification and _proxySettings, so later
                // changes to those fields don't rebuild it.
                _license = TurboActivate.GetActivation("YOUR-LIMELM-VERSION-GUID", _skipVerification, _proxySettings);
            }
        }

        public int GraceDaysLeft()
        {
            // Passes this wrapper rather than _license, and truncates the result to an int.
            return (int)TurboActivate.GraceDaysLeft(this);
        }

        private CysalinFloat _CysalinFloat;
        private cysalinLicenseActivate _license;

        private bool _isFloatingActivation;
        private bool _failedToGetLease;
        private bool _skipVerification;
        private bool _thirdPartyBilling;
        private LL.Proxy.ProxySettings _proxySettings;

        static readonly Logger log = LogManager.GetCurrentClassLogger();

    }
}
