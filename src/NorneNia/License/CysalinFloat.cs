/*
 * Wraps a TurboFloat floating-license handle and turns its lease and feature values into a
 * Permissions object. The constructor builds the handle and subscribes a lease callback,
 * swallowing any failure, so the handle can stay null. Reading Permissions obtains a lease when
 * none is held and reads the features once, caching the result until it is set again. GetLease
 * reports failures only as Cysalin exception types, and DropLease releases and frees the handle
 * only while a lease is held.
 */
using System;

using SydaVan.Security.Crypto;
using SydaVan.Encode;

using wyDay.TF;

namespace SydaVan.NorneNia.License
{
    public class CysalinFloat
    {
        // Purpose:         Confirm that the License is still valid
        //                  

        TurboFloat tf;
        /// <summary>
        /// Cached result; it stays null after a failed load, so the next read of Permissions tries
        /// again.
        /// </summary>
        Permissions p;
        public CysalinFloat(string limeLmVersionGuid, string datPath)
        {
            try
            {
                // Ensure that the TurboFloat product is initialized
                tf = new TurboFloat(limeLmVersionGuid, datPath);
                tf.ExtraDataReceivedLeaseOffline += feature_CallBack;
            }
            catch (Exception e) { }
        }

        #region Properties
        public Permissions Permissions
        {
            get
            {
                if (p == null)
                {
                    p = GetPermissions();
                }
                return p;
            }
            // Assigning null forces a fresh lease check and feature read on the next get.
            set { p = value; }
        }

        public TurboFloat TurboFloat
        {
            get { return tf; }
        }
        #endregion

        #region Methods
        Permissions GetPermissions()
        {
            Permissions newP = new Permissions();
            try
            {
                // Any exception from leasing or reading features sends the catch below to return
                // null.
                this.GetLease();

                newP.processors = "";
                newP.users = this.TurboFloat.GetFeatureValue("users", "");
                // Seats arrive as text and are parsed to a number, so a missing or non-numeric
                // value becomes 0.
                newP.seats = Normalise(this, TurboFloat.GetFeatureValue("seats", ""));
                newP.bankall = IsFeatureLicensed("bankall");
                newP.bankone = IsFeatureLicensed("bankone");
                newP.bankk = IsFeatureLicensed("bankk");
            }
            catch (Exception) { newP = null; }

            return newP;
        }

        public void DropLease()
        {
            if (this.TurboFloat != null)
            {
                // Release and Free run only when a lease is held; without one the handle is left
                // as it is.
                if (CysalinSetOffline.TurboFloatIsLeased(this.TurboFloat))
                {
                    this.TurboFloat.ReleaseLease();
                    TurboFloat.Free();
                }
            }
        }

        void feature_CallBack(object sender, StatusArgs e)
        {
            if (e.Status == TF_LeaseStatus.TF_CB_FEATURES_CHANGED)
            {
            }
        }

        public LicenseStatus GetLease()
        {
            // Nothing reassigns this, so the method always returns Undefined and reports problems
            // by throwing.
            LicenseStatus ls = LicenseStatus.Undefined;

            try
            {
                if (!CysalinSetOffline.TurboFloatIsLeased(this.TurboFloat))      // note we are looking to see if we have a lease
                {
                    this.TurboFloat.ObtainLease();
                }
            }
            catch (ServerException e)
            {
                // Every failure reaches callers as a Cysalin exception type, so they need not
                // reference TurboFloat exceptions.
                throw new CysalinException("Unhandled exception Message:" + e.Message);

            }
            catch (TurboFloatException e)
            {
                // Each recognised TurboFloat exception maps to its own Cysalin type; any other
                // falls through to the generic CysalinException at the end.
                if (e is InternetException)
                {
                    throw new CysalinNoInternetException(e.Message);
                }

                // if we are in the wrong installation then we should not be granted a lease(have a lease)
                if (e is WrongServerProductException)
                {
                    throw new CysalinException("Wrong Installation.");
                }

                if (e is NoFreeLeasesException)
                {
                    throw new CysalinNoFreeLicenceException();
                }

                throw new CysalinException("Unhandled exception Message:" + e.Message);
            }

            return ls;
        }

        internal static long Normalise(CysalinFloat f, string value)
        {
            long v = 0;

            // Empty, non-numeric or overflowing text fails the parse, so "12" gives 12 while "abc"
            // or "" gives 0.
            if (long.TryParse(value, out v) == false)
            {
                v = 0;
            }

            return v;
        }

        public bool IsFeatureLicensed(string feature)
        {
            bool featureLicensed = false;

            // A feature the license lacks falls back to "0" before IsTrue is applied.
            featureLicensed = TurboFloat.GetFeatureValue(feature, "0").IsTrue();

            return featureLicensed; // otherwise it does not exist, or its value is false
        }

        public bool IsFeatureLicensed(string feature, string defaultValue)
        {
            bool featureLicensed = false;

            // Unlike the overload above, the caller chooses the fallback used when the feature is
            // absent.
            featureLicensed = TurboFloat.GetFeatureValue(feature, defaultValue).IsTrue();

            return featureLicensed; // otherwise it does not exist, or its value is false
        }
        #endregion
    }
}
