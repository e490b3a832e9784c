/*
 * A list of InputFile entries with static helpers that read it from an XML file or string and
 * write it to a file, string, TextWriter or XmlWriter. Each helper builds its own XmlSerializer
 * for this type. Because the class derives from ExpandableObjectConverter and names itself as its
 * TypeConverter, a property grid can expand the list under the Input category.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace SydaVan.LL.Swift.Options.Inputs
{
	/// <summary>
	/// Summary description for InputFileList.
	/// </summary>
	[Serializable()]
	[XmlRoot(ElementName="sortdllparameters")]
	[TypeConverter(typeof(InputFileList))]
	[Category("Input")]
	[Description("Expand to change the default input files for the application.")]
	[Browsable(true)]
	public class InputFileList : ExpandableObjectConverter
	{
		#region Public Properties
		
		public List <InputFile> Files
		{
			get { return _files; }
			set { _files = value; }
		}

		/// <summary>
		/// Passes straight through to the list. An index outside 0 to Count-1 throws
		/// ArgumentOutOfRangeException, and a null Files list throws NullReferenceException.
		/// </summary>
		public InputFile this[int index]
		{
			get { return _files[index]; }
			set { _files[index] = value; }
		}
		
		#endregion
	
		#region Public methods
		
		public static InputFileList FromXmlFile( string filename)
		{
			XmlSerializer theSerializer = new XmlSerializer(typeof(InputFileList));
			// Opens the file read-only, so a missing file throws FileNotFoundException before any
			// parsing starts.
			FileStream xmlStream = new FileStream( filename, FileMode.Open, FileAccess.Read);
			InputFileList theDefinition = (InputFileList) theSerializer.Deserialize(xmlStream);
			xmlStream.Close();
			return theDefinition;
		}
		
		public static InputFileList FromXmlString( string xmlString )
		{
			XmlSerializer theSerializer = new XmlSerializer(typeof(InputFileList));
			// The string is read as text, so the encoding named in the declaration is not
			// applied; the reader is never disposed.
			StringReader xmlMS = new StringReader( xmlString );
			return (InputFileList) theSerializer.Deserialize(xmlMS);
		}
		
		public static string ToXmlString( InputFileList theDefinition )
		{
			XmlSerializer theSerializer = new XmlSerializer(typeof(InputFileList));
			// A StringWriter reports UTF-16, so the returned XML declares encoding utf-16 whatever
			// encoding is later used to save the string.
			StringWriter sw = new StringWriter();
			theSerializer.Serialize(sw, theDefinition);
			return sw.ToString();
		}
		public static void ToXmlFile( InputFileList theDefinition, string filePath )
		{
			XmlSerializer theSerializer = new XmlSerializer(typeof(InputFileList));
			TextWriter tw = new StreamWriter(filePath);
			theSerializer.Serialize(tw, theDefinition);
			tw.Close();
		}
		
		/// <summary>
		/// The caller owns the writer, which is left open here.
		/// </summary>
		public static void ToTextWriter( InputFileList theDefinition, TextWriter textWriter )
		{
			XmlSerializer theSerializer = new XmlSerializer(typeof(InputFileList));
			theSerializer.Serialize(textWriter, theDefinition);
		}
		
		/// <summary>
		/// As with ToTextWriter, the XmlWriter stays open and remains the caller's to close.
		/// </summary>
		public static void ToXmlWriter( InputFileList theDefinition, XmlWriter xmlWriter )
		{
			XmlSerializer theSerializer = new XmlSerializer(typeof(InputFileList));
			theSerializer.Serialize(xmlWriter, theDefinition);
		}
		
		#endregion

		#region Private Member Attributes

		private List<InputFile> _files = new List<InputFile>();
		
		#endregion
	}
}
