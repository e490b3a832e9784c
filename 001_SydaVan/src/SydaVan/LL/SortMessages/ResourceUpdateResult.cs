/*
 * Resource update outcomes: UpdateOK is 0, NoUpdates is 2, no member has the value 1, and every
 * failure is negative, down to -9.
 */
namespace SydaVan.LL.SortMessages
{
    #region ResourceUpdateResult
    public enum ResourceUpdateResult
    {
        HTTPerror = -9,
        FTPerror = -8,
        SwitchError = -7,
        SystemSettingsError = -6,
        SystemSettingsNotFound = -5,
        InvalidLicence = -4,
        LoggingError = -3,
        AlreadyRunning = -2,
        Failed = -1,
        UpdateOK = 0,
        NoUpdates = 2
    }
    #endregion

}
