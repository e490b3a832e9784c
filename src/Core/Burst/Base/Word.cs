/*
 * Models one token of a Sentence as a node in a doubly linked chain. A base word is a span of the
 * sentence text, found by start index and length and read each time it is needed; a non-base word
 * keeps its own string. Each word has two pairs of links. Base links join words that sit next to
 * each other in the source text and are used to read separators. General links are what Next and
 * Previous walk, skipping single-character punctuation when the sentence asks for it. Index,
 * Remove and Split also work on the owner sentence's words list, and the equality operators
 * compare text without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Base
{
    public class Word
    {
        /// <summary>
        /// Number of characters the word covers; for a base word this length, together with
        /// startIndex, selects its span of the sentence text.
        /// </summary>
        private int length;
        /// <summary>
        /// Only non-base words read this; the base constructor leaves it null, so base values
        /// always come from the sentence text.
        /// </summary>
        private string text = null;
        internal Sentence ownerSentence = null;
        private bool isBase = false;
        internal DictionaryDBItemMatch[] matchItems = null;
        internal int itemIndex;
        private bool isPunctuation = false;
        private Word previousBase = null;

        private Word nextBase = null;

        private Word previousLink = null;

        private Word nextLink = null;

        private Word original = null;

        /// <summary>
        /// Stays -1 for words built without a base index, which BaseIndex and Offset then report.
        /// </summary>
        private int startIndex = -1;

        /// <summary>
        /// Read and written through the marked alias, and carried to a replacement word by
        /// CopyFlags.
        /// </summary>
        internal bool isFlagged = false;

        public Word()
        {
        }

        /// <summary>
        /// Builds a non-base word that owns its text; a null string throws on its Length, and
        /// punctuation is detected only for a one-character word.
        /// </summary>
        public Word(string thisWord, Sentence sentence)
        {
            length = thisWord.Length;
            ownerSentence = sentence;
            text = thisWord;
            if (length == 1 && Character.Punctuation.Contains(thisWord[0]) == true)
            {
                isPunctuation = true;
            }
        }

        /// <summary>
        /// Builds a base word that stores no text, only where it sits in sentence.Text, so that
        /// text must still cover baseIndex plus the length whenever the value is read.
        /// </summary>
        public Word(string thisWord, int baseIndex, Sentence sentence)
        {
            isBase = true;
            length = thisWord.Length;
            startIndex = baseIndex;
            ownerSentence = sentence;
            if(length == 1 && Character.Punctuation.Contains(thisWord[0]) == true)
            {
                isPunctuation = true;
            }
        }

        /// <summary>
        /// Appends a base word after previousWord, setting both the base links and the general
        /// links in both directions; previousWord must not be null, since it is dereferenced.
        /// </summary>
        public Word(string thisWord, Word previousWord, int index, Sentence sentence)
            : this(thisWord, index, sentence)
        {
            previousBase = previousWord;
            previousBase.nextBase = this;
            previousLink = previousWord;
            previousWord.nextLink = this;
            if(length == 1 && Character.Punctuation.Contains(thisWord[0]) == true)
            {
                isPunctuation = true;
            }
        }

        protected internal char this[int i]
        {
            get
            {
                // Goes through Value, so for a base word each character read takes a new substring
                // of the sentence text.
                return Value[i];
            }
        }

        public override string ToString()
        {
            if (isBase == true)
            {
                return BaseValue;
            }
            else
            {
                return text;
            }
        }

        public int Length
        {
            get
            {
                return length;
            }
        }

        public int BaseIndex
        {
            get
            {
                return startIndex;
            }
        }

        public int Index
        {
            get
            {
                // A word with no sentence, or whose sentence has no list, reports -1 rather than
                // throwing.
                if (ownerSentence == null || ownerSentence.words == null)
                {
                    return -1;
                }
                // List IndexOf uses Equals, which stays reference-based here, so this finds this
                // instance and not an equal-text word.
                return ownerSentence.words.IndexOf(this);
            }
        }

        public Word NextBase
        {
            get
            {
                return nextBase;
            }
        }

        public Word PreviousBase
        {
            get
            {
                return previousBase;
            }
        }

        public Word Original
        {
            get
            {
                return original;
            }
            set
            {
                original = value;
            }
        }

        public virtual Word Next
        {
            get
            {
                Word result = nextLink;
                // The casts to object make these null checks skip the overloaded == operator,
                // which would otherwise compare text.
                if ((object)result != null && ownerSentence.SkipSmallPunctuationWords == true && result.IsPunctuation == true)
                {
                    // Walks past a run of punctuation words; if only punctuation follows, the
                    // result is null. Example: a, ",", "." with nothing after gives null from
                    // a.Next.
                    while ((object)result != null && result.IsPunctuation == true)
                    {
                        result = result.nextLink;
                    }
                }
                return result;
            }
            set
            {
                // Sets only this side of the link; the neighbour's Previous must be set
                // separately, as Remove does.
                nextLink = value;
            }
        }

        public virtual Word Previous
        {
            get
            {
                Word result = previousLink;
                if ((object)result != null && ownerSentence.SkipSmallPunctuationWords == true && result.IsPunctuation == true)
                {
                    while ((object)result != null && result.IsPunctuation == true)
                    {
                        result = result.previousLink;
                    }
                }
                return result;
            }
            set
            {
                previousLink = value;
            }
        }

        public string BaseValue
        {
            get
            {
                if (isBase == true)
                {
                    // Example: sentence text "Hello world", startIndex 6 and length 5 give
                    // "world".
                    return ownerSentence.Text.Substring(startIndex, Length);
                }
                else
                {
                    return null;
                }
            }
        }

        public string Value
        {
            get
            {
                if (isBase == true)
                {
                    return BaseValue;
                }
                else
                {
                    return text;
                }
            }
        }

        public bool IsBase
        {
            get
            {
                return isBase;
            }
        }

        public bool IsPunctuation
        {
            get
            {
                return isPunctuation;
            }
        }

        public bool ContainsPunctuation
        {
            get
            {
                // Hands the punctuation set and the word's value to the & operator that
                // Character.Punctuation defines, and returns whatever it yields.
                return Character.Punctuation & Value;
            }
        }

        public Sentence Sentence
        {
            get
            {
                return ownerSentence;
            }
        }

        public DictionaryDBItemMatch[] Match
        {
            get
            {
                return matchItems;
            }
        }

        /// <summary>
        /// Steps forward i times through Next, so skipped punctuation does not count. Example:
        /// a→b→c, Skip(2) gives c; if the chain ends first, the result is null; Skip(0) gives this
        /// word.
        /// </summary>
        public Word Skip(int i)
        {
            Word c = this;
            while (i-- > 0)
            {
                if ((object)c == null)
                {
                    break;
                }
                c = c.Next;
            }
            return c;
        }

        public void Add(Word word, bool insertBefore)
        {
        }

        /// <summary>
        /// Next and Previous here skip punctuation when the sentence says so, so the words relinked
        /// are the nearest non-punctuation neighbours; a word with no neighbours is only taken out
        /// of the list.
        /// </summary>
        public void Remove()
        {
            if ((object)Previous == null && (object)Next != null)
            {
                Next.Previous = null;
            }
            else if ((object)Previous != null && (object)Next != null)
            {
                Previous.Next = Next;
                Next.Previous = Previous;
            }
            else if ((object)Next == null && (object)Previous != null)
            {
                Previous.Next = null;
            }
            ownerSentence.words.Remove(this);
        }

        /// <summary>
        /// Unlike Next, this skips punctuation whatever the sentence setting is.
        /// </summary>
        public virtual Word GetNextSkipingPunctuation()
        {
            Word result = nextLink;
            while ((object)result != null && result.isPunctuation == true)
            {
                result = result.nextLink;
            }
            return result;
        }

        /// <summary>
        /// Checks run in order: no next word, then no next base word, then a non-base word. Each
        /// returns early, so only a base word with a base successor reads real text.
        /// </summary>
        public string GetPostSeparator(char removeDuplicates = '\0')
        {
            if ((object)Next == null)
            {
                return PayloadLoader.GetString(54589);
            }
            if ((object)NextBase == null)
            {
                return "";
            }
            if (IsBase == false)
            {
                return PayloadLoader.GetString(54589);
            }

            // Takes the text between this word's end and the next base word's start. Example:
            // BaseIndex 0, Length 5, NextBase.BaseIndex 6 gives Substring(5, 1).
            string separator = Sentence.Text.Substring(BaseIndex + Length, NextBase.BaseIndex - (BaseIndex + Length));
            if (removeDuplicates != '\0')
            {
                return Functions.RemoveDuplicates(separator, removeDuplicates);
            }
            return separator;
        }

        public void Split<T>(int charPosition) where T : Word, new()
        {
            // Only positions below Length are allowed; Split reads BaseValue, which is null for a
            // non-base word.
            if (charPosition >= Length)
            {
                throw new IndexOutOfRangeException("charPostion cannot be Length or greater");
            }

            // Example: BaseIndex 10, value "foobar", charPosition 3 gives "foo" at 10 and "bar" at
            // 13.
            String first = BaseValue.Substring(0, charPosition);
            String second = BaseValue.Substring(charPosition);
            T previous = new T();
            previous.ownerSentence = ownerSentence;
            previous.text = first;
            previous.length = first.Length;
            previous.startIndex = BaseIndex;
            previous.isBase = true;
            T next = new T();
            next.ownerSentence = ownerSentence;
            next.text = second;
            next.length = second.Length;
            next.startIndex = BaseIndex + charPosition;
            next.isBase = true;
            // Looked up by reference so that an equal-text word elsewhere in the sentence is not
            // chosen.
            int index = ownerSentence.words.FindIndex(w => ReferenceEquals(w, this));
            ownerSentence.InsertWord(index, previous);
            ownerSentence.InsertWord(index + 1, next);
            // After the two inserts, the original word has moved from index to index + 2, so this
            // removes it.
            ownerSentence.RemoveWord(index + 2);
        }

        public static implicit operator string(Word w)
        {
            if ((object)w == null)
            {
                return null;
            }
            else
            {
                return w.Value;
            }
        }

        public static bool operator ==(Word lhs, Word rhs)
        {
            bool result = false;
            // Two nulls are equal, exactly one null is unequal, and otherwise the texts are
            // compared after ToUpper, so "The" == "THE" is true.
            if ((object)lhs == null && (object)rhs == null)
            {
                result = true;
            }
            else if (((object)lhs == null) ^ ((object)rhs == null))
            {
                result = false;
            }
            else
            {
                // ToString gives the value of a base or non-base word the same way, so words of
                // either kind compare by text.
                result = (lhs.ToString().ToUpper() == rhs.ToString().ToUpper());
            }

            return result;
        }

        public static bool operator ==(Word lhs, string rhs)
        {
            bool result = false;
            if ((object)lhs == null && rhs == null)
            {
                result = true;
            }
            else if (((object)lhs == null) ^ (rhs == null))
            {
                result = false;
            }
            else
            {
                result = (lhs.ToString().ToUpper() == rhs.ToUpper());
            }

            return result;
        }

        public static bool operator ==(String     lhs, Word rhs)
        {
            bool result = false;
            if (lhs == null && (object)rhs == null)
            {
                result = true;
            }
            else if ((lhs == null) ^ ((object)rhs == null))
            {
                result = false;
            }
            else
            {
                result = (lhs.ToUpper() == rhs.ToString().ToUpper());
            }

            return result;
        }

        public static bool operator !=(Word lhs, Word rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator !=(Word lhs, string rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator !=(string lhs, Word rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            // Equals and GetHashCode stay with object identity, so collections that use them tell
            // apart words with the same text, while == compares text.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal virtual Element CreateElement(DictionaryType dictionaryType)
        {
            // For a non-base word, BaseValue is null and BaseIndex is -1, so those are what the
            // element receives.
            return Element.GetInstance(BaseValue, Value, BaseIndex, null);
        }

        #region Members the 003 sentence, name and address classes call on a word
        /// <summary>
        /// Match slots, indexed by dictionary type (types above Contentious shifted down by the
        /// sentence's TypeOffset).
        /// </summary>
        internal DictionaryDBItemMatch[] DictionaryMatches
        {
            // Allocates the 256 slots the first time it is read, so IsHazard and every alias below
            // always see an array; Match returns the raw field, which may still be null.
            get { return matchItems ?? (matchItems = new DictionaryDBItemMatch[256]); }
        }
        internal DictionaryDBItemMatch[] Matches { get { return DictionaryMatches; } }
        internal DictionaryDBItemMatch[] matches { get { return DictionaryMatches; } }
        internal DictionaryDBItemMatch[] MatchSets { get { return DictionaryMatches; } }
        internal DictionaryDBItemMatch[] DictionaryContents { get { return DictionaryMatches; } }
        internal int extent;
        internal bool marked { get { return isFlagged; } set { isFlagged = value; } }
        internal Sentence sentence { get { return ownerSentence; } set { ownerSentence = value; } }
        protected internal Sentence _Sentence { get { return ownerSentence; } }
        protected internal Word _Next { get { return Next; } set { Next = value; } }
        protected internal Word _Previous { get { return Previous; } set { Previous = value; } }
        public string Text { get { return Value; } }
        public string OriginalValue { get { return (object)original == null ? Value : original.Value; } }
        public int Offset { get { return BaseIndex; } }
        public Word NextSpace { get { return GetNextSkipingPunctuation(); } }
        public Word NextSibling { get { return nextLink; } }
        public Word PrevSibling { get { return previousLink; } }
        public bool IsHazard { get { return DictionaryMatches[(int)DictionaryType.Hazards] != null; } }
        /// <summary>
        /// Builds a new single-item list on each call, so adding to it leaves the word unchanged.
        /// </summary>
        public List<Word> Parts { get { return new List<Word> { this }; } }

        /// <summary>
        /// A replacement word takes over the matches and flags of the word it replaces.
        /// </summary>
        internal void CopyFlags(Word other)
        {
            // Assigns the array reference, so both words then share one match array, and a change
            // made through either is seen by both.
            matchItems = other.matchItems;
            extent = other.extent;
            isFlagged = other.isFlagged;
            // Links back to the replaced word, so OriginalValue returns that word's value instead
            // of this one's.
            original = other;
        }
        #endregion
    }
}
