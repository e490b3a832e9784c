/*
 * Groups the project details and the data file output options into one settings node under "Inputs
 * and Output" in a property grid. Both are stored by reference and stay null until set, so readers
 * need a null check before use.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SydaVan.IO.Options;

namespace SydaVan.LL.Swift.Options.OutputOptions
{

    [TypeConverter(typeof(Output))]
    [Category("Inputs and Output")]
    [Description("Expand to change the output default settings for the application.")]
    [Serializable()]
    public class Output : ExpandableObjectConverter
    {
        private Project _project;
        private DataFileOptions _outputOptions;

        public Project Project
        {
            set
            {
                _project = value;
            }
            get
            {
                return _project;
            }
        }

        public DataFileOptions OutputOptions
        {
            set
            {
                _outputOptions = value;
            }
            get
            {
                return _outputOptions;
            }
        }
    }
}
