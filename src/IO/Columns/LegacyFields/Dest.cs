using System;

namespace SydaVan.IO.Columns.LegacyFields 
{
    /// <summary>
    /// Summary description for Dest.
    /// </summary>
	[Serializable()]
	public class Dest 
	{		
		/// <summary>
		/// Matched case-sensitively against the column name by FindByDestFieldName.
		/// </summary>
		public string Field { get; set; }

        public string Description { get; set; }

        public int Len { get; set; }
    }
}
