using System;
using System.ComponentModel;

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

            /// <summary>
            /// The four map properties are auto-implemented and are all null by default.
            /// </summary>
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
    }
}
