/*
 * Wraps a TurboFloat client so the program can hold a floating license lease and read licensed
 * features from it. The constructor creates the client and registers a lease callback. GetLease
 * requests a lease only when none is held, and turns TurboFloat errors into exceptions with
 * looked-up messages. Permissions are built once through Licenses.GetLicensePermissions and cached
 * here; DropLease releases the lease and clears the permissions Licenses holds.
 */
using System;
using wyDay.TF;

namespace SydaVan.NorneNia.License
{
    /// <summary>
    /// CYSALINFloat is the top level class for NorneNia licensing when excuting using TurboFloat licensing.
    /// </summary>
    public class CysalinFloat
    {
        /// <summary>
        /// Stays null if the constructor's TurboFloat creation throws; DropLease checks for this,
        /// other members do not.
        /// </summary>
        private TurboFloat m_turboFloat;
        private Permissions m_permissions;

        /// <summary>
        /// Contructs a CYSALINFloat object using to given TurboFloat guide and .dat file path
        /// </summary>
        /// <param name="limeLmVersionGuid">TurboFloat (Lime L/M) version GUID</param>
        /// <param name="datPath">Path to the Lime L/M generated .dat file</param>
        public CysalinFloat(string limeLmVersionGuid, string datPath)
        {
            try
            {
                this.m_turboFloat = new TurboFloat(limeLmVersionGuid, datPath);
                this.m_turboFloat.LeaseCallback = new LeaseCallbackHandler(this.cysalinFloat_LeaseCallback);
            }
            catch (Exception ex)
            {
            }
        }

        public Permissions Permissions
        {
            get
            {
                // Lazy load: the first read asks Licenses to build permissions for this object,
                // and later reads reuse the cached value. A null result is not cached, so the next
                // read asks again.
                if (this.m_permissions == null)
                    return this.m_permissions = Licenses.GetLicensePermissions(this);
                return this.m_permissions;
            }
            set
            {
                this.m_permissions = value;
            }
        }

        public TurboFloat TurboFloat
        {
            get
            {
                return this.m_turboFloat;
            }
        }

        private Permissions GetNativeLicensePermissions()
        {
            Permissions permissions = new Permissions();
            try
            {
                // The lease comes first because the feature values below are read from the leased
                // license. If GetLease throws, the catch returns null rather than a partly filled
                // Permissions.
                this.GetLease();
                permissions.Message = "";
                permissions.Edition = this.m_turboFloat.GetFeatureValue(StringTable.Lookup(89461), StringTable.Lookup(89464));
                // Convert.ToInt32 throws on text that is not a number, which also ends in the
                // catch and returns null.
                permissions.MaxRecords = Convert.ToInt32(this.m_turboFloat.GetFeatureValue(StringTable.Lookup(89344), ""));
                permissions.IsLicensed = this.IsFeatureLicensed(StringTable.Lookup(89447));
                permissions.PdfOutput = this.IsFeatureLicensed(StringTable.Lookup(89439));
                permissions.CommandLine = this.IsFeatureLicensed(StringTable.Lookup(89379));
                return permissions;
            }
            catch (Exception ex)
            {
                string message = ExceptionDescriber.GetExceptionMessages(ex);
                return null;
            }
        }

        public void DropLease()
        {
            // Both checks make the call do nothing when no client exists or no lease is held, so
            // calling it twice is harmless.
            if (this.m_turboFloat != null && this.m_turboFloat.HasLease)
            {
                this.m_turboFloat.DropLease();
                Licenses.ClearLicensePermissions();
            }
        }

        private void cysalinFloat_LeaseCallback(object sender, StatusArgs e)
        {
            if (e.Status != TF_LeaseStatus.TF_CB_FEATURES_CHANGED)
                return;
        }

        public LicenseStatus GetLease()
        {
            LicenseStatus licenseStatus = LicenseStatus.Undefined;
            try
            {
                // Calling GetLease while a lease is held sends no new request.
                if (!this.m_turboFloat.HasLease) { this.m_turboFloat.RequestLease(); }
            }
            catch (ServerException ex)
            {
                throw new Exception(MessageFormatter2.FormatMessage(StringTable.Lookup(89402), ExceptionDescriber.GetExceptionMessages(ex)));
            }
            catch (TurboFloatException ex)
            {
                // The checks run in this order, and any TurboFloatException not matched here falls
                // through to the generic message.
                if (ex is InternetException)
                    throw Licenses.GetLicenseException(ExceptionDescriber.GetExceptionMessages(ex));
                if (ex is WrongServerProductException)
                    throw new Exception(StringTable.Lookup(89846));
                if (ex is NoFreeLeasesException)
                    throw Licenses.GetLicenseException();
                throw new Exception(MessageFormatter2.FormatMessage(StringTable.Lookup(89668), ExceptionDescriber.GetExceptionMessages(ex)));
            }
            // The returned status is always Undefined; success shows only as returning without an
            // exception.
            return licenseStatus;
        }

        public bool IsFeatureLicensed(string feature)
        {
            bool flag = default(bool);
            // The second argument is the value used when the feature is absent; the result is true
            // only when the value equals the looked-up string.
            flag = this.m_turboFloat.GetFeatureValue(feature, StringTable.Lookup(89642)) == StringTable.Lookup(89652);
            return flag;
        }

        public bool IsFeatureLicensed(string feature, string defaultValue)
        {
            bool flag = default(bool);
            // Unlike the one-argument overload, the caller supplies the default, and a different
            // table entry is compared against.
            flag = this.m_turboFloat.GetFeatureValue(feature, defaultValue) == StringTable.Lookup(90050);
            return flag;
        }
    }
}
