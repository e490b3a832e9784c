/*
 * Builds SQLite, delimited-text and MySQL sources in a temporary folder unique to each test
 * instance, analyses them with the ODBC analyser wrapper and then reads them with
 * CysalinDataReader through a FileDefinitionInput that matches the source. Analysis results are
 * caught from the wrapper's FinishedProc event. The assertions assume Go raises that event before
 * it returns. The MySQL test creates a database with a random name and drops it in a finally
 * block. The other tests use only files, which Dispose removes with the folder.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.SimpleFileAnalysis;
using SydaVan.LL.SimpleODBCAnalysis;
using SydaVan.LL.TSBdataReader;
using Xunit;

namespace SydaVan.Tests
{
    /// <summary>
    /// Database and text sources analysed (SimpleOdbcAnalyserWrapper) and read (CysalinDataReader) as the import
    /// controls use them. MySQL is MariaDB on 127.0.0.1, which .ci/run installs and starts with the login below.
    /// </summary>
    public class LLReaderTests : IDisposable
    {
        /// <summary>
        /// A server-level connection with no database selected, so the same login can create and
        /// drop the databases that each test makes. It is internal so other classes in the test
        /// assembly can reach it.
        /// </summary>
        internal const string MySqlAdmin = "server=127.0.0.1;user=sydavan;pwd=sydavan;";

        /// <summary>
        /// xUnit makes a new instance for every test, and the GUID gives each instance its own
        /// folder, so tests that run in parallel never share files.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "llread-" + Guid.NewGuid().ToString("N"));

        public LLReaderTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            // An IOException while deleting is swallowed, so a file that can't be removed doesn't
            // fail a test that has already passed.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        /// <summary>
        /// Three rows inserted in one statement keep the rowid order that the reader tests rely on.
        /// The longest values are 5 characters for Name ("Smith") and 18 for Town ("Kingston upon
        /// Hull"), which gives the MaxLengths of 5 and 18 checked below.
        /// </summary>
        string PeopleDatabase()
        {
            string path = Path.Combine(root, "people.sqlite");
            using (var cn = new SQLiteConnection("Data Source=" + path))
            {
                cn.Open();
                foreach (string sql in new[] { "create table people (Name text, Town text)",
                    "insert into people values ('Smith', 'Leeds'), ('Brown', 'Kingston upon Hull'), ('Li', 'York')" })
                    using (var cmd = new SQLiteCommand(sql, cn))
                        cmd.ExecuteNonQuery();
            }
            return path;
        }

        static SomeStruct AnalyseSource(ODBCDefinition definition)
        {
            // The result stays at its default unless FinishedProc fires. If the event came after
            // Go returned, AnalysisResult would hold the enum's default value and the assertions
            // would fail.
            SomeStruct result = default(SomeStruct);
            var wrapper = new SimpleOdbcAnalyserWrapper(Guid.NewGuid(), definition);
            wrapper.FinishedProc += s => result = s;
            wrapper.Go();
            return result;
        }

        [Fact]
        public void SqliteSourceIsAnalysedAndRead()
        {
            string path = PeopleDatabase();
            var s = AnalyseSource(new ODBCDefinition { DataSourceType = ODBCDataType.SQLite, Filepath = path, ExtractType = ODBCExtractionType.Table, ExtractionCriteria = "people" });
            Assert.Equal(FileAnalysisResult.AnalysedOK, s.AnalysisResult);
            // Records counts the three data rows. MaxLengths holds one entry per column, in table
            // order.
            Assert.Equal(3, s.Records);
            Assert.Equal(new[] { 5, 18 }, s.MaxLengths.ToArray());

            // The fields collection is left empty, so the reader takes its column names from the
            // table itself, as GetFieldNames shows below.
            var definition = new FileDefinitionInput { format = "SQLite", filepath = path, table = "people", odbcExtractionType = (int)ODBCExtractionType.Table, fields = new FileDefinitionFieldCollection() };
            var reader = new CysalinDataReader(path, definition);
            Assert.Equal(new[] { "Smith", "Leeds" }, reader.First().Fields);
            // After First the position is 1. ReadDataRecord moves to the second row, whose Town is
            // the 18-character value.
            Assert.Equal(1, reader.Current());
            Assert.Equal("Kingston upon Hull", reader.ReadDataRecord()[1]);
            Assert.Equal(new List<string> { "Name", "Town" }, reader.GetFieldNames());
            // The argument caps the rows: 10 is more than the 3 rows, so all of them come back,
            // while 2 cuts the table to two rows.
            Assert.Equal(3, reader.GetAsDataTable(10).Rows.Count);
            Assert.Equal(2, reader.GetAsDataTable(2).Rows.Count);
        }

        [Fact]
        public void SqliteRecordsCarryTheDefinitionHeader()
        {
            string path = PeopleDatabase();
            var definition = new FileDefinitionInput { format = "SQLite", filepath = path, table = "people", odbcExtractionType = (int)ODBCExtractionType.Table, fields = new FileDefinitionFieldCollection() };
            // These lengths match what the analysis reports for this table. The test checks that
            // they come back on each record's HeaderRecord, not the table's own widths.
            definition.fields.Add(new FileDefinitionField { name = "Name", Length = 5 });
            definition.fields.Add(new FileDefinitionField { name = "Town", Length = 18 });
            var reader = new CysalinDataReader(path, definition);
            // The records the database reader gives back are read against the reader's own header.
            Assert.Equal(new[] { "Name", "Town" }, reader.First().HeaderRecord.Fields);
            Assert.Equal(new[] { 5, 18 }, reader.ReadDataRecord().HeaderRecord.FieldLengths);
        }

        [Fact]
        public void SqliteRejectsKeepTheFieldsApart()
        {
            string path = PeopleDatabase();
            using (var cn = new SQLiteConnection("Data Source=" + path))
            using (var cmd = new SQLiteCommand("insert into people values ('Nowak', 'Łódź')", cn))
            {
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            var source = new ODBCDefinition { DataSourceType = ODBCDataType.SQLite, Filepath = path, ExtractType = ODBCExtractionType.Table, ExtractionCriteria = "people" };
            string rejects = Path.Combine(root, "rejects.csv");
            // The inserted row is the fourth (rows are counted from 1), and it is the only one
            // with a character above the single-byte range. That row number is what comes back,
            // and the row is written to the rejects file with each field quoted and separated by
            // commas.
            Assert.Equal(new List<int> { 4 }, new ODBCreader(source, new SydaVan.LL.kbCsv.HeaderRecord()).RejectUnicodeData(rejects));
            Assert.Equal(new[] { "\"Nowak\",\"Łódź\"" }, File.ReadAllLines(rejects));
        }

        [Theory]
        [InlineData("Delimited", ',')]
        [InlineData("PipeDelimited", '|')]
        public void DelimitedTextIsReadThroughTheDefinition(string format, char separator)
        {
            string path = Path.Combine(root, "people.csv");
            // The Replace changes every comma, including the one inside the quoted town. In the
            // pipe case the qualifier must therefore keep "Leeds| West" as one field.
            File.WriteAllText(path, "Name,Town\nSmith,\"Leeds, West\"\nBrown,York\n".Replace(',', separator));
            // A named delimited format brings its own separator; the plain Delimited one takes the definition's.
            var definition = new FileDefinitionInput { format = format, seperator = format == "Delimited" ? "," : null, header_rec = true, fields = new FileDefinitionFieldCollection() };
            definition.fields.Add(new FileDefinitionField { name = "Name", Length = 5 });
            definition.fields.Add(new FileDefinitionField { name = "Town", Length = 11 });
            var reader = new CysalinDataReader(path, definition);
            // First reads the file's first line, the header row; the qualifier keeps "Leeds, West" whole.
            Assert.Equal(new[] { "Name", "Town" }, reader.First().Fields);
            Assert.Equal(new[] { "Smith", "Leeds" + separator + " West" }, reader.ReadDataRecord().Fields);
            // Record numbers count the header line as 1, so record 3 is the York row.
            Assert.Equal("York", reader.ReadRecordNumber(3)[1]);
            reader.CloseReader();
        }

        [Fact]
        public void MySqlTableIsAnalysedAndRead()
        {
            // Eight hex characters from a new GUID give each run its own database. The name holds
            // only letters, digits and an underscore, so it can be pasted into the SQL text.
            string database = "lltest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var cn = new MySqlConnection(MySqlAdmin))
            {
                cn.Open();
                // The table names carry the database name because the admin connection has no
                // database selected.
                foreach (string sql in new[] { "create database " + database, "create table " + database + ".people (Name varchar(20), Town varchar(30))",
                    "insert into " + database + ".people values ('Smith', 'Leeds'), ('Brown', 'Kingston upon Hull')" })
                    using (var cmd = new MySqlCommand(sql, cn))
                        cmd.ExecuteNonQuery();
            }
            // The finally block drops the database even when an assertion fails, so no test
            // databases are left on the server.
            try
            {
                // An SQL statement: the reader's table and view query is built from scrubbed text (QUERY_PREFIX).
                var source = new ODBCDefinition { DataSourceType = ODBCDataType.MySQL, ServerName = "127.0.0.1", DatabaseName = database, Username = "sydavan", Password = "sydavan", ExtractType = ODBCExtractionType.SqlStatment, ExtractionCriteria = "select Name, Town from people" };
                // Two rows come back from the SELECT. The lengths 5 and 18 come from "Smith" and
                // "Kingston upon Hull", as in the SQLite case.
                var s = AnalyseSource(source);
                Assert.Equal(FileAnalysisResult.AnalysedOK, s.AnalysisResult);
                Assert.Equal(2, s.Records);
                Assert.Equal(new[] { 5, 18 }, s.MaxLengths.ToArray());

                var definition = new FileDefinitionInput { format = "MySQL", table = source.ExtractionCriteria, odbcExtractionType = (int)ODBCExtractionType.SqlStatment, odbcConnectionString = source.ConnectionString, fields = new FileDefinitionFieldCollection() };
                // The path is empty because a MySQL source is reached through the definition's
                // connection string, with the SQL statement passed as the table.
                var reader = new CysalinDataReader("", definition);
                Assert.Equal(new[] { "Smith", "Leeds" }, reader.First().Fields);
                Assert.Equal(1, reader.Current());
                Assert.Equal("Kingston upon Hull", reader.ReadDataRecord()[1]);
            }
            finally
            {
                using (var cn = new MySqlConnection(MySqlAdmin))
                using (var cmd = new MySqlCommand("drop database " + database, cn))
                {
                    cn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
