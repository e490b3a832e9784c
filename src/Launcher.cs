/*
 * Entry point of the resource updater. It parses the command line into a run style, proxy details
 * and a path, then acts on the style. The three proxy styles read the proxy details and pass the
 * result of an automatic or manual update check to LaunchApplication; the log style also passes
 * the result of the update log launch. The already-running style shows a message or exits with a
 * code, and any other style returns quietly.
 */
using SydaVan.LL.UpdateHelper;
using System;
using System.Linq;
using System.Windows.Forms;

internal static partial class Launcher
{
    private static void Main(string[] args)
    {
        ProxyArgs proxArgs = default;

        string path = default;

        RunStyle runStyle = UpdateCommandParser.Parse(args, out proxArgs, out path);
        switch (runStyle)
        {
            case RunStyle.AutoCheckProxy:
                {
                    ReadProxyDetails();
                    LaunchApplication(AutoCheckForUpdate(proxArgs));
                    return;
                }
            case RunStyle.Proxy:
                {
                    ReadProxyDetails();
                    LaunchApplication(ManualCheckForUpdate(false, proxArgs));
                    return;
                }
            case RunStyle.LogDirProxy:
                {
                    ReadProxyDetails();
                    LaunchApplication(ManualCheckForUpdate(false, proxArgs));
                    // LaunchApplication is called a second time here, after the manual check
                    // result, with the result of the log launch.
                    LaunchApplication(LaunchUpdateLogs(path, true, proxArgs));
                    return;
                }
            case RunStyle.AlreadyRunningError:
                {
                    // already running
                    if (args.Length == 0 || args.Contains("SHOWMESSAGE"))
                    {
                        MessageBox.Show("Another instance of Swift Resource Updates is already running.", "Swift Resources", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        return;
                    }

                    // An automatic run returns AlreadyRunning as the process exit code instead of
                    // showing a message box.
                    if (args.Contains(UpdateCommandParser.AUTOUPDATE))
                    {
                        Environment.Exit((int)ResourceUpdateResult.AlreadyRunning);
                    }

                    return;
                }

            case RunStyle.OtherError:
                {
                    // invalid commands
                    return;
                }

            default:
                {
                    return;
                }
        }
    }
}
