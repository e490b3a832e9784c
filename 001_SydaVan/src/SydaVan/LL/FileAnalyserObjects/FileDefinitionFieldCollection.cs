/*
 * A non-generic collection of FileDefinitionField items built on CollectionBase. The indexer casts
 * each stored object back on read.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [TypeConverter(typeof(FileDefinitionFieldCollection))]
    [Browsable(true)]
    public class FileDefinitionFieldCollection : CollectionBase
    {
        public FileDefinitionField this[int index]
        {
            get { return (FileDefinitionField)List[index]; }
            set { List[index] = value; }
        }
    }
}
