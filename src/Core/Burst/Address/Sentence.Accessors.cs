using System.Collections.Generic;
using SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.Burst.Address
{
    /// <summary>
    /// The members the UK culture calls on an address line that no piece defines.
    /// </summary>
    public partial class Sentence
    {
        internal IEnumerable<Base.Word> Words() => this;
        public new Word FirstWord => (Word)base.FirstWord;
        internal Word Word(int index) => (Word)this[index];
        internal int CountWords() => Count;
        internal Sentence Prev() => (Sentence)Previous;
        internal Base.Word getFirst() => FirstWord;
        internal void PrepareTrigrams() => ResetPatterns();
        internal bool IsAddressEnd(UKCountry country) => Next == null;
    }
}
