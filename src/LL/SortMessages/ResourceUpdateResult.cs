/*
 * Result codes for a resource update, with every failure negative.
 */
namespace SydaVan.LL.SortMessages
{
    public enum ResourceUpdateResult
    {
        HTTPerror       = -9,
        FTPerror        = -8,
        SwitchError     = -7,
        SystemSettingsError = -6,
        SystemSettingsNotFound = -5,
        InvalidLicence  = -4,
        LoggingError    = -3,
        AlreadyRunning  = -2,
        Failed          = -1,
        /// <summary>
        /// Takes its value from the member before it: Failed is -1, so UpdateOK is 0.
        /// </summary>
        UpdateOK,
        NoUpdates = 2
    }
}
