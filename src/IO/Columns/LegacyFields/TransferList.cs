/*
 * Holds the transfers read from XML and finds the transfer that fills a named destination column.
 * XmlInclude lets Source properties deserialize as SourceWithLen or SourceWithToken.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SydaVan.IO.Columns.LegacyFields
{
    /// <summary>
    /// Summary description for TransferList.
    /// </summary>
    [Serializable()]
    [XmlInclude(typeof(SourceWithLen))]
    [XmlInclude(typeof(SourceWithToken))]
    public class TransferList
    {
        private List<Transfer> _items = new List<Transfer>();

        public List<Transfer> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
            }
        }

        /// <summary>The transfer that fills the column of that name, or null.</summary>
        public Transfer Transfer(string columnName)
        {
            return FindByDestFieldName(columnName);
        }

        public Transfer FindByDestFieldName(string fieldName)
        {
            // The name xid, in any case, is searched as barcode. Otherwise Dest.Field must match
            // exactly and the first match in list order wins; a null name throws here.
            if (fieldName.ToLower() == "xid") fieldName = "barcode";
            foreach (Transfer transfer in _items)
                if (transfer.Dest.Field == fieldName) return transfer;
            return null;
        }
    }
}
