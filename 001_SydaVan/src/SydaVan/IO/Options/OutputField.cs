/*
 * Describes one output column: its name, length, description, the input field it comes from and a
 * client address field name, all as plain properties.
 */
using System.Xml.Serialization;
using SydaVan.IO.Options;

namespace SydaVan.IO.Options
{
	public class OutputField
	{
        public string FieldName { get; set; }
		public int Len { get; set; }
        public string Description { get; set; }
        public string SourceField { get; set; }
        public string ClientAddressFieldName { get; set; }
    }
}
