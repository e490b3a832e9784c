/*
 * Holds a protobuf-serializable pair of town and type strings, plus static helpers that remove a
 * matching entry from a field using lists filled from StringTable. Each Drop method scans its list
 * in order and acts only on the first entry that matches, so list order decides which entry wins
 * when several could match. The sub-building and building helpers each cache a minimum value in
 * static state. The static constructor sets that value to int.MaxValue until the first call
 * computes it.
 */
using System;
using System.Diagnostics;
using ProtoBuf;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.PAF.Resources
{
	[ProtoContract]
	public class TownItem
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string town;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string type;

		/// <summary>
		/// Tags 1 and 2 identify these values in serialized data, so changing them breaks reading
		/// data that was already written.
		/// </summary>
		[ProtoMember(1)]
		public string Town
		{
			get
			{
				return this.town;
			}

			set
			{
				this.town = value;
			}
		}

		[ProtoMember(2)]
		public string Type
		{
			get
			{
				return this.type;
			}

			set
			{
				this.type = value;
			}
		}

		/// <summary>
		/// protobuf-net uses this parameterless constructor to create an instance while
		/// deserializing.
		/// </summary>
		public TownItem()
		{
		}

		public TownItem(string town, string type)
		{
			Holder278.yau(this, town);
			Holder279.yaw(this, type);
		}

		public override string ToString()
		{
			return Holder280.yay(this);
		}
	}

	public static class FieldSubs
	{
		private static string[] subBuildingStarts;

		internal static char[] separators;

		private static int minSubBuildingStartLength;

		private static int minBuildingStartLength;

		private static string[] buildingStarts;

		private static string[] orgStarts;

		public static Set HypensSet;

		public static Set AppostSet;

		public static string DropSubBuildingStarts(string field)
		{
			// The int.MaxValue sentinel means the minimum StringLength.qoq value over
			// subBuildingStarts is not yet known; the first call computes it and every later call
			// reuses it.
			if (minSubBuildingStartLength == int.MaxValue)
			{
				string[] array = subBuildingStarts;
				for (int i = 0; i < array.Length; i++)
				{
					string text = array[i];
					if (StringLength.qoq(text) < minSubBuildingStartLength)
					{
						minSubBuildingStartLength = StringLength.qoq(text);
					}
				}
			}
			// Null input, or input whose qoq value is not above that minimum, is returned
			// unchanged without scanning the list.
			if (field == null || !(StringLength.qoq(field) > minSubBuildingStartLength))
			{
				return field;
			}
			string[] starts = subBuildingStarts;
			for (int j = 0; j < starts.Length; j++)
			{
				string match = starts[j];
				if (SingletonHolder297.wjz(field, match, StringComparison.CurrentCultureIgnoreCase))
				{
					// Only the first matching entry is applied; the break stops a later entry from
					// acting on the already changed field.
					field = TextSlicer.txz(field, 0, StringLength.qoq(match));
					break;
				}
			}
			return field;
		}

		public static string DropBuildingStarts(string field)
		{
			// Same lazy minimum as in DropSubBuildingStarts, but computed over buildingStarts and
			// cached in its own field.
			if (minBuildingStartLength == int.MaxValue)
			{
				string[] array = buildingStarts;
				for (int i = 0; i < array.Length; i++)
				{
					string text = array[i];
					if (StringLength.qoq(text) < minBuildingStartLength)
					{
						minBuildingStartLength = StringLength.qoq(text);
					}
				}
			}
			if (field == null || !(StringLength.qoq(field) > minBuildingStartLength))
			{
				return field;
			}
			string[] starts = buildingStarts;
			for (int j = 0; j < starts.Length; j++)
			{
				string match = starts[j];
				if (SingletonHolder297.wjz(field, match, StringComparison.CurrentCultureIgnoreCase))
				{
					field = TextSlicer.txz(field, 0, StringLength.qoq(match));
					break;
				}
			}
			return field;
		}

		public static string DropOrgsStarts(string field)
		{
			// Unlike the two methods above, input for which StringChecks.qno holds yields an empty
			// string, not the input itself.
			if (StringChecks.qno(field))
			{
				return "";
			}
			string[] array = orgStarts;
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				if (SingletonHolder297.wjz(field, text, StringComparison.CurrentCultureIgnoreCase))
				{
					field = TextSlicer.txz(field, 0, StringLength.qoq(text));
					break;
				}
				// Each entry is tried with wjz before yba, and the first entry that passes either
				// test ends the scan.
				if (Holder281.yba(field, text, StringComparison.CurrentCultureIgnoreCase))
				{
					field = amz.stx(field, StringLength.qoq(field) - StringLength.qoq(text));
					break;
				}
			}
			return field;
		}

		static FieldSubs()
		{
			// Entries 17074 and 17348 also appear in buildingStarts, and 17348 also appears in
			// orgStarts, so those strings are handled by more than one Drop method.
			subBuildingStarts = new string[15]
			{
				StringTable.Lookup(17059),
				StringTable.Lookup(17074),
				StringTable.Lookup(16968),
				StringTable.Lookup(16988),
				StringTable.Lookup(16987),
				StringTable.Lookup(16995),
				StringTable.Lookup(17002),
				StringTable.Lookup(16908),
				StringTable.Lookup(16907),
				StringTable.Lookup(17348),
				StringTable.Lookup(17373),
				StringTable.Lookup(17404),
				StringTable.Lookup(17282),
				StringTable.Lookup(17304),
				StringTable.Lookup(17328)
			};
			separators = new char[1] { '/' };
			// int.MaxValue marks both minima as not yet computed, which the Drop methods check for
			// on each call.
			minSubBuildingStartLength = int.MaxValue;
			minBuildingStartLength = int.MaxValue;
			buildingStarts = new string[2]
			{
				StringTable.Lookup(17074),
				StringTable.Lookup(17348)
			};
			orgStarts = new string[7]
			{
				StringTable.Lookup(17348),
				StringTable.Lookup(17279),
				StringTable.Lookup(17180),
				StringTable.Lookup(17177),
				StringTable.Lookup(17190),
				StringTable.Lookup(17187),
				StringTable.Lookup(17199)
			};
			HypensSet = rv.rdw(StringTable.Lookup(17242));
			AppostSet = rv.rdw(StringTable.Lookup(17224));
		}
	}
}
