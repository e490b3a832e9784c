/*
 * One named parameter held as three strings (name, value and type) and written to XML as a
 * "Parameter" element. The value is neither converted nor checked against the type.
 */
using System;
using System.Xml.Serialization;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [XmlType(TypeName = "Parameter")]
    public class ParameterDefinition
    {
        private string _name;
        private string _value;
        private string _type;

        public string ParameterName
        {
            get;
            set;
        }

        public string ParameterValue
        {
            get;
            set;
        }


        public string ParameterType
        {
            get;
            set;
        }
    }
}
