using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using SydaVan.Core.PAF.Import;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Matching;
using Xunit;

namespace SydaVan.Tests
{
    using Engine = SydaVan.Core.Indexes.SQLLite.Engine;

    /// <summary>
    /// The PAF side of Core: the sets and compressed strings the indexes rest on, import, lookup,
    /// DPS, matching and scoring, and the Core batch.
    /// </summary>
    public class PafTests
    {
        [Fact]
        public void SetsMergeIntersectAndCompressedStringsRoundTrip()
        {
            // An index reads its ids from the ranges text; overlapping ranges merge into one.
            var ids = new IntervalTreeSets();
            ids.AddRanges("1-3,7-9,2-5");
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 7, 8, 9 }, ids.GetPoints().ToArray());
            Assert.Equal(2, ids.Count);

            // Distil narrows the candidates of several lookups to the ids they share.
            var numbers = new OrderedSet(new[] { 2, 4, 6, 8 });
            IStructuredSet both = Set.Distil(ids, numbers);
            Assert.Equal(new[] { 2, 4, 8 }, both.GetPoints().ToArray());
            IStructuredSet diff = null;
            Set.Distil(ids, numbers, ref diff);
            Assert.Equal(new[] { 1, 3, 5, 7, 9 }, diff.OrderBy(i => i).ToArray());
            Assert.Equal(3, numbers.Union(new OrderedSet(new[] { 3, 9 })).RangeCount);

            // Six-bit packed text as the tiny indexes keep it.
            var packed = new CompressedString("SW1A1AA", 6);
            Assert.Equal(6, packed.CompressedValues.Length);
            Assert.Equal("SW1A1AA", new CompressedString(packed.CompressedValues, 6).String);

            // The lookup tables hold lstrings, serialised with protobuf.
            lstring town = "LONDON";
            var ms = new MemoryStream();
            ProtoBuf.Serializer.Serialize(ms, town);
            ms.Position = 0;
            Assert.Equal("LONDON", (string)ProtoBuf.Serializer.Deserialize<lstring>(ms));
        }
        [Fact]
        public void ImportReadsTheFixedLengthSampleThroughTheFieldMap()
        {
            // The import's reader, as SQLiteManager opens it: the sample file, the shipped field
            // map and code page 1252. Header and trailer lines take their own layouts.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            var rows = new System.Collections.Generic.List<System.Collections.Generic.List<Field>>();
            using (var reader = new FixedLengthReader(Path.Combine(dir, "data", "paf-sample.txt"), Path.Combine(dir, "PafFieldMap.xml"), Encoding.GetEncoding(1252)))
                for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    rows.Add(line);

            Assert.Equal(5, rows.Count);
            Assert.Equal("Header", rows[0].Single().Name);
            Assert.Equal("Trailer", rows[4].Single().Name);
            var downing = rows[1].ToDictionary(f => f.Name, f => f.Value);
            Assert.Equal("SW1A1AA", downing["Postcode"]);
            Assert.Equal("DOWNING STREET", downing["Thoroughfare"]);
            Assert.Equal("10", downing["BuildingNumber"]);
            Assert.Equal("1A", downing["DPS"]);
            var manor = rows[2].ToDictionary(f => f.Name, f => f.Value);
            Assert.Equal("FLAT 2", manor["SubBuildingName"]);
            Assert.Null(manor["BuildingNumber"]);
        }
        [Fact]
        public void IndexDatabaseKeepsItsVersionInfoAndMovesToMemory()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sydavan-paf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // An index database is created with its description row and read back when opened.
                string indexDb = Path.Combine(dir, "index.sqlite");
                var created = new Engine(indexDb);
                created.Open(true, "PAF sample", "2024-05-01", "notice", "extra", "1.0");
                created.Close();
                var opened = new Engine(indexDb);
                opened.Open();
                Assert.Equal("PAF sample", opened.Desc);
                Assert.Equal("2024-05-01", opened.BuildDate);
                Assert.Equal("1.0", opened.VersionNumber);
                opened.Close();

                // A PAF database copied into memory keeps its tables, rows and indexes.
                string pafDb = Path.Combine(dir, "paf.sqlite");
                using (var c = new SQLiteConnection("Data Source=" + pafDb))
                {
                    c.Open();
                    new SQLiteCommand("CREATE TABLE Streets (Id INTEGER, Name TEXT); CREATE INDEX StreetNames ON Streets (Name);" +
                        "INSERT INTO Streets VALUES (1, 'DOWNING STREET'); INSERT INTO Streets VALUES (2, 'HIGH STREET');", c).ExecuteNonQuery();
                }
                using (var memory = Engine.MoveDBToMemory(pafDb))
                {
                    Assert.Equal(2L, new SQLiteCommand("SELECT COUNT(*) FROM Streets", memory).ExecuteScalar());
                    Assert.Equal(1L, new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'index' AND name = 'StreetNames'", memory).ExecuteScalar());
                }
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void MatchTellsTheSameAddressFromAnother()
        {
            // The rules come from the match database, whose connection text is hidden; the match
            // is taken from there on, with a rule set made here: every element at most Dangerous.
            var rules = (MatchRules)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MatchRules));
            var standard = new MatchRules.RuleSet(MatchRules.RuleSetType.Match, "Match - Standard", null);
            standard.Rules = new System.Collections.Generic.List<MatchRules.Rule> { new MatchRules.Rule("*" + new string('\u0004', 15)) };
            var match = new Match(rules);

            var incoming = new MatchableAddress("SW1A", "1AA", "10", "ROSE COTTAGE", null, null, "ACME LTD", null);
            var same = new MatchableAddress("SW1A", "1AA", "10", "ROSE COTTAGE", null, null, "ACME LTD", null);
            var other = new MatchableAddress("SW1A", "1AA", "12", "ROSE COTTAGE", null, null, "ACME LTD", null);

            Assert.True(match.SameAddress(incoming, same, standard));
            Assert.Equal("ACCAAADDCCDDAAC", Fuzzy.MatchTypeToString(match.Pattern.TheRule));
            Assert.False(match.SameAddress(incoming, other, standard));
            Assert.Equal('F', Fuzzy.MatchTypeChar(match.Pattern[(int)MatchElements.House]));
            Assert.Null(match.PassedRule);
        }

        [Fact]
        public void DpsCheckDigitAndBarcodeOfAPostcode()
        {
            // The check digit of postcode and DPS: spaces and case do not change it.
            Assert.Equal('L', SydaVan.Core.PAF.DPSFinder.GetCheckDigit("SW1A 1AA1A"));
            Assert.Equal('L', SydaVan.Core.PAF.DPSFinder.GetCheckDigit("sw1a1aa1a"));
            Assert.Equal('F', SydaVan.Core.PAF.DPSFinder.GetCheckDigit("LU17 8XE2B"));
            // The customer barcode is postcode, DPS and check digit without spaces.
            Assert.Equal("LU178XE2BF", SydaVan.Core.PAF.DPSFinder.GetCBC("LU17 8XE", "2B"));
            // A character outside 0-9 and A-Z cannot be coded.
            Assert.Throws<ArithmeticException>(() => SydaVan.Core.PAF.DPSFinder.GetCheckDigit("SW1A-1AA"));
        }

        [Fact]
        public void CoreBatchTakesACsvUpToItsHiddenConnectionText()
        {
            // The batch imports the CSV into a work database first; that database is opened with a
            // hidden connection text, so the run reports its start and stops there.
            string dir = Path.Combine(Path.GetTempPath(), "sydavan-paf-batch");
            Directory.CreateDirectory(dir);
            string csv = Path.Combine(dir, "in.csv");
            File.WriteAllText(csv, "ID,Org,Add1,Add2,Postcode\n1,ACME LTD,10 HIGH STREET,LONDON,SW1A 1AA\n");
            var batch = new SydaVan.Core.PAF.Batch.BatchProcessor();
            var beats = new System.Collections.Generic.List<string>();
            batch.HeartBeat += (message, thread, count) => beats.Add(message);
            batch.SetupJob(csv, Path.Combine(dir, "out.csv"), Path.Combine(dir, "work.db"), -1, 1, 0,
                new SydaVan.Core.PAF.Batch.Settings(true), SydaVan.Core.PAF.Batch.BurstMethod.Label, false);

            Assert.Throws<ArgumentException>(() => batch.Execute());
            Assert.Equal(new[] { "s15333" }, beats);
            Assert.False(File.Exists(Path.Combine(dir, "out.csv")));
        }
    }
}
