/*
 * Describes which slice of an ordered list of address fields each clean-up rule works on, and
 * turns that slice into a space-separated field string. AddressFieldDefaultRules pairs on/off
 * flags with FieldSelection ranges. A FieldSelection trims a copy of the available fields by
 * StartOffset from the front, then EndOffset from the back, then keeps only the last Limit fields.
 * Both classes name themselves as their own TypeConverter and derive from
 * ExpandableObjectConverter, so a property grid shows them as expandable nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using SydaVan.SwiftSort.Settings;

namespace SydaVan.LL.Swift.Options.AddressFields
{
    [Serializable()]
    [TypeConverter(typeof(AddressFieldDefaultRules))]
    public class AddressFieldDefaultRules : ExpandableObjectConverter
    {
        /// <summary>
        /// Each selection starts as a new FieldSelection with all-zero offsets and limit, which
        /// selects every available field, so these getters return an object unless a caller assigns
        /// null.
        /// </summary>
        private FieldSelection _searchTownIn = new FieldSelection();
        private FieldSelection _searchPostcodeIn=new FieldSelection();
        private FieldSelection _removePunctuationFrom=new FieldSelection();
        private FieldSelection _removeUnionWordsFrom=new FieldSelection();
        private FieldSelection _removeDuplicateLinesFrom=new FieldSelection();
        /// <summary>
        /// All four rules are off by default; the flags are stored apart from the selections, so
        /// turning a rule off leaves its field range as it was.
        /// </summary>
        private bool _fixPostcode = false;
        private bool _removePunctuation = false;
        private bool _removeUnionWords = false;
        private bool _removeDuplicateLines = false;

        public FieldSelection SearchTownIn
        {
            get
            {
                return _searchTownIn;
            }
            set
            {
                _searchTownIn = value;
            }
        }
        public FieldSelection SearchPostcodeIn
        {
            get
            {
                return _searchPostcodeIn;
            }
            set
            {
                _searchPostcodeIn = value;
            }
        }
        public FieldSelection RemovePunctuationFrom
        {
            get
            {
                return _removePunctuationFrom;
            }
            set
            {
                _removePunctuationFrom= value;
            }
        }
        public FieldSelection RemoveUnionWordsFrom
        {
            get
            {
                return _removeUnionWordsFrom;
            }
            set
            {
                _removeUnionWordsFrom= value;
            }
        }
        public FieldSelection RemoveDuplicateLinesFrom
        {
            get
            {
                return _removeDuplicateLinesFrom;
            }
            set
            {
                _removeDuplicateLinesFrom= value;
            }
        }
        /// <summary>
        /// FixPostcode has no FieldSelection of its own, and SearchTownIn and SearchPostcodeIn have
        /// no flag.
        /// </summary>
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
        public bool RemovePunctuation
        {
            get
            {
                return _removePunctuation;
            }
            set
            {
                _removePunctuation= value;
            }
        }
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
    }

   [Serializable()]
    [TypeConverter(typeof(FieldSelection))]
    public class FieldSelection : ExpandableObjectConverter
    {
        /// <summary>
        /// Zero for all three means no trimming: the whole list is used and no limit applies.
        /// </summary>
        private int _startOffset = 0;
        private int _endOffset = 0;
        private int _limit = 0;

        public int StartOffset
        {
            get
            {
                return _startOffset;
            }
            set
            {
                _startOffset = value;
            }
        }
        public int EndOffset
        {
            get
            {
                return _endOffset;
            }
            set
            {
                _endOffset = value;
            }
        }
        public int Limit
        {
            get
            {
                return _limit;
            }
            set
            {
                _limit = value;
            }
        }
        /// <summary>
        /// This method takes a list of available address fields, calculates which
        /// fields to use based on the StartOffset, EndOffset and Limit properties,
        /// and returns a space-seperated string of field names for the use in other
        /// parts of the Swift Engine
        /// </summary>
        /// <param name="availableAddressFields"></param>
        public string GetFieldString(List<string> availableAddressFields)
        {
            //Start by removing items from the start of the availableAddressFields list
            //to account for StartOffset.
            int count = 0;
            // Works on a copy so the caller's list is left unchanged.
            List<string> addressFields = new List<string>();
            addressFields.AddRange(availableAddressFields);
            while (count < StartOffset)
            {
                // Stopping on an empty list lets offsets larger than the list yield an empty
                // string instead of throwing.
                if (addressFields.Count == 0)
                    break;
                addressFields.RemoveAt(0);
                count++;
            }
            //Now remove items from the end of the list to account for EndOffset
            count = 0;
            // EndOffset counts from what is left after StartOffset, so with five fields,
            // StartOffset 4 and EndOffset 3, only one field remains and the loop stops after
            // removing it.
            while (count < EndOffset)
            {
                if (addressFields.Count == 0)
                    break;
                addressFields.RemoveAt(addressFields.Count-1);
                count++;
            }

            //finally, if Limit is applied, now apply it
            if (Limit != 0)
            {
                // Fields are dropped from the front, so the last Limit fields are kept; for
                // example A B C D E with StartOffset 1 and EndOffset 1 leaves B C D, and Limit 2
                // then leaves C D, returned as "C D".
                while (addressFields.Count > Limit)
                {
                    addressFields.RemoveAt(0);
                }
            }
            // An empty selection gives an empty string.
            return String.Join(" ", addressFields.ToArray());
        }
    }
}
