/*
 * Holds a list of official address field names and a prefix string, which the constructor fills
 * with defaults.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Naming its own type as the TypeConverter and deriving from ExpandableObjectConverter lets a
    /// property grid show an instance as an expandable node with editable properties.
    /// </summary>
    [System.Serializable]
    [TypeConverterAttribute(typeof(AddressLinkFields))]
    [Browsable(true)]
    public class AddressLinkFields : ExpandableObjectConverter
    {
        #region Private Fields

        private List<string> _officalAddressFields;
        private string _addressFieldPrefix;

        #endregion Private Fields

        #region Public Properties

        public List<string> OfficalAddressFields
        {
            get { return _officalAddressFields; }
            set { _officalAddressFields = value; }
        }

        public string AddressFieldPrefix
        {
            get { return _addressFieldPrefix; }
            set { _addressFieldPrefix = value; }
        }        

        #endregion Public Properties

        /// <summary>
        /// Each instance gets its own new list of nine names, so changing one instance's list
        /// leaves the others alone. The setter can still replace the list with null or with a list
        /// shared between instances.
        /// </summary>
        public AddressLinkFields()
        {
            List<string> fields = new List<string>();
            fields.Add("Street sort lexicon");
            fields.Add("Street type abbreviation");
            fields.Add("Postal Thoroughfare");
            fields.Add("Thoroughfare Descriptor");
            fields.Add("Dependent Locality");
            fields.Add("Postal Locality");
            fields.Add("Organisation Name");
            fields.Add("BFPO Delivery Point Number");
            fields.Add("SAO and PAO Notes");
            _officalAddressFields = fields;
            _addressFieldPrefix = "Dps Data Pars";
        }
    }
}
