/*
 * Groups an integer array into runs of consecutive values for compact display. The constructor
 * scans once, extending the current run while each value is one more than the last and starting a
 * new run otherwise; ToString joins the runs with commas, so {3,4,5,9} prints as "3 To 5,9".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
namespace SydaVan.Core.PAF.Import
{
	public class IDList
	{
		internal class IdRange
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			int start;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			int end;

			public int Start
			{
				get
				{
					return start;
				}
				set
				{
					start = value;
				}
			}

			public int End
			{
				get
				{
					return end;
				}
				set
				{
					end = value;
				}
			}
			public IdRange(int start, int end)
			{
				Start = start;
				End = end;
			}
			/// <summary>
			/// A one-value run keeps End at -1, which ToString prints as the bare Start.
			/// </summary>
			public IdRange(int start)
			{
				Start = start;
				End = -1;
			}

			public override string ToString()
			{
				if (End == -1)
					return Start.ToString();
				else
					return string.Format("{0} To {1}", Start, End);
			}
		}

		int[] ids;
		List<IdRange> ranges;

		public IDList(int[] values)
		{
			ids = values;
			ranges = new List<IdRange>();
			int index = 0;
			int value;
			int expected;
			IdRange current = default;
			// Assume the values are sorted
			int previous = int.MinValue;
			while (index < ids.Length)
			{
				value = ids[index];
				if (current == null)
				{

					current = new IdRange(value);
				}
				else
				{
					// Only a step of exactly +1 extends a run, so repeated or descending values
					// start new runs.
					expected = previous + 1;
					var isBreak = value != expected;
					if (isBreak)
					{
						ranges.Add(current);
						current = new IdRange(value);
					}
					else
					{
						current.End = value;
					}
				}
				previous = value;
				index++;
			}
			// Adds the last open run; an empty array leaves no runs and an empty string.
			if (current != null)
				ranges.Add(current);
		}

		public override string ToString()
		{
			var Result = new StringBuilder();
			foreach (var s in ranges)
			{
				Result.Append(s);
				Result.Append(',');
			}
			return Result.ToString().Trim(',');
		}
	}
}
