/*
 * A non-generic list of XmlTableDefinition items built on CollectionBase, with a typed indexer
 * that casts each stored object on read. FileDefinitionInput and ODBCDefinition each hold one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [TypeConverter(typeof(XmlTableDefinitionCollection))]
    [Browsable(true)]
    public class XmlTableDefinitionCollection : CollectionBase
    {
        public XmlTableDefinition this[int index]
        {
            get { return (XmlTableDefinition)List[index]; }
            set { List[index] = value; }
        }
    }
}
