using System;
using System.Linq;
using SydaVan.Core.Burst.Resources;
namespace SydaVan.Core.Burst.Base
{
    /// <summary>
    /// This is the atomic unit of a break down, a base word object.
    /// It represents a break at word level. 
    /// An Element is then combined with others to form a BreakDown. 
    /// A BreakDown cannot exist unless it has at least one element. 
    /// A single element Breakdown represents some search text that was matched on its own which isn't surrounded by anything else.
    /// </summary>
    public class Element
    {
        #region Fields

        private string vaulue;
        private string naturalValue;
        private int startPos;
        private DictionaryDBItem matchedResource;

        #endregion
        #region Properties
        /// <summary>
        /// The base value, or the all upper-case version of the word probably after rules applied.
        /// </summary>
        public string BaseValue
        {
            get
            {
                return vaulue;
            }
        }
        /// <summary>
        /// The natural version of the value, which toughly equates to the value as supplied
        /// in the orginal search text however rules could have been applied to it.
        /// </summary>
        public string NaturalValue
        {
            get
            {
                return naturalValue;
            }
        }
        /// <summary>
        /// This represents the start position of the element within the original search text.
        /// </summary>
        public int StartPos
        {
            get
            {
                return startPos;
            }
        }
        /// <summary>
        /// This represents the DictionaryItem that was matched to the element in the first place.
        /// </summary>
        public DictionaryDBItem MatchedResource
        {
            get
            {
                return matchedResource;
            }
        }
        #endregion
        /// <summary>
        /// Initialises a new instance of the Element class.
        /// Used by base Morlocks to create raw elements that will be used
        /// only intermidiately by Morlocks that generate base Elements.
        /// </summary>
        /// <param name="baseValue"></param>
        /// <param name="naturalValue"></param>
        /// <param name="startPos"></param>
        /// <param name="matchedResource"></param>
        public Element(string baseValue, string naturalValue,int startPos, DictionaryDBItem matchedResource)
        {
            // Values are stored as given with no null or range checks; ToString and the fallback
            // in GetValue call members on NaturalValue, so a null natural value fails there.
            this.vaulue = baseValue;
            this.naturalValue = naturalValue;
            this.startPos = startPos;
            this.matchedResource = matchedResource;
        }

        public static Element GetInstance(string baseValue, string naturalValue, int startPos, DictionaryDBItem matchedResource)
        {
            return new Element(baseValue, naturalValue, startPos, matchedResource);
        }

        /// <summary>
        /// The element a word makes for the given dictionary type.
        /// </summary>
        public Element(Word word, DictionaryType type)
        {
            Element made = word.CreateElement(type);
            vaulue = made.vaulue;
            naturalValue = made.naturalValue;
            startPos = made.startPos;
            matchedResource = made.matchedResource;
        }

        public DictionaryDBItem Tag { get { return matchedResource; } }
        public DictionaryDBItem Word { get { return matchedResource; } }
        public string Crude { get { return vaulue; } }
        public string Text { get { return vaulue; } }
        public int Position { get { return startPos; } }
        public int Length { get { return vaulue.Length; } }
        public string Value { get { return vaulue; } }
        /// <summary>
        /// Allows the Element class to be printed, and displays the natural value of the element.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the natural value, not BaseValue, so printed output follows the supplied
            // casing.
            return this.naturalValue;
        }
        /// <summary>
        /// Similar to ToString but gets the value given a style.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        public virtual string GetValue(DictionaryType type, Styling style)
        {
            switch (style.Casing)
            {

                case Styling.CasingType.AsSupplied:
                    {
                        // AsSupplied ignores any matched resource and returns the stored natural
                        // value unchanged.
                        return this.naturalValue;
                    }
                case Styling.CasingType.CleansedUpper:
                case Styling.CasingType.CleansedNatural:
                    {
                        // A matched dictionary entry takes precedence over the word as typed for
                        // both cleansed styles, so the output can differ from the search text even
                        // in natural casing.
                        if (this.MatchedResource != null)
                        {
                            // We may wish to apply ccs so take the utilised
                            // value from the matched resource, otherwise just use the element's own value
                            if (style.Casing == Styling.CasingType.CleansedNatural)
                            {
                                return this.MatchedResource.ValueNaturalCased;
                            }
                            else
                            {
                                // The matched resource's natural value is upper-cased here, so
                                // with a match CleansedUpper ignores both BaseValue and
                                // NaturalValue; for example, a natural value of "Lane" gives
                                // "LANE".
                                return this.MatchedResource.ValueNaturalCased.ToUpper();
                            }
                        }
                        else
                        {
                            // With no match, both cleansed styles fall back to NaturalValue, never
                            // BaseValue, so any rules applied only to BaseValue do not reach this
                            // output.
                            return style.Casing == Styling.CasingType.CleansedNatural ? this.NaturalValue : this.NaturalValue.ToUpper();
                        }
                    }
            }
            // Reached only for a casing this switch does not list; callers must handle a null
            // result.
            return null;
        }
    }
}
