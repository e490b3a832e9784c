/*
 * Records one input file's name, size and path. The parameterless constructor lets XmlSerializer
 * create instances. XmlRoot names the root element dllfilesroot only when an InputFile is
 * serialized on its own. Clone passes the three values to the full constructor.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.Inputs
{
	/// <summary>
	/// Summary description for InputFile.
	/// </summary>
	[Serializable()]
	[XmlRoot(ElementName="dllfilesroot")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class InputFile
	{
		#region Public Properties
		
		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}
		public long Size
		{
			get { return _size; }
			set { _size = value; }
		}
		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}
		
		#endregion

		#region Public methods
		
		public InputFile()
		{}
		public InputFile(string fileName, long size, string path)
		{
			_fileName		= fileName;
			_size	= size;
			_path	= path;
		}
		public InputFile Clone()
		{
			return new InputFile(_fileName, _size, _path);
		}
		
		#endregion

		#region Private Member Attributes

		private string _fileName;
		private long _size;
		private string _path;

		#endregion
	}
}
