/*
 * Converts a base exit code into the DPS exit code with the same numeric value.
 */
using SydaVan.Engine.Base;

namespace SydaVan.Engine.Dps.Api
{
    public class BaseExitConverter
    {
        public static DpsExitCode DpsCodeFromBase(BaseExitCode code)
        {
            return (DpsExitCode) code;
        }
    }
}
