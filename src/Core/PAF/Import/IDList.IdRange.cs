/*
 * Holds one run of consecutive IDs for IDList as a start and an end, where an end of -1 marks a
 * run holding a single ID, and renders it as text.
 */
using System.Diagnostics;

namespace SydaVan.Core.PAF.Import
{
    public partial class IDList
    {
        internal class IdRange
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private int start;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private int end;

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

            public IdRange(int a, int b)
            {
                Start = a;
                End = b;
            }

            /// <summary>
            /// Single-ID form: End is set to -1 so ToString prints only Start. IDList's constructor
            /// sets End later if the next consecutive ID arrives.
            /// </summary>
            public IdRange(int a)
            {
                Start = a;
                End = -1;
            }

            public override string ToString()
            {
                if (End == -1)
                {
                    return Start.ToString();
                }
                // The bounds are joined by the text from StringTable entry 5620, so Start 3 and
                // End 7 print as 3, that text, then 7.
                return Start.ToString() + StringTable.Lookup(5620) + End.ToString();
            }
        }
    }
}
