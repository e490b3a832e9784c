using SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.Burst.Address
{
    /// <summary>
    /// The members the UK culture calls on an address that no piece defines.
    /// </summary>
    public partial class Paragraph
    {
        internal int GetLastPartIndex() => LineCount;
        public new Sentence this[int index] => (Sentence)base[index];
        internal int Line() => LineCount;
        internal int declaresWords() => LineCount;
        internal Base.Sentence GetSentence(int index) => this[index];
        internal Base.Sentence GetLastSentence() => this[LineCount];
        internal Sentence Last() => this[LineCount];
        internal Sentence sentenceAt(int index) => this[index];
        internal int ApplyWords(System.Predicate<Word> predicate, int maxLines, int startLine, int minLength) => SplitWordsOn(predicate, maxLines, startLine, minLength);
        internal int ApplyTownFinder() => SplitWordsOn(w => Match.Town(w) > 0);
        internal int ApplyPOFinder() => SplitWordsOn(w => Match.POBox(w) > 0);
        internal int ApplyRoadFinder() => SplitWordsOn(w => Match.TFareRight(w) > 0);

        /// <summary>
        /// The elements of the country's burst, in address order.
        /// </summary>
        public System.Collections.Generic.List<Element> GetElements() => ((UKCountry)CountryObject).CompleteAddress;
    }
}
