using System;
using System.Diagnostics;
using System.Security.Cryptography;
using wyDay.TurboActivate;
using SydaVan.LL.Proxy;
using System.Collections.Concurrent;

namespace SydaVan.NorneNia.License
{
    public class cysalinLicenseActivate
    {
        private TurboActivate turboActivate;
        private bool trialActivated;
        private bool internetError;
        private bool activatedOffline;
        private const uint DaysBetweenChecks = 0;
        private const uint GraceDaysOnInetErr = 7;
        private IsGenuineResult _IsGenuine;
        private bool internetGenuineChecked = false;
        private bool inGracePeriod = false;

        public cysalinLicenseActivate(string versionGuid, bool activatedOffline, ProxySettings proxySetting)
        {
            turboActivate = new TurboActivate(versionGuid);
            this.activatedOffline = activatedOffline;
            SetProxy(proxySetting);
        }

        private Permissions _Permissions = null;

        public Permissions Permissions
        {
            get
            {
                if (_Permissions != null)
                    return _Permissions;

                if (turboActivate.IsActivated() == false)
                    return null;

                _Permissions = GetPermissonsFromActivationData();

                return _Permissions;
            }

            set { _Permissions = value; }
        }

        // below are helper properties:


        public bool IsActivated
        {
            get
            {

                try
                {
                    CheckIfActivated();

                    return _IsActivated;

                }
                catch (Exception ex)
                {
                    Debug.WriteLine(string.Format("Unable to check the license activation: {0}", ex));
                    return false;
                }
            }
        }

        private bool _IsActivated = false;

        public bool IsGenuine
        {
            get
            {
                ActivateTrial();

                return _IsGenuine == IsGenuineResult.Genuine || _IsGenuine == IsGenuineResult.GenuineFeaturesChanged || _IsGenuine == IsGenuineResult.InternetError;
            }
        }

        public int GraceDaysLeft
        {
            get
            {
                return (int)turboActivate.GenuineDays(DaysBetweenChecks, GraceDaysOnInetErr, ref inGracePeriod);
            }
        }

        public bool NotGenuine
        {
            get
            {
                ActivateTrial();

                return _IsGenuine == IsGenuineResult.NotGenuine;
            }
        }

        private void ActivateTrial()
        {
            if (trialActivated == false)
            {

                turboActivate.Reverify();

                _IsGenuine = turboActivate.IsGenuine(DaysBetweenChecks, GraceDaysOnInetErr, true, false);

                trialActivated = true;
            }
        }

        public bool IsRevoked
        {
            get
            {
                ActivateTrial();

                return _IsGenuine == IsGenuineResult.Revoked;
            }
        }

        public bool InternetError
        {
            get
            {

                if (internetGenuineChecked == false)
                {
                    IsGenuineResult genuineResult = turboActivate.Reverify();

                    internetError = genuineResult == IsGenuineResult.InternetError;

                    internetGenuineChecked = true;
                }

                return internetError;
            }
        }

        /// <summary>
        /// Activations left on the product key. Only the activation service counts them, and the library does not
        /// report the count: none are known.
        /// </summary>
        public int ActivationsRemaining => 0;

        /// <summary>
        /// Whole days until the licence expires; 0 without permissions or once expired.
        /// </summary>
        public int DaysUntilExpiry => Permissions == null ? 0 : Math.Max(0, (int)Permissions.DaysLeft);

        /// <summary>
        /// Today lies within the licence's dates.
        /// </summary>
        public bool IsDateValid => Permissions != null && DateTime.Now <= Permissions.Expires;

        public bool HasInvalidDate => !IsDateValid;

        public bool CheckAndSavePKey(string productKey)
        {
            return turboActivate.CheckAndSavePKey(productKey, TA_Flags.TA_SYSTEM);
        }

        /// <summary>
        /// This will contact the server to activate your key
        /// </summary>
        public void ActivateKey(string productKey)
        {
            turboActivate.ActivateKey(productKey);
        }

        /// <summary>
        /// Contacts the server to activate the product key saved before.
        /// </summary>
        public void Activate(string extraData)
        {
            turboActivate.Activate(extraData);
        }

        public void ActivationRequestToFile(string filename, string extraData)
        {
            turboActivate.ActivationRequestToFile(filename, extraData);
        }

        public void DeactivationRequestToFile(string filename)
        {
            turboActivate.DeactivationRequestToFile(filename, false);
        }

        public void ActivateFromFile(string filename)
        {
            turboActivate.ActivateFromFile(filename);
        }

        public void Deactivate()
        {
            turboActivate.Deactivate(true);

            _IsActivated = false;
        }

        /// <summary>
        /// Manually send a request to contact the activation server to check if you're still genuine
        /// </summary>
        public IsGenuineResult DoCheck()
        {
            return turboActivate.Reverify();
        }

        /// <summary>
        /// Check to see if we've activated the trial already and if we havn't then activate it.
        /// </summary>
        public void CheckIfActivated()
        {
            _IsActivated = false;
            try
            {
                ActivateTrial();
                _IsActivated = _IsGenuine == IsGenuineResult.Genuine || _IsGenuine == IsGenuineResult.GenuineFeaturesChanged || _IsGenuine == IsGenuineResult.InternetError;
            }
            catch (Exception ex)
            {
                _IsActivated = false;
                throw new Exception("Unable to determine if there's an active license. " + ex.Message);
            }
        }

        /// <summary>
        /// Check if a specific value is licensed. Typically used on Booleans.
        /// </summary>
        /// <param name="feature">The feature to check.</param>
        /// <param name="defaultValue">Value that should be used if the feature is empty.</param>
        /// <returns>True if the value of the Feature is true.</returns>
        public bool IsFeatureLicensed(string feature, string defaultValue)
        {
            return string.Equals(turboActivate.GetFeatureValue(feature, defaultValue), "true");
        }
        /// <summary>
        /// Check if a specific value is licensed.
        /// </summary>
        /// <param name="feature">The feature to check.</param>
        /// <returns>A boolean value of the Feature.</returns>
        public bool IsFeatureLicensed(string feature)
        {            
            try
            {
                return string.Equals(turboActivate.GetFeatureValue(feature), "true");
            }
            catch
            {
                return false;
            }
        }
        private Permissions GetPermissonsFromActivationData()
        {
            Permissions data = new Permissions();

            try
            {
                data.ProductKey = turboActivate.GetPKey();

                data.LicenseType = turboActivate.GetFeatureValue("LicenseType", "Trial");

                data.MaxRecords = Convert.ToInt32(turboActivate.GetFeatureValue("MaxRecords", ""));

                data.CanExport = IsFeatureLicensed("Export");

                data.CanBatch = IsFeatureLicensed("Batch");

                data.CanUpdate = IsFeatureLicensed("Update");
            }
            catch (Exception)
            {
                return null;
            }

            return data;
        }

        /// <summary>
        /// Check to see if the license is activated and genuine.
        /// </summary>
        public bool Reverify()
        {
            bool isreverify = false;
            try
            {
                _IsGenuine = turboActivate.Reverify();

                if (_IsGenuine == IsGenuineResult.Genuine || _IsGenuine == IsGenuineResult.GenuineFeaturesChanged)
                    isreverify = true;
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to determine if license is genuine. " + ex.Message);
            }

            return isreverify;
        }

        public void SetProxy(ProxySettings proxy)
        {
            if (proxy != null)
                TurboActivate.hproxy = string.IsNullOrEmpty(proxy.Server) ? null : proxy.LimeLm();
        }
    }
}
