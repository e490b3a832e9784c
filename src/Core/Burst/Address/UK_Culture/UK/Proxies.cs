// Obfuscator helpers the UK culture calls: each member forwards to the framework or to an existing
// member (the UK dictionaries, the sentence matchers, the country's element lists), worked out from
// the call site and its parallel line in the 002 copy.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    // The UK dictionaries, by the kind of token each holds.
    internal static class AreaTokens { public static ResourceDictionary GetPairs() => Resources.UKAreaDictionary; }
    internal static class BfpoTokens { public static ResourceDictionary GetPairs() => Resources.UKBFPOFormatsDictionary; }
    internal static class BlockTokens { public static ResourceDictionary GetPairs() => Resources.UKBlockDictionary; }
    internal static class BuildingTokens { public static ResourceDictionary GetPairs() => Resources.UKBuildingDictionary; }
    internal static class BuildingAliasTokens { public static ResourceDictionary GetPairs() => Resources.UKBuildingAliasDictionary; }
    internal static class CareOfTokens { public static ResourceDictionary GetPairs() => Resources.UKCareOfDictionary; }
    internal static class CompanyTokens { public static ResourceDictionary GetPairs() => Resources.UKCompanyDictionary; }
    internal static class KnownCompanyTokens { public static ResourceDictionary GetPairs() => Resources.UKCompanyKnownDictionary; }
    internal static class CompassTokens { public static ResourceDictionary GetPairs() => Resources.UKCompassDictionary; }
    internal static class CountryTokens { public static ResourceDictionary GetPairs() => Address.Resources.Country; }
    internal static class CountyTokens { public static ResourceDictionary GetPairs() => Resources.UKCountyDictionary; }
    internal static class DepartmentTokens { public static ResourceDictionary GetPairs() => Resources.UKDepartmentDictionary; }
    internal static class DirectionalTokens { public static ResourceDictionary GetPairs() => Resources.UKDirectionalDictionary; }
    internal static class EstateTokens { public static ResourceDictionary GetPairs() => Resources.UKEstateDictionary; }
    internal static class FlatTokens { public static ResourceDictionary GetPairs() => Resources.UKFlatDictionary; }
    internal static class RoomTokens { public static ResourceDictionary GetPairs() => Resources.UKRoomDictionary; }
    internal static class FloorTokens { public static ResourceDictionary GetPairs() => Resources.UKFloorDictionary; }
    internal static class HouseNumberTokens { public static ResourceDictionary GetPairs() => Resources.UKHouseNumberDictionary; }
    internal static class IndustrialTokens { public static ResourceDictionary GetPairs() => Resources.UKIndustrialDictionary; }
    internal static class AndTokens { public static ResourceDictionary GetPairs() => Resources.UKAndDictionary; }
    internal static class InstitutionTokens { public static ResourceDictionary GetPairs() => Resources.UKInstitutionalDictionary; }
    internal static class JobTitleTokens { public static ResourceDictionary GetPairs() => Resources.UKJobTitleDictionary; }
    internal static class LettingsTokens { public static ResourceDictionary GetPairs() => Resources.UKLettingsDictionary; }
    internal static class NumericTokens { public static ResourceDictionary GetPairs() => Resources.UKNumericFormats; }
    internal static class AddressEndNumericTokens { public static ResourceDictionary GetPairs() => Resources.UKNumericFormatsAddressEnd; }
    internal static class POBoxTokens { public static ResourceDictionary GetPairs() => Resources.UKPOBoxDictionary; }
    internal static class ProvinceTokens { public static ResourceDictionary GetPairs() => Resources.UKProvinceDictionary; }
    internal static class KnownThoroughfareTokens { public static ResourceDictionary GetPairs() => Resources.UKTFareKnownDictionary; }
    internal static class LeftThoroughfareTokens { public static ResourceDictionary GetPairs() => Resources.UKTFareLeftDictionary; }
    internal static class ClockSource
    {
        public static ResourceDictionary GetPairs() => Resources.UKTFareRightDictionary;
        public static ResourceDictionary tsr() => Resources.UKTFareRightDictionary;
    }
    internal static class TokenClashTokens { public static ResourceDictionary GetPairs() => Resources.UKTokenClashDictionary; }
    internal static class ResourceDictionaryLoader
    {
        public static ResourceDictionary GetPairs() => Resources.UKTownDictionary;
        public static ResourceDictionary tst() => Resources.UKTownDictionary;
    }
    internal static class TraceElementTokens { public static ResourceDictionary GetPairs() => Resources.UKTraceElementDictionary; }
    internal static class OrgAliasTokens { public static ResourceDictionary GetPairs() => Resources.UKOrgAliasDictionary; }
    internal static class PostcodeTokens { public static ResourceDictionary GetPairs() => Resources.UKZIPFormatsDictionary; }
    internal static class PostcodeDeltaTokens { public static ResourceDictionary GetPairs() => Resources.UKZIPTokensDictionary; }
    internal static class PostcodeListTokens { public static ResourceDictionary GetPairs() => Resources.UKZIPExceptionDictionary; }
    internal static class aze { public static ResourceDictionary tsf() => Resources.UKBlockDictionary; }
    internal static class azf { public static ResourceDictionary tsh() => Resources.UKFlatDictionary; }
    internal static class anu { public static ResourceDictionary svm() => Resources.UKNumericFormats; }
    internal static class azo { public static ResourceDictionary tsz() => Resources.UKCompanyDictionary; }
    internal static class azp { public static ResourceDictionary ttb() => Resources.UKCompanyKnownDictionary; }
    internal static class azq { public static ResourceDictionary ttd() => Resources.UKDepartmentDictionary; }
    internal static class azh { public static ResourceDictionary tsl() => Resources.UKBuildingDictionary; }
    internal static class azn { public static ResourceDictionary tsx() => Resources.UKHouseNumberDictionary; }
    internal static class azi { public static ResourceDictionary tsn() => Resources.UKTFareKnownDictionary; }
    internal static class azj { public static ResourceDictionary tsp() => Resources.UKTFareLeftDictionary; }
    internal static class azm { public static ResourceDictionary tsv() => Resources.UKZIPFormatsDictionary; }
    internal static class ResourceProvider { public static ResourceDictionary tmk() => Resources.UKRule; }
    internal static class UKRuleLibrary { public static ResourceDictionary Instance => Resources.UKRule; }
    internal static class UKTownFinderLibrary { public static ResourceDictionary Instance => Resources.UKTownFinder; }
    internal static class StaticDB { public static ResourceList UKRuleGuesses() => Resources.UKRuleParts; }
    internal static class ROLEINFOMATION { public static ResourceDictionary Instance => Resources.UKJobTitleDictionary; }
    internal static class TOWNINFOMATION { public static ResourceDictionary Instance => Resources.UKTownDictionary; }
    internal static class COUNTRYINFOMATION { public static ResourceDictionary Instance => Address.Resources.Country; }
    internal static class NAMEINFOMATION { public static ResourceDictionary Instance => Resources.UKCareOfDictionary; }
    internal static class Lookup
    {
        public static ResourceDictionary Credential => Resources.UKLevel1;
        public static ResourceDictionary Number => Resources.UKHouseNumberDictionary;
        public static ResourceDictionary Numeric => Resources.UKNumericFormats;
    }
    internal static class Serializer { public static ItemLookup ChurnedOnRoadSerializer => new ItemLookup(Resources.UKTownFinder); }

    /// <summary>
    /// A dictionary read by key, giving the item itself.
    /// </summary>
    internal class ItemLookup
    {
        private readonly ResourceDictionary dictionary;
        public ItemLookup(ResourceDictionary dictionary) { this.dictionary = dictionary; }
        public bool ContainsKey(string key) => dictionary.Contains(key);
        public DictionaryDBItem this[string key] => dictionary[key];
    }

    // The sentence matchers the UK tests run a word through. Each marks the words it matches.
    internal static class TokenExtractor
    {
        public static int Extract(string text, Base.Word word, ResourceDictionary dictionary) => MarkMatches(word, dictionary, null, Base.Functions.DoNothing, true);

        internal static int MarkMatches(Base.Word word, ResourceDictionary dictionary, Set exclude, Base.Sentence.GetMatchPreProcess preProcess, bool flexMode)
        {
            DictionaryDBItem item = null;
            int length = word.Sentence.GetMatch(word, dictionary, ref item, exclude, preProcess, 0, flexMode);
            if (length > 0)
                word.Sentence.ApplyDictionaryEntry(word, dictionary.DictionaryType, item, length);
            return length;
        }
    }
    internal static class LineTokenExtractor { public static int Extract(string text, Base.Word word, ResourceDictionary dictionary, bool wholeLine) => TokenExtractor.MarkMatches(word, dictionary, null, Base.Functions.DoNothing, !wholeLine); }
    internal static class PunctuationTokenExtractor { public static int Extract(string text, Base.Word word, ResourceDictionary dictionary, Set exclude) => TokenExtractor.MarkMatches(word, dictionary, exclude, Base.Functions.DoNothing, true); }
    internal static class PunctuationLineExtractor { public static int Extract(string text, Base.Word word, ResourceDictionary dictionary, bool wholeLine, Set exclude) => TokenExtractor.MarkMatches(word, dictionary, exclude, Base.Functions.DoNothing, !wholeLine); }
    internal static class PreProcessTokenExtractor { public static int Extract(string text, Base.Word word, ResourceDictionary dictionary, Base.Sentence.GetMatchPreProcess preProcess, bool wholeLine, bool flexMode) => TokenExtractor.MarkMatches(word, dictionary, null, preProcess, flexMode); }
    internal static class MatchLookup
    {
        public static int Extract(string text, Base.Word word, ResourceDictionary dictionary, ref DictionaryDBItem item, Set exclude, Base.Sentence.GetMatchPreProcess preProcess, bool flexMode) => word.Sentence.GetMatch(word, dictionary, ref item, exclude, preProcess, 0, flexMode);
    }
    internal static class DictionaryMatching
    {
        public static int CountMatches(string text, Base.Word word, ResourceDictionary dictionary)
        {
            DictionaryDBItem item = null;
            return word.Sentence.GetMatch(word, dictionary, ref item, null, Base.Functions.DoNothing);
        }
    }
    internal static class ava { public static int tjw(Base.Sentence sentence, Base.Word word, ResourceDictionary dictionary) => TokenExtractor.MarkMatches(word, dictionary, null, Base.Functions.DoNothing, true); }
    internal static class DictionaryLookup2 { public static int Match(Base.Sentence sentence, Base.Word word, ResourceDictionary dictionary, ref DictionaryDBItem item) => sentence.GetMatch(word, dictionary, ref item, null, Base.Functions.DoNothing); }
    internal static class WordIdsTester { public static int tje(Word word) => Match.Numerics(word); }
    internal static class avy { public static bool tls(Word word) => Match.Zip(word); }
    internal static class PatternAdder
    {
        public static void Add(ref Base.Word word, DictionaryType type)
        {
            Word addressWord = (Word)word;
            Country.AddWordStatus(ref addressWord, type);
            word = addressWord;
        }
    }
    internal static class CountryResources { public static bool CheckandSet(ref Word word, ref StringBuilder pattern, DictionaryType type, bool testRun) => Country.AddWordStatusToSB(ref word, ref pattern, type, testRun); }
    internal static class PatternDictionaries { public static bool FederativeDictionary(ref Word word, ref StringBuilder pattern, DictionaryType type, bool testRun) => Country.AddWordStatusToSB(ref word, ref pattern, type, testRun); }
    internal static class DictionaryMatcher { public static bool tmi(UKCountry country, ref Word word, ref StringBuilder pattern, DictionaryType type) => country.AddWordStatusToSB(ref word, ref pattern, type); }

    // Words, lines and elements.
    internal static class WordTextAccessor
    {
        public static string Get(Base.Word word) => word.Text;
        public static Base.Sentence tdw(Base.Word word) => word.Sentence;
    }
    internal static class OffsetCalculator { public static int tdq(Base.Sentence sentence) => sentence.TypeOffset; }
    internal static class WordCharAccessor { public static char teg(Word word) => word.PatternTypeCode; }
    internal static class SentenceNextAccessor { public static Word szs(Word word) => word.Next; }
    internal static class SentenceWordAccessor
    {
        public static Word sdv(Sentence sentence) => (Word)sentence.FirstWord;
        public static Word Get(Sentence sentence) => (Word)sentence.FirstWord;
    }
    internal static class WordChecker { public static bool sdf(Word word, Word other) => word != (object)other; }
    internal static class WordComparer { public static bool sop(Word word, Word other) => word == (object)other; }
    internal static class ash { public static List<Word> tei() => new List<Word>(); }
    internal static class asj { public static void ten(List<Word> words, Word word) => words.Add(word); }
    internal static class asi { public static List<Word> tek(Word word) => word.ChildWords; }
    internal static class atm { public static int tgt(List<Word> words) => words.Count; }
    internal static class avc { public static List<Element> tka() => new List<Element>(); }
    internal static class ParagraphLengthReader { public static int szw(Paragraph paragraph) => paragraph.LineCount; }
    internal static class ParagraphArrayAccessor { public static DictionaryDBItemMatch[] shm(Word word) => word.matches; }
    internal static class ElementArrayAccessor { public static List<Element>[] tkc(UKCountry country) => country.AddressElements; }
    internal static class ElementListAdder { public static void tlk(List<Element> elements, Element element) => elements.Add(element); }
    internal static class ElementFactory { public static Element tli(Word word, DictionaryType type, int elementType, Element lastElement) => word.CreateElement(type, elementType, lastElement); }
    internal static class ElementTextAccessor { public static UKCountry.ElementGroup tqe(Element element) => new UKCountry.ElementGroup(element); }
    internal static class ElementMatcher
    {
        public static void tpy(UKCountry country, UKCountry.UKElement element, DictionaryType type, ref Element elem, Element lastElement, ref Word word, ref Word ruleWord) => country.MatchElement(element, type, ref elem, lastElement, ref word, ref ruleWord);
    }
    internal static class WordAdvancer2 { public static void tpm(UKCountry country, ref Word word, bool clear) => country.SkipPatternSet(ref word, clear); }
    internal static class WordResetter { public static Word tqk(UKCountry country, Word word, bool skipDuplicateLines) => country.NextWord(word, skipDuplicateLines); }
    internal static class DictionaryLookup { public static void tsj(UKCountry country, ref Word word, ref StringBuilder index, UKCountry.DictionaryRule[] rules) => country.LookUpDictionaries(ref word, ref index, rules); }
    internal static class AddressElementWriter { public static void trz(UKCountry country, string value, UKCountry.UKElement element, char code, char numericCode) => country.WriteElementText(value, element, code, numericCode); }
    internal static class AddressFinalizer { public static void tlu(UKCountry country, Paragraph address, string rule, bool assumeClean) => country.FinishAddress(address, rule); }
    internal static class RuleItemTextAccessor { public static string tmm(UKRuleItem item) => item.Rule; }
    internal static class AffixMatcher { public static bool rkq(ResourceDictionary dictionary, string key) => dictionary.Contains(key); }
    internal static class BufferTrimmer { public static void rxj(ref StringBuilder builder, char c) => Case.TrimRightChars(ref builder, c); }

    // Sentences made from text.
    internal static class aju { public static Sentence snl(string text, Set split, Set keep, Set attached) => new Sentence(text, split, keep, attached); }
    internal static class arb { public static Set tca() => Address.Resources.Split; }
    internal static class arc { public static Set tcc() => Address.Resources.SplitKeep; }
    internal static class ard { public static Set tce() => Address.Resources.SplitAttached; }
    internal static class SentenceFactory { public static Sentence Create(string text, Set split, Set keep, Set attached) => new Sentence(text, split, keep, attached); }
    internal static class SentenceCulture { public static Set Get() => Address.Resources.Split; }
    internal static class SentenceDictionaries { public static Set Get() => Address.Resources.SplitKeep; }
    internal static class SentenceOptions { public static Set Get() => Address.Resources.SplitAttached; }
    internal static class SplitDefaults
    {
        public static Set Delimiters => Address.Resources.Split;
        public static Set Options => Address.Resources.SplitKeep;
        public static Set Culture => Address.Resources.SplitAttached;
    }

    // Character sets.
    internal static class CharSetTester { public static bool Contains(Set set, char c) => set & c; }
    internal static class PostcodeCharacterClasses { public static Set[] Get() => Resources.PostCodeAlpha; }
    internal static class PostcodeCharacters { public static Set Get() => Resources.PostCodeNumeric; }
    internal static class ReplaceableCharacters { public static Set Get() => Address.Resources.Punctuations; }
    internal static class FormattingConsts { public const char BUILDING_SYMBOL = '¦'; }
    internal static class ClassificationSettings { public static object Current => null; }

    // The database the UK dictionaries are read from.
    internal static class Info { public static string DBPAth => DB.GetDatasource(); }
    internal static class ConnectionFactory3 { public static SQLiteConnection Create(string connectionString, bool parseViaFramework) => new SQLiteConnection(connectionString, parseViaFramework); }
    internal static class ConnectionPasswordSetter { public static void SetPassword(SQLiteConnection connection, string password) => connection.SetPassword(password); }
    internal static class ConnectionOpener { public static void Open(SQLiteConnection connection) => connection.Open(); }
    internal static class CommandFactory2 { public static SQLiteCommand Create(string sql, SQLiteConnection connection) => new SQLiteCommand(sql, connection); }
    internal static class ReaderFactory { public static SQLiteDataReader ExecuteReader(SQLiteCommand command) => command.ExecuteReader(); }
    internal static class ReaderAdvancer { public static bool Read(SQLiteDataReader reader) => reader.Read(); }
    internal static class ColumnReader { public static string GetString(SQLiteDataReader reader, string column) => reader[column].ToString(); }
    internal static class FieldValueReader { public static string Read(string value) => value.Trim(); }
    internal static class NullableHasValue { public static bool tsd(ref int? value) => value.HasValue; }
    internal static class StringChecks { public static bool qno(string text) => string.IsNullOrEmpty(text); }
    internal static class StringBuilderFactory { public static StringBuilder qsq() => new StringBuilder(); }

    // The PAF record's fields.
    internal static class qu { public static string rbw(IFullAddress address) => address.ConcatenationType; }
    internal static class rb { public static string rck(IFullAddress address) => address.OrganisationName; }
    internal static class ra { public static string rci(IFullAddress address) => address.DepartmentName; }
    internal static class rf { public static string rcq(IFullAddress address) => address.BuildingNumber; }
    internal static class rg { public static string rcs(IFullAddress address) => address.BuildingName; }
    internal static class re { public static string rco(IFullAddress address) => address.SubBuildingName; }
    internal static class rh { public static string rcu(IFullAddress address) => address.Throughfare; }
    internal static class ri { public static string rcw(IFullAddress address) => address.DependantThroughfare; }
    internal static class rj { public static string rcy(IFullAddress address) => address.ThroughfareDescriptor; }
    internal static class rk { public static string rda(IFullAddress address) => address.DependantThroughfareDescriptor; }
    internal static class rc { public static string rcm(IFullAddress address) => address.POBoxNumber; }
    internal static class rl { public static string rdc(IFullAddress address) => address.DoubleDependantLocality; }
    internal static class rm { public static string rde(IFullAddress address) => address.DependantLocality; }
    internal static class rn { public static string rdg(IFullAddress address) => address.PostTown; }
    internal static class azc { public static string cysalin(IFullAddress address) => address.PostCode; }

    /// <summary>
    /// A UK burst function asked of an address it does not apply to (a PAF record).
    /// </summary>
    public class NotSpecifiedException : Exception
    {
        public NotSpecifiedException(string message) : base(message) { }
    }

    /// <summary>
    /// The address styling the UK country prints its elements with.
    /// </summary>
    public class UKStyle : Styling
    {
        public UKStyle(bool setDefaults) : base(setDefaults) { }
    }

    internal static class UKStringExtensions
    {
        public static bool IsVoid(this string text) => string.IsNullOrEmpty(text);
        public static bool EqualsNCS(this string text, string other) => string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        public static string TrimEx(this string text) => text.Trim('#', ' ');
        public static string Condense(this string text, char c) => Base.Functions.RemoveDuplicates(text, c);
        public static string NSCString(this string text) => text.Normalize();
        public static string Normalise(this string text) => text.Replace(" ", "").ToUpper();
        public static string[] Shred(this string text) => text.Split(new[] { ' ' }, 2);
        public static string ToNoun(this string text) => text.AddressCase();
        public static string ToProper(this string text) => text.AddressCase();
        public static string SubStr(this string text, int start, int length) => text.Substring(start, length);
        public static bool IsIn(this char c, Set set) => set & c;
        public static void RemoveLast(this StringBuilder builder, char c)
        {
            if (builder.Length > 0 && builder[builder.Length - 1] == c)
                builder.Length--;
        }
        public static Sentence PatternDetectSplit(this string text, Set split, Set keep, Set attached) => new Sentence(text, split, keep, attached);
        public static T Next<T>(this Base.Word word) where T : Base.Word => (T)word.Next;
        public static T FirstWord<T>(this Base.Sentence sentence) where T : Base.Word => (T)sentence.FirstWord;
        public static string ToString(this Element element, UKCountry.UKElement type, Styling style, List<Element>[] tempStorage, bool strict) => UKCountry.FormatElement(element, type, style, tempStorage, strict);
    }

    /// <summary>
    /// A loader for each shape of UK dictionary the database holds.
    /// </summary>
    internal static class ConnectionLoaders
    {
        public static ResourceDictionary LoadResourceDictionary(this SQLiteConnection connection, string table, DictionaryType type) => new ResourceDictionary(connection, table, type);
        public static ResourceDictionary LoadResourceDictionary(this SQLiteConnection connection, string table, DictionaryType type, bool caseSensitive) => new ResourceDictionary(connection, table, type, caseSensitive);
        public static ResourceDictionary LoadResourceDictionary(this SQLiteConnection connection, string table, DictionaryType type, Set split, string filter, string fieldNameToFilter) => new ResourceDictionary(connection, table, type, split, filter, fieldNameToFilter);
        public static ResourceDictionary LoadTowns(this SQLiteConnection connection, string table, DictionaryType type, Set split, Set keep) => new ResourceDictionary(connection, table, type, split, keep);
        public static ResourceList LoadResourceList(this SQLiteConnection connection, string table, DictionaryType type) => new ResourceList(connection, table, type);
        public static ResourceList LoadResourceList(this SQLiteConnection connection, string table, DictionaryType type, string filter, string fieldNameToFilter) => new ResourceList(connection, table, type, filter, fieldNameToFilter);
    }
}
