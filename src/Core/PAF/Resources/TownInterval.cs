using SydaVan.Core.PAF.Resources;
using ProtoBuf;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Resources
{
	/// <summary>
	/// Represents a match for a specified range of tokenizedBytes, by town.
	/// </summary>
	[ProtoContract]
	public class TownInterval : Interval
	{
		/// <summary>
		/// Town name and town type are kept here, beside the offsets held by the base Interval.
		/// </summary>
		private string Welsh_Town;

		private string Welsh_Town_Type;

		/// <summary>
		/// Gets or sets the starting offset.
		/// </summary>
		[ProtoMember(1)]
		public new int Start
		{
			// Redeclared with new so protobuf-net serializes the inherited start as field 1; it
			// reads and writes base.Start directly.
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
			// Field 2 wraps base.End; changing the number would make older serialized data
			// unreadable.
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
		/// Gets or sets the Welsh town.
		/// </summary>
		[ProtoMember(3)]
		public string Town
		{
			get
			{
				return this.Welsh_Town;
			}
			set
			{
				this.Welsh_Town = value;
			}
		}

		/// <summary>
		/// Gets or sets the Welsh town type.
		/// </summary>
		[ProtoMember(4)]
		public string Type
		{
			get
			{
				return this.Welsh_Town_Type;
			}
			set
			{
				this.Welsh_Town_Type = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of <see cref="T:SydaVan.Core.PAF.Resources.TownInterval" />.
		/// </summary>
		public TownInterval()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="T:SydaVan.Core.PAF.Resources.TownInterval" />.
		/// </summary>
		/// <param name="start">Starting offset of this interval.</param>
		/// <param name="end">Ending offset of this interval.</param>
		/// <param name="town">Welsh town.</param>
		/// <param name="type">Welsh town type.</param>
		public TownInterval(int start, int end, string town, string type) : base(start, end)
		{
			// Both values are stored as passed, including null.
			this.Town = town;
			this.Type = type;
		}

		/// <summary>
		/// Returns a string containing the place name.
		/// </summary>
		/// <returns>Place name.</returns>
		public override string ToString()
		{
			// Only the town name is returned, not the type or the offsets, so two intervals naming
			// the same town display alike; a null Town gives null.
			return this.Town;
		}
	}
}
