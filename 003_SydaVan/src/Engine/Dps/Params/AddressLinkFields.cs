using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Provides a complete description of the input fields to be used in the link for Address.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(AddressLinkFields))]         // Tells the property grid how to handle this class, when sited in another class
    [Browsable(true)]
    public class AddressLinkFields : ExpandableObjectConverter     // For parameters that are not in list
    {
        /// <summary>
        /// The field name keeps the spelling used by the public property; renaming either changes
        /// the member name seen in serialized output and in the property grid.
        /// </summary>
        private List<string> _officalAddressFields;
        private string _addressFieldPrefix;

        /// <summary>
        /// Gets or sets fields required for the address link.
        /// </summary>
        public List<string> OfficalAddressFields
        {
            get { return _officalAddressFields; }
            set { _officalAddressFields = value; }
        }

        /// <summary>
        /// Gets or sets the field prefix for address links. by default, the prefix is "Address_".
        /// </summary>
        public string AddressFieldPrefix
        {
            get { return _addressFieldPrefix; }
            set { _addressFieldPrefix = value; }
        }


        /// <summary>
        /// Creates a new instance of <see cref="AddressLinkFields"/>.
        /// </summary>
        public AddressLinkFields()
        {
            // Default order is each field followed by its "Bis" partner, giving twelve entries.
            // The property setter can replace the whole list, including with null.
            _officalAddressFields = new List<string>();
  
            _officalAddressFields.Add("HouseCourtFlats");
            _officalAddressFields.Add("HouseCourtFlatsBis");
            _officalAddressFields.Add("Premises");
            _officalAddressFields.Add("PremisesBis");
            _officalAddressFields.Add("FormerStreet");
            _officalAddressFields.Add("FormerStreetBis");
            _officalAddressFields.Add("Street");
            _officalAddressFields.Add("StreetBis");
            _officalAddressFields.Add("Locality");
            _officalAddressFields.Add("LocalityBis");
            _officalAddressFields.Add("Town");
            _officalAddressFields.Add("TownBis");

            // The default prefix matches the one named in the property's summary.
            _addressFieldPrefix = "Address_";
        }
    }
}
