/*
 * Gives the concrete input data file type a working deep copy and XML file save and load, in place
 * of the base members that throw NotSupportedException.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using SydaVan.LL.Swift.Options.Inputs;

namespace SydaVan.LL.Swift.Options.Dps.Inputs
{
    [Serializable]
    public class InputDataFile : InputDataFileCommon
    {
        /// <summary>
        /// Declared with new rather than override, so a call made through an InputDataFileCommon
        /// reference still reaches the base Clone and throws. Each part is copied through its own
        /// Clone, and a null part raises NullReferenceException.
        /// </summary>
        public new InputDataFile Clone()
        {
            var clone = new InputDataFile();
            clone.Definition = _definition.Clone();
            clone.Mapping = _mapping.Clone();
            clone.FileDetails = _fileDetails.Clone();
            return clone;
        }


        /// <summary>
        /// Anything other than an InputDataFile, null included, raises a plain Exception. Otherwise
        /// the file at p is created or overwritten.
        /// </summary>
        public static new void ToXmlFile(object input, string p)
        {
            var inputDataFile = input as InputDataFile;
            if (inputDataFile != null)
            {
                var serializer = new XmlSerializer(typeof(InputDataFile));
                TextWriter tw = new StreamWriter(p);
                serializer.Serialize(tw, (InputDataFile)input);
                tw.Close();
            }
            else
                throw new Exception("Not a valid input type");
        }
        public static new InputDataFile FromXmlFile(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InputDataFile));
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            var inputDataFile = (InputDataFile)serializer.Deserialize(fs);
            fs.Close();
            return inputDataFile;

        }
    }
}
