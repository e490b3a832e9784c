/*
 * A concrete input data file that gives the base type a working copy method and XML file load and
 * save. Each member is declared with new, which hides the base member instead of overriding it. A
 * call made through an InputDataFileCommon reference therefore still reaches the base method and
 * throws NotSupportedException.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SydaVan.LL.Swift.Options.Inputs;

namespace SydaVan.LL.Swift.Options.Dps.Inputs
{
	/// <summary>
	/// Summary description for InputDataFile.
	/// </summary>
	[Serializable()]
	public class InputDataFile : InputDataFileCommon
	{
		#region Public methods

		/// <summary>
		/// Builds the copy from the Clone result of each of the three parts. If any part is null,
		/// this throws NullReferenceException.
		/// </summary>
		public new InputDataFile Clone()
		{
			InputDataFile tempInputDataFile = new InputDataFile();
			tempInputDataFile._definition = _definition.Clone();
			tempInputDataFile._mapping = _mapping.Clone();
			tempInputDataFile._fileDetails = _fileDetails.Clone();
			return tempInputDataFile;
		}
		
		public static new void ToXmlFile( object input, string p )
		{
			InputDataFile tempInputDataFile = input as InputDataFile;
			if (tempInputDataFile == null)
				throw new InvalidCastException(Fixed.MessagesText.messageInvalidDataTypeForConversionToXml);
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(InputDataFile));
			TextWriter textWriter = new StreamWriter(p);
			xmlSerializer.Serialize(textWriter, (InputDataFile) input);
			textWriter.Close();
		}
		public static new InputDataFile FromXmlFile( string filename)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(InputDataFile));
			FileStream xmlStream = new FileStream( filename, FileMode.Open, FileAccess.Read);
			InputDataFile tempInputDataFile = (InputDataFile) xmlSerializer.Deserialize(xmlStream);
			xmlStream.Close();
			return tempInputDataFile;
		}

		#endregion
	}
}
