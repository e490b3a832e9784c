/*
 * Holds a list of input file definitions and moves it to and from XML with XmlSerializer, rooted
 * at an inputdefinitions element. The static readers build a new instance from a file or a string,
 * and the writers send one to a file, a string, a TextWriter or an XmlWriter, each call making its
 * own serializer. The two converters look only at the first entry of inputs, parse its fileFormat
 * text into the Format enum and turn it into label/value pairs for display. ToStringList also adds
 * one numbered row per field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SydaVan.LL.Swift.Fixed.FileEnums;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [XmlRoot(ElementName = "inputdefinitions")]
    [TypeConverter(typeof(FileDefinitionInputList))]
    [Category("Input")]
    [Description("Expand to change the default input definition settings for the application.")]
    [Browsable(true)]
    public class FileDefinitionInputList : ExpandableObjectConverter
    {
        #region DEFINITIONS

        /// <summary>
        /// Starts as an empty list rather than null, so a new instance can take Add calls before
        /// anything is assigned.
        /// </summary>
        private List<FileDefinitionInput> _files = new List<FileDefinitionInput>();

        /// <summary>
        /// The lowercase name is the element name XmlSerializer reads and writes for the list; the
        /// setter stores the caller's list itself, so later changes to that list show up here.
        /// </summary>
        public List<FileDefinitionInput> inputs
        {
            get { return _files; }
            set { _files = value; }
        }

        #endregion

        #region DESERIALIZE

        /// <summary>
        /// Opens the file read-only and deserializes the whole document; a missing file or XML that
        /// does not fit the type throws and nothing is returned.
        /// </summary>
        public static FileDefinitionInputList FromXmlFile(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInputList));
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            FileDefinitionInputList returnObj = (FileDefinitionInputList)serializer.Deserialize(fs);
            fs.Close();
            return returnObj;
        }

        /// <summary>
        /// Turns the text into UTF-16 bytes, which agrees with the utf-16 declaration ToXmlString
        /// writes, so a string from ToXmlString can be read back here.
        /// </summary>
        public static FileDefinitionInputList FromXmlString(string xmlString)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInputList));
            MemoryStream memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(xmlString));
            return (FileDefinitionInputList)serializer.Deserialize(memoryStream);
        }

        #endregion

        #region SERIALIZE

        /// <summary>
        /// StringWriter reports UTF-16 as its encoding, so the returned text carries a utf-16 XML
        /// declaration.
        /// </summary>
        public static string ToXmlString(FileDefinitionInputList theDefinition)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInputList));
            StringWriter stringWriter = new StringWriter();
            serializer.Serialize(stringWriter, theDefinition);
            return stringWriter.ToString();
        }

        /// <summary>
        /// StreamWriter creates the file or overwrites an existing one, writing UTF-8 text.
        /// </summary>
        public static void ToXmlFile(FileDefinitionInputList theDefinition, string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInputList));
            TextWriter writer = new StreamWriter(filePath);
            serializer.Serialize(writer, theDefinition);
            writer.Close();
        }

        /// <summary>
        /// The writer is left open and stays the caller's to close, so other content can be written
        /// to it before or after this call.
        /// </summary>
        public static void ToTextWriter(FileDefinitionInputList theDefinition, TextWriter textWriter)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInputList));
            serializer.Serialize(textWriter, theDefinition);
        }

        /// <summary>
        /// Same as ToTextWriter but through an XmlWriter, whose settings the caller controls and
        /// which is not closed here.
        /// </summary>
        public static void ToXmlWriter(FileDefinitionInputList theDefinition, XmlWriter xmlWriter)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FileDefinitionInputList));
            serializer.Serialize(xmlWriter, theDefinition);
        }

        #endregion

        #region CONVERTERS

        /// <summary>
        /// Builds an ordered label/value list for display: format rows first, then a blank spacer
        /// row, a Fields heading and one row per field keyed 1, 2, 3 and so on. Keys must stay
        /// unique because Dictionary.Add throws on a repeat; the numeric field keys cannot clash
        /// with the fixed labels.
        /// </summary>
        public static Dictionary<string, string> ToStringList(FileDefinitionInputList theDefinition)
        {
            Dictionary<string, string> returnValue = new Dictionary<string, string>();
            // Only the first input is described, and an empty inputs list makes this indexer throw
            // ArgumentOutOfRangeException.
            FileDefinitionInput spec = theDefinition.inputs[0];

            // With no format text there is nothing to parse, so an empty dictionary comes back
            // before Enum.Parse, which would throw on null.
            if (spec.fileFormat == null)
                return returnValue;

            // The parse is case-sensitive and throws ArgumentException when the text names no
            // Format member.
            Format myInputFormat = (Format)Enum.Parse(typeof(Format), spec.fileFormat);

            switch (myInputFormat)
            {
                case Format.NotDefined:
                    returnValue.Add("Format", "Not Defined");
                    break;

                case Format.TabDelimited:
                    returnValue.Add("Format", "Tab Delimited");
                    returnValue.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                case Format.CSVDelimited:
                    returnValue.Add("Format", "CSV Delimited");
                    returnValue.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                case Format.PipeDelimited:
                    returnValue.Add("Format", "Pipe Delimited");
                    returnValue.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                case Format.FlatDelimited:
                    returnValue.Add("Format", "Flat Delimited");
                    returnValue.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                // Delimited is the only case that also reports how many sub inputs it has, taken
                // from subInputList.Count.
                case Format.Delimited:
                    returnValue.Add("Format", "Flat Delimited (letterbox)");
                    returnValue.Add("Sub Input Count", spec.subInputList.Count.ToString());
                    returnValue.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                case Format.FlatFixed:
                    returnValue.Add("Format", "Not Defined");
                    returnValue.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                default:
                    returnValue.Add("Format", "Not Defined");
                    break;
            }

            // The empty key serves as a blank spacer row; only one such row can exist in the
            // dictionary.
            returnValue.Add("", "");
            returnValue.Add("Fields", "");

            // Running counter that becomes each field's key, so the first field is keyed "1".
            int subGroupCount = 0;
            foreach (FileDefinitionField field in spec.fieldList)
            {
                subGroupCount++;

                // For FlatDelimited the row shows the start position padded to three characters
                // before the name, e.g. position 7 and name Amount give "7   Amount"; a position
                // with more than three digits is not cut.
                if (myInputFormat == Format.FlatDelimited)
                    returnValue.Add(subGroupCount.ToString(),
                        string.Format("{0} {1}", field.startPosition.ToString().PadRight(3, ' '), field.fieldName));
                else
                    returnValue.Add(subGroupCount.ToString(), field.fieldName);
            }

            return returnValue;
        }

        /// <summary>
        /// Gives the same format rows as ToStringList without the spacer and field rows, so a new
        /// Format member needs the same case in both switches. fileFormat must be set here, since
        /// it goes straight to Enum.Parse, which throws on null.
        /// </summary>
        public static Dictionary<string, string> FormatToDictionary(FileDefinitionInputList theDefinition)
        {
            Dictionary<string, string> returnMe = new Dictionary<string, string>();
            Format inputFormat;
            FileDefinitionInput spec = theDefinition.inputs[0];

            inputFormat = (Format)Enum.Parse(typeof(Format), spec.fileFormat);

            switch (inputFormat)
            {
                case Format.NotDefined:
                    returnMe.Add("Format", "Not Defined");
                    break;

                case Format.TabDelimited:
                    returnMe.Add("Format", "Tab Delimited");
                    returnMe.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                case Format.CSVDelimited:
                    returnMe.Add("Format", "CSV Delimited");
                    returnMe.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                case Format.PipeDelimited:
                    returnMe.Add("Format", "Pipe Delimited");
                    returnMe.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                case Format.FlatDelimited:
                    returnMe.Add("Format", "Flat Delimited");
                    returnMe.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                case Format.Delimited:
                    returnMe.Add("Format", "Flat Delimited (letterbox)");
                    returnMe.Add("Sub Input Count", spec.subInputList.Count.ToString());
                    returnMe.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                case Format.FlatFixed:
                    returnMe.Add("Format", "Not Defined");
                    returnMe.Add("First Row Header", spec.firstRowHeader.ToString());
                    break;

                default:
                    returnMe.Add("Format", "Not Defined");
                    break;
            }

            return returnMe;
        }

        #endregion
    }
}
