/*
 * Groups the default clean-up settings for address fields: five FieldSelection ranges that pick
 * which fields a rule covers, and four on/off switches. The class derives from
 * ExpandableObjectConverter and names itself as its own TypeConverter, as FieldSelection does.
 * This lets a property grid expand it, and each nested selection, in place. Nothing here links a
 * switch to its selection; whatever reads these settings does that.
 */
using System;
using System.ComponentModel;
using SydaVan.LL.Swift.Options.AddressFields;

namespace SydaVan.LL.Swift.Options.AddressFields
{
    [Serializable]
    [TypeConverter(typeof(AddressFieldDefaultRules))]
    public class AddressFieldDefaultRules : ExpandableObjectConverter
    {
        /// <summary>
        /// Each selection starts as a new, all-zero FieldSelection, so the getters return a usable
        /// object unless a setter assigns null.
        /// </summary>
        private FieldSelection _searchTownIn = new FieldSelection();
        private FieldSelection _searchPostcodeIn = new FieldSelection();
        private FieldSelection _removePunctuationFrom = new FieldSelection();
        private FieldSelection _removeUnionWordsFrom = new FieldSelection();
        private FieldSelection _removeDuplicateLinesFrom = new FieldSelection();
        private bool _fixPostcode;
        private bool _removePunctuation;
        private bool _removeUnionWords;
        private bool _removeDuplicateLines;

        public FieldSelection SearchTownIn { get => _searchTownIn; set => _searchTownIn = value; }
        public FieldSelection SearchPostcodeIn { get => _searchPostcodeIn; set => _searchPostcodeIn = value; }
        public FieldSelection RemovePunctuationFrom { get => _removePunctuationFrom; set => _removePunctuationFrom = value; }
        public FieldSelection RemoveUnionWordsFrom { get => _removeUnionWordsFrom; set => _removeUnionWordsFrom = value; }
        public FieldSelection RemoveDuplicateLinesFrom { get => _removeDuplicateLinesFrom; set => _removeDuplicateLinesFrom = value; }

        public bool FixPostcode
        {
            get { return _fixPostcode; }
            set { _fixPostcode = value; }
        }

        public bool RemovePunctuation
        {
            get { return _removePunctuation; }
            set { _removePunctuation = value; }
        }

        public bool RemoveUnionWords
        {
            get { return _removeUnionWords; }
            set { _removeUnionWords = value; }
        }

        public bool RemoveDuplicateLines
        {
            get { return _removeDuplicateLines; }
            set { _removeDuplicateLines = value; }
        }
    }
}
