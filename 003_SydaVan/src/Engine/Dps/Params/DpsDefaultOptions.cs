/*
 * Saves and loads the options as XML with XmlSerializer, so the public properties inherited from
 * UserOptions travel through the file. FromXmlFile is the inverse of ToXmlFile.
 */
using SydaVan.SwiftSort.OperatingSystem;
using System.IO;
using System.Xml.Serialization;

namespace SydaVan.Engine.Dps.Params
{
    public class DpsDefaultOptions: UserOptions
    {
        public void ToXmlFile(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DpsDefaultOptions));
            // StreamWriter creates the file, or overwrites one that already exists.
            TextWriter writer = new StreamWriter(filePath);
            serializer.Serialize(writer, this);
            writer.Close();
        }
        public static DpsDefaultOptions FromXmlFile(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DpsDefaultOptions));
            // FileMode.Open throws if the file does not exist.
            FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            var v = (DpsDefaultOptions)serializer.Deserialize(fileStream);
            fileStream.Close();
            return v;

        }

    }
}
