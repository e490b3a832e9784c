/*
 * Gives a name word typed access to its dictionary match items and lets a rule merge it with the
 * words in RuleMatchSet. GetValueUsingRule joins this word's Value with those words' values for
 * output. _lookupOnDictionary takes the sentence text from this word's start to the end of the
 * last merged word and hands it to Rules.YieldUsingRuleString. The item it passes along depends on
 * SkipDictionaryLookup, then the dictionary type, then RuleAllocatedType.
 */
using System.Collections.Generic;
using System.Text;

using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
    public class Word : SydaVan.Core.Burst.Base.Word
    {
        #region Backing Fields

        internal System.Text.StringBuilder valueBuilder;

        internal bool valueCached;

        internal bool ruleApplied;

        internal bool separatorUsed;

        internal bool continuationFlag;

        #endregion

        #region Rule Fields

        /// <summary>
        /// Words a rule has joined to this one, in text order; null means no merge. The lookup
        /// reads the last entry as the end of the combined span.
        /// </summary>
        public List<Word> RuleMatchSet;

        public Word.WordTypes GeneralWordStatus;

        public Word.WordTypes PatternType;

        /// <summary>
        /// Type a rule gave this word. Initial selects the initial-style rule string, the surname
        /// prefix types select the item in slot 8, and EndOfContentiousWord on a merged word makes
        /// IsRuleSetContinuation true.
        /// </summary>
        public Word.WordTypes RuleAllocatedType;

        #endregion

        #region Burst Properties

        /// <summary>
        /// Forename item property
        /// </summary>
        public ForenameItem Forename
        {
            // Each typed property casts a fixed slot of the inherited matchItems array, so an item
            // of another type in that slot throws InvalidCastException.
            get { return (ForenameItem)matchItems[3]; }
        }

        /// <summary>
        ///  Hazard item property
        /// </summary>
        public HazardItem Hazard
        {
            get { return (HazardItem)matchItems[0]; }
        }

        /// <summary>
        ///  Noise item property
        /// </summary>
        public NoiseItem Noise
        {
            get { return (NoiseItem)matchItems[4]; }
        }

        /// <summary>
        ///  And item property
        /// </summary>
        public AndItem And
        {
            get { return (AndItem)matchItems[5]; }
        }

        /// <summary>
        /// Title item property
        /// </summary>
        public TitleItem Title
        {
            get { return (TitleItem)matchItems[6]; }
        }

        /// <summary>
        ///  Affix property
        /// </summary>
        public AffixItem Affix
        {
            get { return (AffixItem)matchItems[2]; }
        }

        /// <summary>
        ///  Preposition item property
        /// </summary>
        public PrepositionItem Preposition
        {
            get { return (PrepositionItem)matchItems[8]; }
        }

        /// <summary>
        /// Territory item property
        /// </summary>
        public TerritoryItem Territory
        {
            get { return (TerritoryItem)matchItems[9]; }
        }

        /// <summary>
        ///  Surname item property
        /// </summary>
        public SurnameItem Surname
        {
            get { return (SurnameItem)matchItems[10]; }
        }

        /// <summary>
        ///  Contentious item property
        /// </summary>
        public ContentiousItem Contentious
        {
            get { return (ContentiousItem)matchItems[11]; }
        }

        /// <summary>
        /// Get the previous word from the Sentence members 
        /// </summary>
        public Word Previous
        {
            // The link is stored on the base class and cast back, so a neighbour that is not this
            // name Word makes the cast throw.
            get { return (Word)base.Prev; }
            set { base.Prev = value; }
        }
        
        /// <summary>
        /// Get the next word from the Sentence members 
        /// </summary>
        public Word Next
        {
            get { return (Word)base.Next; }
            set { base.Next = value; }
        }

        /// <summary>
        ///  Sentence property
        /// </summary>
        public Sentence Sentence
        {
            get { return (Sentence)base.ParentSentence; }
        }

        #endregion

        #region Convenience Methods

        public string GetValueUsingRule()
        {
            return GetValueUsingRule(true);
        }

        /// <summary>
        /// With no RuleMatchSet this returns Value alone, with no trailing space. Otherwise the
        /// result always ends with one extra space, even when withSeparator is false. For example,
        /// "Van" merged with "Dyk" without separators gives "VanDyk ".
        /// </summary>
        public string GetValueUsingRule(bool withSeparator)
        {
            if (RuleMatchSet == null)
            {
                return Value;
            }

            // The capacity is only a size hint; the builder grows if the merged words are longer.
            StringBuilder builder = new StringBuilder(Length * 3);
            builder.Append(Value);
            if (withSeparator)
            {
                builder.Append(GetSeparator(' '));
            }

            // Words are appended in list order, so the output follows the order the rule stored
            // them in.
            foreach (Word ruleWord in RuleMatchSet)
            {
                builder.Append(ruleWord.Value);
                if (withSeparator)
                {
                    builder.Append(ruleWord.GetSeparator(' '));
                }
            }
            builder.Append(' ');

            return builder.ToString();
        }

        /// <summary>
        /// True as soon as any merged word carries EndOfContentiousWord; false for a null or empty
        /// set.
        /// </summary>
        public bool IsRuleSetContinuation()
        {
            if (RuleMatchSet == null)
            {
                return false;
            }

            foreach (Word ruleWord in RuleMatchSet)
            {
                if (ruleWord.RuleAllocatedType == Word.WordTypes.EndOfContentiousWord)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion         

        #region Word Types        

        public enum WordTypes : int
        {
            Undefined = 0x3F,
            Initial = 0x69,
            NumericsPresent = 0x6E,
            Generation = 0x67,
            Roman = 0x67,
            /// <summary>
            /// Captures words with hyphen ("-") only as thier value
            /// </summary>
            HyphenOnly = 0x68,
            CommaOnly = 0x2C,
            Noise = 0x78,
            TwoCharsNoVowelsUpper = 0x21,
            TwoCharsNoVowelsNatural = 0x22,
            TwoCharsVowelsUpper = 0x23,
            TwoCharsVowelsNatural = 0x24,
            ThreeCharsNoVowelsUpper = 0x25,
            ThreeCharsNoVowelsNatural = 0x5E,
            ThreeCharsVowelsUpper = 0x40,
            ThreeCharsVowelsNatural = 0x2A,
            OverThreeCharsNoVowelsUpper = 0x28,
            OverThreeCharsNoVowelsNatural = 0x29,
            OverThreeCharsVowelsUpper = 0x5F,
            OverThreeCharsVowelsNatural = 0x2B,
            Affix = 0x61,
            EchoTitle = 0x65,
            Forename = 0x66,
            TeritoryPreposition = 0x6B,
            Territory = 0x6C,
            DefinateSurnamePrefix = 0x6D,
            AndOthers = 0x6F,
            PeerageTitle = 0x70,
            SurnamePrefix = 0x72,
            Surname = 0x73,
            Title = 0x74,
            SurnamePrefixUC = 0x75,
            SurnamePrefixLC = 0x77,
            CareOf = 0x79,
            FAO = 0x7A,
            And = 0x26,
            RepeatedWord = 0x7E,
            BeginningOfContentiousWord = 0x3C,
            EndOfContentiousWord = 0x3E,
            NoTitle = 0x3F,
            JointPersonSeparator = 0x2F,
            Continuation = 0x3D,
            SkipOver = 0x2D,
            Hazard = 0xA3
        }

        #endregion

        #region Reflect Dictionary Items

        /// <summary>
        /// Works out the text span, then the rule string, then which match item goes with them to
        /// Rules.YieldUsingRuleString. The earliest branch that applies decides the item.
        /// </summary>
        internal override SydaVan.Core.Burst.Base.Element _lookupOnDictionary(SydaVan.Core.Burst.Resources.DictionaryType dictionaryType)
        {
            int startIndex = StartIndex;
            int endIndex;

            if (RuleMatchSet != null)
            {
                // RuleMatchSet must hold at least one word when it is not null, since an empty
                // list gives index -1 and the indexer throws.
                Word lastWord = RuleMatchSet[RuleMatchSet.Count - 1];
                // For example, a word at 5 with length 3 merged up to a word at 12 with length 4
                // gives endIndex 16. The substring then covers characters 5 to 15, including any
                // gaps between the words.
                endIndex = lastWord.StartIndex + lastWord.Length;
            }
            else
            {
                endIndex = StartIndex + Length;
            }

            string text = ownerSentence.Text.Substring(startIndex, endIndex - startIndex);

            string ruleString;
            // Only words a rule marked Initial use the initial form of the rule string; every
            // other type uses the general form.
            if (RuleAllocatedType == Word.WordTypes.Initial)
            {
                ruleString = Rules.ToInitialRuleString(Symbols);
            }
            else
            {
                ruleString = Rules.ToRuleString(Symbols);
            }

            // Checked before the dictionary type, so a skipped word never gets a match item,
            // whatever dictionary was asked for.
            if (SkipDictionaryLookup)
            {
                return Rules.YieldUsingRuleString(text, ruleString, StartIndex, null);
            }

            if (dictionaryType == SydaVan.Core.Burst.Resources.DictionaryType.Surname)
            {
                bool isSurnamePrefix = RuleAllocatedType == Word.WordTypes.DefinateSurnamePrefix
                    || RuleAllocatedType == Word.WordTypes.SurnamePrefix
                    || RuleAllocatedType == Word.WordTypes.SurnamePrefixLC
                    || RuleAllocatedType == Word.WordTypes.SurnamePrefixUC;

                // Surname prefixes pass the item in slot 8, the slot the Preposition property
                // reads. All other words pass the Surname slot, 10.
                if (isSurnamePrefix)
                {
                    return Rules.YieldUsingRuleString(text, ruleString, StartIndex, matchItems[8]);
                }

                return Rules.YieldUsingRuleString(text, ruleString, StartIndex, matchItems[10]);
            }

            if (dictionaryType != SydaVan.Core.Burst.Resources.DictionaryType.None)
            {
                // The dictionary type's numeric value is used directly as the matchItems index.
                return Rules.YieldUsingRuleString(text, ruleString, StartIndex, matchItems[(int)dictionaryType]);
            }

            return Rules.YieldUsingRuleString(text, ruleString, StartIndex, null);
        }

        #endregion
    }
}
