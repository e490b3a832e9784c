/*
 * Wraps a list of InputFile entries as an expandable property grid node and converts it to and
 * from XML, with sortdllparameters as the root element. Each conversion method builds an
 * XmlSerializer for the type and reads from or writes to a file, a string, a TextWriter or an
 * XmlWriter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [Serializable]
    [XmlRoot(ElementName = "sortdllparameters")]
    [TypeConverter(typeof(InputFileList))]
    [Category("Input")]
    [Description("Expand to change the default input files for the application.")]
    [Browsable(true)]
    public class InputFileList : ExpandableObjectConverter
    {
        /// <summary>
        /// Starts empty, not null. Setting Files to null makes the indexer raise
        /// NullReferenceException.
        /// </summary>
        private List<InputFile> _files = new List<InputFile>();

        public List<InputFile> Files
        {
            get
            {
                return _files;
            }
            set
            {
                _files = value;
            }
        }

        /// <summary>
        /// Passes through to the list, so an index outside 0 to Count - 1 raises
        /// ArgumentOutOfRangeException. The indexer can only replace entries, not add them.
        /// </summary>
        public InputFile this[int index]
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

        public static InputFileList FromXmlFile(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InputFileList));
            // The using block disposes the stream even if Deserialize throws, and a missing file
            // raises FileNotFoundException.
            using(FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                var inputFileList = (InputFileList)serializer.Deserialize(fs);
                fs.Close();
                return inputFileList;
            }
        }

        /// <summary>
        /// The string is read as text, so the encoding named in its declaration is not applied; an
        /// empty or malformed string throws InvalidOperationException.
        /// </summary>
        public static InputFileList FromXmlString(string xmlString)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InputFileList));
            StringReader fs = new StringReader(xmlString);
            return (InputFileList)serializer.Deserialize(fs);
        }

        /// <summary>
        /// Because a StringWriter reports UTF-16, the XML declaration in the result names utf-16.
        /// </summary>
        public static string ToXmlString(InputFileList theDefinition)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InputFileList));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, theDefinition);
            return writer.ToString();
        }

        /// <summary>
        /// Creates the file at filePath or overwrites an existing one.
        /// </summary>
        public static void ToXmlFile(InputFileList theDefinition, string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InputFileList));
            TextWriter tw = new StreamWriter(filePath);
            serializer.Serialize(tw, theDefinition);
            tw.Close();
        }

        /// <summary>
        /// textWriter is not closed here, so the caller must close it.
        /// </summary>
        public static void ToTextWriter(InputFileList theDefinition, TextWriter textWriter)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InputFileList));
            serializer.Serialize(textWriter, theDefinition);
        }

        /// <summary>
        /// The xmlWriter's own settings, such as encoding and indentation, shape the output, and
        /// the writer stays open for the caller.
        /// </summary>
        public static void ToXmlWriter(InputFileList theDefinition, System.Xml.XmlWriter xmlWriter)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InputFileList));
            serializer.Serialize(xmlWriter, theDefinition);
        }

    }
}
