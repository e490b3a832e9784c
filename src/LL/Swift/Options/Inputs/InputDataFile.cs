/*
 * Adds address cleaning options and name parsing options to the file details, definition and
 * mapping inherited from InputDataFileCommon.
 */
using System;
using System.Xml.Serialization;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.IO.Options;

namespace SydaVan.LL.Swift.Options.Inputs
{
	[Serializable]
    public class InputDataFile : InputDataFileCommon
    {
        public AddressFieldOptions AddressFieldOptions { get; set; }

        public ParserNameOptions ParserNameFieldOptions { get; set; }
    }
}
