using ProtoBuf;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Resources
{
	/// <summary>
	/// Represents a match for a specified range of tokenized bytes, by county.
	/// </summary>
	[ProtoContract]
	public class CountyInterval : Interval
	{
		/// <summary>
		/// The name and type are held in fields of their own, since Interval in this code supplies
		/// only the start and end offsets.
		/// </summary>
		private string County_Name;

		private string County_Type;

		/// <summary>
		/// Gets or sets the starting offset.
		/// </summary>
		[ProtoMember(1)]
		public new int Start
		{
			// Start is redeclared with new so protobuf-net can see it as field 1; it reads and
			// writes the base value and adds no state of its own.
			get
			{
				return base.Start;
			}
			set
			{
				base.Start = value;
			}
		}

		/// <summary>
		/// Gets or sets the ending offset.
		/// </summary>
		[ProtoMember(2)]
		public new int End
		{
			// End is field 2 on the wire; renumbering it would break data that has already been
			// serialized.
			get
			{
				return base.End;
			}
			set
			{
				base.End = value;
			}
		}

		/// <summary>
		/// Gets or sets the Welsh county name.
		/// </summary>
		[ProtoMember(3)]
		public string County
		{
			get
			{
				return this.County_Name;
			}
			set
			{
				this.County_Name = value;
			}
		}

		/// <summary>
		/// Gets or sets the Welsh county type.
		/// </summary>
		[ProtoMember(4)]
		public string Type
		{
			get
			{
				return this.County_Type;
			}
			set
			{
				this.County_Type = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of <see cref="T:SydaVan.Core.PAF.Resources.CountyInterval" />.
		/// </summary>
		public CountyInterval()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="T:SydaVan.Core.PAF.Resources.CountyInterval" />.
		/// </summary>
		/// <param name="start">Starting offset of this interval.</param>
		/// <param name="end">Ending offset of this interval.</param>
		/// <param name="county">Welsh county name.</param>
		/// <param name="type">Welsh county type.</param>
		public CountyInterval(int start, int end, string county, string type) : base(start, end)
		{
			// Set through the properties, so a null name or type is stored as given without any
			// check.
			this.County = county;
			this.Type = type;
		}
	}
}
