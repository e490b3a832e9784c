/*
 * Splits the sentences of an address paragraph into a leading block and a bottom block by
 * dictionary lookups, then applies a matching rule through ProcessRoleApply. With a forced rule,
 * each word is tagged straight from one rule character per word. Otherwise the method builds a
 * code string for the leading lines and looks it up whole or line by line to fix where the top
 * block ends. It then builds a second code string for the remaining lines and tries it as an exact
 * or generalized database key. When that quick lookup fails, it scans upward for the line where
 * the bottom block starts, falls back to a tail search or a midpoint split, and runs dictionary
 * lookups on every word on either side of that boundary. The stages pass results through shared
 * fields such as m_addressTopBlockStartLine, m_addressBottomStartLine, m_roleRule and
 * m_rolePattern, so the top stage has to run before the bottom stage.
 */
namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using SydaVan.Core.Burst;
    using SydaVan.Core.Burst.Base;
    using SydaVan.Core.Burst.Resources;

    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        /// <summary>
        /// An empty or whitespace forcedRule selects the database search path. A non-empty one must
        /// hold at least one character for every word of every sentence, because each word consumes
        /// the next character and indexing past the end throws. assumeClean skips both the
        /// pre-filter passes and the duplicate-line and hazard pass.
        /// </summary>
        public override void FindDBMatches(Paragraph address, string forcedRule, bool assumeClean = false)
        {
            // Resets per-call state. The value -1 in m_addressBottomStartLine means "not found"
            // and is tested later before the fallbacks. A top block start of 0 means the bottom
            // stages scan from the first sentence unless the top lookup moves it.
            this.m_baseAddress = address;
            this.ResetParserPart(address);
            this.m_addressBottomStartLine = -1;
            this.m_addressTopBlockStartLine = 0;

            if (!assumeClean)
            {
                address.PreFilterWords();
                address.PreMeasureSentences();
                address.PreMarkupTags();
            }

            //
            // Corner cases that are not caught within rules
            //
            if (!assumeClean)
            {
                // previous holds only the text of the sentence just before, so only back-to-back
                // repeats are caught and a repeat of an earlier, non-adjacent line is not.
                String previous = "";

                foreach (Sentence sentence in address)
                {
                    // A sentence whose text equals the one right before it gets '"' as the pattern
                    // code of its first word.
                    if (previous != null && sentence.BasicSentenceText.Equals(previous))
                    {
                        if (sentence.FirstWord != null)
                        {
                            ((Word)sentence[0]).PatternTypeCode = '"';
                        }
                    }

                    previous = sentence.BasicSentenceText;

                    foreach (Word word in sentence)
                    {
                        // Every word whose text does not begin with 'X' adds its Hazards lookup
                        // result to the Hazards collection, one entry per word, whether or not the
                        // lookup found anything.
                        if (word != null && word.WordText != null && word.WordText[0] != 'X')
                        {
                            this.Hazards.Add(word.FindInDictionary(DictionaryType.Hazards));
                        }
                    }
                }
            }

            // wordPos counts sentences visited in the top scan and is reused to count scanned rows
            // in the bottom scan. zipLine is the tryMatch length at the end of the last line that
            // raised eStage, and zipLineLevel is that line's index, with -1 meaning none.
            int wordPos = 0;
            int zipLine = 0;
            int zipLineLevel = -1;
            bool eStage = false;
            // topRangeCount is the sentence count taken once here. It lifts the position gates
            // when the address has fewer than three lines and selects single-line handling when it
            // is 1.
            int topRangeCount = address.SentenceCount();
            int rulePos = 0;

            // Run forced rule here
            if (!forcedRule.TrimEx().Equals(""))
            {
                // The rule string is stored as the top rule and the top pattern is cleared, then
                // each word is tagged from the rule character at rulePos. rulePos runs across all
                // sentences without resetting, so sentences of 3 and 2 words use characters 0-2
                // and then 3-4.
                this.m_topRule = forcedRule;
                this.m_topPattern = "";

                foreach (Sentence sentence in address)
                {
                    Word searchWord = (Word)sentence.FirstWord;
                    while (searchWord != null)
                    {
                        // '-' and 'H' both use the numeric-format dictionary, and '1' and '2' both
                        // use the room dictionary. Each case looks the word up and then passes it
                        // by reference to ApplyDictionary, which may replace the cursor before the
                        // step to Next.
                        switch (forcedRule[rulePos++])
                        {
                            case '-':
                                searchWord.FindInDictionary(DictionaryType.UKNumericFormats);
                                ApplyDictionary(ref searchWord, DictionaryType.UKNumericFormats);
                                break;
                            case 'F':
                                searchWord.FindInDictionary(DictionaryType.UKFlatInfomation);
                                ApplyDictionary(ref searchWord, DictionaryType.UKFlatInfomation);
                                break;
                            case '1':
                            case '2':
                                searchWord.FindInDictionary(DictionaryType.UKRoomInformation);
                                ApplyDictionary(ref searchWord, DictionaryType.UKRoomInformation);
                                break;
                            case 'H':
                                searchWord.FindInDictionary(DictionaryType.UKNumericFormats);
                                ApplyDictionary(ref searchWord, DictionaryType.UKNumericFormats);
                                break;
                            case 'T':
                                searchWord.FindInDictionary(DictionaryType.UKTFareKnownDictionary);
                                ApplyDictionary(ref searchWord, DictionaryType.UKTFareKnownDictionary);
                                break;
                            case 't':
                                searchWord.FindInDictionary(DictionaryType.UKTFareRightDictionary);
                                ApplyDictionary(ref searchWord, DictionaryType.UKTFareRightDictionary);
                                break;
                            case 'M':
                                searchWord.FindInDictionary(DictionaryType.UKTown);
                                ApplyDictionary(ref searchWord, DictionaryType.UKTown);
                                break;
                            case 'Z':
                                searchWord.FindInDictionary(DictionaryType.UKZIPFormatsDictionary);
                                ApplyDictionary(ref searchWord, DictionaryType.UKZIPFormatsDictionary);
                                break;
                            default:
                                // Any other character tries the left-fare dictionary and marks the
                                // word '?' when it has no match there.
                                if (searchWord.FindInDictionary(DictionaryType.UKTFareLeftDictionary).Count > 0)
                                {
                                    ApplyDictionary(ref searchWord, DictionaryType.UKTFareLeftDictionary);
                                }
                                else
                                {
                                    searchWord.PatternTypeCode = '?';
                                }

                                break;
                        }

                        searchWord = (Word)searchWord.Next;
                    }
                }

                // The whole forced rule is applied with false as the last argument, whatever the
                // number of sentences.
                this.ProcessRoleApply(address, forcedRule, false);
            }
            else
            {
                // The top scan builds one code string for the leading lines: AppendPattern adds a
                // word's codes, unmatched words add '?', and '/' closes each line. For example, a
                // line of two unmatched words followed by a line of one unmatched word gives
                // "?/?/".
                StringBuilder tryMatch = new StringBuilder(20);

                // Find TOP Range
                foreach (Sentence sentence in address)
                {
                    Word startOfLineWord = (Word)sentence.FirstWord;
                    // numberSeen is reset for each sentence, so two numeric tokens have to fall on
                    // the same line to mark it as part of the top block.
                    bool numberSeen = false;
                    if (startOfLineWord.WordType != '"')
                    {
                        // eStage is cleared only for lines that are scanned, so a skipped '"' line
                        // keeps the previous line's value when the check after the loop runs.
                        eStage = false;
                        for (Word checkWord = startOfLineWord; checkWord != null; checkWord = (Word)checkWord.Next)
                        {
                            // This lookup chain has empty bodies and stops at the first dictionary
                            // that matches, so later dictionaries are not consulted for that word
                            // here. The append chain that follows runs its own tests in its own
                            // order.
                            if (checkWord.FindInDictionary(DictionaryType.UKCompanyKnown).Count > 0)
                            {
                            }
                            else if (checkWord.FindInDictionary(DictionaryType.UKJobTitleDictionary).Count > 0)
                            {
                            }
                            else if (checkWord.FindInDictionary(DictionaryType.UKCompanyInfomation).Count > 0)
                            {
                            }
                            else if (checkWord.FindInDictionary(DictionaryType.UKDepartmentInfomation).Count > 0)
                            {
                            }
                            else if (checkWord.FindInDictionary(DictionaryType.UKBuildingInfomation).Count > 0)
                            {
                            }
                            else if (checkWord.FindInDictionary(DictionaryType.UKTFareRightDictionary).Count > 0)
                            {
                            }
                            else if (checkWord.FindInDictionary(DictionaryType.UKNumericFormats).Count > 0)
                            {
                            }
                            else if (this.FindMultiWordMatches(sentence, checkWord, UKRules.CompanyDictionary) > 0)
                            {
                            }

                            // AppendPattern takes both the word and the builder by reference, so
                            // it can extend tryMatch and move checkWord past the words it
                            // consumed, and the for loop steps on from wherever it leaves
                            // checkWord. Company, job title, company information, department and
                            // company-ending matches mark the line as top block, while building
                            // and right-fare matches add codes without doing so.
                            if (this.AppendPattern(ref checkWord, ref tryMatch, DictionaryType.UKCompanyKnown))
                            {
                                eStage = true;
                            }
                            else if (this.AppendPattern(ref checkWord, ref tryMatch, DictionaryType.UKJobTitleDictionary))
                            {
                                eStage = true;
                            }
                            else if (this.AppendPattern(ref checkWord, ref tryMatch, DictionaryType.UKCompanyInfomation))
                            {
                                eStage = true;
                            }
                            else if (this.AppendPattern(ref checkWord, ref tryMatch, DictionaryType.UKDepartmentInfomation))
                            {
                                eStage = true;
                            }
                            else if (this.AppendPattern(ref checkWord, ref tryMatch, DictionaryType.UKBuildingInfomation))
                            {
                            }
                            else if (this.AppendPattern(ref checkWord, ref tryMatch, DictionaryType.UKTFareRightDictionary))
                            {
                            }
                            else if (this.AppendPattern(ref checkWord, ref tryMatch, DictionaryType.UKNumericFormats))
                            {
                                // Only numeric matches whose WordType is '@' count. The first one
                                // on a line sets numberSeen, and a second one on the same line
                                // sets eStage.
                                if (checkWord.WordType == '@')
                                {
                                    if (numberSeen)
                                    {
                                        eStage = true;
                                    }

                                    numberSeen = true;
                                }
                            }
                            else if (this.AppendPattern(ref checkWord, ref tryMatch, DictionaryType.UKCompanyEndingDictionary))
                            {
                                eStage = true;
                            }
                            else
                            {
                                // Consecutive unmatched words collapse into one '?', so three
                                // unknown words in a row add a single '?'.
                                if (tryMatch.Length == 0 || tryMatch[tryMatch.Length - 1] != '?')
                                {
                                    tryMatch.Append('?');
                                }

                                checkWord.PatternTypeCode = '?';
                            }
                        }
                    }

                    // The scan stops once wordPos reaches the count minus two, after that line's
                    // words are coded but before eStage is checked or '/' appended. With five
                    // sentences, only the lines at wordPos 0-2 can set zipLine; the fourth line is
                    // coded but ends the loop, and the fifth is never visited.
                    if (wordPos >= (address.SentenceCount() - 2))
                    {
                        break;
                    }

                    if (eStage)
                    {
                        // zipLine is taken before this line's '/' is appended, so truncating to it
                        // keeps every line up to and including this one, without its closing
                        // slash.
                        zipLine = tryMatch.Length;
                        zipLineLevel = wordPos;
                    }

                    tryMatch.Append('/');
                    wordPos++;
                }

                // The full pattern is kept here before it is truncated.
                m_preRolePattern = tryMatch.ToString();

                // Cuts the pattern back to the last top-block line. When no line raised eStage,
                // zipLine is still 0 and the pattern becomes empty, which takes the else branch
                // and leaves the top block start at 0.
                tryMatch.Remove(zipLine, tryMatch.Length - zipLine);

                if (tryMatch.Length > 0)
                {
                    StringBuilder tryMatch2 = new StringBuilder(20);
                    StringBuilder intent2 = new StringBuilder(20);
                    int line_log = -1;
                    Utils.TrimEnd(ref tryMatch, '/');

                    // The whole truncated top pattern is tried first as one database key. line_log
                    // starts at -1 and becomes the index of the last line covered, found by
                    // counting the '/' separators in the key: a key with two slashes covers three
                    // lines and gives line_log 2.
                    string pattern = PayloadLoader.GetString(55358) + tryMatch;
                    if (GetDatabase().TryGetValue(pattern, out DBKeyValuePair DBItem))
                    {
                        UKRuleItem roleRuleItem = (UKRuleItem)DBItem.DBItem;
                        line_log += pattern.Count(c => c == '/') + 1;

                        // The rule and its matched pattern are each followed by the same separator
                        // string, which is stripped from the joined rule at the end.
                        tryMatch2.Append(roleRuleItem.Rule + PayloadLoader.GetString(55344));
                        intent2.Append(tryMatch + PayloadLoader.GetString(55344));
                    }
                    else
                    {
                        // The fallback matches one line at a time from the first and stops at the
                        // first line with no key, so only an unbroken leading run counts. With
                        // three line patterns where the first two match, line_log becomes 1 and
                        // the top block start line becomes 2.
                        string[] tokens1 = tryMatch.ToString().Split('/');
                        foreach (string token in tokens1)
                        {
                            pattern = PayloadLoader.GetString(55358) + token;

                            if (GetDatabase().TryGetValue(pattern, out DBKeyValuePair DBItem4))
                            {
                                UKRuleItem roleRuleItem3 = (UKRuleItem)DBItem4.DBItem;
                                line_log++;
                                tryMatch2.Append(roleRuleItem3.Rule + PayloadLoader.GetString(55344));
                                intent2.Append(token + PayloadLoader.GetString(55344));
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    // zipLineLevel now holds the last matched line rather than the last eStage
                    // line. When no key matches it is -1, so the final word pass starts at row 0.
                    zipLineLevel = line_log;

                    m_addressTopBlockStartLine = zipLineLevel + 1;
                    // m_roleRule joins the matched rules with the separator removed. m_rolePattern
                    // uses the matched patterns, or the truncated top pattern when nothing
                    // matched.
                    m_roleRule = tryMatch2.ToString().Replace(PayloadLoader.GetString(55344), "");
                    string intent = intent2.ToString();
                    m_rolePattern = (!intent.TrimEx().Equals("")) ? intent : tryMatch.ToString();
                }
                else
                {
                    zipLineLevel = -1;
                }

                if (topRangeCount > 1)
                {
                    // Runs only for addresses of more than one sentence, marking words that match
                    // the to-mail dictionary, with the top block start passed alongside the fixed
                    // values 2 and 5.
                    address.MarkupWords(w => (w.FindInDictionary(DictionaryType.ToMailDictionary).Count > 0), 2, m_addressTopBlockStartLine, 5);
                }

                // The bottom scan builds a second code string for the lines from the top block
                // start to the end, using the same '?' and '/' rules as the top scan.
                StringBuilder tryMatch3 = new StringBuilder(20);

                // Find BOTTOM Range
                wordPos = 0;
                // wordPos counts only rows that are scanned here, so a skipped '"' row does not
                // advance the position gates.
                for (int row = m_addressTopBlockStartLine; row < topRangeCount; row++)
                {
                    Sentence thisSentence = (Sentence)address[row];
                    Word startOfLineWord = (Word)thisSentence.FirstWord;
                    if (startOfLineWord.WordType != '"')
                    {
                        int checkCount = 0;
                        for (Word checkWord = startOfLineWord; checkWord != null; checkWord = (Word)checkWord.Next, checkCount++)
                        {
                            // The position gates depend on wordPos. PO box is tested only on the
                            // first scanned row; flat and building on the first two; industrial,
                            // numeric and both fare dictionaries on the first three. Town and
                            // postcode apply after the first row, county after the second and
                            // country after the third, and fewer than three sentences lifts these
                            // later-row gates. checkCount > 0 keeps right-fare matches off a
                            // line's first word.
                            if ((wordPos > 0 || topRangeCount < 3) && checkWord.FindInDictionary(DictionaryType.UKTown).Count > 0)
                            {
                            }
                            else if (wordPos < 1 && checkWord.FindInDictionary(DictionaryType.UKPOBoxDictionary).Count > 0)
                            {
                            }
                            else if (wordPos < 3 && checkWord.FindInDictionary(DictionaryType.UKIndustrialDictionary).Count > 0)
                            {
                            }
                            else if (wordPos < 2 && checkWord.FindInDictionary(DictionaryType.UKBuildingInfomation).Count > 0)
                            {
                            }
                            else if ((wordPos > 1 || topRangeCount < 3) && checkWord.FindInDictionary(DictionaryType.UKCountyInfomation).Count > 0)
                            {
                            }
                            else if (checkCount > 0 && wordPos < 3 && checkWord.FindInDictionary(DictionaryType.UKTFareRightDictionary).Count > 0)
                            {
                            }
                            else if (wordPos < 2 && checkWord.FindInDictionary(DictionaryType.UKFlatInfomation).Count > 0)
                            {
                            }
                            else if ((wordPos > 0 || topRangeCount < 3) && checkWord.FindInDictionary(DictionaryType.UKZIPFormatsDictionary).Count > 0)
                            {
                            }
                            else if (wordPos < 3 && checkWord.FindInDictionary(DictionaryType.UKNumericFormats).Count > 0)
                            {
                            }
                            else if (wordPos < 3 && checkWord.FindInDictionary(DictionaryType.UKTFareLeftDictionary).Count > 0)
                            {
                            }
                            else if ((wordPos > 2 || topRangeCount < 3) && checkWord.FindInDictionary(DictionaryType.Country).Count > 0)
                            {
                            }

                            // The append chain tests right-fare first and adds a postcode-token
                            // case that the lookup chain lacks, so a word can be coded from a
                            // different dictionary than the one the lookup chain stopped at.
                            if (checkCount > 0 && wordPos < 3 && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKTFareRightDictionary))
                            {
                            }
                            else if ((wordPos > 0 || topRangeCount < 3) && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKTown))
                            {
                            }
                            else if (wordPos < 1 && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKPOBoxDictionary))
                            {
                            }
                            else if ((wordPos > 1 || topRangeCount < 3) && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKCountyInfomation))
                            {
                            }
                            else if (wordPos < 3 && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKIndustrialDictionary))
                            {
                            }
                            else if (wordPos < 2 && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKBuildingInfomation))
                            {
                            }
                            else if (wordPos < 2 && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKFlatInfomation))
                            {
                            }
                            else if ((wordPos > 0 || topRangeCount < 3) && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKZIPFormatsDictionary))
                            {
                            }
                            else if ((wordPos > 0 || topRangeCount < 3) && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKZIPTokensDictionary))
                            {
                            }
                            else if (wordPos < 3 && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKNumericFormats))
                            {
                            }
                            else if (wordPos < 3 && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.UKTFareLeftDictionary))
                            {
                            }
                            else if ((wordPos > 2 || topRangeCount < 3) && this.AppendPattern(ref checkWord, ref tryMatch3, DictionaryType.Country))
                            {
                            }
                            else
                            {
                                if (tryMatch3.Length == 0 || tryMatch3[tryMatch3.Length - 1] != '?')
                                {
                                    tryMatch3.Append('?');
                                }

                                checkWord.PatternTypeCode = '?';
                            }
                        }

                        tryMatch3.Append('/');
                        wordPos++;
                    }
                }

                Utils.TrimEnd(ref tryMatch3, '/');
                // The bottom pattern, without its trailing '/', is tried as a database key under
                // its own prefix, first exactly and then in the form GeneralizePattern returns.
                string quickPattern = PayloadLoader.GetString(55307) + tryMatch3.ToString();
                bool quickFound = false;

                if (GetDatabase().ContainsKey(quickPattern))
                {
                    quickFound = true;
                }
                else
                {
                    quickPattern = this.GeneralizePattern(quickPattern);
                    if (GetDatabase().ContainsKey(quickPattern))
                    {
                        quickFound = true;
                    }
                }

                if (quickFound)
                {
                    // On a hit, both statuses become Quick, which skips the boundary search below.
                    // The top rule from the first stage is joined to the bottom rule and applied
                    // in one call.
                    UKRuleItem roleRuleItem2 = (UKRuleItem)GetDatabase()[quickPattern].DBItem;

                    m_bottomRuleStatus = SydaVan.Core.Burst.Address.Country.BottomRuleStatuses.Quick;
                    m_topRuleStatus = SydaVan.Core.Burst.Address.Country.TopRuleStatuses.Quick;

                    m_topPattern = tryMatch3.ToString();

                    this.ProcessRoleApply(address, m_roleRule + roleRuleItem2.Rule, false);
                }
            }

            // The boundary search runs when no quick match set the Quick status and no forced rule
            // was given. It fixes m_addressBottomStartLine and then looks up every word on either
            // side of it.
            if (m_bottomRuleStatus != SydaVan.Core.Burst.Address.Country.BottomRuleStatuses.Quick && forcedRule.TrimEx().Equals(""))
            {
                // nameLine, headerLine and continueLine record rows whose first word matched the
                // name, header and continuation dictionaries, and bottomHits counts tail and town
                // hits. skipLookup, when set while handling one row, suppresses the first-word
                // lookups of the row above.
                int nameLine = -1;
                int headerLine = -1;
                int continueLine = -1;
                int bottomHits = 0;
                bool splitFound = false;
                bool skipLookup = false;
                Sentence bottomSentence = (Sentence)address.BottomMostSentence();

                // Walks upward from the last sentence while the row is below the top block start
                // and no split has been found; the second clause lets a one-sentence address test
                // row 0. With a last index of 5 and a top block start of 2, rows 5, 4 and 3 are
                // examined.
                for (int row = address.LastSentenceIndex(); !splitFound && (row > m_addressTopBlockStartLine || (address.LastSentenceIndex() == 0 && row >= m_addressTopBlockStartLine)); row--)
                {
                    if (address[row] == null)
                        break;

                    Word startOfLineWord = (Word)address[row].FirstWord;
                    bottomSentence = (Sentence)address[row];

                    if (startOfLineWord.WordType != '"')
                    {
                        bottomSentence.MeasureSentence();
                        startOfLineWord.MeasureWord();
                        // tailCount is the number of tail-dictionary matches for the first word,
                        // and it is also used as the word offset checked next.
                        int tailCount = startOfLineWord.FindInDictionary(DictionaryType.UKPrefTownorTail1).Count;

                        if (!skipLookup)
                        {
                            if (tailCount > 0)
                            {
                                bool rightFare = false;
                                // If a word exists at offset tailCount from the first word, the
                                // right-fare test uses the first word itself; otherwise it uses
                                // the second word.
                                if (startOfLineWord.GetWordAt(tailCount) != null)
                                {
                                    rightFare = startOfLineWord.FindInDictionary(DictionaryType.UKTFareRightDictionary).Count > 0;
                                }
                                else if (startOfLineWord.Next != null)
                                {
                                    rightFare = ((Word)startOfLineWord.Next).FindInDictionary(DictionaryType.UKTFareRightDictionary).Count > 0;
                                }

                                // A tail line with a right-fare word is accepted as the bottom
                                // start only when there is no earlier hit, while other tail lines
                                // are always accepted. Because rows go upward, each acceptance
                                // moves the start higher.
                                if ((rightFare && bottomHits == 0) || !rightFare)
                                {
                                    m_addressBottomStartLine = row;
                                    bottomHits++;
                                }
                            }
                            else if (startOfLineWord.FindInDictionary(DictionaryType.UKXPref301Name).Count > 0)
                            {
                                // The name, header, continuation, filter and mapping cases all
                                // move the bottom start to this row. Only the first three record
                                // the row, and none of them adds to bottomHits.
                                m_addressBottomStartLine = row;
                                nameLine = row;
                            }
                            else if (startOfLineWord.FindInDictionary(DictionaryType.UKCareColumnHeader).Count > 0)
                            {
                                m_addressBottomStartLine = row;
                                headerLine = row;
                            }
                            else if (startOfLineWord.FindInDictionary(DictionaryType.UKContinueChars).Count > 0)
                            {
                                m_addressBottomStartLine = row;
                                continueLine = row;
                            }
                            else if (startOfLineWord.FindInDictionary(DictionaryType.DPS_Filter).Count > 0)
                            {
                                m_addressBottomStartLine = row;
                            }
                            else if (startOfLineWord.FindInDictionary(DictionaryType.Mapping).Count > 0)
                            {
                                m_addressBottomStartLine = row;
                            }
                            else if (startOfLineWord.Previous == null && startOfLineWord.Next == null && this.FindMultiWordMatches(bottomSentence, startOfLineWord, UKRules.TownDictionary) > 0)
                            {
                                // A line made of a single word that matches the town dictionary by
                                // multi-word match becomes the bottom start and counts as a hit.
                                m_addressBottomStartLine = row;
                                bottomHits++;
                            }
                        }

                        // Town checks run on rows other than the one just chosen as bottom start.
                        // Row 0 is checked only in a one-sentence address, and then even if it was
                        // just chosen.
                        if ((row != m_addressBottomStartLine && row > 0) || (row == 0 && address.LastSentenceIndex() == 0))
                        {
                            // townCount comes from the first word's single-word town match, or
                            // failing that from a multi-word match. When it is 0, the word loop
                            // below does nothing.
                            int townCount = ((Word)bottomSentence.FirstWord).FindInDictionary(DictionaryType.UKTown).Count;
                            if (townCount == 0)
                            {
                                townCount = this.FindMultiWordMatches(bottomSentence, (Word)bottomSentence.FirstWord, UKRules.TownDictionary);
                            }

                            foreach (Word word in bottomSentence)
                            {
                                if (townCount > 0)
                                {
                                    // Each word's uppercased lookup text is a key into the
                                    // town-finder database. Two town types make this row the
                                    // bottom start and count a hit, while a third sets skipLookup.
                                    // Because skipLookup is reset for every word, the value left
                                    // after the loop comes from the last word only.
                                    string townKey = word.GetLookupText(this).ToUpper();
                                    skipLookup = false;

                                    if (GetTownFinderDatabase().TryGetValue(townKey, out DBKeyValuePair townEntry))
                                    {
                                        UKTownFinderItem townItem = (UKTownFinderItem)townEntry.DBItem;
                                        string townType = townItem.TownType;

                                        if (townType == PayloadLoader.GetString(55300))
                                        {
                                            m_addressBottomStartLine = row;
                                            bottomHits++;
                                        }
                                        else if (townType == PayloadLoader.GetString(55302))
                                        {
                                            m_addressBottomStartLine = row;
                                            bottomHits++;
                                        }
                                        else if (townType == PayloadLoader.GetString(55317))
                                        {
                                            skipLookup = true;
                                        }
                                    }
                                }
                            }

                            // When nothing has hit yet and the sentence reports itself as a bottom
                            // block start, the bottom block begins on the next row, or on this row
                            // when it is the last, and the upward walk ends.
                            if (bottomHits == 0 && bottomSentence.IsBottomBlockStart(this))
                            {
                                skipLookup = true;
                                m_addressBottomStartLine = row + 1 > address.LastSentenceIndex() ? row : row + 1;
                                splitFound = true;
                            }
                        }
                    }
                }

                bool tailFound = false;
                // The second pass runs when no bottom start was set or no strong signal was found.
                // The first line from the bottom whose first word matches the tail, continuation
                // or header dictionary becomes the bottom start. The inner loop only repeats that
                // first-word test, so a match breaks on its first iteration.
                if (m_addressBottomStartLine == -1 || (bottomHits == 0 && nameLine == -1 && headerLine == -1 && continueLine == -1 && !splitFound))
                {

                    for (int row = address.LastSentenceIndex(); row >= m_addressTopBlockStartLine && !tailFound; row--)
                    {
                        if (address[row] == null)
                            break;

                        Word startOfLineWord = (Word)address[row].FirstWord;
                        Sentence lineSentence = (Sentence)address[row];

                        if (startOfLineWord.WordType != '"')
                        {
                            foreach (Word checkWord in lineSentence)
                            {
                                if (startOfLineWord.FindInDictionary(DictionaryType.UKPrefTownorTail1).Count > 0 || startOfLineWord.FindInDictionary(DictionaryType.UKContinueChars).Count > 0 || startOfLineWord.FindInDictionary(DictionaryType.UKCareColumnHeader).Count > 0)
                                {
                                    m_addressBottomStartLine = row;
                                    tailFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Split Differently
                if (!tailFound && (m_addressBottomStartLine == -1 || (bottomHits == 0 && nameLine == -1 && headerLine == -1 && continueLine == -1 && !splitFound)))
                {
                    // The last resort splits at the midpoint, rounded half up. A last index of 4
                    // gives 2.5 and a start of 3, a last index of 3 gives 2.0 and a start of 2,
                    // and a last index of 1 or less gives a start of 1.
                    double hitCount = (address.LastSentenceIndex() + 1) / 2.0;

                    if (address.LastSentenceIndex() > 1)
                    {
                        m_addressBottomStartLine = (int)(hitCount + 0.5);
                    }
                    else
                    {
                        m_addressBottomStartLine = 1;
                    }
                }

                // The word pass starts one row after the last matched top-block line, or at row 0
                // when none matched.
                wordPos = zipLineLevel + 1;

                for (int row = wordPos; row <= address.LastSentenceIndex(); row++)
                {
                    Sentence lineSentence = (Sentence)address[row];

                    if (lineSentence == null)
                        break;

                    Word startOfLineWord = (Word)lineSentence.FirstWord;
                    if (startOfLineWord.WordType != '"')
                    {
                        int checkCount = 0;

                        foreach (Word checkWord in lineSentence)
                        {
                            bool descriptor = false;

                            // Words above the bottom start, or every word when there is no start
                            // or only a single sentence, try the top-block dictionaries first.
                            // descriptor stays true on the first match, and the chain stops there.
                            if (row < m_addressBottomStartLine || m_addressBottomStartLine == -1 || topRangeCount == 1)
                            {
                                descriptor = true;

                                if (checkWord.FindInDictionary(DictionaryType.Mapping_CountryMatch).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKPOBoxDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKBuildingInfomation).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKXPref308Street).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKCompanyInfomation).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKDepartmentInfomation).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKStreetSuffixDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKFlatInfomation).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKCounty).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKPrefWitnessAndTitle).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKRoomInformation).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKIndustrialDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKPrefTFare1_1TownDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKJobTitleDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKTitleDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKTFareKnownDictionary).Count > 0)
                                {
                                }
                                else if (checkCount > 0 && checkWord.FindInDictionary(DictionaryType.UKTFareRightDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKStreetSuffixDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKTFareLeftDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKSuffixDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKPrefTFareLeft1PersonAndSlash).Count > 0)
                                {
                                }
                                else if (this.FindMultiWordMatches(lineSentence, checkWord, UKRules.TopBlockDictionary) > 0)
                                {
                                }
                                else
                                {
                                    // A word that matches none of them falls through to the
                                    // bottom-block chain below, so a word in the top area can
                                    // still get a bottom-block lookup.
                                    descriptor = false;
                                }
                            }

                            if (!descriptor)
                            {
                                if (checkWord.FindInDictionary(DictionaryType.Mapping_CountryMatch).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKPrefWitnessStatement1).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKCountyInfomation).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKFloorDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKSuffixDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKPrefLeftTFare_1).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKTFareKnownDictionary).Count > 0)
                                {
                                }
                                else if (checkCount > 0 && checkWord.FindInDictionary(DictionaryType.UKTFareRightDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKZIPTokensDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKPostTownDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.UKZIPFormatsDictionary).Count > 0)
                                {
                                }
                                else if (checkWord.FindInDictionary(DictionaryType.Country).Count > 0)
                                {
                                }
                                else if (this.FindMultiWordMatches(lineSentence, checkWord, UKRules.BottomBlockDictionary) > 0)
                                {
                                }
                                //
                                // Final treatment
                                //
                                else if (row < this.ZipCodeLine || this.ZipCodeLine == -1)
                                {
                                    checkWord.FindInDictionary(DictionaryType.UKNumericFormats);
                                }
                                else if (row >= this.ZipCodeLine)
                                {
                                    checkWord.FindInDictionary(DictionaryType.UKPrefA120);
                                }
                            }

                            // checkCount is advanced after each word, so the right-fare tests skip
                            // only the first word of a line.
                            checkCount++;
                        }
                    }
                }

                // Applies the rule with the forced rule string, which is empty on this path, and
                // flags single-sentence addresses through the last argument.
                this.ProcessRoleApply(address, forcedRule, topRangeCount == 1);
            }
        }
    }
}
