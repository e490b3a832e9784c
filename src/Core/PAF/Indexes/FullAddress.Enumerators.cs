/*
 * Produces lazily evaluated string sequences from a FullAddress. Each nested class is both the
 * sequence and its own cursor, so one object can be handed out as an IEnumerable and then walked
 * with MoveNext and Current. PostTownLocAliasHolder yields the text of each entry in the owner's
 * Alias.PostTownLOCAlias list, and PartsEnumerator does the same for Alias.PostTownPNRREQAlias;
 * both yield nothing when Alias is null. An integer state field drives each MoveNext call.
 * GetEnumerator reuses the instance only once, on the thread that created it, and otherwise
 * returns a fresh instance bound to the same owner.
 */
namespace SydaVan.Core.PAF.Indexes
{
    using SydaVan.Core.Indexes.Compression;
    using SydaVan.Core.PAF.Score;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;

    public partial class FullAddress : IAddressScorable, IFullAddress
    {
        internal sealed partial class LinesEnumerator : IEnumerable<string>, IEnumerable, IEnumerator<string>, IDisposable, IEnumerator
        {
            [DebuggerHidden]
            IEnumerator<string> IEnumerable<string>.GetEnumerator()
            {
                LinesEnumerator enumerator;
                // Only a State of -2 on the creating thread lets this object become the cursor,
                // and moving it to 0 means a second call fails the test. Any later call, or a call
                // from another thread, gets a new instance started at 0 that shares Address, so
                // two walks never share a position.
                if (this.State == -2 && this.InitialThreadId == Environment.CurrentManagedThreadId)
                {
                    this.State = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = new LinesEnumerator(0);
                    enumerator.Address = this.Address;
                }
                return enumerator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                // The non-generic form delegates to the generic one, so both paths follow the same
                // reuse rule.
                return ((IEnumerable<string>)this).GetEnumerator();
            }
        }

        internal sealed class PostTownLocAliasHolder : IEnumerable<string>, IEnumerable, IEnumerator<string>, IDisposable, IEnumerator
        {
            /// <summary>
            /// MoveNext uses these states: 0 is not started, -3 is stepping with the list
            /// enumerator open, 1 is suspended after yielding an item, and -1 is finished or
            /// disposed. GetEnumerator alone checks for -2.
            /// </summary>
            private int state;
            private string current;
            /// <summary>
            /// Holds the managed thread id of the thread that constructed this instance;
            /// GetEnumerator compares it before reusing the instance.
            /// </summary>
            private int cachedVersion;

            /// <summary>
            /// Must be set before the first MoveNext, which reads owner.Alias directly.
            /// </summary>
            public FullAddress owner;
            /// <summary>
            /// Kept as a field so the list position survives between MoveNext calls.
            /// </summary>
            private List<lstring>.Enumerator segments;
            private lstring segment;

            [DebuggerHidden]
            public PostTownLocAliasHolder(int A_0)
            {
                this.state = A_0;
                this.cachedVersion = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                int num = this.state;
                // Only states -3 and 1 have an open list enumerator, so disposing in state 0 or -1
                // does nothing.
                if (num == -3 || num == 1)
                {
                    this.ReleaseResources();
                }
            }

            bool IEnumerator.MoveNext()
            {
                try
                {
                    switch (this.state)
                    {
                        // Example with two entries: the first call goes 0, -1, -3 and yields entry
                        // one, leaving state 1. The second call goes 1, -3 and yields entry two.
                        // The third call finds the list exhausted and ends at -1. Any call after
                        // that returns false through the default branch.
                        case 0:
                            this.state = -1;
                            // A null Alias gives an empty sequence, and the state is left at -1 so
                            // further calls also return false.
                            if (this.owner.Alias == null)
                            {
                                return false;
                            }
                            this.segments = this.owner.Alias.PostTownLOCAlias.GetEnumerator();
                            this.state = -3;
                            break;
                        case 1:
                            this.state = -3;
                            this.segment = null;
                            break;
                        default:
                            return false;
                    }

                    if (this.segments.MoveNext())
                    {
                        this.segment = this.segments.Current;
                        // A null entry yields a null string rather than being skipped.
                        this.current = this.segment?.ToString();
                        this.state = 1;
                        return true;
                    }

                    // On exhaustion the state drops to -1. The enumerator is then reset to its
                    // default value so it no longer refers to the owner's list.
                    this.ReleaseResources();
                    this.segments = default(List<lstring>.Enumerator);
                    return false;
                }
                catch
                {
                    ((IDisposable)this).Dispose();
                    // If stepping throws, Dispose runs first so the state ends at -1 with the
                    // enumerator released, and the exception then reaches the caller unchanged.
                    throw;
                }
            }

            private void ReleaseResources()
            {
                this.state = -1;
                this.segments.Dispose();
            }

            string IEnumerator<string>.Current
            {
                [DebuggerHidden]
                get
                {
                    // Returns null before the first successful MoveNext. After the end it still
                    // returns the last yielded value, because nothing clears this field.
                    return this.current;
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                // Restarting is not possible on this object; a new pass needs a fresh
                // GetEnumerator call.
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            IEnumerator<string> IEnumerable<string>.GetEnumerator()
            {
                PostTownLocAliasHolder enumerator;
                // Uses the same single-reuse rule as LinesEnumerator, keyed on state -2 and the
                // stored thread id.
                if (this.state == -2 && this.cachedVersion == Environment.CurrentManagedThreadId)
                {
                    this.state = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = new PostTownLocAliasHolder(0);
                    enumerator.owner = this.owner;
                }
                return enumerator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<string>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Runs the same state machine as PostTownLocAliasHolder, with states, disposal and reuse
        /// handled identically, but walks a different alias list.
        /// </summary>
        internal sealed class PartsEnumerator : IEnumerable<string>, IEnumerable, IEnumerator<string>, IDisposable, IEnumerator
        {
            private int state;
            private string current;
            private int cachedVersion;

            public FullAddress owner;
            private List<lstring>.Enumerator segments;
            private lstring segment;

            [DebuggerHidden]
            public PartsEnumerator(int A_0)
            {
                this.state = A_0;
                this.cachedVersion = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                int num = this.state;
                if (num == -3 || num == 1)
                {
                    this.ReleaseResources();
                }
            }

            bool IEnumerator.MoveNext()
            {
                try
                {
                    switch (this.state)
                    {
                        case 0:
                            this.state = -1;
                            if (this.owner.Alias == null)
                            {
                                return false;
                            }
                            // Here the walk reads PostTownPNRREQAlias; the rest of MoveNext
                            // matches PostTownLocAliasHolder.
                            this.segments = this.owner.Alias.PostTownPNRREQAlias.GetEnumerator();
                            this.state = -3;
                            break;
                        case 1:
                            this.state = -3;
                            this.segment = null;
                            break;
                        default:
                            return false;
                    }

                    if (this.segments.MoveNext())
                    {
                        this.segment = this.segments.Current;
                        // As in PostTownLocAliasHolder, a null entry produces a null item.
                        this.current = this.segment?.ToString();
                        this.state = 1;
                        return true;
                    }

                    this.ReleaseResources();
                    this.segments = default(List<lstring>.Enumerator);
                    return false;
                }
                catch
                {
                    ((IDisposable)this).Dispose();
                    // The exception reaches the caller only after Dispose has set the state to -1.
                    throw;
                }
            }

            private void ReleaseResources()
            {
                this.state = -1;
                this.segments.Dispose();
            }

            string IEnumerator<string>.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                // Like the other holder, this type does not support Reset.
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            IEnumerator<string> IEnumerable<string>.GetEnumerator()
            {
                PartsEnumerator enumerator;
                if (this.state == -2 && this.cachedVersion == Environment.CurrentManagedThreadId)
                {
                    this.state = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = new PartsEnumerator(0);
                    enumerator.owner = this.owner;
                }
                return enumerator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<string>)this).GetEnumerator();
            }
        }
    }
}
