namespace wyDay.TurboActivate
{
    /// <summary>
    /// Positional values. Genuine and GenuineFeaturesChanged both count as genuine, and
    /// InternetError and InternetDelayed are results that can be tried again.
    /// </summary>
    public enum IsGenuineResult
    {
        Genuine,
        GenuineFeaturesChanged,
        NotGenuine,
        NotGenuineInVM,
        InternetError,      //couldn't reach the licensing server (user's internet is down or you don't have internet)
        Revoked,            //the key was revoked
        InternetDelayed     //internet is just being super slow
    }
}
