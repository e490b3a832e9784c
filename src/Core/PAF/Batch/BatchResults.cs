/*
 * Tallies the outcome of each record in an address-matching batch into integer counters, and
 * merges tallies from separate runs. Each processed record goes to one RecordStats overload. The
 * DPSFinder overload counts volume, eligibility and the match level read from a CBC string. The
 * BurstFull overload also reads the first result's AddressScorer to count address, postcode and
 * per-element changes, then classes the record as changed or unchanged. The + operator merges two
 * instances by summing every private instance int field through reflection, so any state it should
 * merge must be kept in such a field.
 */
namespace SydaVan.Core.PAF.Batch
{
	using System;

	/// <summary>
	/// Every private instance field must be an int, because operator + unboxes each one with an
	/// (int) cast; a field of any other type would make + throw InvalidCastException.
	/// </summary>
	public class BatchResults
	{
		/// <summary>
		/// Summed by + like any counter, so a merged result's ID is the sum of the two inputs' IDs,
		/// not the -1 passed to its constructor.
		/// </summary>
		private int m_ID = 0;
		private int m_Volume = 0;
		private int m_Ineligible = 0;
		private int m_Eligible = 0;
		private int m_MatchFull = 0;
		private int m_MatchPartial = 0;
		private int m_MatchNone = 0;
		private int m_Changed = 0;
		private int m_Unchanged = 0;
		private int m_PostcodeAdded = 0;
		private int m_PostcodeModified = 0;
		private int m_PostcodePerfect = 0;
		private int m_AddressAlteredTop = 0;
		private int m_AddressMajorChange = 0;
		private int m_AddressMinorChange = 0;
		private int m_CompanyAdded = 0;
		private int m_CompanyUpdated = 0;
		private int m_CompanyRemoved = 0;

		/// <summary>
		/// Classify the postcode that arrived with each record as full, outward part only, or none;
		/// the BurstFull overload counts these whether or not a score result exists.
		/// </summary>
		private int m_PostcodeInboundFull = 0;
		private int m_PostcodeInboundOutcode = 0;
		private int m_PostcodeInboundNone = 0;

		/// <summary>
		/// Change counters for each element, one set each for Tfare, House, Building, Flat, Town
		/// and POBox in major, minor and added form; CountChange fills them from the element's
		/// ChangeState.
		/// </summary>
		private int m_ChangeTfareMajor = 0;
		private int m_ChangeHouseMajor = 0;
		private int m_changeBuildingMajor = 0;
		private int m_ChangeFlatMajor = 0;
		private int m_ChangeTownMajor = 0;
		private int m_ChangePOBoxMajor = 0;

		private int m_ChangeTfareMinor = 0;
		private int m_ChangeHouseMinor = 0;
		private int m_ChangeBuildingMinor = 0;
		private int m_ChangeFlatMinor = 0;
		private int m_ChangeTownMinor = 0;
		private int m_ChangePOBoxMinor = 0;

		private int m_ChangeTfareAdded = 0;
		private int m_ChangeHouseAdded = 0;
		private int m_ChangeBuildingAdded = 0;
		private int m_ChangeFlatAdded = 0;
		private int m_ChangeTownAdded = 0;
		private int m_ChangePOBoxAdded = 0;

		/// <summary>
		/// Set from the ReturnAddress flags of the PAFed address, whether or not a score result
		/// exists.
		/// </summary>
		private int m_houseNameReInserted = 0;
		private int m_CountyReinserted = 0;

		public int ID
		{
			get
			{
				return m_ID;
			}
			set
			{
				m_ID = value;
			}
		}

		public int Volume
		{
			get
			{
				return m_Volume;
			}
			set
			{
				m_Volume = value;
			}
		}

		public int Ineligible
		{
			get
			{
				return m_Ineligible;
			}
			set
			{
				m_Ineligible = value;
			}
		}

		public int Eligible
		{
			get
			{
				return m_Eligible;
			}
			set
			{
				m_Eligible = value;
			}
		}

		public int MatchFull
		{
			get
			{
				return m_MatchFull;
			}
			set
			{
				m_MatchFull = value;
			}
		}

		public int MatchPartial
		{
			get
			{
				return m_MatchPartial;
			}
			set
			{
				m_MatchPartial = value;
			}
		}

		public int MatchNone
		{
			get
			{
				return m_MatchNone;
			}
			set
			{
				m_MatchNone = value;
			}
		}

		public int Changed
		{
			get
			{
				return m_Changed;
			}
			set
			{
				m_Changed = value;
			}
		}

		public int Unchanged
		{
			get
			{
				return m_Unchanged;
			}
			set
			{
				m_Unchanged = value;
			}
		}

		public int PostcodeAdded
		{
			get
			{
				return m_PostcodeAdded;
			}
			set
			{
				m_PostcodeAdded = value;
			}
		}

		public int PostcodeModified
		{
			get
			{
				return m_PostcodeModified;
			}
			set
			{
				m_PostcodeModified = value;
			}
		}

		public int PostcodePerfect
		{
			get
			{
				return m_PostcodePerfect;
			}
			set
			{
				m_PostcodePerfect = value;
			}
		}

		public int AddressAlteredTop
		{
			get
			{
				return m_AddressAlteredTop;
			}
			set
			{
				m_AddressAlteredTop = value;
			}
		}

		public int AddressMajorChange
		{
			get
			{
				return m_AddressMajorChange;
			}
			set
			{
				m_AddressMajorChange = value;
			}
		}

		public int AddressMinorChange
		{
			get
			{
				return m_AddressMinorChange;
			}
			set
			{
				m_AddressMinorChange = value;
			}
		}

		public int CompanyAdded
		{
			get
			{
				return m_CompanyAdded;
			}
			set
			{
				m_CompanyAdded = value;
			}
		}

		public int CompanyUpdated
		{
			get
			{
				return m_CompanyUpdated;
			}
			set
			{
				m_CompanyUpdated = value;
			}
		}

		public int CompanyRemoved
		{
			get
			{
				return m_CompanyRemoved;
			}
			set
			{
				m_CompanyRemoved = value;
			}
		}

		public int PostcodeInboundFull
		{
			get
			{
				return m_PostcodeInboundFull;
			}
			set
			{
				m_PostcodeInboundFull = value;
			}
		}

		public int PostcodeInboundOutcode
		{
			get
			{
				return m_PostcodeInboundOutcode;
			}
			set
			{
				m_PostcodeInboundOutcode = value;
			}
		}

		public int PostcodeInboundNone
		{
			get
			{
				return m_PostcodeInboundNone;
			}
			set
			{
				m_PostcodeInboundNone = value;
			}
		}

		public int ChangeTfareMajor
		{
			get
			{
				return m_ChangeTfareMajor;
			}
			set
			{
				m_ChangeTfareMajor = value;
			}
		}

		public int ChangeHouseMajor
		{
			get
			{
				return m_ChangeHouseMajor;
			}
			set
			{
				m_ChangeHouseMajor = value;
			}
		}

		public int changeBuildingMajor
		{
			get
			{
				return m_changeBuildingMajor;
			}
			set
			{
				m_changeBuildingMajor = value;
			}
		}
		public int ChangeFlatMajor
		{
			get
			{
				return m_ChangeFlatMajor;
			}
			set
			{
				m_ChangeFlatMajor = value;
			}
		}

		public int ChangeTownMajor
		{
			get
			{
				return m_ChangeTownMajor;
			}
			set
			{
				m_ChangeTownMajor = value;
			}
		}

		public int ChangePOBoxMajor
		{
			get
			{
				return m_ChangePOBoxMajor;
			}
			set
			{
				m_ChangePOBoxMajor = value;
			}
		}

		// Minor

		public int ChangeTfareMinor
		{
			get
			{
				return m_ChangeTfareMinor;
			}
			set
			{
				m_ChangeTfareMinor = value;
			}
		}

		public int ChangeHouseMinor
		{
			get
			{
				return m_ChangeHouseMinor;
			}
			set
			{
				m_ChangeHouseMinor = value;
			}
		}

		public int ChangeBuildingMinor
		{
			get
			{
				return m_ChangeBuildingMinor;
			}
			set
			{
				m_ChangeBuildingMinor = value;
			}
		}

		public int ChangeFlatMinor
		{
			get
			{
				return m_ChangeFlatMinor;
			}
			set
			{
				m_ChangeFlatMinor = value;
			}
		}

		public int ChangeTownMinor
		{
			get
			{
				return m_ChangeTownMinor;
			}
			set
			{
				m_ChangeTownMinor = value;
			}
		}

		public int ChangePOBoxMinor
		{
			get
			{
				return m_ChangePOBoxMinor;
			}
			set
			{
				m_ChangePOBoxMinor = value;
			}
		}

		// Added

		public int ChangeTfareAdded
		{
			get
			{
				return m_ChangeTfareAdded;
			}
			set
			{
				m_ChangeTfareAdded = value;
			}
		}

		public int ChangeHouseAdded
		{
			get
			{
				return m_ChangeHouseAdded;
			}
			set
			{
				m_ChangeHouseAdded = value;
			}
		}

		public int ChangeBuildingAdded
		{
			get
			{
				return m_ChangeBuildingAdded;
			}
			set
			{
				m_ChangeBuildingAdded = value;
			}
		}

		public int ChangeFlatAdded
		{
			get
			{
				return m_ChangeFlatAdded;
			}
			set
			{
				m_ChangeFlatAdded = value;
			}
		}

		public int ChangeTownAdded
		{
			get
			{
				return m_ChangeTownAdded;
			}
			set
			{
				m_ChangeTownAdded = value;
			}
		}

		public int ChangePOBoxAdded
		{
			get
			{
				return m_ChangePOBoxAdded;
			}
			set
			{
				m_ChangePOBoxAdded = value;
			}
		}

		public int HouseNameReInserted
		{
			get
			{
				return m_houseNameReInserted;
			}
			set
			{
				m_houseNameReInserted = value;
			}
		}

		public int CountyReinserted
		{
			get
			{
				return m_CountyReinserted;
			}
			set
			{
				m_CountyReinserted = value;
			}
		}


		/// <summary>Records whose burst threw, as counted by the batch worker.</summary>
		public int TotalExceptions { get; set; }
		public int ExceptionsTotal { get; set; }

		public BatchResults() { }

		/// <summary>
		/// Chains to the parameterless constructor and then stores id; all counters stay 0.
		/// </summary>
		public BatchResults(int id) : this()
		{
			m_ID = id;
		}

		/// <summary>
		/// Counts one record found through a DPSFinder. Unlike the BurstFull overload, a record
		/// flagged as a postcode is still counted for match level, so Ineligible records also
		/// appear in MatchFull, MatchPartial or MatchNone; no change counters are touched.
		/// </summary>
		public void RecordStats(DPSFinder dps)
		{
			// Volume
			Volume++;

			// Elibility
			BurstBase burstAddress = dps.PAFBurst;
			bool isPostcode = burstAddress.IsPostcode();
			if (isPostcode)
				Ineligible++;
			else
				Eligible++;

			// Matched?
			try
			{
				// Reading CBC can throw DPSFinderException, which the catch below counts as no
				// match, the same as an empty code.
				string cbc = dps.CBC;
				if (string.IsNullOrEmpty(cbc))
				{
					MatchNone++;
					return;
				}

				// A code starting with "1: " counts as partial, and any other non-empty code as
				// full: "1: x" gives MatchPartial, "2: x" gives MatchFull.
				if (cbc.StartsWith("1: "))
					MatchPartial++;
				else
					MatchFull++;
			}
			catch (DPSFinderException)
			{
				MatchNone++;
			}
		}

		/// <summary>
		/// Counts one burst address in full detail. A null burst, or one whose IsPostcode is true,
		/// is counted only in Volume and Ineligible before returning, so for calls through this
		/// overload alone Eligible equals Volume minus Ineligible.
		/// </summary>
		public void RecordStats(BurstFull burstAddress)
		{
			// Volume
			Volume++;

			// Elibility
			if (burstAddress == null || burstAddress.IsPostcode())
			{
				Ineligible++;
				return;
			}
			Eligible++;

			// Matched?
			switch (burstAddress.MatchStatus)
			{
				// A MatchStatus outside these three cases adds to no match counter.
				case BurstBase.MatchState.Full:
					MatchFull++;
					break;
				case BurstBase.MatchState.Partial:
					MatchPartial++;
					break;
				case BurstBase.MatchState.Unmatched:
					MatchNone++;
					break;
			}

			// Address Changed?
			SydaVan.Core.PAF.Score.AddressScorer r = null;
			// Only the first result's score is read. With no results r stays null, so no postcode
			// or element counter moves and the record ends up Unchanged.
			if (burstAddress.Results != null && burstAddress.Results.Count != 0)
			{
				// The cast throws InvalidCastException if the score is not an AddressScorer. An
				// AddressChanged other than Major or Minor adds to neither address-change counter.
				r = (SydaVan.Core.PAF.Score.AddressScorer)burstAddress.Results[0].Score;
				if (r.AddressChanged == SydaVan.Core.PAF.Score.ChangeState.Major)
					m_AddressMajorChange++;
				else if (r.AddressChanged == SydaVan.Core.PAF.Score.ChangeState.Minor)
					m_AddressMinorChange++;
			}

			SydaVan.Core.PAF.Indexes.ReturnAddress returnAddress = burstAddress.GetPAFedAddress();
			if (returnAddress != null)
			{
				if (returnAddress.HouseNameReInserted)
					m_houseNameReInserted++;
				if (returnAddress.CountyReinserted)
					m_CountyReinserted++;
			}

			// Set by an added or modified postcode or by any element change; a Perfect postcode
			// leaves it false.
			bool changed = false;

			if (r != null)
			{
				switch (r.PostcodeChanged)
				{
					case SydaVan.Core.PAF.Score.PostcodeChangeState.Added:
						PostcodeAdded++;
						changed = true;
						break;
					case SydaVan.Core.PAF.Score.PostcodeChangeState.Modifed:
						PostcodeModified++;
						changed = true;
						break;
					case SydaVan.Core.PAF.Score.PostcodeChangeState.Perfect:
						PostcodePerfect++;
						break;
					// The throw leaves in place the counters already raised for this record
					// (Volume, Eligible, match and address change), and skips the inbound postcode
					// and Changed/Unchanged counts.
					case SydaVan.Core.PAF.Score.PostcodeChangeState.Undefined:
						throw new Exception(PayloadLoader.GetString(16710)); // teh postcode state should never be undefined
				}


				// The |= operator does not short-circuit, so CountChange runs for every element
				// even after changed is true, and each element's counter is updated. For example,
				// Tfare Minor and Town Added give ChangeTfareMinor +1, ChangeTownAdded +1 and,
				// below, Changed +1.
				changed |= CountChange(r.TFareChanged, ref m_ChangeTfareAdded, ref m_ChangeTfareMajor, ref m_ChangeTfareMinor);
				changed |= CountChange(r.POBoxChanged, ref m_ChangePOBoxAdded, ref m_ChangePOBoxMajor, ref m_ChangePOBoxMinor);
				changed |= CountChange(r.HouseChanged, ref m_ChangeHouseAdded, ref m_ChangeHouseMajor, ref m_ChangeHouseMinor);
				changed |= CountChange(r.BuildingChanged, ref m_ChangeBuildingAdded, ref m_changeBuildingMajor, ref m_ChangeBuildingMinor);
				changed |= CountChange(r.FlatChanged, ref m_ChangeFlatAdded, ref m_ChangeFlatMajor, ref m_ChangeFlatMinor);
				changed |= CountChange(r.TownChanged, ref m_ChangeTownAdded, ref m_ChangeTownMajor, ref m_ChangeTownMinor);
			}

			// inbound postcodes
			switch (burstAddress.IncomingPostcodeStatus)
			{
				// An IncomingPostcodeStatus outside these three cases adds to none of the inbound
				// counters.
				case BurstBase.IncomingPostcodeState.Full:
					m_PostcodeInboundFull++;
					break;
				case BurstBase.IncomingPostcodeState.None:
					m_PostcodeInboundNone++;
					break;
				case BurstBase.IncomingPostcodeState.OutboundOnly:
					m_PostcodeInboundOutcode++;
					break;
			}
			// Each eligible record that reaches this point lands in exactly one of Changed or
			// Unchanged.
			if (changed)
				m_Changed++;
			else
				m_Unchanged++;
		}

		/// <summary>
		/// Adds one to whichever of the three ref counters matches changeState and returns true;
		/// any other state changes nothing and returns false. Callers pass the backing fields
		/// because a property cannot be a ref argument.
		/// </summary>
		private bool CountChange(SydaVan.Core.PAF.Score.ChangeState changeState, ref int changeAddedTotal, ref int changeMajorTotal, ref int changeMinorTotal)
		{
			bool x = false;
			switch (changeState)
			{
				case SydaVan.Core.PAF.Score.ChangeState.Added:
					changeAddedTotal++;
					x = true;
					break;

				case SydaVan.Core.PAF.Score.ChangeState.Major:
					changeMajorTotal++;
					x = true;
					break;

				case SydaVan.Core.PAF.Score.ChangeState.Minor:
					changeMinorTotal++;
					x = true;
					break;
			}
			return x;
		}

		// The counters the DPS summary report (Paf) reads. PAF matched and not matched are the full and no-match
		// counts; the others are counted by no batch here and stay 0. Their backing fields are summed by +.
		public int MatchedAddress { get => MatchFull; set => MatchFull = value; }
		/// <summary>
		/// MatchedAddress and NoMatch have no storage of their own: writing them changes MatchFull
		/// and MatchNone, and + counts them once, through m_MatchFull and m_MatchNone.
		/// </summary>
		public int NoMatch { get => MatchNone; set => MatchNone = value; }
		public int Matched { get; set; }
		public int NameLinkConfidenceA { get; set; }
		public int NameLinkConfidenceB { get; set; }
		public int NameLinkConfidenceC { get; set; }
		public int NameLinkConfidenceK { get; set; }
		public int NameLinkConfidenceU { get; set; }
		public int NameLinkConfidenceZ { get; set; }
		public int MatchedDual { get; set; }
		public int MatchedDualHigh { get; set; }
		public int BestMatchOnUnmatchedAddress { get; set; }
		public int ParsedAddress { get; set; }
		public int OtherFullAddress { get; set; }
		public int NoAddress { get; set; }
		public int ParsedAddressPafCount { get; set; }
		public int TwoTierPafDelivered { get; set; }
		public int NoMailingData { get; set; }

		/// <summary>
		/// Returns a new instance and leaves both operands unchanged. GetFields with Instance and
		/// NonPublic returns the m_ fields as well as the hidden fields behind auto-properties such
		/// as TotalExceptions and the NameLinkConfidence counters, so all of them are summed. A
		/// null operand makes the call throw.
		/// </summary>
		public static BatchResults operator +(BatchResults brs1, BatchResults brs2)
		{
			System.Reflection.FieldInfo[] vfs = brs1.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			var result = new BatchResults(-1);
			
			for (int i = 0; i < vfs.Length; i++)
			{
				var vf = vfs[i];

				// In the default unchecked context, a total past int.MaxValue wraps to a negative
				// value instead of throwing.
				int brs1val = (int)vf.GetValue(brs1);
				int brs2val = (int)vf.GetValue(brs2);

				vf.SetValue(result, brs1val + brs2val);
			}
			
			return result;
		}
	}
}
