/*
 * Keeps the list of input file definitions and moves it between objects, XML text, XML files and
 * writers with XmlSerializer; each static method creates its own serializer for the type. Two
 * further methods flatten an input's format into a string dictionary. Each parses the input's
 * format text into FileEnums.Format, switches on it to write format settings, then adds one entry
 * per column, and both stop after the first input. The class derives from
 * ExpandableObjectConverter and names itself as its own TypeConverter, so a property grid shows it
 * as an expandable node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Linq;
using System.Xml;
using System.IO;
using static SydaVan.LL.Swift.Fixed.FileEnums;
using FileEnums = SydaVan.LL.Swift.Fixed.FileEnums;


namespace SydaVan.LL.FileAnalyserObjects
{
    #region FileDefinitionInputList

    [Serializable]
    [XmlRoot(ElementName = "inputdefinitions")]
    [TypeConverter(typeof(FileDefinitionInputList))]
    [Category("Input")]
    [Description("Expand to change the default input definition settings for the application.")]
    [Browsable(true)]
    public class FileDefinitionInputList : ExpandableObjectConverter
    {
        /// <summary>
        /// Starts as an empty list, so a new instance serializes with no inputs and both dictionary
        /// methods return an empty dictionary for it.
        /// </summary>
        private List<FileDefinitionInput> _files = new List<FileDefinitionInput>();
        /// <summary>
        /// The collection of file definitions and their columns.
        /// </summary>
        public List<FileDefinitionInput> inputs
        {
            get {
                return _files;
            }
            set
            {
                // The setter accepts null; after that, the foreach loops in ToStringList and
                // FormatToDictionary throw NullReferenceException.
                _files = value;
            }
        }

        /// <summary>
        /// Deserializes a fileDefinitionInputList from an XML file.
        /// </summary>
        /// <param name="filename">The full path of the file to read from the disk.</param>
        /// <returns>The FileDefinitionInputList created from the xml.</returns>
        public static FileDefinitionInputList FromXmlFile(String filename)
        {
            // XML whose root element is not inputdefinitions makes Deserialize throw
            // InvalidOperationException.
            XmlSerializer xs = new XmlSerializer(typeof(FileDefinitionInputList));
            
            // FileMode.Open throws FileNotFoundException for a missing file; the using statement
            // disposes the stream once Deserialize returns or throws.
            using (FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read))

            return (FileDefinitionInputList)xs.Deserialize(fs);
        }


        /// <summary>
        /// Deserializes a FileDefinitionInputList from an XML formatted string.
        /// </summary>
        /// <param name="xmlString">The string containing the xml.</param>
        /// <returns>A filedefinitionInputList created from the xml.</returns>
        public static FileDefinitionInputList FromXmlString(String xmlString)
        {
            XmlSerializer xs = new XmlSerializer(typeof(FileDefinitionInputList));
            // The string is read as text, so the encoding named in its XML declaration is not
            // applied and characters outside ASCII survive the round trip.
            StringReader ms = new StringReader(xmlString);

            // Malformed XML or a different root element makes Deserialize throw
            // InvalidOperationException.
            return (FileDefinitionInputList)xs.Deserialize(ms);
        }

        /// <summary>
        /// Serializes the file definition to a string formatted as XML.
        /// </summary>
        /// <param name="theDefinition">The FileDefinitionInput object to serialize.</param>
        /// <returns>An XML formatted string.</returns>
        public static String ToXmlString(FileDefinitionInputList theDefinition)
        {
            XmlSerializer xs = new XmlSerializer(typeof(FileDefinitionInputList));
            // A StringWriter reports UTF-16 as its encoding, so the XML declaration in the
            // returned string names utf-16.
            StringWriter sw = new StringWriter();
            xs.Serialize(sw, theDefinition);
            return sw.ToString();
        }

        /// <summary>
        /// Serializes the file definition to a file on the disk.
        /// </summary>
        /// <param name="theDefinition">The FileDefinitionInput object to serialize.</param>
        /// <param name="filePath">The full file path on the disk.</param>
        public static void ToXmlFile(FileDefinitionInputList theDefinition, String filePath)
        {
            XmlSerializer xs = new XmlSerializer(typeof(FileDefinitionInputList));
            // A StreamWriter given only a path creates the file or overwrites an existing one,
            // writing UTF-8; Close flushes it and releases the file.
            TextWriter writer = new StreamWriter(filePath);
            xs.Serialize(writer, theDefinition);
            writer.Close();
        }

        /// <summary>
        /// Serializes the Definition object to a TextWritable type.
        /// </summary>
        /// <param name="theDefinition"></param>
        /// <param name="textWriter"></param>
        public static void ToTextWriter(FileDefinitionInputList theDefinition, TextWriter textWriter)
        {
            XmlSerializer xs = new XmlSerializer(typeof(FileDefinitionInputList));
            // The caller keeps ownership of textWriter; it is not closed here.
            xs.Serialize(textWriter, theDefinition);
        }

        /// <summary>
        /// Serializes the Definition object to an XmlWriter.
        /// </summary>
        /// <param name="theDefinition"></param>
        /// <param name="xmlWriter"></param>
        public static void ToXmlWriter(FileDefinitionInputList theDefinition, XmlWriter xmlWriter)
        {
            XmlSerializer xs = new XmlSerializer(typeof(FileDefinitionInputList));
            // The caller keeps ownership of xmlWriter; it is not closed here.
            xs.Serialize(xmlWriter, theDefinition);
        }

        /// <summary>
        /// Serializes the class to an easily accessible key/value pair.
        /// </summary>
        /// <param name="theDefinition">The Definition to serialize.</param>
        /// <returns>A StringList of key/value pairs.</returns>
        public static Dictionary<String, String> ToStringList(FileDefinitionInputList theDefinition)
        {
            // Separates the padded column index from the column name in the column entries.
            const String sep = ",";

            // The only named keys are FileFormat, Recordsep and the column indexes; every other
            // write uses the same empty key, so each one replaces the one before it.
            Dictionary<String, String> sl = new Dictionary<String, String>();
            foreach (FileDefinitionInput o in theDefinition.inputs)
            {
                Format fnt;
                // Going through the text lets Enum.Parse accept either a Format member name or a
                // number. Text that matches neither throws ArgumentException, and a number with no
                // matching member falls to the default case.
                fnt = ( Format)Enum.Parse(typeof(FileEnums.Format), o.inputFormat.ToString());

                switch (fnt)
                {
                    case FileEnums.Format.NotDefined:
                        // NotDefined writes no format keys, but its column entries are still added
                        // below.
                        sl[""] = "";
                        break;
                    case FileEnums.Format.TabDelimited:
                        sl[""] = sep;
                        sl[""] = ((int)Format.TabDelimited).ToString();
                        sl[""] = @"%09";
                        sl[""] = "Tab";
                        sl[""] = true.ToString();
                        sl[""] = true.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.CSVDelimited:
                        sl[""] = sep;
                        sl[""] = ((int)Format.CSVDelimited).ToString();
                        sl[""] = @",";
                        sl[""] = "Comma";
                        sl[""] = true.ToString();
                        sl[""] = true.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.PipeDelimited:
                        sl[""] = sep;
                        // From PipeDelimited onward, each case stores the format's numeric value
                        // under FileFormat; the TabDelimited and CSVDelimited cases do not.
                        sl["FileFormat"] = ((int)Format.PipeDelimited).ToString();
                        sl[""] = @"|";
                        sl[""] = "Pipe";
                        sl[""] = true.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.FlatDelimited:
                        sl[""] = sep;
                        sl["FileFormat"] = ((int)Format.FlatDelimited).ToString();
                        sl[""] = "";
                        sl[""] = "Other";
                        sl[""] = true.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.Delimited:
                        sl[""] = sep;
                        // Delimited is stored under FileFormat with the FlatDelimited number, so
                        // both formats produce the same code; the delimiter id then decides
                        // Recordsep.
                        sl["FileFormat"] = ((int)Format.FlatDelimited).ToString();
                        sl[""] = "";
                        switch (o.inputDelimiterid)
                        {
                            // Id 0 gives a comma, and id 2 or any unknown id gives a pipe; id 1
                            // writes the tab code to the empty key and leaves Recordsep unset.
                            case 0:
                                sl["Recordsep"] = ",";
                                break;
                            case 1:
                                sl[""] = @"%09";
                                break;
                            case 2:
                            default:
                                sl["Recordsep"] = "|";
                                break;

                        }
                        sl[""] = true.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.FlatFixed:
                        sl[""] = sep;
                        sl["FileFormat"] = ((int)Format.FlatFixed).ToString();
                        sl[""] = "";
                        sl[""] = "Other";
                        sl[""] = false.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    // Any other format is written the same way as FlatFixed, including the
                    // FlatFixed number under FileFormat.
                    default:
                        sl[""] = sep;
                        sl["FileFormat"] = ((int)Format.FlatFixed).ToString();
                        sl[""] = "";
                        sl[""] = "Other";
                        sl[""] = false.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                }

                sl[""] = "";
                sl[""] = o.inputStartingRow.ToString();
                int i2 = 0;
                // Entries are keyed by column position. The first column, named Amount, gives key
                // 0 and value 000,Amount; column 12, named Total, gives key 12 and value
                // 012,Total.
                foreach (FileDefinitionField fdf in o.columns)
                {

                    // FlatDelimited adds no column entries, but i2 still advances.
                    if (fnt == FileEnums.Format.FlatDelimited)
                    {
                        
                    }

                    else
                        sl[i2.ToString() + ""] = i2.ToString().PadLeft(3, '0') + sep + fdf.inputsourcecolumn;
                    i2++;
                }
                // Leaves the outer loop after the first input, so inputs after index 0 never reach
                // the dictionary.
                break;
            }

            return sl;
        }

        /// <summary>
        /// Serializes an fileDefinitionInput file format to an easily accessible key/value paried list.
        /// </summary>
        /// <param name="theDefinition">The file definition input to serialize.</param>
        /// <returns>A key/value paired dictionary.</returns>
        public static Dictionary<String, String> FormatToDictionary(FileDefinitionInputList theDefinition)
        {
            // Unlike ToStringList, this writes no FileFormat or Recordsep key: apart from the
            // column entries, every write goes to the empty key, so only the last value written
            // there remains.
            Dictionary<String, String> sl = new Dictionary<String, String>();

            foreach (FileDefinitionInput o in theDefinition.inputs)
            {
                // Parsed the same way as in ToStringList: a member name or a number is accepted,
                // other text throws ArgumentException, and an undefined number falls to the
                // default case.
                FileEnums.Format fnt = (FileEnums.Format)Enum.Parse(typeof(FileEnums.Format), Convert.ToString(o.inputFormat));

                switch (fnt)
                {
                    case FileEnums.Format.NotDefined:
                        sl[""] = "";
                        break;
                    case FileEnums.Format.TabDelimited:
                        sl[""] = "";
                        sl[""] = ((int)Format.TabDelimited).ToString();
                        sl[""] = @"%09";
                        sl[""] = "Tab";
                        sl[""] = true.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.CSVDelimited:
                        sl[""] = "";
                        sl[""] = ((int)Format.CSVDelimited).ToString();
                        sl[""] = @",";
                        sl[""] = "Comma";
                        sl[""] = true.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.PipeDelimited:
                        sl[""] = "";
                        sl[""] = ((int)Format.PipeDelimited).ToString();
                        sl[""] = @"|";
                        sl[""] = "Pipe";
                        sl[""] = true.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.FlatDelimited:
                        sl[""] = "";
                        sl[""] = ((int)Format.FlatDelimited).ToString();
                        sl[""] = "";
                        sl[""] = "Other";
                        // This FlatDelimited case writes no true/false value, unlike the
                        // TabDelimited, CSVDelimited, PipeDelimited and Delimited cases, which
                        // write true.
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.Delimited:
                        sl[""] = "";
                        sl[""] = ((int)Format.FlatDelimited).ToString();
                        sl[""] = "";
                        switch (o.inputDelimiterid)
                        {
                            // The delimiter mapping matches ToStringList (0 comma, 1 tab code,
                            // anything else pipe), but all three go to the empty key.
                            case 0:
                                sl[""] = ",";
                                break;
                            case 1:
                                sl[""] = @"%09";
                                break;
                            case 2:
                            default:
                                sl[""] = "|";
                                break;

                        }
                        sl[""] = true.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    case FileEnums.Format.FlatFixed:
                        sl[""] = "";
                        sl[""] = ((int)Format.FlatFixed).ToString();
                        sl[""] = "";
                        sl[""] = "Other";
                        sl[""] = false.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                    default:
                        sl[""] = "";
                        sl[""] = ((int)Format.FlatFixed).ToString();
                        sl[""] = "";
                        sl[""] = "Other";
                        sl[""] = false.ToString();
                        sl[""] = o.inputHasQualifier.ToString();
                        sl[""] = "";
                        break;
                }

                sl[""] = "";
                sl[""] = o.inputStartingRow.ToString();
                int i = 0;

                // Column values join the padded index and the name with nothing between them, so
                // column 3 named Code gives key 3 and value 003Code; FlatDelimited adds no
                // entries.
                foreach (FileDefinitionField fdf in o.columns)
                {

                    if (fnt == FileEnums.Format.FlatDelimited)
                    {
                    }

                    else
                        sl[i.ToString() + ""] = i.ToString().PadLeft(3, '0') + "" + fdf.inputsourcecolumn;
                    i++;
                }
                // As in ToStringList, only the first input is processed before the loop exits.
                break;
            }
            return sl;
        }
    }
    #endregion FileDefinitionInputList
}
