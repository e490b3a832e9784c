/*
 * Base type for input data files, holding file details, a file definition and a field mapping,
 * each created fresh so a new instance starts with no null parts. Its Clone and static XML helpers
 * only throw NotSupportedException.
 */
using System;
using System.Xml.Serialization;
using SydaVan.LL.Swift.Options.Inputs;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [Serializable]
    public class InputDataFileCommon
    {
        /// <summary>
        /// Protected so derived classes can copy the parts directly in their own Clone.
        /// </summary>
        protected InputFile _fileDetails = new InputFile();
        public InputFile FileDetails
        {
            get
            {
                return _fileDetails;
            }
            set
            {
                _fileDetails = value;
            }
        }


        protected LL.FileAnalyserObjects.FileDefinitionInput _definition = new LL.FileAnalyserObjects.FileDefinitionInput();
        public LL.FileAnalyserObjects.FileDefinitionInput Definition
        {
            get
            {
                return _definition;
            }
            set
            {
                _definition = value;
            }
        }

        protected MapList _mapping = new MapList();
        public MapList Mapping
        {
            get
            {
                return _mapping;
            }
            set
            {
                _mapping = value;
            }
        }

        public virtual InputDataFileCommon Clone()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Static members cannot be overridden, so which ToXmlFile or FromXmlFile runs depends on
        /// the type named at the call site, and naming this base type always throws.
        /// </summary>
        public static void ToXmlFile(object input, string p)
        {
            throw new NotSupportedException();
        }

        public static InputDataFileCommon FromXmlFile(string filename)
        {
            throw new NotSupportedException();
        }
    }
}
