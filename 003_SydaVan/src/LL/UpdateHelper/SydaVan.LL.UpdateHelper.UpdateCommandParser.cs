/*
 * Parses the update helper's command-line arguments into a RunStyle, an optional ProxyArgs and a
 * log directory. MainMethod normalizes each argument in place, validates all of them with
 * CheckParams and IsValidParam, and writes any rejected ones through WriteErrorLog. It then uses
 * PriorProcess to refuse a second running copy, and finally chooses a style from the first marker
 * it finds. ParseProxy, HasProxyParam and GetParamValue share the ProxyParam prefix matching. The
 * parameter names are static fields read from StringTable once, when the class is first used.
 */
using System;
using System.IO;
using System.Linq;

namespace SydaVan.LL.UpdateHelper
{
    public static class UpdateCommandParser
    {
        /// <summary>
        /// Arguments are matched against these names as prefixes of their normalized form, so a
        /// parameter carries its value directly after the name.
        /// </summary>
        private static readonly string LogDirParam = StringTable.Lookup(90018);

        /// <summary>
        /// Unlike the prefix parameters, AUTOUPDATE must match a whole argument, both in
        /// IsValidParam and in MainMethod's branch selection.
        /// </summary>
        public static readonly string AUTOUPDATE = StringTable.Lookup(89924);

        private static readonly string ProxyParam = StringTable.Lookup(89957);

        /// <summary>
        /// The three option names are only checked by IsValidParam, and nothing in this class reads
        /// their values.
        /// </summary>
        private static readonly string OptionParam1 = StringTable.Lookup(89937);

        private static readonly string OptionParam2 = StringTable.Lookup(90032);

        private static readonly string OptionParam3 = StringTable.Lookup(89928);

        /// <summary>
        /// Returns the first other process whose name matches the current one and whose main module
        /// file name matches under StringComparer2.rby, or null if there is none. Comparing the
        /// path as well means a same-named program started from another location is not counted.
        /// </summary>
        public static System.Diagnostics.Process PriorProcess()
        {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(current.ProcessName);
            int i = 0;
            while (i < processes.Length)
            {
                System.Diagnostics.Process res = processes[i];
                // Skips the current process itself, which GetProcessesByName also returns.
                if (res.Id != current.Id)
                    if (StringComparer2.rby(res.MainModule.FileName, current.MainModule.FileName))
                    {
                        return res;
                    }
                i++;
            }
            return null;
        }

        public static RunStyle MainMethod(string[] args, out ProxyArgs proxy, out string logdir)
        {
            RunStyle style;
            try
            {
                string errors = "";
                for (int i_0 = 0; i_0 < args.Length; i_0++)
                {
                    // This writes back into the caller's array, so the caller and all later checks
                    // see the normalized strings.
                    args[i_0] = StringNormalizer.qxo(args[i_0]);
                }
                // CheckParams appends one message per invalid argument to errors, and the whole
                // list is logged together.
                if (!CheckParams(args, ref errors))
                {
                    WriteErrorLog(args, AliasBuilder.qmq(StringTable.Lookup(83706), errors));
                    // Invalid or unrecognized arguments pass -7 to InstanceHolder412.afel, while
                    // an exception passes -1.
                    InstanceHolder412.afel(-7);
                    proxy = null;
                    logdir = "";
                    style = RunStyle.OtherError;
                }
                else if (PriorProcess() != null)
                {
                    // Another copy of this executable is already running, so no proxy or log
                    // directory is parsed.
                    proxy = null;
                    logdir = "";
                    style = RunStyle.AlreadyRunningError;
                }
                else if (System.Linq.Enumerable.Contains(args, StringTable.Lookup(83715)) || System.Linq.Enumerable.Contains(args, StringTable.Lookup(88292)))
                {
                    proxy = ParseProxy(args);
                    logdir = "";
                    style = RunStyle.AutoCheckProxy;
                }
                else if (args.Length == 0 || System.Linq.Enumerable.Contains(args, StringTable.Lookup(89108)) || HasProxyParam(args))
                {
                    // An empty argument array also reaches this branch and gives Proxy style with
                    // a null proxy, because ParseProxy finds no proxy argument.
                    proxy = ParseProxy(args);
                    logdir = "";
                    style = RunStyle.Proxy;
                }
                else if (System.Linq.Enumerable.Contains(args, AUTOUPDATE))
                {
                    logdir = "";
                    // args[0] is never examined for a log directory, and if several log-dir
                    // arguments appear, the last one wins.
                    for (int i_1 = 1; i_1 < args.Length; i_1++)
                    {
                        // check for parameter
                        if (args[i_1][0] == '/')
                        {
                            string param = BuilderText.qsw(args[i_1]);
                            // Substring starts at 1 to step past the leading slash. For example,
                            // if LogDirParam were 6 characters long, "/" plus those 6 would be
                            // matched and the value would start at index 7.
                            if (param.Length > LogDirParam.Length && StringComparer2.rby(StringNormalizer.qxo(param).Substring(1, LogDirParam.Length), LogDirParam))
                                // cut:+1 avoids in the end further slash
                                logdir = param.Substring(LogDirParam.Length + 1);
                        }
                    }
                    proxy = ParseProxy(args);
                    style = RunStyle.LogDirProxy;
                }
                else
                {
                    // All arguments passed validation, but none of them selects a style.
                    InstanceHolder412.afel(-7);
                    proxy = null;
                    logdir = "";
                    style = RunStyle.OtherError;
                }
            }
            catch (System.Exception)
            {
                // Any exception thrown during normalization, validation or the process lookup ends
                // up here.
                InstanceHolder412.afel(-1);
                proxy = null;
                logdir = "";
                style = RunStyle.OtherError;
            }
            return style;
        }

        /// <summary>
        /// Only the first ProxyArgs field is filled, the other three are empty strings, and null
        /// means no proxy argument was given.
        /// </summary>
        private static ProxyArgs ParseProxy(string[] a)
        {
            if (HasProxyParam(a))
            {
                return new ProxyArgs(GetParamValue(ProxyParam, a), "", "", "");
            }
            return null;
        }

        /// <summary>
        /// Returns the text after prefix a from the first slash-led argument that starts with it.
        /// The match is made on a normalized copy, but the value is cut from c. For example, a
        /// 7-character prefix in a 15-character c returns 8 characters.
        /// </summary>
        private static string GetParamValue(string a, string[] b)
        {
            string c;
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i][0] == '/')
                {
                    c = BuilderText.qsw(b[i]);
                    if (c.Length > a.Length && StringComparer2.rby(StringNormalizer.qxo(c).Substring(0, a.Length), a))
                    {
                        return c.Substring(a.Length);
                    }
                }
            }
            // empty default
            return "";
        }

        /// <summary>
        /// Every argument is checked without stopping early, so b lists each bad one, and an empty
        /// array returns true.
        /// </summary>
        private static bool CheckParams(string[] a, ref string b)
        {
            bool d = true;
            for (int c = 0; c < a.Length; c++)
            {
                if (!IsValidParam(a[c]))
                {
                    b = MessageFormatter2.FormatMessage(b, AliasBuilder.qmq(StringTable.Lookup(89789), a[c]));
                    d = false;
                }
            }
            return d;
        }

        /// <summary>
        /// Exact names are accepted as they are, but a prefix name is accepted only when the
        /// argument is strictly longer, so it must carry a value. The log-dir check starts at
        /// offset 1, and the other checks start at offset 0.
        /// </summary>
        private static bool IsValidParam(string a)
        {
            if (a.Length > LogDirParam.Length && StringComparer2.rby(StringNormalizer.qxo(a).Substring(1, LogDirParam.Length), LogDirParam))
                return true;
            if (StringComparer2.rby(a, AUTOUPDATE))
                return true;
            if (StringComparer2.rby(a, StringTable.Lookup(89601)))
                return true;
            if (a.Length > ProxyParam.Length)
            {
                if (StringComparer2.rby(StringNormalizer.qxo(a).Substring(0, ProxyParam.Length), ProxyParam))
                {
                    return true;
                }
            }
            if (a.Length > OptionParam3.Length)
            {
                if (StringComparer2.rby(StringNormalizer.qxo(a).Substring(0, OptionParam3.Length), OptionParam3))
                {
                    return true;
                }
            }
            if (a.Length > OptionParam1.Length)
            {
                if (StringComparer2.rby(StringNormalizer.qxo(a).Substring(0, OptionParam1.Length), OptionParam1))
                {
                    return true;
                }
            }
            if (a.Length > OptionParam2.Length)
            {
                if (StringComparer2.rby(StringNormalizer.qxo(a).Substring(0, OptionParam2.Length), OptionParam2))
                {
                    return true;
                }
            }
            if (StringComparer2.rby(a, StringTable.Lookup(89621)))
                return true;
            if (StringComparer2.rby(a, StringTable.Lookup(89636)))
                return true;
            return false;
        }

        /// <summary>
        /// Reads the log directory the same way MainMethod does and appends one line to the log,
        /// formatted from ComputerInfoReader.qli() and message b.
        /// </summary>
        private static void WriteErrorLog(string[] a, string b)
        {
            string logdir = "";
            try
            {
                for (int i = 1; i < a.Length; i++)
                {
                    // check for parameter
                    if (a[i][0] == '/')
                    {
                        string param = BuilderText.qsw(a[i]);
                        if (param.Length > LogDirParam.Length)
                        {
                            if (StringComparer2.rby(StringNormalizer.qxo(param).Substring(1, LogDirParam.Length), LogDirParam))
                                // cut:+1 avoids in the end further slash
                                logdir = param.Substring(LogDirParam.Length + 1);
                        }
                    }
                }
                // If NameEqualityChecker.rmi holds, SingletonHolder502.wzu runs unless
                // SingletonHolder501.wzs holds, and logdir is then combined with a StringTable
                // name.
                if (NameEqualityChecker.rmi(logdir, ""))
                {
                    if (!SingletonHolder501.wzs(logdir))
                        SingletonHolder502.wzu(logdir);
                    logdir = SingletonHolder503.wzw(logdir, StringTable.Lookup(90060));
                }
                // The StreamWriter is opened with true and closed again after a single write.
                StreamWriter pw = FileOpener2.tzr(logdir, true);
                SelfHolder422.aadq(pw, StringFormatter.qlm(StringTable.Lookup(90074), (object)ComputerInfoReader.qli(), b));
                StreamCloser2.uaj(pw);
            }
            catch
            {
                // not evaluate
            }
        }

        /// <summary>
        /// Returns true at the first argument, args[0] included, that is longer than ProxyParam and
        /// starts with it after normalization.
        /// </summary>
        private static bool HasProxyParam(string[] a)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i].Length > ProxyParam.Length)
                {
                    if (StringComparer2.rby(StringNormalizer.qxo(a[i]).Substring(0, ProxyParam.Length), ProxyParam))
                        return true;
                }
            }
            return false;
        }
    }
}
