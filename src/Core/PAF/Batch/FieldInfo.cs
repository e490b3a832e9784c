using System;
using System.Data.SQLite;

namespace SydaVan.Core.PAF.Batch
{
    /// <summary>
    /// Description of a data field in a file.
    /// </summary>
    public class FieldInfo
	{
		public FieldInfo()
		{}

		/// <summary>
		/// Leaves AddressOrder at 0; callers must assign it separately.
		/// </summary>
		public FieldInfo(String Name, Int32 ord)
		    : this()
		{
			this.Field = Name;
			this.Ordinal = ord;
		}

		public override String ToString()
		{
			// Produces "position = name" from Ordinal and Field, e.g. ordinal 3 and name
			// "Postcode" give "3 = Postcode"; a null Field yields "3 = ".
			return this.Ordinal.ToString () + " = " + this.Field;
		}

		/// <summary>
		/// Name of field.
		/// </summary>
		private String name;

		/// <summary>
		/// Order of field in file.
		/// </summary>
		private Int32 ordinal;

        /// <summary>
        /// Order of field in Address data.
        /// </summary>
        private Int32 addressOrder;

        /// <summary>
        /// Order of field in file.
        /// </summary>
        public Int32 Ordinal
		{
			get { return this.ordinal; }
			set { this.ordinal = value; }
		}

        /// <summary>
        /// Name of field.
        /// </summary>
		public String Field { get { return this.name; } set { this.name = value; } }

        /// <summary>
        /// Order of field in Address data. Defaults to 0, and no constructor sets it.
        /// </summary>
        public Int32 AddressOrder { get { return this.addressOrder; } set { this.addressOrder = value; } }
	}
}
