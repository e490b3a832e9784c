using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address
{
    public abstract class Country
    {
        protected internal Countrys m_country;

        #region Member Variables
        protected internal string m_topPattern = null;
        protected internal string m_bottomPattern = null;
        protected internal string m_rolePattern = null;
        protected internal string m_preRolePattern = null;
        protected internal string m_topRule = null;
        protected internal string m_bottomRule = null;
        protected internal string m_roleRule = null;
        protected internal System.Text.StringBuilder m_completeRuleWithLineBreaks = null;
        protected internal int m_addressBottomStartLine;
        protected internal int m_addressTopBlockStartLine;
        /// <summary>
        /// Both statuses start as Found; handlers lower them when a rule is only guessed, partial
        /// or forced.
        /// </summary>
        protected internal TopRuleStatuses m_topRuleStatus = TopRuleStatuses.Found;
        protected internal BottomRuleStatuses m_bottomRuleStatus = BottomRuleStatuses.Found;
        protected internal List<string> m_formattedAddress;

        /// <summary>
        /// Most members read this paragraph without a null check, so it must be set before
        /// formatting or element lookups.
        /// </summary>
        protected Paragraph m_baseAddress;
        #endregion //Member Variables

        #region Enums

        /// <summary>
        /// The Statuses Of The Bottom Rule
        /// </summary>
        public enum BottomRuleStatuses : int
        {
            Found = 0,
            Guessed = 1,
            Quick = 2,
            Forced = 3,
            PAF = 4,
        }

        /// <summary>
        /// The Supported Countries
        /// </summary>
        public enum Countrys : int
        {
            Unknown = -1,
            UK = 1,
            France = 2,
            Canada = 3,
        }

        /// <summary>
        /// The Statuses Of The Top Rule
        /// </summary>
        public enum TopRuleStatuses : int
        {
            Found = 0,
            Partial = 1,
            NotFound = 2,
            Quick = 3,
            Forced = 4,
            PAF = 5,
        }
        #endregion //Enums

        #region Properties

        /// <summary>
        /// Gets the Top Pattern If The Address Has One
        /// </summary>
        public string TopPattern => m_topPattern;

        /// <summary>
        /// Gets the Bottom Pattern If The Address Has One
        /// </summary>
        public string BottomPattern => m_bottomPattern;

        /// <summary>
        /// Gets the Full Pattern Or Maybe the Role Pattern
        /// </summary>
        public string Pattern => m_topPattern + m_bottomPattern;

        /// <summary>
        /// Gets the Rule For The Top Line
        /// </summary>
        public string TopRule => m_topRule;

        /// <summary>
        /// Gets the Rule For The Bottom Line
        /// </summary>
        public string BottomRule => m_bottomRule;

        /// <summary>
        /// Gets the Pattern If Role Info Exists
        /// </summary>
        public string RolePattern => m_rolePattern;

        /// <summary>
        /// Gets the Pattern For The Pre Role Stuff
        /// </summary>
        public string PreRolePattern => m_preRolePattern;

        /// <summary>
        /// Gets the RoleRule 
        /// </summary>
        public string RoleRule => m_roleRule;

        /// <summary>
        /// Gets the Complete Rule With Line Breaks
        /// </summary>
        public string CompleteRule => m_completeRuleWithLineBreaks?.ToString();

        /// <summary>
        /// Gets The First Line Of The Address Bottom (0 Indexed)
        /// </summary>
        public int AddressBottomStartLine => m_addressBottomStartLine;

        /// <summary>
        /// Gets the TopRuleStatuses
        /// </summary>
        public TopRuleStatuses TopRuleStatus => m_topRuleStatus;

        /// <summary>
        /// Gets the BottomRuleStatuses
        /// </summary>
        public BottomRuleStatuses BottomRuleStatus => m_bottomRuleStatus;

        /// <summary>
        /// Gets the Pretty Text Of The Address, No More, No Less
        /// </summary>
        public List<string> FormattedAddress => m_formattedAddress;

        /// <summary>
        /// Gets the Name of the Country e.g. UK, Canada or France
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the Base Paragraph For The Address
        /// </summary>
        public Paragraph BaseAddress => m_baseAddress;

        /// <summary>
        /// Gets the Type Of The Correct Country
        /// </summary>
        public Countrys CountryType => m_country;

        /// <summary>
        /// Gets the Countries Selection Reason
        /// </summary>
        public Paragraph.CountrySelectionTier CountrySelectionReason => m_baseAddress != null ? m_baseAddress.GetCountrySelectionReason() : Paragraph.CountrySelectionTier.Undefined;

        /// <summary>
        /// Gets/Sets The Styling
        /// </summary>
        public virtual Styling Style { get; set; }
        #endregion //Properties

        /// <summary>
        /// Checks For Existing Credentials On the Paragraph
        /// </summary>
        /// <param name="Level">Credential Level To Look For</param>
        /// <param name="Paragrapgh">The Paragraph To Check</param>
        /// <returns>Whether Credential Exists or Not</returns>
        public abstract bool HasCredentials(int Level, Paragraph Paragrapgh);

        public bool MeetsCredentialLevel(int level, Paragraph paragraph) => HasCredentials(level, paragraph);

        public string EnglishName => Name;

        /// <summary>
        /// The plain match of a country that has no rules of its own.
        /// </summary>
        protected void FindSimpleFrance_MAX(Paragraph address, string forcedRule, bool assumeClean) => FindDBMatches(address, forcedRule, assumeClean);

        /// <summary>
        /// Finds The Dictionary Matches For The Address
        /// </summary>
        /// <param name="address">The Address To Process</param>
        public abstract void FindDBMatches(Paragraph address);

        /// <summary>
        /// Finds The Dictionary Matches For The Address Using A Forced Rule
        /// </summary>
        /// <param name="address">The Address To Process</param>
        /// <param name="forcedRule">The Rule To Force</param>
        public abstract void FindDBMatches(Paragraph address, string forcedRule);

        /// <summary>
        /// Finds The Dictionary Matches For The Address Using A Forced Rule
        /// </summary>
        /// <param name="address">The Address To Process</param>
        /// <param name="forcedRule">The Rule To Force</param>
        /// <param name="assumeClean">Whether The Address Is Assumed Clean</param>
        public abstract void FindDBMatches(Paragraph address, string forcedRule, bool assumeClean);

        /// <summary>
        /// Gets The Top Pattern For The Address
        /// </summary>
        /// <param name="address">The Address</param>
        /// <returns>The Top Pattern</returns>
        public abstract string GetTopPattern(Paragraph address);

        /// <summary>
        /// Gets The Bottom Pattern For The Address
        /// </summary>
        /// <param name="address">The Address</param>
        /// <returns>The Bottom Pattern</returns>
        public abstract string GetBottomPattern(Paragraph address);

        /// <summary>
        /// Marks The Following Words Sharing The Same Match With '='
        /// </summary>
        /// <param name="thisWord">The Current Word, Moved To The Last Word Sharing The Match</param>
        /// <param name="useType">The Index Of The Match</param>
        internal static void ApplyWordEqualsMark(ref Word thisWord, int useType)
        {
            // Walks forward while the next word shares the very same dictionary entry (reference
            // equality, not equal content). Each word passed is marked '=' and the caller's word
            // ends on the last word of the run. The starting word keeps its own code. A null entry
            // at useType stops the walk at once.
            while (thisWord.DictionaryContents[useType] != null
                && thisWord.Next != null
                && ReferenceEquals(thisWord.DictionaryContents[useType], thisWord.Next.DictionaryContents[useType]))
            {
                thisWord = thisWord.Next;
                if (thisWord != null)
                {
                    thisWord.PatternTypeCode = '=';
                }
            }
        }

        /// <summary>
        /// Turns The Current Address Into Pretty Text if Possible
        /// </summary>
        /// <param name="style">The Style To Apply</param>
        /// <returns>The Address In Pretty Text</returns>
        public virtual List<string> TheAddreess(Styling style)
        {
            // Built once from the base paragraph and cached. Later calls return the same list
            // whatever style is passed. m_baseAddress must be set by then.
            if (m_formattedAddress == null)
            {
                m_formattedAddress = new List<string>(m_baseAddress.GetCompletePartString().Count);
                foreach (Sentence thisSentence in m_baseAddress.GetCompletePartString())
                {
                    m_formattedAddress.Add(thisSentence.ToString());
                }
            }
            return m_formattedAddress;
        }

        /// <summary>
        /// Gets The Readable Extention Of The Address Line
        /// </summary>
        /// <param name="subElement">The Subelements Number</param>
        /// <param name="style">The Styling For The Address</param>
        /// <returns>Either Null Or String</returns>
        public virtual string GetElementData(int subElement, Styling style) { return BaseAddress.GetCompletePartString().Count > subElement ? BaseAddress.GetCompletePartString()[subElement].Extent : null; }

        /// <summary>
        /// Gets The Rule Portion For The Word List
        /// </summary>
        /// <param name="sentence">The Sentence Holding The Word</param>
        /// <param name="thisWord">The Word</param>
        /// <param name="dictionary">The Dictionary</param>
        /// <returns>Length Of The Rule Part</returns>
        protected internal int FindEndings(Sentence sentence, Word thisWord, ResourceDictionary dictionary)
        {
            int addLengh = 0;
            // Words no longer than the shortest key cannot hold an ending, so they return 0 with
            // no lookup.
            bool tooShort = thisWord.Length <= dictionary.MinKeyLength;
            if (tooShort)
            {
                return addLengh;
            }

            // Dictionary types above 1 are shifted down by the sentence's line formatting, so the
            // same dictionary maps to a per-format slot. For example, type 5 on a line with
            // formatting 2 reads slot 3. Types 0 and 1 are used as they are.
            DictionaryType type = (int)dictionary.DictionaryType > 1 ? dictionary.DictionaryType - sentence.GetLineFormatting : dictionary.DictionaryType;
            bool hasDict = thisWord.DictionaryContents[(int)type] != null;
            if (hasDict)
            {
                // A word that already has an entry for this slot returns 1. That is a flag, not
                // the length of an ending.
                return 1;
            }

            // The longest key tried is kept below the word's own length, so only true endings are
            // searched. For example, an 8-letter word with MaxKeyLength 10 starts at 7, and with
            // MaxKeyLength 5 it starts at 5. The loop then shrinks by one each pass down to
            // MinKeyLength, so the first hit is the longest ending.
            int maxChars = dictionary.MaxKeyLength >= thisWord.Length ? thisWord.Length - 1 : dictionary.MaxKeyLength;
            while (maxChars >= dictionary.MinKeyLength)
            {
                DictionaryDBItem match = null;

                int length = sentence.GetMatch(thisWord, dictionary, ref match, null, FindEndingsPreprocess, maxChars, true);
                bool matched = length > 0;

                // A match as long as the whole word is skipped, because only a shorter trailing
                // part counts as an ending.
                if (matched && thisWord.Length != match.Key.Length)
                {
                    sentence.ApplyDictionaryEntry(thisWord, dictionary.DictionaryType, match, length);
                    addLengh = length;
                    break;
                }

                maxChars--;
            }

            return addLengh;
        }

        /// <summary>
        /// Used To PreProcess Rule Rule Words Before Storage
        /// </summary>
        /// <param name="a">Calling Sentence</param>
        /// <param name="b">The Char Length Requirement</param>
        /// <returns>An Updated PreProcessed String</returns>
        private string FindEndingsPreprocess(string a, int b) { return a.Length <= b ? a : a.Substring(a.Length - b); }

        /// <summary>
        /// Adds A Match To a StringBuilder
        /// </summary>
        /// <param name="thisWord">The Current Word</param>
        /// <param name="pattern">The String Builder To Process</param>
        /// <param name="type">The Type of Dictionary To Use</param>
        /// <returns>Whether a Match was Found or Not</returns>
        protected internal bool AddWordStatusToSB(ref Word thisWord, ref System.Text.StringBuilder pattern, DictionaryType type) { return Country.AddWordStatusToSB(ref thisWord, ref pattern, type, false); }

        /// <summary>
        /// Adds A Match To a StringBuilder
        /// </summary>
        /// <param name="thisWord">The Current Word</param>
        /// <param name="pattern">The String Builder To Process</param>
        /// <param name="type">The Type of Dictionary To Use</param>
        /// <param name="testRun">Whether The Word Is Left Unchanged</param>
        /// <returns>Whether a Match was Found or Not</returns>
        protected internal static bool AddWordStatusToSB(ref Word thisWord, ref System.Text.StringBuilder pattern, DictionaryType type, bool testRun)
        {
            char newChar = ' ';
            // Unlike FindEndings, the line formatting is subtracted for every dictionary type
            // here. The result must stay a valid index into matches and DictionaryContents.
            int useType = (int)type - thisWord.BaseTag.GetLineFormatting;
            DictionaryDBItemMatch match = thisWord.matches[useType];
            // A match counts only when the word's extent covers exactly the key length. Partial or
            // longer extents return false and append nothing.
            bool matched = match != null && thisWord.extent == match.KeyLength;
            if (!matched)
            {
                return false;
            }
            if (type != DictionaryType.UKTokenClashDictionary)
            {
                newChar = thisWord.DictionaryContents[useType].SpecificInformation.addressToken;
            }
            else
            {
                // The token-clash dictionary stores several tokens; the first one is taken as the
                // word's code.
                newChar = ((CountrySpecificInfomationItem)thisWord.DictionaryContents[useType].SpecificInformation).AddressTokens[0];
            }
            pattern.Append(newChar);
            // With testRun the word's own code is left as it was. The token is still appended, and
            // the following words sharing the entry are still marked '=' and stepped over.
            if (!testRun)
            {
                thisWord.PatternTypeCode = newChar;
            }

            ApplyWordEqualsMark(ref thisWord, useType);
            return true;
        }

        /// <summary>
        /// Sets The Match Status On A Word
        /// </summary>
        /// <param name="thisWord">The Current Word</param>
        /// <param name="type">The Type of Dictionary To Use</param>
        /// <returns>Whether a Match was Found or Not</returns>
        public static bool AddWordStatus(ref Word thisWord, DictionaryType type)
        {
            char newChar = ' ';
            int useType = (int)type - thisWord.BaseTag.GetLineFormatting;
            DictionaryDBItemMatch match = thisWord.matches[useType];
            bool matched = match != null && thisWord.extent == match.KeyLength;
            if (!matched)
            {
                // Unmatched words are marked '?' so later pattern walks can group runs of unknown
                // words.
                thisWord.PatternTypeCode = '?';
                return false;
            }
            if (type != DictionaryType.UKTokenClashDictionary)
            {
                newChar = thisWord.DictionaryContents[useType].SpecificInformation.addressToken;
            }
            else
            {
                newChar = ((CountrySpecificInfomationItem)thisWord.DictionaryContents[useType].SpecificInformation).AddressTokens[0];
            }

            // Must be set before ApplyWordEqualsMark moves thisWord on, or the code would land on
            // the last word of the run instead of the first.
            thisWord.PatternTypeCode = newChar;
            ApplyWordEqualsMark(ref thisWord, useType);
            return true;
        }

        /// <summary>
        /// Adds A Line To the FormattedAddress String List
        /// </summary>
        /// <param name="str">The Line To Add</param>
        protected void AddLineToFormattedAddress(string str) { AddLineToFormattedAddress(new StringBuilder(str), true); }

        /// <summary>
        /// Adds A Line To the FormattedAddress String List
        /// </summary>
        /// <param name="thisLine">The Line To Add</param>
        protected void AddLineToFormattedAddress(StringBuilder thisLine) { AddLineToFormattedAddress(thisLine, false); }

        /// <summary>
        /// Adds A Line To the FormattedAddress String List
        /// </summary>
        /// <param name="thisLine">The Line To Add</param>
        /// <param name="forceNewline">Whether The Line Must Not Be Joined To The Next</param>
        protected void AddLineToFormattedAddress(StringBuilder thisLine, bool forceNewline)
        {
            // Trims the characters held in the string table entry from both ends before the length
            // test, so a line of only those characters is dropped.
            StringBuilderExtensions.Trim(ref thisLine, StringTable.Lookup(25804));
            if (thisLine.Length > 0)
            {
                // While fewer than three lines are stored, a line with no space is held back. A
                // space is appended and the builder is not cleared, so the next text joins it on
                // one line. forceNewline turns this off.
                if (m_formattedAddress.Count < 3
                    && thisLine.ToString().IndexOf(' ') < 0
                    && !forceNewline)
                {
                    thisLine.Append(' ');
                }
                else
                {
                    // Lines made only of punctuation are not stored, but the builder is still
                    // cleared below.
                    string s = thisLine.ToString().TrimStart(Resources.PunctuationsSet);
                    if (s.Length > 0)
                    {
                        m_formattedAddress.Add(thisLine.ToString());
                    }
                    // Clears the caller's builder so it can be reused for the next line.
                    thisLine.Remove(0, thisLine.Length);
                }
            }
        }

        /// <summary>
        /// Goes To The Last Word In A Pattern Set
        /// </summary>
        /// <param name="thisWord">The Start</param>
        /// <param name="clear">Whether To Mark The Passed Words With '?'</param>
        protected void GoToLastInPatternSet(ref Word thisWord, bool clear = false)
        {
            // Advances over continuation words ('=') and over runs of unknown words ('?' followed
            // by '?'). The walk stops on the last word of the set, never stepping past the end of
            // the sentence.
            while (thisWord != null
                && thisWord.Next != null
                && (thisWord.Next.Symbol == '=' || (thisWord.Symbol == '?' && thisWord.Next.Symbol == '?')))
            {
                if (clear)
                {
                    thisWord.PatternTypeCode = '?';
                }
                thisWord = thisWord.Next;
            }

            // The loop marks only the words it leaves. This marks the word it stops on, so with
            // clear every word in the set ends as '?', including a lone word.
            if (clear && thisWord != null)
            {
                thisWord.PatternTypeCode = '?';
            }
        }

        /// <summary>
        /// Goes To The Last Word In The Set
        /// </summary>
        /// <param name="thisWord">The Start</param>
        /// <param name="lastWordAllocatedByRule">The Last One Allocated By A Rule</param>
        protected void GoToLastInPatternSet(ref Word thisWord, Word lastWordAllocatedByRule)
        {
            // Same walk as the other overload, but each word passed is recorded as a child of
            // lastWordAllocatedByRule. The starting word is not added. lastWordAllocatedByRule
            // must not be null once at least one step is taken.
            while (thisWord != null
                && thisWord.Next != null
                && (thisWord.Next.Symbol == '=' || (thisWord.Symbol == '?' && thisWord.Next.Symbol == '?')))
            {
                thisWord = thisWord.Next;
                // ChildWords is created only when the first child is added, so it stays null for
                // sets of one word.
                if (lastWordAllocatedByRule.ChildWords == null)
                {
                    lastWordAllocatedByRule.ChildWords = new List<Word>();
                }
                lastWordAllocatedByRule.ChildWords.Add(thisWord);
            }
        }

        /// <summary>
        /// Gets The Next Word With Respect To Skipping Multiple New Lines And The Completeness Rule
        /// </summary>
        /// <param name="thisWord">The Current Word</param>
        /// <param name="skipDuplicateLines">Whether to check for lines to skip</param>
        /// <returns>The Next Word, if Any, otherwise Null</returns>
        protected Word GetNextWord(Word thisWord, bool skipDuplicateLines = true)
        {
            if (thisWord == null)
            {
                return null;
            }
            if (thisWord.Next != null)
            {
                return thisWord.Next;
            }

            Sentence nextSentence = (Sentence)thisWord.BaseTag.Next;
            if (nextSentence == null)
            {
                return null;
            }
            // Crossing into the next sentence records a line break as '/' in the complete rule. A
            // second '/' is never added in a row, and none is added while the rule is empty.
            // m_completeRuleWithLineBreaks must already exist here.
            if (m_completeRuleWithLineBreaks.Length > 0 && m_completeRuleWithLineBreaks[m_completeRuleWithLineBreaks.Length - 1] != '/')
            {
                m_completeRuleWithLineBreaks.Append('/');
            }

            Word next = (Word)nextSentence.FirstWord;
            // A sentence whose first word is '"' is skipped, together with any directly following
            // sentences that also start with '"'.
            if (next != null && next.Symbol == '"')
            {
                return SkipALine(next, true);
            }
            return next;
        }

        /// <summary>
        /// Removes Word Entries Not Relating To The Address
        /// </summary>
        /// <param name="thisWord">The Current Word</param>
        /// <param name="skipAllMarkedAsDuplicate">Whether To Skip ALL Lines Marked As Dupes</param>
        /// <returns>The Next Word or Null</returns>
        protected Word SkipALine(Word thisWord, bool skipAllMarkedAsDuplicate = false)
        {
            if (thisWord == null)
                return null;

            Sentence thisSentence = null;
            if (skipAllMarkedAsDuplicate)
            {
                thisSentence = thisWord.BaseTag;
                // Starts at the word's own sentence, not the next one. It skips every consecutive
                // sentence led by '"' and returns null if they run to the end.
                while (thisSentence != null && ((Word)thisSentence.FirstWord).Symbol == '"')
                {
                    thisSentence = (Sentence)thisSentence.Next;
                }
            }
            else
            {
                // Without the skip-all flag, exactly one line is skipped, whatever the next line
                // starts with.
                thisSentence = (Sentence)thisWord.BaseTag.Next;
                if (thisSentence == null)
                {
                    return null;
                }
            }
            return thisSentence != null ? (Word)thisSentence.FirstWord : null;
        }
    }
}
