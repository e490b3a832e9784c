using System;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace SydaVan.Core.PAF.Import
{
	/// <summary>
	/// Holds one address as raw fields, as parsed elements and as cleaned lookup keys. All derived
	/// values come from Go, and they change only when Go is called again.
	/// </summary>
	public class BurstAddress
	{
		internal string RawOutcode, RawIncode, RawBuildingNumber, RawBuildingName, RawSubBuildingName, SplitSegment, RawOrganisationName, RawDependantThroughfareName, RawDependantThroughfareDescriptor, RawThroughfareName, RawThroughfareDescriptor, RawDependantLocality, RawPostTown, RawPoBoxNumber;
		internal int NumberOfHouseholds;
		internal Burst.Address.UK_Culture.UK.UKCountry Country;
		internal Burst.Address.Styling AddressStyle;

		/// <summary>
		/// Building number as published by PAF
		/// </summary>
		public string BuildingNumber { get; set; }
		/// <summary>
		/// Building number as used when looking up based on the PK on PAF.
		/// </summary>
		public string BuildingNumberPK { get; set; }
		/// <summary>
		/// Building name as used when looking up based on the PK on PAF.
		/// </summary>
		public string BuildingNamePK { get; set; }
		/// <summary>
		/// The original building name on the address before it was "processed".
		/// </summary>
		public string OriginalBuildingName { get; set; }
		/// <summary>
		/// A means of identifying subordinate premise within a multi-occupancy building
		/// </summary>
		public string SubBuildingName { get; set; }
		/// <summary>
		/// A means of identifying subordinate premise within a multi-occupancy building, with the SubBuildingName's identifier ommited.
		/// </summary>
		public string SubBuildingNameNoIdent { get; set; }
		public string SubBuildingName2 { get; set; }
		/// <summary>
		/// A means of identifying subordinate premise within a multi-occupancy building, when looking up based on the PK on PAF.
		/// </summary>
		public string SubBuildingNamePK { get; set; }
		public string SubBuildingName2PK { get; set; }
		/// <summary>
		/// Unlike the BuildingName, the OrganisationName is a constitutionally recognised company name, like Ltd, Plc, etc. A BuildingName might be something like "The Blocks", whereas "The Blocks Ltd" would be the OrganisationName.
		/// </summary>
		public string OrganisationNamePK { get; set; }
		/// <summary>
		/// A PAF Locality name, on the PK on PAF.
		/// </summary>
		public string DependantLocalityPK { get; set; }
		/// <summary>
		/// A PAF throughfare, on the PK on PAF.
		/// </summary>
		public string TFarePK { get; set; }
		/// <summary>
		/// A PAF throughfare descriptor, on the PK on PAF.
		/// </summary>
		public string TFareDescPK { get; set; }
		/// <summary>
		/// A PAF dependant throughfare, on the PK on PAF.
		/// </summary>
		public string DependantThroughfarePK { get; set; }
		/// <summary>
		/// A PAF Post Town name, on the PK on PAF.
		/// </summary>
		public string PostTownPK { get; set; }
		/// <summary>
		/// A PAF outcode, the first 2-4 chars of a postcode system.
		/// </summary>
		public string Outcode { get; set; }
		/// <summary>
		/// A PAF Incode, the last 3 chars of a postcode system.
		/// </summary>
		public string Incode { get; set; }
		/// <summary>
		/// The PO Box number.
		/// </summary>
		public string POBoxNumber { get; set; }
		/// <summary>
		/// The regex pattern used to "style" the address as a building top address, it doesn't include the "Top" part of the pattern.
		/// </summary>
		public string TopPattern { get; set; }
		/// <summary>
		/// The regex pattern used to "style" the address as a building bottom address, it doesn't include the "Bottom" part of the pattern.
		/// </summary>
		public string BottomPattern { get; set; }
		/// <summary>
		/// The rule used to "style" the address as a building top address.
		/// </summary>
		public string TopRule { get; set; }
		/// <summary>
		/// The rule used to "style" the address as a building bottom address.
		/// </summary>
		public string BottomRule { get; set; }

		/// <summary>
		/// Basic constructor taking an SQLiteDataReader, used using the SQLite indexing feature.
		/// </summary>
		public BurstAddress(System.Data.SQLite.SQLiteDataReader r, Burst.Address.Styling style)
		{
			RawOrganisationName = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27508)));
			RawDependantThroughfareName = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27484)));

			bool prov = false;
			// A PO box number is prefixed only when the column is not blank, so an empty value
			// stays empty rather than becoming a bare prefix.
			if (!((RawPoBoxNumber = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27181)))).IsNullOrWhiteSpace())) { prov = true; };
			if (prov) { RawPoBoxNumber = PayloadLoader.GetString(27865) + RawPoBoxNumber; }

			RawBuildingNumber = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27446)));
			RawSubBuildingName = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27399)));
			NumberOfHouseholds = ReaderIntHelper.GetInt(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27261)));
			// The building name is also kept in OriginalBuildingName, so the value read here
			// survives later changes to RawBuildingName followed by another Go.
			OriginalBuildingName = RawBuildingName = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27343)));
			RawIncode = SingletonHolder0662.GetCode(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27301)));
			RawThroughfareName = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27415)));
			RawDependantLocality = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27269)));
			RawDependantThroughfareDescriptor = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(28153)));
			RawThroughfareDescriptor = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27142)));
			RawPostTown = ReaderStringGetter.GetText(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(27227)));
			RawOutcode = SingletonHolder0662.GetCode(SharedInstanceHolder100.GetValue(r, PayloadLoader.GetString(28102)));

			AddressStyle = style;
			// Go runs at the end of construction, so every lookup key is filled in before the
			// object is returned.
			this.Go();
		}

		/// <summary>
		/// Basic constructor assuming the data is in csv format.
		/// </summary>
		public BurstAddress(string outcode, string incode, string buildingNumber, string buildingName, string subBuildingName, string organisationName, string dependantThroughfareName, string dependantThroughfareDescriptor, string throughfareName, string throughfareDescriptor, string dependantLocality, string postTown, string poBoxNumber, int numberOfHouseholds, Burst.Address.Styling style)
		{
			RawOutcode = outcode;
			RawIncode = incode;
			RawBuildingNumber = buildingNumber;
			OriginalBuildingName = RawBuildingName = buildingName;
			RawSubBuildingName = subBuildingName;
			RawOrganisationName = organisationName;
			RawDependantThroughfareName = dependantThroughfareName;
			RawDependantThroughfareDescriptor = dependantThroughfareDescriptor;
			RawThroughfareName = throughfareName;
			RawThroughfareDescriptor = throughfareDescriptor;
			RawDependantLocality = dependantLocality;
			RawPostTown = postTown;
			RawPoBoxNumber = poBoxNumber;
			NumberOfHouseholds = numberOfHouseholds;
			AddressStyle = style;
			// Unlike the reader constructor, the PO box number is stored exactly as passed,
			// without a prefix.
			this.Go();
		}

		/// <summary>
		/// A process function which formats the address elements consistently. Use this to recalculate the address elements after processing.
		/// </summary>
		public void Go()
		{
			// The raw parts are first joined into one address string and then parsed again, so
			// every element comes out in the same standardised form, whichever constructor was
			// used.
			string addr = StaticHolder420.BuildAddress(
				RawOrganisationName,
				RawBuildingNumber,
				RawBuildingName,
				RawSubBuildingName,
				RawThroughfareName,
				RawThroughfareDescriptor,
				RawDependantThroughfareName,
				RawDependantThroughfareDescriptor,
				RawPostTown,
				RawPoBoxNumber,
				RawOutcode,
				RawIncode,
				false);

			// Country is replaced on each run. GetElement and the pattern and rule properties read
			// from the latest parse.
			Burst.Address.Burst burst = StaticHolder245.Parse(addr, Burst.Address.Country.Countrys.UK, AddressStyle);
			Country = (Burst.Address.UK_Culture.UK.UKCountry)SelfHolder409.Resolve(SingletonHolder006.GetCulture(burst));

			string BuildingNumber = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.House, AddressStyle, true);
			string BuildingName = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.Building, AddressStyle, true);
			string SubBuildingName = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.Flat, AddressStyle, true);
			string SubBuildingNameWithIdentifier = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.Flat, AddressStyle, false);
			string OrganisationName = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.Company, AddressStyle, true);

			// When there is no flat, a block is tried next and then a floor. The first non-blank
			// one fills both sub-building variables.
			if (SubBuildingName.IsNullOrWhiteSpace())
			{
				SubBuildingName = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.Block, AddressStyle, true);
				SubBuildingNameWithIdentifier = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.Block, AddressStyle, false);
			}
			if (SubBuildingName.IsNullOrWhiteSpace())
			{
				SubBuildingName = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.Floor, AddressStyle, true);
				SubBuildingNameWithIdentifier = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.Floor, AddressStyle, false);
			}

			// The thoroughfare names are fetched with full set to false, while most other elements
			// are fetched with full set to true.
			string ThroughfareName = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.TFare, AddressStyle, false);
			string ThroughfareDescriptor = Country.getSubElement(Burst.Address.UK_Culture.UK.UKCountry.UKSubElement.TFareIdentifier, AddressStyle);
			string DependantThroughfareName = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.QualTFare, AddressStyle, false);
			string DependantThroughfareDescriptor = Country.getSubElement(Burst.Address.UK_Culture.UK.UKCountry.UKSubElement.QualTFareIdentifier, AddressStyle);
			string PostTown = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.Town, AddressStyle, true);
			string POBoxNumber = Country.addressElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement.POBox, AddressStyle, true);

			// Treated as a town mismatch only when the parsed town differs from the raw post town
			// and also from the raw dependant locality, so a parsed town equal to the locality
			// still keeps the parsed elements.
			bool fix = (PostTown.makestandard().mkstd() != RawPostTown.mkstd() && PostTown.mkstd() != RawDependantLocality.makestandard().mkstd());

			// On a mismatch the parsed elements are dropped and the raw fields are used instead,
			// the sub-building name with its identifier too.
			if (fix)
			{
				// Incorrect postcode found, seu if postcode, town and ddep loc can be fixed.
				BuildingNumber = RawBuildingNumber;
				BuildingName = RawBuildingName;
				SubBuildingName = RawSubBuildingName;
				SubBuildingNameWithIdentifier = RawSubBuildingName;
				DependantThroughfareName = RawDependantThroughfareName;
				DependantThroughfareDescriptor = RawDependantThroughfareDescriptor;
				ThroughfareName = RawThroughfareName;
				ThroughfareDescriptor = RawThroughfareDescriptor;
				PostTown = RawPostTown;
				OrganisationName = RawOrganisationName;
				POBoxNumber = RawPoBoxNumber;
			}

			// Every lookup key is cleared first, so calling Go again after the raw fields change
			// leaves no key from an earlier run. Keys whose source is blank stay null.
			BuildingNumberPK = null;
			BuildingNamePK = null;
			SubBuildingNamePK = null;
			SubBuildingName2PK = null;
			OrganisationNamePK = null;
			DependantThroughfarePK = null;
			TFarePK = null;
			TFareDescPK = null;
			PostTownPK = null;
			DependantLocalityPK = null;


			// The no-identifier and with-identifier sub-building names are set only when a
			// sub-building name exists. Otherwise they keep whatever an earlier run left in them.
			if (!SubBuildingName.IsNullOrWhiteSpace())
			{
				SubBuildingNamePK = NameResolver.PKsafe(TextLookup.Clean(SubBuildingCleaner.Clean(SubBuildingName)));

				SubBuildingNameNoIdent = SubBuildingName;
				SubBuildingName2 = SubBuildingNameWithIdentifier;
			}

			if (!BuildingName.IsNullOrWhiteSpace())
			{
				BuildingNamePK = NameResolver.PKsafe(TextLookup.Clean(SingletonHolder055.CleanBuildingName(BuildingName)));
			}

			if (!OrganisationName.IsNullOrWhiteSpace())
			{
				OrganisationNamePK = NameResolver.PKsafe(TextLookup.Clean(SingletonHolder010.CleanOrganisationName(OrganisationName)));
			}

			if (!DependantThroughfareName.IsNullOrWhiteSpace())
			{
				// The descriptor is joined after the name and the result trimmed, so a blank
				// descriptor leaves no trailing separator in the key.
				DependantThroughfarePK = NameResolver.PKsafe(TextLookup.Clean(string.Join(PayloadLoader.GetString(27734), DependantThroughfareName, DependantThroughfareDescriptor).Trim()));
			}

			// The dependant locality key is always built from the raw value, whether or not the
			// town mismatched, since the parser does not supply this element.
			if (!RawDependantLocality.IsNullOrWhiteSpace())
			{
				DependantLocalityPK = NameResolver.PKsafe(TextLookup.Clean(RawDependantLocality));
			}

			if (!ThroughfareName.IsNullOrWhiteSpace())
			{
				TFarePK = NameResolver.PKsafe(TextLookup.Clean(ThroughfareName));
			}

			if (!ThroughfareDescriptor.IsNullOrWhiteSpace())
			{
				TFareDescPK = NameResolver.PKsafe(TextLookup.Clean(ThroughfareDescriptor));
			}

			if (!PostTown.IsNullOrWhiteSpace())
			{
				PostTownPK = NameResolver.PKsafe(TextLookup.Clean(PostTown));
			}

			// If the parsed thoroughfare yields no key, the raw thoroughfare name is used as a
			// fallback. The raw descriptor key is set only in that case, so a descriptor key from
			// the parsed value is left alone when the raw descriptor is blank.
			if (TFarePK.IsNullOrWhiteSpace() && !RawThroughfareName.IsNullOrWhiteSpace())
			{
				TFarePK = NameResolver.PKsafe(TextLookup.Clean(RawThroughfareName));

				if (!RawThroughfareDescriptor.IsNullOrWhiteSpace())
				{
					TFareDescPK = NameResolver.PKsafe(TextLookup.Clean(RawThroughfareDescriptor));
				}
			}

			// Same fallback for the dependant thoroughfare, with the raw name and descriptor
			// joined the same way as the parsed pair.
			if (DependantThroughfarePK.IsNullOrWhiteSpace() && !RawDependantThroughfareName.IsNullOrWhiteSpace())
			{
				DependantThroughfarePK = NameResolver.PKsafe(TextLookup.Clean(string.Join(PayloadLoader.GetString(27734), RawDependantThroughfareName, RawDependantThroughfareDescriptor).Trim()));
			}


			// The local variables above hide the properties of the same name, so only
			// BuildingNumber is written back to its property here. BuildingName, SubBuildingName
			// and the rest stay local to Go.
			this.BuildingNumber = BuildingNumber;
			if (!this.BuildingNumber.IsNullOrWhiteSpace())
			{
				BuildingNumberPK = NameResolver.PKsafe(TextLookup.Clean(this.BuildingNumber));
			}

			// A building number marked with '%' carries a second segment. That segment becomes the
			// second sub-building key.
			if (StaticHolder407.MarkerChar(this.BuildingNumber) == '%')
			{
				string[] parts = SelfHolder319.SplitParts(this.BuildingNumber, null, null);
				// This assumes the split gives at least two parts; fewer would throw
				// IndexOutOfRangeException.
				SplitSegment = parts[1];
				SubBuildingName2PK = NameResolver.PKsafe(TextLookup.Clean(SplitSegment));
			}

			// Postcode parts and the PO box always come from the raw input, never from the parser.
			Outcode = RawOutcode;
			Incode = RawIncode;
			this.POBoxNumber = RawPoBoxNumber;

			TopPattern = Country.TopPattern();
			BottomPattern = Country.BottomPattern();
			TopRule = Country.TopRule();
			BottomRule = Country.BottomRule();
		}

		/// <summary>
		/// Gets a specific element of the burst address.
		/// </summary>
		public string GetElement(Burst.Address.UK_Culture.UK.UKCountry.UKElement ele, bool full = true)
		{
			// The element is read from the latest parse, not from the raw values used after a town
			// mismatch.
			string ele1 = Country.addressElement(ele, AddressStyle, full);
			return ele1;
		}

		/// <summary>
		/// Gets a specific sub element of the burst address.
		/// </summary>
		public string GetElement(Burst.Address.UK_Culture.UK.UKCountry.UKSubElement ele)
		{
			string ele1 = Country.getSubElement(ele, AddressStyle);
			return ele1;
		}
	}
}
