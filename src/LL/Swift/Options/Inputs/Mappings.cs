/*
 * Holds the list of input file mappings and converts it to and from XML with XmlSerializer. Every
 * helper builds a fresh serializer for the Mappings type, so the XML shape follows the public
 * Files property; the indexer is only a shortcut into that list and is not serialized itself. Like
 * the other option classes it is its own expandable TypeConverter, and its Category, Description
 * and Browsable attributes place it under Input in a property grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(Mappings))]
    [System.ComponentModel.Category("Input"),
        System.ComponentModel.Description("Expand to change the default input file mappings for the application."),
        System.ComponentModel.Browsable(true)]
    public class Mappings : System.ComponentModel.ExpandableObjectConverter
    {
        private List<MapList> _files = new List<MapList>();
        public List<MapList> Files
        {
            get { return _files; }
            set { _files = value; }
        }

        public MapList this[int index]
        {
            // Passes straight to the list, so an index outside 0 to Count-1 throws
            // ArgumentOutOfRangeException.
            get { return _files[index]; }
            set { _files[index] = value; }
        }

        public static Mappings FromXmlFile(string filename)
        {
            XmlSerializer ser = new XmlSerializer(typeof(Mappings));
            FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
            Mappings Definition = (Mappings)(ser.Deserialize(stream));
            stream.Close();
            return Definition;
        }

        public static Mappings FromXmlString(string xmlString)
        {
            XmlSerializer ser = new XmlSerializer(typeof(Mappings));
            // The string is encoded as UTF-16 bytes, the same encoding that the StringWriter used
            // by ToXmlString declares in its output.
            MemoryStream stream = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(xmlString));
            return (Mappings)ser.Deserialize(stream);
        }

        public static string ToXmlString(Mappings theDefinition)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Mappings));
            StringWriter Writer = new StringWriter();
            serializer.Serialize(Writer, theDefinition);
            return Writer.ToString();
        }

        public static void ToXmlFile(Mappings theDefinition, string filePath)
        {
            XmlSerializer Serializer = new XmlSerializer(typeof(Mappings));
            TextWriter Writer = new StreamWriter(filePath);
            Serializer.Serialize(Writer, theDefinition);
            Writer.Close();
        }

        /// <summary>
        /// Writes to the caller's writer and leaves it open; the caller owns it and must close it,
        /// as with ToXmlWriter.
        /// </summary>
        public static void ToTextWriter(Mappings theDefinition, TextWriter textWriter)
        {
            XmlSerializer Serializer = new XmlSerializer(typeof(Mappings));
            Serializer.Serialize(textWriter, theDefinition);
        }

        public static void ToXmlWriter(Mappings theDefinition, XmlWriter xmlWriter)
        {
            XmlSerializer Serializer = new XmlSerializer(typeof(Mappings));
            Serializer.Serialize(xmlWriter, theDefinition);
        }
    }
}
