/*
 * Builds the compact pattern strings that summarise a UK address and turns them into rules.
 * GetOneLinePattern labels each word through a fixed chain of dictionaries and caches the result
 * in m_topPattern. GetRule reuses or derives the top and bottom patterns, then looks them up in
 * the rule sets or falls back to partial matching and guessing. The results are stored in
 * m_topRule, m_bottomRule and their status fields. Because these members share the cached patterns
 * and statuses, the order of calls decides what each one sees. SplitPreamble cuts a pattern at a
 * marker and flags organisation words. BreakDownBuilding resets the block start lines and collects
 * unmatched words.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PAFIndexes = SydaVan.Core.PAF.Indexes.SQLLite;

using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    /// <summary>
    /// The class for processing addresses from United Kingdom.
    /// </summary>
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        #region public methods        
        /// <summary>
        /// Get the canonical form of address;
        /// </summary>
        public string GetOneLinePattern(Paragraph address)
        {
            // A paragraph whose base sentence has no words gets an empty pattern, and no state is
            // touched.
            if (address.m_baseSentence.NoOfWords == 0)
                return (string.Empty);
            // Every dictionary lookup below uses non-exact matching.
            bool vExact = false;
            // A PAF status yields null rather than a pattern, so callers must handle null as well
            // as empty.
            if (m_topRuleStatus == SydaVan.Core.Burst.Address.Country.TopRuleStatuses.PAF)
                return null;
            // A Quick status returns the cached pattern as it stands, even if it is empty.
            if (m_topRuleStatus == SydaVan.Core.Burst.Address.Country.TopRuleStatuses.Quick)
                return m_topPattern;
            // The pattern is built only once; later calls return the cached m_topPattern until
            // something clears it.
            if (String.IsNullOrWhiteSpace(m_topPattern))
            {
                System.Text.StringBuilder sb = new StringBuilder(50);
                // For each word of address.
                for (int address_sentenceIndex = 0; address_sentenceIndex < address.CountSentences(); address_sentenceIndex++)
                {
                    // Each sentence is scanned from its first word and becomes one '/'-separated
                    // segment of the pattern.
                    Sentence TheSentence = address[address_sentenceIndex];
                    Word aline = TheSentence.firstWord;

                    // A word starting with '"' ends the scan of this sentence, and the rest of its
                    // words are ignored.
                    while (aline != null && !(aline.FirstChar == '"'))
                    {
                        // The first dictionary that accepts the word wins, so the order of this
                        // chain sets priority. checkDictForTokens gets both the word and the
                        // builder by ref, so a match may append codes and move aline past several
                        // words.
                        bool SomethingFound = true;

                        if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKTokenClashDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKPOBoxDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKCareOf, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKCompassInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKNumericFormats, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKBuildingInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKTFareKnownDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKTFareRightDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKEstateInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKIndustrialDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKInstitutionalDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKTFareLeftDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKDirectionalInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKBlockInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKFlatInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKFloorInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKHouseNumberInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKEstateInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKTFareJoinDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKTown, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKProvinceDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKCountyInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKAreaInfomation, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKZIPFormatsDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKZIPTokensDictionary, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.Country, vExact)) ;
                        else if (checkDictForTokens(ref aline, ref sb, DictionaryType.UKShireEndingsDictionary, vExact)) ;
                        else
                            SomethingFound = false;

                        // Runs of unmatched words collapse into a single '?'. A '?' from an
                        // earlier sentence is followed by '/', so each sentence still gets its own
                        // '?'.
                        if (!SomethingFound)
                        {
                            if (sb.Length == 0 || (sb.Length > 0 && sb[sb.Length - 1] != '?'))
                                sb.Append('?');

                            // The word itself is tagged '?' so later steps know it stayed
                            // unclassified.
                            aline.PatternTypeCode = '?';
                        }

                        // aline may already have been advanced by a dictionary match; this then
                        // moves to the following word, and a null value ends the sentence.
                        aline = aline.nextWord;
                    }

                    // No separator is added when the scan stopped on a quoted word. For example,
                    // two sentences with no dictionary hits give "?/?/", which is trimmed to
                    // "?/?".
                    if (aline == null || aline.FirstChar != '"')
                        sb.Append('/');
                }

                // Remove any trailing "/" from the end of the string.
                if (sb.Length > 0 && sb[sb.Length - 1] == '/')
                    sb.Remove(sb.Length - 1, 1);

                // The result is cached, so a later GetRule call with oneLine false will not
                // rebuild the top pattern.
                m_topPattern = sb.ToString();
            }
            return m_topPattern;
        }

        /// <summary>
        /// Get the rule aspects of address.
        /// </summary>
        public void GetRule(Paragraph address, bool oneLine = false)
        {
            // In one-line mode the single combined pattern is split by GetOneLinePatterns into the
            // top and bottom patterns, overwriting both fields.
            if (oneLine)
            {
                // A null result here (PAF status) or an empty one is passed on to
                // GetOneLinePatterns unchanged.
                string vOneLine = GetOneLinePattern(address);
                GetOneLinePatterns(address, vOneLine, ref m_topPattern, ref m_bottomPattern);
            }
            else
            {
                // Otherwise each pattern is computed only when it has not been cached yet.
                if (String.IsNullOrWhiteSpace(m_topPattern))
                    m_topPattern = GetTopPattern(address);

                if (String.IsNullOrWhiteSpace(m_bottomPattern))
                    m_bottomPattern = GetBottomPattern(address);
            }

            // First try and match the whole thing as a full PAF address.
            m_topRuleStatus = SydaVan.Core.Burst.Address.Country.TopRuleStatuses.NotFound;

            // Try and find an exact match.
            if (m_topPattern.Length > 0 && Sets.UKRuleRelated.Exists(m_topPattern))
            {
                // The rule text is the replaceTypeRuleP of the stored UKRuleItem keyed by the
                // exact top pattern.
                m_topRule = ((UKRuleItem)Sets.UKRuleRelated.GetItem(m_topPattern).DBItem).replaceTypeRuleP;
                m_topRuleStatus = SydaVan.Core.Burst.Address.Country.TopRuleStatuses.Found;
            }

            // Try looking for part matches - and allocate the '>' where possible, prefered method replacing 'x's->(p)arital matches
            if (m_topRule == null || m_topRule.Length == 0)
            {
                // m_topRule is not cleared here, so a rule left from an earlier call stops the
                // partial search from running.
                int vRemaining = 0;
                StringBuilder sb = new StringBuilder(m_topPattern);
                // The extra '/' lets rule search patterns that end with '/' match the last segment
                // too.
                sb.Append('/');
                // sb_remapped keeps the original codes for searching, while sb collects the output
                // rule.
                StringBuilder sb_remapped = new StringBuilder(sb.ToString());


                // Xx/x/x
                for (int c = 0; c < sb.Length - 1; c++)
                {
                    // Every code becomes 'X' except the '/' separators. For example, "ab/c"
                    // becomes "XX/X/".
                    if (sb[c] != '/')
                        sb[c] = 'X';
                }

                // vRemaining counts the characters still unclaimed, including the added '/'.
                vRemaining = sb.Length;
                string remapped = sb_remapped.ToString();

                // Rules are tried in list order, and each one is applied at most once, at its
                // first occurrence.
                foreach (UKRuleItem rule in UK_Style.UKAddressPatMatch)
                {
                    // The search runs on the remapped text, in which areas already claimed are
                    // blank, so one area cannot match twice.
                    int i = remapped.IndexOf(rule.SearchPattern);

                    if (i != -1)
                    {
                        // The matched span in the output is replaced by the rule's replacement
                        // text at the same index.
                        sb.Remove(i, rule.SearchPattern.Length);
                        sb.Insert(i, rule.replaceTypeRuleP);

                        sb_remapped.Remove(i, rule.SearchPattern.Length);
                        // The claimed span is overwritten with spaces of the same length, which
                        // keeps later positions in remapped fixed.
                        sb_remapped.Insert(i, new string(' ', rule.SearchPattern.Length));

                        remapped = sb_remapped.ToString();

                        // For example, with "ab/c/" and a rule searching "ab/", vRemaining goes
                        // from 5 to 2, and remapped becomes "   c/".
                        vRemaining = vRemaining - rule.SearchPattern.Length;
                        m_topRuleStatus = SydaVan.Core.Burst.Address.Country.TopRuleStatuses.Partial;

                        // The search stops early once every character has been claimed.
                        if (vRemaining == 0)
                            break;
                    }
                }

                // These are the rule letters that may appear only once in a top rule.
                HashSet<char> RulesChars = new HashSet<char>("WDVSNCMZ");

                // replace later repeats of each rule character with 'X'
                for (int c = 0; c < sb.Length - 1; c++)
                {
                    // Only the first occurrence of each rule letter is kept, and later copies
                    // become 'X'. The final character is excluded from both loops.
                    if (RulesChars.Contains(sb[c]))
                        for (int d = (c + 1); d < (sb.Length - 1); d++)
                        {
                            if (sb[c] == sb[d])
                                sb[d] = 'X';
                        }
                }

                // Space tag characters left by the replacements are stripped to form the final top
                // rule.
                m_topRule = sb.ToString().Replace(((char)UkTag.Space).ToString(), "");
            }

            // Now the bottom pattern - if PAF found then bottom is already mapped.
            if (!String.IsNullOrWhiteSpace(m_bottomPattern))
            {
                // If we have the bottom rule from dictionary then use this otherwise guess from context.
                if (Sets.UKRuleRelated.Exists("X/" + m_bottomPattern))
                {
                    // A bottom rule from the rule set is keyed by the bottom pattern with "X/" in
                    // front.
                    m_bottomRule = ((UKRuleItem)Sets.UKRuleRelated.GetItem("X/" + m_bottomPattern).DBItem).replaceTypeRuleP;
                    m_bottomRuleStatus = SydaVan.Core.Burst.Address.Country.BottomRuleStatuses.Found;
                }

                else
                {
                    // We do not have an exact match we need to try and guess*, (*not so hard), we need to follow the pattern:
                    // "ZPT/C/S/V/W/D/N/M/U" where we need to fail first back through the town rule.
                    // We might be able to match some subset, for example "S*" - starting at the front of the pattern 
                    StringBuilder sb = new StringBuilder(m_bottomPattern);

                    // The scan runs right to left so that removing a '/' at position c only shifts
                    // characters that have already been handled.
                    for (int c = m_bottomPattern.Length - 1; c >= 0; c--)
                    {
                        switch (m_bottomPattern[c])
                        {
                            // A '*' next to one of the listed letters becomes a '>' marker. When
                            // the letter follows it, the two swap, so the letter comes first. When
                            // the letter precedes it, the '*' itself becomes '>'. For example,
                            // "S*" gives "S>".
                            case '*':
                                if (c < m_bottomPattern.Length - 1 &&
                                    (m_bottomPattern[c + 1] == 'M' || m_bottomPattern[c + 1] == 'm' || m_bottomPattern[c + 1] == 'W' || m_bottomPattern[c + 1] == 'w' || m_bottomPattern[c + 1] == 'S' || m_bottomPattern[c + 1] == 's' ||
                                     m_bottomPattern[c + 1] == 'V' || m_bottomPattern[c + 1] == 'v' || m_bottomPattern[c + 1] == 'C' || m_bottomPattern[c + 1] == 'b'
                                    ))
                                {
                                    sb[c] = m_bottomPattern[c + 1];
                                    sb[c + 1] = '>';
                                }

                                if (c > 0 &&
                                         (m_bottomPattern[c - 1] == 'M' || m_bottomPattern[c - 1] == 'm' || m_bottomPattern[c - 1] == 'W' || m_bottomPattern[c - 1] == 'w' || m_bottomPattern[c - 1] == 'S' || m_bottomPattern[c - 1] == 's' ||
                                          m_bottomPattern[c - 1] == 'V' || m_bottomPattern[c - 1] == 'v' || m_bottomPattern[c - 1] == 'C' || m_bottomPattern[c - 1] == 'b'
                                         ))
                                {
                                    sb[c] = '>';
                                }

                                // A '*' with no listed letter beside it is treated as unknown.
                                if (sb[c] == '*')
                                    sb[c] = 'x';

                                break;

                            case '"':
                            case 'd':
                                // Quote and 'd' codes both become 'u'.
                                sb[c] = 'u';
                                break;

                            case 'C':
                            case 'S':
                            case 'V':
                            case 'W':
                            case 'Z':
                                // Only the last occurrence of these letters survives, because
                                // every earlier identical code is turned into 'x'.
                                for (int c2 = c - 1; c2 >= 0; c2--)
                                    if (m_bottomPattern[c] == m_bottomPattern[c2])   // maps all conscetive identical chars to x
                                        sb[c2] = 'x';
                                break;

                            case 'M':
                                // M codes pass through unchanged.
                                break; // ignore

                            case '/':
                                // Separators are dropped, so the guessed rule has no '/'.
                                sb.Remove(c, 1);
                                break;

                            default:
                                // Any other code, including lowercase letters not handled above,
                                // becomes 'x'.
                                sb[c] = 'x';
                                break;
                        }
                    }

                    // Leading unknowns are upgraded to 'X' until the first other character. For
                    // example, "T/S" becomes "xS" and then "XS".
                    for (int c = 0; c < sb.Length; c++)
                    {
                        if (sb[c] != 'x')
                            break;

                        sb[c] = 'X';
                    }

                    // The status records that this rule was guessed rather than found, and the
                    // rule is stored.
                    m_bottomRuleStatus = SydaVan.Core.Burst.Address.Country.BottomRuleStatuses.Guessed;
                    m_bottomRule = sb.ToString();
                }
            }
        }
        #endregion region

        #region internal & private methods
        /// <summary>
        /// Splits the pattern into the preamble and the remainder and marks the words of the preamble.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="pattern"></param>
        /// <param name="preamble"></param>
        /// <param name="remainder"></param>
        private void SplitPreamble(Paragraph address, string pattern, out string preamble, out string remainder)
        {
            // The split point is the last position of the first marker that is found, tried in a
            // fixed order.
            int vIndex1 = pattern.LastIndexOf(PayloadLoader.GetString(50538));

            if (vIndex1 == -1)
                vIndex1 = pattern.LastIndexOf(PayloadLoader.GetString(50535));

            if (vIndex1 == -1)
            {
                vIndex1 = pattern.LastIndexOf(PayloadLoader.GetString(50554));
                // The third marker counts only if its last position is not before the first
                // position of this other marker. If that marker is absent, mPos is -1 and the
                // third marker is kept.
                int mPos = pattern.IndexOf(PayloadLoader.GetString(50552));
                if (vIndex1 < mPos)
                    vIndex1 = -1;
            }

            if (vIndex1 == -1)
                vIndex1 = pattern.LastIndexOf(PayloadLoader.GetString(50556));

            if (vIndex1 == -1)
                vIndex1 = pattern.LastIndexOf(PayloadLoader.GetString(50558));

            // When no marker is found, the whole pattern is the preamble, the remainder is null
            // and no words are marked.
            if (vIndex1 == -1)
            {
                preamble = pattern;
                remainder = null;
                return;
            }
            else
                preamble = pattern.Substring(0, vIndex1);

            // The remainder starts with the marker itself.
            remainder = pattern.Substring(vIndex1);

            // Preamble characters are paired one to one with words, starting at the first word of
            // the first sentence.
            Word oggie = address[0].firstWord;
            bool vInOrganisation = false;

            for (int t = 0; t < preamble.Length; t++)
            {
                char ch = preamble[t];

                // 'M' starts or continues an organisation, and '=' only extends one already
                // started. Every other code ends it.
                if (ch == 'M' || (vInOrganisation && ch == '='))
                {
                    vInOrganisation = true;
                    // UpdatePreambleWord gets the word by ref and may move it before the step to
                    // the next word below.
                    UpdatePreambleWord(ref oggie, true);
                }
                else
                {
                    vInOrganisation = false;
                    UpdatePreambleWord(ref oggie, false);
                }

                oggie = oggie.nextWord;
            }

            // Organisation codes are hidden as '?' in the returned preamble.
            preamble = preamble.Replace('M', '?');
            // The replacement is repeated until the substring no longer occurs, because one pass
            // can create new occurrences.
            while (preamble.Contains(PayloadLoader.GetString(50544)))
                preamble = preamble.Replace(PayloadLoader.GetString(50544), PayloadLoader.GetString(50550));

            // These markers are treated as regular expressions when they are rewritten in the
            // remainder, and trailing separators are trimmed.
            remainder = Regex.Replace(remainder, PayloadLoader.GetString(50558), PayloadLoader.GetString(50509));
            remainder = Regex.Replace(remainder, PayloadLoader.GetString(50556), PayloadLoader.GetString(50499));
            remainder = Regex.Replace(remainder, PayloadLoader.GetString(50554), PayloadLoader.GetString(50510));
            remainder = remainder.TrimEnd('/');
        }

        public void BreakDownBuilding(Paragraph address)
        {
            // The top block starts at sentence 0, and the bottom block starts right after the base
            // sentence.
            m_addressTopBlockStartLine = 0;
            m_addressBottomStartLine = address.m_baseSentenceIndex + 1;

            // Only a missing first sentence stops the method, and it does so before any unknown
            // words are added.
            for (int s = 0; s <= address.m_baseSentenceIndex; s++)
            {
                Sentence thisSentence = address[s];

                if (thisSentence == null && s == 0)
                    return;
            }

            // reduce the end of the address to those words that we don't define.
            addUnknownWords(address, null, checkNormalised: false);
        }
        #endregion region
    }
}
