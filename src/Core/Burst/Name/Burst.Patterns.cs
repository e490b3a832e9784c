/*
 * Turns a parsed sentence and a pattern string into name parts, picks a title, and renders output
 * patterns whose %-codes are filled from those parts. ApplyTemplateCodes gets a pattern (passed in
 * or taken from the sentence's rule) and calls ApplyWordRules to group continuation words. It then
 * walks the words one pattern character at a time, sorting them into Titles, Forenames, Surnames,
 * Affixes and the per-person arrays. ChooseTitle appends one TitleInformationItem to titleItems
 * per call, and RenderPattern reads it back through PersonIndex. RenderPattern switches
 * PersonIndex while it expands codes and restores it before returning.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
    public partial class Burst
    {
        /// <summary>
        /// Work through the title elements and take the lowest ranking title information that was found.
        /// If none was found, derive it from the gender.
        /// Titles implied by the affixes are preferred where they rank lower.
        /// </summary>
        private void ChooseTitle()
        {
            // Holds the best candidate so far; "best" means the smallest Value by ordinal
            // comparison, so of Values "B" and "A" the one with "A" wins.
            TitleInformationItem tiiFound = null;

            foreach (Element element in Titles)
            {
                // Elements without a Tag are skipped; any non-null Tag must be a TitleItem or the
                // cast throws.
                if (element.Tag != null)
                {
                    TitleInformationItem information = ((TitleItem)element.Tag).Information;
                    // Entries flagged NotFound never become candidates, even when they rank
                    // lowest.
                    if (information != null && !information.NotFound
                        && (tiiFound == null || string.CompareOrdinal(information.Value, tiiFound.Value) < 0))
                    {
                        tiiFound = information;
                    }
                }
            }

            // The gender fallback applies only when no title element qualified; for any gender
            // other than male or female the candidate stays null at this point.
            if (tiiFound == null)
            {
                if (Gender == GenderStatus.Male)
                {
                    tiiFound = Resources.titleInformation;
                }
                else if (Gender == GenderStatus.Female)
                {
                    tiiFound = Resources.alternateTitleInformation;
                }
            }

            // Affix-implied titles are compared against whatever was chosen above, including the
            // gender fallback, and replace it only when their Value ranks lower.
            foreach (Element element in Affixes)
            {
                if (element.Tag != null)
                {
                    AffixItem ai = (AffixItem)element.Tag;
                    TitleInformationItem titleInformation = null;
                    if (ai != null)
                    {
                        bool titleItemExists = false;
                        TitleItem ti = null;
                        // Male people look up the affix's MTitle and female people its FTitle;
                        // other gender states get no affix title.
                        switch (Gender)
                        {
                            case GenderStatus.Male:

                                //Now if there is a existing title for the male that has been found then prefer that.
                                titleItemExists = ResourceDictionaryLookup.ExactDictionaryItemExists(DictionaryType.Title, ai.MTitle);
                                // The exact-existence check comes first so GetItem is only called
                                // for a key known to be in the Title dictionary.
                                if (titleItemExists)
                                {
                                    ti = (TitleItem)ResourceDictionaryLookup.GetItem(DictionaryType.Title, ai.MTitle).DBItem;
                                }
                                if (ti != null && ti.Information != null)
                                {
                                    titleInformation = ti.Information;
                                }
                                break;
                            case GenderStatus.Female:
                                //Similarly we always prefer existing titles matching the names
                                titleItemExists = ResourceDictionaryLookup.ExactDictionaryItemExists(DictionaryType.Title, ai.FTitle);
                                if (titleItemExists)
                                {
                                    ti = (TitleItem)ResourceDictionaryLookup.GetItem(DictionaryType.Title, ai.FTitle).DBItem;
                                }
                                if (ti != null && ti.Information != null)
                                {
                                    titleInformation = ti.Information;
                                }
                                break;
                        }
                    }

                    if (titleInformation != null && (tiiFound == null || string.CompareOrdinal(titleInformation.Value, tiiFound.Value) < 0))
                    {
                        tiiFound = titleInformation;
                    }
                }
            }
            // A null is appended when nothing was found, so the list still gains one entry per
            // call; RenderPattern reads titleItems by PersonIndex, so the entries line up with
            // people only if this runs once per person, in order.
            titleItems.Add(tiiFound);
        }

        #region Private Supplementary Methods


        /// <summary>
        /// Returns null for a null or empty pattern, and, unless Force is set, also when the
        /// current person's gender is a contradiction.
        /// </summary>
        private string RenderPattern(string pattern, Styling patternStyling, bool Force)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return null;
            }

            if (!Force)
            {
                if (GenderStatuses[PersonIndex] == Burst.GenderStatus.Contradiction)
                {
                    return null;
                }
            }

            TitleInformationItem fmt = null;
            // A missing entry for this person, such as an index past the end of titleItems, leaves
            // fmt null instead of failing; a %T code then empties the output.
            try
            {
                fmt = titleItems[PersonIndex];
            }
            catch 
            {
                //We don't care if it's not there...
            }
            // PersonIndex is changed by digit-suffixed codes below and restored from this copy
            // just before returning.
            int p = PersonIndex;
            // In uppercase styling the whole pattern is uppercased before any codes are read,
            // which also uppercases the code letters themselves.
            System.Text.StringBuilder sb = new System.Text.StringBuilder((patternStyling.Casing == Burst.Cases.Uppercase) ? pattern.ToUpper() : pattern, pattern.Length * 3);
            string seg = sb.ToString();
            // Each pass handles the first remaining '%'; the loop ends when no '%' is left, which
            // also happens once the builder has been emptied.
            int fp1 = seg.IndexOf('%');
            while (fp1 >= 0)
            {
                // A code is "%X", or "%Xn" when the character after the letter is not a space;
                // that character must then be a digit, since int.Parse is applied to it.
                string code3 = sb.ToString().Substring(fp1, 2);
                if (sb.Length - 1 >= fp1 + 2 && !(sb[fp1 + 2] == ' '))
                {
                    code3 = sb.ToString().Substring(fp1, 3);
                    // For example, "%F2" makes person 2 current for this and every later code
                    // until another digit appears; fmt was read before the loop, so %T keeps the
                    // original person's title.
                    PersonIndex = int.Parse(sb[fp1 + 2].ToString());
                }
                // Replace swaps every occurrence of the code text, so repeated identical codes are
                // all filled in the same pass.
                switch (sb[fp1 + 1])
                {
                    case 'T':
                        // With no title for this person, the whole output is dropped.
                        if (fmt == null)
                        {
                            sb.Remove(0, sb.Length);
                            break;
                        }
                        // A bracketed SalTitle has the form "Default [AFFIX=Text]". For "Dr
                        // [PHD=Doctor]" the output is "Doctor" when some affix's uppercased text
                        // equals "PHD", and "Dr" otherwise.
                        if (fmt.SalTitle.Contains("["))
                        {
                            string[] array9 = fmt.SalTitle.Split('[');
                            // Anything other than exactly one '[' split, or later exactly one '='
                            // split, makes the title specification unusable and throws.
                            if (array9.Length != 2)
                            {
                                throw new Exception("Corrupt title specification in title '" + fmt.ToString() + "'");
                            }

                            string dDefault2 = ((patternStyling.Casing == Burst.Cases.Uppercase) ? array9[0].Trim().ToUpper() : array9[0].Trim());
                            string sItemSet2 = array9[1].Replace("]", "").Trim();
                            array9 = sItemSet2.Split('=');
                            if (array9.Length != 2)
                            {
                                throw new Exception("Corrupt title specification in title '" + fmt.ToString() + "'");
                            }

                            // The affix side is compared against uppercased affix text but is not
                            // uppercased itself, so it matches only when written in upper case in
                            // the specification.
                            string pattern2 = array9[0].Trim();
                            string dTest2 = ((patternStyling.Casing == Burst.Cases.Uppercase) ? array9[1].Trim().ToUpper() : array9[1].Trim());
                            bool bMatched = false;
                            int q = 0;
                            while (!bMatched && q < Affixes.Count)
                            {
                                if (Affixes[q++].ToString().ToUpper() == pattern2)
                                {
                                    bMatched = true;
                                }
                            }

                            if (bMatched)
                            {
                                sb.Replace(code3, dTest2);
                            }
                            else
                            {
                                sb.Replace(code3, dDefault2);
                            }

                            break;
                        }

                        sb.Replace(code3, (patternStyling.Casing == Burst.Cases.Uppercase) ? fmt.SalTitle.ToUpper() : fmt.SalTitle);
                        break;
                    case 'F':
                        {

                            // %F needs a result longer than one character; a single character,
                            // empty or null result clears the entire output.
                            string scdWTFString = Fabricate(patternStyling, PersonIndex, null);
                            if (scdWTFString != null && scdWTFString.Length > 1)
                            {
                                sb.Replace(code3, scdWTFString);
                            }
                            else
                            {
                                sb.Remove(0, sb.Length);
                            }
                        }
                        break;
                    case 'S':
                        {
                            // %S, like %K below, accepts any non-empty result and clears the whole
                            // output otherwise.
                            string mcdWTFString = Forename(patternStyling, PersonIndex, null);
                            if (mcdWTFString != null && mcdWTFString.Length > 0)
                            {
                                sb.Replace(code3, mcdWTFString);
                            }
                            else
                            {
                                sb.Remove(0, sb.Length);
                            }
                        }
                        break;
                    case 'K':
                        {
                            string gcdWTFString = Fabricate(patternStyling);
                            if (gcdWTFString != null && gcdWTFString.Length > 0)
                            {
                                sb.Replace(code3, gcdWTFString);
                            }
                            else
                            {
                                sb.Remove(0, sb.Length);
                            }
                        }
                        break;
                    case 'L':
                        {
                            string sgcdWTFString = FabricateSecondary(patternStyling);
                            if (sgcdWTFString != null && sgcdWTFString.Length > 0)
                            {
                                sb.Replace(code3, sgcdWTFString);
                            }
                            else
                            {
                                // When there is no secondary text, the code letter is rewritten in
                                // place to 'S', so the next pass finds the same '%' and renders
                                // the forename instead.
                                sb[fp1 + 1] = 'S';
                            }
                        }
                        break;
                    case 'G':
                        // %G reads the single Gender value rather than the per-person statuses; an
                        // unknown gender clears the output.
                        switch (Gender)
                        {
                            case Burst.GenderStatus.Male:
                                sb.Replace(code3, (patternStyling.Casing == Burst.Cases.Uppercase) ? Resources.titleInformation.ValueUpperCased : Resources.titleInformation.ValueNaturalCased);
                                break;
                            case Burst.GenderStatus.Female:
                                sb.Replace(code3, (patternStyling.Casing == Burst.Cases.Uppercase) ? Resources.alternateTitleInformation.ValueUpperCased : Resources.alternateTitleInformation.ValueNaturalCased);
                                break;
                            default:
                                sb.Remove(0, sb.Length);
                                break;
                        }
                        break;
                    default:
                        // Any other letter after '%' throws; the message is built from fmt.
                        throw new Exception("Bad code after % in string '" + fmt.ToString() + "': " + fmt.Value);
                }

                seg = sb.ToString();
                fp1 = seg.IndexOf('%');
            }

            // This check runs before PersonIndex is restored, so it looks at the last person
            // selected by a digit code, if there was one.
            if (AndOthers[PersonIndex] != null)
            {
                    sb.Append(' ');
                    sb.Append(StyleStreetData(patternStyling));
            }

            seg = sb.ToString();
            // Restores the index saved before expansion so callers see it unchanged.
            PersonIndex = p;
            return seg;
        }

        /// <summary>
        /// Moves the word reference forward to the last word of a run of continuation words, so the
        /// caller's following step to NextWord lands on the next real word.
        /// </summary>
        private void SkipContinuations(ref Word wCurrent)
        {
            while (wCurrent.NextWord != null && wCurrent.NextWord.PatternType == Word.WordTypes.Continuation)
            {
                Word wNext = wCurrent.NextWord;
                wCurrent = wNext;
            }
        }

        /// <summary>
        /// Advances the same way as SkipContinuations, but records each continuation word passed in
        /// the entry word's RuleMatchSet, creating the list on first use.
        /// </summary>
        private void AddRuleMatch(ref Word TestWord, Word RetainedEntryPoint)
        {
            while (TestWord.NextWord != null && TestWord.NextWord.PatternType == Word.WordTypes.Continuation)
            {
                //We are fixing to the end of this element/word
                TestWord = TestWord.NextWord;
                if (RetainedEntryPoint.RuleMatchSet == null)
                {
                    RetainedEntryPoint.RuleMatchSet = new System.Collections.Generic.List<Word>();
                }
                RetainedEntryPoint.RuleMatchSet.Add(TestWord);
            }
        }

        private void ApplyTemplateCodes(Sentence parsedSentence, string Pattern)
        {
            //To hand onward to other processes throughout the system, we store the sentence
            //object into a local class variable.
            this.sentence = parsedSentence;

            // When hazards are flagged, every word whose Info is set and does not start with 'X'
            // is added to HazardWords.
            if (parsedSentence.Hazards == SydaVan.Core.Burst.Base.Sentence.HazardStatuses.Found)
            {
                foreach (Word foDword in parsedSentence)
                {
                    if (foDword.Info != null && foDword.Info[0] != 'X')
                    {
                        HazardWords.Add(foDword);
                    }
                }
            }

            // A null Pattern means the sentence picks its own rule; with useDictionary,
            // displayPattern is a format string and the rule's pattern fills its {0} slot. If no
            // rule is assigned, Pattern stays null and nothing below runs.
            if (Pattern == null)
            {
                parsedSentence.AssignPattern();
                if (parsedSentence.rule != null)
                {
                    if (parsedSentence.useDictionary)
                    {
                        Pattern = string.Format(parsedSentence.displayPattern, parsedSentence.rule.Pattern);
                    }
                    else
                    {
                        Pattern = parsedSentence.rule.Pattern;
                    }
                }
            }
            else
            {
                // A pattern supplied by the caller resets the sentence's own pattern state instead
                // of assigning a rule.
                parsedSentence.ResetPattern();
            }

            if (Pattern != null && Pattern != "")
            {
                Word wAnalysisEntry = (Word)parsedSentence.HeadWord;
                string sPriorityPattern = Pattern.Trim();
                // Continuation words are grouped under their entry words first; the walk then
                // restarts from the head word.
                ApplyWordRules(parsedSentence, sPriorityPattern);
                wAnalysisEntry = (Word)parsedSentence.HeadWord;
                // Each pattern character consumes one word, with continuation runs skipped so that
                // the whole run counts as a single element.
                for (int k = 0; k < sPriorityPattern.Length; k++)
                {
                    char cType = sPriorityPattern[k];
                    // The non-short-circuit & evaluates both sides; '-' leaves the word's type
                    // untouched, and the character is cast to the word-type enum.
                    if (wAnalysisEntry != null & cType != '-')
                    {
                        wAnalysisEntry.RuleAllocatedType = (Word.WordTypes)cType;
                    }

                    switch (cType)
                    {
                        case 't':
                            // A title with information sets gender and social status, and sets
                            // marital status unless its marital code is a space.
                            if (wAnalysisEntry.TitleItem != null && wAnalysisEntry.TitleItem.Information != null)
                            {
                                SetGender(wAnalysisEntry.TitleItem.Information.Gender);
                                TitleInformationItem information = wAnalysisEntry.TitleItem.Information;
                                SetSocialStatus(information.SocialStatus);
                                if (information.Marital != ' ')
                                {
                                    MaritalStatuses[PersonIndex] = (MaritalStatus)information.Marital;
                                }
                            }
                            Titles.Add(new Element(wAnalysisEntry, DictionaryType.Title));
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'f':
                            // A forename whose first character is an initial letter also
                            // contributes that character, uppercased, as an initial.
                            if (InitialLetters.Contains(wAnalysisEntry.Text[0]))
                            {
                                Initials.Add(new Element(wAnalysisEntry.Text[0].ToString(), wAnalysisEntry.Text.ToUpper()[0].ToString(), -1, null));
                            }
                            if (wAnalysisEntry.ForenameItem != null)
                            {
                                SetGender(wAnalysisEntry.ForenameItem.Gender);
                            }
                            Forenames.Add(new Element(wAnalysisEntry, DictionaryType.Forename));
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'i':
                            // An initials word is stored as a forename, and every initial letter
                            // in its text becomes a separate initial; continuations are not
                            // skipped here.
                            Forenames.Add(new Element(wAnalysisEntry, DictionaryType.Forename));
                            foreach (char initial in wAnalysisEntry.Text)
                            {
                                if (InitialLetters.Contains(initial))
                                {
                                    Initials.Add(new Element(initial.ToString(), initial.ToString().ToUpper(), -1, null));
                                }
                            }
                            break;
                        case 'm':
                        // All five of these codes store the word as a surname.
                        case 'r':
                        case 's':
                        case 'u':
                        case 'w':
                            Surnames.Add(new Element(wAnalysisEntry, DictionaryType.Surname));
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'a':
                            if (wAnalysisEntry.AffixItem != null)
                            {
                                AffixItem ai = wAnalysisEntry.AffixItem;
                                // An affix with only a male title implies male and one with only a
                                // female title implies female; both or neither leave gender
                                // unchanged.
                                if (ai.MTitle.Length > 0 && ai.FTitle.Length == 0)
                                {
                                    SetGender('M');
                                }
                                else if (ai.FTitle.Length > 0 && ai.MTitle.Length == 0)
                                {
                                    SetGender('F');
                                }
                                SetSocialStatus(ai.SocialStatus);
                            }
                            Affixes.Add(new Element(wAnalysisEntry, DictionaryType.Affix));
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'y':
                            CapitalOnly = true;
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'x':
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'z':
                            UseAlternateForm = true;
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'g':
                            Alternates[PersonIndex] = new Element(wAnalysisEntry, DictionaryType.None);
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'l':
                            Territory = new Element(wAnalysisEntry, DictionaryType.Territory);
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'k':
                            Preposition = new Element(wAnalysisEntry, DictionaryType.Preposition);
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case 'o':
                            AndOthers[PersonIndex] = new Element(wAnalysisEntry, DictionaryType.None);
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case '-':
                            SkipContinuations(ref wAnalysisEntry);
                            break;
                        case '/':
                            // '/' closes the current person and moves to the next; the word
                            // pointer then returns to the head word, so each person's part of the
                            // pattern is matched from the start of the sentence.
                            ClearBurst();
                            FinishSentence();
                            FirstPersonIndex++;
                            PersonIndex++;
                            break;
                        // '>' and ',' consume a word without recording it.
                        case '>':
                            break;
                        case ',':
                            break;
                        default:
                            // An unrecognised character throws; the message quotes the rule's
                            // pattern even when the caller supplied the pattern.
                            throw new Exception(string.Concat(new string[] { StringTable.Lookup(25717), cType.ToString(), StringTable.Lookup(25600), parsedSentence.rule.Pattern, StringTable.Lookup(25611) }));
                    }

                    if (cType == '/')
                    {
                        wAnalysisEntry = (Word)parsedSentence.HeadWord;
                    }
                    else
                    {
                        wAnalysisEntry = wAnalysisEntry.NextWord;
                    }
                }
                // Closes the last person, since only '/' closes the ones before it.
                FinishSentence();
            }
        }

        private void ApplyWordRules(Sentence parsedSentence, string pattern)
        {
            char cType;
            Word wTestWord = (Word)parsedSentence.HeadWord;
            // The boss word is the most recent word matched by an ordinary pattern character; '>'
            // entries are attached to it.
            Word wBossWord = wTestWord;

            for (int i = 0; i < pattern.Length; i++)
            {
                cType = pattern[i]; // Look at a matched entry of the pattern

                // As in ApplyTemplateCodes, '-' does not overwrite the word's type, and both sides
                // of & are always evaluated.
                if (wTestWord != null & cType != '-')
                {
                    wTestWord.RuleAllocatedType = (Word.WordTypes)cType;
                }

                switch (cType)
                {
                    case '>':
                        if (wBossWord.RuleMatchSet == null)
                        {
                            wBossWord.RuleMatchSet = new System.Collections.Generic.List<Word>();
                        }
                        // A '>' adds only the current word to the boss's set; continuations after
                        // it are not skipped here.
                        wBossWord.RuleMatchSet.Add(wTestWord);
                        break;

                    case ',':
                        break;

                    case '-':
                        break;

                    case '/':
                        break;

                    default:
                        // Any ordinary character makes the current word the new boss and collects
                        // its continuation run into the boss's RuleMatchSet.
                        wBossWord = wTestWord;
                        AddRuleMatch(ref wTestWord, wBossWord);
                        break;
                }

                if (cType == '/')
                {
                    // After '/' the walk restarts at the head word, but the boss word is kept, so
                    // a leading '>' in the next segment attaches to the previous segment's boss.
                    wTestWord = (Word)parsedSentence.HeadWord;
                }
                else
                {
                    wTestWord = wTestWord.NextWord;
                }
            }
        }

        #endregion
    }
}
