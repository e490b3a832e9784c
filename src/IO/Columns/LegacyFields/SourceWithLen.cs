using System;

namespace SydaVan.IO.Columns.LegacyFields 
{
    /// <summary>
    /// Summary description for SourceWithLen.
    /// </summary>
	[Serializable()]
	public class SourceWithLen : Source
	{
		/// <summary>
		/// Used as the copy size in place of the field length.
		/// </summary>
		public int Len { get; set; }
	}
}
