/*
 * Typed wrapper over CollectionBase for XmlTableDefinition items; the indexer casts stored objects
 * back, and Add returns the new item's zero-based index and accepts duplicates.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [TypeConverter(typeof(XmlTableDefinitionCollection))]
    [Browsable(true)]
    public class XmlTableDefinitionCollection : CollectionBase
    {
        public XmlTableDefinition this[int index]
        {
            get { return (XmlTableDefinition)InnerList[index]; }
            set { InnerList[index] = value; }
        }

        public int Add(XmlTableDefinition tableDefinition)
        {
            return InnerList.Add(tableDefinition);
        }
    }
}
