/*
 * Tests low-level input and output pieces on files made in a temporary folder unique to each test
 * instance. Input files are written and then run through the file analyser, to check format,
 * separator, record count and field lengths. Output goes through the writer that FileWriter picks
 * for each format and is read back as text, raw dBASE bytes, SQLite rows or XML. Other tests cover
 * the SQLite text import, INI values and the lock files. Capture uploads go to an HTTP listener
 * inside the test, which records each request. The lock tests use fixed paths from Locking, so
 * they delete the lock files before and after use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Xml.Linq;
using SydaVan.IO.Columns;
using SydaVan.IO.Options;
using SydaVan.IO.Writers;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SydaVan.LL.CIP;
using SydaVan.LL.Inifiles;
using SydaVan.LL.Lockfile;
using SydaVan.LL.Logger;
using SydaVan.LL.kbCsv;
using SydaVan.LL.SimpleFileAnalysis;
using SydaVan.LL.Swift.Options.Inputs;
using Xunit;

namespace SydaVan.Tests
{
    /// <summary>
    /// Input analysis (SimpleFileAnalyserWrapper, as the import controls start it) on files the tests make.
    /// </summary>
    public class LLTests : IDisposable
    {
        /// <summary>
        /// The GUID gives every test instance its own folder, so parallel tests never share files.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "ll-" + Guid.NewGuid().ToString("N"));

        public LLTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        /// <summary>
        /// The encoding argument controls the bytes on disk, including whether a byte-order mark is
        /// written. The result stays at its default unless FinishedProcSort fires during Go, and
        /// any exception from Go reaches the caller, which UnicodeAndEmptyFilesAreRefused relies
        /// on.
        /// </summary>
        SomeStruct Analyse(string name, string text, Encoding encoding)
        {
            File.WriteAllText(Path.Combine(root, name), text, encoding);
            var wrapper = new SimpleFileAnalyserWrapper(Guid.NewGuid(), root, name);
            SomeStruct result = default(SomeStruct);
            wrapper.FinishedProcSort += (s, h) => result = s;
            wrapper.Go();
            return result;
        }

        [Fact]
        public void DelimitedFileIsAnalysed()
        {
            var s = Analyse("people.csv",
                "Name,Town,Postcode\n\"Smith, J\",Leeds,LS1 1AA\nBrown,\"York\",YO1 7HH\nA Long Name Here,Hull,HU1 1AA\n",
                new UTF8Encoding(false));
            Assert.Equal(FileAnalysisResult.AnalysedOK, s.AnalysisResult);
            Assert.Equal(KBFileFormat.Xsv, s.Format);
            Assert.Equal(',', s.CsvFieldSeperator);
            // The header line is counted, so 3 data lines give 4 records.
            Assert.Equal(4, s.Records);
            // Qualified values are measured without their qualifiers.
            Assert.Equal(new[] { 16, 5, 8 }, s.MaxLengths.ToArray());
            Assert.NotNull(s.EncodingGuessed);
        }

        [Fact]
        public void CommaIsFoundWhenQuotedCommasVaryTheCountPerLine()
        {
            // Counting raw commas gives 1, 2 and 3 on the three lines, yet the comma is still
            // chosen, so the quoted commas don't break detection.
            var s = Analyse("names.csv", "Name,Town\n\"Smith, J\",Leeds\n\"Brown, A, Dr\",York\n", new UTF8Encoding(false));
            Assert.Equal(KBFileFormat.Xsv, s.Format);
            Assert.Equal(',', s.CsvFieldSeperator);
        }

        [Fact]
        public void PipeIsFoundWhenSomeAddressesHoldSeveralCommas()
        {
            // Each line holds exactly one pipe, while the number of commas goes 0, 1, 1, 1, 4 and
            // 4. The test expects the separator with the steady count to win.
            var s = Analyse("addresses.txt", "Name|Address\nSmith|1 High Street, Leeds\nBrown|2 Low Lane, York\nGreen|3 Mill Road, Hull\n" +
                "Jones|Flat 4, 5 Park Road, Headingley, Leeds, West Yorkshire\nWhite|Flat 6, 7 Bank Street, Chapel Allerton, Leeds, West Yorkshire\n", new UTF8Encoding(false));
            Assert.Equal('|', s.CsvFieldSeperator);
        }

        [Fact]
        public void FixedWidthFileIsAnalysed()
        {
            // Each line is 23 characters: a 10-character name, a 6-character town and a
            // 7-character postcode. ASCII is used so that no byte-order mark changes the length.
            var s = Analyse("fixed.txt", "SMITH     LEEDS LS1 1AA\nBROWN     YORK  YO1 7HH\n", Encoding.ASCII);
            Assert.Equal(KBFileFormat.Fxd, s.Format);
            // A fixed-width file is reported as one field the width of the whole record, and it
            // has no header line, so Records is 2.
            Assert.Equal(23, s.RecordLength);
            Assert.Equal(2, s.Records);
            Assert.Equal(new[] { 23 }, s.MaxLengths.ToArray());
        }

        [Fact]
        public void InputFileListComesBackFromItsOwnXmlString()
        {
            var list = new InputFileList();
            list.Files.Add(new InputFile("people.csv", 120, root));
            // Only the file name is checked after the round trip through the XML string.
            var back = InputFileList.FromXmlString(InputFileList.ToXmlString(list));
            Assert.Equal("people.csv", back[0].FileName);
        }

        [Fact]
        public void UnicodeAndEmptyFilesAreRefused()
        {
            // The analyser rejects a line with a character above 255 and an empty input by throwing, and the
            // wrapper passes those on without raising its events.
            Assert.Throws<ArgumentException>(() => Analyse("greek.csv", "Name,Town\nΑθηνά,Πάτρα\n", Encoding.UTF8));
            Assert.Throws<NullReferenceException>(() => Analyse("empty.csv", "", new UTF8Encoding(false)));
        }
    

        /// <summary>
        /// Writes two records with the writer FileWriter.GetWriter picks for a format, the maps built from the
        /// record layout (a flag byte, then NAME 1-10 and TOWN 11-16) as SimpleStructure builds them.
        /// </summary>
        string Write(OutputFileFormat format, string name)
        {
            // Options shared by every format: a header row, a comma delimiter and two output
            // fields of 10 and 6 characters, which match the widths in the layout string.
            var options = new DataFileOptions { Format = format, FieldDelimiter = ",", IncludeFieldHeaderRow = true };
            options.OutputFields = new List<OutputField> { new OutputField("NAME", 10, "Name"), new OutputField("TOWN", 6, "Town") };
            string path = Path.Combine(root, name);
            var log = new OperationLogger(path + ".log");
            // Code page 1252 is a single-byte encoding, so each character of the fixed-width
            // record is one byte in the dBASE output.
            FileWriter writer = FileWriter.GetWriter(path, options, Encoding.GetEncoding(1252));
            writer.Open();
            // No transfer list is passed here. The truncation test below passes a TransferList
            // instead.
            var maps = SimpleStructure.MapFileColumnListFromSimpleStructure(null, writer.Columns, "16,2,NAME,1,10,TOWN,11,6");
            // Each record is 17 characters: a leading flag character, 10 for the name and 6 for
            // the town. The last argument is a running truncation count, which this helper starts
            // at 0 and doesn't use.
            foreach (string record in new[] { " SMITH     LEEDS ", " BROWN     YORK  " })
                writer.Write(record, maps, log, 0);
            writer.Close(false);
            log.Close();
            return path;
        }

        [Fact]
        public void RecordsAreWrittenByEachWriterAndReadBack()
        {
            // Values are enclosed in quotes: the options' default.
            Assert.Equal(new[] { "\"NAME\",\"TOWN\"", "\"SMITH\",\"LEEDS\"", "\"BROWN\",\"YORK\"" }, File.ReadAllLines(Write(OutputFileFormat.Delimited, "out.csv")));
            // The fixed-width writer pads both the header and the values to 10 and 6 characters,
            // so each line is 16 characters with no delimiter.
            Assert.Equal(new[] { "NAME      TOWN  ", "SMITH     LEEDS ", "BROWN     YORK  " }, File.ReadAllLines(Write(OutputFileFormat.FixedWidth, "out.txt")));

            byte[] dbf = File.ReadAllBytes(Write(OutputFileFormat.Dbf, "out.dbf"));
            // In the dBASE header, bytes 4–7 hold the record count, bytes 8–9 the header length
            // and bytes 10–11 the record length. 97 = a 32-byte file header + two 32-byte field
            // descriptors + a 1-byte terminator. 17 = a 1-byte deletion flag + 10 + 6.
            int records = BitConverter.ToInt32(dbf, 4), headerLength = BitConverter.ToInt16(dbf, 8), recordLength = BitConverter.ToInt16(dbf, 10);
            Assert.Equal(new[] { 2, 97, 17 }, new[] { records, headerLength, recordLength });
            // Byte 1 holds the year of the last update as an offset from 1900.
            Assert.Equal(DateTime.Now.Year, 1900 + dbf[1]);
            // The second field descriptor starts at 64. Its name fills 11 bytes padded with NULs,
            // its type is at +11 ('C' for character) and its length is at +16.
            Assert.Equal("TOWN", Encoding.ASCII.GetString(dbf, 64, 11).TrimEnd('\0'));
            Assert.Equal(new byte[] { (byte)'C', 6 }, new[] { dbf[64 + 11], dbf[64 + 16] });
            // The terminator byte 13 at offset 96 ends the header. The records start at 97.
            Assert.Equal(13, dbf[96]);
            // The second record starts at 97 + 17 = 114. Its leading space is the dBASE deletion
            // flag for a record that is not deleted, followed by the padded name and town.
            Assert.Equal(" BROWN     YORK  ", Encoding.ASCII.GetString(dbf, headerLength + recordLength, recordLength));

            using (var cn = new SQLiteConnection("Data Source=" + Write(OutputFileFormat.Sqlite, "out.sqlite")))
            using (var cmd = new SQLiteCommand("select NAME, TOWN from output", cn))
            {
                cn.Open();
                var read = new List<string>();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        read.Add(reader.GetString(0).Trim() + "/" + reader.GetString(1).Trim());
                Assert.Equal(new[] { "SMITH/LEEDS", "BROWN/YORK" }, read);
            }

            // The XML element names of the root and the records are hidden strings (placeholders here).
            var xml = XDocument.Load(Write(OutputFileFormat.Xml, "out.xml"));
            Assert.Equal("s99330", xml.Root.Name.LocalName);
            // Each record is a child of the root, with one element for each output field.
            Assert.Equal(new[] { "SMITH/LEEDS", "BROWN/YORK" }, xml.Root.Elements("s100030").Select(e => e.Element("NAME").Value + "/" + e.Element("TOWN").Value));
        }
    

        [Fact]
        public void ALineThatCannotBeImportedFailsTheImportAndKeepsNoRows()
        {
            string csv = Path.Combine(root, "in.csv"), db = Path.Combine(root, "in.sqlite");
            // After the header, the first data line is complete, but the second has only two
            // values for three columns.
            File.WriteAllText(csv, "a,b,c\n1,2,3\n4,5\n");
            // fields is used below without being set, so the definition's constructor supplies the
            // collection.
            var definition = new SydaVan.LL.FileAnalyserObjects.FileDefinitionInput { format = "CSVDelimited", header_rec = true };
            foreach (string name in new[] { "a", "b", "c" })
                definition.fields.Add(new SydaVan.LL.FileAnalyserObjects.FileDefinitionField { name = name, Length = 5 });
            var writer = new SydaVan.LL.SQLite.SQLiteWriter(db) { Fields = new List<string> { "a", "b", "c" } };
            // The later count query shows that the output table exists even though the import
            // failed.
            writer.FinaliseStructure(null);
            int? finished = null;
            writer.FinishedImporting = n => finished = n;
            var log = new OperationLogger(db + ".log");
            // The second line has no value for c, so its row cannot be made.
            Assert.Throws<Exception>(() => writer.ImportTextFile(log, csv, definition));
            log.Close();
            writer.Close();
            // FinishedImporting is not called when the import fails.
            Assert.Null(finished);
            using (var cn = new SQLiteConnection("Data Source=" + db))
            {
                cn.Open();
                // The complete first row is missing too, so a failing import keeps none of its
                // rows.
                Assert.Equal(0L, new SQLiteCommand("select count(*) from output", cn).ExecuteScalar());
            }
        }

        [Fact]
        public void DataInformationIsReadFromTheDataFile()
        {
            // The ending of the connection text and the column names are hidden strings (placeholders here).
            string path = Path.Combine(root, "info.db");
            // The database is created at the path with a suffix added, while GetDBInfo below gets
            // the bare path and still finds the table.
            using (var cn = new SQLiteConnection("Data Source=" + path + "s37333"))
            {
                cn.Open();
                new SQLiteCommand("create table dps_information (s37247 text, s37147 text, s37134 text, s37124 text, s37141 text);" +
                    "insert into dps_information values ('PAF', '2024-05-01', 'notice', 'extra', '1.0');", cn).ExecuteNonQuery();
            }
            var info = SydaVan.LL.SQLite.DB.GetDBInfo(path, null);
            // The five columns map in order to Desc, BuildDate, Notice, ExtraInfo and
            // VersionNumber.
            Assert.Equal(new[] { "PAF", "2024-05-01", "notice", "extra", "1.0" }, new[] { info.Desc, info.BuildDate, info.Notice, info.ExtraInfo, info.VersionNumber });
        }

        [Fact]
        public void AFieldCutShortByItsOutputLengthIsCountedAsTruncated()
        {
            // TOWN gets 4 characters, while the record's town field is 6 wide, so whatever lies
            // past the fourth character is cut off.
            var options = new DataFileOptions { Format = OutputFileFormat.Delimited, FieldDelimiter = ",", OutputFields = new List<OutputField> { new OutputField("TOWN", 4, "Town") } };
            string path = Path.Combine(root, "short.csv");
            var log = new OperationLogger(path + ".log");
            FileWriter writer = FileWriter.GetWriter(path, options, Encoding.GetEncoding(1252));
            writer.Open();
            // Unlike the Write helper, this passes a TransferList instead of null.
            var maps = SimpleStructure.MapFileColumnListFromSimpleStructure(new SydaVan.IO.Columns.LegacyFields.TransferList(), writer.Columns, "16,2,NAME,1,10,TOWN,11,6");
            int truncations = 0;
            // Only a cut-off part that isn't blank counts: "LEEDS " loses "S ", "YORK  " only spaces.
            foreach (string record in new[] { " SMITH     LEEDS ", " BROWN     YORK  " })
                truncations = writer.Write(record, maps, log, truncations);
            writer.Close(false);
            log.Close();
            Assert.Equal(1, truncations);
            // The log message quotes the part that was cut off, here "S ".
            Assert.Contains("field TOWN value has been truncated to S !", File.ReadAllText(path + ".log"));
        }

        [Fact]
        public void IniValuesAreWrittenAndReadThroughTheKernel32StandIn()
        {
            string ini = Path.Combine(root, "dps.ini");
            // WriteValue returns 1 when the write succeeds.
            Assert.Equal(1, Ini.WriteValue(ini, "Settings", "DeleteTempFiles", "1"));
            Ini.WriteValue(ini, "Database", "Singleton", "0");
            Ini.WriteValue(ini, "settings", "Folder", "/tmp/a");
            // Section and key names match without regard to case, so this write replaces the
            // earlier Folder entry. The final file shows that the section keeps the spelling it
            // was first written with, while the key takes the spelling of the last write.
            Ini.WriteValue(ini, "Settings", "folder", "/tmp/b");
            Assert.Equal("/tmp/b", Ini.ReadValue(ini, "SETTINGS", "Folder"));
            Assert.True(Ini.ReadBoolValue(ini, "Settings", "DeleteTempFiles"));
            // A stored "0" reads as false even when the default is true, a missing key returns the
            // default, and a missing file reads as an empty string.
            Assert.False(Ini.ReadBoolValue(ini, "Database", "Singleton", true));
            Assert.True(Ini.ReadBoolValue(ini, "Database", "Missing", true));
            Assert.Equal("", Ini.ReadValue(Path.Combine(root, "none.ini"), "Settings", "Folder"));
            MailmarkIni.DeleteSCID(ini, "Settings", "DeleteTempFiles");
            // DeleteSCID removes only the key's line, and the Settings section stays with its
            // remaining entry.
            Assert.Equal(new[] { "[Settings]", "folder=/tmp/b", "[Database]", "Singleton=0" }, File.ReadAllLines(ini));
        }

        [Fact]
        public void LockIsTakenAndRefusedASecondTime()
        {
            // The help lock lives at a fixed path from Locking, not in the test folder. Deleting
            // any leftover file first means an earlier run can't make the first CreateHelpLock
            // return null.
            string lockFile = Locking.HelpLockFile();
            Directory.CreateDirectory(Path.GetDirectoryName(lockFile));
            File.Delete(lockFile);
            using (FileStream held = Locking.CreateHelpLock())
            {
                Assert.NotNull(held);
                // While the first stream is open, a second request is refused with null instead of
                // an exception.
                Assert.Null(Locking.CreateHelpLock());
            }
            File.Delete(lockFile);
        }

        [Fact]
        public void TwoRunsOneAfterAnotherBothTakeTheRunLock()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Locking.DPSLockFile()));
            File.Delete(Locking.DPSLockFile());
            // As the batch does: take the lock through NewLogStream, then dispose the stream after the run.
            for (int run = 0; run < 2; run++)
            {
                // NewLogStream takes the run lock. A second call while it is held returns null.
                FileStream held = OperationLogger.NewLogStream();
                Assert.NotNull(held);
                Assert.Null(OperationLogger.NewLogStream());
                held.Dispose();
            }
            // Disposing the stream removes the lock file, which is why the second run can take the
            // lock again.
            Assert.False(File.Exists(Locking.DPSLockFile()));
        }
    

        [Fact]
        public void CipCaptureOverFiveMegabytesIsUploadedAndRemoved()
        {
            var id = Guid.NewGuid();
            string capture = Path.Combine(root, "Index" + id);
            // The file is one byte over the five-megabyte constant, so it must be uploaded.
            File.WriteAllBytes(capture, new byte[CIPUploader.FiveMegaBytes + 1]);
            var messages = new List<string>();
            var received = UploadCapture("Index", id, messages);
            // The upload goes to the folder with the prefix and a new GUID; a HEAD request, which leaves it as it is, checks it.
            Assert.Equal(2, received.Count);
            Assert.StartsWith("PUT /cip/Index", received[0].Key);
            Assert.Equal(CIPUploader.FiveMegaBytes + 1, received[0].Value.Length);
            // Substring(4) drops "PUT " to leave the path, so the HEAD request must target exactly
            // the path that was uploaded.
            Assert.Equal("HEAD " + received[0].Key.Substring(4), received[1].Key);
            Assert.Empty(received[1].Value);
            Assert.False(File.Exists(capture));
            Assert.Equal(new[] { "Uploading" }, messages);
        }

        [Fact]
        public void CipFileCaptureIsSentAsOneSelfContainedDatabase()
        {
            var id = Guid.NewGuid();
            string capture = Path.Combine(root, "File" + id);
            using (var cn = new SQLiteConnection("Data Source=" + capture))
            {
                cn.Open();
                using (var cmd = cn.CreateCommand())
                {
                    // The database is switched to write-ahead-log mode, so the test can check that
                    // the uploaded file has been changed back to rollback-journal mode. The
                    // 5,500,000-byte blob makes the capture large enough to be uploaded.
                    cmd.CommandText = "pragma journal_mode = wal; create table consumer (v blob); insert into consumer values (zeroblob(5500000));";
                    cmd.ExecuteNonQuery();
                }
            }
            var received = UploadCapture("File", id, new List<string>());
            // The first request is the PUT, and its body is the database file as sent.
            byte[] sent = received[0].Value;
            // Bytes 18 and 19 of a SQLite header are 2 in write-ahead-log mode, 1 with a rollback journal.
            Assert.Equal("SQLite format 3", Encoding.ASCII.GetString(sent, 0, 15));
            Assert.Equal(new byte[] { 1, 1 }, sent.Skip(18).Take(2).ToArray());
            Assert.False(File.Exists(capture));
        }

        List<KeyValuePair<string, byte[]>> UploadCapture(string prefix, Guid id, List<string> messages)
        {
            // Binding to port 0 lets the operating system pick a free port. The probe is then
            // stopped so the HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            var received = new List<KeyValuePair<string, byte[]>>();
            var serving = new Thread(() =>
            {
                // Each request is stored as "METHOD path" with its body, and answered with 200.
                // The loop ends when Close makes GetContext throw.
                while (true)
                {
                    HttpListenerContext context;
                    try { context = server.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    using (var body = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(body);
                        // The server thread adds entries while the test thread copies the list, so
                        // both sides lock on the list.
                        lock (received) received.Add(new KeyValuePair<string, byte[]>(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath, body.ToArray()));
                    }
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                }
            }) { IsBackground = true };
            serving.Start();
            try
            {
                new CIPUtils().PerformCustomerImprovementProgram(messages.Add, messages.Add, "user", "pwd", $"http://127.0.0.1:{port}/cip/",
                    root, id, prefix, new List<string>(), new string[9]);
                // The copy is made as soon as PerformCustomerImprovementProgram returns, so the
                // assertions expect its requests to have finished by then.
                lock (received) return received.ToList();
            }
            finally
            {
                // Closing the listener frees the port and ends the serving thread through the
                // exception that GetContext throws.
                server.Close();
            }
        }
    }
}
