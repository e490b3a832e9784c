using System.Collections.Generic;
using System.Text.RegularExpressions;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
    /// <summary>
    /// The members the other Name.Sentence piece and Name.Burst call that no piece defines: the name
    /// dictionaries and sets it reads, the word-level dictionary finders and the pattern steps.
    /// </summary>
    public partial class Sentence
    {
        /// <summary>
        /// Matches a word with a digit anywhere in it, so "3rd" and "A1" both take the numeric
        /// branch in FindDBMatches.
        /// </summary>
        private static readonly Regex NumericPattern = new Regex("[0-9]");
        /// <summary>
        /// Range(32, 95) yields codes 32 to 126, and only the 52 ASCII letters among them pass
        /// IsLetter, so a lone accented letter is not taken as an initial.
        /// </summary>
        private static readonly Set Letters = new Set(new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(32, 95), i => (char)i), char.IsLetter))));

        private static ResourceDictionary MissSpellings => Resources.MissSpell;
        private static ResourceDictionary NoiseCriteria => Resources.Noise;
        private static ResourceDictionary AndCriteria => Resources.And;
        private static ResourceDictionary TitleCriteria => Resources.Title;
        private static ResourceDictionary NameBaseRules => Resources.NameBase;
        private static Set SplitSet => Resources.Split;
        private static Set KeepSet => Resources.SplitKeep;
        private static Set AttachedSet => Resources.SplitAttached;
        private static Set CurrentContext => Resources.RemovePunctuations;
        private static Set RomanNumerals => Resources.SmallRomanNumerals;
        private static Set Vowels => Resources.Vowels;

        internal int nForenames;
        /// <summary>
        /// These two are 0 or 1 flags rather than counts, set to 1 only when that part was null or
        /// empty.
        /// </summary>
        internal int nZeroForenames;
        internal int nZeroSurnames;

        /// <summary>
        /// A name given in parts: the parts are joined into one sentence, and the counts record how
        /// many forename words were given and which of forename and surname were empty.
        /// </summary>
        public Sentence(string title, string forename, string surname, string affix, Set split, Set keep, Set attached)
            : base(string.Join(" ", System.Linq.Enumerable.Where(new[] { title, forename, surname, affix }, p => !string.IsNullOrEmpty(p))), split, keep, attached)
        {
            // Only spaces separate forename words, and empty entries are dropped, so "Anne  Marie"
            // with two spaces gives 2.
            nForenames = string.IsNullOrEmpty(forename) ? 0 : forename.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).Length;
            nZeroForenames = string.IsNullOrEmpty(forename) ? 1 : 0;
            nZeroSurnames = string.IsNullOrEmpty(surname) ? 1 : 0;
        }

        public Sentence() { }

        internal Base.Word HeadWord => FirstWord;
        internal HazardStatuses Hazards => HazardStatus;

        internal void Store(int index, Word word)
        {
            // The new word goes in at index, which moves the old word to index + 1, where it is
            // then removed, so Count is unchanged.
            Insert(index, word);
            Remove(index + 1);
        }

        private static char GetClosingCharacter(char opening) => Functions.IsBracket(opening);

        private static int CountCharacters(string text, Set set) => Functions.CountInSet(text, set);

        private int MatchDictionary(Word word, ResourceDictionary dictionary, ref DictionaryDBItem item, Set exclude = null)
        {
            // MatchWordInSet takes item as out, so the value the caller passes by ref is always
            // overwritten, even when nothing matches.
            return MatchWordInSet(word, dictionary, out item, exclude);
        }

        private void RuleMatchInSet(Word word, DictionaryType type, DictionaryDBItem item, int length)
        {
            // A length of zero means no match, and the word is left untouched.
            if (length > 0)
                ApplyDictionaryEntry(word, type, item, length);
        }

        private int FindUnSetRules()
        {
            int count = 0;
            foreach (Word word in this)
            {
                // Counts words, not matches: each word whose preposition lookup returns more than
                // zero adds one.
                if (NameWordLookups.LookupPreposition(word) > 0)
                    count++;
            }
            return count;
        }

        private int FindWordAndRules(Word word) => NameWordLookups.LookupConjunction(word);
        private int FindRuleMatches(Word word) => NameWordLookups.LookupContentious(word);
        private int FindNames(Word word) => NameWordLookups.LookupForename(word);
        private int FindForenameMatches(Word word) => NameWordLookups.LookupForename(word);
        private int FindTerritoryMatches(Word word) => NameWordLookups.LookupTerritory(word);
        private int FindSurnameMatches(Word word) => NameWordLookups.LookupSurname(word);
        private int FindTitleMatches(Word word) => NameWordLookups.LookupTitle(word);
        private int FindAffix(Word word) => NameWordLookups.LookupAffix(word);

        internal void AssignPattern() => GetRule();

        internal void ResetPattern()
        {
            // Clearing pattern makes GetPattern rebuild it, and with it cachedPattern and
            // displayPattern, from the words as they are now.
            pattern = null;
            GetPattern();
        }

        private Burst CreateBurst(Styling style) => new Burst(this, style);
        private Burst CreateBurst(Styling style, string rule) => new Burst(this, style, rule);

        internal string ToAsSuppliedString() => BaseValue;
    }
}
