/*
 * Models a closed range of integers from Start to End, both ends included, with set operations
 * between two ranges. Intersection takes the later start and earlier end, Union the earlier start
 * and later end, and Difference uses ContainsWholey and Overlaps to cut one range around another.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SydaVan.Core.Indexes.Sets {
	[Serializable]
	public class Interval {

		public Interval() {
		}

		/// <summary>
		/// A single point: Start and End are equal, so Count is 1.
		/// </summary>
		public Interval(int start) {
			Start = start;
			End = start;
		}

		public Interval(int start, int end) {
			if (Start > End)
			{
				throw new Exception(PayloadLoader.GetString(51663));
			}
			Start = start;
			End = end;
		}

		public int Start { get; protected set; }

		public int End { get; protected set; }

		/// <summary>
		/// Both ends count, so 3..5 gives 5 - 3 + 1 = 3.
		/// </summary>
		public int Count {
			get {
				return End - Start + 1;
			}
		}

		/// <summary>
		/// For example, 2..8 with 5..10 takes start 5 and end 8, giving 5..8.
		/// </summary>
		public Interval Intersection(Interval other) {
			int start = Start;
			var overlaps = start.CompareTo(other.Start) > 0;
			start = overlaps ? Start : other.Start;
			int end = End;
			if (end.CompareTo(other.End) < 0)
			{
				return new Interval(start, End);
			}
			return new Interval(start, other.End);
		}

		public Interval Union(Interval r) {
			int start = Start;
			var overlaps = start.CompareTo(r.Start) < 0;
			start = overlaps ? Start : r.Start;
			int end = End;
			if (end.CompareTo(r.End) > 0)
			{
				return new Interval(start, End);
			}
			return new Interval(start, r.End);
		}

		/// <summary>
		/// True unless one range lies wholly past the other; shared end points count, so 1..4 and
		/// 4..6 overlap.
		/// </summary>
		public bool Overlaps(Interval b) {
			int start = Start;
			if (start.CompareTo(b.End) > 0)
			{
				return false;
			}
			int end = End;
			return end.CompareTo(b.Start) >= 0;
		}

		public bool ContainsWholey(Interval b) {
			int start = Start;
			if (start.CompareTo(b.Start) > 0)
			{
				return false;
			}
			int end = End;
			return end.CompareTo(b.End) >= 0;
		}

		/// <summary>
		/// Returns null when nothing remains (equal ranges, or b covers this one), and the whole
		/// range when they don't overlap. For example, 1..10 minus 4..6 gives 1..3 and 7..10, while
		/// 1..10 minus 1..6 gives 7..10.
		/// </summary>
		public Interval[] Difference(Interval b) {
			var a = this;
			if (a.Start == b.Start && a.End == b.End)
			{
				return null;
			}
			if (a.ContainsWholey(b))
			{
				if (a.Start == b.Start)
				{
					return new Interval[] { new Interval(b.End + 1, a.End) };
				}
				if (a.End == b.End)
				{
					return new Interval[] { new Interval(a.Start, b.Start - 1) };
				}
				var difference = new Interval[2];
				difference[0] = new Interval(a.Start, b.Start - 1);
				difference[1] = new Interval(b.End + 1, a.End);
				return difference;
			}
			if (b.ContainsWholey(a))
			{
				return null;
			}
			if (!a.Overlaps(b))
			{
				return new Interval[] { a };
			}
			if (a.Start >= b.Start)
			{
				return new Interval[] { new Interval(b.End + 1, a.End) };
			}
			return new Interval[] { new Interval(a.Start, b.Start - 1) };
		}

		public override string ToString() {
			var a = string.Format(PayloadLoader.GetString(51602), Start, End);
			return a;
		}

		/// <summary>
		/// Yields each integer from Start to End lazily, so the points are only made as the caller
		/// enumerates.
		/// </summary>
		public IEnumerable<int> GetPoints() {
			for (var point = Start; point <= End; point++)
			{
				yield return point;
			}
		}
	}
}
