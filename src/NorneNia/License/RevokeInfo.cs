using System;

namespace SydaVan.NorneNia.License
{
    /// <summary>
    /// When a licence stops: its expiry date and the grace period after it, read from its permissions.
    /// </summary>
    public class RevokeInfo
    {
        private readonly Permissions permissions;

        public RevokeInfo(Permissions permissions)
        {
            this.permissions = permissions;
        }

        public bool IsExpired() => permissions.LicenceExpired;

        public DateTime ExpiryDateFromRevoke() => permissions.Expires;

        public double RemainingRevokeDays() => permissions.DaysLeft;

        public int RevokeGraceDays() => permissions.GracePeriod;
    }
}
