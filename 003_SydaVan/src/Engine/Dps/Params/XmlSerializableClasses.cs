/*
 * Holds application settings objects that are edited through a property grid and saved as XML with
 * XmlSerializer. DpsSystemSettings and UserOptions each have a write and read pair: ToXmlFile
 * serializes the whole object graph to a path, and FromXmlFile rebuilds it. Every public
 * read/write property, including nested settings objects, therefore becomes part of the file
 * format. Field initializers act as defaults, because the serializer first builds each object with
 * its parameterless constructor and then assigns only the elements present in the XML.
 * InputsSystemSettings can be reduced to an InputsDirectorySettings through
 * AsInputsDirectorySettings, which copies only the three directory and viewer strings the two
 * classes share.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using SydaVan.SwiftSort;
using SydaVan.LL.Swift.Options; 
using SydaVan.LL.Utilities;
using SydaVan.LL.Proxy;

namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Machine-wide settings for the engine. The ExpandableObjectConverter lets a property grid
    /// show nested members as expandable nodes. The Browsable and Category attributes below only
    /// affect that grid, not what XmlSerializer writes.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class DpsSystemSettings
    {
        /// <summary>
        /// Starts as a fresh AppUser so User is non-null on a new instance and after loading a file
        /// that has no User element.
        /// </summary>
        AppUser _user = new AppUser();
        public string BurstDatabase { get { return _burstDatabase; } set { _burstDatabase = value; } }
        private string _burstDatabase;
        public string LiteLocation { get { return _liteLocation; } set { _liteLocation = value; } }
        private string _liteLocation;

        /// <summary>
        /// Fields without initializers start as null for strings and object types, and as the
        /// enum's zero value for UpdateSource and UpdateType. They keep those values unless the
        /// caller or the XML supplies others.
        /// </summary>
        private string _downloadTempDirectory;
        private UpdateSource _updateSource;
        private UpdateType _updateType;
        private ProxySettings _proxy;
        private bool _suppressRunConfirmation = false;
        private string _outputFolder;
        public string DownloadTempDirectory { get { return _downloadTempDirectory; } set { _downloadTempDirectory = value; } }
        public UpdateSource Update { get { return _updateSource; } set { _updateSource = value; } }
        public UpdateType UpdateType { get { return _updateType; } set { _updateType = value; } }
        public ProxySettings Proxy { get { return _proxy; } set { _proxy = value; } }
        public bool SuppressRunConfirmation { get { return _suppressRunConfirmation; } set { _suppressRunConfirmation = value; } }
        public string OutputFolder { get { return _outputFolder; } set { _outputFolder = value; } }
        public AppUser User { get { return _user; } set { _user = value; } }
        /// <summary>
        /// Non-null default, so code reading nested members such as
        /// InputDirectorySettings.InitialInputDataDirectory gets the built-in paths of
        /// InputsDirectorySettings until a file or caller overrides them.
        /// </summary>
        private InputsDirectorySettings _inputDirectorySettings = new InputsDirectorySettings();

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public InputsDirectorySettings InputDirectorySettings
        {
            get { return _inputDirectorySettings; }
            set { _inputDirectorySettings = value; }
        }
        /// <summary>
        /// Hard-coded default that stays in use until a loaded file or the caller assigns a
        /// different directory.
        /// </summary>
        private string _projectDefinitionsDirectory = (@"S:\Swift\Projects\Defintions");
        public string ProjectDefinitionsDirectory { get { return _projectDefinitionsDirectory; } set { _projectDefinitionsDirectory = value; } }

        private string _resourceUpdateLocalLocation;
        [System.ComponentModel.Description("Location of local resource update files")]
        public string ResourceUpdatesPath { get { return _resourceUpdateLocalLocation; } set { _resourceUpdateLocalLocation = value; } }
        private string _updateLocalLocation;
        [System.ComponentModel.Description("Location of local update files")]
        public string UpdateLocalLocation { get { return _updateLocalLocation; } set { _updateLocalLocation = value; } }
        private string _xsltDirectory;
        [System.ComponentModel.Description("Location of EXtensible Stylesheet Language Transformations used for genereating the report")]
        public string XsltDirectory { get { return _xsltDirectory; } set { _xsltDirectory = value; } }
        private string _cipDirectory;
        [System.ComponentModel.Description("Location of EXtensible Stylesheet Language Transformations used for genereating the report")]
        public string CIPDirectory { get { return _cipDirectory; } set { _cipDirectory = value; } }
        SydaVan.LL.Swift.Options.CIP _cip = new LL.Swift.Options.CIP();
        [System.ComponentModel.Description("Settings for the Continuous Improvement Program")]
        public CIP ContinuousImprovementProgram { get { return _cip; } set { _cip = value; } }
        private bool _keepTempFiles;
        [System.ComponentModel.Description("Keep temporary files")]
        public bool KeepTempFiles { get { return _keepTempFiles; } set { _keepTempFiles = value; } }
        Threads _threadBehaviour = new Threads();
        [System.ComponentModel.Description("Thread priority etc")]
        public Threads ThreadBehaviour { get { return _threadBehaviour; } set { _threadBehaviour = value; } }
        private ResourceUpdateSource _resourceUpdates;
        public ResourceUpdateSource ResourceUpdates { get { return _resourceUpdates; } set { _resourceUpdates = value; } }
        private bool _checkForResourceUpdates = false;
        public bool CheckForResourceUpdates { get { return _checkForResourceUpdates; } set { _checkForResourceUpdates = value; } }
        private bool _firstLaunch = false;
        /// <summary>
        /// Hidden from the property grid so it cannot be edited there, yet it is still written and
        /// read by XmlSerializer, which ignores Browsable.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool FirstLaunch { get { return _firstLaunch; } set { _firstLaunch = value; } }
        /// <summary>
        /// Like FirstLaunch, this value and the two after it sit in the System category, are hidden
        /// from the grid and are still saved in the XML.
        /// </summary>
        private bool _activatedOffline;
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("System")]
        public bool ActivatedOffline { get { return _activatedOffline; } set { _activatedOffline = value; } }
        private LicenceType _lmLicenceType;
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("System")]
        public LicenceType LmLicenceType { get { return _lmLicenceType; } set { _lmLicenceType = value; } }
        private int _interval;
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("System")]
        public int Interval { get { return _interval; } set { _interval = value; } }

        /// <summary>
        /// Serializes this instance, including its nested settings objects, into filePath.
        /// StreamWriter creates the file or overwrites an existing one and uses UTF-8. Close
        /// flushes the buffered text, so the file is complete only once the method returns.
        /// </summary>
        public void ToXmlFile(string filePath)
        {
            XmlSerializer writer = new XmlSerializer(typeof(DpsSystemSettings));
            StreamWriter file = new StreamWriter(filePath);
            writer.Serialize(file, this);
            file.Close();
        }

        /// <summary>
        /// Opens the file read-only with FileMode.Open, so a missing file throws
        /// FileNotFoundException instead of yielding default settings. The cast always matches
        /// because the serializer was built for DpsSystemSettings. Elements absent from the XML
        /// keep their field-initializer defaults.
        /// </summary>
        public static DpsSystemSettings FromXmlFile(string filename)
        {
            XmlSerializer reader =
                new XmlSerializer(typeof(DpsSystemSettings));
            FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read);
            DpsSystemSettings serializableClass = (DpsSystemSettings)reader.Deserialize(file);
            file.Close();
            return serializableClass;

        }


    }

    /// <summary>
    /// Directory and viewer settings for input data. The type derives from
    /// ExpandableObjectConverter and names itself as its own TypeConverter, so the property grid
    /// uses an instance of this class to expand the InputDirectorySettings node.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.TypeConverter(typeof(InputsDirectorySettings))]
    public class InputsDirectorySettings : System.ComponentModel.ExpandableObjectConverter
    {
        public string InitialInputDataDirectory
        {
            get { return _initialInputDataDirectory; }
            set { _initialInputDataDirectory = value; }
        }
        /// <summary>
        /// Both directory defaults point to the same inputs folder until they are overridden.
        /// </summary>
        private string _initialInputDataDirectory = @"S:\Data\DPS\Inputs";
        public string FileDefinitionsDirectory
        {
            get { return _fileDefinitionsDirectory; }
            set { _fileDefinitionsDirectory = value; }
        }
        private string _fileDefinitionsDirectory = @"S:\Data\DPS\Inputs";
        public string FileViewerApplication
        {
            get { return _fileViewerApplication; }
            set { _fileViewerApplication = value; }
        }
        /// <summary>
        /// The default viewer is given as a bare executable name, not a full path.
        /// </summary>
        private string _fileViewerApplication = @"Notepad.exe";



    }
    /// <summary>
    /// Input settings with the same three strings as InputsDirectorySettings, plus field-name
    /// settings and a map method. It is exposed to the property grid through the same
    /// self-converter pattern.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.TypeConverter(typeof(InputsSystemSettings))]
    public class InputsSystemSettings : System.ComponentModel.ExpandableObjectConverter
    {
        public string InitialInputDataDirectory
        {
            get { return _initialInputDataDirectory; }
            set { _initialInputDataDirectory = value; }
        }
        private string _initialInputDataDirectory = @"S:\Data\DPS\Inputs";

        public AutoLinkFields FieldNames { get { return _fieldNames; } set { _fieldNames = value; } }
        /// <summary>
        /// Initialized so FieldNames is non-null on a new instance and after loading XML that omits
        /// it.
        /// </summary>
        private AutoLinkFields _fieldNames = new AutoLinkFields();

        public string FileViewerApplication
        {
            get { return _fileViewerApplication; }
            set { _fileViewerApplication = value; }
        }
        private string _fileViewerApplication = @"Notepad.exe";

        public string FileDefinitionsDirectory { get { return _fileDefinitionsDirectory; } set { _fileDefinitionsDirectory = value; } }
        /// <summary>
        /// This default differs from the one in InputsDirectorySettings. Converting a default
        /// instance therefore carries this path, not the inputs folder.
        /// </summary>
        private string _fileDefinitionsDirectory = @"S:\Projects\Definitions";

        private MapMethod _mapMethod;
        public MapMethod MapMethod
        {
            get { return _mapMethod; }
            set { _mapMethod = value; }
        }

        /// <summary>
        /// Copies InitialInputDataDirectory, FileDefinitionsDirectory and FileViewerApplication
        /// into a new InputsDirectorySettings. FieldNames and MapMethod have no counterpart there
        /// and are dropped. The result is a separate object, so setting a property on one
        /// afterwards does not change the other.
        /// </summary>
        public InputsDirectorySettings AsInputsDirectorySettings()
        {
            InputsDirectorySettings retVal = new InputsDirectorySettings();
            retVal.FileDefinitionsDirectory = FileDefinitionsDirectory;
            retVal.FileViewerApplication = FileViewerApplication;
            retVal.InitialInputDataDirectory = InitialInputDataDirectory;
            return retVal;
        }
    }
    /// <summary>
    /// Five configurable field names with defaults such as Addressee and Title. Like the input
    /// settings classes, it is exposed to the property grid as its own expandable converter.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.TypeConverter(typeof(NameLinkFields))]
    public class NameLinkFields : System.ComponentModel.ExpandableObjectConverter
    {
        public string NameField { get { return _nameField; } set { _nameField = value; } }
        private string _nameField = "Addressee";
        public string TitleField { get { return _tField; } set { _tField = value; } }
        private string _tField = "Title";
        public string ForenameField { get { return _fField; } set { _fField = value; } }
        private string _fField = "Forename";
        public string SurnameField { get { return _sField; } set { _sField = value; } }
        private string _sField = "Surname";
        public string AffixField { get { return _xField; } set { _xField = value; } }
        private string _xField = "Affix";
    }



    /// <summary>
    /// Per-run options made up of the input file list, output options and application parameters.
    /// All three are created non-null, so a new instance can be filled in directly.
    /// </summary>
    [Serializable()]
    public class UserOptions
    {
        public List<LL.Swift.Options.Dps.Inputs.InputDataFile> Inputs
        {
            get { return _inputs; }
            set { _inputs = value; }
        }
        private List<LL.Swift.Options.Dps.Inputs.InputDataFile> _inputs = new List<LL.Swift.Options.Dps.Inputs.InputDataFile>();
        public OutputOptions.Output Output
        {
            get { return _output; }
            set { _output = value; }
        }
        private OutputOptions.Output _output = new SydaVan.LL.Swift.Options.OutputOptions.Output();
        public ApplicationParams Params
        {
            get { return _params; }
            set { _params = value; }
        }
        private ApplicationParams _params = new ApplicationParams();

        /// <summary>
        /// Static counterpart of DpsSystemSettings.ToXmlFile. It serializes the given instance
        /// instead of this one, creating or overwriting filePath.
        /// </summary>
        public static void ToXmlFile(UserOptions theDefinition, string filePath)
        {
            XmlSerializer writer = new XmlSerializer(typeof(UserOptions));
            StreamWriter file = new StreamWriter(filePath);
            writer.Serialize(file, theDefinition);
            file.Close();
        }

        /// <summary>
        /// Reads a UserOptions document from an existing file. A missing file throws, and elements
        /// absent from the XML keep the constructor-time defaults.
        /// </summary>
        public static UserOptions FromXmlFile(string filename)
        {
            XmlSerializer reader =
                new XmlSerializer(typeof(UserOptions));
            FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read);
            UserOptions serializableClass = (UserOptions)reader.Deserialize(file);
            file.Close();
            return serializableClass;
        }


    }
}
