using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using SydaVan.Core.PAF.Import;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF.Indexes.SQLLite;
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
        public void SetsRemoveOneOfTwoNodesHoldingTheSameInterval()
        {
            // The rebalance moves the first [5,5] off the path a second Add of it takes, so the
            // tree holds it twice; Remove takes one of the two.
            var point = new Interval(5, 5);
            var ids = new IntervalTreeSets();
            ids.Add(point);
            ids.Add(new Interval(5, 7));
            ids.Add(new Interval(5, 9));
            ids.Add(point);
            Assert.True(ids.Remove(point));
            Assert.Equal(3, ids.Count);
        }
        [Fact]
        public void ImportLoadsTheFixedLengthSampleIntoSqlite()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string dir = Path.Combine(Path.GetTempPath(), "sydavan-paf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The caller names the table and its insert: the running id in @Param0, the
                // eight mapped fields next, then the thoroughfare's phonetic key. The header
                // and trailer rows are file metadata and are not inserted.
                string db = Path.Combine(dir, "rm.sqlite");
                SQLiteManager.ImportRMToSQLlite(Path.Combine(bin, "data", "paf-sample.txt"), Path.Combine(bin, "PafFieldMap.xml"), db, null,
                    "CREATE TABLE paf (id INTEGER, postcode TEXT, posttown TEXT, thoroughfare TEXT, number TEXT, building TEXT, subbuilding TEXT, organisation TEXT, dps TEXT, phonetic TEXT)",
                    "INSERT INTO paf VALUES (@Param0, @Param1, @Param2, @Param3, @Param4, @Param5, @Param6, @Param7, @Param8, @Param9)",
                    "paf", null, null, 0, 0, 8, 10, 9, 2);

                var rows = new System.Collections.Generic.List<object[]>();
                using (var conn = new SQLiteConnection("data source=" + db))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("SELECT * FROM paf ORDER BY id", conn))
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read()) { var row = new object[reader.FieldCount]; reader.GetValues(row); rows.Add(row); }
                }
                Assert.Equal(3, rows.Count);
                Assert.Equal(new object[] { 1L, "SW1A1AA", "LONDON", "DOWNING STREET", "10", DBNull.Value, DBNull.Value, "PRIME MINISTERS OFF", "1A", "TNNK" }, rows[0]);
                Assert.Equal("FLAT 2", rows[1][6]);
                Assert.Equal("KNST", rows[2][9]);

                // The interim table's select is a hidden string: the burst of the table stops there.
                Assert.Throws<SQLiteException>(() => SQLiteManager.CreateInterimPAFBurst(db, Path.Combine(dir, "interim.sqlite"), "paf", "interim", null, false, false));

                // The index build opens its index database and makes the postcode index's table, then
                // stops at its source query, which reads a schema "common" that nothing attaches.
                var engine = new PAFEngine(Path.Combine(dir, "paf.idx"), null, new SydaVan.Core.PAF.Settings(true), false, true, true, "PAF sample", "2024-05-01", "", "", "1");
                Assert.True(File.Exists(Path.Combine(dir, "paf.idx")));
                Assert.Contains("no such table: common.postcodes", Assert.Throws<SQLiteException>(() => engine.CreateIndex(db, null, false, false, false, null, true)).Message);
                engine.Close();
            }
            finally { Directory.Delete(dir, true); }
        }
        [Fact]
        public void ImportSkipsBlankLinesOfTheFixedLengthFile()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string dir = Path.Combine(Path.GetTempPath(), "sydavan-paf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The sample with a blank line after its header and another at its end: the three
                // addresses are imported, the blank lines read as no record.
                var lines = File.ReadAllLines(Path.Combine(bin, "data", "paf-sample.txt")).ToList();
                lines.Insert(1, "");
                lines.Add("");
                string file = Path.Combine(dir, "blank.txt"), db = Path.Combine(dir, "rm.sqlite");
                File.WriteAllLines(file, lines);
                SQLiteManager.ImportRMToSQLlite(file, Path.Combine(bin, "PafFieldMap.xml"), db, null,
                    "CREATE TABLE paf (id INTEGER, postcode TEXT, posttown TEXT, thoroughfare TEXT, number TEXT, building TEXT, subbuilding TEXT, organisation TEXT, dps TEXT, phonetic TEXT)",
                    "INSERT INTO paf VALUES (@Param0, @Param1, @Param2, @Param3, @Param4, @Param5, @Param6, @Param7, @Param8, @Param9)",
                    "paf", null, null, 0, 0, 8, 10, 9, 2);
                using (var conn = new SQLiteConnection("data source=" + db))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("SELECT group_concat(postcode) FROM paf", conn))
                        Assert.Equal("SW1A1AA,EH1 1YZ,CF101AA", cmd.ExecuteScalar());
                }
            }
            finally { Directory.Delete(dir, true); }
        }
        [Fact]
        public void AliasImportBindsEachInsertByTheNamesInItsValuesList()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sydavan-paf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Entry 5 is a people phonetic alias: the running count as its key, then its one field.
                string map = Path.Combine(dir, "alias.xml"), file = Path.Combine(dir, "alias.txt"), db = Path.Combine(dir, "alias.sqlite");
                File.WriteAllText(map, "<map><field ID=\"4\" Name=\"Phonetic\" StartPos=\"1\" EndPos=\"4\" /></map>");
                File.WriteAllText(file, "5KNST\n5TNNK\n");
                // The closing command is a hidden string, so the call ends with its error after the commit.
                Assert.Throws<SQLiteException>(() => SQLiteManager.ImportAliasToSQLlite(file, map, db, null,
                    "CREATE TABLE MetaData (Data_Created, Data_Source); CREATE TABLE PheAlias (PostCodeKey, PeoplePhonetic)", null));
                using (var conn = new SQLiteConnection("data source=" + db))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("SELECT group_concat(PostCodeKey || ':' || PeoplePhonetic) FROM PheAlias", conn))
                        Assert.Equal("0:KNST,1:TNNK", cmd.ExecuteScalar());
                }
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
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
        public void CsvImportAndExportsKeepEachFieldInItsColumn()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sydavan-paf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // A record shorter than the header leaves its missing field empty.
                string db = Path.Combine(dir, "in.sqlite");
                File.WriteAllText(Path.Combine(dir, "in.csv"), "a,b,c\n1,2,3\n4,5\n");
                Assert.Equal(2, SydaVan.Core.File.Functions.ImportCSVToSQL(Path.Combine(dir, "in.csv"), db));
                using (var c = new SQLiteConnection("Data Source=" + db))
                {
                    c.Open();
                    Assert.Equal(DBNull.Value, new SQLiteCommand("SELECT c FROM InputData WHERE ID = 1", c).ExecuteScalar());
                    new SQLiteCommand("CREATE TABLE people (name TEXT, town TEXT); INSERT INTO people VALUES ('Smith, John', 'LEEDS');", c).ExecuteNonQuery();
                }

                // A value with a quote is written quoted.
                var table = new System.Data.DataTable();
                table.Columns.Add("name");
                table.Rows.Add("say \"hi\"");
                SydaVan.Core.File.Functions.DataTableToCSV(table, Path.Combine(dir, "table.csv"));
                Assert.Equal(new[] { "name", "\"say \"\"hi\"\"\"" }, File.ReadAllLines(Path.Combine(dir, "table.csv")));

                // A table of the index database manager is saved page by page, a value with a comma quoted.
                using (var database = new SydaVan.Core.Indexes.SQLiteManager.SQLiteDatabase(db, null))
                    database.SQLiteTables["people"].ToCSV(Path.Combine(dir, "people.csv"));
                Assert.Equal(new[] { "name,town", "\"Smith, John\",LEEDS" }, File.ReadAllLines(Path.Combine(dir, "people.csv")));
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void FileBufferLoadsABlockHoldingTheRecordAskedFor()
        {
            // 300 records of 64 bytes, each starting with its own number; 4096-byte blocks.
            var data = new byte[300 * 64];
            for (int id = 1; id <= 300; id++) data[(id - 1) * 64] = (byte)id;
            var buffer = new SydaVan.Core.Indexes.File.Buffer(new MemoryStream(data), 10, 4096, 64);
            new SydaVan.Core.Indexes.File.Buffer(new MemoryStream(data), 20, 4096, 64);
            for (int id = 100; id <= 300; id += 15)
            {
                var item = buffer.Get(id);
                Assert.InRange(id, item.StartID, item.EndID);
                Assert.Equal((byte)id, item.Buffer[(id - item.StartID) * 64]);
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
        public void MatchGradesValuesAlikeAndFindsABuildingNameInTheOtherLocality()
        {
            // Values that differ only by a doubled letter are alike once the repeats are dropped.
            Assert.Equal(Fuzzy.MatchType.Absolute, "HALL".FuzzyMatch("HAL"));

            // The cottage is a building name on one side and the dependant locality on the other:
            // the cross-check scores both elements Blemished instead of Dangerous.
            var rules = (MatchRules)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MatchRules));
            var standard = new MatchRules.RuleSet(MatchRules.RuleSetType.Match, "Match - Standard", null);
            standard.Rules = new System.Collections.Generic.List<MatchRules.Rule> { new MatchRules.Rule("*" + new string('\u0004', 15)) };
            var match = new Match(rules);
            var incoming = new MatchableAddress("SW1A", "1AA", "10", "ROSE COTTAGE", null, null, "ACME LTD", null);
            var reference = new MatchableAddress("SW1A", "1AA", "10", null, null, null, "ACME LTD", null);
            reference.DependantLocality.Add("ROSE COTTAGE");

            Assert.True(match.SameAddress(incoming, reference, standard));
            Assert.Equal('B', Fuzzy.MatchTypeChar(match.Pattern[(int)MatchElements.BuildingName]));
            Assert.Equal('B', Fuzzy.MatchTypeChar(match.Pattern[(int)MatchElements.DependantLocality]));
        }

        [Fact]
        public void CompilesAnAddressFromItsPafParts()
        {
            // The PAF parts laid out by the formatter, one line each, the street name joined to its
            // descriptor; a missing dependent street makes no line (the line separator is a hidden
            // string: its placeholder ends each line; the formatter writes the postcode unspaced).
            string address = SydaVan.Core.PAF.Functions.CompileAddress("ACME LTD", "10", null, null, "HIGH", "STREET", null, null, "LEEDS", null, "LS1", "4AB", false);
            Assert.Equal("ACME LTD|10 HIGH STREET|LEEDS|LS14AB|", address.Replace("s27422", "|"));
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
        public void AddressMapFileHoldsTheMapOfItsDatabase()
        {
            // The address map file is made from the AddressMap table and read back; each entry
            // covers the address ids from its first to its last.
            string db = Path.Combine(Path.GetTempPath(), "sydavan-map-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var conn = new SQLiteConnection("data source=" + db + ".sqlite"))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("CREATE TABLE AddressMap (ID INT, FID INT, OutcodeID SMALLINT, IncodeID SMALLINT, LocalityKey INT, TFareID INT, TFareDescID SMALLINT, DepTFareID INT, DepTFareDescID SMALLINT);" +
                        "INSERT INTO AddressMap VALUES (1, 10, 5, 6, 7, 100, 2, NULL, NULL), (11, 20, 5, 8, 7, 101, NULL, NULL, NULL)", conn))
                        cmd.ExecuteNonQuery();
                }
                SydaVan.Core.PAF.Resources.MapLUPSSerializer.Serialise(db + ".sqlite", null, db + ".map");
                var entry = SydaVan.Core.PAF.Resources.MapLUPSSerializer.DeSerialise(db + ".map").GetDataFromMap(15);
                Assert.Equal(new object[] { 11, 20, (short)8, 101, null }, new object[] { entry.SID, entry.FID, entry.IncodeID, entry.TFareID, entry.TFareDescID });
            }
            finally
            {
                File.Delete(db + ".sqlite");
                File.Delete(db + ".map");
            }
        }

        [Fact]
        public void AddressFileReadsPostcodeIdsFromItsMapAndHoldsOnlyItsRecords()
        {
            // Two 11-byte records and their extended records; the map file beside them gives ids
            // 1 to 10 outcode 5 and incode 6, and its street and locality intervals are set in place.
            string dir = Path.Combine(Path.GetTempPath(), "sydavan-newaddr-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                using (var conn = new SQLiteConnection("data source=" + Path.Combine(dir, "map.sqlite")))
                {
                    conn.Open();
                    new SQLiteCommand("CREATE TABLE AddressMap (ID INT, FID INT, OutcodeID SMALLINT, IncodeID SMALLINT, LocalityKey INT, TFareID INT, TFareDescID SMALLINT, DepTFareID INT, DepTFareDescID SMALLINT);" +
                        "INSERT INTO AddressMap VALUES (1, 10, 5, 6, 7, 100, 2, NULL, NULL)", conn).ExecuteNonQuery();
                }
                SydaVan.Core.PAF.Resources.MapLUPSSerializer.Serialise(Path.Combine(dir, "map.sqlite"), null, Path.Combine(dir, "dpslite.map"));
                File.WriteAllBytes(Path.Combine(dir, "Address.dat"), new byte[22]);
                File.WriteAllBytes(Path.Combine(dir, "AddressEx.dat"), new byte[22]);
                SydaVan.Core.PAF.Resources.Database.SetPath(dir);
                using (var address = new SydaVan.Core.PAF.Indexes.NewAddress(4096, false, Path.Combine(dir, "Address.dat"), Path.Combine(dir, "AddressEx.dat")))
                {
                    var map = typeof(SydaVan.Core.PAF.Indexes.NewAddress).GetField("MapSerializer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(address);
                    foreach (var list in new[] { "IncodeMap", "OutcodeMap" })
                        map.GetType().GetField(list, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(map, new[] { new SydaVan.Core.PAF.Indexes.TwoValueMap<int, byte>(1, 10, 100, 2) });
                    map.GetType().GetField("SingleValueMap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(map, new[] { new SydaVan.Core.PAF.Indexes.OneValueMap<int>(1, 10, 7) });
                    var item = (SydaVan.Core.PAF.Indexes.NewAddressItem)address.Get(2);
                    Assert.Equal(new object[] { (ushort)5, (ushort)6, 100, 7, true, false },
                        new object[] { item.OutcodeID, item.IncodeID, item.ThroughfareID, item.LocalityKey, address.Contains(2), address.Contains(3) });
                }
            }
            finally
            {
                SydaVan.Core.PAF.Resources.Database.SetPath(null);
                SQLiteConnection.ClearAllPools();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void OrganisationLookupReadsTheRowOfItsKey()
        {
            string db = Path.Combine(Path.GetTempPath(), "sydavan-orgs-" + Guid.NewGuid().ToString("N") + ".sqlite");
            try
            {
                using (var conn = new SQLiteConnection("data source=" + db))
                {
                    conn.Open();
                    new SQLiteCommand("CREATE TABLE Info (InfoName TEXT, InfoEdition TEXT, InfoCount INT);" +
                        "CREATE TABLE Orgs (OrganisationHash INT, OrgKey INT, PostCodeType TEXT, OrganisationName TEXT, DepartmentName TEXT);" +
                        "INSERT INTO Orgs VALUES (7, 7, 'L', 'ACME LTD', NULL), (8, 8, 'L', 'OTHER PLC', 'SALES')", conn).ExecuteNonQuery();
                }
                var item = new OrganisationLookups(db).Get(7, 0, "L");
                Assert.Equal(new object[] { 7, 'L', "ACME LTD", null }, new object[] { item.Key, item.PostCodeType, item.Name, item.DepartmentName });
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                File.Delete(db);
            }
        }

        [Fact]
        public void LookupTriesItsIndexesInWeightOrderAndReachesTheBurst()
        {
            // The lookup tries the PO box indexes first, then the others by their weight, highest first.
            var defaults = new SydaVan.Core.PAF.Settings(true);
            var order = Enumerable.Range(0, 8).Select(defaults.GetWeightAtOrd).ToArray();
            Assert.Equal(new[] { Weight.POPostcode, Weight.POTown, Weight.Postcode, Weight.Tfare, Weight.Town, Weight.BuildingNumber, Weight.Organisation, Weight.Phrase }, order);
            var streetFirst = new SydaVan.Core.PAF.Settings(1, 9, 5, 3, 2, 4, false, false, false, false, false, true, 3, 1, 2, 3, 1, 5, 50, true, true);
            Assert.Equal(Weight.Tfare, streetFirst.GetWeightAtOrd(2));
            Assert.Equal(Weight.Postcode, streetFirst.GetWeightAtOrd(7));
            Assert.True(streetFirst.GetDisregradableAtOrd(4));
            Assert.False(streetFirst.GetDisregradableAtOrd(5));

            // A lookup by postcode and street gets as far as bursting the address, whose UK
            // dictionaries are read with a hidden query (or, once another test has set the burst
            // database, from hidden tables): it stops inside the UK burst's resources.
            var single = new SydaVan.Core.PAF.Batch.SingleProcessor();
            var stop = Record.Exception(() => single.GetPAFUsingDefaults("", "", "10 Downing Street", "", "", "", "", "", "", "London", "SW1A 1AA"));
            Assert.Contains("SydaVan.Core.Burst.Address.UK_Culture.UK.Resources", stop.StackTrace);
        }
        [Fact]
        public void ScoringLookupByFieldsStopsAtThePostcodeIndex()
        {
            // The Core batch's field input (lite engine) finds an address by its parts with DPSFinder,
            // which hands all of them and the PAF engine it is given (no shared one is set here) to
            // the burst. The candidates it scores (AddressScorer) come from the PAF indexes: without
            // a PO box the postcode index's building query stops the lookup before any address is
            // scored (its command text is no SQL and has fewer parameters than the lookup passes).
            string db = Path.Combine(Path.GetTempPath(), "sydavan-score-" + Guid.NewGuid().ToString("N"));
            var settings = new SydaVan.Core.PAF.Settings(true);
            var style = new SydaVan.Core.Burst.Address.Styling(true);
            var engine = new PAFEngine(db + ".sqlite", null, settings, false, true, true, "PAF sample", "2024-05-01", "", "", "1");
            var keyed = new PAFEngine(db + "-ids.sqlite", null, settings, true, true, true, "PAF sample", "2024-05-01", "", "", "1");
            try
            {
                var stop = Record.Exception(() => new SydaVan.Core.PAF.DPSFinder("ACME LTD", "10", null, "FLAT 2", "LS1", "4AB", null, settings, style, engine));
                Assert.IsType<ArgumentOutOfRangeException>(stop);
                Assert.Contains("PostcodeMain.GetB", stop.StackTrace);
                Assert.DoesNotContain("AddressScorer", stop.StackTrace);

                // With a PO box only the PO box indexes are tried; an engine that keys them by
                // outcode and incode ids finds nothing without the lookups that give the ids.
                var finder = new SydaVan.Core.PAF.DPSFinder("ACME LTD", "10", null, "FLAT 2", "LS1", "4AB", "123", settings, style, keyed);
                Assert.Equal("123", finder.PAFBurst.POBox);
                Assert.Equal("FLAT 2", finder.PAFBurst.SubBuildingName());
                Assert.Equal("ACME LTD", finder.PAFBurst.OrganisationName);
            }
            finally
            {
                engine.Close();
                keyed.Close();
                File.Delete(db + ".sqlite");
                File.Delete(db + "-ids.sqlite");
            }
        }

        [Fact]
        public void ALookupThatFindsNothingIsWrittenOutAsUnmatched()
        {
            // A PO box lookup on an engine that keys its PO box index by outcode and incode ids
            // finds nothing without the lookups that give the ids; its output row says Unmatched.
            string db = Path.Combine(Path.GetTempPath(), "sydavan-unmatched-" + Guid.NewGuid().ToString("N") + ".sqlite");
            var settings = new SydaVan.Core.PAF.Settings(true);
            var keyed = new PAFEngine(db, null, settings, true, true, true, "PAF sample", "2024-05-01", "", "", "1");
            try
            {
                var burst = new SydaVan.Core.PAF.BurstFull("ACME LTD", "", "FLAT 2", "ROSE HOUSE", "10", "", "", "", "", "", "", "", "",
                    "", "", "", "", "LS1", "4AB", "123", 10, settings, null, false, false, keyed);
                Assert.Equal("Unmatched", new SydaVan.Core.PAF.Batch.PAFOutputData(burst).MatchStatus);
            }
            finally
            {
                keyed.Close();
                File.Delete(db);
            }
        }

        [Fact]
        public void LookupSettingsHandedToTheBatchKeepThePostZoneOption()
        {
            // The batch's workers read the post zone option from the batch settings made from these.
            SydaVan.Core.PAF.Batch.Settings batch = new SydaVan.Core.PAF.Settings(true) { IncludePostZone = true };
            Assert.True(batch.IncludePostZone);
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
