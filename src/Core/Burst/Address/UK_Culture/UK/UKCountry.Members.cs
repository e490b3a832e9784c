using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    /// <summary>
    /// The members the other UKCountry pieces, the formatter and the burst call that no piece
    /// defines, mostly under the names of the members that do the work.
    /// </summary>
    public partial class UKCountry
    {
        public enum CountryElement
        {
            CountryStock
        }

        /// <summary>
        /// The flag is static, so the UK dictionaries are read once and shared by every instance
        /// made afterwards.
        /// </summary>
        private static bool resourcesSetUp;

        /// <summary>
        /// A new UK country; the first one reads the UK dictionaries (Resources.SetupResources).
        /// </summary>
        public static UKCountry GetBaseCountry()
        {
            // The flag is set only after SetupResources returns, so if setup throws, the next call
            // runs it again.
            if (!resourcesSetUp)
            {
                Resources.SetupResources();
                resourcesSetUp = true;
            }
            // Every call builds a new instance; only the resource setup is shared between them.
            return new UKCountry();
        }

        /// <summary>
        /// Instance gives a new object on each call, the same as GetBaseCountry.
        /// </summary>
        public static UKCountry Instance() => GetBaseCountry();
        public string Code => CountryType.ToString();

        public Paragraph Address => m_baseAddress;
        public TopRuleStatuses MailingProductTopRuleStatus => m_topRuleStatus;

        /// <summary>
        /// The last element held in each element slot.
        /// </summary>
        public Element[] PostcodeValues => m_addressElements.Select(l => l.LastOrDefault()).ToArray();

        /// <summary>
        /// A null CompleteRule comes back as "", so callers never receive null from this overload.
        /// </summary>
        public string GetElement(CountryElement which) => CompleteRule ?? "";
        public string GetElement(Element element, Styling style) => element.GetStytalisedValue(style, false);
        public string GetElement(Element element, DictionaryType type, Styling style) => element.GetValue(type, style);
        /// <summary>
        /// When ignoreDrops is true, the styled value is returned instead of the value looked up by
        /// dictionary type.
        /// </summary>
        public string GetElement(Element element, DictionaryType type, Styling style, bool ignoreDrops) => ignoreDrops ? element.GetStytalisedValue(style, true) : element.GetValue(type, style);

        /// <summary>
        /// These aliases return the same objects as the members they forward to, so a change made
        /// through one name is seen through the others.
        /// </summary>
        private List<Element>[] ElementDictionaries => m_addressElements;
        private List<Element>[] m_Styles => m_addressElements;
        private Styling MainStyle => Style;
        private string RulePath => CompleteRule;
        private UKCountry m_addressCulture => this;
        private string BuildingName => Building;
        private string SubBuildingName => Flat;

        internal ResourceDictionary UKRules() => Resources.UKRule;
        private static string UKRuleFromDBItem(UKRuleItem item) => item.Rule;
        private static string UKRuleMaster(UKRuleItem item) => item.Pattern;

        internal string GenerateTextualComponentsLessStop(UKElement element, Styling style, bool getFullElements = true, int elementPos = -1) => GetElementData(element, style, getFullElements, elementPos);
        internal string GenerateTextualSubComponentLessStop(UKSubElement subElement, Styling style) => GetElementData(subElement, style);
        private string GetFormattedItem(UKElement element, string rulePath, bool getFullElements, int elementPos, bool noSplitOfElements) => GetElementData(element, Style, getFullElements, elementPos, noSplitOfElements);
        private string GetSubElementDescriptor(UKSubElement subElement, string rulePath) => GetElementData(subElement, Style);
        private static bool HasRule(string rulePath) => !string.IsNullOrEmpty(rulePath);
        /// <summary>
        /// Null stays null here; only non-null text is trimmed.
        /// </summary>
        private static string StripOut(string text) => text == null ? null : text.Trim();
        private string ReturnRule() => CompleteRule;
        private static string GetElementData(Element element, UKElement type, Styling style, List<Element>[] tempStorage, bool strict) => FormatElement(element, type, style, tempStorage, strict);
        private static string GetStringFromElementTextList(Element element, DictionaryType type, Styling style) => element.GetValue(type, style);
        private static string GetElementDataText(Element element, Styling style, bool ignoreDrops) => element.GetStytalisedValue(style, ignoreDrops);
        /// <summary>
        /// ToUpper uses the current culture's casing rules.
        /// </summary>
        private static string FormatNumericText(string text, bool upper) => upper ? text.ToUpper() : text;
        private void DeterminedBestPoBoxesFormat(string line) => AddLineToFormattedAddress(line);
        private void SetWordComponentValue(StringBuilder line, bool forceNewline = false) => AddLineToFormattedAddress(line, forceNewline);

        private static int MatchDictionaryLength(Sentence sentence, Word word, ResourceDictionary dictionary)
        {
            // GetMatch takes the matched item by ref. A local is passed, so the item is dropped
            // and only the match length is returned.
            DictionaryDBItem item = null;
            return sentence.GetMatch(word, dictionary, ref item, null, Base.Functions.DoNothing);
        }

        private static int IsFindInDictionary(UKCountry country, Sentence sentence, Word word, ResourceDictionary dictionary) => MatchDictionaryLength(sentence, word, dictionary);
        private static bool MatchDictionary(UKCountry country, ref Word word, ref StringBuilder pattern, DictionaryType type) => country.AddWordStatusToSB(ref word, ref pattern, type);
        private static bool SetDictionary(ref Word word, DictionaryType type) => AddWordStatus(ref word, type);
        private bool CheckCredential(Word word, bool wholeLine, bool noTokens) => Match.Zip(word, wholeLine, noTokens);
        private static int TourettesLine(UKCountry country) => country.m_addressBottomStartLine;

        private static string TownFinder(string token)
        {
            if (!Resources.UKTownFinder.Contains(token))
                return token;
            // The cast requires every UKTownFinder entry to hold a UKTownFinderItem; any other
            // type throws InvalidCastException.
            return ((UKTownFinderItem)Resources.UKTownFinder[token].DBItem).Pattern;
        }

        private void UpdateAddress(Paragraph address)
        {
            // The lists are cleared in place rather than replaced, so the slot array and any list
            // taken from it stay valid. Afterwards PostcodeValues gives null for every slot.
            m_completeAddress.Clear();
            foreach (List<Element> elements in m_addressElements)
                elements.Clear();
        }

        private void FindRuleMatches(Paragraph address, string forcedRule, bool assumeClean) => FindDBMatches(address, forcedRule, assumeClean);
        private void Clean_Par(Paragraph address, string forcedRule, bool assumeClean) => FindDBMatches(address, forcedRule, assumeClean);
        private static void MatchRoleFromRule(UKCountry country, Paragraph address, string rule, bool oneLine) => country.GetRule(address, oneLine);
        private void SetTopAndBottomRule(Paragraph address, bool oneLine) => GetRule(address, oneLine);
        private void FinaliseAddress(Paragraph address, string rule, bool assumeClean) => FormatAddressWords(address, rule);
        private static void CompleteRULE(UKCountry country, Paragraph address, string rule) => country.m_completeRuleWithLineBreaks.Append(rule);

        private static void onelinepattern(Paragraph address, string pattern, ref string topPattern, ref string bottomPattern)
        {
            topPattern = pattern;
        }

        private void ProcessRuleWord(ref Word word, Word previous) => GoToLastInPatternSet(ref word, previous);
        private void PostProcess(ref Word word, bool clear) => GoToLastInPatternSet(ref word, clear);
        private void FlagWord(ref Word word, bool clear) => GoToLastInPatternSet(ref word, clear);

        internal bool ClassifyUKPattern(ref Word word, ref StringBuilder pattern, DictionaryType type) => AddWordStatusToSB(ref word, ref pattern, type);
        /// <summary>
        /// This returns true for any word that some dictionary has coded, that is, any code other
        /// than '?'.
        /// </summary>
        internal bool ClassifyUKPattern(string text, Word word, object settings) => word.PatternTypeCode != '?';

        internal void MatchElement(UKElement element, DictionaryType type, ref Element elem, Element lastElement, ref Word word, ref Word ruleWord) => ApplyElement(element, type, ref elem, lastElement, ref word, ref ruleWord);
        internal void SkipPatternSet(ref Word word, bool clear) => GoToLastInPatternSet(ref word, clear);
        internal Word NextWord(Word word, bool skipDuplicateLines) => GetNextWord(word, skipDuplicateLines);
        internal void LookUpDictionaries(ref Word word, ref StringBuilder index, DictionaryRule[] rules) => ApplyDictionaries(ref word, ref index, rules);
        internal void WriteElementText(string value, UKElement element, char code, char numericCode) => WriteText(value, element, code, numericCode);
        internal void FinishAddress(Paragraph address, string rule) => FormatAddressWords(address, rule);
    }
}
