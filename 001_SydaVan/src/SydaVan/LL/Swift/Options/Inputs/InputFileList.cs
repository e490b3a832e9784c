/*
 * Wraps a list of InputFile entries with an indexer that reads and writes that list directly. The
 * XML root element is "sortdllparameters".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [Serializable]
    [XmlRoot(ElementName = "sortdllparameters")]
    [TypeConverter(typeof(InputFileList))]
    [Category("Input")]
    [Description("Expand to change the default input files for the application.")]
    [Browsable(true)]
    public class InputFileList : ExpandableObjectConverter
    {
        private List<InputFile> _files;

        public List<InputFile> Files
        {
            set
            {
                _files = value;
            }
            get
            {
                return _files;
            }
        }

        /// <summary>
        /// The indexer does no checks of its own. It throws NullReferenceException while Files is
        /// null, and ArgumentOutOfRangeException for an index outside 0 to Count-1.
        /// </summary>
        public InputFile this[int index]
        {
            set
            {
                _files[index] = value;
            }

            get
            {
                return _files[index];
            }
        }
    }
}
