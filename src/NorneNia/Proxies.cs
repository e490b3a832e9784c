// Forwarders that fmMain's licence handler (OnActivateLicenseClick) calls. That code stays as it is, so they stay
// too, nested in the window: each forwards to a form, a licence or settings member, or a control.
using System.Windows.Forms;
using SydaVan.Engine.Dps.Params;
using SydaVan.NorneNia.License;
using SydaVan.Winforms.Designer.DpsImportControls;

namespace SydaVan.NorneNia
{
    public partial class fmMain
    {
        private static class SingletonHolder0202 { public static Permissions sck(ILimeLmLicense l) => l.Permissions; }
        private static class SingletonHolder0552 { public static bool sfd(Permissions p) => p.CanBatch; }
        private static class SingletonHolder0782 { public static DialogResult sgx(Form f) => f.ShowDialog(); }
        private static class SingletonHolder2522 { public static void sul(ucDefineInputsDps c) => c.DisableProcessing(); }
        private static class SingletonHolder448 { public static string tjp(DpsSystemSettings s) => s.PathDatabase; }
        private static class SingletonHolder449
        {
            public static LicenseAboutForm tjr(ILimeLmLicense license, DpsSystemSettings settings, string orgId, string devId, string srcPath, fmMain owner, LicenceTypeCallback callback) =>
                new LicenseAboutForm(license, settings, orgId, devId, srcPath, owner, callback);
        }
    }
}
