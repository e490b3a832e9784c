/*
 * Name, size and path of one input file as plain properties. The XML root element is
 * "dllfilesroot", so an InputFile written on its own appears under that name.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.Inputs
{
	[System.Serializable()]
    [XmlRoot(ElementName = "dllfilesroot")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
    public class InputFile
	{

        public string FileName
        {
            get;
            set;
        }

        public long Size
        {
            get;
            set;
        }

        public string Path
        {
            get;
            set;
        }
    }
}
