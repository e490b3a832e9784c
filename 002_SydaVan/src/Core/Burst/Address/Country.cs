/*
 * Abstract base for country-specific address parsers. A subclass fills the protected internal
 * pattern, rule and status fields from a Paragraph through FindDBMatches and
 * GetTopPattern/GetBottomPattern, and this class exposes them read-only. The helpers here read and
 * write each Word's PatternTypeCode: '=' marks a word that continues the previous word's match,
 * '?' marks an unmatched word, and a line whose first word is '"' is skipped when walking forward.
 * GetNextWord appends '/' to m_completeRuleWithLineBreaks when it crosses to the next sentence, so
 * that builder must exist before any word walk. m_formattedAddress is filled either by the
 * AddLineToFormattedAddress overloads or lazily by TheAddreess.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address
{
  public abstract class Country
  {
    public enum TopRuleStatuses { Found, Partial, NotFound, Quick, Forced, PAF }
    public enum BottomRuleStatuses { Found, Guessed, Quick, Forced, PAF }
    public enum Countrys { Unknown = -1, UK = 1, France = 2, Canada = 3 }

    protected internal string m_topPattern = null;
    protected internal string m_bottomPattern = null;
    protected internal string m_rolePattern = null;
    protected internal string m_preRolePattern = null;
    protected internal string m_topRule = null;
    protected internal string m_bottomRule = null;
    protected internal string m_roleRule = null;
    protected internal Countrys m_country;
    /// <summary>
    /// Receives a '/' from GetNextWord at each line crossing. CompleteRule returns null while this
    /// builder is unset.
    /// </summary>
    protected internal StringBuilder m_completeRuleWithLineBreaks;
    protected internal int m_addressBottomStartLine;
    protected internal int m_addressTopBlockStartLine;
    protected internal TopRuleStatuses m_topRuleStatus;
    protected internal BottomRuleStatuses m_bottomRuleStatus;
    protected internal List<string> m_formattedAddress;
    protected Paragraph m_baseAddress;

    public abstract bool HasCredentials(int Level, Paragraph Paragrapgh);

    public abstract string Name
    {
      get;
    }

    public abstract void FindDBMatches(Paragraph address);

    public abstract void FindDBMatches(Paragraph address, string forcedRule);

    public abstract void FindDBMatches(Paragraph address, string forcedRule, bool assumeClean);

    public abstract string GetTopPattern(Paragraph address);

    public abstract string GetBottomPattern(Paragraph address);

    public string TopPattern
    {
      get { return m_topPattern; }
    }

    public string BottomPattern
    {
      get { return m_bottomPattern; }
    }

    public string Pattern
    {
      // C# string concatenation treats null as empty, so this returns "" rather than null when
      // neither pattern has been set.
      get { return m_topPattern + m_bottomPattern; }
    }

    public string TopRule
    {
      get { return m_topRule; }
    }

    public string BottomRule
    {
      get { return m_bottomRule; }
    }

    public string RolePattern
    {
      get { return m_rolePattern; }
    }

    public string PreRolePattern
    {
      get { return m_preRolePattern; }
    }

    public string RoleRule
    {
      get { return m_roleRule; }
    }

    public string CompleteRule
    {
      get { return m_completeRuleWithLineBreaks == null ? null : m_completeRuleWithLineBreaks.ToString(); }
    }

    public int AddressBottomStartLine
    {
      get
      {
        return m_addressBottomStartLine;
      }
    }

    public TopRuleStatuses TopRuleStatus
    {
      get { return m_topRuleStatus; }
    }

    public BottomRuleStatuses BottomRuleStatus
    {
      get { return m_bottomRuleStatus; }
    }

    public List<string> FormattedAddress
    {
      get { return this.m_formattedAddress; }
    }

    public Paragraph BaseAddress
    {
      get { return m_baseAddress; }
    }

    public Countrys CountryType
    {
      get { return this.m_country; }
    }
    /// <summary>
    /// This property indicates which of the following criteria was matched in selecting the country
    /// 1) Postalcode
    /// 2) Region
    /// 3) Locality
    /// </summary>
    public Paragraph.CountrySelectionTier CountrySelectionReason
    {
      get
      {
        // Falls back to Undefined when no base address has been assigned.
        return this.m_baseAddress == null ? Paragraph.CountrySelectionTier.Undefined : this.m_baseAddress.SelectTier;
      }
    }

    #region THE STYLE FOR AN INSTANCE OF A COUNTRY
    public virtual Styling Style
    {
      get;
      set;
    }
    #endregion

    #region CLEAR ENGLISH/FRENCH
    /// <summary>
    /// Walks forward while the next word holds the very same match object at index, compared by
    /// reference through the object casts rather than by value. Each word stepped onto is marked
    /// '='. Because thisWord is passed by ref, the caller is left on the last word of that run.
    /// </summary>
    internal static void MarkWordCharacter(ref Word thisWord, int index)
    {
      while (thisWord.matchItems[index] != null && Word.Next(thisWord) != null &&
          (object)thisWord.matchItems[index] == (object)Word.Next(thisWord).matchItems[index])
      {
        thisWord = Word.Next(thisWord);
        if (thisWord != null)
          thisWord.PatternTypeCode = '=';
      }
    }
    #endregion

    public virtual string GetElementData(int subElement, Styling style)
    {
      // Returns the text of the sentence at position subElement, or null when the index is past
      // the end.
      return m_baseAddress.SentenceList.Count > subElement ?
        m_baseAddress.SentenceList[subElement].ToString() : null;
    }

    /// <summary>
    /// The complete address as a collection of strings
    /// </summary>
    /// <returns></returns>
    public virtual List<string> TheAddreess(Styling style)
    {
      // Built only once, from the base paragraph's sentences, and only if no subclass has already
      // filled the list. Later calls return that same list. m_baseAddress must be non-null on the
      // first call.
      if (m_formattedAddress == null)
      {
        m_formattedAddress = new List<string>(m_baseAddress.SentenceList.Count);
        foreach (Sentence sentence in this.m_baseAddress.SentenceList)
          m_formattedAddress.Add(sentence.ToString());
      }
      return m_formattedAddress;
    }

    #region SEARCHING SEQUENTIALLY FOR PATTERN ENDINGS
    /// <summary>
    /// Look at the end of our patterns for this country
    /// </summary>
    /// <param name="thisWord"></param>
    /// <returns></returns>
    protected internal int FindEndings(Sentence sentence, Word thisWord, ResourceDictionary dictionary)
    {
      // Returns 1 if the word already has a match for this dictionary. Otherwise it returns
      // GetMatch's result for the longest right-hand ending that matches, and 0 when the word is
      // no longer than MinKeyLength or no ending matches.
      int maxPatternLength = 0;
      bool allNull = thisWord.Length <= dictionary.MinKeyLength;
      if (!allNull)
      {
        // For dictionary type values above 1, the matchItems index is the type minus the
        // sentence's dictionary type. For example, type 5 in a sentence of type 3 gives index 2.
        // Values 0 and 1 are used as they are.
        DictionaryType thisDictionaryType = (int)dictionary.DictionaryType > 1 ?
          (DictionaryType)((int)dictionary.DictionaryType - (int)sentence.DictionaryType) : dictionary.DictionaryType;
        if (thisWord.matchItems[(int)thisDictionaryType] != null)
          return 1;
        //Its a legal word and hasn't got a match for this type, so look for the longest ending we have
        int minLength = dictionary.MinKeyLength;
        // Caps the ending at one character shorter than the word. For example, an 8-letter word
        // with MinKeyLength 3 and MaxKeyLength 10 tries endings of 7 down to 3 letters. With
        // MaxKeyLength 5 it tries 5, 4 and 3.
        int maxLength = dictionary.MaxKeyLength < thisWord.Length ? dictionary.MaxKeyLength : thisWord.Length - 1;

        while (maxLength >= minLength)
        {
          DictionaryDBItem dictionaryItem = null;
          int thisResult;
          if ((thisResult = sentence.GetMatch(thisWord, dictionary, ref dictionaryItem, null, RightSubstring, maxLength, true)) > 0)
          {
            // A match whose key is as long as the whole word does not count as an ending, so the
            // search goes on with a shorter length.
            if (thisWord.Length != dictionaryItem.Key.Length)
            {
              Sentence.ShowDrillDown(sentence, thisWord, dictionary.DictionaryType, dictionaryItem, thisResult);
              maxPatternLength = thisResult;
              return maxPatternLength;
            }
          }
          maxLength--;
        }
      }
      return maxPatternLength;
    }
    #endregion

    #region SET THE STATUS OF A WORD IN THE PATTERN
    /// <summary>
    /// Check to see if the word has a pattern
    /// </summary>
    /// <param name="thisWord"></param>
    /// <returns></returns>
    protected internal bool AddWordStatusToSB(ref Word thisWord, ref System.Text.StringBuilder pattern, DictionaryType type)
    {
      return AddWordStatusToSB(ref thisWord, ref pattern, type, false);
    }

    /// <summary>
    /// Appends the pattern character of the word's active dictionary match.
    /// When 'testRun' is true the word itself is not updated.
    /// </summary>
    /// <param name="thisWord"></param>
    /// <param name="pattern"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    protected internal static bool AddWordStatusToSB(ref Word thisWord, ref StringBuilder pattern, DictionaryType type, bool testRun)
    {
      // The matchItems slot is the offset of the requested type from the dictionary type of the
      // word's parent sentence.
      int index = (int)type - (int)Word.Parent(thisWord).DictionaryType;
      // A match counts only when its where position equals this word's itemIndex, meaning the
      // match is anchored at this word.
      if (thisWord.matchItems[index] == null || thisWord.itemIndex != thisWord.matchItems[index].where)
        return false;
      char word;
      // Token-clash matches take the first of their Codes. Every other dictionary uses the item's
      // addressToken.
      if (type == DictionaryType.UKTokenClashDictionary)
        word = ((CountrySpecificInfomationItem)thisWord.matchItems[index].Data).Codes[0];
      else
        word = CountrySpecificInfomationItem.GetData(thisWord.matchItems[index]).addressToken;
      pattern.Append(word);
      // In a test run the character is still appended and the active dictionary reference is still
      // set. Only PatternTypeCode is left unchanged.
      if (!testRun)
        thisWord.PatternTypeCode = word;
      Word.SetActiveDictionaryReference(ref thisWord, index);
      return true;
    }

    /// <summary>
    /// Same lookup as AddWordStatusToSB without building a pattern. On failure it also marks the
    /// word '?'.
    /// </summary>
    public static bool AddWordStatus(ref Word thisWord, DictionaryType type)
    {
      int index = (int)type - (int)Word.Parent(thisWord).DictionaryType;
      if (thisWord.matchItems[index] == null || thisWord.itemIndex != thisWord.matchItems[index].where)
      {
        thisWord.PatternTypeCode = '?';
        return false;
      }
      char word;
      if (type == DictionaryType.UKTokenClashDictionary)
        word = ((CountrySpecificInfomationItem)thisWord.matchItems[index].Data).Codes[0];
      else
        word = CountrySpecificInfomationItem.GetData(thisWord.matchItems[index]).addressToken;
      thisWord.PatternTypeCode = word;
      Word.SetActiveDictionaryReference(ref thisWord, index);
      return true;
    }

    #endregion

    #region APPEND TO CURRENT ADDRESSES
    protected void AddLineToFormattedAddress(string str)
    {
      // A plain string is always forced onto its own line, so the hyphen joining below never
      // applies to it.
      AddLineToFormattedAddress(new StringBuilder(str), true);
    }

    protected void AddLineToFormattedAddress(StringBuilder thisLine)
    {
      AddLineToFormattedAddress(thisLine, false);
    }

    protected void AddLineToFormattedAddress(StringBuilder thisLine, bool forceNewline)
    {
      // m_formattedAddress must already exist. The trim characters come from resource 55140.
      AddressText.Trim(ref thisLine, PayloadLoader.GetString(55140));
      if (thisLine.Length > 0)
      {
        // While fewer than three lines have been added, a hyphen line that is not forced is kept
        // in the builder with a trailing space. The caller can then continue it. Nothing is added
        // and the builder is not cleared.
        if (m_formattedAddress.Count < 3 && AddressText.IsHyphen(thisLine) && !forceNewline)
        {
          thisLine.Append(' ');
          return;
        }
        // The line is added, punctuation included, only if something remains once occurrences of
        // PunctuationsSet are removed. Either way the builder is emptied for the next line.
        string entry = thisLine.ToString().Replace(Resources.PunctuationsSet, null);
        if (entry.Length > 0)
          m_formattedAddress.Add(thisLine.ToString());
        thisLine.Remove(0, thisLine.Length);
      }
    }
    #endregion

    #region Finding Next and Last Words

    /// <summary>
    /// Advances while the next word is '=' or both the current and next words are '?'. For codes
    /// A,=,=,B, starting at A it stops on the second '='. With clear set, every word passed, and
    /// the one it stops on, is reset to '?'.
    /// </summary>
    protected void GoToLastInPatternSet(ref Word thisWord, bool clear = false)
    {
      while (thisWord != null && Word.Next(thisWord) != null &&
          (Word.Next(thisWord).PatternTypeCode == '=' || (thisWord.PatternTypeCode == '?' && Word.Next(thisWord).PatternTypeCode == '?')))
      {
        if (clear)
          thisWord.PatternTypeCode = '?';
        thisWord = Word.Next(thisWord);
      }
      if (clear && thisWord != null)
        thisWord.PatternTypeCode = '?';
    }

    /// <summary>
    /// Same walk as the overload above, but each word stepped onto is recorded in
    /// lastWordAllocatedByRule.InnerWords, a list created on first use. The starting word itself is
    /// not added.
    /// </summary>
    protected void GoToLastInPatternSet(ref Word thisWord, Word lastWordAllocatedByRule)
    {
      while (thisWord != null && Word.Next(thisWord) != null &&
          (Word.Next(thisWord).PatternTypeCode == '=' || (thisWord.PatternTypeCode == '?' && Word.Next(thisWord).PatternTypeCode == '?')))
      {
        thisWord = Word.Next(thisWord);
        if (lastWordAllocatedByRule.InnerWords == null)
          lastWordAllocatedByRule.InnerWords = new List<Word>();
        lastWordAllocatedByRule.InnerWords.Add(thisWord);
      }
    }

    protected Word GetNextWord(Word thisWord, bool skipDuplicateLines = true)
    {
      if (thisWord == null)
        return null;
      if (Word.Next(thisWord) != null)
        return Word.Next(thisWord);
      if (Sentence.Next(Word.Parent(thisWord)) == null)
        return null;
      // Adds the line-break marker only if the rule is non-empty and does not already end with
      // '/', so crossing several lines never doubles it.
      if ((m_completeRuleWithLineBreaks.Length > 0 && (m_completeRuleWithLineBreaks[(m_completeRuleWithLineBreaks.Length) - 1] != '/')))
        m_completeRuleWithLineBreaks.Append('/');
      Word tmp = (Word)Sentence.First(Sentence.Next(Word.Parent(thisWord)));
      // A next line whose first word is '"' is passed over, along with any further such lines,
      // through SkipALine.
      if (tmp != null && tmp.PatternTypeCode == '"')
        return SkipALine(tmp, true);
      else
        return tmp;
    }

    /// <summary>
    /// When skipping duplicates, the search starts at the word's own sentence and returns the first
    /// word of the first line whose first word is not '"'. It returns null if none remains.
    /// Otherwise it returns the first word of the following sentence, or null at the end.
    /// </summary>
    protected Word SkipALine(Word thisWord, bool skipAllMarkedAsDuplicate = false)
    {
      if (thisWord == null)
        return null;
      Sentence globalLastPossibleDuplicate = null;
      if (skipAllMarkedAsDuplicate)
      {
        globalLastPossibleDuplicate = Word.Parent(thisWord);
        while (globalLastPossibleDuplicate != null && ((Word)Sentence.First(globalLastPossibleDuplicate)).PatternTypeCode == '"')
          globalLastPossibleDuplicate = (Sentence)Sentence.Next(globalLastPossibleDuplicate);
      }
      else
      {
        globalLastPossibleDuplicate = (Sentence)Sentence.Next(Word.Parent(thisWord));
        if (globalLastPossibleDuplicate == null)
          return null;
      }
      return globalLastPossibleDuplicate != null ? (Word)Sentence.First(globalLastPossibleDuplicate) : null;
    }
    #endregion

    #region Substring without exception
    /// <summary>
    /// Returns the last length characters, or the whole text when it is not longer. Used by
    /// FindEndings as the substring function for GetMatch.
    /// </summary>
    private string RightSubstring(string text, int length)
    {
      return (text.Length <= length ? text : text.Substring(text.Length - length));
    }
    #endregion
  }
}
