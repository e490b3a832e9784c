using System;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Base
{
    /// <summary>
    /// Defines an Element of a burst that matches a dictionary item.
    /// </summary>
    public class Element
    {
        /// <summary>
        /// Gets the base value of the Element.
        /// </summary>
        public string BaseValue { get => _baseValue; private set => _baseValue = value; } private string _baseValue;

        /// <summary>
        /// Gets the natural value of the Element.
        /// </summary>
        public string NaturalValue { get => _naturalValue; private set => _naturalValue = value; } private string _naturalValue;

        /// <summary>
        /// Gets the start position in the burst of the Element.
        /// </summary>
        public int StartPos { get => _startPos; private set => _startPos = value; } private int _startPos;

        /// <summary>
        /// Gets the dictionary item the Element matches.
        /// </summary>
        public DictionaryDBItem MatchedResource { get => _matchedResource; private set => _matchedResource = value; } private DictionaryDBItem _matchedResource;

        /// <summary>
        /// Initializes a new instance of the <see cref="Element"/> class.
        /// </summary>
        /// <param name="baseValue">The base value.</param>
        /// <param name="naturalValue">The natural value.</param>
        /// <param name="startPos">The start position.</param>
        /// <param name="matchedResource">The matched resource.</param>
        public Element(string baseValue, string naturalValue, int startPos, DictionaryDBItem matchedResource)
        {
            // No argument is checked; a null matchedResource is allowed and means no dictionary
            // match.
            BaseValue = baseValue;
            NaturalValue = naturalValue;
            StartPos = startPos;
            MatchedResource = matchedResource;
        }

        /// <summary>
        /// Gets the value represented by the Element.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="style">The style.</param>
        /// <returns>The value.</returns>
        public virtual string GetValue(DictionaryType type, Styling style)
        {
            switch (style.Casing)
            {
                // AsSupplied ignores the matched entry entirely and returns the text as it
                // appeared in the burst.
                case Styling.CasingType.AsSupplied:
                    return NaturalValue;
                case Styling.CasingType.CleansedUpper:
                case Styling.CasingType.CleansedNatural:
                    if (MatchedResource != null)
                    {
                        // The dictionary entry's natural text takes precedence over the burst's
                        // own text; CleansedUpper is that same text upper-cased with the current
                        // culture, so a single entry serves both cleansed casings.
                        return style.Casing == Styling.CasingType.CleansedNatural ? MatchedResource.NaturalValue : MatchedResource.NaturalValue.ToUpper();
                    }
                    // With no matched entry, the base value stands in as the cleansed text. It
                    // throws if BaseValue is null and a cleansed casing is asked for.
                    return style.Casing == Styling.CasingType.CleansedNatural ? BaseValue : BaseValue.ToUpper();
            }
            // Only reached for a casing not handled above, so callers must allow for null. The
            // type argument is never read here; it exists for overriding classes.
            return null;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents this instance.
        /// </returns>
        public override string ToString() => NaturalValue;
    }
}
