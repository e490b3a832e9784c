/*
 * Classifies the updater's command-line arguments into a RunStyle and extracts proxy and
 * log-directory values. Parse lowercases the arguments in place and rejects any that IsKnownArg
 * does not recognise, logging them through WriteLog. It then stops when PriorProcess finds another
 * copy of the same executable, and otherwise tests the switch groups in a fixed order, so the
 * first group that matches decides the result. Invalid or unexpected input ends the process
 * through Environment.Exit instead of returning.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SydaVan.LL.UpdateHelper
{
    public static class UpdateCommandParser
    {

        private static readonly string LogDirSwitch = PayloadLoader.GetString(118609);
        public static readonly string AUTOUPDATE = PayloadLoader.GetString(127893);
        private static readonly string ProxySwitch = PayloadLoader.GetString(127707);
        private static readonly string OptionPrefix1 = PayloadLoader.GetString(118474);
        private static readonly string OptionPrefix2 = PayloadLoader.GetString(127737);
        private static readonly string OptionPrefix3 = PayloadLoader.GetString(127680);
        /// <summary>
        /// Returns the first other running process whose name and main executable path both equal
        /// the current one, or null when there is none; comparing Ids skips the current process
        /// itself.
        /// </summary>
        public static Process PriorProcess()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            for (int index = 0; index < processes.Length; index++)
            {
                Process other = processes[index];
                if (other.Id == current.Id)
                {
                    continue;
                }

                // Reading MainModule on another process can throw. Parse catches this and
                // exits with -1.
                if (other.MainModule.FileName == current.MainModule.FileName)
                {
                    return other;
                }
            }

            return null;
        }

        /// <summary>
        /// Each error path calls Environment.Exit, which does not return, so the assignments after
        /// it only satisfy the rule that out parameters are assigned on every path. proxy is null
        /// unless a proxy switch is present, and logdir is set only in the AUTOUPDATE branch.
        /// </summary>
        public static RunStyle Parse(string[] args, out ProxyArgs proxy, out string logdir)
        {
            RunStyle result;
            try
            {
                string errors = "";
                for (int index = 0; index < args.Length; index++)
                {
                    // This mutates the caller's array and makes every later comparison
                    // case-insensitive; extracted log-directory and proxy values are lowercase
                    // too.
                    args[index] = args[index].ToLower();
                }

                // Validation runs before the running-instance check, so an unknown switch exits
                // with SwitchError even while another copy is running.
                if (!ValidateArgs(args, ref errors))
                {
                    WriteLog(args, string.Format(PayloadLoader.GetString(116602), errors));
                    Environment.Exit((int)ResourceUpdateResult.SwitchError);
                    proxy = null;
                    logdir = "";
                    result = RunStyle.OtherError;
                }
                else if (PriorProcess() != null)
                {
                    proxy = null;
                    logdir = "";
                    result = RunStyle.AlreadyRunningError;
                }
                else if (args.Contains(PayloadLoader.GetString(116482)) || args.Contains(PayloadLoader.GetString(116499)))
                {
                    proxy = GetProxyArgs(args);
                    logdir = "";
                    result = RunStyle.AutoCheckProxy;
                }
                else if (args.Length == 0 || args.Contains(PayloadLoader.GetString(116454)) || HasProxySwitch(args))
                {
                    proxy = GetProxyArgs(args);
                    logdir = "";
                    result = RunStyle.Proxy;
                }
                else if (args.Contains(AUTOUPDATE))
                {
                    logdir = "";
                    int index;
                    // Scanning starts at index 1, so the first argument is never read as a log
                    // directory; when several match, the last wins because the loop does not stop.
                    for (index = 1; index < args.Length; index++)
                    {
                        // An empty argument makes this indexing throw, and the catch below turns
                        // that into an exit with Failed.
                        if (args[index][0] == '/')
                        {
                            string value = args[index].Trim();
                            // Requiring the argument to be longer than the switch keeps
                            // Substring(1, length) in range; the leading character is skipped, not
                            // compared. For a 6-character switch, a 10-character argument yields
                            // Substring(7), its last 3 characters.
                            if (value.Length > LogDirSwitch.Length)
                            {
                                if (value.ToLower().Substring(1, LogDirSwitch.Length) == LogDirSwitch)
                                {
                                    logdir = value.Substring(LogDirSwitch.Length + 1);
                                }
                            }
                        }
                    }

                    proxy = GetProxyArgs(args);
                    result = RunStyle.LogDirProxy;
                }
                else
                {
                    Environment.Exit((int)ResourceUpdateResult.SwitchError);
                    proxy = null;
                    logdir = "";
                    result = RunStyle.OtherError;
                }
            }
            catch (Exception)
            {
                Environment.Exit((int)ResourceUpdateResult.Failed);
                proxy = null;
                logdir = "";
                result = RunStyle.OtherError;
            }

            return result;
        }

        private static ProxyArgs GetProxyArgs(string[] args)
        {
            if (HasProxySwitch(args))
            {
                return new ProxyArgs(GetSwitchValue(ProxySwitch, args), "", "", "");
            }

            return null;
        }

        /// <summary>
        /// Unlike the log-directory match, the name is compared from the first character; returns
        /// the text after the name for the first matching argument, or "" when none matches.
        /// </summary>
        private static string GetSwitchValue(string name, string[] args)
        {
            int index;
            for (index = 0; index < args.Length; index++)
            {
                if (args[index][0] == '/')
                {
                    string value = args[index].Trim();
                    if (value.Length > name.Length)
                    {
                        if (value.ToLower().Substring(0, name.Length) == name)
                        {
                            return value.Substring(name.Length);
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Checks every argument instead of stopping at the first failure, appending one formatted
        /// message per unknown argument to errors.
        /// </summary>
        private static bool ValidateArgs(string[] args, ref string errors)
        {
            int index;
            bool valid = true;
            for (index = 0; index < args.Length; index++)
            {
                if (!IsKnownArg(args[index]))
                {
                    errors = string.Concat(errors, string.Format(PayloadLoader.GetString(116862), args[index]));
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Accepts the log-directory switch matched after the first character, four exact strings,
        /// or text starting with the proxy switch or one of three option prefixes; each prefix
        /// check needs the argument to be longer than the prefix.
        /// </summary>
        private static bool IsKnownArg(string arg)
        {
            if (arg.Length > LogDirSwitch.Length)
            {
                if (arg.ToLower().Substring(1, LogDirSwitch.Length) == LogDirSwitch)
                {
                    return true;
                }
            }

            if (arg == AUTOUPDATE)
            {
                return true;
            }

            if (arg == PayloadLoader.GetString(117524))
            {
                return true;
            }

            if (arg.Length > ProxySwitch.Length)
            {
                if (arg.ToLower().Substring(0, ProxySwitch.Length) == ProxySwitch)
                {
                    return true;
                }
            }

            if (arg.Length > OptionPrefix1.Length)
            {
                if (arg.ToLower().Substring(0, OptionPrefix1.Length) == OptionPrefix1)
                {
                    return true;
                }
            }

            if (arg.Length > OptionPrefix2.Length)
            {
                if (arg.ToLower().Substring(0, OptionPrefix2.Length) == OptionPrefix2)
                {
                    return true;
                }
            }

            if (arg.Length > OptionPrefix3.Length)
            {
                if (arg.ToLower().Substring(0, OptionPrefix3.Length) == OptionPrefix3)
                {
                    return true;
                }
            }

            if (arg == PayloadLoader.GetString(117348))
            {
                return true;
            }

            if (arg == PayloadLoader.GetString(117365))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends a timestamped line to a file in the directory named by the arguments, creating
        /// it if needed. Without that argument, path stays empty, the StreamWriter constructor
        /// throws and the empty catch drops the message, so Parse still reaches Environment.Exit.
        /// </summary>
        private static void WriteLog(string[] args, string message)
        {
            string value, path = "";
            try
            {
                int index;
                for (index = 1; index < args.Length; index++)
                {
                    if (args[index][0] == '/')
                    {
                        value = args[index].Trim();
                        if (value.Length > UpdateCommandParser.LogDirSwitch.Length)
                        {
                            if (value.ToLower().Substring(1, UpdateCommandParser.LogDirSwitch.Length) == UpdateCommandParser.LogDirSwitch)
                            {
                                path = value.Substring(UpdateCommandParser.LogDirSwitch.Length + 1);
                            }
                        }
                    }
                }

                if (path != "")
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    path += PayloadLoader.GetString(118231);
                }

                using (StreamWriter writer = new StreamWriter(path, true))
                {
                    writer.WriteLine(string.Format(PayloadLoader.GetString(118145), DateTime.Now, message));
                    writer.Flush();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true as soon as any argument is longer than the proxy switch and starts with it;
        /// this decides both the Proxy style and whether GetProxyArgs builds anything.
        /// </summary>
        private static bool HasProxySwitch(string[] args)
        {
            int index;
            for (index = 0; index < args.Length; index++)
            {
                if (args[index].Length > UpdateCommandParser.ProxySwitch.Length)
                {
                    if (args[index].ToLower().Substring(0, UpdateCommandParser.ProxySwitch.Length) == UpdateCommandParser.ProxySwitch)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

    }
}
