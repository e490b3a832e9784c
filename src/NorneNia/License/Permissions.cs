/*
 * Holds the licence state for one product key as plain settable properties, and works out the
 * time-based answers from Expires against the local clock each time they are read. DaysLeft
 * compares exact times. GracePeriod and LicenceExpired compare calendar dates after adding a
 * seven-day grace, so LicenceExpired is true exactly when GracePeriod is negative.
 */
using System;

namespace SydaVan.NorneNia.License
{
    public class Permissions
    {
        private string productKey;

        public string ProductKey
        {
            get { return productKey; }
            set { productKey = value; }
        }

        private bool multipleInvocations;

        public bool MultipleInvocations
        {
            get { return multipleInvocations; }
            set { multipleInvocations = value; }
        }

        private DateTime expires;

        public DateTime Expires
        {
            get { return expires; }
            set { expires = value; }
        }

        /// <summary>
        /// Includes the time of day, so the result is fractional and turns negative once Expires
        /// has passed; for example, expiring at 18:00 when it is now 06:00 the same day gives 0.5.
        /// </summary>
        public double DaysLeft
        {
            get 
            {
                TimeSpan ts = this.Expires - DateTime.Now;
                return ts.TotalDays;
            }
        }

        private bool notGenuineOrRevoked;

        public bool NotGenuineOrRevoked
        {
            get { return notGenuineOrRevoked; }
            set { notGenuineOrRevoked = value; }
        }

        private string company;

        public string Company
        {
            get { return company; }
            set { company = value; }
        }

        /// <summary>
        /// Counts whole calendar days left until Expires plus seven days, ignoring time of day; for
        /// example, Expires three days ago gives 7 - 3 = 4, and the last grace day gives 0.
        /// </summary>
        public int GracePeriod
        {
            get 
            {
                int gracePeriod = 7;
                TimeSpan ts = new TimeSpan();
                DateTime d = this.Expires;
                // AddDays throws ArgumentOutOfRangeException if Expires lies within seven days of
                // DateTime.MaxValue.
                d = d.AddDays(gracePeriod);
                ts = d.Date - DateTime.Now.Date;
                return (int)ts.TotalDays;
            }
        }

        /// <summary>
        /// Uses the same date arithmetic as GracePeriod, so on the final grace day (GracePeriod 0)
        /// this is still false and only becomes true the day after.
        /// </summary>
        public bool LicenceExpired
        {
            get
            {
                bool lov = false;
                int gracePeriod = 7;
                DateTime d = this.Expires;
                d = d.AddDays(gracePeriod);
                DateTime n = DateTime.Now;
                lov = d.Date < n.Date;
                return lov;
            }
        }

        private bool automation;

        public bool Automation
        {
            get { return automation; }
            set { automation = value; }
        }

        private bool odbc;

        public bool ODBC
        {
            get { return odbc; }
            set { odbc = value; }
        }

        private ProductEdition productEdition;

        public ProductEdition ProductEdition
        {
            get { return productEdition; }
            set { productEdition = value; }
        }

        // Filled from the activation's features.
        public string LicenseType { get; set; }
        public int MaxRecords { get; set; }
        public bool CanExport { get; set; }
        public bool CanBatch { get; set; }
        public bool CanUpdate { get; set; }

        // Filled from a floating lease's features.
        public string processors { get; set; }
        public string users { get; set; }
        public long seats { get; set; }
        public bool bankall { get; set; }
        public bool bankone { get; set; }
        public bool bankk { get; set; }

        // Set for third-party billing.
        public bool LimitedPermissions { get; set; }
        public string LimitingReason { get; set; }
        public DateTime ActivationExpiry { get; set; }
        public bool GraceBehaviour { get; set; }
        public bool PreventOfflineActivation { get; set; }

        // Read by the licence dialogs and the main window.
        public bool IsDisabled => NotGenuineOrRevoked;
        public string Description => LicenseType;
        /// <summary>
        /// Any non-null processors value counts as floating, including an empty string.
        /// </summary>
        public bool IsFloat => processors != null;

    }


}
