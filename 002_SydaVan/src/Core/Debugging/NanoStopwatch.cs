using System;
using System.Collections.Generic;
using System.Diagnostics;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.Debugging
{
    /// <summary>
    /// Equivalent of <see cref="Stopwatch"/>, using nanoseconds instead of ticks.
    /// </summary>
    public class NanoStopwatch : Stopwatch
    {
        /// <summary>
        /// Gets the ellapsed nano seconds.
        /// </summary>
        /// <value>The ellapsed nano seconds.</value>
        public long EllapsedNanoSeconds
        {
            get
            {
                // Integer conversion: NanoSecondsPerTick is truncated from 1000000000 / Frequency,
                // so when Frequency does not divide a billion the result is rounded down; with
                // Frequency 3,000,000 it is 333, not 333.33.
                return ElapsedTicks * NanoSecondsPerTick;
            }
        }
        /// <summary>
        /// Gets the ellapsed micro seconds.
        /// </summary>
        /// <value>The ellapsed micro seconds.</value>
        public long EllapsedMicroSeconds
        {
            get
            {
                // Truncates toward zero, so 1,999 ns reports as 1 us.
                return EllapsedNanoSeconds / 1000;
            }
        }

        private object Locker = new object();
        /// <summary>
        /// The nano seconds per tick
        /// </summary>
        public long NanoSecondsPerTick = 1000000000 / Frequency;
        /// <summary>
        /// Initializes a new instance of the <see cref="NanoStopwatch"/> class.
        /// </summary>
        public NanoStopwatch() : base()
        {
            LapMarks = new List<Pair<string, long>>();
        }
        List<Pair<string, long>> LapMarks;
        /// <summary>
        /// Laps the specified comment.
        /// </summary>
        /// <param name="comment">The comment.</param>
        /// <exception cref="System.Exception">Stopwatch has not been started</exception>
        public void Lap(string comment)
        {
            lock (Locker)
            {
                if (!IsRunning)
                {
                    throw new Exception("Stopwatch has not been started");
                }
                // Stores microseconds since start, not time since the previous lap; GetDebugInfo
                // derives per-lap shares from these totals.
                LapMarks.Add(new Pair<string, long>(comment, EllapsedMicroSeconds));
            }
        }
        /// <summary>
        /// Clears the lap marks and resets the stopwatch.
        /// </summary>
        public new void Reset()
        {
            // Lap marks are cleared first so a report built after Reset never lists laps from an
            // earlier run.
            LapMarks.Clear();
            base.Reset();
        }
        /// <summary>
        /// Outputs the debug information the debug stream.
        /// </summary>
        public void OutputDebugInfo()
        {
            Debug.WriteLine(GetDebugInfo());
        }
        /// <summary>
        /// Gets the debug information.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetDebugInfo()
        {
            return GetDebugInfo(1);
        }
        /// <summary>
        /// Gets the debug information.
        /// </summary>
        /// <param name="recs">The recs.</param>
        /// <returns>System.String.</returns>
        public string GetDebugInfo(int recs)
        {
            var sw = new System.Text.StringBuilder();
            int t, delta, lastdelta;
            sw.Append("Elapsed Nano Seconds: " + EllapsedNanoSeconds.ToString("N0") + "\r\n");
            sw.Append("Elapsed Micro Seconds: " + EllapsedMicroSeconds.ToString("N0") + "\r\n");
            sw.Append("Elapsed Milli Seconds: " + ElapsedMilliseconds.ToString("N0") + "\r\n");
            // Per-hour rate is 3,600,000 ms divided by elapsed ms, times recs; 500 ms with recs 2
            // gives 14,400. Under one millisecond the division is by zero and yields infinity
            // before the int cast.
            t = (int)(1000d / ElapsedMilliseconds * 60 * 60 * recs);
            sw.Append("Items: " + t.ToString("N0") + "/hr\r\n");
            lastdelta = 0;
            foreach (var mark in LapMarks)
            {
                // Cumulative percent of total elapsed time; subtracting the previous value below
                // gives each lap's own share, e.g. marks at 30% and 75% print 30% and 45%.
                delta = (int)((double)mark.Second / EllapsedMicroSeconds * 100);
                sw.Append(string.Concat(delta - lastdelta, "%, ", mark.First, ", Time: ", mark.Second.ToString("N0"), " us\r\n"));
                lastdelta = delta;
            }
            sw.Append("High Resolution: " + Stopwatch.IsHighResolution.ToString() + "\r\n");
            return sw.ToString();
        }
    }
}
