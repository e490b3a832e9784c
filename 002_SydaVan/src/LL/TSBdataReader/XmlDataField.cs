/*
 * Holds one named field with a string value; the name is set when the field is created, and the
 * value starts empty.
 */
namespace SydaVan.LL.TSBdataReader
{
    public class XmlDataField
    {
        private string _Name = "";
        private string _Value = "";

        public XmlDataField(string fieldname)
        {
            this._Name = fieldname;
        }

        public string Name { get => _Name; set => _Name = value; }
        public string Value { get => _Value; set => _Value = value; }

    }
}
