/*
 * Contract for a licence object that reports activation, genuineness, trial, grace and revocation
 * state. It also manages a floating lease: requesting, getting, checking, dropping and cleaning it
 * up, with a data path passed where one is needed.
 */
namespace SydaVan.NorneNia.License
{
    public interface ILimeLmLicense
    {
        /// <summary>
        /// IsFloating, FailedToGetLease and Permissions are settable; the other state properties
        /// are read-only.
        /// </summary>
        bool IsFloating { get; set; }
        bool FailedToGetLease { get; set; }
        bool IsActivated { get; }        
        bool IsGenuine { get; }        
        /// <summary>
        /// NotGenuine is declared separately from IsGenuine, so it is not tied to being its
        /// negation.
        /// </summary>
        bool NotGenuine{get;}
        bool InternetError { get; }
        bool IsRevoked { get; }
        Permissions Permissions { get; set; }
        bool RetryVerification();        
        void CleanUpFloat();
        void GetLease(string dataPath);
        void DropLease();
        void Deactivate();            
        void CheckFloat(string datPath);
        void CheckActivate();
        int GraceDaysLeft();
        bool IsTrial { get; }
        int TrialDaysRemaining { get; }
        bool NeedsReactivation { get; }
        bool RequiresActivation { get; }
        void Refresh();
        void RequestLease(string datPath);
        void UpdateActivation(cysalinLicenseActivate activation);
        RevokeInfo GetRevokeInfo();
        bool IsValid { get; }
        bool IsTimeLimited { get; }
        bool GracePeriodExpired { get; }
    }
}
