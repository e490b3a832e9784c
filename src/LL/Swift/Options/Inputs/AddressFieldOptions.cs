/*
 * Stores which address fields to clean and which clean-up steps to apply: postcode fixing, union
 * word removal, duplicate line removal and punctuation removal, each as a field list plus a
 * switch. It uses the stock ExpandableObjectConverter so a property grid can expand it, and Clone
 * returns a separate copy.
 */
using System;
using System.ComponentModel;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AddressFieldOptions
    {
        #region Field Declarations

        /// <summary>
        /// Shared by PostcodeFields and CygnusPostcodeFields, so writing either property changes
        /// what both return.
        /// </summary>
        private string _postcodeFields;
        public string PostcodeFields
        {
            get
            {
                return _postcodeFields;
            }
            set
            {
                _postcodeFields = value;
            }
        }

        /// <summary>
        /// A second name for the same stored value as PostcodeFields. There is no separate field,
        /// so setting this to null clears PostcodeFields too.
        /// </summary>
        public string CygnusPostcodeFields
        {
            get
            {
                return _postcodeFields;
            }
            set
            {
                _postcodeFields = value;
            }
        }

        private string _townFields;
        public string TownFields
        {
            get
            {
                return _townFields;
            }
            set
            {
                _townFields = value;
            }
        }

        /// <summary>
        /// Each field-list string is stored as given, null by default, and nothing here parses or
        /// checks its contents.
        /// </summary>
        private string _unionFields;
        public string UnionFields
        {
            get
            {
                return _unionFields;
            }
            set
            {
                _unionFields = value;
            }
        }



        private string  _duplicateLineFields;
        public string DuplicateLineFields
        {
            get
            {
                return _duplicateLineFields;
            }
            set
            {
                _duplicateLineFields = value;
            }
        }


        private string _punctuationFields;
        public string PunctuationFields
        {
            get
            {
                return _punctuationFields;
            }
            set
            {
                _punctuationFields = value;
            }
        }


        /// <summary>
        /// The four switches all start false and are independent of their field lists, so a switch
        /// can be true while its list is null.
        /// </summary>
        private bool _fixPostcode;
        public bool FixPostcode
        {
            get
            {
                return _fixPostcode;
            }
            set
            {
                _fixPostcode = value;
            }
        }

        private bool _removeUnionWords;
        public bool RemoveUnionWords
        {
            get
            {
                return _removeUnionWords;
            }
            set
            {
                _removeUnionWords = value;
            }
        }

        private bool _removeDuplicateLines;
        public bool RemoveDuplicateLines
        {
            get
            {
                return _removeDuplicateLines;
            }
            set
            {
                _removeDuplicateLines = value;
            }
        }

        private bool _removePunctuation;       

        public bool RemovePunctuation
        {
            get
            {
                return _removePunctuation;
            }
            set
            {
                _removePunctuation = value;
            }
        }


        #endregion

        /// <summary>
        /// Copies every property into a new instance; strings are immutable, so the copy shares no
        /// state that a later change could alter. CygnusPostcodeFields and PostcodeFields both land
        /// in the one field, so the later initializer, PostcodeFields, decides the value, and both
        /// hold the same text anyway.
        /// </summary>
        public AddressFieldOptions Clone()
        {
            return new AddressFieldOptions()
                       {
                           CygnusPostcodeFields = CygnusPostcodeFields,
                           DuplicateLineFields = DuplicateLineFields,
                           FixPostcode = FixPostcode,
                           PostcodeFields = PostcodeFields,
                           PunctuationFields = PunctuationFields,
                           RemoveDuplicateLines = RemoveDuplicateLines,
                           RemovePunctuation = RemovePunctuation,
                           RemoveUnionWords = RemoveUnionWords,
                           TownFields = TownFields,
                           UnionFields = UnionFields
                       };
        }
    }
}
