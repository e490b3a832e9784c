/*
 * Holds the list of input-file mappings and reads or writes it as XML. Files keeps one MapList per
 * entry, and the indexer reads and replaces entries by position in that list. Each static helper
 * builds an XmlSerializer for Mappings and moves a whole instance to or from a file, a string, a
 * TextWriter or an XmlWriter. The class attributes place it in an Input category of a property
 * grid as an expandable node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SydaVan.Core.Indexes;
using SydaVan.SwiftSort.Settings;

namespace SydaVan.LL.Swift.Options.Inputs
{
[Serializable()]
[TypeConverter(typeof(SydaVan.LL.Swift.Options.Inputs.Mappings))]
[Category("Input")]
[Description("Expand to change the default input file mappings for the application.")]
[Browsable(true)]
    public class Mappings: ExpandableObjectConverter
    {
        /// <summary>
        /// Starts as an empty list; assigning Files swaps the whole list, and the indexer then
        /// works on the new one.
        /// </summary>
        private List<MapList> _files = new List<MapList>();
        public List<MapList> Files
        {
            get
            {
                return _files;                
            }
            set
            {
                this._files = value;
            }
        }
        
        /// <summary>
        /// An index outside the list throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public MapList this[int index]
        {
            get
            {
                return _files[index];
            }
            set
            {
                _files[index] = value;
            }
        }
        /// <summary>
        /// Returns the file options from the given XML file path
        /// </summary>
        public static Options.Inputs.Mappings FromXmlFile(string filename)
        {
            XmlSerializer xml_serializer = new XmlSerializer(typeof(Options.Inputs.Mappings));
            // The stream is closed here once deserialization returns.
            FileStream fStream = File.OpenRead(filename);
            var options = (SydaVan.LL.Swift.Options.Inputs.Mappings)xml_serializer.Deserialize(fStream);
            fStream.Close();
            return options;
        }
        public static Options.Inputs.Mappings FromXmlString(string xmlString)
        {
            XmlSerializer xml_serializer = new XmlSerializer(typeof(Options.Inputs.Mappings));
            // The string is read as text, so the encoding named in its XML declaration is not
            // applied.
            var stream = new StringReader(xmlString);
            
            return (Options.Inputs.Mappings)xml_serializer.Deserialize(stream);
        }
        /// <summary>Returns an XML string that represents the configuration</summary>
        public static string ToXmlString(Options.Inputs.Mappings theDefinition)
        {
            XmlSerializer xmlStream = new XmlSerializer(typeof(Options.Inputs.Mappings));
            // XmlSerializer writes the writer's encoding into the XML declaration, and a
            // StringWriter reports UTF-16, so the returned text declares utf-16.
            StringWriter writer = new StringWriter();
            xmlStream.Serialize(writer, theDefinition);
            return writer.ToString();
            
        }
        public static void ToXmlFile(Options.Inputs.Mappings theDefinition, string filePath)
        {
            XmlSerializer xmlStream = new XmlSerializer(typeof(Options.Inputs.Mappings));
            // StreamWriter creates or overwrites the file and writes UTF-8; closing it flushes the
            // output.
            TextWriter xmllFile = new StreamWriter(filePath);
            xmlStream.Serialize(xmllFile, theDefinition);
            xmllFile.Close();
        }
        /// <summary>
        /// The writer is not closed here, so it stays open and remains the caller's to close.
        /// </summary>
        public static void ToTextWriter(Options.Inputs.Mappings theDefinition, TextWriter textWriter)
        {
            XmlSerializer xmlStream = new XmlSerializer(typeof(Options.Inputs.Mappings));
            xmlStream.Serialize(textWriter, theDefinition);
        }
        /// <summary>Saves the XML data to an XMLWriter</summary>
        public static void ToXmlWriter(Options.Inputs.Mappings theDefinition, XmlWriter xmlWriter)
        {
            // As with ToTextWriter, the XmlWriter is left open and stays with the caller.
            XmlSerializer xmlStream = new XmlSerializer(typeof(Options.Inputs.Mappings));
            xmlStream.Serialize(xmlWriter, theDefinition);
        }
        
    }

    
}
