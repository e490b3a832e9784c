#nullable disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace SydaVan.Core.Indexes.Sets
{
    public partial class IntervalTreeSets : ICollection<Interval>, ICollection, ISerializable, IStructuredSet
    {
        internal sealed partial class IntervalValueEnumerator : IEnumerable<int>, IEnumerable, IEnumerator<int>, IDisposable, IEnumerator
        {
            private int startValue;
            private int current;
            private int sequenceId;
            public IntervalTreeSets Owner;
            private IEnumerator<Interval> intervalEnumerator;
            private Interval currentInterval;
            private IEnumerator<int> idEnumerator;
            private int currentId;

            [DebuggerHidden]
            public IntervalValueEnumerator(int state)
            {
                startValue = state;
                // Records the thread that created this object.
                sequenceId = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                var num = startValue;


                // Only these states hold open enumerators. States -4 and 1 also hold the id
                // enumerator; -3 holds only the interval enumerator.
                if (num == -4 || num == -3 || num == 1)
                {


                    // The id enumerator is released before the interval enumerator. The finally
                    // ensures the interval enumerator is still released if that throws.
                    try
                    {
                        if (num == -4 || num == 1)
                        {
                            try
                            {
                            }
                            finally
                            {
                                DisposeIdEnumerator();
                            }
                        }
                    }
                    finally
                    {
                        DisposeIntervalEnumerator();
                    }
                }
            }
        }
    }
}
