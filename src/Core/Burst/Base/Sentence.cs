using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Base
{
    public class Sentence : IEnumerable<Word>
    {
        public delegate string GetMatchPreProcess(string inString, int Length);
        public enum HazardStatuses
        {
            NotChecked,
            NoneFound,
            Found
        }
        int intTypeOffset = 0;
        /// <summary>
        /// Offset used to distinguish different Types of same logic from the static types
        /// </summary>
        public int TypeOffset
        {
            get
            {
                return intTypeOffset;
            }
            set
            {
                intTypeOffset = value;
            }
        }
        internal bool containsHazard = false;
        private string sentenceValue;
        internal List<Word> baseWords;
        private int Len;
        private int initialLength;
        internal List<Word> words;
        internal Sentence nextSentence;
        internal Sentence previousSentence;
        internal Paragraph paragraph;
        private HazardStatuses HazardStat = HazardStatuses.NotChecked;
        protected internal bool SkipSmallPunctuationWords = false;
        /// <summary>
        /// Constructs the sentence class
        /// </summary>
        public Sentence() { }

        public Sentence(string sentence, Resources.Set split, Resources.Set keep, Resources.Set attached)
        {
            Initialise(sentence, split, keep, attached);
        }

        public string Text { get { return sentenceValue; } }
        public string Value { get { return sentenceValue; } }
        internal Word InsertWord(int index, Word newWord) { return Insert(index, newWord); }
        internal void RemoveWord(int index) { Remove(index); }
        public string AsSupplied { get { return sentenceValue; } }
        public int Count { get { return words.Count; } }
        public Word Last { get { return LastWord; } }
        public Word First() { return FirstWord; }

        internal int GetMatch(Word thisWord, ResourceDictionary dictionary, ref DictionaryDBItem item, Set exclude, GetMatchPreProcess preProcess)
        {
            return GetMatchedLength(thisWord, dictionary, out item, exclude, preProcess, 0, true);
        }

        internal int GetMatch(Word thisWord, ResourceDictionary dictionary, ref DictionaryDBItem item, Set exclude, GetMatchPreProcess preProcess, int overide, bool flexMode)
        {
            return GetMatchedLength(thisWord, dictionary, out item, exclude, preProcess, overide, flexMode);
        }

        protected void Initialise(string sentence, Resources.Set split, Resources.Set keep, Resources.Set attached)
        {
            //This analyses the string and extracts all the words.
            List<Functions.WordMatch> allMatchedWords = Functions.StringSplit(sentence, split, keep, attached);
            Word thisWord = null;
            // Len is the word count at split time. BaseLength does not change when words are later
            // inserted or removed.
            Len = allMatchedWords.Count;
            baseWords = new List<Word>();
            //The value needs to be stored here as if it stored within the first word it risks being re-proccessed within the system
            sentenceValue = sentence;
            initialLength = Len;
            words = new List<Word>();
            int index = 0;
            foreach (Functions.WordMatch thisWordMatch in allMatchedWords)
            {
                if (thisWord == null)
                {
                    if (this is Name.Sentence)
                        //Convert this to a first Word Object, if the parent object is set to a Name Object
                        thisWord = new Name.Word(thisWordMatch.Value, thisWordMatch.Index, (Name.Sentence)this);
                    else if (this is Address.Sentence)
                        //Convert this to a first Word Object, if the parent object is set to a Address Object
                        thisWord = new Address.Word(thisWordMatch.Value, thisWordMatch.Index, (Address.Sentence)this);
                    else
                        thisWord = new Word(thisWordMatch.Value, thisWordMatch.Index, this);
                }
                else
                {
                    //Following words are linked to the word before them
                    if (this is Name.Sentence)
                        thisWord = new Name.Word(thisWordMatch.Value, (Name.Word)thisWord, thisWordMatch.Index, (Name.Sentence)this);
                    else if (this is Address.Sentence)
                        thisWord = new Address.Word(thisWordMatch.Value, (Address.Word)thisWord, thisWordMatch.Index, (Address.Sentence)this);
                    else
                        thisWord = new Word(thisWordMatch.Value, thisWord, thisWordMatch.Index, this);
                }
                // baseWords keeps the words as first split, while words is the list that gets
                // edited. At this point both lists hold the same objects.
                baseWords.Add(thisWord);
                words.Add(thisWord);

                //if the word is a hazard, set the flag to true
                if (thisWord.IsHazard)
                {
                    // The flag is only ever set here, never cleared.
                    containsHazard = true;
                }
                index++;
            }
        }
        /// <summary>
        /// Gets the status of the sentence with respect the checking for hazards
        /// </summary>
        public HazardStatuses HazardStatus
        {
            get
            {
                return this.HazardStat;
            }
        }
        /// <summary>
        /// Gets the length of the sentence string between word breaks
        /// </summary>
        public int BaseLength
        {
            get
            {
                return Len;
            }
        }
        /// <summary>
        /// Gets Base string input into sentence
        /// </summary>
        public string BaseValue
        {
            get
            {
                return sentenceValue;
            }
        }
        /// <summary>
        /// Gets firstword object
        /// </summary>
        public Word BaseFirstWord
        {
            get
            {
                // This throws when the sentence split into no words.
                return baseWords[0];
            }
        }
        /// <summary>
        /// Gets lastword object
        /// </summary>
        public Word BaseLastWord
        {
            get
            {
                return baseWords[baseWords.Count - 1];
            }
        }
        /// <summary>
        /// Gets the next sentence, Null if its the last one
        /// </summary>
        public Sentence Next
        {
            get
            {
                return this.nextSentence;
            }
        }
        /// <summary>
        /// Gets the Previous sentence, Null if its the first one
        /// </summary>
        public Sentence Previous
        {
            get
            {
                return this.previousSentence;
            }
        }
        /// <summary>
        /// Recalls the full concatenated sentence string
        /// </summary>
        public string GetValue
        {
            get
            {
                // The walk starts from the base first word and appends OriginalValue, so the
                // result carries a trailing space after every word.
                StringBuilder result = new StringBuilder(sentenceValue.Length);
                Word allWords = BaseFirstWord;
                while (allWords != null)
                {
                    result.Append(allWords.OriginalValue);
                    result.Append(' ');
                    allWords = allWords.Next;
                }
                return result.ToString();
            }
        }
        /// <summary>
        /// Gets firstword object
        /// </summary>
        public Word FirstWord
        {
            get
            {
                // This returns null rather than throwing on an empty word list, unlike
                // BaseFirstWord.
                if (words.Count > 0)
                    return words[0];
                return null;
            }
            set
            {
                words[0] = value;
            }
        }
        /// <summary>
        /// Gets lastword object
        /// </summary>
        protected Word LastWord
        {
            get
            {
                if (words.Count > 0)
                    return words[words.Count - 1];
                return null;
            }
            set
            {
                words[words.Count - 1] = value;
            }
        }
        /// <summary>
        /// Gets length of the wordlist
        /// </summary>
        protected internal int Length
        {
            get
            {
                return words.Count;
            }
        }
        /// <summary>
        /// Gets associated Paragraph instance
        /// </summary>
        public Paragraph Paragraph
        {
            get
            {
                return this.paragraph;
            }
        }
        /// <summary>
        /// Replaces the value at the index with a string derived blank word object
        /// </summary>
        /// <param name="index">The position to insert the new word at</param>
        /// <param name="newWord">The replacement word</param>
        /// <returns>New word</returns>
        protected internal Word Insert(int index, Word newWord)
        {
            try
            {
                if (this is Name.Sentence)
                    newWord.sentence = (Name.Sentence)this;
                else if (this is Address.Sentence)
                    newWord.sentence = (Address.Sentence)this;
                else
                    newWord.sentence = this;
            }
            catch (Exception exc)
            {
                throw new BavUtils.BavException("Invalid cast operation", exc);
            }

            // The list insert comes first so that index - 1 and index + 1 are the new word's
            // neighbours when it is relinked.
            words.Insert(index, newWord);
            bool moreThanFirst = !(index == 0);
            if (moreThanFirst)
            {
                //relink the forward and backward connections with the preceding word
                words[index - 1].Next = newWord;
                newWord.Previous = words[index - 1];
            }
            // Count has already grown by one, so the last position has no follower to link to.
            bool moreThanLast = !(index == words.Count - 1);
            if (moreThanLast)
            {
                //relink the forward and backward connections with the next word
                words[index + 1].Previous = newWord;
                newWord.Next = words[index + 1];
            }
            return newWord;
        }

        /// <summary>
        /// Replaces the value at the index with a non-derived blank word object
        /// </summary>
        /// <param name="index">The position to insert the new word at</param>
        /// <param name="newWord">The replacement word</param>
        /// <returns>New word</returns>
        protected internal Word Insert(int index, string newWord)
        {
            Word result;
            try
            {
                if (this is Name.Sentence)
                    result = new Name.Word(newWord, (Name.Sentence)this);
                else if (this is Address.Sentence)
                    result = new Address.Word(newWord, (Address.Sentence)this);
                else
                    result = new Word(newWord, this);
            }
            catch (Exception exc)
            {
                throw new BavUtils.BavException("Invalid cast operation", exc);
            }


            // The same relinking is done as in the Word overload, but the word is built here for
            // the sentence's own subtype.
            words.Insert(index, result);
            bool moreThanFirst = !(index == 0);
            if (moreThanFirst)
            {
                //relink the forward and backward connections with the preceding word
                words[index - 1].Next = result;
                result.Previous = words[index - 1];
            }
            bool moreThanLast = !(index == words.Count - 1);
            if (moreThanLast)
            {
                //relink the forward and backward connections with the next word
                words[index + 1].Previous = (result);
                result.Next = words[index + 1];
            }
            return result;
        }

        /// <summary>
        /// Removes the parent sentence from the tree structure
        /// </summary>
        protected internal void Remove()
        {
            // A sentence with neither neighbour needs no relinking.
            if (this.Previous == null && this.Next != null)
            {
                //The previous item is null, but the next is not, so the next sentence becomes the first
                nextSentence.previousSentence = null;
            }
            else if (this.Previous != null && this.Next != null)
            {
                //Relink the preceding and next sentences
                nextSentence.previousSentence = this.Previous;
                previousSentence.nextSentence = this.Next;
            }
            else if (this.Next == null && this.Previous != null)
            {
                //This is the last sentence, so the previous one becomes the last
                previousSentence.nextSentence = null;
            }

            //Remove this sentence from the Parent Paragraph
            if (this.Paragraph != null)
            {
                paragraph.m_baseSentence.Remove(this);
                paragraph.UpdateLastPopulatedIndex();
            }

        }
        /// <summary>
        /// Removes the word with index
        /// </summary>
        /// <param name="index">index of word in wordlist</param>
        protected internal void Remove(int index)
        {
            // A sentence with a single word needs no relinking. Only the list entry is removed.
            if (index == 0 && words.Count > 1)
            {
                //On the first item, set the next words previous value to null
                words[index + 1].Previous = null;
            }
            else if (index != 0 && index != words.Count - 1)
            {
                //If its not first or last word, relink the forward and
                //backward connections of the preceding and next words
                words[index - 1].Next = words[index + 1];
                words[index + 1].Previous = words[index - 1];
            }
            else if (index == words.Count - 1 && words.Count > 1)
            {
                //On the last item, set the previous words next value to null
                words[index - 1].Next = null;
            }
            // The list entry is removed only after the neighbours have been relinked around it.
            words.RemoveAt(index);
        }

        protected internal void Change(int index, string thisWord)
        {
            //We need to create a replacement word for the original.
            //When replacing with a string we have no idea what the properties of those words are
            Word newWord = Insert(index, thisWord);
            //The original now sits one place further on, its properties are carried over before it is removed
            newWord.CopyFlags(this[index + 1]);
            Remove(index + 1);
        }

        internal int MatchWordInDictionary(Word thisWord, ResourceDictionary ResourceDictionary, out DictionaryDBItem dictionaryDBItem)
        {
            return MatchWordInSet(thisWord, ResourceDictionary, out dictionaryDBItem, null);
        }
        internal int MatchWordInSet(Word thisWord, ResourceDictionary ResourceDictionary, out DictionaryDBItem dictionaryDBItem, Set exclude)
        {
            // The word is used unchanged and the walk is done in flex mode.
            return MatchWordWithPreProcess(thisWord, ResourceDictionary, out dictionaryDBItem, exclude, new GetMatchPreProcess(Functions.DoNothing));
        }

        internal int MatchWordWithPreProcess(Word thisWord, ResourceDictionary ResourceDictionary, out DictionaryDBItem dictionaryDBItem, Set exclude, GetMatchPreProcess preProcessDelegate)
        {
            return MatchWordWithPreProcessFlag(thisWord, ResourceDictionary, out dictionaryDBItem, exclude, preProcessDelegate, true);
        }

        internal int MatchWordWithPreProcessFlag(Word thisWord, ResourceDictionary ResourceDictionary, out DictionaryDBItem dictionaryDBItem, Set exclude, GetMatchPreProcess preProcessDelegate, bool flexMode)
        {
            // The override passed to the preprocess delegate is always 0 on this path.
            return GetMatchedLength(thisWord, ResourceDictionary, out dictionaryDBItem, exclude, preProcessDelegate, 0, flexMode);
        }

        /// <summary>
        /// Walks the words from the given word through the dictionary tree and returns the number of words of the longest entry found
        /// </summary>
        internal int GetMatchedLength(Word thisWord, ResourceDictionary ResourceDictionary, out DictionaryDBItem dictionaryDBItem, Set exclude, GetMatchPreProcess preProcessDelegate, int Overide, bool flexMode)
        {
            int wordCount = 0;
            int dictionaryMatchLength = 0;
            WordMatch lastMatch = null;
            string temp;
            dictionaryDBItem = null;

            // A missing word is looked up as an empty key. Characters in the exclude set are
            // stripped before lowercasing, so the lookup ignores case and those characters.
            temp = preProcessDelegate(thisWord == null ? "" : (exclude == null ? thisWord.ToString().ToLower() : Functions.DropChars(thisWord.Value, exclude, null).ToLower()), Overide);
            // The first word must be a root key of the dictionary, or the answer is 0 and the out
            // item stays null.
            if (!ResourceDictionary.ContainsKey(temp))
                return dictionaryMatchLength;

            WordMatch match = ResourceDictionary.Lookup(temp);
            // wordCount counts every word walked down the tree, but dictionaryMatchLength only
            // moves when the node ends a complete entry. The longest complete entry wins. For
            // example, if "st" and "st john street" are entries but "st john" is not, "st john
            // street" gives 3 and "st john road" gives 1.
            while (match != null && thisWord != null)
            {
                if (match.DBItem != null)
                {
                    //A complete entry ends at this word, remember it
                    wordCount++;
                    lastMatch = match;
                    dictionaryMatchLength = wordCount;
                }
                else
                {
                    wordCount++;
                }
                // In flex mode the walk follows NextSpace, otherwise the plain Next link.
                thisWord = flexMode ? thisWord.NextSpace : thisWord.Next;
                temp = preProcessDelegate(thisWord == null ? "" : (exclude == null ? thisWord.ToString().ToLower() : Functions.DropChars(thisWord.Value, exclude, null).ToLower()), Overide);
                if (match.NextItems.ContainsKey(temp))
                    match = match.NextItems.Lookup(temp);
                else
                    match = null;
            }
            // The item returned belongs to the longest complete entry, not to the last node
            // reached.
            dictionaryDBItem = lastMatch == null ? null : lastMatch.DBItem;
            return dictionaryMatchLength;
        }

        internal void ApplyDictionaryEntry(Word origWord, DictionaryType dictionaryType, DictionaryDBItem dictionaryItem, int Length)
        {
            MarkDictionaryMatches(origWord, dictionaryType, dictionaryItem, Length, true);
        }

        internal void MarkDictionaryMatches(Word origWord, DictionaryType dictionaryType, DictionaryDBItem dictionaryItem, int Length, bool flexMode)
        {
            if (Length > 0)
            {
                int WordCounter = 0;
                // One match object is shared by every word the entry covers.
                // MatchWordWithDictionaryItems finds the extent of a cached match by comparing
                // these references.
                DictionaryDBItemMatch itemMatch = new DictionaryDBItemMatch(dictionaryItem, Length);
                // Types above Contentious are shifted down by TypeOffset so that they share slot
                // indices. With an offset of 10, a type whose value is 14 is stored in slot 4.
                int typeIndex = (int)(dictionaryType > DictionaryType.Contentious ? dictionaryType - intTypeOffset : dictionaryType);
                while (WordCounter < Length && origWord != null)
                {
                    // The first match stored in a slot is kept, except for hazards, which always
                    // overwrite. This lets the exception pass replace a hazard match.
                    if (origWord.DictionaryMatches[typeIndex] == null || dictionaryType == DictionaryType.Hazards)
                    {
                        origWord.DictionaryMatches[typeIndex] = itemMatch;
                        // extent only grows, so a word remembers the longest entry that covers it.
                        if (Length > origWord.extent)
                        {
                            origWord.extent = Length;
                        }
                        //sets whether a word is a latching word
                        if (!origWord.marked && dictionaryType != DictionaryType.Contentious && dictionaryType != DictionaryType.Abbreviations)
                        {
                            origWord.marked = true;
                        }
                    }
                    origWord = origWord.Next;
                    //In flex mode punctuation does not count towards the length
                    if (WordCounter == Length - 1 || (origWord != null && !origWord.IsPunctuation) || !flexMode)
                    {
                        WordCounter++;
                    }
                }
            }
        }


        internal int MatchWordSimple(Word thisWord, ResourceDictionary ResourceDictionary, bool exactMatch)
        {
            return MatchWordWithOptions(thisWord, ResourceDictionary, new GetMatchPreProcess(Functions.DoNothing), exactMatch, true);
        }

        internal int MatchWordInSetWithFlag(Word thisWord, ResourceDictionary ResourceDictionary, bool exactMatch, Set exclude)
        {
            return MatchWordWithDictionaryItems(thisWord, ResourceDictionary, new GetMatchPreProcess(Functions.DoNothing), exactMatch, true, exclude);
        }

        internal int MatchWordBasic(Word thisWord, ResourceDictionary ResourceDictionary)
        {
            return MatchWordWithDictionaryItems(thisWord, ResourceDictionary, new GetMatchPreProcess(Functions.DoNothing), false, true, null);
        }

        internal int MatchWordAgainstSet(Word thisWord, ResourceDictionary ResourceDictionary, Set exclude)
        {
            return MatchWordWithDictionaryItems(thisWord, ResourceDictionary, new GetMatchPreProcess(Functions.DoNothing), false, true, exclude);
        }

        internal int MatchWordWithProcessor(Word thisWord, ResourceDictionary ResourceDictionary, GetMatchPreProcess preProcessDelegate)
        {
            return MatchWordWithOptions(thisWord, ResourceDictionary, preProcessDelegate, false, true);
        }

        internal int MatchWordWithOptions(Word thisWord, ResourceDictionary ResourceDictionary, GetMatchPreProcess preProcessDelegate, bool exactMatch, bool flexMode)
        {
            return MatchWordWithDictionaryItems(thisWord, ResourceDictionary, preProcessDelegate, exactMatch, flexMode, null);
        }

        /// <summary>
        /// Matches the word against the dictionary, reusing a match already stored on the word where there is one
        /// </summary>
        internal int MatchWordWithDictionaryItems(Word thisWord, ResourceDictionary ResourceDictionary, GetMatchPreProcess preProcessDelegate, bool exactMatch, bool flexMode, Set exclude)
        {
            // The part count of the word is the span an exact match must reach.
            int wordSpan = thisWord.Parts.Count;
            Word origWord = thisWord;
            int foundLength = 0;
            DictionaryDBItem dictionaryDBItem = null;
            // The offset is applied only to find the slot. MarkDictionaryMatches receives the
            // unshifted type and applies the offset itself.
            DictionaryType dictionaryType = ResourceDictionary.DictionaryType > DictionaryType.Contentious ? ResourceDictionary.DictionaryType - intTypeOffset : ResourceDictionary.DictionaryType;
            int typeIndex = (int)dictionaryType;

            if (thisWord.DictionaryMatches[typeIndex] == null)
            {
                foundLength = MatchWordWithPreProcessFlag(thisWord, ResourceDictionary, out dictionaryDBItem, exclude, preProcessDelegate, flexMode);
                // An exact match must cover exactly the word's parts. Otherwise nothing is marked
                // and 0 is returned.
                if (!exactMatch || foundLength == wordSpan)
                {
                    MarkDictionaryMatches(thisWord, ResourceDictionary.DictionaryType, dictionaryDBItem, foundLength, flexMode);
                }
                else
                {
                    foundLength = 0;
                }
            }
            else
            {
                //The word already holds a match, count the words that share it
                Word previousWord = thisWord.Previous;
                // Only the first word of a run sharing one match object reports the length. A word
                // inside such a run returns 0.
                if (previousWord == null || !ReferenceEquals(previousWord.DictionaryMatches[typeIndex], thisWord.DictionaryMatches[typeIndex]))
                {
                    int wordCount = 0;
                    while (thisWord != null)
                    {
                        wordCount++;
                        thisWord = thisWord.Next;
                        // The run ends at the first word whose match is a different instance, or
                        // at the end of the chain.
                        if (thisWord == null || !ReferenceEquals(thisWord.Previous.DictionaryMatches[typeIndex], thisWord.DictionaryMatches[typeIndex]))
                        {
                            if (exactMatch && wordCount != wordSpan)
                                return 0;
                            foundLength = wordCount;
                            break;
                        }
                    }
                }
            }

            // extent is raised but never lowered here.
            if (foundLength > origWord.extent)
            {
                origWord.extent = foundLength;
            }
            return foundLength;
        }

        /// <summary>
        /// Replaces misspelt words with their corrections
        /// </summary>
        public virtual void CorrectMissSpellings()
        {
            for (int index = 0; index < Length; index++)
            {
                Word thisWord = this[index];
                if (Resources.Resources.MissSpell.ContainsKey(thisWord.Value))
                {
                    MissSpellItem missSpelling = (MissSpellItem)Resources.Resources.MissSpell[thisWord.Value].DBItem;
                    // The correction is split with the same sets as the input, so one misspelling
                    // can expand into several words.
                    Sentence correction = new Sentence(missSpelling.CorrectedValue, Name.Resources.Split, Name.Resources.SplitKeep, Name.Resources.SplitAttached);
                    int wordCount = 0;
                    foreach (Word correctedWord in correction)
                    {
                        if (wordCount == 0)
                        {
                            //The first word of the correction replaces the misspelt word
                            Change(index, correctedWord.Value);
                        }
                        else
                        {
                            // Extra correction words are inserted straight after the first one and
                            // carry no copied flags.
                            Insert(index + wordCount, correctedWord.Value);
                        }
                        wordCount++;
                    }
                    // The loop skips past the inserted words so they are not looked up again.
                    // Length is read on every pass because the list grows.
                    index += Math.Max(wordCount - 1, 0);
                }
            }
        }

        /// <summary>
        /// Removes words that repeat the word before them
        /// </summary>
        public void RemoveDuplicateAdjecentWords()
        {
            Word thisWord = BaseFirstWord;
            Word previousWord = null;
            while (thisWord != null)
            {
                if (thisWord == previousWord && thisWord.Length > 1)
                {
                    thisWord.Remove();
                }
                else
                {
                    previousWord = thisWord;
                }
                thisWord = thisWord.Next;
            }
        }

        /// <summary>
        /// This function scans the sentence for hazards and if found returns the number of hazards found
        /// </summary>
        /// <returns>Number of hazards found in sentence</returns>
        public int FindHazards(Set subSplit)
        {
            int hazardsFound = 0, hazardsChecked = 0;
            //hazardsFound is the number of hazards found
            //hazardsChecked is the number of hazards that turned out to be exceptions
            Word thisWord;
            DictionaryDBItem dictionaryItem;
            int dictionaryMatchLength, exceptionMatchLength;

            //Look for hazard dictionary words
            using (IEnumerator<Word> wordEnum = this.GetEnumerator())
            {
                while (wordEnum.MoveNext()) //goes through all words in the sentence
                {
                    thisWord = wordEnum.Current;
                    // The status stays NotChecked until this method runs. Characters in the
                    // exclusion set are ignored when matching hazards.
                    dictionaryMatchLength = MatchWordInSet(thisWord, Resources.Resources.Hazard, out dictionaryItem, Character.Punctuation);
                    if (dictionaryMatchLength > 0)
                    {
                        ApplyDictionaryEntry(thisWord, DictionaryType.Hazards, dictionaryItem, dictionaryMatchLength);
                        hazardsFound++;
                    }
                }
            }


            if (hazardsFound > 0)
            {
                //This is for a possible exception word
                using (IEnumerator<Word> wordEnum = this.GetEnumerator())
                {
                    while (wordEnum.MoveNext())
                    {
                        thisWord = wordEnum.Current;
                        // Exceptions are only searched when at least one hazard was found. Because
                        // hazard slots always overwrite, an exception match replaces the hazard
                        // match on those words.
                        exceptionMatchLength = MatchWordInDictionary(thisWord, Resources.Resources.Hazard.Exceptions, out dictionaryItem);
                        if (exceptionMatchLength > 0)
                        {
                            ApplyDictionaryEntry(thisWord, DictionaryType.Hazards, dictionaryItem, exceptionMatchLength);
                            hazardsChecked++;
                        }
                    }
                }

                // The count of hazards still remaining is found minus checked. When every hazard
                // matched an exception, the status becomes NoneFound.
                if (hazardsFound > hazardsChecked)
                {
                    HazardStat = HazardStatuses.Found;
                }
                else if (hazardsFound == hazardsChecked)
                {
                    HazardStat = HazardStatuses.NoneFound;
                }
            }
            else
            {
                HazardStat = HazardStatuses.NoneFound;
            }


            //After checking the hazards in this sentence, return the number remaining
            return hazardsFound - hazardsChecked;
        }

        /// <summary>
        /// Get a Word object from the parent sentence
        /// Exception is thrown if the index is outside the bounds of the list
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        protected internal Word this[int i]
        {
            get
            {
                return words[i];
            }
        }
        /// <summary>
        /// Iterate through all words in the sentence
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Word> GetEnumerator()
        {
            // The enumerator follows the Next links from the current first word, so it reflects
            // inserts and removals.
            Word first = FirstWord;
            while (first != null)
            {
                // With SkipSmallPunctuationWords set, punctuation words are passed over but the
                // chain is still followed through them.
                if ((!this.SkipSmallPunctuationWords) || ((this.SkipSmallPunctuationWords) && !first.IsPunctuation))
                    yield return first;
                first = first.Next;
            }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        /// <summary>
        /// recall the complete sentence as a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Join(" ", this.Select(w => w.Value));
        }
    }
}
