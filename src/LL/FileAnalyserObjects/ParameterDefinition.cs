/*
 * Holds one named parameter as three strings, written as a Parameter element; ParameterType is
 * free text and is not checked against ParameterValue.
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
            get { return _name; }
            set { _name = value; }
        }

        public string ParameterValue
        {
            get { return _value; }
            set { _value = value; }
        }

        public string ParameterType
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
