/*
 * Runs one DPS processing job from an array of string arguments. Run loads engine system settings
 * from the configuration file and creates the licence object once per instance. It then resolves
 * the first argument to a user parameter file and applies any further arguments as overrides
 * before handing settings, options and licence to a BatchProcessor. A later argument either names
 * a settings file (prefix '@'), each of whose lines is treated as a flag, or is a single flag
 * (prefix '/' or '\'). Problems are reported through the optional audit handler and returned as
 * DpsExitCode values.
 */
using System;
using System.IO;
using System.Linq;
using SydaVan.Base.SettingsObjects;
using SydaVan.DataAccess.Connections;
using SydaVan.Engine.Dps.Params;
using SydaVan.Engine.Dps.Processing;
using SydaVan.LL.Exceptions;
using SydaVan.LL.PAF;
using SydaVan.LL.Streaming;
using SydaVan.NorneNia.License;
using SydaVan.NorneNia.Servers.Xml.DLL.List;
using SydaVan.NorneNia.Serving;
using SydaVan.LL.SortMessages;
using SydaVan.LL.SQLLite;

namespace SydaVan.Engine.Dps.Api
{
    public class DpsApi
    {
        /// <summary>
        /// Created on the first Run call and reused by every later Run on the same instance.
        /// </summary>
        private LimeLmLicense _license;

        private static string _exePath;
        
        public static string ExePath
        {
            get
            {
                return _exePath;
            }
            set
            {
                _exePath = value;
            }
        }

        /// <summary>
        /// Prefix that SetEnabled compares against the start of each upper-cased flag; it is loaded
        /// once when the type initializes.
        /// </summary>
        private static readonly string RegistrationFlag = PayloadLoader.GetString(104714);

        /// <summary>
        /// Returns false only for a null flag or null options; any other flag returns true, even
        /// one that matches nothing and changes nothing. The systemSettings argument is not used
        /// here.
        /// </summary>
        private bool SetEnabled(AuditMessageReceivedHandler auditMessage, DpsSystemSettings systemSettings, UserOptions userOptions, string flag)
        {
            if (flag == null)
            {
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs("Remote Execution Settings Missing!"));
                return false;
            }

            Console.WriteLine("DpsApi>>SetEnabled() Flag: " + flag);

            if (userOptions == null)
            {
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs(PayloadLoader.GetString(28464)));
                return false;
            }

            int i;

            // The length check keeps Substring in range and requires at least one character after
            // the prefix. Only the prefix part is compared upper-cased; the number is parsed from
            // the original flag. Example: the prefix followed by 17 sets RegistrationId to 17,
            // while the prefix alone fails the length test and changes nothing.
            if (flag.Length > RegistrationFlag.Length
                && flag.ToUpper().Substring(0, RegistrationFlag.Length) == RegistrationFlag
                && int.TryParse(flag.Substring(RegistrationFlag.Length), out i))
            {
                Console.WriteLine(PayloadLoader.GetString(28392), i, flag);
                userOptions.RegistrationId = i;
            }

            return true;
        }

        /// <summary>
        /// A missing file is reported and returns false without reading anything. Otherwise each
        /// line is passed to SetEnabled as one flag. A failing line makes the result false, but the
        /// following lines are still applied.
        /// </summary>
        private bool UpdateSettingsFile(AuditMessageReceivedHandler auditMessage, DpsSystemSettings systemSettings, UserOptions userOptions, string settingsFile)
        {
            if (!File.Exists(settingsFile))
            {
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs($"Setting Parameter File {settingsFile} Not found!"));

                return false;
            }

            bool result = true;

            Console.WriteLine("DpsApi>>UpdateSettingsFile() File: " + settingsFile);

            StreamReader reader = File.OpenText(settingsFile);

            string settings = reader.ReadLine();

            while (settings != null)
            {
                if (!SetEnabled(auditMessage, systemSettings, userOptions, settings))
                    result = false;

                settings = reader.ReadLine();
            }

            reader.Close();

            return result;
        }

        private bool ProcessUserParameters(AuditMessageReceivedHandler auditMessage, DpsSystemSettings workArea, UserOptions userOptions, string[] array, int length)
        {
            bool result = true;

            for (int i = 1; i < length; i++)
            {
                if (array[i][0] == '@')
                {
                    if (!UpdateSettingsFile(auditMessage, workArea, userOptions, array[i].Substring(1)))
                        result = false;

                    continue;
                }

                if (array[i][0] == '/' || array[i][0] == '\\')
                {
                    if (!SetEnabled(auditMessage, workArea, userOptions, array[i].Substring(1)))
                        result = false;

                    continue;
                }

                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs($"Processing Parameters File Unreadable: {array[i]}"));

                return false;
            }

            return result;
        }

        public static string IniLocation => $"{Path.GetDirectoryName(Utility.AssemblyDirectory)}";

        public static string IniFile => $"{Path.Combine($"{Path.GetDirectoryName(Utility.AssemblyDirectory)}", "dps3001.ini")}";

        public static string IniRedirection
        {
            get
            {
                // This takes the last path segment of the redirection path and places it under a
                // NorneNia subfolder of that same path.
                string iniFile = Path.GetFileName(Path.GetFullPath(Consts.RedirectionPath));

                // Appends the NorneNia folder to the redirection path and replaces one loaded
                // string with another in that combined directory. It then adds the last segment
                // taken above, so a redirection path ending in Data yields the path, then
                // NorneNia, then Data.
                return Path.Combine(Path.Combine(Consts.RedirectionPath, "NorneNia").Replace(PayloadLoader.GetString(102491), PayloadLoader.GetString(102482)), iniFile);
            }
        }
        
        public static string SettingsFileName => $"{Path.Combine(Consts.pK_UserSettingsFolder, "user.par")}";

        /// <summary>
        /// The configuration-path and settings-folder checks only log; the missing engine config
        /// file is the first condition that stops the run. Settings must load before the licence is
        /// built, because the licence takes its type, server and port from them.
        /// </summary>
        public DpsExitCode Run(StatusChangedEventHandler statusChanged, AuditMessageReceivedHandler auditMessage, string[] parameters)
        {
            var configPath = Consts.CurrentConfigurationFilePath;
            string settingsFolder = Consts.pK_UserSettingsFolder;
            string configFile = Consts.EngineConfigFile;

            DpsSystemSettings systemSettings;

            if (File.Exists(configPath))
                Console.WriteLine("DpsApi>>Run() OK -- Configuration path:= " + configPath);
            else
                Console.WriteLine("DpsApi>>Run() ERROR -- Configuration path:= " + configPath);

            if (Directory.Exists(settingsFolder))
                Console.WriteLine(PayloadLoader.GetString(103377) + settingsFolder);
            else
                Console.WriteLine("DpsApi>>Run() Directory does not exist: " + settingsFolder);

            if (File.Exists(configFile))
            {
                Console.WriteLine(PayloadLoader.GetString(103208) + configFile);
                systemSettings = DpsSystemSettings.Load(configFile);
            }
            else
            {
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs(string.Format(PayloadLoader.GetString(103179), configFile)));

                return DpsExitCode.SystemSettingsMissing;
            }

            if (_license == null)
            {
                // These values are read only when the licence is first created, so later runs keep
                // the first licence even if the settings have changed.
                bool isFloat = systemSettings.LicenceType == LicenceType.Float;
                _license = new LimeLmLicense(isFloat, systemSettings.ServerComputerName, systemSettings.LicenceServerPort, $"{Path.Combine(Consts.jobsFolderMachine, "sqc")}");
            }

            int numberOfParameters = parameters.Count();

            if (numberOfParameters == 0)
            {
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs($"Processing Parameters Not Found!"));
                return DpsExitCode.NoParametersDefined;
            }

            var param = parameters[0];

            // A relative name that does not exist as given is retried under WORK_AREA. Example:
            // "job.par" becomes WORK_AREA\job.par when that file exists. Remote-syntax arguments
            // skip this lookup and must exist as given.
            if (!Utility.IsNewRemoteStringSyntax(param))
            {
                if (!File.Exists(param))
                {
                    if (File.Exists(Path.Combine(systemSettings.WORK_AREA, param)))
                    {
                        param = Path.Combine(systemSettings.WORK_AREA, param);
                        Console.WriteLine($"Check: {param}");
                    }
                }
            }

            if (!File.Exists(param))
            {
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs($"Processing Param File Not Found: {param}"));
                return DpsExitCode.UserParameterFileMissing;
            }

            UserOptions userOptions = UserOptions.Load(param);

            // Extra arguments are applied after UserOptions.Load, so a registration flag overrides
            // the value loaded from the file.
            if (numberOfParameters > 1 && !ProcessUserParameters(auditMessage, systemSettings, userOptions, parameters, numberOfParameters))
            {
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs("Processing Parameters File Unreadable!"));
                return DpsExitCode.UserParameterFileError;
            }

            BatchProcessor batchProcessor = BatchProcessor.Instantiate(Path.Combine(Consts.jobsFolderMachine, "sqc"));

            // Handlers are registered before Process so that status changes and audit messages
            // raised during processing reach the caller.
            batchProcessor.RegisterStatusChangedHandler(statusChanged);
            batchProcessor.RegisterAuditMessageHandler(auditMessage);

            try
            {
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs($"DPS Processing"));

                DpsExitCode exitCode = batchProcessor.Process(systemSettings, userOptions, true, _license);

                // The licence record is removed after a normal return and in each of the two
                // handled exception paths below.
                if (_license != null)
                    Utility.RemoveLicenceRecord(_license);

                return exitCode;
            }
            catch (FieldCountConflictException ex)
            {
                if (_license != null)
                    Utility.RemoveLicenceRecord(_license);
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs(ex.Message + " is the FieldCount Conflict!"));
                return DpsExitCode.InputFileFieldConflict;
            }
            catch (FlatFixedRecordSizeInvalidException)
            {
                if (_license != null)
                    Utility.RemoveLicenceRecord(_license);
                if (auditMessage != null)
                    auditMessage(null, new CYSALINMessageEventArgs($"FixedWidth Record Size Conflict!"));
                return DpsExitCode.FixedWidthRecordSizeConflict;
            }
        }
    }
}
