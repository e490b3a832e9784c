/*
 * Holds a list of MapList objects with an indexer straight onto that list, in the List<MapList>
 * form that MapList's static helpers take. The list is null until set, and the indexer then throws
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [Serializable()]
    [TypeConverter(typeof(Mappings))]
    [Category("Input")]
    [Description("Expand to change the default input file mappings for the application.")]
    [Browsable(true)]
    public class Mappings : ExpandableObjectConverter
    {
        private List<MapList> _files;

        public List<MapList> Files
        {
            get { return _files; }
            set { _files = value; }
        }

        public MapList this[int index]
        {
            get { return _files[index]; }
            set { _files[index] = value; }
        }
    }
}
