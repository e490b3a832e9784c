/*
 * Turns the lines of a UK address into a pattern of dictionary matches, then walks a rule string
 * to sort each word into per-element lists. BreakDownCompany gives each line a pattern, with '?'
 * for unmatched runs and '/' between lines. It looks up the leading line patterns in RuleItems to
 * build m_roleRule, m_rolePattern and the top-block start line, then calls ApplyAddressRule with
 * no explicit rule. ApplyAddressRule joins the role, top and bottom rules, or takes a forced rule,
 * and maps each rule character to an element search. It then ranks the town groups it collected so
 * that the last becomes the post town and earlier ones become localities. The two methods share
 * state through instance fields, and m_ruleProcessed is set only when ApplyAddressRule finishes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Address.Country;
using SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        #region Methods

        #region Rule_Break_Down

        /// <summary>
        /// Builds a per-line pattern string from dictionary matches and uses it to find the role
        /// lines at the top of the address, then hands over to ApplyAddressRule.
        /// </summary>
        public void BreakDownCompany(Paragraph address)
        {
            StringBuilder sb = null;
            Sentence sentence = null;
            // Resets the block boundaries before each breakdown. The bottom start is placed one
            // past the sentence count, so no bottom block is marked by this method.
            m_addressTopBlockStartLine = 0;
            m_addressBottomStartLine = address.Count + 1;
            sb = new StringBuilder(20);
            for (int i = 0; i <= address.Count; i++)
            {
                // Get a sentence from the glob
                sentence = (Sentence)address[i];

                // Only a null first sentence ends the method early, and the early return skips
                // ApplyAddressRule, so m_ruleProcessed is left untouched.
                if (sentence == null && i == 0)
                {
                    return;
                }

                Word w = (Word)sentence.First;
                // A sentence whose first word has CurrentCase '"' is not matched word by word, but
                // it still gets its '/' below, so it adds an empty segment to the pattern.
                if (w.CurrentCase != '"')
                {
                    // Process the sentence word by word
                    while (w != null)
                    {
                        // Short-circuit evaluation sets the precedence: the first dictionary whose
                        // RuleMatch returns true stops the later dictionaries being tried for this
                        // word. The word and builder are passed by ref, so a match can change
                        // both.
                        if (!RuleMatch(this, ref w, ref sb, DictionaryType.UKCompanyKnown) &&
                            !RuleMatch(this, ref w, ref sb, DictionaryType.UKJobTitleDictionary) &&
                            !RuleMatch(this, ref w, ref sb, DictionaryType.UKCompanyInfomation) &&
                            !RuleMatch(this, ref w, ref sb, DictionaryType.UKDepartmentInfomation) &&
                            !RuleMatch(this, ref w, ref sb, DictionaryType.UKBuildingInfomation) &&
                            !RuleMatch(this, ref w, ref sb, DictionaryType.UKTFareRightDictionary) &&
                            !RuleMatch(this, ref w, ref sb, DictionaryType.UKNumericFormats))
                        {
                            // Runs of unmatched words collapse into a single '?'. For example,
                            // three unknown words in a row give "?", not "???". A '/' from the
                            // previous line is not a '?', so each line's first unknown still gets
                            // its own mark.
                            if (sb.Length == 0 || (sb.Length > 0 && ((char)sb[sb.Length - 1]) != '?'))
                            {
                                sb.Append('?');
                            }
                            // The word itself is always tagged '?', even when no new '?' was
                            // appended to the pattern.
                            w.PatternTypeCode = '?';
                        }
                        w = w.Next;
                    }
                }
                // Every sentence, skipped or not, ends with a separator, so the segment index
                // after Split matches the sentence index.
                sb.Append('/');
            }

            if (sb.Length > 0)
            {
                // Without removing the last separator, Split would yield an empty final segment.
                RemoveTrailing(ref sb, '/');
                int typePosition, startLine = -1;
                string[] rule = sb.ToString().Split('/');
                StringBuilder ruleRun = new StringBuilder(20);
                StringBuilder patternRun = new StringBuilder(20);
                // Only the unbroken run of leading lines counts. The first segment with no
                // RuleItems entry ends the scan, even if later segments would match.
                for (typePosition = 0; typePosition < rule.Length; typePosition++)
                {
                    // The lookup key is a loaded prefix followed by the raw segment pattern.
                    string ruleKey = PayloadLoader.GetString(51073) + rule[typePosition];
                    if (!RuleItems.ContainsKey(ruleKey))
                    {
                        break;
                    }
                    // The stored DBItem is cast to UKRuleItem, so every entry under this key
                    // prefix must be of that type.
                    UKRuleItem ruleItem = (UKRuleItem)RuleItems[ruleKey].DBItem;
                    startLine++;
                    // The rules and the raw patterns are built side by side, each followed by '/',
                    // so segment n of one lines up with segment n of the other.
                    ruleRun.Append(ruleItem.Rule);
                    ruleRun.Append('/');
                    patternRun.Append(rule[typePosition]);
                    patternRun.Append('/');
                }

                #region Get TopBlock Lines
                m_addressTopBlockStartLine = startLine + 1;
                #endregion

                #region Get Role Lines
                // The role rule is the joined rules with every occurrence of a loaded string
                // removed. The role pattern keeps the raw segments with their separators.
                m_roleRule = ruleRun.ToString().Replace(PayloadLoader.GetString(51078), string.Empty);
                m_rolePattern = patternRun.ToString();
                #endregion
            }
            // A null rule makes ApplyAddressRule use the stored role, top and bottom rules,
            // loading them first when m_topRule is still null.
            ApplyAddressRule(address, null, false);
        }

        #endregion

        /// <summary>
        /// Walks a rule string one character at a time alongside the words of the address. Each
        /// character picks an element type and dictionary for SearchForSpecificElementOnAddress,
        /// and some characters also record an allocated match set on the starting word.
        /// </summary>
        private void ApplyAddressRule(Paragraph address, string rule, bool reset = false)
        {
            List<ElementGroup> townGroups = new List<ElementGroup>();
            // lastUkElement starts as Town, so an 'x' seen before any area-type character goes to
            // the latest town group, or to Noise if none exists yet.
            UKElement lastUkElement = UKElement.Town;
            UKElement lastStreetDefiningElement = UKElement.House;
            string completeRule = null;
            // Rules are loaded only when neither an explicit rule nor a top rule is available.
            if (m_topRule == null && rule == null)
            {
                LoadUpRules(address, reset);
            }
            // With an explicit rule, that rule alone is walked. If the top status is not Quick,
            // both statuses become Forced; if it is Quick, the rule is also stored as m_topRule.
            if (rule != null)
            {
                completeRule = rule;
                if ((m_topRuleStatus != TopRuleStatuses.Quick))
                {
                    m_topRuleStatus = TopRuleStatuses.Forced;
                    m_bottomRuleStatus = BottomRuleStatuses.Forced;
                }
                else
                {
                    m_topRule = rule;
                }
            }
            else
            {
                // The order is role, then top, then bottom. A null part adds nothing, because C#
                // string concatenation treats null as empty.
                completeRule = (m_roleRule + (m_topRule + m_bottomRule));
            }
            // The builder is recreated on every call, so it holds only this pass's rule
            // characters, with the '/' separators left out.
            m_completeRuleWithLineBreaks = new StringBuilder(20);
            // A null or empty rule skips the whole walk, but m_ruleProcessed is still set at the
            // end.
            if (!(string.IsNullOrEmpty(completeRule)))
            {
                BuildAddressPhrases(this, address, completeRule);
                // The walk starts at the first word of the first sentence.
                Word word = (Word)address[0].First;
                // This offset from the first word shifts every fixed match-set index used below.
                // Each allocated set is stored as a fixed number minus the offset, and the company
                // case reads ActiveMatchSets with the same shift.
                int numberOfCompaniesInAddress = word.Matches.Offset;
                Word rolePhraseW = null;
                Element tempUK = null;
                Element lastUKWasType = null;
                char currentChar = ' ';
                Word ruleWord;
                Word houseWord;

                // Each iteration consumes one rule character. The current word moves forward only
                // for characters other than '/'.
                for (int i = 0; i < completeRule.Length; i++)
                {
                    // A '/' stamps the current word, but the next character overwrites that stamp
                    // because the word does not advance on '/'.
                    if (word != null) word.RuleTypeCode = completeRule[i];
                    if (completeRule[i] != '/') m_completeRuleWithLineBreaks.Append(completeRule[i]);
                    // ruleWord keeps the word as it was before the search call, which may move
                    // word by ref. The allocated match set is therefore recorded on the word where
                    // the element began.
                    ruleWord = word;
                    switch (completeRule[i])
                    {
                        case 'e':
                        case 'E':
                            SearchForSpecificElementOnAddress(this, UKElement.JobTitle, DictionaryType.UKJobTitleDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'g':
                        case 'G':
                            SearchForSpecificElementOnAddress(this, UKElement.Department, DictionaryType.UKDepartmentInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'a':
                        case 'A':
                            // The company dictionary depends on whether the shifted
                            // ActiveMatchSets entry for this word is non-null.
                            SearchForSpecificElementOnAddress(this, UKElement.Company, word.ActiveMatchSets[142 - numberOfCompaniesInAddress] != null ? DictionaryType.UKCompanyInfomation : DictionaryType.UKCompanyKnown, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case '+':
                            // Both searches start from the same word. The house search works on a
                            // copy, so only the thoroughfare search moves word forward.
                            houseWord = word;
                            SearchForSpecificElementOnAddress(this, UKElement.House, DictionaryType.UKNumericFormats, ref lastUKWasType, tempUK, ref houseWord, ref rolePhraseW);
                            SearchForSpecificElementOnAddress(this, UKElement.TFare, DictionaryType.UKTFareLeftDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case '%':
                            SearchForSpecificElementOnAddress(this, UKElement.House, DictionaryType.UKNumericFormats, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            // The house holder returned through lastUKWasType is also filed in the
                            // Flat list. The '!' case below does the reverse and files a flat
                            // holder in the House list.
                            m_UKAddressElementLists[(int)UKElement.Flat].Add(lastUKWasType);
                            break;
                        case '!':
                            SearchForSpecificElementOnAddress(this, UKElement.Flat, DictionaryType.UKFlatInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            m_UKAddressElementLists[(int)UKElement.House].Add(lastUKWasType);
                            break;
                        case 'f':
                            SearchForSpecificElementOnAddress(this, UKElement.Flat, DictionaryType.UKFlatInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 113 - numberOfCompaniesInAddress;
                            break;
                        case 'F':
                            SearchForSpecificElementOnAddress(this, UKElement.Flat, DictionaryType.UKFlatInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case '1':
                            SearchForSpecificElementOnAddress(this, UKElement.Room, DictionaryType.UKRoomInformation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 148 - numberOfCompaniesInAddress;
                            break;
                        case '2':
                            SearchForSpecificElementOnAddress(this, UKElement.Room, DictionaryType.UKRoomInformation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'b':
                            SearchForSpecificElementOnAddress(this, UKElement.Building, DictionaryType.UKBuildingInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 106 - numberOfCompaniesInAddress;
                            break;
                        case 'B':
                            SearchForSpecificElementOnAddress(this, UKElement.Building, DictionaryType.UKBuildingInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'h':
                            SearchForSpecificElementOnAddress(this, UKElement.House, DictionaryType.UKNumericFormats, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 115 - numberOfCompaniesInAddress;
                            break;
                        case 'H':
                            SearchForSpecificElementOnAddress(this, UKElement.House, DictionaryType.UKNumericFormats, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'J':
                        case 'T':
                            SearchForSpecificElementOnAddress(this, UKElement.TFare, DictionaryType.UKTFareKnownDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case '*':
                        case 'j':
                        case 'l':
                        case 't':
                            SearchForSpecificElementOnAddress(this, UKElement.TFare, DictionaryType.UKTFareRightDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 128 - numberOfCompaniesInAddress;
                            break;
                        case 'q':
                            SearchForSpecificElementOnAddress(this, UKElement.QualTFare, DictionaryType.UKTFareRightDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'Q':
                            SearchForSpecificElementOnAddress(this, UKElement.QualTFare, DictionaryType.UKTFareKnownDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'N':
                            SearchForSpecificElementOnAddress(this, UKElement.QualifyingHouse, DictionaryType.UKNumericFormats, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'p':
                            SearchForSpecificElementOnAddress(this, UKElement.POBox, DictionaryType.UKPOBoxDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 121 - numberOfCompaniesInAddress;
                            break;
                        case 'P':
                            SearchForSpecificElementOnAddress(this, UKElement.POBox, DictionaryType.UKPOBoxDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'k':
                            SearchForSpecificElementOnAddress(this, UKElement.Block, DictionaryType.UKBlockInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 105 - numberOfCompaniesInAddress;
                            break;
                        case 'K':
                            SearchForSpecificElementOnAddress(this, UKElement.Block, DictionaryType.UKBlockInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'i':
                            SearchForSpecificElementOnAddress(this, UKElement.IndEstate, DictionaryType.UKIndustrialDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 116 - numberOfCompaniesInAddress;
                            break;
                        case 'I':
                            SearchForSpecificElementOnAddress(this, UKElement.IndEstate, DictionaryType.UKIndustrialDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'o':
                            SearchForSpecificElementOnAddress(this, UKElement.Floor, DictionaryType.UKFloorInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 114 - numberOfCompaniesInAddress;
                            break;
                        case 'O':
                            SearchForSpecificElementOnAddress(this, UKElement.Floor, DictionaryType.UKFloorInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case '>':
                            Algorithms.ListIntrusion(this, ref word, false);
                            break;
                        case 'X':
                            // The element is Roof when the word's CurrentCase is 'u', and Noise
                            // otherwise; no dictionary is consulted.
                            SearchForSpecificElementOnAddress(this, word.CurrentCase == 'u' ? UKElement.Roof : UKElement.Noise, DictionaryType.None, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'D':
                        case 'd':
                            SearchForSpecificElementOnAddress(this, UKElement.Drop, DictionaryType.None, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'x':
                            // Noise is attached to the most recent area-type element. For example,
                            // after 'Z' it goes to the ZIPNoise list and after 'M' it joins the
                            // latest town group. Before any of these, it goes to the latest town
                            // group if one exists, or to Noise otherwise.
                            if (lastUkElement != UKElement.TownNoise && lastUkElement != UKElement.Town)
                            {
                                lastUKWasType = Algorithms.NewHolder(word, DictionaryType.None, (int)lastUkElement, null);
                                m_UKAddressElementLists[(int)lastUkElement].Add(lastUKWasType);
                            }
                            else if (townGroups.Count > 0)
                            {
                                lastUKWasType = Algorithms.NewHolder(word, DictionaryType.None, (int)UKElement.TownNoise, null);
                                townGroups[townGroups.Count - 1].Members.Add(lastUKWasType);
                            }
                            else
                            {
                                lastUKWasType = Algorithms.NewHolder(word, DictionaryType.None, (int)UKElement.Noise, null);
                                m_UKAddressElementLists[(int)UKElement.Noise].Add(lastUKWasType);
                            }
                            // Every 'x' holder is also appended to the complete address, whichever
                            // list it went to.
                            m_completeAddress.Add(lastUKWasType);
                            rolePhraseW = word;
                            Algorithms.ListIntrusion(this, ref word, false);
                            break;
                        case 'U':
                        case 'u':
                            SearchForSpecificElementOnAddress(this, UKElement.Drop, DictionaryType.None, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            break;
                        case 'M':
                        case 'm':
                            SearchForSpecificElementOnAddress(this, UKElement.Town, DictionaryType.UKTown, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 135 - numberOfCompaniesInAddress;
                            // Each town character starts a new group headed by the found element.
                            // Later 'x' characters join this group until another area-type
                            // character changes lastUkElement.
                            townGroups.Add(new ElementGroup(lastUKWasType));
                            lastUkElement = UKElement.TownNoise;
                            break;
                        case 'Z':
                        case 'z':
                            SearchForSpecificElementOnAddress(this, UKElement.ZIP, DictionaryType.UKZIPFormatsDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 133 - numberOfCompaniesInAddress;
                            lastUkElement = UKElement.ZIPNoise;
                            break;
                        case 'C':
                            SearchForSpecificElementOnAddress(this, UKElement.Country, DictionaryType.Country, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 102 - numberOfCompaniesInAddress;
                            lastUkElement = UKElement.CountryNoise;
                            break;
                        case 'W':
                            SearchForSpecificElementOnAddress(this, UKElement.Area, DictionaryType.UKAreaInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            lastUkElement = UKElement.AreaNoise;
                            ruleWord.m_RuleAllocatedActiveMatchSet = 104 - numberOfCompaniesInAddress;
                            break;
                        case 'S':
                        case 's':
                            SearchForSpecificElementOnAddress(this, UKElement.County, DictionaryType.UKCountyInfomation, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            lastUkElement = UKElement.CountyNoise;
                            ruleWord.m_RuleAllocatedActiveMatchSet = 109 - numberOfCompaniesInAddress;
                            break;
                        case 'V':
                            SearchForSpecificElementOnAddress(this, UKElement.Province, DictionaryType.UKProvinceDictionary, ref lastUKWasType, tempUK, ref word, ref rolePhraseW);
                            ruleWord.m_RuleAllocatedActiveMatchSet = 122 - numberOfCompaniesInAddress;
                            lastUkElement = UKElement.ProvinceNoise;
                            break;
                        case '/':
                            break;
                        default:
                            // An unknown rule character throws. The message includes the offending
                            // character and the whole rule.
                            throw new ArgumentException(PayloadLoader.GetString(50819) + completeRule[i] + PayloadLoader.GetString(50725) + completeRule + PayloadLoader.GetString(50750));
                    }
                    currentChar = completeRule[i];
                    // The holder just produced is passed as tempUK to the next search, which gives
                    // each search its predecessor.
                    tempUK = lastUKWasType;
                    if (completeRule[i] != '>') lastStreetDefiningElement = (UKElement)Element.GetLevel(lastUKWasType);
                    // The word moves on via Word.GetLast after each real element. After '/' the
                    // word stays put, because '/' only marks a line break in the rule.
                    if (completeRule[i] != '/') word = Word.GetLast(this, word, true);
                }

                // The last town found is the post town, earlier ones are localities
                int groupLevel = 0;
                // Groups are ranked from the last one backwards. For example, with groups A, B, C:
                // C becomes Town, B becomes DependentLocality and A becomes
                // DoubleDependentLocality, and each group's members go to the matching noise list.
                for (int j = townGroups.Count - 1; j >= 0; j--, groupLevel++)
                {
                    switch (groupLevel)
                    {
                        case 0:
                            m_UKAddressElementLists[(int)UKElement.Town].Add(townGroups[j].Head);
                            foreach (Element n in townGroups[j].Members)
                            {
                                m_UKAddressElementLists[(int)UKElement.TownNoise].Add(n);
                            }
                            break;
                        case 1:
                            m_UKAddressElementLists[(int)UKElement.DependentLocality].Add(townGroups[j].Head);
                            foreach (Element n in townGroups[j].Members)
                            {
                                m_UKAddressElementLists[(int)UKElement.DependentLocalityNoise].Add(n);
                            }
                            break;
                        case 2:
                            m_UKAddressElementLists[(int)UKElement.DoubleDependentLocality].Add(townGroups[j].Head);
                            foreach (Element n in townGroups[j].Members)
                            {
                                m_UKAddressElementLists[(int)UKElement.DoubleDependentLocalityNoise].Add(n);
                            }
                            break;
                        default:
                            // Groups beyond the third from the end have no locality level left, so
                            // their heads and members all go to TownNoise.
                            m_UKAddressElementLists[(int)UKElement.TownNoise].Add(townGroups[j].Head);
                            foreach (Element n in townGroups[j].Members)
                            {
                                m_UKAddressElementLists[(int)UKElement.TownNoise].Add(n);
                            }
                            break;
                    }
                }
            }
            // Set on every completed call, including one with an empty rule.
            m_ruleProcessed = true;
        }
        #endregion
    }
}
