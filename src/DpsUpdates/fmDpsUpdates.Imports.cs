/*
 * Declares the fields of a partial Office2007Form class, four enums, a static class of character
 * arrays and length settings, and two event delegate types. None of the fields has an initializer,
 * so reference fields start as null and the int fields start at zero. Enum members without
 * explicit values count upward by one from the previous member.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace SydaVan.DpsUpdates
{
    public partial class fmDpsUpdates : DevComponents.DotNetBar.Office2007Form
    {
        private string _text;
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
    /// NamingConvention is 0 and FieldMapping is 1, so default(AddressNameFieldMethod) is
    /// NamingConvention.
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
    /// None is 0, which is also the value of default(OutputFileFormat); Xml is 5.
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
    /// The numbering starts at 1, so Access is 2 and MySQL is 12. No member is 0, so
    /// default(ODBCDataType) or an uninitialized field holds an unnamed value.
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
    /// Table is 1 and StoredProc is 4; like ODBCDataType, no member has the value 0.
    /// </summary>
    public enum ODBCExtractionType
    {
        Table = 1,
        View,
        SqlStatment,
        StoredProc
    }
}
namespace SydaVan.LL.Shared
{
    public static class SharedDefinitions
    {
        /// <summary>
        /// Both arrays are null and every length below is 0 until assigned; reading Length or
        /// indexing before assignment throws.
        /// </summary>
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
    /// When several handlers are attached, each one gets the same bool variable by reference in
    /// turn, so a later handler sees an earlier handler's value and the last write is what the
    /// caller reads.
    /// </summary>
    public delegate void AnalysisStatusChangedEventHandler(object sender, CYSALINStatusChangedEventArgs e, ref bool cancelledFromClientCode);
    public delegate void AuditMessageReceivedHandler(object sender, CYSALINMessageEventArgs e);
}
