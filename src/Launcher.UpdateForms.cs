using System.IO;
using System.Windows.Forms;
using SydaVan.DpsUpdates;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.Proxy;
using SydaVan.LL.UpdateHelper;

internal static partial class Launcher
{
    /// <summary>
    /// The proxy kept in the system settings, used when the command line names none.
    /// </summary>
    private static ProxyArgs settingsProxy;

    static Launcher()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
    }

    /// <summary>
    /// Reads the proxy from the system settings of this install, found where the main window keeps
    /// them. No settings file, or no server in it, leaves no proxy.
    /// </summary>
    private static void ReadProxyDetails()
    {
        string exeFolder = Path.GetDirectoryName(Application.ExecutablePath);
        string dataFolder = Path.Combine(exeFolder, PayloadLoader.GetString(37167)).Replace(PayloadLoader.GetString(37183), PayloadLoader.GetString(37124));
        string settingsFile = Path.Combine(Path.Combine(dataFolder, new DirectoryInfo(exeFolder).Name), PayloadLoader.GetString(37042));
        if (!File.Exists(settingsFile))
        {
            return;
        }
        ProxySettings proxy = DpsSystemSettings.Load(settingsFile).Proxy;
        if (!string.IsNullOrEmpty(proxy?.Server))
        {
            string server = string.IsNullOrEmpty(proxy.Port) ? proxy.Server : proxy.Server + ":" + proxy.Port;
            settingsProxy = new ProxyArgs(server, proxy.User, proxy.Password, proxy.Domain);
        }
    }

    private static fmDpsUpdates AutoCheckForUpdate(ProxyArgs proxy)
    {
        return new fmDpsUpdates(proxy ?? settingsProxy, true, false, null);
    }

    private static fmDpsUpdates ManualCheckForUpdate(bool autoDownload, ProxyArgs proxy)
    {
        return new fmDpsUpdates(proxy ?? settingsProxy, false, autoDownload, null);
    }

    private static fmDpsUpdates LaunchUpdateLogs(string logDir, bool autoDownload, ProxyArgs proxy)
    {
        return new fmDpsUpdates(proxy ?? settingsProxy, false, autoDownload, logDir);
    }

    private static void LaunchApplication(Form form)
    {
        if (form == null)
        {
            return;
        }
        Application.Run(form);
    }
}
