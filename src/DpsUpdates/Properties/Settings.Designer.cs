using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace SydaVan.DpsUpdates.Properties
{
    [CompilerGenerated]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.8.1.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("DarkGray")]
        public string AlreadyDownloaded
        {
            get
            {
                return ((string)this["AlreadyDownloaded"]);
            }
            set
            {
                this["AlreadyDownloaded"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Khaki")]
        public string NotDownloaded
        {
            get
            {
                return ((string)this["NotDownloaded"]);
            }
            set
            {
                this["NotDownloaded"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Coral")]
        public string PartDownloaded
        {
            get
            {
                return ((string)this["PartDownloaded"]);
            }
            set
            {
                this["PartDownloaded"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("cysalinAutoUpdates.xml")]
        public string UpdateFile
        {
            get
            {
                return ((string)this["UpdateFile"]);
            }
            set
            {
                this["UpdateFile"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("http://updates.example/NorneNia/Resources/")]
        public string UpdateLocation
        {
            get
            {
                return ((string)this["UpdateLocation"]);
            }
            set
            {
                this["UpdateLocation"] = value;
            }
        }
    }
}
