using System;
using System.Data.SQLite;
using System.IO;
using SydaVan.Core.Burst.Resources;
using Xunit;
using NameBurst = SydaVan.Core.Burst.Name.Burst;
using NameStyling = SydaVan.Core.Burst.Name.Styling;

namespace SydaVan.Tests
{
    /// <summary>
    /// Core names and addresses: the name, UK address and e-mail/web bursts and the address formatter,
    /// run on a burst database made from the shipped BurstDB.sql plus the name tables, whose names
    /// are hidden strings and so are made here under their placeholders.
    /// </summary>
    public class BurstTests
    {
        static readonly string DbPath = Path.Combine(Path.GetTempPath(), "sydavan-burst", "burst.db");

        static BurstTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DbPath));
            if (File.Exists(DbPath))
                File.Delete(DbPath);
            using (var conn = new SQLiteConnection("Data Source=" + DbPath))
            {
                conn.Open();
                Exec(conn, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BurstDB.sql")));
                // The name dictionaries, each under its placeholder table name (Name.Resources).
                Exec(conn, @"
CREATE TABLE s25026 (ID, Word, Tidied, FirstLetter, Indicator);
CREATE TABLE s24901 (ID, Status, Description);
CREATE TABLE s25020 (ID, Name, Gender, Base);
CREATE TABLE s24973 (ID, Affix, Tidied, Merit, Status, TakeTitle, MaleTitle, Description, Extra);
CREATE TABLE s25034 (ID, Word, Correction);
CREATE TABLE s25079 (ID, Word, Type);
CREATE TABLE s25013 (ID, Word, Type);
CREATE TABLE s25083 (ID, Word, Tidied, Joined, Hyphenated, Surname, Territory);
CREATE TABLE s24993 (ID, Word);
CREATE TABLE s24971 (ID, Phrase, Name, Base, Echo);
CREATE TABLE s24978 (ID, Title, Status, Gender, Marital, TitNoise, SalNoise, SalTitle, SalStyle, TalkStyle);
CREATE TABLE s24960 (ID, Territory);
CREATE TABLE s25043 (ID, Surname, Tidied);
CREATE TABLE s25070 (ID, Pattern, Rule, Example, TimeStamp);
CREATE TABLE s25051 (ID, Ord, Pattern, Replace, Condition, Items);
INSERT INTO s25020 VALUES (1, 'PETER', 'M', 'PETER');
INSERT INTO s25020 VALUES (2, 'ROBIN', 'M', 'ROBIN');
INSERT INTO s24971 VALUES (1, 'DR', 'Dr', 'DR', '');
INSERT INTO s24971 VALUES (4, 'MR', 'Mr', 'MR', '');
INSERT INTO s24971 VALUES (2, 's24909', 'Mr', 'MR', '');
INSERT INTO s24971 VALUES (3, 's24918', 'Mrs', 'MRS', '');
INSERT INTO s24978 VALUES (1, 'MR', '', 'M', '', 'N', 'N', 'Mr', 'Dear %T %K', '%T %K');
INSERT INTO s24978 VALUES (3, 'DR', '', '', '', 'N', 'N', 'Dr', 'Dear %T %K', '%T %K');
INSERT INTO s24978 VALUES (2, 'MRS', '', 'F', 'M', 'N', 'N', 'Mrs', 'Dear %T %K', '%T %K');
INSERT INTO s25043 VALUES (1, 'CLARK', 'Clark');
INSERT INTO s25070 VALUES (1, 'tffs', 'tffs', 'Dr Peter Robin Clark', '');
INSERT INTO s25070 VALUES (2, 'tfss', 'tfxs', 'Dr Peter (Bob) Clark', '');
INSERT INTO s25034 VALUES (1, 'XYZZY', '');
INSERT INTO MissSpell VALUES (1, 'XYZZY', '');");
            }
            DB.SetPath(DbPath);
        }

        static void Exec(SQLiteConnection conn, string sql)
        {
            using (var cmd = new SQLiteCommand(sql, conn))
                cmd.ExecuteNonQuery();
        }

        [Fact]
        public void BurstsAName()
        {
            // The name's split set is a hidden string: its placeholder s24682 splits on s, 2, 4, 6
            // and 8, so the words are given here separated by '2'.
            var style = new NameStyling();
            var burst = new NameBurst("Dr2Peter2Robin2Clark", style);
            Assert.Equal("Dr", burst.GetTitle(style));
            Assert.Equal("Peter Robin", burst.GetForename(style));
            Assert.Equal("Clark", burst.GetSurname(style));
            Assert.Equal("Dear Dr Clark", burst.GetSalutation(style));
        }

        [Fact]
        public void BurstsANameWithAWordInBrackets()
        {
            // A word opening a bracket starts a noise run (Name.Sentence.FindNoise), which threw
            // on the opening word. The run's pattern letter is the first of its hidden type
            // string (placeholder s25313: 's'), so rule 2 reads "tfss" and skips the run ('x').
            var style = new NameStyling();
            var burst = new NameBurst("Dr2Peter2(Bob)2Clark", style);
            Assert.Equal("Dr", burst.GetTitle(style));
            Assert.Equal("Peter", burst.GetForename(style));
        }

        [Fact]
        public void AMisspellingCorrectedToNoWordsIsPassedOver()
        {
            // A correction that splits into no words places nothing; stepping past the placed
            // words then moved back onto the misspelt word, which was looked up for ever.
            var split = SydaVan.Core.Burst.Name.Resources.Split;
            var keep = SydaVan.Core.Burst.Name.Resources.SplitKeep;
            var attached = SydaVan.Core.Burst.Name.Resources.SplitAttached;
            var name = new SydaVan.Core.Burst.Name.Sentence("Peter2Xyzzy2Clark", split, keep, attached);
            var plain = new SydaVan.Core.Burst.Base.Sentence("Peter2Xyzzy2Clark", split, keep, attached);
            Assert.True(System.Threading.Tasks.Task.Run(() => { name.CorrectMissSpellings(); plain.CorrectMissSpellings(); }).Wait(5000));
            Assert.Equal(3, name.Count);
            Assert.Equal(3, plain.Count);
        }

        [Fact]
        public void AnEmptyStringHasNoInitials()
        {
            // The builder's capacity was one less than twice the length: -1 for an empty string.
            Assert.Equal("", SydaVan.Core.Burst.Base.Case.AsInitials(""));
        }

        [Fact]
        public void BurstsAnEMailAndAWebAddress()
        {
            var mail = new SydaVan.Core.Burst.Internet.URI("john.smith@example.co.uk");
            Assert.Equal("john.smith", mail.UserName);
            Assert.Equal("example.co.uk", mail.Host);
            // The TLD lookup runs only for a host holding the hidden marker, here its placeholder.
            var web = new SydaVan.Core.Burst.Internet.URI("https://www.s25024.com:8443/shop/basket?item=7#top");
            Assert.Equal("https", web.Scheme);
            Assert.Equal("www.s25024.com", web.Host);
            Assert.Equal(8443, web.Port);
            Assert.Equal("/shop/basket", web.Path);
            Assert.Equal("?item=7", web.Query);
            Assert.Equal("#top", web.Fragment);
            Assert.Equal(".com", web.TLD);
            Assert.Equal("generic", web.TLDType);
        }

        [Fact]
        public void FormatsAnAddressFromItsElements()
        {
            var address = new SydaVan.Core.Address.Burst.Formatter.StringReformattable("Acme Ltd", null, null, "Flat 2", "Rose House", "12", null, "High Street",
                null, null, "London", "SW1A", "1AA");
            var settings = new SydaVan.Core.Address.Burst.Formatter.Formatter.Settings(true, true, false, true, true, true, true, true);
            string formatted = new SydaVan.Core.Address.Burst.Formatter.Formatter(address, settings).Reformatted();
            Assert.Equal("ACME LTD|FLAT 2|ROSE HOUSE|12 HIGH STREET|LONDON|SW1A1AA|", formatted.Replace("s27422", "|"));
        }

        [Fact]
        public void BurstsAUKAddress()
        {
            var style = new SydaVan.Core.Burst.Address.Styling();
            // The UK country reads its dictionaries first; the query of their basic-information row
            // is a hidden string, so the burst stops there, at its placeholder.
            var e = Assert.Throws<SQLiteException>(() => new SydaVan.Core.Burst.Address.Burst("Rose House, 12 High Street, London SW1A 1AA",
                SydaVan.Core.Burst.Address.Country.Countrys.UK, style));
            Assert.Contains("s31131", e.Message);
        }

        [Fact]
        public void AddressFindersAreOfferedEveryLongWordOfALine()
        {
            // The town, PO box and road finders split a word glued to the term they find; every word
            // longer than five characters is offered to the finder's test, not only the last one.
            var address = new SydaVan.Core.Burst.Address.Paragraph("HIGHFIELD ROAD LEEDSTOWN", "\n", new Set(","), new Set(" "), new Set("-"), new Set("&"), null);
            var offered = new System.Collections.Generic.List<string>();
            Assert.Equal(0, address.SplitWordsOn(w => { offered.Add(w.Text); return false; }));
            Assert.Equal(new[] { "HIGHFIELD", "LEEDSTOWN" }, offered);
        }

        [Fact]
        public void FormatterDropsDepartmentThenOrganisationThenMergesLinesToFit()
        {
            var address = new SydaVan.Core.Address.Burst.Formatter.StringReformattable("Acme Ltd", "Sales", null, null, "Rose House", "12", null, "High Street",
                null, null, "London", "SW1A", "1AA");
            var settings = new SydaVan.Core.Address.Burst.Formatter.Formatter.Settings(true, true, false, false, true, true, true, true);
            Func<string> format = () => new SydaVan.Core.Address.Burst.Formatter.Formatter(address, settings).Reformatted().Replace("s27422", "|");

            Assert.Equal("ACME LTD|SALES|ROSE HOUSE|12 HIGH STREET|LONDON|SW1A1AA|", format());
            settings.Lines = 5;
            Assert.Equal("ACME LTD|ROSE HOUSE|12 HIGH STREET|LONDON|SW1A1AA|", format());
            settings.Lines = 4;
            Assert.Equal("ROSE HOUSE|12 HIGH STREET|LONDON|SW1A1AA|", format());
            settings.AllowDeptDrop = false;
            settings.AllowCompanyDrop = false;
            // With no more drops allowed the shortest two neighbouring lines are merged, the postcode kept apart.
            Assert.Equal("ACME LTD  SALES|ROSE HOUSE|12 HIGH STREET  LONDON|SW1A1AA|", format());
        }

        [Fact]
        public void PremiseRuleFollowsWhichPartsArePresent()
        {
            var address = new SydaVan.Core.Address.Burst.Formatter.StringReformattable(null, null, null, null, null, null, null, null, null, null, null, null, null);
            Assert.Equal(1, address.GetPremiseElemetRule((string)null, null, null));
            Assert.Equal(2, address.GetPremiseElemetRule(null, null, "12"));
            Assert.Equal(3, address.GetPremiseElemetRule("Rose House", null, null));
            Assert.Equal(4, address.GetPremiseElemetRule("Rose House", null, "12"));
            Assert.Equal(5, address.GetPremiseElemetRule(null, "Flat 2", "12"));
            Assert.Equal(6, address.GetPremiseElemetRule("Rose House", "Flat 2", null));
            Assert.Equal(7, address.GetPremiseElemetRule("Rose House", "Flat 2", "12"));
        }
    }
}
