using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace SydaVan.LL.Inifiles
{
    public class Ini
    {
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);
        /// <summary>
        /// The size is a count of characters the builder can take, including the terminating null.
        /// Longer values are cut to fit. The return value is the number of characters copied, not
        /// counting the null.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedValue, int size, string filePath);
    }
    public class MailmarkIni
    {
        /// <summary>
        /// 32767 is 2^15 - 1, the largest positive 16-bit signed value.
        /// </summary>
        public const int _maxSectionSize = 32767;
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);
    }
}
