using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using SydaVan.LL.Proxy;
using SydaVan.LL.Swift.Options;

namespace SydaVan.Engine.Dps.Params
{

    /// <summary>
    /// Application settings
    /// </summary>
    [Serializable()]
    [Browsable(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DpsSystemSettings
    {
        /// <summary>
        /// Fields with no initializer start as null, false, zero or the first enum member. A
        /// freshly constructed instance therefore has no paths set.
        /// </summary>
        private string _burstDatabase;
        private string _liteLocation;
        private string _downloadTempDirectory;
        private UpdateSource _updateSource;
        private UpdateType _updateType;
        private SydaVan.LL.Proxy.ProxySettings _proxy;
        private bool _suppressRunConfirmation;
        private string _outputFolder;
        private string _resourceUpdateLocalLocation;
        private string _updateLocalLocation;
        private string _xsltDirectory;
        private string _cipDirectory;
        private bool _keepTempFiles;
        private ResourceUpdateSource _resourceUpdates;
        private bool _checkForResourceUpdates;
        private bool _firstLaunch;
        private bool _activatedOffline;
        private LicenceType _lmLicenceType;
        private int _interval;
        #region Properties

        public string BurstDatabase
        {
            get { return _burstDatabase; }
            set { _burstDatabase = value; }
        }

        /// <summary>
        /// Location of the Lite burst file
        /// </summary>
        public string LiteLocation
        {
            get { return _liteLocation; }
            set { _liteLocation = value; }
        }

        /// <summary>
        /// Location to store update downloads
        /// </summary>
        public string DownloadTempDirectory
        {
            get { return _downloadTempDirectory; }
            set { _downloadTempDirectory = value; }
        }

        /// <summary>
        /// Update source
        /// </summary>
        public UpdateSource Update
        {
            get { return _updateSource; }
            set { _updateSource = value; }
        }

        /// <summary>
        /// Update type
        /// </summary>
        public UpdateType UpdateType
        {
            get { return _updateType; }
            set { _updateType = value; }
        }

        /// <summary>
        /// Proxy settings
        /// </summary>
        public ProxySettings Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }

        /// <summary>
        /// Suppress Run Confirmation dialog
        /// </summary>
        public bool SuppressRunConfirmation
        {
            get { return _suppressRunConfirmation; }
            set { _suppressRunConfirmation = value; }
        }

        /// <summary>
        /// Default output folder
        /// </summary>
        public string OutputFolder
        {
            get { return _outputFolder; }
            set { _outputFolder = value; }
        }

        /// <summary>
        /// Application user settings
        /// </summary>
        public AppUser User
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// Input directory settings
        /// </summary>
        [Browsable(true),
         EditorBrowsableAttribute(EditorBrowsableState.Always)]
        public InputsDirectorySettings InputDirectorySettings
        {
            get { return _inputDirectorySettings; }
            set { _inputDirectorySettings = value; }
        }

        /// <summary>
        /// Folder containing 'Project Definitions'
        /// </summary>
        public string ProjectDefinitionsDirectory
        {
            get { return _projectDefinitionsDirectory; }
            set { _projectDefinitionsDirectory = value; }
        }

        /// <summary>
        /// Location of local resource update files
        /// </summary>
        [Description("Location of local resource update files")]
        public string ResourceUpdatesPath
        {
            get { return _resourceUpdateLocalLocation; }
            set { _resourceUpdateLocalLocation = value; }
        }

        /// <summary>
        /// Location of local update files
        /// </summary>
        [Description("Location of local update files")]
        public string UpdateLocalLocation
        {
            get { return _updateLocalLocation; }
            set { _updateLocalLocation = value; }
        }

        /// <summary>
        /// Folder the PAF resource updates are installed into
        /// </summary>
        public string PathDatabase { get; set; }

        /// <summary>
        /// Directory for Extensible Stylesheet Language Transformations
        /// </summary>
        [Description("Location of EXtensible Stylesheet Language Transformations used for genereating the report")]
        public string XsltDirectory
        {
            get { return _xsltDirectory; }
            set { _xsltDirectory = value; }
        }

        /// <summary>
        /// Directory for Continuous Improvement Program files
        /// </summary>
        [Description("Location of EXtensible Stylesheet Language Transformations used for genereating the report")]
        public string CIPDirectory
        {
            get { return _cipDirectory; }
            set { _cipDirectory = value; }
        }

        /// <summary>
        /// Continuous improvement settings
        /// </summary>
        [Description("Settings for the Continuous Improvement Program")]
        public CIP ContinuousImprovementProgram
        {
            get { return _cip; }
            set { _cip = value; }
        }

        /// <summary>
        /// Thread behaviour
        /// </summary>
        [Description("Thread priority etc")]
        public Threads ThreadBehaviour
        {
            get { return _threadBehaviour; }
            set { _threadBehaviour = value; }
        }

        /// <summary>
        /// Keep the TEMP files
        /// </summary>
        [Description("Keep temporary files")]
        public bool KeepTempFiles
        {
            get { return _keepTempFiles; }
            set { _keepTempFiles = value; }
        }

        /// <summary>
        /// Resource update site
        /// </summary>
        public ResourceUpdateSource ResourceUpdates
        {
            get { return _resourceUpdates; }
            set { _resourceUpdates = value; }
        }

        /// <summary>
        /// Check for resource updates
        /// </summary>
        public bool CheckForResourceUpdates
        {
            get { return _checkForResourceUpdates; }
            set { _checkForResourceUpdates = value; }
        }

        /// <summary>
        /// True if this is the first time the programme has been run
        /// </summary>
        [Browsable(false)]
        public bool FirstLaunch
        {
            get { return _firstLaunch; }
            set { _firstLaunch = value; }
        }

        /// <summary>
        /// True if the license has been activated offline.
        /// </summary>
        [Browsable(false)]
        [Category("System")]
        public bool ActivatedOffline
        {
            get { return _activatedOffline; }
            set { _activatedOffline = value; }
        }



        /// <summary>
        /// Hidden from the property grid but still public, so XmlSerializer still writes and reads
        /// it.
        /// </summary>
        [Browsable(false)]
        [Category("System")]
        public LicenceType LmLicenceType
        {
            get { return _lmLicenceType; }
            set { _lmLicenceType = value; }
        }

        /// <summary>
        /// Interval has no unit in the code shown. Only 0 is the default.
        /// </summary>
        [Browsable(false)]
        [Category("System")]
        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Licence data file and the licence dialog's help file (read by the main window's licence check).
        /// </summary>
        [Browsable(false)]
        [Category("System")]
        public string LicenceFile { get; set; }

        [Browsable(false)]
        [Category("System")]
        public string LicenceHelpFile { get; set; }

        /// <summary>
        /// The lease server of a floating licence and its port (read by the batch run's licence).
        /// </summary>
        [Browsable(false)]
        [Category("System")]
        public string LeaseManager { get; set; }

        [Browsable(false)]
        [Category("System")]
        public ushort LeasePort { get; set; }

        /// <summary>
        /// File name the options dialogs offer first
        /// </summary>
        [Category("System")]
        public string SavedSettingsName { get; set; }

        /// <summary>
        /// Product key last entered in the activation dialog
        /// </summary>
        [Browsable(false)]
        [Category("System")]
        public string ProductKey { get; set; }

        /// <summary>
        /// Run the installer when the program starts
        /// </summary>
        [Category("System")]
        public bool InstallOnStartup { get; set; }

        /// <summary>
        /// Changed since loaded; not saved.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool IsDirty { get; set; }

        /// <summary>
        /// Keeps whether the licence was activated offline.
        /// </summary>
        public static void SetLocationOfCysalin(DpsSystemSettings settings, bool activatedOffline)
        {
            settings.ActivatedOffline = activatedOffline;
        }

        #endregion

        #region Loaders / Serializers

        /// <summary>
        /// Load system settings from the given XML file
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <returns>DpsSystemSettings</returns>
        public static DpsSystemSettings Load(string filePath)
        {
            return FromXmlFile(filePath);
        }

        /// <summary>
        /// Save system settings to the given XML file
        /// </summary>
        /// <param name="filePath">file path</param>
        public void Save(string filePath)
        {
            ToXmlFile(filePath);
        }


        /// <summary>
        /// Export to XML file
        /// </summary>
        /// <param name="filePath">file path</param>
        public void ToXmlFile(string filePath)
        {
            // XmlSerializer needs a public parameterless constructor and writes only public
            // read/write properties, so a setting kept in a field with no public property is never
            // saved.
            var xml = new XmlSerializer(typeof(DpsSystemSettings));
            // File.CreateText overwrites an existing file and writes UTF-8. If Serialize throws,
            // the writer is not closed, and the file stays locked and partly written until the
            // writer is finalized.
            var file = File.CreateText(filePath);
            xml.Serialize(file, this);
            file.Close();
        }

        /// <summary>
        /// Find and load system settings from XML file
        /// </summary>
        /// <param name="filename">file name</param>
        /// <returns>DpsSystemSettings</returns>
        public static DpsSystemSettings FromXmlFile(string filename)
        {
            // Loading needs the file to exist. A missing file throws FileNotFoundException and
            // malformed XML throws InvalidOperationException, so callers must handle both.
            var xml = new XmlSerializer(typeof(DpsSystemSettings));
            var fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            // Elements absent from the XML keep the values from the field initializers. So an
            // older settings file still loads, and the new members take their defaults.
            var ret = (DpsSystemSettings)xml.Deserialize(fs);
            // If Deserialize throws, this Close is skipped and the read handle stays open until
            // the stream is finalized.
            fs.Close();
            return ret;
        }

        /// <summary>
        /// These initializers make sure a new instance, or one loaded from XML that lacks these
        /// elements, never has null sub-objects. Code that reads User or InputDirectorySettings
        /// relies on that.
        /// </summary>
        private AppUser _user = new AppUser();
        private InputsDirectorySettings _inputDirectorySettings = new InputsDirectorySettings();
        /// <summary>
        /// This is a relative path, so it resolves against the process current directory and not
        /// the install folder.
        /// </summary>
        private string _projectDefinitionsDirectory = "Definitions";
        private CIP _cip = new CIP();
        private Threads _threadBehaviour = new Threads();
        #endregion
    }

    /// <summary>
    /// Input directory settings
    /// </summary>
    [Serializable()]
    [Browsable(true)]
    [TypeConverter(typeof(InputsDirectorySettings))]
    public class InputsDirectorySettings : ExpandableObjectConverter
    {
        #region Properties

        /// <summary>
        /// Directory of Input data file(s) to load by default
        /// </summary>
        public string InitialInputDataDirectory
        {
            get { return _initialInputDataDirectory; }
            set { _initialInputDataDirectory = value; }
        }

        /// <summary>
        /// Directory containing Definition Files
        /// </summary>
        public string FileDefinitionsDirectory
        {
            get { return _fileDefinitionsDirectory; }
            set { _fileDefinitionsDirectory = value; }
        }

        /// <summary>
        /// File viewer application path and argument string
        /// </summary>
        public string FileViewerApplication
        {
            get { return _fileViewerApplication; }
            set { _fileViewerApplication = value; }
        }

        #endregion

        #region private members
        /// <summary>
        /// The two relative defaults point one level above the current directory.
        /// </summary>
        private string _initialInputDataDirectory = @"..\";
        private string _fileDefinitionsDirectory = @"..\";
        /// <summary>
        /// This default is an absolute folder path, not an executable with arguments, even though
        /// the property text mentions an argument string.
        /// </summary>
        private string _fileViewerApplication = @"C:\Program Files (x86)\SydaVan Ltd\UDK File Viewers";
        #endregion

    }

    /// <summary>
    /// Input preferences
    /// </summary>
    /// <remarks>This is basically a 'copy' of class <see cref="InputsDirectorySettings"/></remarks>
    [Serializable()]
    [Browsable(true)]
    [TypeConverter(typeof(InputsSystemSettings))]
    public class InputsSystemSettings : ExpandableObjectConverter
    {
        #region Properties

        /// <summary>
        /// Directory of Input data file(s) to load by default
        /// </summary>
        public string InitialInputDataDirectory
        {
            get { return _initialInputDataDirectory; }
            set { _initialInputDataDirectory = value; }
        }

        /// <summary>
        /// Name link fields
        /// </summary>
        public AutoLinkFields FieldNames
        {
            get { return _fieldNames; }
            set { _fieldNames = value; }
        }

        /// <summary>
        /// File viewer application path and argument string
        /// </summary>
        public string FileViewerApplication
        {
            get { return _fileViewerApplication; }
            set { _fileViewerApplication = value; }
        }

        /// <summary>
        /// Definitions directory
        /// </summary>
        public string FileDefinitionsDirectory
        {
            get { return _fileDefinitionsDirectory; }
            set { _fileDefinitionsDirectory = value; }
        }

        /// <summary>
        /// Mapping method
        /// </summary>
        public MapMethod MapMethod
        {
            get { return _mapMethod; }
            set { _mapMethod = value; }
        }

        #endregion

        /// <summary>
        /// Cast in to <see cref="InputsDirectorySettings"/>
        /// </summary>
        /// <returns>InputsDirectorySettings</returns>
        public InputsDirectorySettings AsInputsDirectorySettings()
        {
            // Builds a new object instead of casting. FieldNames and MapMethod have no counterpart
            // and are dropped.
            var ret = new InputsDirectorySettings();
            ret.FileDefinitionsDirectory = this.FileDefinitionsDirectory;
            ret.FileViewerApplication = this.FileViewerApplication;
            ret.InitialInputDataDirectory = this.InitialInputDataDirectory;
            return ret;
        }

        #region private members
        private string _initialInputDataDirectory = @"..\";
        private AutoLinkFields _fieldNames = new AutoLinkFields();
        /// <summary>
        /// The default here differs from InputsDirectorySettings, which uses an absolute folder, so
        /// converting keeps this relative value.
        /// </summary>
        private string _fileViewerApplication = @".\";
        private string _fileDefinitionsDirectory = @"..\";
        private MapMethod _mapMethod;
        #endregion

    }

    /// <summary>
    /// Maps of the four key names
    /// </summary>
    [Serializable()]
    [Browsable(true)]
    [TypeConverter(typeof(NameLinkFields))]
    public class NameLinkFields : ExpandableObjectConverter
    {
        #region Properties

        /// <summary>
        /// Name field
        /// </summary>
        public string NameField
        {
            get { return _nameField; }
            set { _nameField = value; }
        }

        /// <summary>
        /// Title field name
        /// </summary>
        public string TitleField
        {
            get { return _tField; }
            set { _tField = value; }
        }

        /// <summary>
        /// Forename field name
        /// </summary>
        public string ForenameField
        {
            get { return _fField; }
            set { _fField = value; }
        }

        /// <summary>
        /// Surname field name
        /// </summary>
        public string SurnameField
        {
            get { return _sField; }
            set { _sField = value; }
        }

        /// <summary>
        /// Affix (Suffix) field name
        /// </summary>
        public string AffixField
        {
            get { return _xField; }
            set { _xField = value; }
        }

        #endregion

        #region private members

        /// <summary>
        /// The default for the combined name column is NAME. The four parts default to
        /// INTERNAL_-prefixed names, which are internal fields and not input columns.
        /// </summary>
        private string _nameField = "NAME";
        private string _tField = "INTERNAL_Title";
        private string _fField = "INTERNAL_Forename";
        private string _sField = "INTERNAL_Surname";
        private string _xField = "INTERNAL_Affix";

        #endregion

    }
}
