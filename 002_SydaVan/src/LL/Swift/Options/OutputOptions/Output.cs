/*
 * Groups the project details and the output data file settings into one expandable property grid
 * node. The class names itself as its TypeConverter, and both properties only pass values through
 * to their fields.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.IO.Options;

namespace SydaVan.LL.Swift.Options.OutputOptions
{
    [Serializable]
    [TypeConverter(typeof(Output))]
    [Category("Inputs and Output")]
    [Description("Expand to change the output default settings for the application.")]
    public class Output : ExpandableObjectConverter
    {

        /// <summary>
        /// Both fields start as new instances, so a fresh Output never returns null from either
        /// getter, though the setters accept null.
        /// </summary>
        private Project _project = new Project();
        public Project Project
        {
            get
            {
                return _project;
            }
            set
            {
                _project = value;
            }
        }

        private DataFileOptions _outputOptions = new DataFileOptions();
        public DataFileOptions OutputOptions
        {
            get
            {
                return _outputOptions;
            }
            set
            {
                _outputOptions = value;
            }
        }
    }
}
