/*
 * Holds the output settings for a data file as plain get/set properties with no checks: target
 * folder, file root name, format, field delimiter, header row and enclosing flags, the merge flag
 * and the list of output fields. The type derives from ExpandableObjectConverter and names itself
 * as its own converter, so a property grid shows an instance as an expandable node whose
 * properties are edited in place.
 */
using System.Collections.Generic;
using System.ComponentModel;


namespace SydaVan.IO.Options
{
    [TypeConverter(typeof(DataFileOptions))]
    [Category("Output")]
    [Description("Expand to change the output default settings for the application.")]
    [Browsable(true)]
    public class DataFileOptions : ExpandableObjectConverter
    {
        private string _folder;
        private string _fileRoot;
        private OutputFileFormat _format;
        /// <summary>
        /// Stored as given; nothing checks that it is non-empty or a single character.
        /// </summary>
        private string _fieldDelimiter;
        private bool _includeFieldHeaderRow;
        private List<OutputField> _outputFields;
        /// <summary>
        /// Both flags are false on a new instance until set.
        /// </summary>
        private bool _mergeInputs;
        private bool _encloseField;
        private bool _useClientAddressFieldnames;

        public bool UseClientAddressFieldnames
        {
            set
            {
                _useClientAddressFieldnames = value;
            }

            get
            {
                return _useClientAddressFieldnames;
            }
        }


        public string Folder
        {
            set
            {
                _folder = value;
            }

            get
            {
                return _folder;
            }
        }


        public string FileRoot
        {
            set
            {
                _fileRoot = value;
            }

            get
            {
                return _fileRoot;
            }
        }


        public OutputFileFormat Format
        {
            set
            {
                _format = value;
            }

            get
            {
                return _format;
            }
        }


        public string FieldDelimiter
        {
            set
            {
                _fieldDelimiter = value;
            }

            get
            {
                return _fieldDelimiter;
            }
        }


        public bool IncludeFieldHeaderRow
        {
            set
            {
                _includeFieldHeaderRow = value;
            }

            get
            {
                return _includeFieldHeaderRow;
            }
        }


        /// <summary>
        /// The setter keeps the caller's list itself, so later changes to that list show through
        /// here. Nothing creates a list, so the value is null until one is set.
        /// </summary>
        public List<OutputField> OutputFields
        {
            set
            {
                _outputFields = value;
            }

            get
            {
                return _outputFields;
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
    }
}
