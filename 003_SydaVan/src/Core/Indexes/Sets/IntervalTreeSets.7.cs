/*
 * Lazily enumerates IntervalTreeSets content and holds small helper objects that each capture one
 * value. IntervalIndexEnumerable walks every interval of its Owner and, for each interval, every
 * int that IntervalKeySelector.GetKeys yields, flattening them into one int sequence.
 * IntervalEnumerator yields the Owner's intervals one at a time. Both keep their progress in an
 * integer state that MoveNext switches on, and GetEnumerator hands out the same instance only
 * once, on its creating thread. The remaining classes each hold an array or an interval and expose
 * one method that uses it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Threading;

namespace SydaVan.Core.Indexes.Sets
{
	public partial class IntervalTreeSets : ICollection<Interval>, IEnumerable<Interval>, IEnumerable, ICollection, ISerializable, IStructuredSet
	{
		internal sealed partial class IntervalIndexEnumerable : IEnumerable<int>, IEnumerable, IEnumerator<int>, IDisposable, IEnumerator
		{
			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int state = startValue;
				// State -3 means only the interval enumerator is open; -4 and 1 mean a key
				// enumerator is open inside it as well. Any other state has nothing to release.
				if (state == -4 || state == -3 || state == 1)
				{
					try
					{
						if (state == -4 || state == 1)
						{
							DisposeKeyEnumerator();
						}
					}
					finally
					{
						// This runs in finally, so the outer interval enumerator is released even
						// if disposing the key enumerator throws.
						DisposeIntervalEnumerator();
					}
				}
			}

			/// <summary>
			/// Trace with interval A having keys {3,5} and interval B having none. The first call
			/// moves from state 0 to -3, opens A's keys (state -4), and returns 3 with state 1. The
			/// second call resumes at -4 and returns 5. The third call finds A exhausted, disposes
			/// its keys, opens B's keys and finds them empty, then hits the end of the intervals
			/// and returns false with state -1.
			/// </summary>
			bool IEnumerator.MoveNext()
			{
				try
				{
					bool resuming;
					switch (startValue)
					{
					case 0:
						startValue = -1;
						intervalEnumerator = IntervalSourceFactory.GetEnumerator(TreeEnumerableProvider.GetIntervals(Owner));
						startValue = -3;
						resuming = false;
						break;
					case 1:
						startValue = -4;
						resuming = true;
						break;
					default:
						return false;
					}

					// When resuming is true, the loop skips fetching a new interval so that it
					// continues reading keys from the current one.
					while (resuming || intervalEnumerator.MoveNext())
					{
						if (!resuming)
						{
							currentInterval = intervalEnumerator.Current;
							keyEnumerator = EnumeratorFactory.GetEnumerator(IntervalKeySelector.GetKeys(currentInterval));
							startValue = -4;
						}
						resuming = false;

						if (keyEnumerator.MoveNext())
						{
							currentKey = keyEnumerator.Current;
							current = currentKey;
							startValue = 1;
							return true;
						}

						// This sets the state to -3 before moving to the next interval, so a
						// Dispose call in between releases only the outer enumerator.
						DisposeKeyEnumerator();
						keyEnumerator = null;
						currentInterval = null;
					}

					DisposeIntervalEnumerator();
					intervalEnumerator = null;
					return false;
				}
				catch
				{
					((IDisposable)this).Dispose();
					throw;
				}
			}

			/// <summary>
			/// Sets the state to -1, which makes later MoveNext calls return false and makes
			/// Dispose do nothing.
			/// </summary>
			private void DisposeIntervalEnumerator()
			{
				startValue = -1;
				if (intervalEnumerator != null)
				{
					intervalEnumerator.Dispose();
				}
			}

			private void DisposeKeyEnumerator()
			{
				startValue = -3;
				if (keyEnumerator != null)
				{
					keyEnumerator.Dispose();
				}
			}

			int IEnumerator<int>.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			IEnumerator<int> IEnumerable<int>.GetEnumerator()
			{
				IntervalIndexEnumerable enumerable;
				// Only an instance in state -2 whose seed equals the calling thread's id returns
				// itself. Any other call gets a fresh instance at state 0 that shares Owner, so
				// separate loops never share position.
				if (startValue == -2 && seed == Thread.CurrentThread.ManagedThreadId)
				{
					startValue = 0;
					enumerable = this;
				}
				else
				{
					enumerable = new IntervalIndexEnumerable(0);
					enumerable.Owner = Owner;
				}
				return enumerable;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<int>)this).GetEnumerator();
			}
		}

		internal sealed class IntervalEnumerator : IEnumerable<Interval>, IEnumerable, IEnumerator<Interval>, IDisposable, IEnumerator
		{
			private int state;

			private Interval current;

			/// <summary>
			/// Despite its name, this holds the id of the thread that created the instance;
			/// GetEnumerator compares it against the calling thread.
			/// </summary>
			private int version;

			public IntervalTreeSets Owner;

			private IEnumerator<Interval> intervalEnumerator;

			[DebuggerHidden]
			public IntervalEnumerator(int state)
			{
				this.state = state;
				version = Thread.CurrentThread.ManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
			}

			bool IEnumerator.MoveNext()
			{
				switch (state)
				{
				case 0:
					state = -1;
					intervalEnumerator = IntervalEnumeratorSource.GetEnumerator(Owner);
					break;
				// State 1 means an interval was already returned, so this call just advances the
				// same source enumerator.
				case 1:
					state = -1;
					break;
				default:
					return false;
				}

				if (intervalEnumerator.MoveNext())
				{
					current = intervalEnumerator.Current;
					state = 1;
					return true;
				}
				// The state stays -1 here, so every later call returns false.
				return false;
			}

			Interval IEnumerator<Interval>.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			IEnumerator<Interval> IEnumerable<Interval>.GetEnumerator()
			{
				IntervalEnumerator enumerator;
				if (state == -2 && version == Thread.CurrentThread.ManagedThreadId)
				{
					state = 0;
					enumerator = this;
				}
				else
				{
					enumerator = new IntervalEnumerator(0);
					enumerator.Owner = Owner;
				}
				return enumerator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<Interval>)this).GetEnumerator();
			}
		}

		/// <summary>
		/// Writes an interval into an untyped Array through SetValue, which throws if the array's
		/// element type cannot hold an Interval.
		/// </summary>
		internal sealed class ArrayElementSetter
		{
			public Array TargetArray;

			internal void SetArrayElement(int index, Interval item)
			{
				TargetArray.SetValue(item, index);
			}
		}

		internal sealed class CopyToIntervalArrayState
		{
			public Interval[] Intervals;

			internal void SetInterval(int index, Interval item)
			{
				Intervals[index] = item;
			}
		}

		/// <summary>
		/// Matches a node by reference identity with TargetInterval, not by equal bounds.
		/// </summary>
		private sealed class IntervalQuery
		{
			public Interval TargetInterval;

			internal bool MatchesTarget(IntervalNode node)
			{
				return ReferenceEquals(NodeInterval.GetInterval(node), TargetInterval);
			}
		}

		/// <summary>
		/// The three selectors all return the node's interval the same way.
		/// </summary>
		[Serializable]
		private sealed class IntervalProjections
		{
			public static readonly IntervalProjections Instance;

			public static Func<IntervalNode, Interval> CachedIntervalSelector;

			public static Func<IntervalNode, Interval> CachedIntervalSelector2;

			public static Func<IntervalNode, Interval> CachedIntervalSelector3;

			static IntervalProjections()
			{
				Instance = new IntervalProjections();
			}

			internal Interval NodeToInterval(IntervalNode node)
			{
				return NodeInterval.GetInterval(node);
			}

			internal Interval NodeToIntervalAlt(IntervalNode node)
			{
				return NodeInterval.GetInterval(node);
			}

			internal Interval NodeToIntervalOther(IntervalNode node)
			{
				return NodeInterval.GetInterval(node);
			}
		}

		/// <summary>
		/// Keeps a node when CompressedStringComparer.Overlaps reports that its interval overlaps
		/// ComparedInterval.
		/// </summary>
		private sealed class IntervalOverlapFilter
		{
			public Interval ComparedInterval;

			internal bool IsOverlapping(IntervalNode node)
			{
				return CompressedStringComparer.Overlaps(NodeInterval.GetInterval(node), ComparedInterval);
			}
		}
	}
}
