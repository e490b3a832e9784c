/*
 * Reads and writes INI values through kernel32 and turns stored "1" strings into booleans. On top
 * of that it offers setting accessors, each of which finds the folder of the executing assembly
 * from its CodeBase URI and reads one key from DPS.ini in that folder. Nothing is cached, so each
 * accessor call reads the file again and reflects edits made while the program runs. `Singleton`
 * and `SingleThreaded` read the "Database" section, while the other accessors read "Settings".
 */
using System;
using System.Text;
using SydaVan.Core;

namespace SydaVan.LL.Inifiles
{
    public class Ini
    {
        //write in ini file 
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

        //Read from ini file
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

        public static long WriteValue(string path, string section, string key, string value)
        {
            // The raw kernel32 result is returned unchanged.
            return WritePrivateProfileString(section, key, value, path);
        }

        public static string ReadValue(string path, string Section, string Key)
        {
            var temp = new StringBuilder(255);
            // As in the other reads, the buffer is 255 characters and a missing key gives "".
            GetPrivateProfileString(Section, Key, "", temp, 255, path);
            return temp.ToString();
        }

        /// <summary>
        /// Only the exact text "1" counts as true, so "true", "yes" or " 1" all give false, and a
        /// missing key also gives false.
        /// </summary>
        public static bool ReadBoolValue(string path, string Section, string Key)
        {
            var temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, path);
            var result = temp.ToString();

            if (result != String.Empty)
                return result == "1" ? true : false;

            return false;
        }

        /// <summary>
        /// A missing or empty value gives `defaultValue`, but any other text that is not exactly
        /// "1" still gives false rather than the default.
        /// </summary>
        public static bool ReadBoolValue(string path, string Section, string Key, bool defaultValue )
        {
            var temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, path);
            var result = temp.ToString();

            if (result != String.Empty)
                return result == "1" ? true : false;

            return defaultValue;
        }

        public static string TablesDirectory()
        {
            // This takes the directory of the CodeBase URI string first and only then converts it
            // to a local path, the reverse of the order used by the accessors below.
            var dpsdir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            var localPath = new System.Uri(dpsdir).LocalPath;

            // The result points at a "DPSTable" folder next to the assembly.
            return (System.IO.Path.Combine(localPath, "DPSTable"));
        }

        public static bool DeleteTempFiles()
        {
            // CodeBase is a URI, so it is turned into a local file path before the directory name
            // is taken.
            var dpsdir = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            return(Ini.ReadBoolValue(System.IO.Path.Combine(dpsdir, "DPS.ini"), "Settings", "DeleteTempFiles"));
        }

        public static bool DPSInstalled()
        {
            var dpsdir = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            return (Ini.ReadBoolValue(System.IO.Path.Combine(dpsdir, "DPS.ini"), "Settings", "DPSInstalled"));
        }

        public static bool Singleton()
        {
            var dpsdir = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            return (Ini.ReadBoolValue(System.IO.Path.Combine(dpsdir, "DPS.ini"), "Database", "Singleton"));
        }

        public static bool MailsortAccreditation()
        {
            var dpsDir = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            // This is the only accessor that passes an explicit default, and since that default is
            // false it behaves like the two-argument overload.
            return (Ini.ReadBoolValue(System.IO.Path.Combine(dpsDir, "DPS.ini"), "Settings", "UseBatchPalletiser",false));
        }

        public static bool SuppressCygnusButtons()
        {
            var dpsdir = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            return (Ini.ReadBoolValue(System.IO.Path.Combine(dpsdir, "DPS.ini"), "Settings", "SuppressCygnusButtons"));
        }

        public static bool SuppressXmlOutput()
        {
            var dpsdir = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            return (Ini.ReadBoolValue(System.IO.Path.Combine(dpsdir, "DPS.ini"), "Settings", "SuppressXmlOutput"));
        }

        public static bool SuppressSqliteOutput()
        {
            var dpsdir = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            return (Ini.ReadBoolValue(System.IO.Path.Combine(dpsdir, "DPS.ini"), "Settings", "SuppressSqliteOutput"));
        }

        public static bool SingleThreaded()
        {
            var dpsdir = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            return (Ini.ReadBoolValue(System.IO.Path.Combine(dpsdir, "DPS.ini"), "Database", "SingleThreaded"));
        }
    }
}
