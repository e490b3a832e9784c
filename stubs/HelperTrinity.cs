// Stand-in for Kent.Boogaart.HelperTrinity (argument checks; not served): the checks the files call.
using System;
using System.IO;

namespace Kent.Boogaart.HelperTrinity.Extensions
{
    public static class ArgumentHelperExtensions
    {
        public static void AssertNotNull<T>(this T argument, string argumentName) where T : class
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName);
        }

        /// <summary>
        /// Throws unless the directory exists and a file can be created in it.
        /// </summary>
        public static void AssertDirectoryIsWritable(string directory)
        {
            if (!Directory.Exists(directory))
                throw new DirectoryNotFoundException(directory);
            var probe = Path.Combine(directory, Path.GetRandomFileName());
            File.WriteAllText(probe, "");
            File.Delete(probe);
        }
    }
}
