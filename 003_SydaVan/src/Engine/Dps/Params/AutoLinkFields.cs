using System;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Provides a complete description of the input fields to be used in the link.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(AutoLinkFields))]         // Tells the property grid how to handle this class, when sited in another class
    [Browsable(true)]
    public class AutoLinkFields : ExpandableObjectConverter     // For parameters that are not in list
        {
        /// <summary>
        /// Both link groups are created up front, so a new instance exposes the default address
        /// fields immediately.
        /// </summary>
        private NameLinkFields _nameLinkFields = new NameLinkFields();
        private AddressLinkFields _addressLinkFields = new AddressLinkFields();
        /// <summary>
        /// Gets or sets fields required for the name link.
        /// </summary>
        public NameLinkFields NameLinkFields
        {
            get { return _nameLinkFields; }
            set { _nameLinkFields = value; }
        }

        /// <summary>
        /// Gets or sets fields required for the address link.
        /// </summary>
        public AddressLinkFields AddressLinkFields
        {
            get { return _addressLinkFields; }
            set { _addressLinkFields = value; }
        }
    }
}
