using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace SydaVan.LL.Inifiles
{
    /// <summary>
    /// This attribute skips the runtime's per-call stack walk for unmanaged code permission on
    /// every method in the class, so callers are not checked again.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static class NativeMethods
    {
        /// <summary>
        /// The buffer is filled with section names, each ending in a null, with an extra null after
        /// the last one. nSize is counted in characters, not bytes. With CharSet.Auto on Windows NT
        /// each character is two bytes.
        /// </summary>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileSectionNames(IntPtr lpszReturnBuffer, uint nSize, string lpFileName);
        /// <summary>
        /// CharSet.Auto binds to the wide (W) entry point on Windows NT, so strings are passed as
        /// UTF-16.
        /// </summary>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto)]
        public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
        /// <summary>
        /// [In][Out] makes the marshaller copy the array back after the call, so the caller sees
        /// the characters Windows wrote.
        /// </summary>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto)]
        public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, [In] [Out] char[] lpReturnedString, int nSize, string lpFileName);
        /// <summary>
        /// With an IntPtr buffer, the caller allocates it, sizes it in characters and frees it. No
        /// marshalling copy is made.
        /// </summary>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, IntPtr lpReturnedString, uint nSize, string lpFileName);
        /// <summary>
        /// Returns lpDefault when the key is missing. Text that does not start with digits reads as
        /// 0, not as the default.
        /// </summary>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int lpDefault, string lpFileName);
        /// <summary>
        /// Fills the buffer with key=value entries, each ending in a null, with a double null at
        /// the end. nSize is in characters.
        /// </summary>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileSection(string lpAppName, IntPtr lpReturnedString, uint nSize, string lpFileName);
        /// <summary>
        /// Returns false on failure. SetLastError lets the caller read the cause with
        /// Marshal.GetLastWin32Error straight after the call. A null key removes the whole section.
        /// A null value removes only that key.
        /// </summary>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
    }
}
