/*
 * Reads, writes and removes single key values in a Windows INI file whose path each caller passes
 * in, using the Windows private-profile string functions. No state is kept between calls. Writes
 * and deletes go through the `Win32` class, while reads call this class's own kernel32 import.
 */
using System.Text;
using SydaVan.Core;

namespace SydaVan.LL.Inifiles
{
    public class MailmarkIni
    {
        // Max size is 32,767 (15 bits)
        public const int _maxSectionSize = 32767;

        //write in ini file 
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

        /// <summary>
        /// The result is whatever `Win32.WritePrivateProfileString` returns for the write.
        /// </summary>
        public static bool WriteValue(string iniFilePath, string section, string key, string value)
        {
            return Win32.WritePrivateProfileString(section, key, value, iniFilePath);
        }

        //Read from ini file
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

        public static string ReadValue(string iniFilePath, string Section, string Key)
        {
            // The buffer holds 255 characters, so longer stored values come back cut short.
            var temp = new StringBuilder(255);
            // The default is "", so a missing key and a key with an empty value both read as an
            // empty string.
            GetPrivateProfileString(Section, Key, "", temp, 255, iniFilePath);
            return temp.ToString();
        }

        public static void DeleteSCID(string iniFilePath, string section, string key)
        {
            // A null value is what the Windows profile API takes as a request to remove the key
            // rather than to write it.
            Win32.WritePrivateProfileString(section, key, null, iniFilePath);
        }
    }
}
