/*
 * Parses a sentence of words against a rule string into name parts, and expands output templates
 * from those parts. ProcessSentence first lets ApplyRuleTypes tag each word and group linked words
 * under the word that owns them. It then walks the rule one character per word, filing words into
 * Titles, Forenames, Surnames, Affixes and per-index slots. Each '/' closes one person: it calls
 * AddTitleInformation, which appends that person's best title information to
 * titleInformationItems, and then advances CurrentIndex. ExpandTemplate reads those entries by
 * CurrentIndex to replace tokens, and it restores CurrentIndex after any inner token has changed
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Extensions;
using SydaVan.Core.Burst.Interface;
using SydaVan.Core.PAF.Enums;
using SydaVan.Core.Data.Settings;

namespace SydaVan.Core.Burst.Name
{
  public partial class Burst
  {
    #region Processing Routines

    /// <summary>
    /// Picks the best title information from every element in Titles and Affixes as they stand when
    /// called, where a smaller Rank wins. If no title is usable, it falls back to the Male or
    /// Female resource title. It appends exactly one entry, possibly null, so that list positions
    /// stay aligned with CurrentIndex.
    /// </summary>
    void AddTitleInformation()
    {
      TitleInformationItem _bestInformation = null;

      //get main title item - with the highest ranking
      foreach (Element _element in this.Titles)
      {
        if (_element.Owner != null)
        {
          TitleInformationItem _information = ((TitleItem)_element.Owner).Information;

          // Excluded items are never candidates; for ranks 2 and 5 the item ranked 2 is kept
          // because its CompareTo result is below zero.
          if (_information != null && !_information.Excluded && (_bestInformation == null || _information.Rank.CompareTo(_bestInformation.Rank) < 0))
            _bestInformation = _information;
        }
      }

      //default by title missing - use gender
      if (_bestInformation == null)
      {
        // Any other gender leaves no default, so _bestInformation can stay null here.
        if (this.Gender == GenderStatus.Male)
          _bestInformation = Resources.PrimaryTitleInformation;
        else if (this.Gender == GenderStatus.Female)
          _bestInformation = Resources.SecondaryTitleInformation;
      }

      //see if any affixes are available with a higher ranking
      foreach (Element _element in this.Affixes)
      {
        if (_element.Owner != null)
        {
          AffixItem _affixItem = (AffixItem)_element.Owner;
          TitleInformationItem _affixInformationItem = null;

          if (_affixItem != null)
          {
            TitleItem _affixTitleItem = null;

            //get gender dependant affix title
            switch (this.Gender)
            {
              case GenderStatus.Male:
                // Males look an affix up in the titles dictionary by its ValueUpperCased form and
                // females by its ValueUpperCasedNaked form; for any other gender no affix can
                // compete.
                if (AddressDictionary.Titles.Contains(_affixItem.ValueUpperCased))
                  _affixTitleItem = (TitleItem)AddressDictionary.Titles.GetElement(_affixItem.ValueUpperCased).DBItem;

                if (_affixTitleItem != null && _affixTitleItem.Information != null)
                  _affixInformationItem = _affixTitleItem.Information;

                break;
              case GenderStatus.Female:
                if (AddressDictionary.Titles.Contains(_affixItem.ValueUpperCasedNaked))
                  _affixTitleItem = (TitleItem)AddressDictionary.Titles.GetElement(_affixItem.ValueUpperCasedNaked).DBItem;

                if (_affixTitleItem != null && _affixTitleItem.Information != null)
                  _affixInformationItem = _affixTitleItem.Information;

                break;
            }
          }

          //assign highest information / affix title
          if (_affixInformationItem != null && (_bestInformation == null || _affixInformationItem.Rank.CompareTo(_bestInformation.Rank) < 0))
            _bestInformation = _affixInformationItem;
        }
      }

      // Null is added as well, so ExpandTemplate finds a null entry at this index and a 'T' token
      // clears its output.
      titleInformationItems.Add(_bestInformation);
    }

    /// <summary>
    /// Returns null for empty input, or when fullElement is false and the current gender status is
    /// Contradiction. Otherwise it replaces each marker token with the matching name part and
    /// appends any given names. A token whose part is missing clears the whole builder; the empty
    /// text then holds no marker, which ends the loop.
    /// </summary>
    string ExpandTemplate(string strElement, Styling styling, bool fullElement)
    {
      if (string.IsNullOrEmpty(strElement))
        return null;

      if (fullElement || genderStatuses.Get(CurrentIndex) != GenderStatus.Contradiction)
      {
        TitleInformationItem titleInformation = null;

        // The index may run past the titles gathered so far; titleInformation then stays null, and
        // a 'T' token clears the whole output.
        try
        {
          titleInformation = titleInformationItems[CurrentIndex];
        }
        catch
        {
        }

        int savedIndex = CurrentIndex;
        // Standard casing upper-cases the whole template before tokens are read, and the capacity
        // of three times the length leaves room for the replacements to grow.
        StringBuilder sbElement = new StringBuilder(styling.Casing == Casings.Standard ? strElement.ToUpper() : strElement, strElement.Length * 3);
        string encodedElement = sbElement.ToString();
        // Every branch must replace, clear or rewrite the token it finds, or this search would
        // find the same marker again and loop forever.
        int indexElement = encodedElement.IndexOf(PayloadLoader.GetString(49240));

        while (indexElement >= 0)
        {
          //get index char
          string strIndex = sbElement.ToString().Substring(indexElement, 2);

          // A token is the one-character marker plus a type letter, and it takes a third character
          // when one follows that is not a space. For a marker followed by "F2", strIndex spans
          // three characters and CurrentIndex becomes 2 for this and later tokens until it is
          // restored. A non-digit third character makes int.Parse throw.
          if ((sbElement.Length - 1) >= (indexElement + 2) && sbElement[indexElement + 2] != ' ')
          {
            strIndex = sbElement.ToString().Substring(indexElement, 3);

            //set inner token index
            CurrentIndex = int.Parse(sbElement[indexElement + 2].ToString());
          }

          // The type letter sits right after the marker.
          char tokenType = sbElement[indexElement + 1];

          switch (tokenType)
          {
            // titleInformation was read before the loop at the saved index, so an inner digit does
            // not change which title is used.
            case 'T':
              if (titleInformation == null)
              {
                sbElement.Remove(0, sbElement.Length);
                break;
              }
              // Conditional title form: the text must split on '[' into exactly two parts, and the
              // second part, with the marker string removed, must split on '=' into exactly two
              // parts. Otherwise it throws.
              if (titleInformation.ElementString.StartsWith(PayloadLoader.GetString(49242)))
              {
                string[] splitngTokenString = titleInformation.ElementString.Split('[');
                if (splitngTokenString.Length != 2)
                  throw new Exception(PayloadLoader.GetString(49244) + titleInformation.ElementString);
                string upperEval = (styling.Casing == Casings.Standard ? splitngTokenString[0].Trim().ToUpper() : splitngTokenString[0].Trim());
                string tokenElement = splitngTokenString[1].Replace(PayloadLoader.GetString(49184), "").Trim();

                splitngTokenString = tokenElement.Split('=');
                if (splitngTokenString.Length != 2)
                  throw new Exception(PayloadLoader.GetString(49244) + titleInformation.ElementString);
                string byCondition = splitngTokenString[0].Trim();
                string elsewise = (styling.Casing == Casings.Standard ? splitngTokenString[1].Trim().ToUpper() : splitngTokenString[1].Trim());

                bool selfReference = false;
                int index = 0;

                // If any affix's upper-cased value equals the condition C, the alternative after
                // '=' is used; otherwise the text before '[' is used. C is not upper-cased here,
                // so it only matches when it is already upper case.
                while (!selfReference && index < this.Affixes.Count)
                {
                  if (this.Affixes.Get(index++).ValueUpperCased.ToUpper() == byCondition)
                  {
                    selfReference = true;
                  }
                }

                if (selfReference)
                  sbElement.Replace(strIndex, (elsewise));
                else
                {
                  sbElement.Replace(strIndex, (upperEval));
                }
              }
              else
              {
                // StringBuilder.Replace swaps every occurrence of strIndex, so repeated identical
                // tokens are filled in one pass.
                sbElement.Replace(strIndex, (styling.Casing == Casings.Standard ? titleInformation.ElementString.ToUpper() : titleInformation.ElementString));
              }
              break;
            case 'F':
              {
                string tokenFname = GetForename(styling, CurrentIndex, null);

                // Requires at least two characters, so a forename of a single character clears the
                // output.
                if (tokenFname != null && tokenFname.Length > 1)
                  sbElement.Replace(strIndex, (tokenFname));
                else
                  sbElement.Remove(0, sbElement.Length); //clear string build
              }
              break;
            case 'S':
              {
                string tokenSurname = GetSurname(styling, CurrentIndex, null);

                if (tokenSurname != null && tokenSurname.Length > 0)
                  sbElement.Replace(strIndex, (tokenSurname));
                else
                  sbElement.Remove(0, sbElement.Length); //clear string build
              }
              break;
            case 'K':
              {
                string tokenItem = GetOtherSurname(styling);

                if (tokenItem != null && tokenItem.Length > 0)
                  sbElement.Replace(strIndex, (tokenItem));
                else
                  sbElement.Remove(0, sbElement.Length); //clear string build
              }
              break;
            case 'L':
              {
                // When no inter-organisation street is found, the type letter is rewritten to 'S'.
                // The next loop pass finds the same token and fills it with the surname.
                string tokenItem = InterOrgStreet(styling);

                if (tokenItem != null && tokenItem.Length > 0)
                  sbElement.Replace(strIndex, (tokenItem));
                else
                  sbElement[indexElement + 1] = 'S'; //default to std surname
              }
              break;

            case 'G':
              {
                string genderItem;

                // Fills the gender word from the Male or Female resource title in the casing
                // chosen by the styling.
                switch (this.Gender)
                {
                  case GenderStatus.Male:
                    genderItem = (styling.Casing == Casings.Standard) ? Resources.PrimaryTitleInformation.ValueUpperCased : Resources.PrimaryTitleInformation.ValueNaturalCased;

                    sbElement.Replace(strIndex, (genderItem));
                    break;
                  case GenderStatus.Female:
                    genderItem = (styling.Casing == Casings.Standard) ? Resources.SecondaryTitleInformation.ValueUpperCased : Resources.SecondaryTitleInformation.ValueNaturalCased;

                    sbElement.Replace(strIndex, (genderItem));
                    break;
                  default:        //To be decided on contradiction upon output
                    sbElement.Remove(0, sbElement.Length);
                    break;
                }
              }
              break;

            default:
              throw new Exception(PayloadLoader.GetString(49186) + titleInformation.Code + PayloadLoader.GetString(49153) + titleInformation.Description);
          }

          encodedElement = sbElement.ToString();
          indexElement = encodedElement.IndexOf(PayloadLoader.GetString(49240));
        }

        // Given names taken by an 'o' rule character are appended after a space. The lookup uses
        // CurrentIndex as the last inner token left it.
        if (GivenElements.Get(CurrentIndex) != null)
        {
          sbElement.Append(' ');
          sbElement.Append(GetGivenNames(styling));
        }

        encodedElement = sbElement.ToString();
        // Restores the caller's index, because inner tokens may have moved it.
        CurrentIndex = savedIndex;

        return encodedElement;
      }

      return null;
    }

    /// <summary>
    /// Advances past continuation words, so the caller's following NextWord step lands on the next
    /// word that has its own rule character. This lets a multi-word part consume a single rule
    /// character.
    /// </summary>
    void MoveToNextWord(ref Word thisWord)
    {
      while (thisWord.NextWord != null && thisWord.NextWord.PatternType == Word.WordTypes.Continuation)
      {
        thisWord = thisWord.NextWord;
      }
    }

    /// <summary>
    /// Advances like MoveToNextWord, and also records each continuation word it passes in
    /// ruleAllocatedWord's RuleMatchSet, creating the list the first time one is needed.
    /// </summary>
    void AttachRuleMatch(ref Word impliedWord, Word ruleAllocatedWord)
    {
      while (impliedWord.NextWord != null && impliedWord.NextWord.PatternType == Word.WordTypes.Continuation)
      {
        impliedWord = impliedWord.NextWord;

        if (ruleAllocatedWord.RuleMatchSet == null)
          ruleAllocatedWord.RuleMatchSet = new List<Word>();

        ruleAllocatedWord.RuleMatchSet.Add(impliedWord);
      }
    }

    /// <summary>
    /// Stores the sentence and, when a cased-script hazard was found, collects every word whose
    /// natural value is not marked 'X'. When no rule is supplied, the sentence's own rule is used,
    /// prefixed with rulePattern if the sentence is flagged. Each rule character then consumes a
    /// word and files it.
    /// </summary>
    void ProcessSentence(Sentence objSentence, string ruleMatch)
    {
      sentence = objSentence;

      if (objSentence.CasedScriptStatus == SydaVan.Core.Burst.Base.Sentence.HazardStatuses.Found)
      {
        foreach (Word memberWord in objSentence)
        {
          if (memberWord.__NaturalValue != null && memberWord.__NaturalValue.Marker != 'X')
          {
            this.MemberWords.Add(memberWord);
          }
        }
      }

      if (ruleMatch == null)
      {
        objSentence.SetStartOfRule();

        if (objSentence.rule != null)
        {
          if (objSentence.isFlagged)
            ruleMatch = objSentence.rulePattern + objSentence.rule.Rule;
          else
            ruleMatch = objSentence.rule.Rule;
        }
      }
      else
      {
        objSentence.ResetMatchItem();
      }

      if (ruleMatch != null && ruleMatch != "")
      {
        // Lower-casing the rule makes its letters match the lower-case cases in both passes.
        string ruleElement = ruleMatch.ToLower();

        ApplyRuleTypes(objSentence, ruleElement);

        Word thisWord = (Word)objSentence.FirstWord;

        for (int curElement = 0; curElement < ruleElement.Length; curElement++)
        {
          char chrRuleElement = ruleElement[curElement];

          // Each rule character except '-' is cast straight to WordTypes, so the enum values are
          // the character codes.
          if (thisWord != null & chrRuleElement != '-')
            thisWord.RuleAllocatedType = (Word.WordTypes)chrRuleElement;

          switch (chrRuleElement)
          {
            // A title sets the gender code and social status, and sets the marital status at the
            // current index unless that status is a space.
            case 't':
              if (thisWord.__TitleWord != null && thisWord.__TitleWord.Information != null)
              {
                GenderCode = thisWord.__TitleWord.Information.GenderCode;
                TitleInformationItem _informationItem = thisWord.__TitleWord.Information;

                SocialStatusItem = _informationItem.SocialStatus;

                if (_informationItem.MaritalStatus != ' ')
                {
                  MaritalStatuses.Set(CurrentIndex, (MaritalStatus)_informationItem.MaritalStatus);
                }
              }
              this.Titles.Add(thisWord.GetElement(DictionaryType.Title)); //Creates a TITLE entry
              MoveToNextWord(ref thisWord);

              break;
            case 'f':
              //If word starts with an initial
              if (Resources.InitialCharacters.Contains(thisWord.__InternalValue[0]))
              {
                this.Initials.Add(new Element(thisWord.__InternalValue[0].ToString(), thisWord.__InternalValue.ToUpper()[0].ToString(), -1, null));
              }

              // Tests to see if it is a gender dependant name
              if (thisWord.__NameEntry != null)
              {
                GenderCode = thisWord.__NameEntry.GenderCode;
              }

              this.Forenames.Add(thisWord.GetElement(DictionaryType.Forename)); //Creates a FORENAME entry
              MoveToNextWord(ref thisWord);

              break;
            // Unlike the other word cases, 'i' does not call MoveToNextWord, so any continuation
            // words that follow are not skipped here.
            case 'i':
              this.Forenames.Add(thisWord.GetElement(DictionaryType.Forename)); //Creates a FORENAME entry

              //Create initial entries for each character of a multiple forename e.g. J-A
              string strMultiFNames = thisWord.__RawValue;

              for (int curMultiFNameElement = 0; curMultiFNameElement < strMultiFNames.Length; curMultiFNameElement++)
              {
                char chrCurrentMultiFNameElement = strMultiFNames[curMultiFNameElement];

                if (Resources.InitialCharacters.Contains(chrCurrentMultiFNameElement))
                {
                  this.Initials.Add(new Element(chrCurrentMultiFNameElement.ToString(), chrCurrentMultiFNameElement.ToString().ToUpper(), -1, null));
                }
              }

              break;
            // All five of these letters file the word as a surname.
            case 'm':
            case 'r':
            case 's':
            case 'u':
            case 'w':
              this.Surnames.Add(thisWord.GetElement(DictionaryType.Surname)); //Creates a SURNAME entry
              MoveToNextWord(ref thisWord);

              break;
            case 'a':
              //For social status contradiction checks
              if (thisWord.__EntryAffix != null)
              {
                AffixItem _affixItem = thisWord.__EntryAffix;

                // Only a male form gives 'M' and only a female form gives 'F'; if both or neither
                // form is present, GenderCode keeps its earlier value.
                if (_affixItem.ValueUpperCased.Length > 0 && _affixItem.ValueUpperCasedNaked.Length == 0)
                  GenderCode = 'M';
                else if (_affixItem.ValueUpperCasedNaked.Length > 0 && _affixItem.ValueUpperCased.Length == 0)
                  GenderCode = 'F';

                SocialStatusItem = _affixItem.SocialStatus;
              }

              this.Affixes.Add(thisWord.GetElement(DictionaryType.Affix)); //Creates an AFFIX entry
              MoveToNextWord(ref thisWord);

              break;
            case 'y':
              CapitaliseOutput = true;
              MoveToNextWord(ref thisWord);

              break;
            case 'x':
              MoveToNextWord(ref thisWord);
              break;
            case 'z':
              IsPossessive = true;
              MoveToNextWord(ref thisWord);
              break;
            // 'g' and 'o' fill per-person slots at CurrentIndex; the 'o' slot is what
            // ExpandTemplate appends as given names.
            case 'g':
              OtherElements.Set(CurrentIndex, thisWord.GetElement(DictionaryType.None));
              MoveToNextWord(ref thisWord);
              break;
            case 'l':
              Territory = thisWord.GetElement(DictionaryType.Territory);
              MoveToNextWord(ref thisWord);
              break;
            case 'k':
              PreviousRead = thisWord.GetElement(DictionaryType.Preposition);
              MoveToNextWord(ref thisWord);
              break;
            case 'o':
              GivenElements.Set(CurrentIndex, thisWord.GetElement(DictionaryType.None));
              MoveToNextWord(ref thisWord);
              break;
            case '-':
              MoveToNextWord(ref thisWord);
              break;
            // Closes the current person's segment and moves every per-index slot that follows on
            // to the next person.
            case '/':
              AddTitleInformation();
              LookForInterOrganisation();
              SlashCount++;
              CurrentIndex++;

              break;

            // These characters file nothing in this pass, but the word pointer still advances
            // below; '>' grouping is done in ApplyRuleTypes.
            case '>': break;
            case ',': break;

            default:
              throw new Exception(PayloadLoader.GetString(50593) + chrRuleElement.ToString() + PayloadLoader.GetString(50610) + objSentence.rule.Rule + PayloadLoader.GetString(50575));
          }

          // After '/', the next segment of the rule walks the sentence again from its first word.
          if (chrRuleElement == '/')
            thisWord = (Word)objSentence.FirstWord;
          else
            thisWord = thisWord.NextWord;
        }

        // Runs once more for the last segment, which has no trailing '/'.
        LookForInterOrganisation();
      }
    }

    /// <summary>
    /// First pass over the rule, which tags words and builds the RuleMatchSet groups. A letter
    /// makes its word the current owner and attaches that word's continuation words to it, and
    /// '&gt;' adds the current word to that owner's set. For rule "s&gt;" over words A and B, B
    /// joins A's set.
    /// </summary>
    void ApplyRuleTypes(Sentence objSentence, string ruleMatch)
    {
      Word thisWord = (Word)objSentence.FirstWord;
      Word ruleAllocatedWord = thisWord;

      for (int curElement = 0; curElement < ruleMatch.Length; curElement++)
      {
        char chrRuleElement = ruleMatch[curElement];

        if (thisWord != null & chrRuleElement != '-')
          thisWord.RuleAllocatedType = (Word.WordTypes)chrRuleElement;

        switch (chrRuleElement)
        {
          case '>':
            if (ruleAllocatedWord.RuleMatchSet == null)
              ruleAllocatedWord.RuleMatchSet = new List<Word>();

            ruleAllocatedWord.RuleMatchSet.Add(thisWord);
            break;
          case ',':
          case '-':
          case '/':
            break;
          default:
            ruleAllocatedWord = thisWord;
            AttachRuleMatch(ref thisWord, ruleAllocatedWord);
            break;
        }

        // This mirrors ProcessSentence's stepping, so both passes pair the same word with each
        // rule character.
        if (chrRuleElement == '/')
          thisWord = (Word)objSentence.FirstWord;
        else
          thisWord = thisWord.NextWord;
      }
    }

    #endregion

  }
}
