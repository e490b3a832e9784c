/*
 * Turns the sentences of a UK address into two compact token strings: a top pattern for the lines
 * above the bottom block, and a bottom pattern for the lines from the bottom start line to the
 * end. Both methods walk the paragraph sentence by sentence and pass each word through a fixed
 * chain of DictionaryManager.Lookup calls, stopping at the first dictionary that matches. Words
 * that no dictionary matches get a placeholder character, and the walk moves on through
 * LeftSideStrip. The two methods share the line markers m_addressTopBlockStartLine and
 * m_addressBottomStartLine and the rule status fields, which must be set before either method is
 * called. Each method caches its result in m_topPattern or m_bottomPattern, so later calls return
 * the stored string until the field is cleared.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Country;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF.Address;
using SydaVan.Core.Tools;

/// <summary>
/// Burst.Address.UK is a sub project which contains code for formating
///  UK addresses
/// </summary>
namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    /// <summary>
    /// UKCountry Deals with everything UK. The purpose of this class is to take a UK address and refomat it
    /// to make it conform closely to the Universial Postal Union standards as set out in 
    /// Universial Postal Union - Addressing standard -> S42 article 4.2.1
    /// </summary>
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        #region GetTopPattern
        /// <summary>
        /// <para>Returns an abstracted version of the top or first lines of an address.
        /// Every word of the sentences from the top block start line up to the bottom start line is looked up
        /// in the UK dictionaries. Words that are found are replaced by the tokens of their entry type, words that
        /// are not found are marked with '?'. Sentences are separated by '/'.
        /// The resulting text is what is returned as the top pattern.</para>
        /// </summary>
        /// <param name="address">A Paragraph object the Paragraph may be single or multi line.</param>
        /// <returns>The resulting string represents a token sequence particular to UK addresses. The first one or more
        /// sentences up to but not including the bottom sentences.</returns>
        public override String GetTopPattern(Paragraph address)
        {
            // An address with no sentences has nothing to tokenise, so the empty string comes back
            // before any status or cache is checked; because this test comes first, even a PAF or
            // Quick status yields "" here rather than null or the cached pattern.
            if (address.m_baseSentence.Count == 0)
                return "";

            // With a PAF top status no token pattern is produced at all and callers get null,
            // which differs from the empty string returned for an address without sentences.
            if (m_topRuleStatus == SydaVan.Core.Burst.Address.Country.TopRuleStatuses.PAF)
                return null;

            // A Quick status hands back whatever m_topPattern already holds without building
            // anything, so the result is null, or a pattern from an earlier address, unless the
            // field was filled for this one.
            if (m_topRuleStatus == SydaVan.Core.Burst.Address.Country.TopRuleStatuses.Quick)
                return m_topPattern;

            // The pattern is built only when nothing is cached, and an existing non-empty
            // m_topPattern is returned as is until the field is cleared. An empty result counts as
            // not cached, so a top range that produces no tokens is walked again on every call.
            if (m_topPattern == null || m_topPattern == "")
            {
                // Lookup receives the builder by ref and writes matched tokens into it directly;
                // the capacity of 50 is only a starting size and grows as tokens are added.
                StringBuilder newPattern = new StringBuilder(50);
                // Scanning begins at the top block start line, so any sentences before that marker
                // are left out of the top pattern.
                int parseMarker = m_addressTopBlockStartLine;
                Sentence localSentence = null;
                Word localWord = null;
                // wordIndex counts the words of the current sentence and is reset for each
                // sentence; its only use is to keep the right-hand thoroughfare lookup off the
                // first word.
                int wordIndex = 0;
                bool wordFound;

                // The bottom start line is exclusive, so the top pattern covers sentences from the
                // top block start up to, but not including, the first bottom sentence; when both
                // markers are equal the loop never runs and the pattern stays empty.
                while (parseMarker < m_addressBottomStartLine)
                {
                    // parseMarker indexes m_baseSentence directly, so the bottom start line must
                    // not exceed the sentence count for this access to stay in range.
                    localSentence = address.m_baseSentence[parseMarker];
                    // The walk starts from the first word of the sentence, and later words are
                    // reached only through LeftSideStrip at the end of the inner loop.
                    localWord = localSentence[0];
                    wordIndex = 0;

                    // A null word means the sentence is used up. A word whose last character is a
                    // double quote ends the scan of this sentence without being looked up itself.
                    while (localWord != null && !(localWord[localWord.Count - 1] == '"'))
                    {
                        // A match is assumed, and only the failure of the last lookup in the chain
                        // clears this flag.
                        wordFound = true;

                        // The token clash dictionary is tried before all the others, so its
                        // entries take precedence over those of every other dictionary.
                        if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKTokenClashDictionary))
                        {
                            // The remaining dictionaries are tried in a fixed order, and the chain
                            // stops at the first Lookup that returns true, so a word listed in
                            // several dictionaries gets the token of the earliest one. The
                            // right-hand thoroughfare dictionary is tried only when wordIndex is
                            // above zero, so it can never match the first word of a sentence; for
                            // that word the condition short-circuits and the chain moves on.
                            // Because the word is passed by ref, a Lookup may replace the Word
                            // reference the rest of the loop works with.
                            if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern,
                                                          DictionaryType.UKPOBoxDictionary))
                                if (
                                    !DictionaryManager.Lookup(this, ref localWord, ref newPattern,
                                                              DictionaryType.UKCareOf))
                                    if (
                                        !DictionaryManager.Lookup(this, ref localWord, ref newPattern,
                                                                  DictionaryType.UKCompassInfomation))
                                        if (
                                            !DictionaryManager.Lookup(this, ref localWord, ref newPattern,
                                                                      DictionaryType.UKAnd))
                                            if (
                                                !DictionaryManager.Lookup(this, ref localWord, ref newPattern,
                                                                          DictionaryType.UKNumericFormats))
                                                if (
                                                    !DictionaryManager.Lookup(this, ref localWord, ref newPattern,
                                                                              DictionaryType.UKBuildingInfomation))
                                                    if
                                                        (
                                                        !DictionaryManager.Lookup(this, ref localWord, ref newPattern,
                                                                                  DictionaryType.UKTFareKnownDictionary)
                                                        )
                                                        if (
                                                            !(wordIndex > 0 &&
                                                              DictionaryManager.Lookup(this, ref localWord,
                                                                                       ref newPattern,
                                                                                       DictionaryType.UKTFareRightDictionary)))
                                                            if (
                                                                !DictionaryManager.Lookup(this, ref localWord,
                                                                                          ref newPattern,
                                                                                          DictionaryType.UKEstateInfomation))
                                                                if (
                                                                    !DictionaryManager.Lookup(this, ref localWord,
                                                                                              ref newPattern,
                                                                                              DictionaryType.
                                                                                                  UKIndustrialDictionary
                                                                        ))
                                                                    if (
                                                                        !DictionaryManager.Lookup(this, ref localWord,
                                                                                                  ref newPattern,
                                                                                                  DictionaryType.
                                                                                                      UKInstitutionalDictionary
                                                                            ))
                                                                        if (
                                                                            !DictionaryManager.Lookup(this, ref localWord,
                                                                                                      ref newPattern,
                                                                                                      DictionaryType.
                                                                                                          UKTFareLeftDictionary
                                                                                )
                                                                            )
                                                                            if (
                                                                                !DictionaryManager.Lookup(this,
                                                                                                          ref localWord,
                                                                                                          ref newPattern
                                                                                                          ,
                                                                                                          DictionaryType.
                                                                                                              UKDirectionalInfomation
                                                                                    ))
                                                                                if (
                                                                                    !DictionaryManager.Lookup(this,
                                                                                                              ref
                                                                                                                  localWord,
                                                                                                              ref
                                                                                                                  newPattern
                                                                                                              ,
                                                                                                              DictionaryType
                                                                                                                  .
                                                                                                                  UKBlockInfomation
                                                                                        ))
                                                                                    if (
                                                                                        !
                                                                                         DictionaryManager.Lookup(this,
                                                                                                                  ref
                                                                                                                      localWord
                                                                                                                  ,
                                                                                                                  ref
                                                                                                                      newPattern
                                                                                                                  ,
                                                                                                                  DictionaryType
                                                                                                                      .
                                                                                                                      UKFlatInfomation
                                                                                             ))
                                                                                        if (
                                                                                            !
                                                                                             DictionaryManager.Lookup(
                                                                                                 this, ref localWord,
                                                                                                 ref newPattern,
                                                                                                 DictionaryType.
                                                                                                     UKRoomInformation))
                                                                                            if (
                                                                                                !
                                                                                                 DictionaryManager.Lookup
                                                                                                     (this,
                                                                                                      ref
                                                                                                          localWord,
                                                                                                      ref
                                                                                                          newPattern,
                                                                                                      DictionaryType
                                                                                                          .
                                                                                                          UKFloorInfomation
                                                                                                         ))
                                                                                                if (
                                                                                                    !
                                                                                                     DictionaryManager
                                                                                                         .Lookup(this,
                                                                                                                 ref
                                                                                                                     localWord
                                                                                                                 ,
                                                                                                                 ref
                                                                                                                     newPattern
                                                                                                                 ,
                                                                                                                 DictionaryType
                                                                                                                     .
                                                                                                                     UKHouseNumberInfomation
                                                                                                        ))
                                                                                                    if (
                                                                                                        !
                                                                                                         DictionaryManager
                                                                                                             .Lookup(
                                                                                                                 this,
                                                                                                                 ref
                                                                                                                     localWord
                                                                                                                 ,
                                                                                                                 ref
                                                                                                                     newPattern
                                                                                                                 ,
                                                                                                                 DictionaryType
                                                                                                                     .
                                                                                                                     UKEstateInfomation
                                                                                                            ))
                                                                                                        if (
                                                                                                            !
                                                                                                             DictionaryManager
                                                                                                                 .Lookup(
                                                                                                                     this,
                                                                                                                     ref
                                                                                                                         localWord
                                                                                                                     ,
                                                                                                                     ref
                                                                                                                         newPattern
                                                                                                                     ,
                                                                                                                     DictionaryType
                                                                                                                         .
                                                                                                                         UKBFPO
                                                                                                                )
                                                                                                            )
                                                                                                            if
                                                                                                                (
                                                                                                                !
                                                                                                                 DictionaryManager
                                                                                                                     .
                                                                                                                     Lookup
                                                                                                                     (
                                                                                                                         this,
                                                                                                                         ref
                                                                                                                             localWord
                                                                                                                         ,
                                                                                                                         ref
                                                                                                                             newPattern
                                                                                                                         ,
                                                                                                                         DictionaryType
                                                                                                                             .
                                                                                                                             UKTFareJoinDictionary
                                                                                                                    )
                                                                                                                )
                                                                                                                wordFound =
                                                                                                                    false;
                        }

                        // An unmatched word gets a placeholder both in the pattern and on the word
                        // itself.
                        if (!wordFound)
                        {
                            // A run of unknown words collapses into one '?', because the mark is
                            // added only when the pattern is empty or does not already end in '?'.
                            // For example, three unknown words in a row give "?" rather than
                            // "???". An unknown word, a matched token and another unknown word
                            // still give two separate '?' marks around the token.
                            if (newPattern.Length == 0 ||
                                (newPattern.Length > 0 &&
                                 !(newPattern[newPattern.Length - 1] == '?')))
                            {
                                newPattern.Append('?');
                            }
                            // Every unmatched word is tagged '?' on its PatternTypeCode, even when
                            // no new '?' went into the pattern, so the per-word codes stay
                            // complete while the pattern stays compressed.
                            localWord.PatternTypeCode = '?';
                        }

                        // LeftSideStrip supplies the next word to examine. The loop ends only when
                        // it yields null or a word ending in a double quote, so it must keep
                        // advancing for the walk to finish.
                        localWord = LeftSideStrip(localWord);
                        // The counter is raised after the lookups, so the first word of each
                        // sentence is always looked up with wordIndex at zero.
                        wordIndex++;
                    }

                    /* A sentence that stops on a word ending in a double quote is not closed off,
                     * any other sentence is ended with a separator
                     */
                    if (!(localWord != null && localWord[localWord.Count - 1] == '"'))
                        newPattern.Append('/');

                    // Moves on to the next sentence; the inner loop's word and counter are set
                    // again at the top of the outer loop.
                    parseMarker++;
                }
                // A single trailing '/' left by the last sentence is removed here. For two
                // sentences giving tokens A and B, the builder holds "A/B/" and the stored pattern
                // is "A/B". A sentence that stopped on a quoted word adds no separator, so nothing
                // is trimmed in that case.
                if (newPattern.Length > 0 && newPattern[newPattern.Length - 1] == '/')
                    newPattern.Remove(newPattern.Length - 1, 1);

                // The finished string is cached, so later calls, including those under a Quick
                // status, return it without another dictionary pass.
                m_topPattern = newPattern.ToString();
            }
            // While m_topPattern is not cleared, this may be a pattern built by an earlier call
            // rather than by the walk above.
            return m_topPattern;
        }
        #endregion
        #region GetBottomPattern
        
        /// <summary>
        /// <para>Returns an abstracted version of the bottom or last lines indicating combined county, 
        /// post town and zip code.
        /// Every word from the bottom start line to the end of the address is looked up in the UK dictionaries.
        /// Words that are found are replaced by the tokens of their entry type, words that are not found are
        /// marked with 'u'. The resulting pattern is what is returned as the bottom pattern.</para>
        /// </summary>
        /// <param name="address">A Paragraph object holding the sentences of the current address.</param>
        /// <returns>The resulting string represents a set of bottom level token sequence particular to UK addresses.</returns>
        public override String GetBottomPattern(Paragraph address)
        {
            // A bottom status of Unfound or PAF means no bottom pattern is produced and null is
            // returned. Unlike GetTopPattern, this method has no check for an empty paragraph and
            // no Quick shortcut.
            if (m_bottomRuleStatus == SydaVan.Core.Burst.Address.Country.BottomRuleStatuses.Unfound ||
                m_bottomRuleStatus == SydaVan.Core.Burst.Address.Country.BottomRuleStatuses.PAF)
                return null;

            // The same caching rule as the top pattern applies: only a null or empty
            // m_bottomPattern triggers a rebuild.
            if (m_bottomPattern == null || m_bottomPattern == "")
            {
                StringBuilder newPattern = new StringBuilder(20);
                // The bottom walk starts at the same marker that ends the top walk, so the two
                // patterns split the paragraph at one line without overlap.
                int parseMarker = m_addressBottomStartLine;
                Sentence localSentence = null;
                Word localWord = null;
                bool wordFound;

                // The walk runs up to and including the last sentence. If the bottom start line is
                // at or past the sentence count, the loop is skipped and the pattern stays empty.
                while (parseMarker <= address.m_baseSentence.Count - 1)
                {
                    localSentence = address.m_baseSentence[parseMarker];
                    // Each sentence is read from its first word, as in the top pass, and further
                    // words come from LeftSideStrip.
                    localWord = localSentence[0];

                    // The same stopping rule applies as in the top pass: a null word ends the
                    // sentence, and a word ending in a double quote stops the scan without being
                    // looked up.
                    while (localWord != null && !(localWord[localWord.Count - 1] == '"'))
                    {
                        wordFound = true;

                        // Token clash entries again win over every other dictionary in the bottom
                        // chain.
                        if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKTokenClashDictionary))
                        {
                            // The bottom chain uses its own set and order of dictionaries, running
                            // from town through province, county, area, postcode formats and
                            // tokens and country to shire endings, and the first one to match
                            // decides the token. There is no word-position condition here, so
                            // every dictionary is tried for every word.
                            if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKTown))
                                if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKProvinceDictionary))
                                    if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKCountyInfomation))
                                        if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKAreaInfomation))
                                            if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKTownEndingJoinDictionary))
                                                if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKBFPO))
                                                    if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKZIPFormatsDictionary))
                                                        if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKZIPTokensDictionary))
                                                            if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.Country))
                                                                if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKDirectionalInfomation))
                                                                    if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKCompassInfomation))
                                                                        if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKNumericFormats))
                                                                            if (!DictionaryManager.Lookup(this, ref localWord, ref newPattern, DictionaryType.UKShireEndingsDictionary))
                                                                                wordFound = false;
                        }

                        // A word that no bottom dictionary matched is marked in the pattern and on
                        // the word.
                        if (!wordFound)
                        {
                            // Each unmatched word adds its own 'u' with no collapsing, so three
                            // unknown words in a row give "uuu" rather than the single '?' of the
                            // top pattern. The number of 'u' marks therefore matches the number of
                            // unmatched words.
                            newPattern.Append('u');
                            // The word is tagged with the same 'u' code that went into the
                            // pattern, keeping the word-level code in step with the string.
                            localWord.PatternTypeCode = 'u';
                        }

                        // Advances to the next word. No word counter is kept here, because no
                        // bottom lookup depends on a word's position.
                        localWord = LeftSideStrip(localWord);
                    }

                    /* A sentence that stops on a word ending in a double quote is not closed off,
                     * nor is the last sentence of the address
                     */
                    if (!(localWord != null && localWord[localWord.Count - 1] == '"'))
                    {
                        // No separator is added after the final sentence, so no trailing '/' has
                        // to be trimmed afterwards. For example, two sentences with one and two
                        // unknown words give "u/uu".
                        if (parseMarker != address.m_baseSentence.Count - 1)
                            newPattern.Append('/');
                    }
                    parseMarker++;
                }

                // The result is cached for later calls. An empty result, such as from an empty
                // bottom range, is rebuilt each time because "" counts as not cached.
                m_bottomPattern = newPattern.ToString();
            }
            // While m_bottomPattern is not cleared, this may be a pattern built by an earlier
            // call.
            return m_bottomPattern;
        }
        #endregion
    }
}
