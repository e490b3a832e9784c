/*
 * Carries a town name and type over an Interval range, serialized by protobuf-net with the bounds
 * forwarded to the base class as fields 1 and 2.
 */
using System;
using SydaVan.Core.Indexes.Sets;
using ProtoBuf;

namespace SydaVan.Core.PAF.Resources
{
	[ProtoContract]
	public class TownInterval : Interval
	{
		[ProtoMember(1)]
		public int Start
		{
			get
			{
				return base.Start;
			}
			set
			{
				base.Start = value;
			}
		}

		[ProtoMember(2)]
		public int End
		{
			get
			{
				return base.End;
			}
			set
			{
				base.End = value;
			}
		}

		[ProtoMember(3)]
		public string Town { get; set; }

		[ProtoMember(4)]
		public string Type { get; set; }

		public TownInterval()
		{
		}

		public TownInterval(int start, int end, string town, string type)
			: base(start, end)
		{
			this.Town = town;
			this.Type = type;
		}

		#region Overriden Methods

		/// <summary>
		/// Start 10, End 20, town "X" and type "Y" give "10 - 20 : X (Y)". A null town or type
		/// shows as empty text, because string concatenation treats null as empty.
		/// </summary>
		public override string ToString()
		{
			return this.Start.ToString() + " - " + this.End.ToString() + " : " + this.Town + " (" + this.Type + ")";
		}

		#endregion
	}
}
