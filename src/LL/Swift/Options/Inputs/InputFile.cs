/*
 * Describes one input file by name, size and path. It serializes to XML under a dllfilesroot
 * element when it is the document root, and it is expandable in a property grid.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [Serializable]
    [XmlRoot(ElementName = "dllfilesroot")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class InputFile
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. This one leaves both strings
        /// null and Size at 0.
        /// </summary>
        public InputFile()
        {
        }

        public InputFile(string fileName, long size, string path)
        {
            _fileName = fileName;
            _size = size;
            _path = path;
        }

        private string _fileName;

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        private long _size;

        public long Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }

        private string _path;

        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }

        /// <summary>
        /// Builds a new instance from the three values. The strings are immutable, so the copy and
        /// the source never affect each other.
        /// </summary>
        public InputFile Clone()
        {
            return new InputFile(_fileName, _size, _path);
        }
    }
}
