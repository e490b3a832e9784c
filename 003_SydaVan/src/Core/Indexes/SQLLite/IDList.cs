/*
 * Groups an int array into runs of consecutive ascending values and prints them comma-separated, a
 * multi-value run as start:end and a lone value alone. The constructor builds every run once, and
 * ToString only reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SydaVan.Core.Indexes.SQLLite
{
    public class IDList
    {
        public IDList(int[] values)
        {
            this.values = values;
            runs = new List<IdRange>();
            IdRange runObject = null;
            // Seeded so the first value normally differs from last + 1 and opens a run.
            int last = int.MinValue;
            for (int i = 0; i < values.Length; ++i)
            {
                int value = values[i];
                // For {3,4,5,9}: 3 opens a run, 4 and 5 set its End, and 9 stores 3:5 and opens a
                // new run at 9.
                if (value != last + 1)
                {
                    if (runObject != null)
                        runs.Add(runObject);
                    runObject = new IdRange(value);
                }
                else if (runObject != null)
                    runObject.End = value;
                last = value;
            }
            // The loop stores a run only when a new one starts, so the open run is added here; an
            // empty array leaves runs empty, and ToString then returns an empty string.
            if (runObject != null)
                runs.Add(runObject);
        }
        int[] values;
        List<IdRange> runs;
        internal class IdRange
        {
            public int Start { set; get; }
            public int End { set; get; }
            public IdRange(int start)
            {
                Start = start;
                // An End of -1 marks a run holding one value, which ToString prints as Start
                // alone.
                End = -1;
            }
            public IdRange(int start, int end)
            {
                Start = start;
                End = end;
            }
            public override string ToString()
            {
                string s = (this.End == -1)
                    ? this.Start.ToString()
                    : "" + this.Start + ":" + this.End;
                return s;
            }
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (IdRange r in runs)
            {
                sb.Append(r);
                sb.Append(',');
            }
            string s = sb.ToString().TrimEnd(',');
            return s;
        }
    }
}
