/*
 * Cleans up and classifies the words of a name text, then encodes them into a pattern string that
 * is the key for a naming rule. Misspelled words are first replaced by their corrections. The Find
 * methods then record dictionary matches in each word's MatchDictionary and set flags, and
 * FindDBMatches also gives each word a GeneralWordStatus from its shape. GetPattern reads that
 * shared word state into a cached pattern, and GetRule looks the pattern up in NameRules. Because
 * the pattern is cached on first build, the Find methods must run before GetPattern or GetRule,
 * and FindDBMatches must run before GetRule for the contentious fallback to apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SydaVan.Core.Burst.Name
{
    public partial class Sentence : Base.Sentence
    {
        Type ItemType = typeof(Word);

        #region "Properties"

        /// <summary>
        /// Pattern cached by GetPattern: one character per word or per multi-word match, plus any
        /// &lt;...&gt; contentious segments. GetRule may replace it with a stripped form, and a
        /// null or empty value makes GetPattern rebuild it.
        /// </summary>
        internal string pattern = null;
        /// <summary>
        /// Copy of the pattern as GetPattern first built it; GetRule's stripping of contentious
        /// segments does not touch it.
        /// </summary>
        internal string basePattern = null;
        /// <summary>
        /// Holds, in order, the 'T' and 'F' letters that GetPattern records for cached-value and
        /// rule-applied words when the sentence is flagged.
        /// </summary>
        internal string rulePattern = null;

        /// <summary>
        /// Result of the last GetRule call, null when no rule matched.
        /// </summary>
        internal Resources.NameBaseItem rule;

        /// <summary>
        /// Set only by FindDBMatches, and only ever to true here, when a word has a contentious
        /// match; it turns on GetRule's retry without the &lt;...&gt; segments.
        /// </summary>
        private bool contentiousFound = false;
        /// <summary>
        /// Sentence-level switch. When true, FindTitles skips separator words, FindDBMatches adds
        /// separator matches, GetPattern records 'T'/'F' for cached-value and rule-applied words,
        /// and GetRule prefixes its rule key.
        /// </summary>
        internal bool isFlagged = false;

        #endregion

        /// <summary>
        /// Replaces each word found in the misspellings dictionary with its correction, which may
        /// be several words; e.g. a three-word correction puts its first word in place of word i
        /// and inserts the other two at i+1 and i+2. The loop works by index and re-reads Count on
        /// each pass, so inserted words extend its bound.
        /// </summary>
        public override void CorrectMissSpellings()
        {
            for (int i = 0; i < this.Count; i++)
            {
                Base.Word thisWord = this[i];

                if (Resources.Dictionaries.MissSpellings.ContainsKey(thisWord.Value))
                {
                    Resources.MissSpellItem missSpelling = (Resources.MissSpellItem)Resources.Dictionaries.MissSpellings[thisWord.Value].DBItem;

                    // Splitting the correction with the same Split/Keep/Attached sets turns a
                    // multi-word correction into separate words, in the same form as this
                    // sentence.
                    Sentence source = new Sentence(missSpelling.Correction, Resources.Set.Split, Resources.Set.Keep, Resources.Set.Attached);

                    int pmWords = 0;

                    IEnumerator<Word> iSource = source.GetEnumerator();

                    try
                    {
                        while (iSource.MoveNext())
                        {
                            Word wWord = iSource.Current;

                            if (pmWords == 0)
                            {
                                // New Word objects are built from the value strings alone, so the
                                // replacements bring no match state over from the temporary
                                // sentence.
                                this[i] = new Word(wWord.Value);
                            }
                            else
                            {
                                // Each later word goes in right after the one before it, which
                                // keeps the correction's word order.
                                this.Insert(i + pmWords, new Word(wWord.Value));
                            }

                            pmWords++;
                        }
                    }
                    finally
                    {
                        if (iSource != null)
                            iSource.Dispose();
                    }

                    // Skips over the inserted words so they are not checked again; e.g. a
                    // three-word correction moves i on by 2, and the loop's own i++ lands on the
                    // word after the correction. An empty correction gives pmWords 0 and leaves i
                    // where it is, so the loop moves on past the uncorrected word.
                    i += Math.Max(pmWords - 1, 0);
                }
            }
        }

        /* Looks through the set for noise words */
        public int FindNoise()
        {
            // Counts one hit for each bracketed span and one for each noise-dictionary match; the
            // total is returned.
            int ReturnBack = 0;

            IEnumerator<Word> iSentence = this.GetEnumerator();

            try
            {
                while (iSentence.MoveNext())
                {
                    Word currentWord = iSentence.Current;

                    // GetClosingBracket gives the partner of an opening bracket found at the start
                    // of the word; '\0' means the word opens no bracket.
                    char currDisTop = Resources.Characters.GetClosingBracket(currentWord.Value[0]);

                    if (currDisTop != '\0')
                    {
                        Word trueWord = currentWord;

                        int detailLen = 0;

                        bool detailDone = false;

                        // Walks along Next rather than through the enumerator, so small
                        // punctuation words count too, until it reaches a word that ends in the
                        // closing bracket. E.g. the words '(', 'the', 'elder)' give detailLen 3,
                        // and a single word '(Jr)' gives 1. With no closing bracket the walk runs
                        // off the end and nothing is marked.
                        while (trueWord != null && !detailDone)
                        {
                            detailLen++;

                            if (trueWord.Value[trueWord.Length - 1] == currDisTop)
                            {
                                detailDone = true;

                                ReturnBack++;

                                // All words in the span share one match object built from three
                                // loaded strings. Sharing the same object is what lets
                                // AdvancePastMatches and GetBaseStringInMatchSet treat the span as
                                // one match.
                                Resources.NoiseItem noises = new Resources.NoiseItem(new string[] { PayloadLoader.GetString(53888), PayloadLoader.GetString(53890), PayloadLoader.GetString(53912) });

                                Resources.DictionaryDBItemMatch sourceNoise = new Resources.DictionaryDBItemMatch(noises, 1);

                                Word markWord = currentWord;

                                for (int r = 0; r < detailLen; r++)
                                {
                                    // Every word in the span gets the shared noise match, the span
                                    // length and the flag, so FindAnds and FindTitles later pass
                                    // over these words.
                                    markWord.MatchDictionary[(int)Resources.DictionaryType.Noise] = sourceNoise;

                                    markWord.itemIndex = detailLen;

                                    markWord.isFlagged = true;

                                    markWord = markWord.Next;
                                }
                            }

                            trueWord = trueWord.Next;
                        }
                    }

                    // Words that are already marked, including later words of a span marked above,
                    // skip the dictionary lookup. The enumerator still visits them, but they add
                    // nothing to the count.
                    if (currentWord.MatchDictionary[(int)Resources.DictionaryType.Noise] == null)
                    {
                        Word noiseWord = currentWord;

                        Resources.DictionaryDBItem passMatch = null;

                        // A positive length from the lookup counts as one hit.
                        int noiseLen = LookupWordType(noiseWord, Resources.Dictionaries.Noise, ref passMatch);

                        SetPhoneticWordType(noiseWord, Resources.DictionaryType.Noise, passMatch, noiseLen);

                        if (noiseLen > 0)
                            ReturnBack++;
                    }
                }
            }
            finally
            {
                if (iSentence != null)
                    iSentence.Dispose();
            }

            return ReturnBack;
        }

        /// <summary>
        /// Looks up each unflagged word in the Ands dictionary and records the result through
        /// SetPhoneticWordType. Flagged words, such as those inside a bracketed noise span, are
        /// passed over. Returns how many lookups gave a positive length.
        /// </summary>
        public int FindAnds()
        {
            int ReturnBack = 0;

            IEnumerator<Word> iSentence = this.GetEnumerator();

            try
            {
                while (iSentence.MoveNext())
                {
                    Word currentWord = iSentence.Current;

                    if (currentWord.isFlagged)
                        continue;

                    Word trueWord = currentWord;

                    Resources.DictionaryDBItem passMatch = null;

                    int detailLen = LookupWordType(trueWord, Resources.Dictionaries.Ands, ref passMatch);

                    SetPhoneticWordType(trueWord, Resources.DictionaryType.And, passMatch, detailLen);

                    if (detailLen > 0)
                        ReturnBack++;
                }
            }
            finally
            {
                if (iSentence != null)
                    iSentence.Dispose();
            }

            return ReturnBack;
        }

        /// <summary>
        /// Runs the same pass as FindAnds against the Titles dictionary, passing the Titles set to
        /// the lookup. In a flagged sentence, words with separatorUsed are also passed over.
        /// </summary>
        public int FindTitles()
        {
            int ReturnBack = 0;

            IEnumerator<Word> iSentence = this.GetEnumerator();

            try
            {
                while (iSentence.MoveNext())
                {
                    Word wWord = iSentence.Current;

                    // The sentence-level flag is checked before the word's own flag; either one
                    // makes the word skip the title lookup.
                    if (isFlagged && wWord.separatorUsed)
                        continue;

                    if (wWord.isFlagged)
                        continue;

                    Word trueWord = wWord;

                    Resources.DictionaryDBItem passMatch = null;

                    int detailLen = LookupWordType(trueWord, Resources.Dictionaries.Titles, ref passMatch, Resources.Set.Titles);

                    SetPhoneticWordType(trueWord, Resources.DictionaryType.Title, passMatch, detailLen);

                    if (detailLen > 0)
                        ReturnBack++;
                }
            }
            finally
            {
                if (iSentence != null)
                    iSentence.Dispose();
            }

            return ReturnBack;
        }

        /// <summary>
        /// Runs phrase matching first. Then, for each word, it runs the definition lookup, the
        /// optional separator lookup and the forename, surname, territory, affix, preposition and
        /// contentious lookups, counting one per positive result. Along the way it sets the word's
        /// GeneralWordStatus from the word's shape, which GetPattern uses for words that end up
        /// unflagged.
        /// </summary>
        public int FindDBMatches()
        {
            int ReturnBack = 0;

            ReturnBack += FindPhraseMatches();

            IEnumerator<Word> iSentence = this.GetEnumerator();

            try
            {
                while (iSentence.MoveNext())
                {
                    Word wWord = iSentence.Current;

                    int detailLen = wWord.FindDefinitionMatches();

                    if (detailLen > 0)
                    {
                        ReturnBack++;
                    }

                    // Separator matching happens only in a flagged sentence, which pairs with
                    // FindTitles skipping separator words there.
                    if (isFlagged && wWord.separatorUsed)
                    {
                        detailLen = wWord.FindSeparatorMatches();

                        if (detailLen > 0)
                        {
                            ReturnBack++;
                        }
                    }

                    // Shape checks run in order: a single character from Letters is an initial;
                    // next comes the numeric pattern, then words made up only of roman numeral
                    // characters, then length and vowel count.
                    if (wWord.Length == 1 && Resources.Characters.Letters.Contains(wWord.Value[0]))
                    {
                        wWord.GeneralWordStatus = Word.WordTypes.Initial;
                    }
                    else if (Resources.Characters.NumericPattern.IsMatch(wWord.Value))
                    {
                        string testClip = wWord.ToString();
                        // A numeric word of two characters or fewer keeps whatever status it
                        // already had.
                        bool testForCloud = testClip.Length > 2;

                        if (testForCloud)
                        {
                            // The last two characters, upper-cased, are compared with four loaded
                            // strings. A match makes the word Generation; otherwise it is
                            // NumericsPresent.
                            string finalPosition = testClip.Substring(testClip.Length - 2, 2).ToUpper();

                            if (finalPosition == PayloadLoader.GetString(54682) ||
                                finalPosition == PayloadLoader.GetString(54687) ||
                                finalPosition == PayloadLoader.GetString(54672) ||
                                finalPosition == PayloadLoader.GetString(54677)
                                )
                                wWord.GeneralWordStatus = Word.WordTypes.Generation;
                            else
                                wWord.GeneralWordStatus = Word.WordTypes.NumericsPresent;
                        }
                    }
                    else
                    {
                        int isWord = 0;
                        bool isNumeral;

                        // Checks characters one at a time and stops at the first one not in
                        // RomanNumerals. isNumeral stays true only when every character is in the
                        // set, and then the word becomes Generation.
                        do
                        {
                            isNumeral = Resources.Characters.RomanNumerals.Contains(wWord.Value[isWord]);

                            isWord++;
                        }
                        while (isNumeral && isWord < wWord.Length);

                        if (isNumeral)
                        {
                            wWord.GeneralWordStatus = Word.WordTypes.Generation;
                        }
                        else
                        {
                            string testClip = wWord.Value;
                            int vowelCount = Resources.Characters.CountOf(testClip, Resources.Characters.Vowels);
                            // True when upper-casing changes nothing, i.e. the value has no
                            // lower-case letters; it picks the Upper variants below.
                            bool firstLetter = testClip.ToUpper() == testClip;

                            // Each length bucket (1, 2, 3 and over 3) splits on whether any
                            // character from Vowels occurs and on the upper-case test; e.g. a
                            // three-character all-upper value with no Vowels characters gets
                            // ThreeCharsNoVowelsUpper.
                            switch (testClip.Length)
                            {
                                case 1:
                                    // A lone '-' or ',' gets its own status. Any other single
                                    // character that reaches this point, being neither a Letters
                                    // initial, numeric nor a roman numeral, is classed as Noise.
                                    if (testClip[0] == '-')
                                        wWord.GeneralWordStatus = Word.WordTypes.HyphenOnly;
                                    else if (testClip[0] == ',')
                                        wWord.GeneralWordStatus = Word.WordTypes.CommaOnly;
                                    else
                                        wWord.GeneralWordStatus = Word.WordTypes.Noise;
                                    break;
                                case 2:
                                    if (vowelCount == 0)
                                    {
                                        if (firstLetter)
                                            wWord.GeneralWordStatus = Word.WordTypes.TwoCharsNoVowelsUpper;
                                        else
                                            wWord.GeneralWordStatus = Word.WordTypes.TwoCharsNoVowelsNatural;
                                    }
                                    else
                                    {
                                        if (firstLetter)
                                            wWord.GeneralWordStatus = Word.WordTypes.TwoCharsVowelsUpper;
                                        else
                                            wWord.GeneralWordStatus = Word.WordTypes.TwoCharsVowelsNatural;
                                    }
                                    break;
                                case 3:
                                    if (vowelCount == 0)
                                    {
                                        if (firstLetter)
                                            wWord.GeneralWordStatus = Word.WordTypes.ThreeCharsNoVowelsUpper;
                                        else
                                            wWord.GeneralWordStatus = Word.WordTypes.ThreeCharsNoVowelsNatural;
                                    }
                                    else
                                    {
                                        if (firstLetter)
                                            wWord.GeneralWordStatus = Word.WordTypes.ThreeCharsVowelsUpper;
                                        else
                                            wWord.GeneralWordStatus = Word.WordTypes.ThreeCharsVowelsNatural;
                                    }
                                    break;
                                default:
                                    if (vowelCount == 0)
                                    {
                                        if (firstLetter)
                                            wWord.GeneralWordStatus = Word.WordTypes.OverThreeCharsNoVowelsUpper;
                                        else
                                            wWord.GeneralWordStatus = Word.WordTypes.OverThreeCharsNoVowelsNatural;
                                    }
                                    else
                                    {
                                        if (firstLetter)
                                            wWord.GeneralWordStatus = Word.WordTypes.OverThreeCharsVowelsUpper;
                                        else
                                            wWord.GeneralWordStatus = Word.WordTypes.OverThreeCharsVowelsNatural;
                                    }
                                    break;
                            }
                        }
                    }

                    // These lookups run for every word, whatever its shape.
                    detailLen = wWord.FindForenameMatches();

                    if (detailLen > 0)
                        ReturnBack++;

                    detailLen = wWord.FindSurnameMatches();

                    if (detailLen > 0)
                        ReturnBack++;

                    detailLen = wWord.FindTerritoryMatches();

                    if (detailLen > 0)
                        ReturnBack++;

                    detailLen = wWord.FindAffixMatches();

                    if (detailLen > 0)
                        ReturnBack++;

                    detailLen = wWord.FindPrepositionMatches();

                    if (detailLen > 0)
                        ReturnBack++;

                    // A contentious hit also sets contentiousFound, which GetRule needs before it
                    // will retry with the <...> segments stripped.
                    detailLen = wWord.FindContentiousMatches();

                    if (detailLen > 0)
                    {
                        ReturnBack++;

                        /* important this one... */
                        contentiousFound = true;
                    }
                }
            }
            finally
            {
                if (iSentence != null)
                    iSentence.Dispose();
            }

            return ReturnBack;
        }

        /// <summary>
        /// Builds the pattern once and caches it in pattern and basePattern. Later calls return the
        /// cache even if matches have changed since, so every Find method must run before the first
        /// call.
        /// </summary>
        public string GetPattern()
        {
            if (pattern == null || pattern == "")
            {
                StringBuilder patternSB = new StringBuilder(this.Count);

                // Walks along Next starting at FirstPhonetic rather than going through the
                // enumerator.
                Word tempWord = (Word)FirstPhonetic();

                StringBuilder definitionSB = new StringBuilder(10);

                while (tempWord != null)
                {
                    // In a flagged sentence, cached-value and rule-applied words add 'T' or 'F' to
                    // rulePattern and nothing to the pattern. After a Title run is skipped, the
                    // ruleApplied test looks at the word that run ended on.
                    if (isFlagged && (tempWord.valueCached || tempWord.ruleApplied))
                    {
                        if (tempWord.valueCached)
                        {
                            definitionSB.Append('T');

                            tempWord.PatternType = Word.WordTypes.Title;

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.Title);
                        }

                        if (tempWord.ruleApplied)
                        {
                            definitionSB.Append('F');

                            tempWord.PatternType = Word.WordTypes.Forename;

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.Forename);
                        }
                    }
                    else if (tempWord.isFlagged)
                    {
                        // The first match found in the order Noise, And, Title, Affix,
                        // Preposition, Forename, Territory, Surname decides the character, and any
                        // contentious match follows it as <VALUE>. The whole run of words sharing
                        // that match adds only once. A flagged word with none of these matches
                        // adds nothing.
                        if (tempWord.MatchDictionary[(int)Resources.DictionaryType.Noise] != null)
                        {
                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Noise);

                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Contentious);

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.Noise);
                        }
                        else if (tempWord.MatchDictionary[(int)Resources.DictionaryType.And] != null)
                        {
                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.And);

                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Contentious);

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.And);
                        }
                        else if (tempWord.MatchDictionary[(int)Resources.DictionaryType.Title] != null)
                        {
                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Title);

                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Contentious);

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.Title);
                        }
                        else if (tempWord.MatchDictionary[(int)Resources.DictionaryType.Affix] != null)
                        {
                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Affix);

                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Contentious);

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.Affix);
                        }
                        else if (tempWord.MatchDictionary[(int)Resources.DictionaryType.Preposition] != null)
                        {
                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Preposition);

                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Contentious);

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.Preposition);
                        }
                        else if (tempWord.MatchDictionary[(int)Resources.DictionaryType.Forename] != null)
                        {
                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Forename);

                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Contentious);

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.Forename);
                        }
                        else if (tempWord.MatchDictionary[(int)Resources.DictionaryType.Territory] != null)
                        {
                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Territory);

                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Contentious);

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.Territory);
                        }
                        else if (tempWord.MatchDictionary[(int)Resources.DictionaryType.Surname] != null)
                        {
                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Surname);

                            AppendString(ref patternSB, ref tempWord, Resources.DictionaryType.Contentious);

                            AdvancePastMatches(ref tempWord, Resources.DictionaryType.Surname);
                        }
                    }
                    else
                    {
                        // Unflagged words add their GeneralWordStatus as a character, so WordTypes
                        // values double as pattern characters; PatternType is read back from that
                        // same character.
                        patternSB.Append((char)tempWord.GeneralWordStatus);

                        tempWord.PatternType = (Word.WordTypes)patternSB[patternSB.Length - 1];
                    }

                    // AdvancePastMatches leaves tempWord on the last word of a run, so this step
                    // moves past the whole run.
                    tempWord = tempWord.Next;
                }

                pattern = patternSB.ToString();

                // basePattern keeps this first form, even if GetRule later strips the contentious
                // segments out of pattern.
                basePattern = pattern;

                rulePattern = definitionSB.ToString();
            }

            return pattern;
        }

        /* Retreives the rule that identifies this set */
        public Resources.NameBaseItem GetRule()
        {
            // Builds the pattern if it is missing, then looks it up in NameRules. A flagged
            // sentence puts a loaded prefix in front of the key, so it looks up a different entry
            // than an unflagged sentence with the same pattern. The lookup is repeated on every
            // call, and the result, or null, is stored in rule.
            if (pattern == null || pattern.Length == 0)
            {
                pattern = GetPattern();
            }

            Resources.NameBaseItem detailsItemtemp = null;

            if (isFlagged)
            {
                string ruleKey = string.Concat(PayloadLoader.GetString(54478), pattern);

                if (Resources.Dictionaries.NameRules.ContainsKey(ruleKey))
                {
                    detailsItemtemp = (Resources.NameBaseItem)Resources.Dictionaries.NameRules[ruleKey].DBItem;
                }
            }
            else
            {
                if (Resources.Dictionaries.NameRules.ContainsKey(pattern))
                {
                    detailsItemtemp = (Resources.NameBaseItem)Resources.Dictionaries.NameRules[pattern].DBItem;
                }
            }

            // Fallback when contentious words were found but no rule matched: every <...> segment
            // is removed, brackets included, and the lookup is retried with the same prefix rule;
            // e.g. a pattern 'AB<XY>C' becomes 'ABC'.
            if (contentiousFound && detailsItemtemp == null)
            {
                StringBuilder strippedSB = new StringBuilder(pattern.Length);

                bool keepChar = true;

                string sourcePattern = pattern;

                for (int i = 0; i < sourcePattern.Length; i++)
                {
                    char patternChar = sourcePattern[i];

                    // '<' turns copying off before the append test and '>' turns it back on after
                    // it, so neither bracket is copied.
                    if (patternChar == '<')
                        keepChar = false;

                    if (keepChar)
                        strippedSB.Append(patternChar);

                    if (patternChar == '>')
                        keepChar = true;
                }

                if (isFlagged)
                {
                    string ruleKey = string.Concat(PayloadLoader.GetString(54478), strippedSB.ToString());

                    if (Resources.Dictionaries.NameRules.ContainsKey(ruleKey))
                    {
                        detailsItemtemp = (Resources.NameBaseItem)Resources.Dictionaries.NameRules[ruleKey].DBItem;
                    }
                }
                else
                {
                    if (Resources.Dictionaries.NameRules.ContainsKey(strippedSB.ToString()))
                    {
                        detailsItemtemp = (Resources.NameBaseItem)Resources.Dictionaries.NameRules[strippedSB.ToString()].DBItem;
                    }
                }

                if (detailsItemtemp != null)
                {
                    // Only a successful stripped lookup replaces pattern; otherwise pattern keeps
                    // its contentious segments.
                    pattern = strippedSB.ToString();
                }
            }

            rule = detailsItemtemp;

            return detailsItemtemp;
        }

        /// <summary>
        /// Hands this sentence and the styling to a new Burst; the overload below also passes a
        /// rule string.
        /// </summary>
        public Burst BurstName(Styling style)
        {
            return new Burst(this, style);
        }

        public Burst BurstName(Styling style, string rule)
        {
            return new Burst(this, style, rule);
        }

        /// <summary>
        /// Collects, in sentence order, each word the enumerator yields whose match slot for the
        /// type is set. Every word of a multi-word match appears separately, and small punctuation
        /// words are left out while SkipSmallPunctuationWords is on. An empty list means no word
        /// matched.
        /// </summary>
        public List<Word> GetWordsWithStatusSet(Resources.DictionaryType type)
        {
            List<Word> nList = new List<Word>();

            IEnumerator<Word> iSentence = this.GetEnumerator();

            try
            {
                while (iSentence.MoveNext())
                {
                    Word wWord = iSentence.Current;

                    if (wWord.MatchDictionary[(int)type] != null)
                    {
                        nList.Add(wWord);
                    }
                }
            }
            finally
            {
                if (iSentence != null)
                    iSentence.Dispose();
            }

            return (nList);
        }

        /// <summary>
        /// Returns the original text covered by the match that starts at startWord, including
        /// spacing and punctuation between the words. It cuts Text from startWord.Position to the
        /// end of the match's last word.
        /// </summary>
        public string GetBaseStringInMatchSet(Word startWord, Resources.DictionaryType type)
        {
            int position = 0, endPosition = 0;

            Word tempTopWord = startWord;

            Resources.DictionaryDBItemMatch tempMatch = startWord.MatchDictionary[(int)type];

            position = startWord.Position;

            // With neither a match of this type nor a rule match set, only the word's own original
            // value is returned.
            if (tempMatch == null && startWord.RuleMatchSet == null)
            {
                return tempTopWord.OriginalValue;
            }

            // A rule match set takes priority over the dictionary match: its last word fixes where
            // the text ends.
            if (startWord.RuleMatchSet != null)
            {
                tempTopWord = startWord.RuleMatchSet[startWord.RuleMatchSet.Count - 1];

                endPosition = tempTopWord.Position + tempTopWord.Length;
            }
            else
            {
                // Otherwise the run extends while words hold the very same match object; e.g. a
                // start at Position 4 and a last word at Position 12 with Length 5 give
                // endPosition 17 and Substring(4, 13).
                while (tempTopWord != null && tempTopWord.MatchDictionary[(int)type] == tempMatch)
                {
                    endPosition = tempTopWord.Position + tempTopWord.Length;

                    tempTopWord = tempTopWord.Next;
                }
            }

            return this.Text.Substring(position, endPosition - position);
        }

        /// <summary>
        /// Appends one character for the word's match of the given type and records it as the
        /// word's PatternType; a missing match appends nothing. A contentious match instead appends
        /// &lt;VALUE&gt; from the item's upper-cased value and leaves PatternType alone.
        /// </summary>
        private void AppendString(ref StringBuilder builder, ref Word wordTest, Resources.DictionaryType type)
        {
            if (wordTest.MatchDictionary[(int)type] != null)
            {
                if (type == Resources.DictionaryType.Contentious)
                {
                    builder.Append('<');

                    builder.Append(wordTest.MatchDictionary[(int)type].DBItem.ValueUpperCased);

                    builder.Append('>');

                    return;
                }

                // Surname prefixes are coded by case rather than by their stored pattern
                // character: 'u' for all upper ('VON'), 'w' for all lower ('von') and 'r'
                // otherwise ('Von'). A value with no letters passes the upper test and gets 'u'.
                if (wordTest.MatchDictionary[(int)type].DBItem.wordType == Word.WordTypes.SurnamePrefix)
                {
                    if (wordTest.ToString().ToUpper() == wordTest.ToString())
                    {
                        builder.Append('u');
                    }
                    else if (wordTest.ToString().ToLower() == wordTest.ToString())
                    {
                        builder.Append('w');
                    }
                    else
                    {
                        builder.Append('r');
                    }
                }
                else
                {
                    builder.Append(wordTest.MatchDictionary[(int)type].DBItem.PatternChar);
                }

                wordTest.PatternType = (Word.WordTypes)builder[builder.Length - 1];
            }
        }

        /// <summary>
        /// All arguments go straight to the base constructor; this class adds no setup of its own.
        /// </summary>
        public Sentence(string Sentence, Resources.Set split, Resources.Set keep, Resources.Set attached) : base(Sentence, split, keep, attached)
        {
        }

        /// <summary>
        /// Yields words lazily along Next, starting from FirstWord, and leaves out small
        /// punctuation words while SkipSmallPunctuationWords is set. Declared with new, it hides
        /// the base method, so only calls made through this class's type use it, and a
        /// Base.Sentence reference gets the base enumerator.
        /// </summary>
        public new IEnumerator<Word> GetEnumerator()
        {
            Word item = (Word)FirstWord;

            while (item != null)
            {
                if (!SkipSmallPunctuationWords || !item.IsSmallPunctuation)
                    yield return item;

                item = item.Next;
            }
        }

        /// <summary>
        /// Moves wWord forward while the next word holds the same match object for the type,
        /// leaving it on the last word of the run. A word with no such match, or at the end of the
        /// list, stays put. Matches are compared by reference, so neighbours with separate but
        /// equal matches are not joined.
        /// </summary>
        internal void AdvancePastMatches(ref Word wWord, Resources.DictionaryType type)
        {
            while (wWord.MatchDictionary[(int)type] != null && wWord.Next != null && wWord.MatchDictionary[(int)type] == wWord.Next.MatchDictionary[(int)type])
            {
                wWord = wWord.Next;
            }
        }
    }
}
