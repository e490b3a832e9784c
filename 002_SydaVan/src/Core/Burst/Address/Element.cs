/*
 * Wraps one matched piece of an address as a node in a doubly linked chain, extending the base
 * element with pattern, rule and element-type markers and an unread continuation flag. Callers
 * build the chain through LinkPrevious. They read text through GetStytalisedValue, which chooses
 * between the raw value, the natural value and the matched dictionary resource's value.
 */
using System;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Helpers;
namespace SydaVan.Core.Burst.Address
{
    public class Element : Burst.Base.Element
    {
        private char ruleType;
        private char patternType;
        private bool continuation;
        private int elementType;
        public int ElementType
        {
            get { return this.elementType; }
        }
        public char PatternType
        {
            get { return this.patternType; }
            set { this.patternType = value; }
        }

        public char RuleType {
            get { return this.ruleType; }
        }

        /// <summary>
        /// Delegates to the full constructor with continuation set to false.
        /// </summary>
        public Element(string baseValue, string naturalValue, int startPos, char patternType, char ruleType, DictionaryDBItem matchedResource, int elementType) : this(baseValue, naturalValue, startPos, patternType, ruleType, matchedResource, elementType, false)
        {

        }
        private Element prev = null;
        public Element Prev
        {
            get { return this.prev; }
            set { this.prev = value; }
        }

        private Element next = null;
        public Element Next {
            get { return this.next; }
            set { this.next = value; }
        }

        public Element(string baseValue, string naturalValue, int startPos, char patternType, char ruleType, DictionaryDBItem matchedResource, int elementType, bool continuation) : base(baseValue, naturalValue, startPos, matchedResource)
        {
            this.patternType = patternType;
            this.elementType = elementType;
            this.ruleType = ruleType;
            this.continuation = continuation;

        }
        /// <summary>
        /// A null argument leaves both nodes untouched. Neither node's earlier links are cleared,
        /// so relinking an element does not detach its old neighbours.
        /// </summary>
        internal void LinkPrevious(Element prev)
        {
            if (prev == null)
                return;
            this.Prev = prev;
            prev.next = this;
        }
        /// <summary>
        /// Only the two cleansed casings pick text; any other casing except AsSupplied yields an
        /// empty string. A UKTown resource always wins, while numeric, ZIP and building types keep
        /// the natural text.
        /// </summary>
        public override string GetValue(DictionaryType type, Styling style)
        {
            if (style.Casing == Styling.CasingType.AsSupplied)
                return this.GetValue();

            string rValue = (style.Casing == Styling.CasingType.CleansedUpper || style.Casing == Styling.CasingType.CleansedNatural)
                ? (this.GetMatchedResource() == null) ? this.GetNaturalValue()
                : ElementHelper.GetDictionaryType(this.GetMatchedResource()) == DictionaryType.UKTown ? this.GetMatchedResource().GetValue()
                : (type == DictionaryType.UKNumericFormats || type == DictionaryType.UKZIPFormatsDictionary || type == DictionaryType.UKBuildingInfomation) ? this.GetNaturalValue() : this.GetMatchedResource().GetValue() :

                "";

            // For example, CleansedUpper with no matched resource and natural value "High St"
            // returns "HIGH ST".
            return (style.Casing == Styling.CasingType.CleansedNatural)
                ? rValue
                : rValue.ToUpper();

        }
        public string GetStytalisedValue(Styling style, bool ignoreDrops)
        {
            string rValue = "";
            // A missing resource counts as ignoring style, so such elements never reach the
            // dictionary lookup.
            bool ignoreStyle = this.GetMatchedResource() == null || this.GetMatchedResource().IgnoreStyle;
            if (style != null)
            {
                // The styled path passes DictionaryType.None, so a matched non-town resource
                // supplies its own value.
                if ((bool)style && !ignoreStyle)
                    rValue = this.GetValue(DictionaryType.None, style);
                else
                {
                    if (style.Casing == Styling.CasingType.CleansedUpper)
                        rValue = this.GetNaturalValue().ToUpper();
                    else if (style.Casing == Styling.CasingType.CleansedNatural)
                        rValue = this.GetNaturalValue();
                    else
                        rValue = this.GetValue();
                }
            }
            else
            {
                // Without a style, the raw supplied value is returned.
                rValue = this.GetValue();
            }
            return rValue;
        }

    }
}
