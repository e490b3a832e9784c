/*
 * Run styles numbered 0 to 4: two error cases first, then three proxy variants.
 */
namespace SydaVan.LL.UpdateHelper
{
    public enum RunStyle
    {
        AlreadyRunningError = 0,
        OtherError = 1,
        Proxy = 2,
        AutoCheckProxy = 3,
        LogDirProxy = 4
    }
}
