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
        /// stand-ins refuse an activated licence and a floating one, each with its own exit code.
        /// </summary>
        [Theory]
        [InlineData(LicenceType.Activate, DpsExitCode.Unlicensed)]
        [InlineData(LicenceType.Float, DpsExitCode.NoLease)]
        public void Licence_gate_refuses(LicenceType type, DpsExitCode expected)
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
            Assert.NotEmpty(messages);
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

        /// <summary>
        /// The input is combined, loaded into the interim SQLite file, and written in each output format with the
        /// unmatched records beside it; the summary report becomes a PDF. The Core batch can't run here (its SQL is
        /// hidden), so the test gives the interim file the results table it would write: the input's rows, a
        /// status (1: unmatched) and the DPS system field.
        /// </summary>
        [Fact]
        public void Batch_steps_write_each_output_format_the_unmatched_file_and_the_summary()
        {
            DpsInputDataFile input = Input();
            string interimDb = Path.Combine(root, "jobtmp.sqlite");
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
            File.WriteAllText(report, "<DPSReport><Header><User>Ann</User></Header><Batch><MailingData>3</MailingData><NotPafMatched>1</NotPafMatched></Batch></DPSReport>");
            Directory.CreateDirectory("_Logo");
            new PdfGenerator().GeneratePdfReport(report, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xslt"), "summary.xsl", Path.Combine(root, "job.pdf"));
            using (PdfDocument pdf = PdfDocument.Open(Path.Combine(root, "job.pdf")))
                Assert.Equal(new[] { "User: Ann", "MailingData: 3", "NotPafMatched: 1" }, pdf.GetPage(1).GetWords().Select(w => w.Text).Aggregate(new List<string>(), Lines));
        }

        static List<string> Lines(List<string> lines, string word)
        {
            if (word.EndsWith(":")) lines.Add(word);
            else lines[lines.Count - 1] += " " + word;
            return lines;
        }

        /// <summary>
        /// A status handler that sets Cancelled stops the load into the interim file at its first progress report.
        /// </summary>
        [Fact]
        public void Cancel_through_the_status_handler()
        {
            DpsInputDataFile input = Input();
            var steps = new BatchSteps(Path.Combine(root, "job.audit.txt"));
            steps.StatusChanged += (s, e) => e.Cancelled = true;
            var header = new HeaderRecord();
            int loaded = -1;

            steps.Combine(header, new List<MapList>(), input);
            Assert.True(steps.Load(input, Path.Combine(root, "jobtmp.sqlite"), header, ref loaded));
            Assert.Equal(0, loaded);
            steps.Close();
        }
    }
}
