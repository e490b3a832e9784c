using SydaVan.Engine.Dps.Params;
using SydaVan.NorneNia.License;

namespace SydaVan.Engine.Dps.Api
{
    /// <summary>
    /// The answer to an attempt to run the API on an evaluation copy: its evaluation has expired.
    /// </summary>
    public static class SwiftApiEvalationExpired
    {
        public static DpsExitCode Process(ReportParams reportParams, DpsSystemSettings systemSettings, ref ILimeLmLicense licence)
        {
            return DpsExitCode.LicenceExpired;
        }
    }
}
