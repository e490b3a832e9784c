/*
 * One mapping from an input field to an address field, with example data and an official name. The
 * four stored properties are what the XML holds. To, AddressLine, Label and CygnusFieldName are
 * XmlIgnore aliases over the same values, and To and AddressLine return "" instead of null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.Inputs
{
    
    [Serializable()]
	[TypeConverter(typeof(Map))]    
    [Browsable(true)]
	public class Map
	{
			private string _sourceField;
			private string _addressField;
			private string _exampleData;
            private string _officialName;

            public string SourceField
            {
                get;
                set;
            }

            public string AddressField
            {
                get;
                set;
            }

            public string ExampleData
            {
                get;
                set;
            }

            public string OfficialName
            {
                get;
                set;
            }

            /// <summary>
            /// XmlSerializer needs this constructor, because it creates the object before filling
            /// in its properties.
            /// </summary>
            public Map()
            {
            }

            /// <summary>
            /// The arguments go in order to SourceField, AddressField, ExampleData and
            /// OfficialName. For example, new Map("Addr1", "F1", "Line one", null) maps input field
            /// Addr1 to address line F1.
            /// </summary>
            public Map(string to, string addressLine, string label, string cygnusFieldName)
            {
                SourceField = to;
                AddressField = addressLine;
                ExampleData = label;
                OfficialName = cygnusFieldName;
            }

            /// <summary>The names under which MapList reads a map: the input field mapped to an address field.</summary>
            [XmlIgnore]
            public string To
            {
                get { return SourceField ?? ""; }
                set { SourceField = value; }
            }

            [XmlIgnore]
            public string AddressLine
            {
                get { return AddressField ?? ""; }
                set { AddressField = value; }
            }

            [XmlIgnore]
            public string Label
            {
                get { return ExampleData; }
                set { ExampleData = value; }
            }

            [XmlIgnore]
            public string CygnusFieldName
            {
                get { return OfficialName; }
                set { OfficialName = value; }
            }

            /// <summary>The input field in upper case without spaces, as two maps are compared.</summary>
            [XmlIgnore]
            public string UpperNoSpaces
            {
                // To never returns null, so this also works on an unset map. A SourceField of
                // "Post Code" gives "POSTCODE", and null gives "". ToUpper uses the current
                // culture.
                get { return To.ToUpper().Replace(" ", ""); }
            }
    }
}
