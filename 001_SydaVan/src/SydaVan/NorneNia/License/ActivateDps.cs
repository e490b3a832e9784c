/*
 * Holds license state through TurboActivate and TurboFloat. cysalinLicenseActivate creates a
 * TurboActivate instance and runs one genuine check in its constructor, storing the result in igr.
 * IsGenuine, NotGenuine, IsRevoked and InternetError are all worked out from that stored result on
 * each read. LimeLmLicense exposes those flags by passing through to its activation object, and
 * picks float or activation permissions. Permissions carries the license terms and feature
 * switches.
 */
using System;
using wyDay.TurboActivate;
using wyDay.TF;
using SydaVan.LL;
using SydaVan.LL.FileCreation;
using SydaVan.LL.TSBdataReader.SystemFields;
using SydaVan.LL.Proxy;
using SydaVan.LL.Utilitys;
using System.Xml.Serialization;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.MachineCode;
using NLog;
using NLog.Fluent;

namespace SydaVan.NorneNia.License
{
    public class LimeLmLicense : ILimeLmLicense
    {
        readonly string licenseString;
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private const string PRODKEY = "YOUR_LIMELM_API_KEY";

        public bool Testing { get; set; }

        /// <summary>
        /// When CysalinLmFloat is null, gpp falls back to the activation permissions, while
        /// TurboFloat below reads through it and throws.
        /// </summary>
        CysalinFloat CysalinLmFloat;
        cysalinLicenseActivate CysalinLmV9;

        public cysalinLicenseActivate Activation { get => this.CysalinLmV9; }

        bool isActivated;
        bool isGenuine;
        bool notGenuine;
        bool internetError;

        ProxySettings proxy;

        public bool IsFloating { get; set; }

        public bool FailedToGetLease { get; set; }


        /// <summary>
        /// These getters pass through to CysalinLmV9 and throw if it has not been assigned.
        /// </summary>
        public bool IsActivated
        {
            get => CysalinLmV9.IsActivated;
        }

        public bool IsGenuine => this.CysalinLmV9.IsGenuine;

        public bool NotGenuine => this.CysalinLmV9.NotGenuine;

        public bool InternetError => this.CysalinLmV9.InternetError;


        public bool IsRevoked => this.CysalinLmV9.IsRevoked;


        public TurboFloat TurboFloat => this.CysalinLmFloat.TurboFloat;

        /// <summary>
        /// Uses the float permissions when a float instance exists and falls back to the activation
        /// permissions otherwise. CysalinLmV9 must be set before this is read.
        /// </summary>
        Permissions gpp => this.CysalinLmFloat == null ? this.CysalinLmV9.Permissions : this.CysalinLmFloat.Permissions;

        /// <summary>
        /// Stored on its own; setting it does not change the float or activation permissions that
        /// gpp reads.
        /// </summary>
        public Permissions Permissions { get; set; }
    }

    public class CysalinFloat
    {
        public TurboFloat TurboFloat { get; }
        private Permissions gpp;

        public Permissions Permissions
        {
            get { return gpp; }
            set { gpp = value; }
        }
    }


    public class cysalinLicenseActivate
    {
        Permissions gpp;

        public Permissions Permissions { get => this.gpp; set => gpp = value; }

        TurboActivate ta;
        /// <summary>
        /// Both constants go to the TurboActivate constructor together with the version GUID.
        /// </summary>
        private const uint TA_FAIL_THIS_DAY = 0;
        private const uint TA_FAIL_DAYS_TO_CHECK = 7;

        bool isActivated;

        public bool IsActivated
        {
            // Reads Permissions, so it throws while Permissions is unset; a GracePeriod of 0
            // reports false.
            get => this.Permissions.GracePeriod > 0;
        }

        bool isGenuine;

        public bool IsGenuine
        {
            get
            {
                // Genuine and GenuineGrace count as genuine; every other result counts as not
                // genuine, including igr's default when the constructor's check threw.
                return igr == IsGenuineResult.Genuine || igr == IsGenuineResult.GenuineGrace;
            }
        }

        public int GraceDaysLeft
        {
            // Asks TurboActivate on each read; -1 marks the case where ta is null.
            get => ta == null ? -1 : ta.GraceDaysLeft();
        }

        bool notGenuine;

        public bool NotGenuine
        {

            get => !this.IsGenuine;
        }

        bool isRevoked;

        public bool IsRevoked
        {
            get => this.ta == null ? false : this.igr == IsGenuineResult.Revoked;
        }

        bool internetError;

        public bool InternetError
        {
            // A null ta or a revoked result gives false; otherwise only FailedValidation or
            // FailedWindowsValidation give true. For example, Revoked gives false and
            // FailedValidation gives true.
            get => ta == null ? false : IsRevoked ? false : !IsRevoked && (this.igr == IsGenuineResult.FailedValidation ||
                    this.igr == IsGenuineResult.FailedWindowsValidation);
        }


        IsGenuineResult igr;

        public cysalinLicenseActivate()
        {
            // Created outside the try, so an exception from the TurboActivate constructor is not
            // caught here and the object is never built.
            ta = new TurboActivate("YOUR_TURBOACTIVATE_VERSION_GUID", TA_FAIL_THIS_DAY, TA_FAIL_DAYS_TO_CHECK);

            try
            {
                Log.Info().Message("Activating...").Write();
                IsGenuineResult isTaGenuine = ta.IsGenuineEx(true, false, 0);

                if (isTaGenuine != IsGenuineResult.Genuine && isTaGenuine != IsGenuineResult.GenuineGrace)
                {
                    if (ta.IsActivated()) Log.Info().Message("Activated").Write(); else Log.Info().Message("Not Activated").Write();
                    Log.Info().Message($"Genuine check result - {isTaGenuine.ToString()}").Write();
                }
                else
                {
                    Log.Info().Message("Offline mode").Write();
                }

                // Set only after the check and the logging succeed; if IsGenuineEx throws, igr
                // keeps its default value.
                igr = isTaGenuine;

            }
            catch (TurboActivateException e)
            {
                // In an interactive session FatalError throws, so construction fails; otherwise it
                // only logs, and the constructor returns with igr at its default.
                FatalError(e.GetMessageTransInfo());
            }
        }

        void FatalError(string strInfo)
        {
            switch (Environment.UserInteractive)
            {
                case true:
                    throw new Exception($@"{strInfo}
                Please contact 
support@helpdesk.example or +44 (0)100 000 0000 for help.");
                default:
                    Log.Fatal().Message($@"{strInfo},
                Please contact 
support@helpdesk.example or +44 (0)100 000 0000 for help.").Write();
                    break;
            }
        }




    }


    public class Permissions
    {
        public string ProductKey { get; set; }
        public bool MultipleInvocations { get; set; }
        /// <summary>
        /// Expires defaults to DateTime.MaxValue and ProductEdition to Starter until they are set.
        /// </summary>
        public DateTime Expires { get; set; } = DateTime.MaxValue;
        public double DaysLeft { get; }

        bool notGenuineOrRevoked;
        public bool NotGenuineOrRevoked
        {
            // Setting false does not clear the other two conditions: with DaysLeft at -1 the
            // getter still returns true.
            get => notGenuineOrRevoked || this.LicenceExpired || this.DaysLeft < 0;
            set => notGenuineOrRevoked = value;
        }

        public string Company { get; set; }
        public int GracePeriod { get; }
        public bool LicenceExpired { get; }
        public bool Automation { get; set; }
        public bool ODBC { get; set; }
        public ProductEdition ProductEdition { get; set; } = ProductEdition.Starter;
    }

}
