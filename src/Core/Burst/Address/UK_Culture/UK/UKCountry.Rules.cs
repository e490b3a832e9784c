/*
 * Turns a parsed address (a Paragraph of Sentences made of Words) into short coded patterns, then
 * into top and bottom formatting rules. Each pattern is either looked up in the culture's UK rule
 * table or pieced together from the rule parts when no exact entry exists. The members share state
 * on the instance: m_topPattern and m_bottomPattern cache the patterns, m_topRule and m_bottomRule
 * hold the results, and the status fields record how each rule was obtained. GetRule builds or
 * reuses the patterns before it resolves rules. SplitLineParts then cuts a rule string into a
 * leading part and a rest, and flags words of the first sentence as it does.
 */
using System;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Burst.Base;
using System.Collections.Generic;
using System.Text;
using static SydaVan.Core.Burst.Address.Country;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        #region Methods

        #region Rule Creation

        /// <summary>
        /// Builds one code per word, with '/' between sentences, and caches the result in
        /// m_topPattern. While m_topPattern is non-empty, later calls return it unchanged. An
        /// address with no base sentences gives an empty string. PAF status gives null, and Quick
        /// status returns the stored pattern without rebuilding it.
        /// </summary>
        public string GetOneLinePattern(Paragraph address)
        {
            if (address.m_baseSentence.Count == 0)
            {
                return "";
            }

            bool found = false;

            // These status checks read the value left by an earlier GetRule, because GetRule
            // resets m_topRuleStatus only after calling this method.
            if (m_topRuleStatus == TopRuleStatuses.PAF)
            {
                return null;
            }

            if (m_topRuleStatus == TopRuleStatuses.Quick)
            {
                return m_topPattern;
            }

            if (m_topPattern.Length == 0)
            {
                var pattern = new StringBuilder(50);

                for (int row = 0; row < address.Sentences.Count; row++)
                {
                    Sentence sentence = address[row];

                    Word word = sentence.FirstWord;

                    // A word whose Char is '"' ends the sentence early, and the '/' separator is
                    // then left out for that sentence.
                    while (word != null && word.Char != '"')
                    {
                        // The order of this chain is its priority. The first dictionary that
                        // accepts the word writes its code, and later ones are skipped.
                        // AddWordStatusToSB takes the word by ref, so it may move it forward over
                        // several tokens.
                        bool matched =
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTokenClashDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKPOBoxDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKCareOf, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKCompassInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKNumericFormats, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKBuildingInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTFareKnownDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTFareRightDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKEstateInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKIndustrialDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKInstitutionalDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTFareLeftDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKDirectionalInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKBlockInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKFlatInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKFloorInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKHouseNumberInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKEstateInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTFareJoinDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTown, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKProvinceDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKCountyInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKAreaInfomation, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKZIPFormatsDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKZIPTokensDictionary, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.Country, found) ||
                            AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKShireEndingsDictionary, found);

                        // Example: two unknown words in a row in one sentence give a single '?'.
                        // Unknown single words in two sentences give "?/?", because the '/'
                        // between them stops the collapse.
                        if (!matched)
                        {
                            //an unknown token is marked once
                            if (pattern.Length == 0 || pattern[pattern.Length - 1] != '?')
                            {
                                pattern.Append('?');
                            }

                            word.PatternTypeCode = '?';
                        }

                        // When a dictionary matched, it may already have moved word forward by
                        // ref. This step then moves past the last word it consumed.
                        word = word.Next;
                    }

                    if (word == null || word.Char != '"')
                    {
                        pattern.Append('/');
                    }
                }

                // Only one trailing separator is dropped, so "A/B/" becomes "A/B".
                if (pattern.Length > 0 && pattern[pattern.Length - 1] == '/')
                {
                    pattern.Remove(pattern.Length - 1, 1);
                }

                m_topPattern = pattern.ToString();
            }

            return m_topPattern;
        }

        /// <summary>
        /// Fills the top and bottom patterns, either through the one-line path or from the cached
        /// or freshly built patterns. It then resolves the top rule by exact lookup or by guessing,
        /// and does the same for the bottom rule. On the normal path an existing pattern is never
        /// recomputed, so a stale pattern must be cleared before calling.
        /// </summary>
        public void GetRule(Paragraph address, bool oneLine = false)
        {
            if (oneLine)
            {
                var onel = GetOneLinePattern(address);
                onelinepattern(address, onel, ref m_topPattern, ref m_bottomPattern);
            }
            else
            {
                if (m_topPattern.Length == 0)
                {
                    m_topPattern = GetTopPattern(address);
                }

                if (m_bottomPattern.Length == 0)
                {
                    m_bottomPattern = GetBottomPattern(address);
                }
            }

            #region Find Master Rules

            // The status is reset here, after the one-line pattern was built, because
            // GetOneLinePattern depends on the previous status.
            m_topRuleStatus = TopRuleStatuses.NotFound;

            if (m_topPattern.Length > 0 && m_addressCulture.UKRules().ContainsKey(m_topPattern))
            {
                m_topRule = UKRuleFromDBItem(((UKRuleItem)m_addressCulture.UKRules()[m_topPattern].DBItem));

                m_topRuleStatus = TopRuleStatuses.Found;
            }

            #endregion Find Master Rules

            #region Try and Guess Rule 

            // Guessing starts from an all-generic copy of the pattern. Masters found in the
            // pattern replace stretches of it, and status becomes Partial only if at least one
            // master matched.
            if (m_topRule == null || m_topRule.Length == 0)
            {
                int specificDepth = 0;

                var GuessType = new StringBuilder(m_topPattern);
                GuessType.Append('/');

                var template = new StringBuilder(GuessType.ToString());

                // Example: pattern "AB/C" gives GuessType "XX/X/" and template "AB/C/". The
                // appended '/' stays untouched because the loop stops before the last character.
                for (int i = 0; i < GuessType.Length - 1; i++)  //mark any symbols generic
                {
                    if (GuessType[i] != '/')
                    {
                        GuessType[i] = 'X';
                    }
                }

                // specificDepth counts the characters not yet covered by a master, including the
                // appended '/'. It reaches zero, ending the search early, only when matched
                // masters cover the whole string.
                specificDepth = GuessType.Length;

                string template_s = template.ToString();

                foreach (UKRuleItem item in Resources.UKRuleParts)
                {
                    // Masters are searched in the template, not in GuessType. Template positions
                    // stay aligned with GuessType only while each inserted rule has the same
                    // length as its master.
                    int loca = template_s.IndexOf(UKRuleMaster(item));
                    if (loca != -1)
                    {
                        GuessType.Remove(loca, UKRuleMaster(item).Length);

                        GuessType.Insert(loca, UKRuleFromDBItem(item));

                        template.Remove(loca, UKRuleMaster(item).Length);

                        // Blanking the matched stretch with spaces stops later rule parts from
                        // matching the same characters again.
                        template.Insert(loca, new string(' ', UKRuleMaster(item).Length));

                        template_s = template.ToString();

                        specificDepth = specificDepth - UKRuleMaster(item).Length;

                        m_topRuleStatus = TopRuleStatuses.Partial;

                        if (specificDepth == 0)
                        {
                            break;
                        }
                    }
                }

                //then the known numbers 
                Set NumericMods = new Set(StringTable.Lookup(19326));

                // Only the first occurrence of each character in the numeric set keeps its code,
                // and later copies become generic. For example, "1X1" becomes "1XX".
                for (int i = 0; i < GuessType.Length - 1; i++)
                {
                    if (NumericMods & GuessType[i])
                    {
                        for (int j = i + 1; j < GuessType.Length - 1; j++)
                        {
                            if (GuessType[i] == GuessType[j])
                            {
                                GuessType[j] = 'X';
                            }
                        }
                    }
                }

                m_topRule = GuessType.ToString().Replace(StringTable.Lookup(19231), "");
            }

            #endregion Try and Guess Rule

            #region Find Bottom Master Rule

            // An empty bottom pattern leaves the bottom rule and its status as they were.
            if (m_bottomPattern.Length > 0)
            {
                if (m_addressCulture.UKRules().ContainsKey(StringTable.Lookup(19262) + m_bottomPattern))
                {
                    m_bottomRule = UKRuleFromDBItem(((UKRuleItem)m_addressCulture.UKRules()[StringTable.Lookup(19262) + m_bottomPattern].DBItem));
                    m_bottomRuleStatus = BottomRuleStatuses.Found;
                }
                else
                {
                    var GuessType = new StringBuilder(m_bottomPattern);

                    // The scan runs right to left so that removing a '/' at i shifts only
                    // characters already processed. That keeps GuessType positions at and below i
                    // aligned with m_bottomPattern.
                    for (int i = m_bottomPattern.Length - 1; i >= 0; i--)
                    {
                        switch (m_bottomPattern[i])
                        {
                            case '*':

                                // A '*' followed by one of the listed letters takes that letter,
                                // and the letter's slot becomes '>'. For example, "A*M" becomes
                                // "xM>" and then "XM>". If a listed letter also precedes the '*',
                                // the next check overwrites the '*' slot with '>', so "M*M" gives
                                // "M>>".
                                if (i < m_bottomPattern.Length - 1 && (m_bottomPattern[i + 1] == 'M' || m_bottomPattern[i + 1] == 'm' || m_bottomPattern[i + 1] == 'W' || m_bottomPattern[i + 1] == 'w' || m_bottomPattern[i + 1] == 'S' || m_bottomPattern[i + 1] == 's' || m_bottomPattern[i + 1] == 'V' || m_bottomPattern[i + 1] == 'v' || m_bottomPattern[i + 1] == 'C' || m_bottomPattern[i + 1] == 'b'))
                                {
                                    GuessType[i] = m_bottomPattern[i + 1];

                                    GuessType[i + 1] = '>';
                                }

                                if (i > 0 && (m_bottomPattern[i - 1] == 'M' || m_bottomPattern[i - 1] == 'm' || m_bottomPattern[i - 1] == 'W' || m_bottomPattern[i - 1] == 'w' || m_bottomPattern[i - 1] == 'S' || m_bottomPattern[i - 1] == 's' || m_bottomPattern[i - 1] == 'V' || m_bottomPattern[i - 1] == 'v' || m_bottomPattern[i - 1] == 'C' || m_bottomPattern[i - 1] == 'b'))
                                {
                                    GuessType[i] = '>';
                                }

                                if (GuessType[i] == '*')
                                {
                                    GuessType[i] = 'x'; ;
                                }

                                break;

                            case '"':
                            case 'd':

                                GuessType[i] = 'u';
                                break;

                            case 'C':
                            case 'S':
                            case 'V':
                            case 'W':
                            case 'Z':

                                // For these letters only the last occurrence keeps its code, and
                                // every earlier copy of the same letter is set to 'x'.
                                for (int j = i - 1; j >= 0; j--)
                                {
                                    if (m_bottomPattern[i] == m_bottomPattern[j])
                                    {
                                        GuessType[j] = 'x';
                                    }
                                }

                                break;

                            case 'M':

                                break;

                            case '/':
                                GuessType.Remove(i, 1);
                                break;

                            default:

                                GuessType[i] = 'x';
                                break;
                        }
                    }

                    // Only the leading run of 'x' is upper-cased. Scanning stops at the first
                    // other character, so "xxMx" becomes "XXMx".
                    for (int i = 0; i < GuessType.Length; i++)
                    {
                        if (GuessType[i] == 'x')
                        {
                            GuessType[i] = 'X';
                        }
                        else
                        {
                            break;
                        }
                    }

                    m_bottomRuleStatus = BottomRuleStatuses.Guessed;
                    m_bottomRule = GuessType.ToString();
                }
            }
            #endregion
        }

        #endregion Rule Creation

        /// <summary>
        /// Looks for a series of table markers in the rule, and the first marker found decides
        /// where the rule is split. The text before the split becomes cut and the remainder becomes
        /// rest. With no marker, cut is the whole rule and rest is null.
        /// </summary>
        private void SplitLineParts(Paragraph address, string rule, out string cut, out string rest)
        {
            int rule_loca = rule.IndexOf(StringTable.Lookup(19548));

            if (rule_loca == -1)
            {
                rule_loca = rule.IndexOf(StringTable.Lookup(19466));
            }

            if (rule_loca == -1)
            {
                rule_loca = rule.IndexOf(StringTable.Lookup(19477));

                int other_loca = rule.IndexOf(StringTable.Lookup(19479));

                // This marker is kept only when it does not come before the other one, or when the
                // other one is absent (index -1). If the first marker is missing, rule_loca stays
                // -1 either way.
                if (rule_loca < other_loca)
                {
                    rule_loca = -1;
                }
            }

            if (rule_loca == -1)
            {
                rule_loca = rule.IndexOf(StringTable.Lookup(19482));
            }

            if (rule_loca == -1)
            {
                rule_loca = rule.IndexOf(StringTable.Lookup(19516));
            }

            //end early on the norm
            if (rule_loca == -1)
            {
                cut = rule;
                rest = null;
                return;
            }

            cut = rule.Substring(0, rule_loca);

            rest = rule.Substring(rule_loca);

            // Walks cut one character per word of the first sentence. The sentence therefore needs
            // at least as many words as cut has characters, and FlagWord may move holder by ref.
            Word holder = (Word)address.Sentences[0].FirstWord;

            bool joined = false;

            var original = cut;

            for (int i = 0; i < original.Length; i++)
            {
                char l = original[i];

                // A word is flagged when its code is 'M', or when it is '=' directly after a
                // flagged word. For example, "AM=B" flags false, true, true, false, while "A=M"
                // flags false, false, true.
                if (l == 'M' || (joined && l == '='))
                {
                    joined = true;
                    FlagWord(ref holder, true);
                }
                else
                {
                    joined = false;
                    FlagWord(ref holder, false);
                }

                holder = holder.Next;
            }

            cut = cut.Replace('M', '?');

            // Replacement repeats until no occurrence is left, because one Replace pass can create
            // a new occurrence from the text it inserts.
            while (cut.Contains(StringTable.Lookup(19934)))
            {
                cut = cut.Replace(StringTable.Lookup(19934), StringTable.Lookup(19942));
            }

            rest = rest.Replace(StringTable.Lookup(19516), StringTable.Lookup(19936));
            rest = rest.Replace(StringTable.Lookup(19482), StringTable.Lookup(19939));
            rest = rest.Replace(StringTable.Lookup(19477), StringTable.Lookup(19950));

            // Separators are trimmed from both ends of rest, so a leading '/' left by the split
            // disappears.
            rest = rest.Trim(new char[] { '/' });
        }

        public void BreakDownBuilding(Paragraph address)
        {
            int row = 0;

            m_addressTopBlockStartLine = 0;

            m_addressBottomStartLine = address.Line() + 1;

            while (row <= address.Line())
            {
                Sentence test = address[row];

                if (test == null && row == 0)
                {
                    return;
                }

                row = row + 1;
            }

            FinaliseAddress(address, null, false);
        }

        #endregion Methods
    }
}
