using System;
using System.Collections.Generic;

namespace SydaVan.Core.Indexes.Sets {
    [Serializable]
    public class Interval {
        /// <summary>
        /// Start and End both stay 0, so this is the single point 0.
        /// </summary>
        public Interval() {

        }
        /// <summary>
        /// This is a range of exactly one position.
        /// </summary>
        public Interval(int start) {
            this.Start = start;
            this.End = start;
        }
        /// <summary>
        /// Creates a new Interval that starts and ends with the specified indexes.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <exception cref="InvalidOperationException">An Interval cannot end before it starts.</exception>
        public Interval (int start, int end) {
            // Equal start and end is allowed and means a single position.
            if (start > end) {
                throw new InvalidOperationException("An Interval cannot end before it starts.");
            }
            this.Start = start;
            this.End = end;
        }
        /// <summary>
        /// The start of this Interval.
        /// </summary>
        public int Start { get; protected set; }
        /// <summary>
        /// The end of this Interval.
        /// </summary>
        public int End { get; protected set; }
        /// <summary>
        /// Returns the total size of the interval.
        /// </summary>
        public int Count 
        {
            get 
            {
                // Both ends are inclusive, so [3,7] has 5 points and a single-point range has a
                // Count of 1.
                int count = 
                    (this.End - this.Start) 
                    + 1;
                return count;
            }
        }
        /// <summary>
        /// Creates a new Interval representing the common points of this Interval and the parameter Interval.
        /// </summary>
        public Interval Intersection (Interval other) {
            Interval result;
            int start = 0;
            if (this.Start > other.Start) {
                start = this.Start;
            } else {
                start = other.Start;
            }
            if (this.End < other.End) {
                result = new Interval(start, this.End);
            } else {
                result = new Interval(start, other.End);
            }
            return result;
        }
        /// <summary>
        /// Creates a new Interval representing the combination of this Interval and the parameter Interval.
        /// </summary>
        public Interval Union (Interval r) {
            Interval result;
            int start = 0;
            if (this.Start < r.Start) {
                start = this.Start;
            } else {
                start = r.Start;
            }
            
            if (this.End > r.End) {
                result = new Interval (start, this.End);
            } else {
                result = new Interval(start, r.End);
            }

            return result;
        }
        /// <summary>
        /// <para>Determines if this Interval shares any common points with the parameter Interval.</para>
        /// <para>A point is considered common if the argument Interval contains that same point.</para>
        /// </summary>
        public bool Overlaps (Interval b) {
            bool result;
            if (this.Start <= b.End) {
                result = (this.End >= b.Start);
            } else {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// <para>Determines if this Interval wholely contains the other Interval.</para>
        /// <para>If this and b are equal, return value is true.</para>
        /// </summary>
        public bool ContainsWholey (Interval b) {
            bool result;
            if (this.Start <= b.Start) {
                result = (this.End >= b.End);
            } else {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// <para>Results in zero or more Intervals that represent the points that exist in this Interval except for the points that overlap with b.</para>
        /// </summary>
        /// <returns>
        ///     An array of zero to two intervals.
        /// </returns>
        public Interval[] Difference (Interval b)
        {
            Interval[] result;
            Interval a = this;
            if (a.Start == b.Start
             && a.End == b.End) {
                // Nothing remains, so the result is null, not an empty array.
                result = null;
            } else {
                if (b.ContainsWholey(a)) {
                    // b covers all of a, so the result is again null.
                    result = null;
                } else if (a.ContainsWholey(b)) {
                    if(a.Start == b.Start) {
                        result = new Interval[] {
                            new Interval(b.End + 1, a.End)
                        };
                    } else if (a.End == b.End) {
                        result = new Interval[] {
                            new Interval(a.Start, b.Start - 1)
                        };
                    } else {
                        // b sits strictly inside a, so a is split in two. For example, [1,10]
                        // minus [4,6] gives [1,3] and [7,10].
                        Interval[] pieces = new Interval[2];
                        pieces[0] = new Interval(a.Start, b.Start - 1);
                        pieces[1] = new Interval(b.End + 1, a.End);
                        result = pieces;
                    }
                } else {
                    if (this.Overlaps(b)) {
                        // Here b covers a's left end, so only the part after b.End remains. For
                        // example, [5,9] minus [3,6] leaves [7,9].
                        if (a.Start >= b.Start) {
                            result = new Interval[] {
                                new Interval(b.End + 1, a.End)
                            };
                        } else {
                            result = new Interval[] {
                                new Interval(a.Start, b.Start - 1)
                            };
                        }
                    } else {
                        // With no overlap, the array holds this same instance rather than a new
                        // Interval.
                        result = new Interval[] {
                            a
                        };
                    }
                }
            }
            return result;
        }

        public override string ToString()
        {
            string result = 
                String.Format(
                    "Interval: {0} - {1}", 
                    this.Start, 
                    this.End
                );
            return result;
        }

        /// <summary>
        /// Positions are produced lazily in ascending order, from Start through End inclusive.
        /// </summary>
        public IEnumerable<int> GetPoints () {
            for (int n = this.Start; n <= this.End; n++) {
                yield return n;
            }
        }
    }
}
