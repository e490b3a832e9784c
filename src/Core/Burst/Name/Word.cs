using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
    /// <summary>
    /// Class that represents a word within a sentence
    /// </summary>
    public class Word : Base.Word
    {
        /// <summary>
        /// GeneralWordStatus, PatternType and RuleAllocatedType each hold a WordTypes value.
        /// Lookups in this file branch only on RuleAllocatedType.
        /// </summary>
        public Word.WordTypes GeneralWordStatus;

        internal StringBuilder TextBuffer;
        internal bool IsPrefixed;
        internal bool IsUpperCase;
        internal bool IsNumeric;
        internal bool IsSkipped;

        /// <summary>
        /// RuleMatchSet - The datatype has a visible List&lt;Word&gt;
        /// </summary>
        public System.Collections.Generic.List<Word> RuleMatchSet;

        /// <summary>
        /// Describes the type of word [Main use is regards overriding salutations or titles when pattern might suggest forename or territory.]
        /// </summary>
        public Word.WordTypes PatternType;

        /// <summary>
        /// Describes the type of word identfied during rule analysis
        /// </summary>
        public Word.WordTypes RuleAllocatedType;

        public Word() { }
        public Word(string thisWord, Sentence sentence) : base(thisWord, sentence) { }
        public Word(string thisWord, int baseIndex, Sentence sentence) : base(thisWord, baseIndex, sentence) { }
        public Word(string thisWord, Word previousWord, int index, Sentence sentence) : base(thisWord, previousWord, index, sentence) { }
        public Word(string thisWord) : base(thisWord, (Sentence)null) { }

        internal DictionaryDBItemMatch NoiseMatch => Matches[(int)DictionaryType.Noise];
        internal DictionaryDBItemMatch AndMatch => Matches[(int)DictionaryType.And];
        internal DictionaryDBItemMatch TitleMatch => Matches[(int)DictionaryType.Title];
        internal DictionaryDBItemMatch AffixMatch => Matches[(int)DictionaryType.Affix];
        internal DictionaryDBItemMatch PrepositionMatch => Matches[(int)DictionaryType.Preposition];
        internal DictionaryDBItemMatch ForenameMatch => Matches[(int)DictionaryType.Forename];
        internal DictionaryDBItemMatch TerritoryMatch => Matches[(int)DictionaryType.Territory];
        internal DictionaryDBItemMatch SurnameMatch => Matches[(int)DictionaryType.Surname];
        internal bool IsSmallPunctuation => IsPunctuation;
        internal TitleItem TitleItem => Title;
        internal ForenameItem ForenameItem => Forename;
        internal AffixItem AffixItem => Affix;
        internal Word NextWord => (Word)Next;
        internal string Info => Hazard == null ? null : Hazard.Status.ToString();
        internal int OffsetInSentence => Offset;
        internal int LengthInSentence => Length;
        internal bool IsAtomised => !IsBase;
        internal int Position => Offset;
        internal WordCulture Culture => WordCulture.Default;

        /// <summary>
        /// The split sets words are made with (Sentence's split, keep and attached sets).
        /// </summary>
        internal static Set ShallowCopy() => Resources.SplitKeep;

        /// <summary>
        /// How words are joined and characters converted when a name is put back together.
        /// </summary>
        internal class WordCulture
        {
            internal static readonly WordCulture Default = new WordCulture();
            internal char StringWordSeparator = ' ';
            internal string ConvertChar(string text) => text;
        }

        public ForenameItem Forename
        {
            get
            {
                // Each property reads a fixed slot of matches and casts the item it holds, so a slot
                // must always hold the dictionary type its property expects, or the cast throws.
                return (ForenameItem)matches[3];
            }
        }

        public HazardItem Hazard
        {
            get
            {
                return (HazardItem)matches[0];
            }
        }

        public NoiseItem Noise
        {
            get
            {
                return (NoiseItem)matches[4];
            }
        }

        public AndItem And
        {
            get
            {
                return (AndItem)matches[5];
            }
        }

        public TitleItem Title
        {
            get
            {
                return (TitleItem)matches[6];
            }
        }

        public AffixItem Affix
        {
            get
            {
                return (AffixItem)matches[2];
            }
        }

        public PrepositionItem Preposition
        {
            get
            {
                return (PrepositionItem)matches[8];
            }
        }

        public TerritoryItem Territory
        {
            get
            {
                return (TerritoryItem)matches[9];
            }
        }

        public SurnameItem Surname
        {
            get
            {
                return (SurnameItem)matches[10];
            }
        }

        public ContentiousItem Contentious
        {
            get
            {
                return (ContentiousItem)matches[11];
            }
        }

        /// <summary>
        /// The sentence that contains this word
        /// </summary>
        public new Name.Sentence Sentence
        {
            get
            {
                // This cast requires that the base sentence is always a Name.Sentence.
                return (Name.Sentence)base.Sentence;
            }
        }

        /// <summary>
        /// The next word in the sequence. Null if there is no next value.
        /// </summary>
        new public Name.Word Next
        {
            get
            {
                return (Name.Word)base.Next;
            }
            set
            {
                base.Next = value;
            }
        }

        /// <summary>
        /// The previous word in the sequence. Null if there is no previous value.
        /// </summary>
        new public Name.Word Previous
        {
            get
            {
                return (Name.Word)base.Previous;
            }
            set
            {
                base.Previous = value;
            }
        }

        /// <summary>
        /// Enumeration of different types of name word
        /// </summary>
        public enum WordTypes :
            int
        {
            /// <summary>
            /// Each value is the character code of the symbol in its comment, so a word type can be
            /// written as one character in a pattern string. Generation and Roman share 103, and
            /// Undefined and NoTitle share 63, so converting those codes back to the enum cannot
            /// tell the two names apart.
            /// </summary>
            Undefined = 63,

            Initial = 105, // i
            NumericsPresent = 110, // n
            Generation = 103, // g
            Roman = 103, // g
            HyphenOnly = 104, // h
            CommaOnly = 44, // ,
            Noise = 120, // x

            // Discreet Patterns for Words in a name
            TwoCharsNoVowelsUpper = 33, // !
            TwoCharsNoVowelsNatural = 34, // ""
            TwoCharsVowelsUpper = 35, // #
            TwoCharsVowelsNatural = 36, // $
            ThreeCharsNoVowelsUpper = 37, // %
            ThreeCharsNoVowelsNatural = 94, // ^
            ThreeCharsVowelsUpper = 64, // @
            ThreeCharsVowelsNatural = 42, // *
            OverThreeCharsNoVowelsUpper = 40, // (
            OverThreeCharsNoVowelsNatural = 41, // )
            OverThreeCharsVowelsUpper = 95, // _
            OverThreeCharsVowelsNatural = 43, // +

            // Metadata
            Affix = 97, // a
            EchoTitle = 101, // e

            // Analysed for rules
            Forename = 102, // f
            TeritoryPreposition = 107, // k
            Territory = 108, // l
            DefinateSurnamePrefix = 109, // m
            AndOthers = 111, // o
            PeerageTitle = 112, // p
            SurnamePrefix = 114, // r
            Surname = 115, // s
            Title = 116, // t
            SurnamePrefixUC = 117, // O
            SurnamePrefixLC = 119, // w
            CareOf = 121, // y
            FAO = 122, // z
            And = 38, // &

            // Used during rule anaylsis and rule processing - for reporting purposes
            RepeatedWord = 126, // ~
            BeginningOfContentiousWord = 60, // <
            EndOfContentiousWord = 62, // >
            NoTitle = 63, // '?'
            JointPersonSeparator = 47, // /
            Continuation = 61, // =
            SkipOver = 45, // -
            Hazard = 163 // ?4
        }

        /// <summary>
        /// Gets the value that represents this word based on a linked
        /// analysed rule declaring how to decipher groups of words
        /// </summary>
        /// <returns>String</returns>
        public string GetValueUsingRule()
        {
            return GetValueUsingRule(true);
        }

        /// <summary>
        /// Gets the value that represents this word based on a linked
        /// analysed rule declaring how to decipher groups of words
        /// </summary>
        /// <param name="withSeparator">True if the culture string separator should be used to separate words in a compound word.</param>
        /// <returns>String</returns>
        public string GetValueUsingRule(bool withSeparator)
        {
            StringBuilder value = null;

            // A word with no matched group returns its own Value unchanged, without touching the
            // separator.
            if (RuleMatchSet == null)
                return Value;
            else
            {
                // This is only a starting capacity; the builder grows if a group is longer.
                value = new StringBuilder(Length * 3);

                value.Append(Value);

                if (withSeparator)
                    value.Append(Culture.StringWordSeparator.ToString());

                foreach (Name.Word word in RuleMatchSet)
                {
                    // Nested words are always rebuilt with separators, because the parameterless
                    // overload passes true, whatever withSeparator is at this level.
                    value.Append(word.GetValueUsingRule());

                    if (withSeparator)
                        value.Append(word.Culture.StringWordSeparator.ToString());
                }

                // Only trailing spaces are stripped, so the separator appended after the last word
                // disappears only when it is a space. For example, "Van", "Der" and "Berg" joined
                // with spaces become "Van Der Berg " and then "Van Der Berg".
                while (value.Length > 0 && value[value.Length - 1] == ' ')
                    value.Length--;
            }

            return value.ToString();
        }

        /// <summary>
        /// Gets whether the word is an intermediate word in a pattern of greater than two words.
        /// </summary>
        /// <returns>True when the word is an intermediary word.</returns>
        public bool IsRuleSetContinuation()
        {
            bool isThereAdjoiningContinuation = false;

            if (RuleMatchSet == null)
                return isThereAdjoiningContinuation;
            else
            {
                foreach (Name.Word word in RuleMatchSet)
                {
                    // The result is true as soon as any word in the group has EndOfContentiousWord
                    // as its allocated type. A null group gives false.
                    if (word.RuleAllocatedType == WordTypes.EndOfContentiousWord)
                    {
                        isThereAdjoiningContinuation = true;
                        break;
                    }

                }
            }

            if (isThereAdjoiningContinuation)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Overrideable function for returning an element from the correct dictionary resource
        /// </summary>
        /// <param name="type">Dictionary Type</param>
        /// <returns>Data Object from Resource dictionary</returns>
        internal override SydaVan.Core.Burst.Base.Element CreateElement(DictionaryType type)
        {
            int wordOffset = this.OffsetInSentence;
            int wordEnd = 0;

            if (this.RuleMatchSet != null)
            {
                // The group's text runs from this word's start to the end of the last word in
                // RuleMatchSet, so the gaps between words are kept. A non-null RuleMatchSet must
                // hold at least one word, or the index here fails.
                wordEnd = this.RuleMatchSet[this.RuleMatchSet.Count - 1].OffsetInSentence + this.RuleMatchSet[this.RuleMatchSet.Count - 1].LengthInSentence;
            }
            else
            {
                wordEnd = this.OffsetInSentence + this.LengthInSentence;
            }

            // Substring throws if the computed span runs past the sentence value, so offsets and
            // lengths must refer to this Sentence.
            string word =
                
                (this.Sentence.Value.Substring(wordOffset, wordEnd - wordOffset));

            string searchWord = null;

            // Initials are looked up with a trailing full stop. For example, "J" after culture
            // conversion is searched as "J.".
            if(this.RuleAllocatedType == WordTypes.Initial)
                searchWord = (this.Culture.ConvertChar(this.Value) + ".");
            else
                searchWord = (this.Culture.ConvertChar(this.Value));

            Base.Element dataItem = null;

            // Atomised words never carry a dictionary item, whatever type was asked for.
            if (this.IsAtomised)
            {
                dataItem = Base.Element.GetInstance(
                    word,
                    searchWord,
                    this.OffsetInSentence,
                    null);
                return dataItem;
            }

            // Any surname-prefix type is looked up in slot 8 of matches, the slot the Preposition
            // property reads. Every other word is looked up in slot 10, the Surname slot.
            if (type == DictionaryType.Surname)
            {
                // If its a surname then we make use of the distinct surname and then surname prefix strings
                if (this.RuleAllocatedType == WordTypes.DefinateSurnamePrefix ||
                    this.RuleAllocatedType == WordTypes.SurnamePrefix ||
                    this.RuleAllocatedType == WordTypes.SurnamePrefixLC ||
                    this.RuleAllocatedType == WordTypes.SurnamePrefixUC)
                {
                    dataItem =
                        Base.Element.GetInstance(
                        word,
                        searchWord,
                        this.OffsetInSentence,
                        matches[8]);
                }
                else
                {
                    dataItem = Base.Element.GetInstance(
                        word,
                        searchWord,
                        this.OffsetInSentence,
                        matches[10]);
                }
            }
            else if (type != DictionaryType.None)
            {
                // The numeric value of DictionaryType is used directly as the index into matches,
                // so that enum's values must line up with the slots the properties above read.
                int convertedResourceType = (int)type;
                dataItem =
                    Base.Element.GetInstance(
                    word,
                    searchWord,
                    this.OffsetInSentence,
                    matches[convertedResourceType]);
            }
            else
            {
                // DictionaryType.None yields an element with no dictionary item, the same result
                // an atomised word gets.
                dataItem = Base.Element.GetInstance(
                        word,
                        searchWord,
                        this.OffsetInSentence,
                        null);
            }
            return dataItem;
        }
    }
}
