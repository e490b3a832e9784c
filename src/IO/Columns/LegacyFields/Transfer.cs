using System;

namespace SydaVan.IO.Columns.LegacyFields 
{
    /// <summary>
    /// Summary description for Transfer.
    /// </summary>
	[Serializable()]
	public class Transfer
	{
		/// <summary>
		/// Source names the structure field; Dest names the input column it fills.
		/// </summary>
		public Source Source { get; set; }

        public Dest Dest { get; set; }
    }
}
