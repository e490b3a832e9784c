namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// The user's account: its profile.
    /// </summary>
    public class UserAccount
    {
        public AccountProfile Profile { get; set; } = new AccountProfile();
    }

    /// <summary>
    /// Where the account's profile files are kept, and the name they share.
    /// </summary>
    public class AccountProfile
    {
        public string Folder { get; set; }

        public string Name { get; set; }
    }
}
