using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using SydaVan.Engine.Base;
using SydaVan.Engine.Dps.Api;
using SydaVan.Engine.Dps.Params;
using SydaVan.IO.Options;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Logger;
using SydaVan.LL.PdfGeneration_64;
using SydaVan.LL.SortMessages;
using SydaVan.LL.Swift.Options.Inputs;
using UglyToad.PdfPig;
using Xunit;
using DpsInputDataFile = SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile;

namespace SydaVan.Tests
{
    /// <summary>
    /// The DPS engine: the licence gate of the batch run, and the run behind it on a small delimited input.
    /// </summary>
    public class EngineTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));

        public EngineTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        /// <summary>
        /// One attempt of the engine's licence gate (LimeLmLicenceManager), as its retry loop makes it: the
        /// stand-ins refuse a node-locked licence (not activated, so no permissions) and a floating one (no free
        /// lease), each with its own exit code and message.
        /// </summary>
        [Theory]
        [InlineData(LicenceType.Activate, DpsExitCode.LicenceExpired, "Licensing Error - Licence Expired")]
        [InlineData(LicenceType.Float, DpsExitCode.NoLease, "Unable to acquire Paf licence:(No free licence is available.")]
        public void Licence_gate_refuses(LicenceType type, DpsExitCode expected, string message)
        {
            var managerType = typeof(DpsSystemSettings).Assembly.GetType("LimeLmLicenceManager");
            var manager = Activator.CreateInstance(managerType, true);
            var messages = new List<string>();
            managerType.GetEvent("AuditMessageReceived").AddEventHandler(manager,
                new AuditMessageReceivedHandler((s, e) => messages.Add(e.Str)));
            managerType.GetField("dpsParams", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(manager, new DpsSystemSettings { LmLicenceType = type });

            var result = (DpsExitCode)managerType.GetMethod("GetDpsLicence", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(manager, null);

            Assert.Equal(expected, result);
            Assert.StartsWith(message, messages.Single());
        }

        /// <summary>
        /// The input: three people, one of them without an address the matcher could use.
        /// </summary>
        DpsInputDataFile Input()
        {
            File.WriteAllText(Path.Combine(root, "people.csv"),
                "Name,Company,Address1,Town,Postcode\nAnn Smith,Acme,1 High St,Leeds,LS1 1AA\nBob Brown,,2 Low Rd,York,YO1 2BB\nCy Green,Green Ltd,3 Mill Ln,Hull,HU1 3CC\n");
            var definition = new FileDefinitionInput { format = "Delimited", seperator = ",", header_rec = true, Encoding = Encoding.UTF8, fields = new FileDefinitionFieldCollection() };
            foreach (string name in new[] { "Name", "Company", "Address1", "Town", "Postcode" })
                definition.fields.Add(new FileDefinitionField { name = name, Length = 12 });
            var maps = new List<Map>
            {
                new Map { SourceField = "Company", AddressField = "Company" },
                new Map { SourceField = "Address1", AddressField = "F1" },
                new Map { SourceField = "Town", AddressField = "F2" },
                new Map { SourceField = "Postcode", AddressField = "F3" },
            };
            return new DpsInputDataFile { FileDetails = new InputFile("people.csv", 0, root), Definition = definition, Mapping = new MapList { Maps = maps } };
        }

        static DataFileOptions Output(string folder, OutputFileFormat format) => new DataFileOptions
        {
            Folder = folder, FileRoot = "job", Format = format, FieldDelimiter = ",", IncludeFieldHeaderRow = true,
            OutputFields = new List<OutputField> { new OutputField("DPS Data Valid From & To", 10, "DPS") },
        };

        /// <summary>
        /// The steps of the batch run that BatchProcessor takes through BaseAPI, for as long as the Core batch
        /// (the matching between the load and the output) is not in the build.
        /// </summary>
        class BatchSteps : BaseAPI
        {
            public BatchSteps(string auditFile) { _audit = OperationLogger.NewLogger(auditFile); }

            public void Close() => _audit.Close();

            public BaseExitCode Combine(HeaderRecord header, List<MapList> maps, DpsInputDataFile input) => CombineInput(header, maps, true, input);

            public bool Load(DpsInputDataFile input, string interimDb, HeaderRecord header, ref int loaded) =>
                LoadFileIntoSqlite(input, interimDb, "data1", header, ref loaded);

            public string Write(string interimDb, string table, DpsInputDataFile input, DataFileOptions output, List<MapList> maps, StreamWriter unmatched)
            {
                string file = GetIndividualOutputFilename(output, input.FileDetails.FileName);
                List<string> fields = GetIndividualOutputFields(input.Definition.fields, output, 0);
                using (SQLiteDataReader reader = OpenSqliteReader(interimDb, "SELECT * FROM " + table, out SQLiteConnection connection))
                {
                    List<FieldIndex> indexes = GetFieldIndexes(reader, fields, 0);
                    var lengths = fields.Select(f => 12).ToList();
                    object writer = InitiateOutput(file, output.Format, output.FieldDelimiter, output.IncludeFieldHeaderRow, fields, ref lengths);
                    Assert.Equal(BaseExitCode.Success, WriteOutput(reader, interimDb, table, writer, unmatched, output.Format, fields,
                        MapList.GetAddressFields(maps), MapList.GetCompanyField(maps), output.FieldDelimiter, 0, indexes, lengths));
                    CloseOutput(writer, output);
                    connection.Close();
                }
                return file;
            }

            protected override void IndexMatchStatus(SQLiteDataReader reader, out int statusIndex) => statusIndex = reader.GetOrdinal("STATUSCODE");
        }

        [Fact]
        public void Combining_inputs_with_the_same_columns_keeps_each_column_once()
        {
            var steps = new BatchSteps(Path.Combine(root, "job.audit.txt"));
            var header = new HeaderRecord();
            var maps = new List<MapList>();
            DpsInputDataFile input = Input();
            Assert.Equal(BaseExitCode.Success, steps.Combine(header, maps, input));
            Assert.Equal(BaseExitCode.Success, steps.Combine(header, maps, input));
            steps.Close();
            Assert.Equal(new[] { "Name", "Company", "Address1", "Town", "Postcode" }, header.Values);
            Assert.Equal(3, header.IndexOf("Town"));
            Assert.Equal(2, maps.Count);
        }

        [Fact]
        public void An_input_naming_a_field_twice_is_not_combined()
        {
            DpsInputDataFile input = Input();
            input.Definition.fields[3].name = "NAME";
            var steps = new BatchSteps(Path.Combine(root, "job.audit.txt"));
            Assert.Equal(BaseExitCode.FieldConflict, steps.Combine(new HeaderRecord(), new List<MapList>(), input));
            steps.Close();
        }

        /// <summary>
        /// Past the Core batch: the input is combined and loaded into the interim SQLite file, and written in each
        /// output format with the unmatched records beside it; Paf's summary report becomes a PDF. The Core batch
        /// can't run here (its SQL is hidden), so the test gives the interim file the results table it would write:
        /// the input's rows, a status (1: unmatched) and the DPS system field.
        /// </summary>
        [Fact]
        public void Batch_steps_write_each_output_format_the_unmatched_file_and_the_summary()
        {
            DpsInputDataFile input = Input();
            string interimDb = Path.Combine(root, "jobTMP.sqlite");
            var steps = new BatchSteps(Path.Combine(root, "job.audit.txt"));
            var header = new HeaderRecord();
            var maps = new List<MapList>();
            int loaded = 0;

            Assert.Equal(BaseExitCode.Success, steps.Combine(header, maps, input));
            Assert.False(steps.Load(input, interimDb, header, ref loaded));
            Assert.Equal(3, loaded);
            using (var cn = new SQLiteConnection("Data Source=" + interimDb))
            {
                cn.Open();
                new SQLiteCommand("CREATE TABLE results1_1 AS SELECT *, CASE WHEN Name LIKE 'Bob%' THEN '1' ELSE '2' END AS STATUSCODE, 'S' || rowid AS [Valid From & To] FROM data1", cn).ExecuteNonQuery();
            }

            var written = new Dictionary<OutputFileFormat, string>();
            foreach (OutputFileFormat format in new[] { OutputFileFormat.Delimited, OutputFileFormat.FixedWidth, OutputFileFormat.Dbf, OutputFileFormat.Sqlite, OutputFileFormat.Xml })
            {
                string folder = Path.Combine(root, format.ToString().ToLower());
                Directory.CreateDirectory(folder);
                using (var unmatched = new StreamWriter(Path.Combine(folder, "unmatched.cip")))
                    written[format] = steps.Write(interimDb, "results1_1", input, Output(folder, format), maps, unmatched);
                Assert.Equal(new[] { ",2 Low Rd,York,YO1 2BB" }, File.ReadAllLines(Path.Combine(folder, "unmatched.cip")));
            }
            steps.Close();

            Assert.Equal("\"Ann Smith\",\"Acme\",\"1 High St\",\"Leeds\",\"LS1 1AA\",\"S1\"", File.ReadAllLines(written[OutputFileFormat.Delimited])[1]);
            Assert.StartsWith("Cy Green    Green Ltd   3 Mill Ln   Hull        HU1 3CC     S3", File.ReadAllLines(written[OutputFileFormat.FixedWidth])[3]);
            byte[] dbf = File.ReadAllBytes(written[OutputFileFormat.Dbf]);
            Assert.Equal(3, BitConverter.ToInt32(dbf, 4));
            Assert.Contains("Bob Brown", Encoding.ASCII.GetString(dbf));
            using (var cn = new SQLiteConnection("Data Source=" + written[OutputFileFormat.Sqlite]))
            {
                cn.Open();
                Assert.Equal("York", new SQLiteCommand("SELECT Town FROM FileOutputData WHERE Name = 'Bob Brown'", cn).ExecuteScalar());
            }
            var xml = new XmlDocument();
            xml.Load(written[OutputFileFormat.Xml]);
            Assert.Equal("S2", xml.DocumentElement.ChildNodes[1].ChildNodes[5].InnerText);

            string report = Path.Combine(root, "job.xml");
            var summary = new XmlDocument();
            Paf.CommitBatchResultsToXmlDocument(summary, new SydaVan.Core.PAF.Batch.BatchResults { Matched = 3, MatchFull = 2, MatchNone = 1 },
                "machine", "paf", new ReportHeaderDetails("Client", "Job", "", "P1"));
            summary.Save(report);
            new PdfGenerator().GeneratePdfReport(report, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xslt"), "summary.xsl", Path.Combine(root, "job.pdf"));
            using (PdfDocument pdf = PdfDocument.Open(Path.Combine(root, "job.pdf")))
            {
                List<string> lines = pdf.GetPage(1).GetWords().Select(w => w.Text).Aggregate(new List<string>(), Lines);
                Assert.Contains("Version: Client", lines);
                Assert.Contains("MailingData: 3", lines);
                Assert.Contains("PafMatched: 2", lines);
                Assert.Contains("NotPafMatched: 1", lines);
            }
        }

        static List<string> Lines(List<string> lines, string word)
        {
            if (word.EndsWith(":")) lines.Add(word);
            else lines[lines.Count - 1] += " " + word;
            return lines;
        }

        DpsSystemSettings Settings()
        {
            string burst = Path.Combine(root, "burst.db");
            File.WriteAllText(burst, "");
            return new DpsSystemSettings { BurstDatabase = burst, PathDatabase = root, XsltDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xslt"), KeepTempFiles = true, CIPDirectory = root };
        }

        UserOptions Options(OutputFileFormat format) => new UserOptions
        {
            Inputs = new List<DpsInputDataFile> { Input() },
            Output = new SydaVan.LL.Swift.Options.OutputOptions.Output { OutputOptions = Output(Path.Combine(root, "out"), format), Project = new SydaVan.LL.Swift.Options.OutputOptions.Project { Id = "P1", Client = "Client", Description = "Job" } },
        };

        static DpsExitCode RunBehindTheGate(BatchProcessor batch, DpsSystemSettings settings, UserOptions options)
        {
            Directory.CreateDirectory(options.Output.OutputOptions.Folder);
            typeof(BaseAPI).GetField("_audit", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(batch, OperationLogger.NewLogger(Path.Combine(options.Output.OutputOptions.Folder, "job.audit.txt")));
            return (DpsExitCode)typeof(BatchProcessor).GetMethod("DoBatchExecute", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(batch, new object[] { settings, options });
        }

        /// <summary>
        /// A status handler that sets Cancelled stops the batch at its first progress report, before the interim file.
        /// </summary>
        [Fact]
        public void Cancel_through_the_status_handler()
        {
            var batch = new BatchProcessor(Path.Combine(root, "lim_ese.dta"));
            batch.StatusChanged += (s, e) => e.Cancelled = true;

            Assert.Equal(DpsExitCode.UserCancelled, RunBehindTheGate(batch, Settings(), Options(OutputFileFormat.Delimited)));
            Assert.False(File.Exists(Path.Combine(root, "out", "jobTMP.sqlite")));
        }

        /// <summary>
        /// The batch run behind the gate (Execute's processing after the licence check): the input is combined and
        /// loaded into the interim SQLite file, then the Core batch starts and stops at its hidden connection text.
        /// </summary>
        [Fact]
        public void Batch_runs_behind_the_gate_up_to_the_core_batch()
        {
            var batch = new BatchProcessor(Path.Combine(root, "lim_ese.dta"));
            var messages = new List<string>();
            batch.AuditMessageReceived += (s, e) => messages.Add(e.Str);

            Assert.Equal(DpsExitCode.UnexpectedErrorInBatchProcessor, RunBehindTheGate(batch, Settings(), Options(OutputFileFormat.Delimited)));
            Assert.Contains("Records loaded into interim database: 3", messages);
            Assert.Contains(messages, m => m.Contains("s19503"));
            using (var cn = new SQLiteConnection("Data Source=" + Path.Combine(root, "out", "jobTMP.sqlite")))
            {
                cn.Open();
                Assert.Equal("Bob Brown", ((string)new SQLiteCommand("SELECT Name FROM data1 WHERE rowid = 2", cn).ExecuteScalar()).Trim());
            }
        }

        /// <summary>
        /// DpsApi.Run with a settings file and an options file reaches BatchProcessor.Execute, which opens the audit
        /// log and asks the licence; the first attempt is refused. The run is then interrupted in the licence
        /// manager's pause, before its next attempt.
        /// </summary>
        [Fact]
        public void DpsApi_Run_with_an_options_file_is_refused_by_the_licence()
        {
            string optionsFile = WriteApiFiles();
            var messages = new System.Collections.Concurrent.BlockingCollection<string>();
            DpsExitCode? result = null;
            var run = new System.Threading.Thread(() =>
            {
                try { result = new DpsApi().Run((s, e) => { }, (s, e) => messages.Add(e.Str), new[] { optionsFile }); }
                catch (System.Threading.ThreadInterruptedException) { }
            }) { IsBackground = true };
            run.Start();

            string refusal = null;
            while (refusal == null && messages.TryTake(out string message, 30000))
                if (message.StartsWith("Licensing Error"))
                    refusal = message;
            run.Interrupt();
            run.Join(10000);

            Assert.NotNull(refusal);
            Assert.Null(result);
            Assert.True(File.Exists(Path.Combine(root, "out", "job.AUDIT.TXT")));
        }

        /// <summary>
        /// Before the licence, DpsApi.Run refuses missing system settings, a missing options file and an argument
        /// that is neither @file nor /switch, each with its exit code.
        /// </summary>
        [Theory]
        [InlineData("no settings", DpsExitCode.SystemSettingsMissing)]
        [InlineData("no options", DpsExitCode.UserParameterFileMissing)]
        [InlineData("bad argument", DpsExitCode.UserParameterFileError)]
        public void DpsApi_Run_refuses_bad_arguments(string fault, DpsExitCode expected)
        {
            string optionsFile = WriteApiFiles();
            if (fault == "no settings") File.Delete(Path.Combine(root, "ogrps.ini"));
            string[] args = fault == "no options" ? new[] { Path.Combine(root, "none.xml") }
                : fault == "bad argument" ? new[] { optionsFile, "KEY10" } : new[] { optionsFile };

            Assert.Equal(expected, new DpsApi().Run((s, e) => { }, (s, e) => { }, args));
        }

        /// <summary>
        /// A "/" switch that starts with the "no file specified" marker, in any case, keeps the key start after it.
        /// </summary>
        [Fact]
        public void DpsApi_keeps_the_key_start_switch()
        {
            var options = new UserOptions();
            var apply = typeof(DpsApi).GetMethod("SetFieldUsageCmdLn", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)apply.Invoke(new DpsApi(), new object[] { (AuditMessageReceivedHandler)((s, e) => { }), new DpsSystemSettings(), options, new[] { "job.xml", "/No file specified7" }, 2 }));
            var kept = (Dictionary<Key, int>)typeof(UserOptions).GetField("_switchValues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(options);
            Assert.Equal(7, kept[Key.DPS_KeyStart]);
        }

        /// <summary>
        /// The README's start (dps.exe, copied below root/bin so its settings are root/ogrps.ini) prints the audit
        /// message of an argument that is neither @file nor /switch and exits with its code.
        /// </summary>
        [Fact]
        public void Start_ends_a_run_with_a_bad_argument()
        {
            string optionsFile = WriteApiFiles();
            string bin = Path.GetDirectoryName(new Uri(typeof(EngineTests).Assembly.CodeBase).LocalPath);
            File.Copy(Path.Combine(bin, "dps.exe"), DpsApi.ExePath);
            var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + DpsApi.ExePath + "\" \"" + optionsFile + "\" KEY10") { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_PATH"] = bin;
            using (var process = System.Diagnostics.Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                Assert.Equal((int)DpsExitCode.UserParameterFileError, process.ExitCode);
                Assert.Contains("Problem processing parameter KEY10", output);
            }
        }

        /// <summary>
        /// The files of an automated run: the program below root/bin, its system settings, an options file.
        /// </summary>
        string WriteApiFiles()
        {
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            Directory.CreateDirectory(Path.Combine(root, "out"));
            DpsApi.ExePath = Path.Combine(root, "bin", "dps.exe");
            Settings().Save(Path.Combine(root, "ogrps.ini"));
            string optionsFile = Path.Combine(root, "job.xml");
            UserOptions.ToXmlFile(Options(OutputFileFormat.Delimited), optionsFile);
            return optionsFile;
        }
    }
}
