/*
 * Builds the alias data for one address from the shared PAF cache and walks its thoroughfare
 * aliases. AliasInfo's constructor reads PAFCache.Instance once: it looks up the post town's
 * locality entry, the alias formed from the town plus its Welsh flag, and the county and
 * thoroughfare intervals covering the address's place key. The county properties and ToString then
 * read those stored arrays. TfareNameEnumerator and LinesEnumerator iterate the ThroughfareAlias
 * array of an address's Alias, the first yielding each Throughfare and the second each
 * ThroughfareDescriptor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;

namespace SydaVan.Core.PAF.Indexes
{
	public partial class FullAddress : IAddressScorable, IFullAddress
	{
		public partial class AliasInfo
		{
			/// <summary>The post town's locality entry and that of its alias, as the PAF cache gave them.</summary>
			public string POTOWNLOC, POTOWNALIASLOC;

			/// <summary>
			/// Takes the County of the first county interval whose Type matches this string-table
			/// entry, or null when none matches.
			/// </summary>
			public string AdministrativeCounty
			{
				get
				{
					return this.CountyAlias
						.FirstOrDefault(a => a.Type == StringTable.Lookup(21444))?.County;
				}
			}

			/// <summary>
			/// Same search as AdministrativeCounty, matched against a different string-table entry.
			/// </summary>
			public string TraditionalCounty
			{
				get
				{
					return this.CountyAlias
						.FirstOrDefault(a => a.Type == StringTable.Lookup(21453))?.County;
				}
			}

			public AliasInfo(IAddressItem ai)
			{
				// With no cache loaded the constructor stops here, leaving every field null.
				if (PAFCache.Instance == null)
					return;

				string town = ai.PostTown;
				// WelshFlag needs at least one character; its first one is appended to the town,
				// so town "ABC" with flag "N" gives the key "ABCN".
				char suffix = ai.WelshFlag[0];
				string alias = town + suffix.ToString();

				// Contains is checked before Get so a missing key falls back to NOT_FOUND; both
				// lookups take the key wrapped in a one-element array.
				if (PAFCache.Instance.TownLOC.Contains(new int[] { ai.TownLOC }))
				{
					POTOWNLOC = PAFCache.Instance.TownLOC.Get(new int[] { ai.TownLOC });
				}
				else
				{
					POTOWNLOC = GeneralConstants.NOT_FOUND;
				}

				if (PAFCache.Instance.TownPNRREQ.Contains(new string[] { alias }))
				{
					POTOWNALIASLOC = PAFCache.Instance.TownPNRREQ.Get(new string[] { alias });
				}
				else
				{
					POTOWNALIASLOC = GeneralConstants.NOT_FOUND;
				}

				// Passing PlaceKey as both bounds asks for the intervals covering that single key.
				var countyintervals = PAFCache.Instance.County.GetIntervals(
					ai.PlaceKey,
					ai.PlaceKey
				);

				// ToArray stores a fixed array that the county properties, ToString and the
				// enumerators index and re-read.
				this.CountyAlias = countyintervals.Select(x => (CountyInterval)x).ToArray();

				var tfareintervals = PAFCache.Instance.Tfare.GetIntervals(
					ai.PlaceKey,
					ai.PlaceKey
				);

				this.ThroughfareAlias = tfareintervals.Select(x => (TfareInterval)x).ToArray();
			}

			public override string ToString()
			{
				// Puts a label entry before each of three parts: the two town alias lists joined
				// together, the county name and type pairs, and the thoroughfare name and
				// descriptor pairs. Trim drops any ',' characters at either end of the joined town
				// aliases.
				string[] obj = new string[]
				{
					StringTable.Lookup(21177),
					(string.Join(
						StringTable.Lookup(21101),
						this.PostTownLOCAlias
							.Select<lstring, string>(a => a.ToString())
					)
					+ StringTable.Lookup(21101)
					+ string.Join(
						StringTable.Lookup(21101),
						this.PostTownPNRREQAlias
							.Select<lstring, string>(a => a.ToString())
					)).Trim(new char[] { ',' }),
					StringTable.Lookup(20997),
					string.Join(StringTable.Lookup(21101), (this.CountyAlias.Select((CountyInterval x) => x.County + StringTable.Lookup(21473) + x.Type + StringTable.Lookup(21475)).ToArray())),
					StringTable.Lookup(21000),
					string.Join(StringTable.Lookup(21101), (this.ThroughfareAlias.Select((TfareInterval x) => x.Throughfare + StringTable.Lookup(21502) + x.ThroughfareDescriptor).ToArray())),
				};

				return string.Concat(obj);
			}
		}

		/// <summary>
		/// Lazily yields the Throughfare of each interval in Address.Alias.ThroughfareAlias, in
		/// array order. State -2 marks an enumerable not yet handed out, 0 a fresh enumerator, 1
		/// one that has just yielded an item, and -1 one that is running or finished.
		/// </summary>
		internal sealed class TfareNameEnumerator : IEnumerable<string>, IEnumerable, IEnumerator<string>, IDisposable, IEnumerator
		{
			private int State;
			private string CurrentValue;
			private int InitialThreadId;
			/// <summary>
			/// Must be set before the first MoveNext, which reads it only from state 0.
			/// </summary>
			public FullAddress Address;
			private TfareInterval[] Intervals;
			private int Position;
			private TfareInterval CurrentInterval;

			[DebuggerHidden()]
			public TfareNameEnumerator(int a)
				: base()
			{
				this.State = a;
				this.InitialThreadId = Thread.CurrentThread.ManagedThreadId;
			}

			[DebuggerHidden()]
			void IDisposable.Dispose()
			{
			}

			bool IEnumerator.MoveNext()
			{
				switch (this.State)
				{
					case 0:
						this.State = -1;
						// An address without alias info yields nothing.
						if (this.Address.Alias == null)
						{
							return false;
						}

						this.Intervals = this.Address.Alias.ThroughfareAlias;
						this.Position = 0;
						break;

					case 1:
						this.State = -1;
						this.CurrentInterval = null;
						// Steps past the item yielded last time before the bounds check below.
						this.Position++;
						break;

					default:
						return false;
				}

				if (this.Position >= this.Intervals.Length)
				{
					// Releases the array at the end; later calls reach the default case and keep
					// returning false.
					this.Intervals = null;
					return false;
				}

				this.CurrentInterval = this.Intervals[this.Position];
				this.CurrentValue = this.CurrentInterval.Throughfare;
				this.State = 1;
				return true;
			}

			string IEnumerator<string>.Current
			{
				[DebuggerHidden()]
				get
				{
					return this.CurrentValue;
				}
			}

			[DebuggerHidden()]
			void IEnumerator.Reset()
			{
				// Restarting is not supported; ask the enumerable for a new enumerator instead.
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden()]
				get
				{
					return this.CurrentValue;
				}
			}

			[DebuggerHidden()]
			IEnumerator<string> IEnumerable<string>.GetEnumerator()
			{
				FullAddress.TfareNameEnumerator a;
				// The first request on the creating thread reuses this object. Any other request
				// gets a fresh enumerator at state 0 over the same Address, so separate loops
				// never share a position.
				if ((this.State == -2) && (this.InitialThreadId == Thread.CurrentThread.ManagedThreadId))
				{
					this.State = 0;
					a = this;
				}
				else
				{
					a = new FullAddress.TfareNameEnumerator(0);
					a.Address = this.Address;
				}

				return a;
			}

			[DebuggerHidden()]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<string>)this).GetEnumerator();
			}
		}

		internal sealed partial class LinesEnumerator : IEnumerable<string>, IEnumerable, IEnumerator<string>, IDisposable, IEnumerator
		{
			private int State;
			private string CurrentValue;
			private int InitialThreadId;
			public FullAddress Address;
			private TfareInterval[] Intervals;
			private int Position;
			private TfareInterval CurrentInterval;

			[DebuggerHidden()]
			public LinesEnumerator(int a)
				: base()
			{
				this.State = a;
				this.InitialThreadId = Thread.CurrentThread.ManagedThreadId;
			}

			[DebuggerHidden()]
			void IDisposable.Dispose()
			{
			}

			/// <summary>
			/// Same states and steps as TfareNameEnumerator's MoveNext.
			/// </summary>
			bool IEnumerator.MoveNext()
			{
				switch (this.State)
				{
					case 0:
						this.State = -1;
						if (this.Address.Alias == null)
						{
							return false;
						}

						this.Intervals = this.Address.Alias.ThroughfareAlias;
						this.Position = 0;
						break;

					case 1:
						this.State = -1;
						this.CurrentInterval = null;
						this.Position++;
						break;

					default:
						return false;
				}

				if (this.Position >= this.Intervals.Length)
				{
					this.Intervals = null;
					return false;
				}

				this.CurrentInterval = this.Intervals[this.Position];
				// Yields the interval's descriptor rather than its thoroughfare name.
				this.CurrentValue = this.CurrentInterval.ThroughfareDescriptor;
				this.State = 1;
				return true;
			}

			string IEnumerator<string>.Current
			{
				[DebuggerHidden()]
				get
				{
					return this.CurrentValue;
				}
			}

			[DebuggerHidden()]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden()]
				get
				{
					return this.CurrentValue;
				}
			}
		}
	}
}
