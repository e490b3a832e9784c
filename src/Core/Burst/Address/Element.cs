/*
 * Represents one element of a parsed address: it stores pattern, rule and element-type codes on
 * top of the base element's raw and natural values, and links to its neighbours in a doubly linked
 * chain. LinkPrevious appends an element after the current last one. GetValue chooses between the
 * matched dictionary resource's converted text and the natural value, then applies casing.
 * GetStytalisedValue sends Welsh-language styling with a usable resource through GetValue, and
 * otherwise cases the natural value directly.
 */
using System;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address
{
    public partial class Element : SydaVan.Core.Burst.Base.Element
    {

        // Private variables
        private char _RuleType;
        private char _PatternType;
        /// <summary>
        /// Stays false unless the eight-argument constructor is given true.
        /// </summary>
        private bool _IsContinuation = false;
        private int _ElementType;

        // Public properties
        public int ElementType
        {
            get
            {
                return _ElementType;
            }
        }

        public char PatternType
        {
            get
            {
                return _PatternType;
            }
            set { _PatternType = value; }
        }

        public char RuleType
        {
            get
            {
                return _RuleType;
            }
        }
        

        // Linkage pointer discriptors

        private Element _Prev = null;
        private Element _Next = null;

        public Element Prev
        {
            get { return _Prev; }
            set { _Prev = value; }
        }

        public Element Next
        {
            get { return _Next; }
            set { _Next = value; }
        }


        /// <summary>
        /// Constructor, uses base to simplify assignment
        /// </summary>
        /// <param name="baseValue">Base, or raw unprocessed string</param>
        /// <param name="naturalValue"></param>
        /// <param name="startPos">Index position start in base string</param>
        /// <param name="patternType">Simplified Pattern Type, "A" = "Alphazero", "N" = "Numeric"..etc</param>
        /// <param name="ruleType">For compound entries - Head = "H", Body - "B", Tail - "T". For simple entries - "U"</param>
        public Element(string baseValue, string naturalValue, int startPos, char patternType, char ruleType, DictionaryDBItem matchedResource, int elementType): this(baseValue, naturalValue, startPos, patternType, ruleType, matchedResource, elementType, false)
        {
            
        }

        /// <summary>
        /// The seven-argument constructor chains here with continuation false, and the base
        /// receives the raw value, natural value, start position and matched resource.
        /// </summary>
        public Element(string baseValue, string naturalValue, int startPos,  char patternType, char ruleType, DictionaryDBItem matchedResource, int elementType, bool continuation)
            : base(baseValue, naturalValue, startPos, matchedResource)
        {
            _PatternType = patternType;
            _RuleType = ruleType;
            _ElementType = elementType;
            _IsContinuation = continuation;
        }

        internal void LinkPrevious(Element lastElement)
        {
            // A null argument marks the first element of a chain, so neither link is touched.
            if (lastElement == null)
                return;

            _Prev = lastElement;
            // Both directions are set so that walking Next or Prev gives the same chain; any
            // existing Next on lastElement is overwritten, but that former neighbour's Prev is
            // left pointing at lastElement.
            lastElement._Next = this;
        }


        /// <summary>
        /// Gets the parsed value of the element.
        /// </summary>
        /// <returns></returns>
        public override string GetValue(DictionaryType type, Base.Styling style)
        {
            string result = "";

            // AsSupplied ignores both the dictionary type and the resource and returns the raw
            // text.
            if (style.Casing == Styling.CasingType.AsSupplied)
                return this.Value;
            
            if (style.Casing == Styling.CasingType.CleansedUpper || style.Casing == Styling.CasingType.CleansedNatural)
            {
                if (this.MatchedResource != null)
                {
                    // A town match always uses the converted form, while other matches use it
                    // unless the requested type is numeric formats, ZIP formats or building
                    // information; for example, a match requested as UKNumericFormats yields
                    // NaturalValue.
                    if (MatchedResource.TargetDictionaryType == DictionaryType.UKTown)
                        result = MatchedResource.ConvertToRequired;
                    else if (type != DictionaryType.UKNumericFormats && type != DictionaryType.UKZIPFormatsDictionary && type != DictionaryType.UKBuildingInfomation)
                        result = MatchedResource.ConvertToRequired;
                    else
                        result = this.NaturalValue;
                }
                else
                {
                    result = this.NaturalValue;
                }
            }

            // CleansedNatural keeps the chosen text without changing its case.
            if (style.Casing == Styling.CasingType.CleansedNatural)
                return result;

            // Only CleansedUpper reaches here. A Casing value other than AsSupplied, CleansedUpper
            // or CleansedNatural skips the block above and returns the empty result passed through
            // ToUpper.
            return result.ToUpper();
        }

        public string GetStytalisedValue(Styling style, bool ignoreDrops)
        {
            string result = "";

            // Style is ignored when nothing was matched or when the resource's IgnoreStyle flag is
            // set.
            bool ignoreStyle = this.MatchedResource == null || this.MatchedResource.IgnoreStyle == true;

            if (style != null)
            {
                // DictionaryType.None is not one of the three types excluded in GetValue, so a
                // matched non-town resource returns ConvertToRequired here.
                if (style.IsWelshLanguage() && ignoreStyle == false)
                {
                  result = this.GetValue(DictionaryType.None, style);
                }
                else if (style.Casing == Styling.CasingType.CleansedUpper)
                {
                    // This branch and the next use NaturalValue directly, bypassing any matched
                    // resource.
                    result = this.NaturalValue.ToUpper();
                }
                else if (style.Casing == Styling.CasingType.CleansedNatural)
                {
                    result = this.NaturalValue;
                }
                else
                {
                    result = this.Value;
                }
                
            }
            else
            {
                // Without a style, the raw Value is returned.
                result = this.Value;
            }

            return result;
        }

    }
}
