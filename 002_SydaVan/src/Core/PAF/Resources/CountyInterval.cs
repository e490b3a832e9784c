/*
 * Labels an Interval range with a county name and type, and marks it as a protobuf-net contract so
 * the bounds and both strings round-trip as fields 1 to 4.
 */
using System;
using SydaVan.Core.Indexes.Sets;
using ProtoBuf;

namespace SydaVan.Core.PAF.Resources
{
	[ProtoContract]
	public class CountyInterval : Interval
	{
		/// <summary>
		/// Forwards to the base bound so protobuf-net can read and write it as field 1; End does
		/// the same as field 2.
		/// </summary>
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
		public string County { get; set; }

		[ProtoMember(4)]
		public string Type { get; set; }

		/// <summary>
		/// Gives protobuf-net an instance to create before it assigns the members.
		/// </summary>
		public CountyInterval()
		{
		}

		public CountyInterval(int start, int end, string county, string type)
			: base(start, end)
		{
			this.County = county;
			this.Type = type;
		}
	}
}
