using System;
using System.Diagnostics;
using System.IO;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.UpdateHelper;
using SydaVan.Winforms.Designer.UpdateControls;
using Xunit;

namespace SydaVan.Tests
{
    /// <summary>
    /// The program's outcomes end the process with an exit code, so these tests run it as a child
    /// process under Mono, whose exit codes are 8-bit (-7 is 249, -1 is 255). File, table and column
    /// names are the placeholders the string-table stand-ins yield.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        static readonly string ProgramExe = new Uri(typeof(UcDpsUpdater).Assembly.CodeBase).LocalPath;
        static readonly string TestExe = new Uri(typeof(LauncherTests).Assembly.CodeBase).LocalPath;

        readonly string root = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Child-process entry of this test assembly: the automatic check as fmDpsUpdates runs it, on a
        /// control whose product is left empty (the Product setter refuses every placeholder name).
        /// The check always ends the process, so returning is a failure.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            new UcDpsUpdater().AutoCheckForUpdates();
            return 1;
        }

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        static int Run(string exe, params string[] args)
        {
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(start))
            {
                process.OutputDataReceived += (s, e) => { };
                process.ErrorDataReceived += (s, e) => { };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                    throw new TimeoutException("The program did not end within 60 s.");
                }
                return process.ExitCode;
            }
        }

        [Fact]
        public void UnknownSwitchEndsWithSwitchError()
        {
            Assert.Equal(249, Run(ProgramExe, "/bogus"));
        }

        [Theory]
        [InlineData(false, 2)]
        [InlineData(true, 0)]
        public void AutomaticCheckExitsTwoWhileAMandatoryUpdateIsNotInstalled(bool installed, int exitCode)
        {
            // The settings sit where AutoCheckForUpdates looks for them: below the child's exe folder,
            // in a folder named after it, under the name of an empty product.
            string exeDir = Path.GetDirectoryName(TestExe);
            string settingsRoot = Path.Combine(exeDir, StringTable.Lookup(125628));
            string basePath = Path.Combine(settingsRoot, StringTable.Lookup(125655), StringTable.Lookup(125615), new DirectoryInfo(exeDir).Name);
            string source = Path.Combine(root, "source");
            Directory.CreateDirectory(basePath);
            Directory.CreateDirectory(source);
            try
            {
                new DpsSystemSettings { ResourceUpdates = ResourceUpdateSource.Local, ResourceUpdatesPath = source }
                    .Save(Path.Combine(basePath, StringTable.Lookup(125446)));
                File.WriteAllText(Path.Combine(source, StringTable.Lookup(130080)), "");
                string mandatory = StringTable.Lookup(126106), file = StringTable.Lookup(126133), table = StringTable.Lookup(127728);
                File.WriteAllText(Path.Combine(source, StringTable.Lookup(130182)),
                    $"<Updates><{table}><{mandatory}>{StringTable.Lookup(126123)}</{mandatory}><{file}>paf.zip</{file}></{table}></Updates>");
                if (installed)
                    File.WriteAllText(Path.Combine(basePath, StringTable.Lookup(70743)), Guid.NewGuid() + "|" + Path.Combine(root, "paf.zip") + "|100");

                Assert.Equal(exitCode, Run(TestExe));
            }
            finally
            {
                Directory.Delete(settingsRoot, true);
            }
        }

        [Fact]
        public void SilentRunWithALogFolderMakesTheFolderAndFailsOnThePlaceholderProduct()
        {
            // The interactive window opens first and closes when the product is refused; the silent run
            // then makes the log folder and ends with Failed for the same reason.
            string logDir = root + "/logs/";
            Assert.Equal(255, Run(ProgramExe, UpdateCommandParser.AUTOUPDATE, "/" + PayloadLoader.GetString(118609) + logDir));
            Assert.True(Directory.Exists(logDir));
        }
    }
}
