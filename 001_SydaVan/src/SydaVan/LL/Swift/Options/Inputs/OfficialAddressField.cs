/*
 * A read-only pair of an address field and its official name, exposed only through getters.
 */
namespace SydaVan.LL.Swift.Options.Inputs
{
    public class OfficialAddressField
    {
        private string _addressField;
        private string _officialName;

        public string AddressField
        {
            get
            {
                return _addressField;
            }
        }

        public string OfficialName
        {
            get
            {
                return _officialName;
            }
        }
    }
}
