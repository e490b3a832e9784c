/*
 * Describes one output column: its name, length and description, plus an optional source field,
 * client address field name, default value, key type, input column and conversion formula. Every
 * member is a plain settable value with no checks, and the constructors fill only the first three
 * or four.
 */
using System;

namespace SydaVan.IO.Options
{
	/// <summary>
    /// Summary description for OutputField.
    /// </summary>
    public class OutputField
    {
        private string _fieldName = null;

        private int _len;

        private string _description = null;

        private string _sourcefield = null;

        private string _clientFieldName = null;

        /// <summary>
        /// Leaves every string null and Len zero.
        /// </summary>
        public OutputField()
        {}

        /// <summary>
        /// Sets name, length and description; SourceField stays null.
        /// </summary>
        public OutputField(string fieldName, Int32 len, string description)
        {
            _fieldName = fieldName;
            _len = len;
            _description = description;
        }

        /// <summary>
        /// Same as the three-argument form, and also sets SourceField.
        /// </summary>
        public OutputField(string fieldName, Int32 len, string description, string sourcefield)
        {
            _fieldName = fieldName;
            _len = len;
            _description = description;
            _sourcefield = sourcefield;
        }

        public string FieldName
        {
            get
            {
                return _fieldName;
            }
            set
            {
                _fieldName = value;
            }
        }

        public int Len
        {
            get
            {
                return _len;
            }
            set
            {
                _len = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string SourceField
        {
            get
            {
                return _sourcefield;
            }
            set
            {
                _sourcefield = value;
            }
        }

        /// <summary>
        /// Backed by _clientFieldName; no constructor sets it.
        /// </summary>
        public string ClientAddressFieldName
        {
            get
            {
                return _clientFieldName;
            }
            set
            {
                _clientFieldName = value;
            }
        }

        /// <summary>The value, key type, input column and conversion formula an output field hands its column.</summary>
        public string DefaultValue { get; set; }

        public string KeyType { get; set; }

        public string InputColumn { get; set; }

        public string ConversionFormula { get; set; }
    }
}
