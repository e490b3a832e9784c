/*
 * Runs a DPS matching job from command-line style arguments. It loads system settings from an ini
 * file two folders above the executable, then loads user options from the parameter file named by
 * the first argument. Any further arguments are applied to those options before both are handed to
 * a batch processor. An argument can give one setting after a slash or backslash, or name a text
 * file after an @; each line of that file goes through the same key-field translation. A license
 * object is created on the first run, kept on the instance, and its lease is dropped after the
 * batch.
 */
using System;
using System.IO;
using System.Linq;
using SydaVan.Core.Helpers.Logging;
using SydaVan.Engine.Base;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.Exceptions;
using SydaVan.LL.SortMessages;
using SydaVan.NorneNia.License;

namespace SydaVan.Engine.Dps.Api
{
    public class DpsApi
    {
        /// <summary>
        /// Prefix that marks a key-start setting; it is compared case-insensitively and the text
        /// after it is parsed as an integer.
        /// </summary>
        private static readonly string FileNotSpecifiedForIUParser = "No file specified";
        /// <summary>
        /// IniLocation, IniFile and IniRedirection are all derived from this path.
        /// </summary>
        public static string ExePath { get; set; }

        /// <summary>
        /// Created lazily by the first Run and reused by later runs on the same instance.
        /// </summary>
        private LimeLmLicense _license;

        //  translate key fields into field positions
        private bool TranslateKeyFields(AuditMessageReceivedHandler auditMessage, DpsSystemSettings dss, UserOptions options,
            string definitionFile)
        {
            int keyStart;

            if (definitionFile == null)
            {
                auditMessage(null, new CYSALINMessageEventArgs(StringTable.Lookup(85127)));
                return false;
            }

            var text = "Matching tool detected - Checking User Parameters" + definitionFile;
            text.LogMessage();

            if (options == null)
            {
                auditMessage(null, new CYSALINMessageEventArgs("DPS_TranslateKeyFields : options == null"));
                return false;
            }

            // A line no longer than the prefix cannot carry a number, so it is accepted with no
            // effect; an empty line, for example, passes here.
            if (definitionFile.Length <= FileNotSpecifiedForIUParser.Length)
            {
                return true;
            }

            // Only lines starting with the prefix are acted on: "no file specified12" upper-cases
            // to match and leaves "12" to parse. Any other line is accepted and ignored.
            if (definitionFile.ToUpper().Substring(0, FileNotSpecifiedForIUParser.Length)
                .Equals(FileNotSpecifiedForIUParser.ToUpper()))
            {
                // A non-numeric suffix still counts as success, and no option is set.
                if (!int.TryParse(definitionFile.Substring(FileNotSpecifiedForIUParser.Length), out keyStart))
                {
                    return true;
                }

                Console.WriteLine(StringTable.Lookup(85492), keyStart, definitionFile);
                options.Set(Key.DPS_KeyStart, keyStart);
            }

            return true;
        }

        //  Set field usage from .ini file
        private bool SetFieldUsageIni(AuditMessageReceivedHandler auditMessage, DpsSystemSettings dss, UserOptions options,
            string definitionFile)
        {
            StreamReader sr;
            // A missing file fails only this argument; the command-line loop still processes the
            // remaining arguments.
            if (!File.Exists(definitionFile))
            {
                auditMessage(null, new CYSALINMessageEventArgs($"Warning : file input.ini was not found.Tag = {definitionFile}"));
                return false;
            }

            string inString;
            bool success = true;

            (StringTable.Lookup(85358) + definitionFile).LogMessage();

            sr = File.OpenText(definitionFile);

            inString = sr.ReadLine();

            // Every line is translated even after a failure, so all problems are reported before
            // false is returned.
            while (inString != null)
            {
                if (!TranslateKeyFields(auditMessage, dss, options, inString))
                {
                    success = false;
                }

                // FileReader.ReadLine() returns null on EOF
                inString = sr.ReadLine();
            }

            // Clean up our resources.
            sr.Dispose();

            return success;
        }

        private bool SetFieldUsageCmdLn(
            AuditMessageReceivedHandler auditMessage,
            DpsSystemSettings dss,
            UserOptions options,
            string[] definitionFile,
            int range)
        {
            int i;
            bool returnValue = true;
            // Input Parameters were entered on a command line when DPS was called
            for (i = 1; i < range; i++)
            {
                // An @ prefix names a text file of further settings, read one per line.
                if (definitionFile[i][0] == '@')
                {
                    if (!SetFieldUsageIni(auditMessage, dss, options, definitionFile[i].Substring(1)))
                    {
                        returnValue = false;
                    }

                    continue;
                }

                // A slash or backslash prefix carries one setting inline, e.g. "/No file
                // specified5" sets the key start to 5.
                if (definitionFile[i][0] == '/' || definitionFile[i][0] == '\\')
                {
                    if (!TranslateKeyFields(auditMessage, dss, options, definitionFile[i].Substring(1)))
                    {
                        returnValue = false;
                    }

                    continue;
                }

                // An argument with any other prefix stops the loop at once, leaving later
                // arguments unprocessed.
                auditMessage(null, new CYSALINMessageEventArgs($"Problem processing parameter {definitionFile[i]}"));
                return false;
            }

            return returnValue;
        }

        /// <summary>
        /// Parent of the executable's folder: with ExePath C:\App\bin\dps.exe this is C:\App.
        /// </summary>
        public static string IniLocation => Path.GetDirectoryName(Path.GetDirectoryName(ExePath));

        /// <summary>
        /// Same folder as IniLocation, so the example gives C:\App\ogrps.ini; Run reads it as the
        /// system settings XML.
        /// </summary>
        public static string IniFile => Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(ExePath)), "ogrps.ini");

        public static string IniRedirection
        {
            get
            {
                // Name of the executable's own folder, e.g. bin, appended as the last path
                // segment.
                string folderName = Path.GetFileName(Path.GetDirectoryName(ExePath));
                return Path.Combine(
                    Path.Combine(Path.Combine(ExePath, StringTable.Lookup(85940)), StringTable.Lookup(85828), StringTable.Lookup(85837)),
                    folderName);
            }
        }

        public static string SettingsFileName => Path.Combine(Core.IO.ApplicationHelper.GetWin32ApplicationDataFileLocation(), StringTable.Lookup(85842));

        public DpsExitCode Run(StatusChangedEventHandler statusChanged, AuditMessageReceivedHandler auditMessage,
            string[] parameters)
        {
            // The settings file and folder are only checked and logged here; neither is required
            // for the run to continue.
            string startFile = SettingsFileName;
            string settingsFolder = Core.IO.ApplicationHelper.GetWin32ApplicationDataFileLocation();
            string logFile = IniFile;

            if (File.Exists(startFile))
            {
                (StringTable.Lookup(85864) + startFile).LogMessage();
            }
            else
            {
                (StringTable.Lookup(85777) + startFile).LogMessage();
            }

            if (Directory.Exists(settingsFolder))
            {
                (StringTable.Lookup(82151) + settingsFolder).LogMessage();
            }
            else
            {
                (StringTable.Lookup(82050) + settingsFolder).LogMessage();
            }

            DpsSystemSettings dss;

            // logFile holds IniFile, the system settings file; without it the run stops before any
            // argument is examined.
            if (!File.Exists(logFile))
            {
                auditMessage(null, new CYSALINMessageEventArgs($"DPS : Unable to open log file {logFile}. /olang"));
                return DpsExitCode.SystemSettingsMissing;
            }

            (StringTable.Lookup(82101) + logFile).LogMessage();
            dss = DpsSystemSettings.FromXmlFile(logFile);

            if (_license == null)
            {
                // Only a floating license enforces the lease limit, using the lease manager host
                // and port from the system settings.
                bool limitEnforced = dss.LmLicenceType == LicenceType.Float;
                _license = new LimeLmLicense(limitEnforced, dss.LeaseManager, dss.LeasePort,
                    Path.Combine(IniLocation, @"data\LIM_ESE.DTA"));
            }

            // Check for the existence of parameters at the start of the program.
            int count = parameters.Count();

            // With no arguments there is no parameter file to load, so the run stops.
            if (count == 0)
            {
                auditMessage(null, new CYSALINMessageEventArgs("Dps should be run from an automated script."));
                return DpsExitCode.NoParametersDefined;
            }

            string definitionFile = parameters[0];

            // A relative name not found in the working folder is retried under the project
            // definitions directory; rooted paths are used as given.
            if (!Path.IsPathRooted(definitionFile))
            {
                if (!File.Exists(definitionFile))
                {
                    string relocatedFile = Path.Combine(dss.ProjectDefinitionsDirectory, definitionFile);
                    if (File.Exists(relocatedFile))
                    {
                        // Path.Combine with a single argument returns that path unchanged.
                        definitionFile = Path.Combine(relocatedFile);

                        $"Located parameters within the working folder {definitionFile}".LogMessage();
                    }
                }
            }

            if (!File.Exists(definitionFile))
            {
                auditMessage(null, new CYSALINMessageEventArgs(
                    $"Sorry, can't find User Parameter File : {definitionFile}"));

                return DpsExitCode.UserParameterFileMissing;
            }

            var options = UserOptions.FromXmlFile(definitionFile);

            // The remaining arguments are applied after the file is loaded, so they act on the
            // options object already read from the file.
            if (count > 1 && !SetFieldUsageCmdLn(auditMessage, dss, options, parameters, count))
            {
                auditMessage(null, new CYSALINMessageEventArgs(
                    "Problem in User Parameter File"));

                return DpsExitCode.UserParameterFileError;
            }

            // Attach to controller event notifications.
            var batchProcessor = new BatchProcessor(Path.Combine(IniLocation, @"data\LIM_ESE.DTA"));

            // Handlers are attached before Execute so that status and audit messages raised during
            // the batch reach the caller.
            batchProcessor.StatusChanged += statusChanged;
            batchProcessor.AuditMessageReceived += auditMessage;

            try
            {
                auditMessage(null, new CYSALINMessageEventArgs(
                    "Started matching process"));

                DpsExitCode result = batchProcessor.Execute(dss, options, true, _license);

                // The lease is dropped on this path and in each catch below; only these two
                // exception types become exit codes, and any other propagates to the caller.
                _license?.DropLease();

                return result;
            }
            catch (FieldCountConflictException fcce)
            {
                _license?.DropLease();

                auditMessage(null, new CYSALINMessageEventArgs(
                    fcce.Message + " While trying to start the matching process"));
                return DpsExitCode.InputFileFieldConflict;
            }
            catch (FlatFixedRecordSizeInvalidException)
            {
                _license?.DropLease();

                auditMessage(null, new CYSALINMessageEventArgs("Two or more input files had a different record length or were discarded. Expecting fixed record flat files. While trying to start the matching process"));
                return DpsExitCode.FixedWidthRecordSizeConflict;
            }
        }
    }
}
