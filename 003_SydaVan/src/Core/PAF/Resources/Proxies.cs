namespace SydaVan.Core.PAF.Resources
{
    // Forwarders for the calls in the PAF lookup loaders, each to the member it stands for.

    internal static class Holder311
    {
        public static void Advance(ISplash1 splash) => splash.Update();
    }
}
