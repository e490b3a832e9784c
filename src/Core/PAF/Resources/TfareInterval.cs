using ProtoBuf;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Resources
{
	/// <summary>
	/// Represents a match for a specified range of tokenized bytes, by throughfare.
	/// </summary>
	[ProtoContract]
	public class TfareInterval : Interval
	{
		/// <summary>
		/// Fields 3 and 4 of this contract carry the street name and its descriptor; the offsets
		/// stay with the base Interval.
		/// </summary>
		private string Tfare;

		private string Tfare_Desc;

		/// <summary>
		/// Gets or sets the starting offset.
		/// </summary>
		[ProtoMember(1)]
		public new int Start
		{
			// Redeclared with new so the inherited offset gets ProtoMember 1; the value still
			// lives in base.Start, so both views always agree.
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
			// Field 2 keeps base.End; any stored interval depends on this number staying fixed.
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
		/// Gets or sets the Welsh throughfare.
		/// </summary>
		[ProtoMember(3)]
		public string Throughfare
		{
			get
			{
				return this.Tfare;
			}
			set
			{
				this.Tfare = value;
			}
		}

		/// <summary>
		/// Gets or sets the throughfare descriptor.
		/// </summary>
		[ProtoMember(4)]
		public string ThroughfareDescriptor
		{
			get
			{
				return this.Tfare_Desc;
			}
			set
			{
				this.Tfare_Desc = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of <see cref="T:SydaVan.Core.PAF.Resources.TfareInterval" />.
		/// </summary>
		public TfareInterval()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="T:SydaVan.Core.PAF.Resources.TfareInterval" />.
		/// </summary>
		/// <param name="start">Starting offset of this interval.</param>
		/// <param name="end">Ending offset of this interval.</param>
		/// <param name="tfare">Welsh throughfare.</param>
		/// <param name="tfareDesc">Throughfare descriptor.</param>
		public TfareInterval(int start, int end, string tfare, string tfareDesc) : base(start, end)
		{
			// No check is made that start is at most end, and none is made for a null name or
			// descriptor; values are stored as given.
			this.Throughfare = tfare;
			this.ThroughfareDescriptor = tfareDesc;
		}
	}
}
