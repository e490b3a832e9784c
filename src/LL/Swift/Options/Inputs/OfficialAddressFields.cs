/*
 * Maps between generated address field keys and the official field names supplied to the
 * constructor, plus three fixed number entries whose key and name are the same. The constructor
 * builds the keys once. The lookup methods then scan the ordered list first and the number entries
 * second, returning a match or else an empty string or false.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SydaVan.LL.Swift.Options.Inputs
{
    public class OfficialAddressField
    {
        string _addressField;
        string _officialName;
        /// <summary>
        /// Immutable pair: both values are set here and have only getters.
        /// </summary>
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
        List<OfficialAddressField> _fields;
        List<OfficialAddressField> _numberFields;
        public OfficialAddressFields(List<string> OfficialFieldNames)
        {
            _fields = new List<OfficialAddressField>();
            string addressField = "";
            for (int i = 1; i <= OfficialFieldNames.Count; i++)
            {
                // The key comes from a format string fetched by PayloadLoader.GetString, filled
                // with the 1-based position, so the first official name gets index 1.
                addressField = string.Format(PayloadLoader.GetString(119717), i);
                _fields.Add(new OfficialAddressField(addressField, OfficialFieldNames[i - 1]));


            }
            _numberFields = new List<OfficialAddressField>();
            _numberFields.Add(new OfficialAddressField("number", "number"));
            _numberFields.Add(new OfficialAddressField("no", "no"));
            _numberFields.Add(new OfficialAddressField("number_no", "number_no"));



        }

        public List<OfficialAddressField> Fields
        {
            get { return _fields; }
        }

        public string GetOfficialName(string AddressField)
        {
            // The first loop matches keys case-sensitively and the second case-insensitively. The
            // second runs even after a hit, so a number entry wins; for "NO" the result is "no".
            // No match gives an empty string.
            string val = "";
            foreach (OfficialAddressField f in _fields)
            {
                if (f.AddressField == AddressField)
                {
                    val = f.OfficialName;
                    break;
                }
            }

            foreach (OfficialAddressField f in _numberFields)
            {
                if (f.AddressField.ToLower() == AddressField.ToLower())
                {
                    val = f.OfficialName;
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Reverse lookup by official name, ignoring case. With duplicate names the earliest in the
        /// list wins, and generated fields take precedence over number entries.
        /// </summary>
        public string GetAddressField(string fieldName)
        {
            foreach (OfficialAddressField f in _fields)
            {
                if (f.OfficialName.ToLower() == fieldName.ToLower())
                {
                    return f.AddressField;
                }
            }


            foreach (OfficialAddressField f in _numberFields)
            {
                if (f.OfficialName.ToLower() == fieldName.ToLower())
                {
                    return f.AddressField;
                }
            }


            return "";
        }

        public bool IsAddressField(string fieldName)
        {
            foreach (OfficialAddressField f in _fields)
            {
                if (f.OfficialName.ToLower() == fieldName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike IsAddressField, this also accepts the literals "number" and "no" in any case;
        /// "number_no" is not among them.
        /// </summary>
        public bool IsMappedField(string fieldName)
        {
            foreach (OfficialAddressField f in _fields)
            {
                if (f.OfficialName.ToLower() == fieldName.ToLower())
                {
                    return true;
                }
            }

            if (fieldName.ToLower() == "number")
            {
                return true;
            }
            if (fieldName.ToLower() == "no")
            {
                return true;
            }
            return false;
        }
    }
}
