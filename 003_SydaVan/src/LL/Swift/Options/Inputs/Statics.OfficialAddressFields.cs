/*
 * Maps short address-field keys to display names and back. The constructor pairs each given name,
 * in order, with a generated key UK1, UK2 and so on, and adds three fixed custom lines whose key
 * and name are the same text. Lookups walk the official list first and then the custom list.
 * IsAddressField checks only the official names, while IsMappedField also accepts Name1 and Name2.
 * Only the official list is exposed through Fields.
 */
using System;
using System.Collections.Generic;
using SydaVan.Core.Indexes;
using SydaVan.LL.Swift.Common;
using SydaVan.Options.AddressFields;

namespace SydaVan.LL.Swift.Options.Inputs
{
    /// <summary>
    /// Pairs a key with its display name; both are fixed at construction and have no setters.
    /// </summary>
    public class OfficialAddressField
    {
        private string _addressField;
        private string _officialName;

        public OfficialAddressField(string AddressField, string OfficialName)
        {
            _addressField = AddressField;
            _officialName = OfficialName;
        }

        public string AddressField
        {
            get { return _addressField; }
        }

        public string OfficialName
        {
            get { return _officialName; }
        }
    }

    public class OfficialAddressFields
    {
        private List<OfficialAddressField> _officialFields;
        private List<OfficialAddressField> _customFields;

        public OfficialAddressFields(List<string> OfficialFieldNames)
        {
            string names = "";

            _officialFields = new List<OfficialAddressField>();

            // Keys are 1-based: for names Street and Town this yields UK1 for Street and UK2 for
            // Town, and an empty list gives no official fields.
            for (int count = 1; count <= OfficialFieldNames.Count; count++)
            {
                names = "UK" + count.ToString();
                _officialFields.Add(new OfficialAddressField(names, OfficialFieldNames[count - 1]));
            }

            _customFields = new List<OfficialAddressField>();
            // The custom lines use the same text as key and name, so either lookup direction
            // returns that text in its stored casing.
            _customFields.Add(new OfficialAddressField("Custom Line 1", "Custom Line 1"));
            _customFields.Add(new OfficialAddressField("Custom Line 2", "Custom Line 2"));
            _customFields.Add(new OfficialAddressField("Custom Line 3", "Custom Line 3"));
        }

        public List<OfficialAddressField> Fields
        {
            get { return _officialFields; }
        }

        /// <summary>
        /// Key to name: official keys are compared with exact case but custom keys ignore case, and
        /// no match returns an empty string.
        /// </summary>
        public string GetOfficialName(string AddressField)
        {
            string returnValue = "";

            foreach (OfficialAddressField officialField in _officialFields)
            {
                if (officialField.AddressField == AddressField)
                {
                    returnValue = officialField.OfficialName;
                    break;
                }
            }

            // Runs even after an official match, but the UK keys and the custom keys never share
            // text, so at most one list matches.
            foreach (OfficialAddressField officialField in _customFields)
            {
                if (officialField.AddressField.ToLower() == AddressField.ToLower())
                {
                    returnValue = officialField.OfficialName;
                    break;
                }
            }

  
            return returnValue;
        }

        /// <summary>
        /// Name to key, ignoring case and returning the first match; with the names above, "town"
        /// gives "UK2" and an unknown name gives an empty string.
        /// </summary>
        public string GetAddressField(string fieldName)
        {
            foreach (OfficialAddressField officialField in _officialFields)
            {
                if (officialField.OfficialName.ToLower() == fieldName.ToLower())
                {
                    return officialField.AddressField;                    
                }
            }

            foreach (OfficialAddressField officialField in _customFields)
            {
                if (officialField.OfficialName.ToLower() == fieldName.ToLower())
                {
                    return officialField.AddressField;
                }
            }
            return "";
        }

        public bool IsAddressField(string fieldName)
        {
            foreach (OfficialAddressField officialField in _officialFields)
            {
                if (officialField.OfficialName.ToLower() == fieldName.ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsMappedField(string fieldName)
        {
            foreach (OfficialAddressField officialField in _officialFields)
            {
                if (officialField.OfficialName.ToLower() == fieldName.ToLower())
                {
                    return true;
                }
            }

            // Name1 and Name2 count as mapped in any casing even though neither is in either list.
            if ((fieldName.ToLower() == "Name1".ToLower()) || (fieldName.ToLower() == "Name2".ToLower()))
                return true;

            return false;
        }
    }
}
