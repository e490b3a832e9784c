/*
 * Produces one tab-separated text row describing an address-matching result. Most properties read
 * from a return address (ra), a full address (fa) with its scorer and alias info, and a burst
 * result (brs). When the source they read is missing, they fall back to null, -1 or 1. A few
 * fields are plain settable strings: UDPRN, CBC, DPSCHECKSUM and the PZ grid fields. ToString
 * reuses one StringBuilder, writes every property in a fixed column order through the Append
 * overloads, then trims the final character.
 */
using System.Text;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Score;

namespace SydaVan.Core.PAF.Batch
{

	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class PAFOutputData:IPAFOutputData
	{

		#region Private fields

		/// <summary>
		/// Kept between ToString calls so one buffer is reused per instance instead of allocating a
		/// new one each time.
		/// </summary>
		private StringBuilder sb;

		/// <summary>
		/// Supplies deduced country, overseas flag, postcode status, match status, and the matched
		/// outcode and incode that AddCBC needs.
		/// </summary>
		private BurstFull brs;

		/// <summary>
		/// Supplies the address components and delivery-point count, and through its own Scorer the
		/// per-component change states.
		/// </summary>
		private ReturnAddress ra;
		/// <summary>
		/// Supplies the numeric scores through its Scorer and the county fields through its Alias.
		/// </summary>
		private FullAddress fa;

		#endregion


		#region Public Properties

		public int ImpRowID
		{
			get { return 0; }
		}

		public int ID
		{
			get { return 0; }
		}

		public string Org
		{
			get { return ra == null ? null : ra.Organisation; }
		}

		public string Dept
		{
			get { return ra == null ? null : ra.Department; }
		}

		public string SubBuildingName
		{

			get { return ra == null ? null : ra.SubBuilding;}
		}

		public string BuildingName
		{
			get { return ra == null ? null : ra.BuildingName;}
		}

		public string BuildingNumber
		{
			get { return ra == null ? null : ra.BuildingNumber;}
		}

		public string HouseName
		{
			get { return null; }
		}

		public string DependantThroughfare
		{
			get { return ra == null ? null : ra.DependentThoroughfare;}
		}

		public string DependantThroughfareDescriptor
		{
			get { return ra == null ? null : ra.DependentThoroughfareDescriptor;}
		}

		public string Throughfare
		{
			get { return ra == null ? null : ra.Thoroughfare;}
		}

		public string ThroughfareDescriptor
		{
			get { return ra == null ? null : ra.ThoroughfareDescriptor;}
		}

		public string DoubleDependantLocality
		{
			get { return ra == null ? null : ra.DoublyDependentLocality;}
		}

		public string DependantLocality
		{
			get { return ra == null ? null : ra.DependentLocality;}
		}

		public string PostTown
		{
			get { return ra == null ? null : ra.PostTown;}
		}

		public string County
		{
			get { return null; }
		}

		public string Outcode
		{
			get { return ra == null ? null : ra.Outcode;}
		}

		public string Incode
		{
			get { return ra == null ? null : ra.Incode;}
		}

		public string POBoxNumber
		{
			get { return ra == null ? null : ra.POBox;}
		}

		public int NumberOfHouseholds
		{

			get
			{
				// A missing ra or a null count both fall through to the default of 1, so a count
				// of 3 gives 3 and no ra gives 1.
				int? val = ra == null ? null : ra.DeliveryPointCount;
				return val.HasValue ? val.Value : 1;
			}
		}

		public string DeliveryPointSuffix
		{
			get { return ra == null ? null : ra.DeliveryPointSuffix;}
		}

		public string ConcatenationType
		{
			get { return ra == null ? null : ra.ConcatenationIndicator;}
		}

		public string SmallUserOrganisationIndicator
		{
			get { return ra == null ? null : ra.SmallUserOrganisationIndicator;}
		}

		public string PostCodeType
		{
			get { return ra == null ? null : ra.PostcodeType;}
		}

		public string UDPRN
		{
			get;
			set;
		}

		public int KeyStrokeScore
		{
			get
			{
				// -1 is returned when fa or its Scorer is null; every score property below repeats
				// this pattern with a different scorer member.
				IAddressScorer scr = fa == null ? null : fa.Scorer;
				return scr == null ? -1 : scr.KeyStrokeScore;
			}
		}

		public int WeightedScore
		{
			get
			{
				IAddressScorer scr = fa == null ? null : fa.Scorer;
				return scr == null ? -1 : scr.WeightedScore;
			}
		}

		public int OrgScore
		{
			get
			{
				IAddressScorer scr = fa == null ? null : fa.Scorer;
				return scr == null ? -1 : scr.OrgScore;
			}
		}

		public int BuildingScore
		{
			get
			{
				IAddressScorer scr = fa == null ? null : fa.Scorer;
				return scr == null ? -1 : scr.BuildScore;
			}
		}

		public int TFareScore
		{
			get
			{
				IAddressScorer scr = fa == null ? null : fa.Scorer;
				return scr == null ? -1 : scr.TfareScore;
			}
		}

		public int LocalityScore
		{
			get
			{
				IAddressScorer scr = fa == null ? null : fa.Scorer;
				return scr == null ? -1 : scr.LocalityScore;
			}
		}

		public int PostCodeScore
		{
			get
			{
				IAddressScorer scr = fa == null ? null : fa.Scorer;
				return scr == null ? -1 : scr.PostcodeScore;
			}
		}

		public int topscore
		{
			get
			{
				IAddressScorer scr = fa == null ? null : fa.Scorer;
				return scr == null ? -1 : scr.TopScore;
			}
		}

		public int bottomscore
		{
			get
			{
				IAddressScorer scr = fa == null ? null : fa.Scorer;
				return scr == null ? -1 : scr.BottomScore;
			}
		}

		public string DeducedCountry
		{
			get { return brs == null ? null : brs.BurstCountry;}
		}

		public bool Overseas
		{
			// Reads false, not null, when brs is missing, so this column always has a value.
			get { return brs != null && brs.IsOverseasNonCountry; }
		}

		public string IncomingPostcodeStatus
		{
			get
			{
				BurstFull b = brs;

				// The status is written as its ToString text, or null when brs is missing.
				return b == null ? null : b.IncomingPostCodeStatus.ToString();
			}
		}

		public string MatchStatus
		{
			get
			{

				// The text "Parse Failed" takes precedence whenever
				// FullAdressParser.ScorerHasFactor reports true for brs; otherwise the column
				// holds brs.MatchStatus as text.
				if (FullAdressParser.ScorerHasFactor(brs))
				{
					return "Parse Failed";
				}

				return brs.MatchStatus.ToString();
			}
		}

		public string AddressChanged
		{
			get
			{
				// The change-state properties read ra's scorer, not fa's, so they can be null
				// while the numeric scores are set and the reverse.
				IAddressScorer scr = ra == null ? null : ra.Scorer;

				return scr == null ? null : scr.AnyMatchState.ToString();
			}
		}

		public string TFareChanged
		{
			get
			{
				IAddressScorer scr = ra == null ? null : ra.Scorer;

				return scr == null ? null : scr.TfareMatchState.ToString();
			}
		}

		public string TownChanged
		{
			get
			{
				IAddressScorer scr = ra == null ? null : ra.Scorer;

				return scr == null ? null : scr.TownMatchState.ToString();
			}
		}

		public string PostcodeChanged
		{
			get
			{
				IAddressScorer scr = ra == null ? null : ra.Scorer;

				return scr == null ? null : scr.PostcodeMatchState.ToString();
			}
		}

		public string HouseChanged
		{
			get
			{
				IAddressScorer scr = ra == null ? null : ra.Scorer;

				return scr == null ? null : scr.HouseMatchState.ToString();
			}
		}

		public string FlatChanged
		{
			get
			{
				IAddressScorer scr = ra == null ? null : ra.Scorer;

				return scr == null ? null : scr.FlatMatchState.ToString();
			}
		}

		public string BuildingChanged
		{
			get
			{
				IAddressScorer scr = ra == null ? null : ra.Scorer;

				return scr == null ? null : scr.BuildingMatchState.ToString();
			}
		}

		public string OrganisationChanged
		{
			get
			{
				IAddressScorer scr = ra == null ? null : ra.Scorer;

				return scr == null ? null : scr.OrgMatchState.ToString();
			}
		}

		public int timems
		{
			// Timing is not measured here; the column is always -1.
			get { return -1; }
		}

		public string CBC { get; set; }

		/// <summary>
		/// Builds CBC as matched outcode + incode + delivery point suffix + one checksum character,
		/// and stores that character in DPSCHECKSUM. For example, outcode "AB1", incode "2CD" and
		/// suffix "1A" give "AB12CD1A" plus the character Compute returns for that text. If any
		/// part is empty, both properties are left as they were.
		/// </summary>
		private void AddCBC()
		{
			if (string.IsNullOrEmpty(ra == null ? null : ra.DeliveryPointSuffix))
			{
				return;
			}

			if (brs == null || string.IsNullOrEmpty(brs.MatchedOutcode) || string.IsNullOrEmpty(brs.MatchedIncode))
			{
				return;
			}

			// The barcode text is built from the matched outcode and incode that the guard
			// above tests.
			string postcode = brs.MatchedOutcode + brs.MatchedIncode;
			if (string.IsNullOrEmpty(DeliveryPointSuffix))
			{
				return;
			}

			// The checksum covers the whole concatenated text, so changing the order of postcode
			// and suffix changes the character.
			char check = BarcodeChecksum.Compute(postcode + DeliveryPointSuffix);
			DPSCHECKSUM = check.ToString();
			CBC = postcode + DeliveryPointSuffix + DPSCHECKSUM;
		}

		public string DPSCHECKSUM { get; set; }

		public bool AliasUsed
		{
			get
			{
				// Only a concrete AddressScorer exposes AliasUsed; any other IAddressScorer
				// implementation, or none, reads as false.
				AddressScorer scr = fa == null ? null : fa.Scorer as AddressScorer;

				return scr != null && scr.AliasUsed;
			}
		}

		public string FormerPostalCounty
		{
			get
			{
				// Each county alias property returns null when fa or its Alias is null.
				FullAddress.AliasInfo inf = fa == null ? null :fa.Alias;


				return inf==null?null:inf.FormerPostalCounty;
			}
		}

		public string TraditionalCounty
		{
			get
			{
				FullAddress.AliasInfo inf = fa == null ? null : fa.Alias;

				return inf == null ? null : inf.TraditionalCounty;
			}
		}

		public string AdministrativeCounty
		{
			get
			{
				FullAddress.AliasInfo inf = fa == null ? null : fa.Alias;

				return inf == null ? null : inf.AdministrativeCounty;
			}
		}

		/// <summary>
		/// The PZ properties are set from outside and written unchanged as the last columns of the
		/// row.
		/// </summary>
		public string PZIntroductionDate { get; set; }

		public string PZGridN { get; set; }

		public string PZGridE { get; set; }

		public string PZGridStatus { get; set; }

		public string PZGridStatusCode { get; set; }

		public string PZCountryCode { get; set; }

		public string PZCountyCode { get; set; }

		public string PZDistrictCode { get; set; }

		public string PZNHSCode { get; set; }

		public string PZNHSRegion { get; set; }

		public string PZUserType { get; set; }

		public string PZWardCode { get; set; }

		public string PZWardStatus { get; set; }



		#endregion


		public override string ToString()
		{

			// Created on first use with room for 1024 characters, then cleared by setting Length
			// to 0 on later calls.
			if (this.sb == null)
			{
				sb = new StringBuilder(1024);
			}
			else
			{
				sb.Length = 0;
			}

			// The sequence of these calls is the column order of the row, so adding, removing or
			// moving one shifts every later column for whatever reads the output.
			this.Append(this.ImpRowID);
			this.Append(this.ID);
			this.Append(this.Org);
			this.Append(this.Dept);
			this.Append(this.SubBuildingName);
			this.Append(this.BuildingName);
			this.Append(this.BuildingNumber);
			this.Append(this.HouseName);
			this.Append(this.DependantThroughfare);
			this.Append(this.DependantThroughfareDescriptor);
			this.Append(this.Throughfare);
			this.Append(this.ThroughfareDescriptor);
			this.Append(this.DoubleDependantLocality);
			this.Append(this.DependantLocality);
			this.Append(this.PostTown);
			this.Append(this.County);
			this.Append(this.Outcode);
			this.Append(this.Incode);
			this.Append(this.POBoxNumber);
			this.Append(this.NumberOfHouseholds);
			this.Append(this.DeliveryPointSuffix);
			this.Append(this.ConcatenationType);
			this.Append(this.SmallUserOrganisationIndicator);
			this.Append(this.PostCodeType);
			this.Append(this.UDPRN);
			this.Append(this.KeyStrokeScore);
			this.Append(this.WeightedScore);
			this.Append(this.OrgScore);
			this.Append(this.BuildingScore);
			this.Append(this.TFareScore);
			this.Append(this.LocalityScore);
			this.Append(this.PostCodeScore);
			this.Append(this.topscore);
			this.Append(this.bottomscore);
			this.Append(this.DeducedCountry);
			this.Append(new bool?(this.Overseas));
			this.Append(this.IncomingPostcodeStatus);
			this.Append(this.MatchStatus);
			this.Append(this.AddressChanged);
			this.Append(this.TFareChanged);
			this.Append(this.TownChanged);
			this.Append(this.PostcodeChanged);
			this.Append(this.HouseChanged);
			this.Append(this.FlatChanged);
			this.Append(this.BuildingChanged);
			this.Append(this.OrganisationChanged);
			this.Append(this.timems);
			this.Append(this.CBC);
			this.Append(this.DPSCHECKSUM);
			this.Append(new bool?(this.AliasUsed));
			this.Append(this.FormerPostalCounty);
			this.Append(this.TraditionalCounty);
			this.Append(this.AdministrativeCounty);
			this.Append(this.PZIntroductionDate);
			this.Append(this.PZGridN);
			this.Append(this.PZGridE);
			this.Append(this.PZGridStatus);
			this.Append(this.PZGridStatusCode);
			this.Append(this.PZCountryCode);
			this.Append(this.PZCountyCode);
			this.Append(this.PZDistrictCode);
			this.Append(this.PZNHSCode);
			this.Append(this.PZNHSRegion);
			this.Append(this.PZUserType);
			this.Append(this.PZWardCode);
			this.Append(this.PZWardStatus);

			// Drops the tab written by the last Append call, so the row has no trailing separator.
			this.sb.Remove(sb.Length - 1, 1);

			return sb.ToString();
		}

		#region Methods
		/// <summary>
		/// Null writes an empty field. A value containing a tab is wrapped on both sides in a
		/// looked-up delimiter string. Every call ends the field with a tab.
		/// </summary>
		private void Append(string str)
		{
			if (str != null)
			{
				// Occurrences of the wrapping delimiter already inside the value are replaced
				// first, so an embedded one cannot be read as the end of a wrapped field.
				if (str.Contains(StringTable.Lookup(64650)))
				{
					str = str.Replace(StringTable.Lookup(64650), StringTable.Lookup(64539));
				}

				if (str.Contains("\t"))
				{
					sb.Append(StringTable.Lookup(64650));
					sb.Append(str);
					sb.Append(StringTable.Lookup(64650));
				}
				else
				{
					sb.Append(str);
				}
			}
			sb.Append("\t");
		}

		/// <summary>
		/// Writes one of three looked-up strings, chosen for null, true or false.
		/// </summary>
		private void Append(bool? value)
		{
			if (!value.HasValue)
			{
				sb.Append(StringTable.Lookup(61627));
			}
			else
			{
				sb.Append(value == true ? StringTable.Lookup(61498) : StringTable.Lookup(61491));
			}
		}

		/// <summary>
		/// Null writes an empty field; a number is written as its decimal text, so -1 appears as
		/// "-1", followed by a tab.
		/// </summary>
		private void Append (int? value)
		{
			if (value != null)
			{
				sb.Append(value.Value);
			}
			sb.Append("\t");

		}

		#endregion

	}
}
