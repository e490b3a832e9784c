// Obfuscator helpers fmMain calls: each member forwards to the framework, to a control or settings member, or to a
// member of the window (so they are nested in it), worked out from the call site and the window's readable pieces.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SydaVan.Engine.Dps.Params;
using SydaVan.IO.Options;
using SydaVan.LL.SortMessages;
using SydaVan.LL.Swift.Options;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.LL.Swift.Options.OutputOptions;
using SydaVan.NorneNia.License;
using SydaVan.Winforms.Designer.DpsImportControls;
using SydaVan.Winforms.Designer.DPSOutputControls;
using SydaVan.Winforms.Designer.GenerateControls;

namespace SydaVan.NorneNia
{
    public partial class fmMain
    {
        // Settings, defaults and the dialogs (fmMain.4).
        private static class SingletonHolder0122 { public static string sbu(string format, object arg) => string.Format(format, arg); }
        private static class SingletonHolder0202 { public static Permissions sck(ILimeLmLicense l) => l.Permissions; }
        private static class SingletonHolder0552 { public static bool sfd(Permissions p) => p.CanBatch; }
        private static class SingletonHolder0782 { public static DialogResult sgx(Form f) => f.ShowDialog(); }
        private static class SingletonHolder2192 { public static string srv(DpsSystemSettings s) => s.PathDatabase; }
        private static class SingletonHolder2202 { public static void srx(ucDefineInputsDps c, string folder) => c.DatabaseFolder = folder; }
        private static class SingletonHolder2232 { public static string ssd(DpsSystemSettings s) => s.OutputFolder; }
        private static class SingletonHolder2242 { public static void ssf(OutputTabDPS c, string folder) => c.DataOutputFolder = folder; }
        private static class SingletonHolder2312 { public static CIP sst(DpsSystemSettings s) => s.ContinuousImprovementProgram; }
        private static class SingletonHolder2372 { public static bool stf(CIP c) => c.Active; }
        private static class SingletonHolder2382 { public static Guid sth(CIP c) => c.Id; }
        private static class SingletonHolder2392 { public static bool stj(Guid a, Guid b) => a == b; }
        private static class SingletonHolder2402 { public static Guid stl() => Guid.NewGuid(); }
        private static class SingletonHolder2412 { public static void stn(CIP c, Guid id) => c.Id = id; }
        private static class SingletonHolder2442 { public static void stu(DpsSystemSettings s, string path) => s.Save(path); }
        private static class SingletonHolder2522 { public static void sul(ucDefineInputsDps c) => c.DisableProcessing(); }
        private static class SingletonHolder2552
        {
            public static DialogResult sur(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBoxEx.Show(text, caption, buttons, icon);
        }
        private static class SingletonHolder3902 { public static string tfc(UserOptions o) => o.OptionsFilePath; }
        private static class SingletonHolder3912 { public static void tfe(fmMain f, string path, string message) => f.OpenFileOrReportError(path, message); }
        private static class SingletonHolder3922 { public static string tfg(string path, string extension) => Path.ChangeExtension(path, extension); }
        private static class SingletonHolder3932 { public static DefaultsEditor tfi() => new DefaultsEditor(); }
        private static class SingletonHolder3942 { public static void tfk(DefaultsEditor f, string caption) => f.FormCaption = caption; }
        private static class SingletonHolder3952 { public static void tfm(DefaultsEditor f, object selected) => f.SelectedObject = selected; }
        private static class SingletonHolder3962 { public static Assembly tfo() => Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly(); }
        private static class SingletonHolder3972 { public static string tfq(Assembly a) => a.GetName().Name; }
        private static class SingletonHolder3982 { public static void tfs(DpsDefaultOptions o, string path) => o.ToXmlFile(path); }
        private static class SingletonHolder448 { public static string tjp(DpsSystemSettings s) => s.PathDatabase; }
        private static class SingletonHolder449
        {
            public static LicenseAboutForm tjr(ILimeLmLicense license, DpsSystemSettings settings, string orgId, string devId, string srcPath, fmMain owner, LicenceTypeCallback callback) =>
                new LicenseAboutForm(license, settings, orgId, devId, srcPath, owner, callback);
        }

        // Tool buttons and status labels (fmMain.4). No images ship with the parts: every button image is none.
        private static class SingletonHolder0392 { public static void sdw(Button b, Color c) => b.FlatAppearance.BorderColor = c; }
        private static class SingletonHolder0662 { public static string sfz(object o) => Convert.ToString(o); }
        private static class SingletonHolder1022 { public static void siu(Control c, bool visible) => c.Visible = visible; }
        private static class SingletonHolder1162 { public static void sjw(Control c, Point p) => c.Location = p; }
        private static class SingletonHolder1182 { public static void ska(Control c, Size s) => c.Size = s; }
        private static class SingletonHolder1302 { public static Color sky() => SystemColors.Control; }
        private static class SingletonHolder1312 { public static void sla(Control c, Color color) => c.BackColor = color; }
        private static class SingletonHolder3992 { public static bool tfu(Control c) => c.Visible; }
        private static class SingletonHolder4002 { public static Image tfw(ButtonBase b) => b.Image; }
        private static class SingletonHolder4012 { public static object tfy(Control c) => c.Tag; }
        private static class SingletonHolder4022 { public static int tga(string s) => Convert.ToInt32(s); }
        private static class SingletonHolder4042 { public static void tge(ButtonBase b, Image image) => b.Image = image; }
        private static class SingletonHolder4032 { public static Image tgc() => null; }
        private static class SingletonHolder4052 { public static Image tgg() => null; }
        private static class SingletonHolder4062 { public static Image tgi() => null; }
        private static class SingletonHolder4072 { public static Image tgk() => null; }
        private static class SingletonHolder4082 { public static Image tgm() => null; }
        private static class SingletonHolder4092 { public static Image tgo() => null; }
        private static class SingletonHolder4102 { public static Image tgq() => null; }
        private static class SingletonHolder4112 { public static Image tgs() => null; }
        private static class SingletonHolder4122 { public static Image tgu() => null; }
        private static class SingletonHolder4132 { public static Image tgw() => null; }
        private static class SingletonHolder4142 { public static Image tgy() => null; }
        private static class SingletonHolder4152 { public static Color tha() => SystemColors.ControlLight; }
        private static class SingletonHolder4162 { public static Color thc() => SystemColors.Highlight; }
        private static class SingletonHolder4172 { public static ToolStripItemCollection the(ToolStrip s) => s.Items; }
        private static class SingletonHolder4182 { public static void thg(ToolStripItemCollection items) => items.Clear(); }
        private static class SingletonHolder4192 { public static void thi(fmMain f, int index) => f.CreateToolButton(index); }
        private static class SingletonHolder4202 { public static void thk(fmMain f, int index, int leftMargin) => f.AddToolStripSeparator(index, leftMargin); }
        private static class SingletonHolder4212 { public static ToolStripSeparator thm() => new ToolStripSeparator(); }
        private static class SingletonHolder4222 { public static void tho(ToolStripItem i, Padding p) => i.Margin = p; }
        private static class SingletonHolder4232 { public static void thq(ToolStripItem i, string name) => i.Name = name; }
        private static class SingletonHolder4242 { public static void ths(ToolStripItem i, Size s) => i.Size = s; }
        private static class SingletonHolder4252 { public static void thu(ToolStripItemCollection items, ToolStripItem i) => items.Add(i); }
        private static class SingletonHolder4262 { public static Button thw() => new Button(); }
        private static class SingletonHolder4272 { public static void thy(Control c, object tag) => c.Tag = tag; }
        private static class SingletonHolder4282 { public static void tia(ButtonBase b, FlatStyle style) => b.FlatStyle = style; }
        private static class SingletonHolder4292 { public static void tic(Control c, EventHandler h) => c.MouseEnter += h; }
        private static class SingletonHolder430 { public static void tie(Control c, EventHandler h) => c.MouseLeave += h; }
        private static class SingletonHolder431 { public static void tig(HelpProvider p, Control c, HelpNavigator n) => p.SetHelpNavigator(c, n); }
        private static class SingletonHolder432 { public static void tii(Control c, Padding p) => c.Margin = p; }
        private static class SingletonHolder433 { public static ToolStripControlHost tik(Control c) => new ToolStripControlHost(c); }
        private static class SingletonHolder434 { public static Image tim() => null; }
        private static class SingletonHolder435 { public static void tio(HelpProvider p, Control c, string keyword) => p.SetHelpKeyword(c, keyword); }
        private static class SingletonHolder436 { public static void tir(ToolStripItem i, EventHandler h) => i.Click += h; }
        private static class SingletonHolder437 { public static void tit(ToolStripItem i, string text) => i.ToolTipText = text; }
        private static class SingletonHolder438 { public static Image tiv() => null; }
        private static class SingletonHolder441 { public static Image tjb() => null; }
        private static class SingletonHolder442 { public static Image tjd() => null; }
        private static class SingletonHolder443 { public static Image tjf() => null; }
        private static class SingletonHolder444 { public static Image tjh() => null; }
        private static class SingletonHolder445 { public static Image tjj() => null; }
        private static class SingletonHolder446 { public static Image tjl() => null; }
        private static class SingletonHolder447 { public static Image tjn() => null; }
    }
}
