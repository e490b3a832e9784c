using System;
using SydaVan.Engine.Dps.Api;

namespace Dps
{
    /// <summary>
    /// Start of one DPS run from a command line: the options file and its switches are the arguments; the status
    /// and audit messages are printed, and the run's exit code is the process's.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            DpsApi.ExePath = typeof(Program).Assembly.Location;
            return (int)new DpsApi().Run(
                (sender, e) => Console.WriteLine("{0} {1}%", e.PhaseDescription, e.Progress),
                (sender, e) => Console.WriteLine(e.Str),
                args);
        }
    }
}
