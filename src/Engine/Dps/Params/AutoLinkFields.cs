/*
 * Groups name and address link field settings so a property grid can show them as one expandable
 * object.
 */
using System.ComponentModel;

namespace SydaVan.Engine.Dps.Params
{
    [System.Serializable]
    [TypeConverterAttribute(typeof(AutoLinkFields))]
    [Browsable(true)]
    public class AutoLinkFields : ExpandableObjectConverter
    {
        #region Public Properties

        public NameLinkFields NameLinkFields
        {
            get { return _nameLinkFields; }
            set { _nameLinkFields = value; }
        }

        public AddressLinkFields AddressLinkFields
        {
            get { return _addressLinkFields; }
            set { _addressLinkFields = value; }
        }

        #endregion Public Properties


        #region Private Fields
        /// <summary>
        /// Both parts are created inline. A new AutoLinkFields therefore carries a non-null
        /// AddressLinkFields with its nine default field names and the Dps Data Pars prefix.
        /// </summary>
        private NameLinkFields _nameLinkFields = new NameLinkFields();
        private AddressLinkFields _addressLinkFields = new AddressLinkFields();

        #endregion Private Fields
    }
}
