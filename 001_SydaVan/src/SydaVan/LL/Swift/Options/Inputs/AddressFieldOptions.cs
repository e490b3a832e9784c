/*
 * Per-input address cleaning options. Single strings name the fields that hold the postcode and
 * town and the fields from which to strip union words, duplicate lines and punctuation. Four flags
 * cover fixing the postcode and removing punctuation, union words and duplicate lines.
 * AddressFieldDefaultRules selects fields through FieldSelection offsets, while this type names
 * them in strings and leaves their format to whatever reads them.
 */
using System;
using System.ComponentModel;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [System.Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AddressFieldOptions
    {
        private string _postcodeFields;
        private bool _removePunctuation;
        private bool _removeDuplicateLines;
        private bool _removeUnionWords;
        private bool _fixPostcode;
        private string _punctuationFields;
        private string _duplicateLineFields;
        private string _unionFields;
        private string _townFields;

        /// <summary>
        /// The string is stored as given; the code that reads it decides whether it holds one field
        /// name or several, and with what separator.
        /// </summary>
        public string PostcodeFields
        {
            set
            {
                _postcodeFields = value;
            }
            get
            {
                return _postcodeFields;
            }
        }

        /// <summary>
        /// An auto-property, unlike its neighbours, stored apart from PostcodeFields; setting one
        /// leaves the other unchanged.
        /// </summary>
        public string CygnusPostcodeFields
        {
            set;
            get;
        }

        public string TownFields
        {
            set
            {
                _townFields = value;
            }
            get
            {
                return _townFields;
            }
        }

        public string UnionFields
        {
            set
            {
                _unionFields = value;
            }
            get
            {
                return _unionFields;
            }
        }

        public string DuplicateLineFields
        {
            set
            {
                _duplicateLineFields = value;
            }
            get
            {
                return _duplicateLineFields;
            }
        }

        public string PunctuationFields
        {
            set
            {
                _punctuationFields = value;
            }
            get
            {
                return _punctuationFields;
            }
        }

        /// <summary>
        /// All four flags are false on a new instance.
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
    }
}
