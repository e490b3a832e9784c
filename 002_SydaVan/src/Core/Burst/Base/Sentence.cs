/*
 * Holds one sentence as words split from a string, kept both in the list words and as a chain of
 * Next/Previous links, and marks those words with dictionary matches. Initialise builds the words
 * and puts the same objects into baseWords, which Insert, Remove and Change leave alone while they
 * edit words and relink neighbours. Lookups walk a ResourceDictionary tree one word at a time to
 * find the longest multi-word entry. MarkDictionaryMatches then stores the result in a per-type
 * slot on each covered word. ResolveMatch, FindHazards and CorrectMissSpellings build on these
 * steps, and each sentence is also chained to sibling sentences and to a Paragraph.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Burst.Functions;
using System.Text;

namespace SydaVan.Core.Burst.Base
{
    /// <summary>
    /// Initialise must run before most members are used, since both word lists and baseValue stay
    /// null until then.
    /// </summary>
    public class Sentence:IEnumerable<Word>
    {
        /// <summary>
        /// Count of words produced by Initialise; later edits to words leave it unchanged.
        /// </summary>
        private int baseLength;
        private string baseValue;
        /// <summary>
        /// Words in their split order, as built by Initialise; Insert, Remove and Change never
        /// touch this list.
        /// </summary>
        internal List<Word> baseWords;
        /// <summary>
        /// Set to the same count as baseLength by Initialise.
        /// </summary>
        private int wordCount;
        /// <summary>
        /// Current words; Insert, Remove and Change edit this list and keep the Next/Previous links
        /// of its words in step with it.
        /// </summary>
        internal List<Word> words;
        /// <summary>
        /// Sibling sentences; Remove() splices this sentence out of the chain by rewriting their
        /// links.
        /// </summary>
        internal Sentence next;
        internal Sentence previous;
        internal Paragraph paragraph;
        /// <summary>
        /// Stays NotChecked until FindHazards sets it.
        /// </summary>
        private HazardStatuses hazardStatus = HazardStatuses.NotChecked;
        /// <summary>
        /// Set by Initialise when any split word is a punctuation word.
        /// </summary>
        internal bool flagged = false;
        /// <summary>
        /// Subtracted from dictionary type values above 1 to get a word's slot index;
        /// MarkDictionaryMatches and ResolveMatch must see the same offset or they read and write
        /// different slots.
        /// </summary>
        private int typeOffset = 0;

        public int TypeOffset
        {
            get
            {
                return typeOffset;
            }
            set
            {
                typeOffset = value;
            }
        }//*End Property

        /// <summary>
        /// Read only by the enumerator, so it changes what foreach sees (for example in
        /// FindHazards) but not the indexer or Length.
        /// </summary>
        protected internal bool SkipSmallPunctuationWords = false;

        /// <summary>
        /// Leaves every field at its default; a subclass calls Initialise to fill the sentence.
        /// </summary>
        public Sentence()
        {
        }//*End Function

        /// <summary>
        /// Splits the text with the three sets and builds one word object per piece, choosing the
        /// Name or Address variants when this is one of those sentence types.
        /// </summary>
        protected void Initialise(String sentence, Set split, Set keep, Set attached)
        {
            List<Functions.WordMatch> sentenceWords = Functions.SplitString.Split(sentence, split, keep, attached);

            // Holds the word built last: the first piece becomes a plain Word, and each later
            // piece becomes a SmallWord given the word built before it.
            Word ad = null;

            baseLength = sentenceWords.Count;
            baseWords = new List<Word>();
            baseValue = sentence;
            wordCount = baseLength;
            words = new List<Word>();

            int i = 0;
            // The loop variable is named words, which hides the field, so the field has to be
            // written as this.words below.
            foreach (Functions.WordMatch words in sentenceWords)
            {
                if (ad == null)
                {
                    // Name.Sentence is tested before Address.Sentence, and the plain classes are
                    // used only when this is neither.
                    if (this is Name.Sentence)
                    {
                        ad = new Name.Word(words.Value, words.Index, (Name.Sentence)this);
                    }
                    else
                    {
                        if (this is Address.Sentence)
                        {
                            ad = new Address.Word(words.Value, words.Index, (Address.Sentence)this);
                        }
                        else
                        {
                            ad = new Word(words.Value, words.Index, this);
                        }
                    }
                }
                else
                {
                    if (this is Name.Sentence)
                    {
                        ad = new Name.SmallWord(words.Value, (Name.Word)ad, words.Index, (Name.Sentence)this);
                    }
                    else
                    {
                        if (this is Address.Sentence)
                        {
                            ad = new Address.SmallWord(words.Value, (Address.Word)ad, words.Index, (Address.Sentence)this);
                        }
                        else
                        {
                            ad = new SmallWord(words.Value, ad, words.Index, this);
                        }
                    }
                }
                // The same object goes into both lists, so changes made to a word through words
                // also show up in baseWords.
                baseWords.Add(ad);
                this.words.Add(ad);

                if (Functions.IsType.PunctuationWord(ad))
                {
                    flagged = true;
                }

                i++;
            }//*End For
        }//*End Function

        public HazardStatuses HazardStatus
        {
            get
            {
                return this.hazardStatus;
            }
        }//*End Property

        public int BaseLength
        {
            get
            {
                return baseLength;
            }
        }//*End Property

        public string BaseValue
        {
            get
            {
                return baseValue;
            }
        }//*End Property

        public Word BaseFirstWord
        {
            get
            {
                return baseWords[0];
            }
        }//*End Property

        public Word BaseLastWord
        {
            get
            {
                return baseWords[baseWords.Count - 1];
            }
        }//*End Property

        public Sentence Next
        {
            get
            {
                return next;
            }
        }//*End Property

        public Sentence Previous
        {
            get
            {
                return previous;
            }
        }//*End Property

        /// <summary>
        /// Follows Next links from FirstWord and adds a space after each word, so "a b" comes back
        /// as "a b " with a trailing space; with no words it returns an empty string. baseValue
        /// must be set, because its Length is read for the capacity.
        /// </summary>
        public string GetValue
        {
            get
            {
                StringBuilder value = new StringBuilder(baseValue.Length);
                Word word = this.FirstWord;
                while (word != null)
                {
                    value.Append(word.Value);
                    value.Append(' ');
                    word = word.Next;
                }
                return value.ToString();
            }
        }

        /// <summary>
        /// The setter only replaces the list slot and relinks nothing; on an empty list it throws.
        /// </summary>
        public Word FirstWord
        {
            get
            {
                return (words.Count > 0 ? words[0] : null);
            }
            set
            {
                this.words[0] = value;
            }
        }//*End Property

        /// <summary>
        /// As with FirstWord, the setter swaps the list entry without touching Next/Previous links.
        /// </summary>
        protected Word LastWord
        {
            get
            {
                return (words.Count > 0 ? words[words.Count - 1] : null);
            }
            set
            {
                this.words[this.words.Count - 1] = value;
            }
        }//*End Property

        /// <summary>
        /// Counts the current words, so it moves with Insert and Remove, unlike BaseLength.
        /// </summary>
        protected internal int Length
        {
            get
            {
                return words.Count;
            }
        }//*End Property

        public Paragraph Paragraph
        {
            get
            {
                return paragraph;
            }
        }//*End Property

        /// <summary>
        /// Puts an existing word at index, makes this sentence its owner, and links it to whatever
        /// neighbours it now has.
        /// </summary>
        protected internal Word Insert(int index, Word newWord)
        {
            try
            {
                if (this is Name.Sentence)
                {
                    newWord.ownerSentence = (Name.Sentence)this;
                }
                else
                {
                    if (this is Address.Sentence)
                    {
                        newWord.ownerSentence = (Address.Sentence)this;
                    }
                    else
                    {
                        newWord.ownerSentence = this;
                    }//*End If
                }//*End If
            }//*End Try
            catch (Exception ex)
            {
                // Any failure while setting the owner is rethrown wrapped in SydaVanException.
                throw new SydaVan.Core.Exceptions.SydaVanException("Sentence inherits the Sentence class and has overridden the Insert method. Change Sentence line 2937 to be generic", ex);
            }//*End Catch

            // After this insert, Length already includes the new word, so index == Length - 1
            // means it went in at the end and has no following word.
            words.Insert(index, newWord);

            // Example: inserting at 1 into [A, B] gives [A, N, B]; A.Next becomes N, N.Previous
            // becomes A, and the next block links N and B.
            if (index != 0)
            {
                this.words[index - 1].SetNext(newWord);
                newWord.SetPrevious(this.words[index - 1]);
            }//*End if

            if (index != this.Length - 1)
            {
                newWord.SetNext(this.words[index + 1]);
                this.words[index + 1].SetPrevious(newWord);
            }//*End if

            return newWord;
        }//*End Function

        /// <summary>
        /// Same as the Word overload, except that it first builds a new SmallWord of the sentence's
        /// own kind from the text.
        /// </summary>
        protected internal Word Insert(int index, string newWord)
        {
            Word ad;
            try
            {
                if (this is Name.Sentence)
                {
                    ad = new Name.SmallWord(newWord, (Name.Sentence)this);
                }
                else
                {
                    if (this is Address.Sentence)
                    {
                        ad = new Address.SmallWord(newWord, (Address.Sentence)this);
                    }
                    else
                    {
                        ad = new SmallWord(newWord, this);
                    }//*End If
                }//*End If
            }//*End Try
            catch (Exception ex)
            {
                throw new SydaVan.Core.Exceptions.SydaVanException("Sentence inherits the Sentence class and has overridden the Insert method. Change Sentence line 3001 to be generic", ex);
            }//*End Catch

            words.Insert(index, ad);

            if (index != 0)
            {
                this.words[index - 1].SetNext(ad);
                ad.SetPrevious(this.words[index - 1]);
            }//*End if

            if (index != this.Length - 1)
            {
                ad.SetNext(this.words[index + 1]);
                this.words[index + 1].SetPrevious(ad);
            }//*End if

            return ad;
        }//*End Function

        /// <summary>
        /// Joins the previous and next sentences to each other, or clears the link on the one
        /// neighbour there is. Then it drops this sentence from its paragraph's list and refreshes
        /// the paragraph.
        /// </summary>
        protected internal void Remove()
        {
            if ((this.Previous == null) && (this.Next != null))
            {
                next.previous = null;
            }
            else
            {
                if ((this.Previous != null) && (this.Next != null))
                {
                    previous.next = this.Next;
                    next.previous = this.Previous;
                }
                else
                {
                    if ((this.Previous != null) && (this.Next == null))
                    {
                        previous.next = null;
                    }//*End If
                }//*End If
            }//*End If

            // A sentence with no paragraph is only unlinked from its siblings.
            if (this.Paragraph != null)
            {
                this.paragraph.m_baseSentence.Remove(this);
                this.paragraph.Refresh();
            }//*End If
        }//*End Function

        /// <summary>
        /// Relinks the neighbours around words[index] before removing it, while the indexes still
        /// point at the old positions. The removed word's own links are left as they were.
        /// </summary>
        protected internal void Remove(int index)
        {
            if (index > 0)
            {
                // Middle word: its previous and next words are joined to each other.
                if (index < this.Length - 1)
                {
                    this.words[index - 1].SetNext(this.words[index + 1]);
                    this.words[index + 1].SetPrevious(this.words[index - 1]);
                }//*End if

                // Last word (index > 0): the word before it becomes the new end of the chain.
                if (index == this.Length - 1)
                {
                    if (this.Length > 1)
                    {
                        this.words[index - 1].SetNext(null);
                    }//*End if
                }//*End if
            }//*End if

            // First word: the following word, if there is one, loses its Previous link.
            if (index == 0)
            {
                if (this.Length > 1)
                {
                    this.words[index + 1].SetPrevious(null);
                }//*End if
            }//*End if

            this.words.RemoveAt(index);
        }//*End Function

        /// <summary>
        /// Replaces the word at index with a new SmallWord holding thisWord. The old word moves to
        /// index + 1 when the new one is inserted, CopyFrom takes over from it, and Remove(index +
        /// 1) then joins the new word to the one after.
        /// </summary>
        protected internal void Change(int index, String thisWord)
        {
            Word ad = null;
            ad = this.Insert(index, thisWord);
            ad.CopyFrom(this[index + 1]);
            this.Remove(index + 1);
        }//*End Function

        /// <summary>
        /// Longest-match lookup with no character set to strip, an unchanged key and punctuation
        /// skipping; it gives back the matched word count and the entry's item.
        /// </summary>
        internal int LookupDictionaryItem(Word word, ResourceDictionary dictionary, out DictionaryDBItem dbItem)
        {
            int result = LookupDictionaryItemInSet(word, dictionary, out dbItem, null);
            return result;
        }//*End Function

        internal int LookupDictionaryItemInSet(Word word, ResourceDictionary dictionary, out DictionaryDBItem dbItem, Set set)
        {
            int result = LookupMatch(word, dictionary, out dbItem, set, new GetMatchPreProcess(Functions.DoNothing));
            return result;
        }//*End Function

        /// <summary>
        /// The shown lookups pass 0 as the length argument given to preProcess.
        /// </summary>
        internal int LookupMatch(Word word, ResourceDictionary dictionary, out DictionaryDBItem dbItem, Set set, GetMatchPreProcess preProcess)
        {
            int result = FindMatchLength(word, dictionary, out dbItem, set, preProcess, 0, true);
            return result;
        }//*End Function

        internal int LookupMatchWithFlag(Word word, ResourceDictionary dictionary, out DictionaryDBItem dbItem, Set set, GetMatchPreProcess preProcess, bool skipPunctuation)
        {
            int result = FindMatchLength(word, dictionary, out dbItem, set, preProcess, 0, skipPunctuation);
            return result;
        }//*End Function

        /// <summary>
        /// Walks the dictionary tree from word, one word per level, and returns the word count up
        /// to the deepest node that has a DBItem. dbItem is set to that node's item, or null when
        /// nothing matched.
        /// </summary>
        internal int FindMatchLength(Word word, ResourceDictionary dictionary, out DictionaryDBItem dbItem, Set set, GetMatchPreProcess preProcess, int length, bool skipPunctuation)
        {
            int i = 0;
            int result = 0;
            Resources.WordMatch bestMatch = null;
            bool isExact = false;
            dbItem = null;
            StringBuilder match;
            string key;
            // The key is built from MatchValue with the set's characters removed when a set is
            // given, and otherwise from ToString(). The same choice is repeated for every later
            // word.
            if ((word != null) && (set != null))
            {
                match = new StringBuilder();
                match.Append(Functions.CleanWords.ForMatching(Functions.CleanWords.Remove(word.MatchValue, set, null)));
            }
            else
            {
                match = new StringBuilder();
                if (word != null)
                {
                    match.Append(Functions.CleanWords.ForMatching(word.ToString()));
                }//*End If
            }//*End If

            key = (preProcess(match.ToString(), length));
            // When the first word's key is not in the dictionary, the result is 0 and dbItem stays
            // null.
            if (dictionary.ContainsKey(key) == false)
            {
                return result;
            }//*End If

            Resources.WordMatch thisResource;
            thisResource = dictionary[key];

            // Example with a "new" node that has no item and a "york" child that has one, and the
            // words New York City: the "new" node moves to York (i = 1) and down to "york". That
            // node sets result = 2 and moves to City, which has no child node, so 2 is returned.
            while ((thisResource != null) && (word != null) && (isExact == false))
            {
                // A node with an item counts as a complete entry, so result and bestMatch move up
                // to this depth.
                if (thisResource.DBItem != null)
                {
                    i++;
                    bestMatch = thisResource;
                    result = i;

                    if (skipPunctuation)
                    {
                        // With skipPunctuation on, CopyWords.Definition picks the next word
                        // instead of the plain Next link.
                        word = Functions.CopyWords.Definition(word);
                    }
                    else
                    {
                        word = word.Next;
                    }//*End If

                    if ((word != null) && (set != null))
                    {
                        match = new StringBuilder();
                        match.Append(Functions.CleanWords.ForMatching(Functions.CleanWords.Remove(word.MatchValue, set, null)));
                    }
                    else
                    {
                        match = new StringBuilder();
                        if (word != null)
                        {
                            match.Append(Functions.CleanWords.ForMatching(word.ToString()));
                        }//*End If
                    }//*End If

                    key = (preProcess(match.ToString(), length));
                    if (thisResource.NextItems.ContainsKey(key))
                    {
                        thisResource = thisResource.NextItems[key];
                    }
                    else
                    {
                        thisResource = null;
                    }//*End If
                }
                else
                {
                    if (skipPunctuation)
                    {
                        word = Functions.CopyWords.Definition(word);
                    }
                    else
                    {
                        word = word.Next;
                    }//*End If

                    if ((word != null) && (set != null))
                    {
                        match = new StringBuilder();
                        match.Append(Functions.CleanWords.ForMatching(Functions.CleanWords.Remove(word.MatchValue, set, null)));
                    }
                    else
                    {
                        match = new StringBuilder();
                        if (word != null)
                        {
                            match.Append(Functions.CleanWords.ForMatching(word.ToString()));
                        }//*End If
                    }//*End If

                    key = (preProcess(match.ToString(), length));
                    i++;
                    if (word != null)
                    {
                        if (thisResource.NextItems.ContainsKey(key) == false)
                        {
                            // The next word has no child under this prefix node, so the walk ends
                            // here. The last complete entry found earlier (or 0) is what gets
                            // returned.
                            isExact = true;
                        }
                    }//*End If

                    if (thisResource.NextItems.ContainsKey(key))
                    {
                        thisResource = thisResource.NextItems[key];
                    }
                    else
                    {
                        thisResource = null;
                    }//*End If
                }//*End If
            }//*End while

            // The walk has ended because the tree path ran out, the words ran out, or a prefix
            // node had no child for the next word.
            dbItem = (bestMatch == null ? null : bestMatch.DBItem);
            return result;
        }//*End Function

        internal void ApplyDictionaryItem(Word word, DictionaryType type, DictionaryDBItem dbItem, int length)
        {
            MarkDictionaryMatches(word, type, dbItem, length, true);
        }//*End Function

        /// <summary>
        /// Stores one shared DictionaryDBItemMatch in the type's slot of each word covered by the
        /// match, starting at word. With length 0 or less it does nothing.
        /// </summary>
        internal void MarkDictionaryMatches(Word word, DictionaryType type, DictionaryDBItem dbItem, int length, bool skipPunctuation)
        {
            if (length > 0)
            {
                int Matches = 0;
                DictionaryDBItemMatch exactMatches = new DictionaryDBItemMatch(dbItem, length);
                bool isExact;

                int i;
                // Example: a type value of 5 with typeOffset 2 gives slot 3; values 0 and 1 are
                // used as they are.
                if ((int)type > 1)
                {
                    i = (int)type - typeOffset;
                }
                else
                {
                    i = (int)type;
                }//*End If

                while (Matches < length && word != null)
                {
                    // Only empty slots are filled, except for Hazards, which always overwrites
                    // what the slot holds.
                    if (word.ResourceDictionaryItems[i] == null || type == DictionaryType.Hazards)
                    {
                        word.ResourceDictionaryItems[i] = exactMatches;

                        // itemIndex only grows, so a word keeps the longest match length written
                        // to it.
                        isExact = (length > word.itemIndex);
                        if (isExact)
                        {
                            word.itemIndex = length;
                        }
                        // The Contentious type and the type with value 0 don't set isFlagged.
                        if (!(word.isFlagged) && ((type != DictionaryType.Contentious) && (type != 0)))
                        {
                            word.isFlagged = true;
                        }
                    }//*End If

                    word = word.Next;

                    // With skipPunctuation on, a small punctuation word that comes next is still
                    // marked but does not use up the count. Example: length 2 over "St", ".",
                    // "John" marks all three words. The first test makes sure the final counted
                    // word ends the loop even if punctuation follows it.
                    if (Matches == length - 1 || (word != null && Functions.IsType.SmallPunctuationWord(word) == false) || skipPunctuation == false)
                    {
                        Matches++;
                    }//*End If
                }//*End while
            }//*End If
        }//*End Sub

        /// <summary>
        /// Every shown Find* overload goes through ResolveMatch with DoNothing, punctuation
        /// skipping and no set, except where a set, a preProcess or requireFull is passed in.
        /// </summary>
        internal int FindDictionaryMatch(Word word, ResourceDictionary dictionary, bool requireFull)
        {
            int i = 0;
            i = FindMatchWithOptions(word, dictionary, new GetMatchPreProcess(Functions.DoNothing), requireFull, true);
            return i;
        }//*End Function

        internal int FindMatchWithSet(Word word, ResourceDictionary dictionary, bool requireFull, Set set)
        {
            int i = 0;
            i = ResolveMatch(word, dictionary, new GetMatchPreProcess(Functions.DoNothing), requireFull, true, set);
            return i;
        }//*End Function

        internal int FindDictionaryEntry(Word word, ResourceDictionary dictionary)
        {
            return ResolveMatch(word, dictionary, new GetMatchPreProcess(Functions.DoNothing), false, true, null);
        }//*End Function

        internal int FindEntryInSet(Word word, ResourceDictionary dictionary, Set set)
        {
            int i = 0;
            i = ResolveMatch(word, dictionary, new GetMatchPreProcess(Functions.DoNothing), false, true, set);
            return i;
        }//*End Function

        internal int FindMatchByProcessor(Word word, ResourceDictionary dictionary, GetMatchPreProcess preProcess)
        {
            return FindMatchWithOptions(word, dictionary, preProcess, false, true);
        }//*End Function

        internal int FindMatchWithOptions(Word word, ResourceDictionary dictionary, GetMatchPreProcess preProcess, bool requireFull, bool skipPunctuation)
        {
            int i = 0;
            i = ResolveMatch(word, dictionary, preProcess, requireFull, skipPunctuation, null);
            return i;
        }//*End Function

        /// <summary>
        /// Returns how many words from word match this dictionary. If the type's slot is empty it
        /// looks the match up and marks it; otherwise it measures the run already marked. The start
        /// word's itemIndex is raised to the result.
        /// </summary>
        internal int ResolveMatch(Word word, ResourceDictionary dictionary, GetMatchPreProcess preProcess, bool requireFull, bool skipPunctuation, Set set)
        {
            int i = 0;
            // When requireFull is set, the matched word count has to equal m, the value
            // CountLetters gives for the start word's Value.
            int m = (Functions.Misc.CountLetters(word.Value));
            Word copiedWord = word;

            DictionaryDBItem dbItem;
            int k;
            // Uses the same slot mapping as MarkDictionaryMatches.
            if ((int)dictionary.DictionaryType > 1)
            {
                k = (int)dictionary.DictionaryType - typeOffset;
            }
            else
            {
                k = (int)dictionary.DictionaryType;
            }//*End If

            if (word.ResourceDictionaryItems[k] == null)
            {
                i = LookupMatchWithFlag(word, dictionary, out dbItem, set, preProcess, skipPunctuation);

                // A match that fails the requireFull check is neither marked nor returned; the
                // result becomes 0.
                if ((requireFull == false) || (i == m))
                {
                    MarkDictionaryMatches(word, dictionary.DictionaryType, dbItem, i, skipPunctuation);
                }
                else
                {
                    i = 0;
                }//*End If
            }//*End If
            else
            {
                // The slot is already filled. When the Base copy holds a different item object, or
                // there is no Base copy, the length is measured by walking forward until a word's
                // item object stops matching its Base copy's item object, a word has no Base copy,
                // or the words run out.
                Word u = Functions.CopyWords.Base(word);
                // When the Base copy holds the same item object, i stays 0.
                if ((u != null && !object.ReferenceEquals(u.ResourceDictionaryItems[k], word.ResourceDictionaryItems[k])) || u == null)
                {
                    int j = 0;
                    while (word != null)
                    {
                        j++;
                        word = word.Next;

                        if (word == null || Functions.CopyWords.Base(word) == null || !object.ReferenceEquals(Functions.CopyWords.Base(word).ResourceDictionaryItems[k], word.ResourceDictionaryItems[k]))
                        {
                            if ((requireFull == false) || (j == m))
                            {
                                i = j;
                                break;
                            }//*End If

                            // Returning here skips the itemIndex update below.
                            return 0;
                        }//*End If
                    }//*End while
                }//*End If
            }//*End if

            // copiedWord keeps the start word, because word was moved forward by the walk above.
            if (i > copiedWord.itemIndex)
            {
                copiedWord.itemIndex = i;
            }//*End If

            return i;
        }//*End Function

        /// <summary>
        /// Looks up each word's MatchValue in the MissSpellings table and turns the correction into
        /// words through DoQuery. The first correction word replaces the current one and any
        /// further ones are inserted after it.
        /// </summary>
        public virtual void CorrectMissSpellings()
        {
            int i = 0;
            // The bound is the current Length, which grows as correction words are inserted.
            while (i < this.Length)
            {
                Word thisName = this[i];

                if (Functions.SQLLite.MissSpellings.It().ContainsKey(thisName.MatchValue) == true)
                {
                    Resources.MissSpellItem item = (Resources.MissSpellItem)Functions.SQLLite.MissSpellings.It()[thisName.MatchValue].DBItem;
                    // foundSet is a temporary sentence that only supplies the correction's words,
                    // as printed by PrettyPrint.
                    Sentence foundSet = Functions.Misc.DoQuery(item.Correction, Functions.SQLLite.MissSpellings.GetMatch.It(), Functions.SQLLite.MissSpellings.Compare.It(), Functions.SQLLite.MissSpellings.Add.It());
                    int j = 0;
                    foreach (Word thatItem in foundSet)
                    {
                        // j counts correction words: 0 goes through Change at i, and each later
                        // one is inserted at i + j, right after the one before.
                        switch (j)
                        {
                            case 0:
                                this.Change(i, Functions.Show.PrettyPrint(thatItem.MatchValue));
                                break;
                            default:
                                this.Insert(i + j, Functions.Show.PrettyPrint(thatItem.MatchValue));
                                break;
                        }//*End switch
                        j++;
                    }//*End foreach
                    // Moves past the inserted words. Example: a two-word correction gives j = 2,
                    // so i grows by 1 here and by 1 more below, landing on the word after the
                    // correction. An empty correction leaves the word unchanged and moves on by
                    // one.
                    i += Math.Max(j - 1, 0);
                }//*End If
                i++;
            }//*End while
        }//*End Function

        /// <summary>
        /// Drops a word only when its text equals, in any case, the one before it (Word's ==
        /// compares the upper-cased text) and its Length is above 1.
        /// </summary>
        public void RemoveDuplicateAdjecentWords()
        {
            // ad is the word being tested and bd the last word that was kept.
            Word ad, bd;
            ad = this.FirstWord;
            bd = null;

            while (ad != null)
            {
                // bd is not moved past a removed word, so in a run of three equal words the second
                // and third are both compared with the first.
                if (ad == bd && ad.Length > 1)
                {
                    ad.Remove();
                }
                else
                {
                    bd = ad;
                }//*End If

                ad = ad.Next;
            }//*End While

        }//*End Function

        /// <summary>
        /// Counts hazard entries that start at each word and marks them. If any were found, it
        /// counts exception entries and marks them too, then sets hazardStatus. The subSplit
        /// argument is not read.
        /// </summary>
        public int FindHazards(Resources.Set subSplit)
        {
            int Matches = 0;
            int Misses = 0;

            Word patternWord = null;
            DictionaryDBItem exactMatch = null;
            int matchCount = 0;

            // Goes through the enumerator, so small punctuation words are skipped here when
            // SkipSmallPunctuationWords is set.
            foreach (Word thisWord in this)
            {
                patternWord = thisWord;
                // The Spelling dictionary is searched with SpellingSet characters removed from
                // each word.
                matchCount = this.LookupDictionaryItemInSet(patternWord, Functions.Misc.Spelling(), out exactMatch, Functions.Misc.SpellingSet());
                if (matchCount > 0)
                {
                    Matches++;
                    this.ApplyDictionaryItem(patternWord, Resources.DictionaryType.Hazards, exactMatch, matchCount);
                }//*End If
            }//*End foreach

            if (Matches > 0)
            {
                // Exception entries are looked up without a set and are also written as Hazards.
                // Because Hazards always overwrites, they replace the earlier marks on the words
                // they cover.
                foreach (Word thisWord in this)
                {
                    patternWord = thisWord;
                    int exceptionsFound = this.LookupDictionaryItem(patternWord, Functions.Misc.Spelling().Exceptions, out exactMatch);

                    if (exceptionsFound > 0)
                    {
                        Misses++;
                        this.ApplyDictionaryItem(patternWord, Resources.DictionaryType.Hazards, exactMatch, exceptionsFound);
                    }//*End If
                }//*End foreach

                // Example: 3 hazard starts and 1 exception give Found and a return of 2. Equal
                // counts give NoneFound. When exceptions outnumber matches, the status is left as
                // it was.
                if (Matches > Misses)
                {
                    this.hazardStatus = Sentence.HazardStatuses.Found;
                }
                else
                {
                    if (Matches == Misses)
                    {
                        this.hazardStatus = Sentence.HazardStatuses.NoneFound;
                    }
                }//*End If
            }
            else
            {
                this.hazardStatus = Sentence.HazardStatuses.NoneFound;
            }//*End If

            // Can be negative when exceptions outnumber matches.
            return (Matches - Misses);
        }//*End Function

        /// <summary>
        /// Indexes the current words list, so it includes small punctuation words and throws when i
        /// is out of range.
        /// </summary>
        protected internal Word this[int i]
        {
            get
            {
                return words[i];
            }
        }//*End Property

        #region IEnumerable Members
        /// <summary>
        /// Walks Next links from FirstWord rather than the words list. Small punctuation words
        /// are left out only when SkipSmallPunctuationWords is set.
        /// </summary>
        public IEnumerator<Word> GetEnumerator()
        {
            // The sequence is produced lazily: Next is read only after each yield, so links
            // changed during a foreach change what comes after.
            Word Word;
            Word = this.FirstWord;
            while (Word != null)
            {
                if (SkipSmallPunctuationWords == false || Functions.IsType.SmallPunctuationWord(Word) == false)
                {
                    yield return Word;
                }
                Word = Word.Next;
            }
        }

        #endregion
        #region IEnumerable Members
        /// <summary>
        /// The generic enumerator also implements IEnumerator, so the cast always succeeds.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Has the trailing space that GetValue adds.
        /// </summary>
        public override string ToString()
        {
            return this.GetValue;
        }//*End Function

        /// <summary>
        /// Result of FindHazards; NotChecked is the value a sentence starts with.
        /// </summary>
        public enum HazardStatuses
        {
            NotChecked = 0,
            NoneFound = 1,
            Found = 2
        }

        /// <summary>
        /// Takes the cleaned key text and the length given to FindMatchLength, and returns the key
        /// used to index the dictionary.
        /// </summary>
        public delegate string GetMatchPreProcess(string inString, int Length);
    }//*End*/
}
