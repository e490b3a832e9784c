using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.Text;

using System.Linq;

using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.Debugging
{
    public class NanoStopwatch : Stopwatch
    {
        

        /// <summary>
        /// Gets the elapsed value represented in nanoseconds.
        /// </summary>
        public long EllapsedNanoSeconds
        {
            get
            {
                // Precision is limited to whole multiples of NanoSecondsPerTick.
                return ElapsedTicks * NanoSecondsPerTick;
            }
        }

        /// <summary>
        /// Gets the elapsed value represented in microseconds.
        /// </summary>
        public long EllapsedMicroSeconds
        {
            get
            {
                return (ElapsedTicks * NanoSecondsPerTick) / 1000;
            }
        }

        /// <summary>
        /// Integer division, so any remainder is dropped. A Frequency of 10,000,000 gives 100 ns
        /// per tick, and 3,000,000 gives 333.
        /// </summary>
        public long NanoSecondsPerTick = (1000 * 1000 * 1000) / Stopwatch.Frequency;

        private List<Pair<string, long>> laps;

        private object syncRoot = new object();

        public NanoStopwatch()
            : base()
        {
            laps = new List<Pair<string, long>>();
        }

        /// <summary>
        /// Records a comment (a.k.a. lap, hence the "lap()" method name) for this time stamp.
        /// </summary>
        /// <param name="comment"></param>
        public void Lap(string comment)
        {
            // The lock keeps concurrent Lap calls from corrupting the list.
            lock (syncRoot)
            {
                // Laps can only be taken while the watch runs. A stopped watch would stamp a
                // frozen time.
                if (!IsRunning)
                    throw new Exception("Stopwatch isn't running for laps!");

                // Stores cumulative ticks since the watch started, not the time since the previous
                // lap.
                laps.Add(new Pair<string, long>(comment, ElapsedTicks));
            }
        }
        /// <summary>
        /// Resets the stopwatch (and records).
        /// </summary>
        public void Reset()
        {
            // Laps are cleared together with the elapsed time, so a report never mixes laps from
            // an earlier run.
            laps.Clear();
            base.Reset();
        }
        /// <summary>
        /// Writes to the standard debug output.
        /// </summary>
        public void OutputDebugInfo()
        {
            Debug.WriteLine(this.GetDebugInfo());
        }
        /// <summary>
        /// Returns a string containing debug info about the stopwatch, complete with lap times.
        /// </summary>
        /// <returns></returns>
        public string GetDebugInfo()
        {
            // Reports with a record count of one.
            return this.GetDebugInfo(1);
        }
        /// <summary>
        /// Returns a string containing debug info about the stopwatch, complete with lap times.
        /// Assumes recs number of items were processed, and hence give a estimate for the
        /// number of records processed per hour.
        /// </summary>
        /// <param name="recs"></param>
        /// <returns></returns>
        public string GetDebugInfo(int recs)
        {
            StringBuilder sb;

            sb = new StringBuilder(); //since laps is a list with undefined size, we use a stringbuilder to avoid reallocations

            long t, t2;

            sb.Append("Elapsed Nanoseconds: ");
            t = EllapsedNanoSeconds;
            sb.Append(t.ToString("N0"));
            sb.Append("\r\n");

            sb.Append("Elapsed Ticks: ");

            t = ElapsedTicks;
            sb.Append(t.ToString("N0"));
            sb.Append("\r\n");

            sb.Append("Freq: ");

            t = Frequency;
            sb.Append(t.ToString("N0"));
            sb.Append("\r\n");

            int perHour = (int)(recs / ((double)ElapsedTicks / Frequency) * 60 * 60);
            sb.Append("x Per hour: ");
            sb.Append(perHour.ToString("N0"));
            sb.Append("\r\n");

            //just to get drifters away
            long l = 0;

            // l holds the previous lap's percent, starting at 0, so the first lap prints its own
            // percent.
            foreach (Pair<string, long> s in laps)
            {
                // Percent of the total elapsed at report time that had passed when this lap was
                // recorded, truncated to a whole number. Subtracting the previous lap's percent
                // prints the share since that lap; laps at 25% and 60% print 25 and 35.
                t2 = (int)(((double)s.Second / (double)ElapsedTicks) * 100);
                sb.Append(t2 - l);
                sb.Append("/100: ");
                sb.Append(s.First);
                sb.Append(" (tot. ");
                sb.Append(s.Second.ToString("N0"));
                sb.Append(" ticks)\r\n");
                l = t2;
            }


            sb.Append("HighRes: ");
            bool b = Stopwatch.IsHighResolution;
            sb.Append(b);
            sb.Append("\r\n");

            return sb.ToString();
        }
    }
}
