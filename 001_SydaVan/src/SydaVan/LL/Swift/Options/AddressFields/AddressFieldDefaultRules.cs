/*
 * Default rules for cleaning address fields. For each operation (finding the town, finding the
 * postcode, and removing punctuation, union words and duplicate lines) a FieldSelection holds
 * offsets and a limit. Boolean flags sit beside the selections. Every property just stores or
 * returns its field, and the selections are null until set. The type names itself as converter, so
 * it shows as an expandable node in a property grid.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SydaVan.IO.Options;

namespace SydaVan.LL.Swift.Options.AddressFields
{
    [Serializable()]
    [TypeConverter(typeof(AddressFieldDefaultRules))]
    public class AddressFieldDefaultRules : ExpandableObjectConverter
    {
        /// <summary>
        /// Selections are reference objects, and the setters keep the caller's instance. Two rule
        /// sets given the same FieldSelection therefore share its offsets and limit.
        /// </summary>
        private FieldSelection _searchTownIn;
        private FieldSelection _searchPostcodeIn;
        private FieldSelection _removePunctuationFrom;
        private FieldSelection _removeUnionWordsFrom;
        private FieldSelection _removeDuplicateLinesFrom;
        /// <summary>
        /// The flags are value types, so all four are false on a new instance.
        /// </summary>
        private bool _fixPostcode;
        private bool _removePunctuation;
        private bool _removeUnionWords;
        private bool _removeDuplicateLines;

        public FieldSelection SearchTownIn
        {
            set
            {
                _searchTownIn = value;
            }
            get
            {
                return _searchTownIn;
            }
        }
        public FieldSelection SearchPostcodeIn
        {
            set
            {
                _searchPostcodeIn = value;
            }
            get
            {
                return _searchPostcodeIn;
            }
        }
        public FieldSelection RemovePunctuationFrom
        {
            set
            {
                _removePunctuationFrom = value;
            }
            get
            {
                return _removePunctuationFrom;
            }
        }
        public FieldSelection RemoveUnionWordsFrom
        {
            set
            {
                _removeUnionWordsFrom = value;
            }
            get
            {
                return _removeUnionWordsFrom;
            }
        }
        public FieldSelection RemoveDuplicateLinesFrom
        {
            set
            {
                _removeDuplicateLinesFrom = value;
            }
            get
            {
                return _removeDuplicateLinesFrom;
            }
        }
        /// <summary>
        /// FixPostcode is stored apart from SearchPostcodeIn; setting one leaves the other
        /// unchanged.
        /// </summary>
        public bool FixPostcode
        {
            set
            {
                _fixPostcode = value;
            }
            get
            {
                return _fixPostcode;
            }
        }
        public bool RemovePunctuation
        {
            set
            {
                _removePunctuation = value;
            }
            get
            {
                return _removePunctuation;
            }
        }
        public bool RemoveUnionWords
        {
            set
            {
                _removeUnionWords = value;
            }
            get
            {
                return _removeUnionWords;
            }
        }
        public bool RemoveDuplicateLines
        {
            set
            {
                _removeDuplicateLines = value;
            }
            get
            {
                return _removeDuplicateLines;
            }
        }
    }
}
