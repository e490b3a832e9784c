/*
 * Base for input data files, holding file details, a file definition and a field mapping. Each
 * part is created at construction, so none is null until a setter stores null. Clone and both XML
 * methods throw NotSupportedException. Static methods can only be hidden, not overridden, so
 * callers must name the derived type to reach working versions.
 */
using System;
using System.Xml.Serialization;
using SydaVan.LL.FileAnalyserObjects;

namespace SydaVan.LL.Swift.Options.Inputs
{
	/// <summary>
	/// Summary description for InputDataFileCommon.
	/// </summary>
	[Serializable()]
	public class InputDataFileCommon
	{
		#region Public Properties
		
		public InputFile FileDetails
		{
			get { return _fileDetails; }
			set { _fileDetails = value; }
		}
		
		public FileDefinitionInput Definition
		{
			get { return _definition; }
			set { _definition = value; }
		}

		public MapList Mapping
		{
			get { return _mapping; }
			set { _mapping = value; }
		}

		#endregion

		#region Public methods

		public virtual InputDataFileCommon Clone()
		{
			throw new NotSupportedException();
		}
		
		public static void ToXmlFile( object input, string p )
		{
			throw new NotSupportedException();
		}
		public static InputDataFileCommon FromXmlFile( string filename)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region Private Member Attributes
		
		protected InputFile _fileDetails = new InputFile();
		protected FileDefinitionInput _definition = new FileDefinitionInput();
		protected MapList _mapping = new MapList();
		
		#endregion
	}
}
