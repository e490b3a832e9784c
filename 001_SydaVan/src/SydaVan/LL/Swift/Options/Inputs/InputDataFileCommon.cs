/*
 * Ties together the three parts that describe one input: the file on disk (InputFile), its layout
 * (FileDefinitionInput) and the mapping of its fields (MapList). The backing fields are protected,
 * so subclasses such as InputDataFile can reach them directly. The setters keep the given
 * references, so these objects are shared with the caller.
 */
using System;
using System.Xml.Serialization;
using SydaVan.LL.FileAnalyserObjects;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [Serializable]
    public class InputDataFileCommon
    {

        protected InputFile _fileDetails;

        protected FileDefinitionInput _definition;

        protected MapList _mapping;

        public InputFile FileDetails
        {
            set
            {
                _fileDetails = value;
            }

            get
            {
                return _fileDetails;
            }
        }

        public FileDefinitionInput Definition
        {
            set
            {
                _definition = value;
            }

            get
            {
                return _definition;
            }
        }

        public MapList Mapping
        {
            set
            {
                _mapping = value;
            }

            get
            {
                return _mapping;
            }
        }
    }
}
