using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address
{
    /// <summary>
    /// The members the UK culture calls on an address element that no piece defines.
    /// </summary>
    public partial class Element
    {
        /// <summary>
        /// The element a word makes for a dictionary type and element type, linked after the last one.
        /// </summary>
        public Element(Word word, DictionaryType type, int elementType, Element lastElement)
            : this(word.CreateElement(type, elementType, lastElement))
        {
        }

        private Element(Element made)
            : base(made.BaseValue, made.NaturalValue, made.StartPos, made.MatchedResource)
        {
            _PatternType = made._PatternType;
            _RuleType = made._RuleType;
            _ElementType = made._ElementType;
            _IsContinuation = made._IsContinuation;
            _Prev = made._Prev;
        }

        public char Expression => RuleType;
        public char Unit => RuleType;
        public char SubUnit => PatternType;
        public DictionaryDBItem Item => MatchedResource;
        public string GetString() => BaseValue;
        internal string GenerateNumericComponents(DictionaryType type, Styling style) => GetValue(type, style);
        internal string ToNoun(Styling style, bool ignoreDrops) => GetStytalisedValue(style, ignoreDrops);
    }
}
