/*
 * Settings classes for the DPS engine, meant to be edited in a property grid and carried as plain
 * data. Each class is only get/set properties over private fields, with no checks or logic. Most
 * classes derive from ExpandableObjectConverter and name their own type as TypeConverter, so one
 * type is both the value and the converter that lets a grid open it as a nested node.
 * DpsSystemSettings is the root for system-wide options and nests AppUser (which holds a Company),
 * InputsDirectorySettings and the proxy settings. InputsSystemSettings nests AutoLinkFields, which
 * pairs NameLinkFields with AddressLinkFields, and UserOptions groups per-run inputs and output
 * with ApplicationParams.
 */
using SydaVan.LL.Engine.IO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Expands in a grid to the list of address field names and the prefix; both start null until
    /// assigned, so readers must check before use.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [TypeConverter(typeof(AddressLinkFields))]
    public class AddressLinkFields : ExpandableObjectConverter
    {
        List<string> _officalAddressFields;
        string _addressFieldPrefix;

        public List<string> OfficalAddressFields { get => _officalAddressFields; set => _officalAddressFields = value; }
        public string AddressFieldPrefix { get => _addressFieldPrefix; set => _addressFieldPrefix = value; }
    }

    /// <summary>
    /// Threads starts at 0 and is stored as given, with no range check, so zero or negative values
    /// pass through unchanged.
    /// </summary>
    public class ApplicationParams
    {
        int _threads;
        public int Threads { get => _threads; set => _threads = value; }
    }
    /// <summary>
    /// The Description text is what a grid shows as help when this node is selected; Name and
    /// Company start null.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [Description("Expand to change the user settings for the application.")]
    [TypeConverter(typeof(AppUser))]
    public class AppUser : ExpandableObjectConverter
    {
        string _name;
        public string Name { get => _name; set => _name = value; }
        /// <summary>
        /// Company is itself expandable, so in a grid the user node opens a second level for the
        /// telephone and address lines.
        /// </summary>
        Company _company;
        public Company Company { get => _company; set => _company = value; }
    }


    /// <summary>
    /// InputsSystemSettings.FieldNames holds this type; both nested link objects start null, so
    /// readers must check each before reaching its fields.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [TypeConverter(typeof(AutoLinkFields))]
    public class AutoLinkFields : ExpandableObjectConverter
    {
        private NameLinkFields _nameLinkFields;
        private AddressLinkFields _addressLinkFields;

        public NameLinkFields NameLinkFields { get => _nameLinkFields; set => _nameLinkFields = value; }
        public AddressLinkFields AddressLinkFields { get => _addressLinkFields; set => _addressLinkFields = value; }
    }
    [Serializable]
    [Browsable(true)]
    [TypeConverter(typeof(Company))]
    public class Company : ExpandableObjectConverter
    {
        string _telephone;
        /// <summary>
        /// The property is Tel while the field is _telephone, so anything that reads members by
        /// public property name sees Tel.
        /// </summary>
        public string Tel { get => _telephone; set => _telephone = value; }

        List<string> _address;

        /// <summary>
        /// The editor is named by its assembly-qualified string and resolved when the grid edits
        /// Address, giving a text box with one address line per line instead of the generic
        /// collection dialog.
        /// </summary>
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public List<string> Address { get => _address; set => _address = value; }
    }

    /// <summary>
    /// This class is not an ExpandableObjectConverter, so it names ExpandableObjectConverter as its converter.
    /// Only a type that derives from TypeConverter works there.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DpsSystemSettings
    {
        /// <summary>
        /// Properties with no Category attribute land in the grid's default category; those marked
        /// Browsable(false) further down stay public for code but are hidden from the grid.
        /// </summary>
        string _burstDatabase;

        public string BurstDatabase { get => _burstDatabase; set => _burstDatabase = value; }

        string _liteLocation;

        public string LiteLocation { get => _liteLocation; set => _liteLocation = value; }

        string _downloadTempDirectory;

        public string DownloadTempDirectory { get => _downloadTempDirectory; set => _downloadTempDirectory = value; }



        UpdateSource _updateSource;

        public UpdateSource Update { get => _updateSource; set => _updateSource = value; }

        UpdateType _updateType;

        public UpdateType UpdateType { get => _updateType; set => _updateType = value; }

        /// <summary>
        /// ProxySettings is its own expandable converter, so the proxy appears here as a nested
        /// node; it starts null until a ProxySettings is assigned.
        /// </summary>
        SydaVan.LL.Proxy.ProxySettings _proxy;

        public SydaVan.LL.Proxy.ProxySettings Proxy { get => _proxy; set => _proxy = value; }

        bool _suppressRunConfirmation;

        public bool SuppressRunConfirmation { get => _suppressRunConfirmation; set => _suppressRunConfirmation = value; }
        string _outputFolder;

        public string OutputFolder { get => _outputFolder; set => _outputFolder = value; }

        AppUser _user;
        public AppUser User { get => _user; set => _user = value; }

        InputsDirectorySettings _inputDirectorySettings;

        /// <summary>
        /// Browsable(true) shows the nested directory settings in the grid, and
        /// EditorBrowsable(Always) keeps the property in code completion.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public InputsDirectorySettings InputDirectorySettings { get => _inputDirectorySettings; set => _inputDirectorySettings = value; }

        string _projectDefinitionsDirectory;

        public string ProjectDefinitionsDirectory { get => _projectDefinitionsDirectory; set => _projectDefinitionsDirectory = value; }

        string _resourceUpdateLocalLocation;
        /// <summary>
        /// The property is ResourceUpdatesPath while the field is _resourceUpdateLocalLocation; the
        /// Description is the grid's help text.
        /// </summary>
        [Description("Location of local resource update files")]
        public string ResourceUpdatesPath { get => _resourceUpdateLocalLocation; set => _resourceUpdateLocalLocation = value; }


        string _updateLocalLocation;
        [Description("Location of local update files")]
        public string UpdateLocalLocation { get => _updateLocalLocation; set => _updateLocalLocation = value; }

        string _xsltDirectory;

        [Description("Location of EXtensible Stylesheet Language Transformations used for genereating the report")]
        public string XsltDirectory { get => _xsltDirectory; set => _xsltDirectory = value; }

        string _cipDirectory;

        [Description("Location of EXtensible Stylesheet Language Transformations used for genereating the report")]
        public string CIPDirectory { get => _cipDirectory; set => _cipDirectory = value; }


        SydaVan.LL.Swift.Options.CIP _cip;

        [Description("Settings for the Continuous Improvement Program")]
        public SydaVan.LL.Swift.Options.CIP ContinuousImprovementProgram { get => this._cip; set => _cip = value; }


        SydaVan.LL.Swift.Options.Threads _threadBehaviour;

        [Description("Thread priority etc")]
        public SydaVan.LL.Swift.Options.Threads ThreadBehaviour { get => _threadBehaviour; set => _threadBehaviour = value; }

        bool _keepTempFiles;

        [Description("Keep temporary files")]
        public bool KeepTempFiles { get => _keepTempFiles; set => _keepTempFiles = value; }

        ResourceUpdateSource _resourceUpdates;

        public ResourceUpdateSource ResourceUpdates { get => _resourceUpdates; set => _resourceUpdates = value; }


        /// <summary>
        /// CheckForResourceUpdates and ResourceUpdates are set independently; nothing in this class
        /// ties one to the other.
        /// </summary>
        bool _checkForResourceUpdates;

        public bool CheckForResourceUpdates { get => _checkForResourceUpdates; set => _checkForResourceUpdates = value; }

        bool _firstLaunch;
        /// <summary>
        /// Browsable(false) hides this from the grid; it stays a public read/write property for
        /// code.
        /// </summary>
        [Browsable(false)]
        public bool FirstLaunch { get => _firstLaunch; set => _firstLaunch = value; }

        bool _activatedOffline;

        /// <summary>
        /// The System category would only show if Browsable(false) were removed; while the property
        /// is hidden, the category does not change the grid.
        /// </summary>
        [Browsable(false)]
        [Category("System")]
        public bool ActivatedOffline { get => _activatedOffline; set => _activatedOffline = value; }

        LicenceType _lmLicenceType;

        [Browsable(false)]
        [Category("System")]
        public LicenceType LmLicenceType { get => _lmLicenceType; set => _lmLicenceType = value; }

        /// <summary>
        /// Interval starts at 0 and is stored as given.
        /// </summary>
        int _interval;

        [Browsable(false)]
        [Category("System")]
        public int Interval { get=>_interval; set => _interval=value; }
    }
    /// <summary>
    /// Carries the same three directory and viewer strings as InputsSystemSettings, without field
    /// names or map method; DpsSystemSettings.InputDirectorySettings uses this smaller type.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [TypeConverter(typeof(InputsDirectorySettings))]
    public class InputsDirectorySettings : ExpandableObjectConverter
    {
        string _initialInputDataDirectory;
        string _fileDefinitionsDirectory;
        string _fileViewerApplication;

        public string InitialInputDataDirectory { get => _initialInputDataDirectory; set => _initialInputDataDirectory = value; }
        public string FileDefinitionsDirectory { get => _fileDefinitionsDirectory; set => _fileDefinitionsDirectory = value; }
        public string FileViewerApplication { get => _fileViewerApplication; set => _fileViewerApplication = value; }
    }
    /// <summary>
    /// Adds FieldNames, an AutoLinkFields, and MapMethod to the directory and viewer strings;
    /// FieldNames starts null.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [TypeConverter(typeof(InputsSystemSettings))]
    public class InputsSystemSettings : ExpandableObjectConverter
    {
        string _initialInputDataDirectory;

        public string InitialInputDataDirectory { get => _initialInputDataDirectory; set => _initialInputDataDirectory = value; }

        AutoLinkFields _fieldNames;

        public AutoLinkFields FieldNames { get => _fieldNames; set => _fieldNames = value; }

        string _fileViewerApplication;

        public string FileViewerApplication { get => _fileViewerApplication; set => _fileViewerApplication = value; }

        string _fileDefinitionsDirectory;

        public string FileDefinitionsDirectory { get => _fileDefinitionsDirectory; set => _fileDefinitionsDirectory = value; }

        MapMethod _mapMethod;

        public MapMethod MapMethod { get => _mapMethod; set => _mapMethod = value; }
    }
    [Serializable]
    [Browsable(true)]
    [TypeConverter(typeof(NameLinkFields))]
    public class NameLinkFields : ExpandableObjectConverter
    {
        string _nameField;
        /// <summary>
        /// _tField, _fField, _sField and _xField back TitleField, ForenameField, SurnameField and
        /// AffixField in that order, so a change to one field must follow its property.
        /// </summary>
        string _tField;
        string _fField;
        string _sField;
        string _xField;

        public string NameField { get => _nameField; set => _nameField = value; }
        public string TitleField { get => _tField; set => _tField = value; }
        public string ForenameField { get => _fField; set => _fField = value; }
        public string SurnameField { get => _sField; set => _sField = value; }
        public string AffixField { get => _xField; set => _xField = value; }
    }


    /// <summary>
    /// Bundles the per-run input files, the output options and ApplicationParams.
    /// </summary>
    [Serializable]
    public class UserOptions
    {
        List<LL.Swift.Options.Dps.Inputs.InputDataFile> _inputs;
        public List<LL.Swift.Options.Dps.Inputs.InputDataFile> Inputs { get => _inputs; set => _inputs = value; }

        LL.Swift.Options.OutputOptions.Output _output;

        public LL.Swift.Options.OutputOptions.Output Output { get => _output; set => _output = value; }

        /// <summary>
        /// This is the only field in this file given an initial value, so Params on a new
        /// UserOptions is a ready ApplicationParams with Threads 0, while Inputs and Output start
        /// null.
        /// </summary>
        ApplicationParams _params = new ApplicationParams();
        public ApplicationParams Params { get => _params; set => _params = value; }
    }
}
