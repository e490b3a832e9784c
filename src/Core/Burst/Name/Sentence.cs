/*
 * Classifies the words of a name and turns the sentence into a one-character-per-word pattern that
 * is used as a key into NameBaseRules. The Find methods attach dictionary matches and a general
 * status to each word, and set the marked flag that later finds check. GetPattern then reads those
 * matches, emits a token for each word or run of words sharing one match, and caches the result,
 * so every find must run before the first GetPattern call. GetRule looks the pattern up, and if an
 * affix was seen it retries with the bracketed contentious sections removed. The shared state
 * between these calls is pattern, affixFound and the matches stored on each word.
 */
using SydaVan.Core.Burst.Resources;
using System;
using System.Collections.Generic;
using System.Text;


namespace SydaVan.Core.Burst.Name 
{ 

   
    /// <summary>
    /// Inheritable class handling extraction of names.
    /// </summary>
    public partial class Sentence : Base.Sentence {

         /// <summary>
        /// Fixed DBItem type
        /// </summary>
        Type lDBItemType = typeof(Word);
        
        /// <summary>
        /// Pattern of output building blocks, one character per word.
        /// </summary>
        internal string pattern = null;

        /// <summary>
        /// The pattern as it was first built, before any rule lookup changed it.
        /// </summary>
        internal string cachedPattern = null;

        /// <summary>
        /// Pattern of the titles and forenames recognised from the form of the words.
        /// </summary>
        internal string displayPattern = null;

        /// <summary>
        /// DB rule representation as database item
        /// </summary>
        internal NameBaseItem rule = null;   
      
        /// <summary>
        /// Set once an affix match has been found, so that rule lookup also tries the pattern without its bracketed sections.
        /// </summary>
        bool affixFound = false;

        /// <summary>
        /// Set when the dictionary is used to recognise titles and forenames.
        /// </summary>
        internal bool useDictionary = false;

        /// <summary>
        /// Only hands everything to the base constructor; the pattern fields start null and are
        /// built lazily by GetPattern.
        /// </summary>
        public Sentence(string Sentence, Set split, Set keep, Set attached) : base(Sentence, split, keep, attached) {
        }

        /// <summary>
        /// Corrects the misspellings stored in the dictionary for the language.
        /// </summary>
        public override void CorrectMissSpellings() {

            // Count is read again on each pass because Insert below lengthens the sentence while
            // the loop runs.
            for (int i = 0; i < Count; i++) {
                Base.Word word = this[i];

                // Check MisSpell Dictionary
                if (MissSpellings.ContainsKey(word.Value)) {
                    // The stored item's corrected value may hold several words, so it is split
                    // again below rather than copied into one word.
                    MissSpellItem d = (MissSpellItem)MissSpellings[word.Value].DBItem;
                    // Splitting with the sentence's own split, keep and attached sets makes the
                    // replacement words tokenise the same way as the original text.
                    Sentence s = new Sentence(d.CorrectedValue, SplitSet, KeepSet, AttachedSet);

                    // The first corrected word overwrites word i through Store, and each later one
                    // is inserted directly after it, keeping the original order.
                    int placement = 0;
                    foreach (Word corrected in s) {
                        if (placement == 0) {
                            Store(i, new Word(corrected.Value));
                        } else {
                            Insert(i + placement, new Word(corrected.Value));
                        }

                        placement += 1;
                    }

                    // This skips the inserted words so that they are not checked again. For
                    // example, a correction of three words leaves placement at 3, so i moves on by
                    // 2 and the loop's i++ lands on the word after them. If the correction splits
                    // into no words, placement is 0, i is unchanged and word i stays as it was.
                    i += Math.Max(placement - 1, 0);
                }
            }
        }
        
        /// <summary>
        /// Finds noise words in pre-existing dictionary.
        /// </summary>
        public int FindNoise()
        {
            // Counts each closed run of noise words once, plus each word that the noise dictionary
            // matches.
            int count = 0;
            // The same d is passed by ref to every MatchDictionary call, so it carries the last
            // item found into RuleMatchInSet for the current word.
            DictionaryDBItem d = null;

            foreach (Word word in this) {

                // Character that closes a noise run opened by this word
                char charToCheck = GetClosingCharacter(word[0]);

                // A zero closing character means that no run can start at this word.
                if (charToCheck != 0) {

                    // The search walks forward from the current word, and foundCount counts the
                    // words passed, including the one that closes the run.
                    Word seeded = word;

                    int foundCount = 0;

                    bool endofChecks = false;

                    // The search ends at the first word whose last character is the closing one,
                    // or at the end of the sentence. In the second case nothing is marked.
                    while ((seeded != null) && (endofChecks == false)) {
                        foundCount += 1;

                        // A word that both opens and closes the run gives foundCount 1. If the
                        // closing word is the third one, foundCount is 3 and three words get
                        // marked.
                        if (seeded[seeded.Length - 1] == charToCheck) {

                            // Mark the whole run as noise
                            endofChecks = true;
                            count += 1;

                            // Each closed run gets a fresh NoiseItem built from three looked-up
                            // strings, wrapped in one match object with a second argument of 1.
                            NoiseItem noise = new NoiseItem(new string[] { StringTable.Lookup(25305), StringTable.Lookup(25307), StringTable.Lookup(25313) });
                            DictionaryDBItemMatch match = new DictionaryDBItemMatch(noise, 1);

                            // The marking walks backward from the closing word over foundCount
                            // words. Every word gets the same match instance in slot 4, the run
                            // length in extent, and the marked flag. The shared instance matters
                            // because SkipSameMatchWords and GetBaseStringInMatchSet compare
                            // matches by reference.
                            Word marked = seeded;
                            for (int j = 0; j < foundCount; j++) {
                                marked.Matches[4] = match;
                                marked.extent = foundCount;
                                marked.marked = true;
                                marked = (Word)marked.PrevSibling;
                            }
                        }

                        // The search still steps forward after a hit, but endofChecks ends the
                        // loop.
                        seeded = (Word)seeded.NextSibling;
                    }
                }

                // Only words without a noise match are looked up in the noise dictionary.
                if (word.NoiseMatch == null) {
                    // MatchDictionary returns the length of the match, with 0 meaning no match.
                    // RuleMatchInSet is called in either case with that length and the current d.
                    int length = MatchDictionary(word, NoiseCriteria, ref d);

                    RuleMatchInSet(word, DictionaryType.Noise, d, length);

                    if (length > 0) {
                        count += 1;
                    }
                }
            }

            return count;
        }

       
        /// <summary>
        /// Finds 'and' words in the dictionary.
        /// </summary>
        public int FindAnds()
        {
            int count = 0;
            DictionaryDBItem d = null;
                 
            foreach (Word word in this) {

                // Words already marked by an earlier find are left alone, so FindNoise must run
                // before this method for noise to take priority over 'and' words.
                if (word.marked == false) {

                    int length = MatchDictionary(word, AndCriteria, ref d);

                    RuleMatchInSet(word, DictionaryType.And, d, length);

                    if (length > 0) {
                        count += 1;
                    }
                }
            }
               
            return count;
        }
        
        /// <summary>
        /// Finds titles in pre-existing dictionary.
        /// </summary>
        public int FindTitles() {            
            int count = 0;
            DictionaryDBItem d = null;

            foreach (Word word in this) {
                // In dictionary mode, numeric words are never treated as titles. Words already
                // marked are skipped in every mode.
                if (((useDictionary == false) || (word.IsNumeric == false)) && (word.marked == false)) {

                    // Unlike the noise and 'and' lookups, the title lookup also passes
                    // CurrentContext to MatchDictionary.
                    int length = MatchDictionary(word, TitleCriteria, ref d, CurrentContext);

                    // Set Rule Match
                    RuleMatchInSet(word, DictionaryType.Title, d, length);

                    if (length > 0) {
                        count += 1;
                    }
                }
            } // Foreach

            return count;
        }
        
        /// <summary>
        /// Runs all dictionary matches and sets the general status of each word.
        /// </summary>
        public int FindDBMatches() {
            // The count adds FindUnSetRules' own total, then at most one for each rule family that
            // hits on each word.
            int count = 0;

            // Find all previously 'UnSet' rules
            count += FindUnSetRules();

            // Perform system standard finds
            foreach (Word word in this) {

                // Find Word.WordTypes.And Rules
                int rules = FindWordAndRules(word);

                if (rules > 0) {
                    count += 1;
                }

                // This is the same guard as in FindTitles: in dictionary mode, numeric words skip
                // rule matching.
                if ((useDictionary == false) || (word.IsNumeric == false)) {
                    // Try to match previous rules
                    rules = FindRuleMatches(word);

                    if (rules > 0) {
                        count += 1;
                    }
                }

                // A single character from Letters becomes an Initial. This takes precedence over
                // the numeric and shape checks below.
                bool single = (word.Length == 1) && (Letters.Contains(word[0]) == true);

                if (single == true) {
                    word.GeneralWordStatus = Word.WordTypes.Initial;

                } else if (NumericPattern.IsMatch(word.Value) == true) {

                    // The suffix test uses the word's ToString rather than its Value.
                    string patternstring = word.ToString();

                    // Only numeric words longer than two characters get a status here. Their last
                    // two characters, upper-cased, are compared with four looked-up strings: a hit
                    // gives Generation, otherwise NumericsPresent.
                    if (patternstring.Length > 2) {
                        // Ordinal suffix?
                        string suffix = patternstring.Substring(patternstring.Length - 2, 2).ToUpper();
                        bool ordinal = string.Equals(suffix, StringTable.Lookup(25236)) || string.Equals(suffix, StringTable.Lookup(25244)) || string.Equals(suffix, StringTable.Lookup(25247)) || string.Equals(suffix, StringTable.Lookup(25242));

                        if (ordinal == true) {
                            word.GeneralWordStatus = Word.WordTypes.Generation;
                        } else {
                            word.GeneralWordStatus = Word.WordTypes.NumericsPresent;
                        }
                    }

                } else {

                    // Made of numeral characters only?
                    int x = 0;
                    // The loop stops at the first character that is not in RomanNumerals. numeral
                    // stays true only when every character is in the set, and such a word becomes
                    // Generation.
                    bool numeral;
                    do {
                        numeral = RomanNumerals.Contains(word[x]);
                        x++;
                    } while (numeral && (x < word.Length));

                    if (numeral == true) {
                        word.GeneralWordStatus = Word.WordTypes.Generation;
                    } else {
                        string value = word.Value;
                        // The shape status depends on the length bucket, whether any character is
                        // in Vowels, and whether the value equals its upper-cased form. Text with
                        // no cased characters counts as upper.
                        int vowels = CountCharacters(value, Vowels);

                        // Are upper Cased
                        bool upper = string.Equals(value.ToUpper(), value);

                        // For example, a three-character upper-case word with no character in
                        // Vowels becomes ThreeCharsNoVowelsUpper, and a five-character mixed-case
                        // word with vowels becomes OverThreeCharsVowelsNatural.
                        switch (value.Length) {
                            case 1:
                                // Single characters that reach this point are not in Letters, so
                                // hyphen and comma get their own statuses and anything else is
                                // Noise.
                                if (value[0] == '-') {
                                    word.GeneralWordStatus = Word.WordTypes.HyphenOnly;
                                } else if (value[0] == ',') {
                                    word.GeneralWordStatus = Word.WordTypes.CommaOnly;
                                } else {
                                    word.GeneralWordStatus = Word.WordTypes.Noise;
                                }
                                break;

                            case 2:
                                if (vowels == 0) {
                                    if (upper == true) {
                                        word.GeneralWordStatus = Word.WordTypes.TwoCharsNoVowelsUpper;
                                    } else {
                                        word.GeneralWordStatus = Word.WordTypes.TwoCharsNoVowelsNatural;
                                    }
                                } else {
                                    if (upper == true) {
                                        word.GeneralWordStatus = Word.WordTypes.TwoCharsVowelsUpper;
                                    } else {
                                        word.GeneralWordStatus = Word.WordTypes.TwoCharsVowelsNatural;
                                    }
                                }
                                break;

                            case 3:
                                if (vowels == 0) {
                                    if (upper == true) {
                                        word.GeneralWordStatus = Word.WordTypes.ThreeCharsNoVowelsUpper;
                                    } else {
                                        word.GeneralWordStatus = Word.WordTypes.ThreeCharsNoVowelsNatural;
                                    }
                                } else {
                                    if (upper == true) {
                                        word.GeneralWordStatus = Word.WordTypes.ThreeCharsVowelsUpper;
                                    } else {
                                        word.GeneralWordStatus = Word.WordTypes.ThreeCharsVowelsNatural;
                                    }
                                }
                                break;

                            default:
                                if (vowels == 0) {
                                    if (upper == true) {
                                        word.GeneralWordStatus = Word.WordTypes.OverThreeCharsNoVowelsUpper;
                                    } else {
                                        word.GeneralWordStatus = Word.WordTypes.OverThreeCharsNoVowelsNatural;
                                    }
                                } else {
                                    if (upper == true) {
                                        word.GeneralWordStatus = Word.WordTypes.OverThreeCharsVowelsUpper;
                                    } else {
                                        word.GeneralWordStatus = Word.WordTypes.OverThreeCharsVowelsNatural;
                                    }
                                }
                                break;
                        }
                    }
                }


                // MALE OR FEMALE FORE-NAME DICTIONARY(S)
                rules = FindNames(word);

                if (rules > 0) {
                    count += 1;
                }

                // Find Word.WordTypes.Forename Only Rules
                rules = FindForenameMatches(word);
                if (rules > 0) {
                    count += 1;
                }

                // Find Word.WordTypes.Territory Only Rules
                rules = FindTerritoryMatches(word);

                if (rules > 0) {
                    count += 1;
                }

                // Find Word.WordTypes.Surname Only Rules
                rules = FindSurnameMatches(word);

                if (rules > 0) {
                    count += 1;
                }

                rules = FindTitleMatches(word);

                if (rules > 0) {
                    count += 1;
                }

                // affixFound is never cleared, so once any word has an affix, GetRule tries the
                // stripped pattern whenever the direct lookup fails.
                rules = FindAffix(word);

                if (rules > 0) {
                    count += 1;
                    affixFound = true;
                }
            }


            return count;
        }

        /// <summary>
        /// Builds the pattern of the sentence.
        /// </summary>
        public string GetPattern()
        {
            // The pattern is built only when it is null or empty. Later calls return the stored
            // string even if matches have changed since, so the finds must run first.
            if ((pattern == null) || pattern.Equals("")) {

                // The capacity allows one pattern character per word.
                StringBuilder sb = new StringBuilder(this.Count);
                StringBuilder display = new StringBuilder(10);

                Word word = (Word)FirstWord;

                while (word != null) {

                    // In dictionary mode, prefixed or upper-case words write to the display
                    // pattern instead of the main one. If both checks hit, the second runs on the
                    // word reached after the title skip, giving "TF".
                    bool inhibit = (useDictionary == true) && (word.IsPrefixed || word.IsUpperCase);

                    if (inhibit == true) {

                        // A prefixed word adds 'T' to the display pattern and becomes a Title. The
                        // skip then moves past the following words that share its title match.
                        if (word.IsPrefixed) {
                            display.Append('T');
                            word.PatternType = Word.WordTypes.Title;
                            SkipSameMatchWords(ref word, DictionaryType.Title);
                        }

                        // This check runs on the word reached after any title skip. An upper-case
                        // word adds 'F' to the display pattern and becomes a Forename.
                        if (word.IsUpperCase) {
                            display.Append('F');
                            word.PatternType = Word.WordTypes.Forename;
                            SkipSameMatchWords(ref word, DictionaryType.Forename);
                        }

                    } else if (word.marked == true) {

                        // Check for noise words
                        if (word.NoiseMatch != null) {
                            // For marked words, the first match present in the order noise, and,
                            // title, affix, preposition, forename, territory, surname decides the
                            // token. Any contentious match is appended straight after it in
                            // brackets, and the skip collapses a multi-word match into one token.
                            // A marked word with none of these matches adds nothing.
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Noise);
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Contentious);
                            SkipSameMatchWords(ref word, DictionaryType.Noise);

                        } else if (word.AndMatch != null) {
                            // Check for And words
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.And);
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Contentious);
                            SkipSameMatchWords(ref word, DictionaryType.And);

                        } else if (word.TitleMatch != null) {
                            // Check for title words
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Title);
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Contentious);
                            SkipSameMatchWords(ref word, DictionaryType.Title);

                        } else if (word.AffixMatch != null) {
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Affix);
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Contentious);
                            SkipSameMatchWords(ref word, DictionaryType.Affix);

                        } else if (word.PrepositionMatch != null) {
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Preposition);
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Contentious);
                            SkipSameMatchWords(ref word, DictionaryType.Preposition);

                        } else if (word.ForenameMatch != null) {
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Forename);
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Contentious);
                            SkipSameMatchWords(ref word, DictionaryType.Forename);

                        } else if (word.TerritoryMatch != null) {
                            // Check for Word.WordTypes.Territory tokens
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Territory);
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Contentious);
                            SkipSameMatchWords(ref word, DictionaryType.Territory);

                        } else if (word.SurnameMatch != null) {
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Surname);
                            SendDictionariesToDictionary(ref sb, ref word, DictionaryType.Contentious);
                            SkipSameMatchWords(ref word, DictionaryType.Surname);
                        }

                    } else {
                        // An unmarked word contributes its status enum value as a character.
                        // PatternType is read back from that character, so it ends up equal to the
                        // status.
                        sb.Append((char)(int)word.GeneralWordStatus);
                        word.PatternType = (Word.WordTypes)sb[sb.Length - 1];
                    }

                    // Moving on from the last skipped word means each skipped run is emitted only
                    // once.
                    word = (Word)word.NextSibling;
                }


                // cachedPattern keeps this first build, because GetRule may later replace pattern
                // with a stripped form.
                pattern = sb.ToString();
                cachedPattern = pattern;
                displayPattern = display.ToString();
            }


            return pattern;
        }

        /// <summary>
        /// Finds previously used name base title rule in pre-existing dictionary.
        /// </summary>
        public NameBaseItem GetRule()
        {
            // GetRule builds the pattern itself if no find sequence has produced one yet.
            if ((pattern == null) || (pattern.Length == 0)) {
                pattern = GetPattern();
            }

            NameBaseItem i = null;

            // In dictionary mode, the key is the pattern placed into a looked-up format string.
            // Otherwise the raw pattern is the key.
            if (useDictionary == true) {
                string key = string.Format(StringTable.Lookup(25794), pattern);
                if (NameBaseRules.ContainsKey(key)) {
                    i = (NameBaseItem)NameBaseRules[key].DBItem;
                }
            } else {
                if (NameBaseRules.ContainsKey(pattern)) {
                    i = (NameBaseItem)NameBaseRules[pattern].DBItem;
                }
            }

            // The stripped retry happens only when an affix was seen and the direct lookup failed.
            if ((affixFound == true) && (i == null)) {

                // Strip Word.WordTypes.RestartSentence Characters which introduce compound rules
                string ruleString = pattern;
                StringBuilder ruleStringSB = new StringBuilder(pattern.Length);
                bool takeon = true;
                int j = 0;
                char charToCheck;

                // Everything from a '<' through the next '>' is dropped, so "ab<CD>e" becomes
                // "abe". A second '<' before the '>' changes nothing, and an unclosed '<' drops
                // the rest of the pattern.
                while (j < ruleString.Length) {

                    charToCheck = ruleString[j];

                    if (charToCheck == '<') {
                        takeon = false;
                    }

                    if (takeon == true) {
                        ruleStringSB.Append(charToCheck);
                    }

                    if (charToCheck == '>') {
                        takeon = true;
                    }
                    
                    j += 1;
                }

                if (useDictionary == true) {
                    string key = string.Format(StringTable.Lookup(25794), ruleStringSB.ToString());
                    if (NameBaseRules.ContainsKey(key)) {
                        i = (NameBaseItem)NameBaseRules[key].DBItem;
                    }
                } else {
                    if (NameBaseRules.ContainsKey(ruleStringSB.ToString())) {
                        i = (NameBaseItem)NameBaseRules[ruleStringSB.ToString()].DBItem;
                    }
                }

                // Only a successful retry replaces pattern with the stripped form, which later
                // GetPattern calls will then return. A failed retry leaves pattern unchanged.
                if (i != null) {
                    pattern = ruleStringSB.ToString();
                }
            }

            // rule is overwritten even with null, which clears any rule found by an earlier call.
            rule = i;

            return i;
        }

        /// <summary>
        /// Bursts the name using the given styling.
        /// </summary>
        public Burst BurstName(Styling style) {

            // Passes straight through to CreateBurst with the styling alone.
            return CreateBurst(style);
        }

        /// <summary>
        /// Bursts the name using the given styling and rule.
        /// </summary>
        public Burst BurstName(Styling style, string rule) {

            // The supplied rule string goes to CreateBurst instead of the rule looked up by
            // GetRule.
            return CreateBurst(style, rule);
        }
            

        /// <summary>
        /// Returns a list of the words holding a match of the given dictionary type
        /// </summary>
        public System.Collections.Generic.List<Word> GetWordsWithStatusSet(DictionaryType type) {

            // The type's enum value is used as the index into each word's Matches. The words come
            // from this class's enumerator, so small punctuation can be left out.
            System.Collections.Generic.List<Word> list = new System.Collections.Generic.List<Word>();

            foreach (Word word in this) {
                if (word.Matches[(int) type] != null) {
                    list.Add(word);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the match stored.
        /// </summary>
        /// <param name="startWord"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetBaseStringInMatchSet(Word startWord, DictionaryType type) {
            // Returns the span of the sentence text covered by the word's match, starting at the
            // word's own offset.
            Word cw = startWord;
            DictionaryDBItemMatch i = startWord.Matches[(int) type];
            int start = startWord.Offset;
            int end = 0;

            // With neither a match of this type nor a rule match set, the word's own text is
            // returned.
            if ((i == null) && (startWord.RuleMatchSet == null)) {
                return cw.Text;
            }

            // A rule match set takes priority, and the span ends at the end of the set's last
            // word.
            if (startWord.RuleMatchSet != null) {
                cw = startWord.RuleMatchSet[startWord.RuleMatchSet.Count - 1];
                end = cw.Offset + cw.Length;
            } else {
                // Otherwise the span grows while the following words hold the same match instance.
                // The loop runs at least once, since the start word holds it. For example, words
                // at offset 0 with length 3 and offset 4 with length 5 give end 9 and Substring(0,
                // 9).
                while ((cw != null) && ((object)cw.Matches[(int) type] == (object)i)) {
                    end = cw.Offset + cw.Length;
                    cw = (Word)cw.NextSibling;
                }
            }

            return Text.Substring(start, end - start);
        }

        /// <summary>
        /// Appends the rule component of the word's match of the given type.
        /// </summary>
        void SendDictionariesToDictionary (ref StringBuilder ruleString, ref Word word, DictionaryType type) {
            // Words without a match of this type add nothing, so the Contentious call after each
            // base token is usually a no-op.
            DictionaryDBItemMatch match = word.Matches[(int) type];

            if (match == null) {
                return;
            }

            // A contentious match is appended as its upper-cased value in angle brackets. It
            // returns before PatternType is reassigned, so the word keeps the type from its base
            // token.
            if (type == DictionaryType.Contentious) {
                ruleString.Append('<');
                ruleString.Append(match.BaseItem.ValueUpperCased);
                ruleString.Append('>');
                return;
            }

            // A surname prefix takes its token from the word's case: "VAN" gives 'u', "van" gives
            // 'w' and "Van" gives 'r'. Text with no cased characters gives 'u'.
            if (match.BaseItem.wordType == Word.WordTypes.SurnamePrefix) {
                string value = word.ToString();

                if (string.Equals(value.ToUpper(), value)) {
                    ruleString.Append('u');
                } else if (string.Equals(value.ToLower(), value)) {
                    ruleString.Append('w');
                } else {
                    ruleString.Append('r');
                }
            } else {
                // For every other type the item's NameToken is appended. PatternType is then read
                // from the last character appended.
                ruleString.Append(match.BaseItem.NameToken);
            }

            // REASSIGN PATTERN TYPE
            word.PatternType = (Word.WordTypes)ruleString[ruleString.Length - 1];
        }

        /// <summary>
        /// Moves on to the last of the following words that share the word's match of the given type.
        /// </summary>
        internal void SkipSameMatchWords(ref Word word, DictionaryType type)
        {
            // The walk stops on the last word of the consecutive run that holds the same match
            // instance, compared by reference, and leaves the word unchanged when it has no match.
            // It follows NextSibling directly, so small punctuation words are not skipped here.
            while ((word.Matches[(int) type] != null) && (word.NextSibling != null) && ((object)word.Matches[(int) type] == (object)((Word)word.NextSibling).Matches[(int) type])) {
                word = (Word)word.NextSibling;
            }
        }

        /// <summary>
        /// Enumerates the words, leaving out small punctuation words when these are to be skipped.
        /// </summary>
        public IEnumerator<Word> GetEnumerator() {
            // foreach over this class binds to this public method, so every foreach loop above
            // skips small punctuation while SkipSmallPunctuationWords is set. GetPattern walks
            // siblings directly and sees every word.
            Word word = (Word)FirstWord;

            while (word != null) {
                // When skipping is off, every word is yielded. When it is on, only words that are
                // not small punctuation are yielded.
                if ((SkipSmallPunctuationWords == false) || (word.IsSmallPunctuation == false)) {
                    yield return word;
                }

                word = (Word)word.NextSibling;
            }
        }
    }
    
}
