using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace SydaVan.Core.PAF.Properties
{
    [GeneratedCode(@"Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", @"14.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        #region Properties
        public static Settings Instance => level0;

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue(@"C:\Kims Temp\From WS\NonEnc\")]
        public string PAFDBPath
        {
            get => (string)this["PAFDBPath"];

            set => this["PAFDBPath"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue(@"E:\Kims Temp\Indexes\SQLLite\Burst.sqlite")]
        public string BurstDBFilename
        {
            get => (string)this["BurstDBFilename"];

            set => this["BurstDBFilename"] = value;
        }
        #endregion

        #region Constructors
        public Settings()
        {
        }
        #endregion

        #region Fields
        private static Settings level0 = (Settings)Synchronized(new Settings());
        #endregion

    }
}
