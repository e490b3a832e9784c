/*
 * Holds output settings for a data file: folder, file root, format, delimiter, header row,
 * quoting, input merging and the list of output fields. Deriving from ExpandableObjectConverter
 * and naming itself as its TypeConverter lets a property grid show it as an expandable Output
 * entry. MainOptionsToDictionary exports a subset of these as strings.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SydaVan.IO.Options
{
    /// <summary>
    /// Summary description for DataFileOptions.
    /// </summary>
    [TypeConverter(typeof(DataFileOptions))]
    [Category("Output")]
    [Description("Expand to change the output default settings for the application.")]
    [Browsable(true)]
    public class DataFileOptions : ExpandableObjectConverter
    {
        /// <summary>
        /// Starts as an empty list, not null, so callers can add fields straight away. The setter
        /// can still replace it with any list, null included.
        /// </summary>
        private List<OutputField> _outputFields = new List<OutputField>();
        
        /// <summary>
        /// Merging inputs and enclosing fields default to true; the header row and client field
        /// names default to false.
        /// </summary>
        private bool _mergeInputs = true;

        private bool _encloseField = true;

        private string _folder = null;

        private string _fileRoot = null;

        /// <summary>
        /// When unset, this holds the zero value of OutputFileFormat.
        /// </summary>
        private OutputFileFormat _format;

        private string _fieldDelimiter = null;

        private bool _includeFieldHeaderRow = false;

        private bool _useClientAddressFieldnames = false;

        public bool UseClientAddressFieldnames
        {
            get
            {
                return _useClientAddressFieldnames;
            }
            set
            {
                _useClientAddressFieldnames = value;
            }
        }

        public string Folder
        {
            get
            {
                return _folder;
            }
            set
            {
                _folder = value;
            }
        }

        public string FileRoot
        {
            get
            {
                return _fileRoot;
            }
            set
            {
                _fileRoot = value;
            }
        }

        public OutputFileFormat Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }

        public string FieldDelimiter
        {
            get
            {
                return _fieldDelimiter;
            }
            set
            {
                // The code F is stored as a tilde, so reading back after setting F gives ~. The
                // comparison is case-sensitive, and any other value, null included, is kept as
                // given.
                if (value == "F")
                {
                    _fieldDelimiter = "~";
                }
                else 
                {
                    _fieldDelimiter = value;
                }
            }
        }

        public bool IncludeFieldHeaderRow
        {
            get
            {
                return _includeFieldHeaderRow;
            }
            set
            {
                _includeFieldHeaderRow = value;
            }
        }

        public List<OutputField> OutputFields
        {
            get
            {
                return _outputFields;
            }
            set
            {
                _outputFields = value;
            }
        }

        public bool EncloseField
        {
            get
            {
                return _encloseField;
            }
            set
            {
                _encloseField = value;
            }
        }

        public bool MergeInputs
        {
            get
            {
                return _mergeInputs;
            }
            set
            {
                _mergeInputs = value;
            }
        }

        /// <summary>
        /// Always adds Folder, FileRoot, Format and HeaderRow, and adds Delimiter only for the
        /// Delimited format. Format is the enum name and HeaderRow is True or False. An unset
        /// folder, root or delimiter goes in as a null value. Output fields, merging, enclosing and
        /// client names are left out.
        /// </summary>
        public Dictionary<string, string> MainOptionsToDictionary()
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            dictionary.Add("Folder", _folder);
            dictionary.Add("FileRoot", _fileRoot);
            dictionary.Add("Format", _format.ToString());

            if (_format == OutputFileFormat.Delimited)
            {
                dictionary.Add("Delimiter", _fieldDelimiter);
            }

            dictionary.Add("HeaderRow", _includeFieldHeaderRow.ToString());
            return dictionary;
        }
    }
}
