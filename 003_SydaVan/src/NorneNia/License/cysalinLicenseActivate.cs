/*
 * Wraps a TurboActivate instance to answer licensing questions for the application: whether it is
 * activated, genuine, revoked or offline, how many grace days remain, and which features are
 * licensed. DoVerification stores the IsGenuineEx result in IsGenuineProperty once per instance,
 * and IsGenuine, NotGenuine, IsRevoked and CheckIfActivated all read that stored value. Reverify
 * overwrites it later. Permissions are built on first read after activation and then kept.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using SydaVan.LL.Runtime;
using NLog;
using FilesystemData;
using wyDay.TurboActivate;
using kms.Filters;
using SydaVan.LL.Proxy;

namespace SydaVan.NorneNia.License
{
    public class cysalinLicenseActivate
    {
        #region Fields

        // Turbo Activate class
        private Permissions permissions;
        private TurboActivate ta;
        private bool isActivatedProperty = false;
        private bool isInternetErrorProperty = false;
        /// <summary>
        /// Set to true after the first verification and not reset anywhere here, so IsGenuineEx
        /// runs at most once per instance.
        /// </summary>
        private bool isOnVerificationProccess = false;
        private bool isOnErrorProcess = false;
        private bool hasinternet = false;
        /// <summary>
        /// Both day counts are passed together to IsGenuineEx and GetGraceDaysLeft, so the grace
        /// count matches the verification settings.
        /// </summary>
        private const uint VERIFY_ONLINE = 0;
        private const uint VERIFY_OFFLINE = 7;
        private bool isTrial;
        private IsGenuineResult IsGenuineProperty;

        #endregion

        #region Properties

        public Permissions Permissions
        {
            get
            {
                // A null result is not cached, so a read before activation, or after a failed
                // load, tries again on the next read.
                if (permissions != null)
                    return permissions;
                if (!ta.IsActivated())
                    return null;
                permissions = LoadPermissions();
                return permissions;
            }
            set { permissions = value; }
        }
        public bool IsActivated
        {
            // Runs a check on every read. The wrapped exception from CheckIfActivated is logged
            // and reported as false rather than thrown to the caller.
            get
            {
                try
                {
                    CheckIfActivated();
                    return isActivatedProperty;
                }
                catch (Exception ex)
                {
                    modDataPAF.LogManager.Error(SharedData.MyMessages.Translate(33410), ex);
                    isActivatedProperty = false;
                    return isActivatedProperty;
                }
            }
        }
        public bool IsGenuine
        {
            get
            {
                DoVerification();
                // A failed online check counts as genuine here, and CheckIfActivated treats it the
                // same way.
                if (IsGenuineResult.InternetError == IsGenuineProperty)
                    return true;
                return IsGenuineProperty == IsGenuineResult.Genuine ||
                        IsGenuineProperty == IsGenuineResult.GenuineFeaturesChanged;
            }
        }
        public int GraceDaysLeft {
            get
            {
                // isTrial is passed by ref, so each read may update that field.
                return (int)ta.GetGraceDaysLeft(VERIFY_ONLINE, VERIFY_OFFLINE, ref isTrial);
            }
        }
        public bool NotGenuine
        {
            get
            {
                DoVerification();
                return IsGenuineProperty == IsGenuineResult.NotGenuine;
            }
        }
        
        private void DoVerification()
        {
            if (!isOnVerificationProccess)
            {
                // The online activation file is checked and saved before IsGenuineEx, but its own
                // result is ignored here.
                ta.CheckAndSaveOnlineActivationFile();
                IsGenuineProperty = ta.IsGenuineEx(VERIFY_ONLINE, VERIFY_OFFLINE, true, false);
                isOnVerificationProccess = true;
            }
        }
        public bool IsRevoked
        {
            get
            {
                DoVerification();
                return IsGenuineProperty == IsGenuineResult.Revoked;
            }
        }
        public bool InternetError
        {
            get
            {
                IsGenuineResult result;

                // Only the first read contacts TurboActivate. Later reads return the stored flag.
                if (!isOnErrorProcess)
                {
                    result = ta.CheckAndSaveOnlineActivationFile();
                    isInternetErrorProperty = result == IsGenuineResult.InternetError;
                    isOnErrorProcess = true;
                }
                return isInternetErrorProperty;
            }
        }

        

        public bool CheckAndSavePKey(string productKey)
        {
            bool result = false;
            result = ta.SetProductKey(productKey, TA_Flags.TA_SYSTEM);
            return result;
        }

        public void ActivateKey(string productKey)
        {
            ta.ActivateKey(productKey);
        }

        public void ActivationRequestToFile(string filename, string extraData)
        {
            ta.ActivationRequestToFile(filename, extraData);
        }

        public void DeactivationRequestToFile(string filename)
        {
            ta.DeactivationRequestToFile(filename, false);
        }

        public void ActivateFromFile(string filename)
        {
            ta.ActivateFromFile(filename);
        }

        public void Deactivate()
        {
            // Only isActivatedProperty is cleared. The stored verification result and Permissions
            // stay as they were.
            ta.Deactivate(true);
            isActivatedProperty = false;
        }

        public IsGenuineResult DoCheck()
        {
            IsGenuineResult result = ta.CheckAndSaveOnlineActivationFile();
            return result;
        }

        public void CheckIfActivated()
        {
            // Cleared first so that any exception leaves the flag false.
            isActivatedProperty = false;
            try
            {
                DoVerification();
                isActivatedProperty = IsGenuineProperty == IsGenuineResult.Genuine ||
                    IsGenuineProperty == IsGenuineResult.GenuineFeaturesChanged || IsGenuineProperty == IsGenuineResult.InternetError;
            }
            catch (Exception ex)
            {
                this.isActivatedProperty = false;
                // The inner exception is not attached; only its message is appended to translated
                // text 33402.
                throw new CYSALINLicenseManagerException(SharedData.MyMessages.Translate(33402)+ex.Message);
            }
        }
        
        public bool IsFeatureLicensed(string feature, string defaultValue)
        {
            bool increaseValue;
            string featureValue = ta.GetFeatureValue(feature, defaultValue);
            // If TryParse fails, it sets increaseValue to false. For example, "True" gives true,
            // while "yes" or null gives false.
            if (featureValue != null)
                bool.TryParse(featureValue, out increaseValue);
            else
                increaseValue = false;
            return increaseValue;
        }
        public bool IsFeatureLicensed(string feature)
        {
            try
            {
                string featureValue = ta.GetFeatureValue(feature);
                // Convert.ToBoolean returns false for null. Text that is not a boolean throws, and
                // the catch turns that into false, as it does for any error from GetFeatureValue.
                return Convert.ToBoolean(featureValue);
            }
            catch
            {

                return false;
            }
        }

        //Apply specific business rules for reading license object
        private Permissions LoadPermissions()
        {
            // Fills the new object from the permissions XML, then sets several fields from feature
            // values. Any exception discards the partly filled object and returns null.
            Permissions p = modLicPAF.LicensingSchema.CreateNewPermissions();
            try
            {
                string o = ta.PermissionsXML;
                modLicPAF.LicensingSchema.LoadFromNodeChildNodes(p, o);
                // Exports keeps the raw feature string and defaults to "False".
                p.Exports = ta.GetFeatureValue("Exports", false.ToString());
                p.Groups = Convert.ToBoolean(ta.GetFeatureValue("Groups", ""));
                p.Installation = IsFeatureLicensed("Installation");
                p.Portables = IsFeatureLicensed("Portables");
                p.Archives = IsFeatureLicensed("Archives");
                return p;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool Reverify()
        {
            IsGenuineResult result;
            bool increaseValue = false;
            try
            {
                // This overwrites the stored result that IsGenuine, IsRevoked and the other checks
                // read. The once-only flag stays set, so those checks return this newer result
                // from now on.
                IsGenuineProperty = ta.CheckAndSaveOnlineActivationFile();
                result = IsGenuineProperty;

                // The check relies on the enum's numeric order and accepts every value from
                // Genuine up to GenuineFeaturesChanged.
                if (result >= IsGenuineResult.Genuine && result <= IsGenuineResult.GenuineFeaturesChanged)
                    increaseValue = true;

                return increaseValue;
            }
            catch (Exception ex)
            {
                throw new CYSALINLicenseManagerException(SharedData.MyMessages.Translate(33641) + ex.Message);
            }
        }

        #endregion Methods
        
        public void SetProxy(ProxySettings proxy)
        {
            // A null argument changes nothing. An empty Proxy string passes null, and otherwise
            // proxy.ToString() is used. The call is static, so it applies to every instance.
            if (proxy != null)
                TurboActivate.SetProxy(string.IsNullOrEmpty(proxy.Proxy) ? null : proxy.ToString());
        }
    }
}
