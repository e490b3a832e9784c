/*
 * A non-generic list of ParameterDefinition items built on CollectionBase. The typed indexer casts
 * on read, and it throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [TypeConverter(typeof(ParameterDefinitionCollection))]
    [Browsable(true)]
    public class ParameterDefinitionCollection : CollectionBase
    {
        public ParameterDefinition this[int index]
        {
            get { return (ParameterDefinition)List[index]; }
            set { List[index] = value; }
        }
    }
}
