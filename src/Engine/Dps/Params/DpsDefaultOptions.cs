/*
 * Saves and loads default options as XML with XmlSerializer, using the DpsDefaultOptions type in
 * both directions so a saved file reads back into the same type.
 */
using System.IO;
using System.Xml.Serialization;

namespace SydaVan.Engine.Dps.Params
{
    public class DpsDefaultOptions : UserOptions
    {
        #region Public Methods


        /// <summary>
        ///     Serialize the object to a file
        /// </summary>
        public void ToXmlFile(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DpsDefaultOptions));
            // Constructing a StreamWriter on a path creates the file or overwrites an existing
            // one; Close flushes the text to disk.
            TextWriter writer = new StreamWriter(filePath);
            serializer.Serialize(writer, this);
            writer.Close();
        }

        public static DpsDefaultOptions FromXmlFile(string filename)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(DpsDefaultOptions));
            // FileMode.Open needs the file to exist and throws FileNotFoundException otherwise.
            // Content that is not a matching DpsDefaultOptions document makes Deserialize throw
            // InvalidOperationException.
            FileStream reader = new FileStream(filename, FileMode.Open, FileAccess.Read);

            DpsDefaultOptions test = (DpsDefaultOptions) deserializer.Deserialize(reader);

            reader.Close();

            return test;
        }

        #endregion Public Methods
    }
}
