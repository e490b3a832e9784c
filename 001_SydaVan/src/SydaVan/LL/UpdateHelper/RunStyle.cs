/*
 * AlreadyRunningError is 0, making it default(RunStyle) for unassigned fields.
 */
namespace SydaVan.LL.UpdateHelper
{
    public enum RunStyle
    {
        AlreadyRunningError,
        OtherError,
        Proxy,
        AutoCheckProxy,
        LogDirProxy
    }
}
