namespace SydaVan.LL.TSBdataReader
{
    /// <summary>
    /// This is a class that holds XML field name and value pair
    /// </summary>
    public class XmlDataField
    {
        private string _FieldName = "";
        /// <summary>
        /// Value starts as an empty string rather than null, so readers see an empty string until
        /// it is set.
        /// </summary>
        private string _Value = "";

        public XmlDataField(string fieldname)
        {
            // The name passed here can be replaced later through Name.
            this._FieldName = fieldname;
        }

        public string Name
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
