// Forwarders for the obfuscator's helper classes that the PAF classes (BurstBase, BurstFull, DPSFinder …) call.
using SydaVan.Core.PAF;

namespace SydaVan.Core.Addresses
{
    internal static class Fields
    {
        public static string FormatName(BurstBase b, bool clean) { return b.SubBuildingName(clean); }
    }
}
