/*
 * The root of an XML input definitions document, written as an "inputdefinitions" element holding
 * a list of FileDefinitionInput items. Deriving from ExpandableObjectConverter lets it show as an
 * expandable node under "Input" in a property grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [XmlRoot(ElementName = "inputdefinitions")]
    [TypeConverter(typeof(FileDefinitionInputList))]
    [Category("Input")]
    [Description("Expand to change the default input definition settings for the application.")]
    [Browsable(true)]
    public class FileDefinitionInputList : ExpandableObjectConverter
    {
        private List<FileDefinitionInput> _files;

        public List<FileDefinitionInput> inputs
        {
            get;
            set;
        }
    }
}
