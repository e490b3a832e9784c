/*
 * Tags an Interval range with a thoroughfare and its descriptor. protobuf-net serializes the
 * bounds through the forwarding Start and End properties as fields 1 and 2, and the two strings as
 * fields 3 and 4.
 */
using SydaVan.Core.Indexes.Sets;
using ProtoBuf;

namespace SydaVan.Core.PAF.Resources
{
	[ProtoContract]
	public class TfareInterval : Interval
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
		public string Throughfare { get; set; }

		[ProtoMember(4)]
		public string ThroughfareDescriptor { get; set; }

		public TfareInterval()
		{
		}

		/// <summary>
		/// The bounds go to the Interval constructor, and both strings are stored as given.
		/// </summary>
		public TfareInterval(int start, int end, string tfare, string tfareDesc)
			: base(start, end)
		{
			this.Throughfare = tfare;
			this.ThroughfareDescriptor = tfareDesc;
		}
	}
}
