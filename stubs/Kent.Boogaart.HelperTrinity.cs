// Stand-in for Kent.Boogaart.HelperTrinity (argument checks used by the kbCsv records and the PDF generator), which
// no package serves: the two checks the files call.
using System;
using System.IO;

namespace Kent.Boogaart.HelperTrinity.Extensions
{
    public static class ArgumentHelperExtensions
    {
        public static void AssertNotNull<T>(this T arg, string argName) where T : class
        {
            if (arg == null)
                throw new ArgumentNullException(argName);
        }

        public static void AssertDirectoryIsWritable(string directory)
        {
            Directory.CreateDirectory(directory);
            string probe = Path.Combine(directory, Path.GetRandomFileName());
            File.WriteAllText(probe, "");
            File.Delete(probe);
        }
    }
}
