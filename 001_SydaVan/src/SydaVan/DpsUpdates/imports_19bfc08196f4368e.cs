using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace SydaVan.DpsUpdates
{
    /// <summary>
    /// Windows Forms form for the updater, built on the DotNetBar Office 2007 form style.
    /// </summary>
    public partial class fmDpsUpdates : DevComponents.DotNetBar.Office2007Form
    {
        private string _text;
        /// <summary>
        /// A const is copied into every assembly that reads it, so a changed value only reaches
        /// callers after they are rebuilt.
        /// </summary>
        private const string AppName = "NorneNia";
        private Engine.Dps.Params.DpsSystemSettings _systemSettings;
        private NorneNia.License.LimeLmLicense _license;
        private System.ComponentModel.IContainer components;
        private Winforms.Designer.UpdateControls.UcDpsUpdater _updater;
    }
}
namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// With no explicit values this is NamingConvention = 0 and FieldMapping = 1. A default or
    /// uninitialised field therefore means NamingConvention. Reordering members changes any value
    /// already stored as a number.
    /// </summary>
    public enum AddressNameFieldMethod
    {
        NamingConvention,
        FieldMapping
    }
}
namespace SydaVan.IO.Options
{
    /// <summary>
    /// None = 0 is the default, so an unset format reads as None rather than as a real format.
    /// </summary>
    public enum OutputFileFormat
    {
        None,
        FixedWidth,
        Delimited,
        Dbf,
        Sqlite,
        Xml
    }
}
namespace SydaVan.LL.FileAnalyserObjects
{
    /// <summary>
    /// Numbering starts at 1, so default(ODBCDataType), which is 0, matches no named member. Values
    /// then run Access = 2 up to MySQL = 12.
    /// </summary>
    public enum ODBCDataType
    {
        Excel = 1,
        Access,
        dBase,
        FoxPro,
        Paradox,
        SQL,
        Oracle,
        Bespoke,
        Predefined,
        SQLite,
        Xml,
        MySQL
    }
    /// <summary>
    /// Starts at 1 like ODBCDataType: Table = 1, View = 2, SqlStatment = 3, StoredProc = 4. A value
    /// of 0 is unnamed.
    /// </summary>
    public enum ODBCExtractionType
    {
        Table = 1,
        View,
        SqlStatment,
        StoredProc
    }
}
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
namespace SydaVan.LL.Shared
{
    /// <summary>
    /// These are mutable static fields, not constants. The lengths read 0 and the arrays read null
    /// until something assigns them, and any code can change them for the whole process.
    /// </summary>
    public static class SharedDefinitions
    {
        public static char[] INVALID_FILE_CHARS;
        public static char[] INVALID_FILEROOT_CHARS;
        public static int ACCOUNTNUMBER_LENGTH;
        public static int ACCOUNTNAME_LENGTH;
        public static int POSTERNAME_LENGTH;
        public static int POSTERADDRESS_LENGTH;
        public static int POSTERPC_LENGTH;
        public static int CELLREF_LENGTH;
        public static int TNT_ACCOUNTNUMBER_LENGTH;
        public static int TNT_DUMMYEMANIFEST_LENGTH;
    }
}
namespace SydaVan.LL.SortMessages
{
    /// <summary>
    /// cancelledFromClientCode is passed by ref so a handler can ask the raiser to stop. With
    /// several handlers attached, each one sees the value left by the one before it.
    /// </summary>
    public delegate void AnalysisStatusChangedEventHandler(object sender, CYSALINStatusChangedEventArgs e, ref bool cancelledFromClientCode);
    /// <summary>
    /// Plain notification with no way to cancel, unlike the analysis status handler above.
    /// </summary>
    public delegate void AuditMessageReceivedHandler(object sender, CYSALINMessageEventArgs e);
}
