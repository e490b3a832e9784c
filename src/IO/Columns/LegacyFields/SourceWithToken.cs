using System;

namespace SydaVan.IO.Columns.LegacyFields 
{
    /// <summary>
    /// Summary description for SourceWithToken.
    /// </summary>
	[Serializable()]
	public class SourceWithToken : Source
	{
		/// <summary>
		/// The copy spans the whole field and scans it for this character.
		/// </summary>
		public char Token { get; set; }

		/// <summary>The token under another name.</summary>
		[System.Xml.Serialization.XmlIgnore]
		public char Code { get { return Token; } }
	}
}
