/*
 * Exposes a list of OfficialAddressField entries. The getter hands out the list itself, so callers
 * can change its contents but cannot replace it.
 */
using System.Collections.Generic;

namespace SydaVan.LL.Swift.Options.Inputs
{
    public class OfficialAddressFields
    {
        private List<OfficialAddressField> _fields;
        private List<OfficialAddressField> _officialFields;

        public List<OfficialAddressField> Fields
        {
            get
            {
                return _fields;
            }
        }
    }
}
