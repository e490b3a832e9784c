// Moved out of ActivateDps.cs (which also holds a second LimeLmLicense and other licence classes that stay out):
// a licence whose state is set by hand. No start, job or test uses it.
namespace SydaVan.NorneNia.License
{
    /// <summary>
    /// Every flag is set by hand, so callers can supply a fixed licence state in place of a live
    /// check.
    /// </summary>
    public class DummyLmLimeLicense : ILimeLmLicense
    {
        public bool IsFloating { get; set; }
        public bool FailedToGetLease { get; set; }


        public bool IsActivated { get; set; }

        public bool IsGenuine { get; set; }

        public bool NotGenuine { get; set; }
        public bool InternetError { get; set; }
        public bool IsRevoked { get; set; }

        public Permissions Permissions { get; set; }

        // The members of the built licence interface that this double lacks: each answers "not licensed"
        // (no trial, no days, not valid), and a lease request fails.
        public bool RetryVerification() => false;
        public void CleanUpFloat() { }
        public void GetLease(string dataPath) => FailedToGetLease = true;
        public void DropLease() { }
        public void Deactivate() { }
        public void CheckFloat(string datPath) { }
        public void CheckActivate() { }
        public int GraceDaysLeft() => 0;
        public bool IsTrial => false;
        public int TrialDaysRemaining => 0;
        public bool NeedsReactivation => false;
        public bool RequiresActivation => true;
        public void Refresh() { }
        public void RequestLease(string datPath) => FailedToGetLease = true;
        public void UpdateActivation(cysalinLicenseActivate activation) { }
        public RevokeInfo GetRevokeInfo() => null;
        public bool IsValid => false;
        public bool IsTimeLimited => false;
        public bool GracePeriodExpired => true;
    }
}
