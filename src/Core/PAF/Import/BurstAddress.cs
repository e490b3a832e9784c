/*
 * Builds one UK address record from raw parts, read either from a SQLite row or passed in as
 * strings, and derives key strings from it. Both constructors store the raw parts and then call
 * ParseAddress. ParseAddress joins the parts into one address string and runs it through the Burst
 * parser with the given styling. It then reads the parsed elements back from the resulting
 * UKCountry object. If the parsed town matches neither the raw post town nor the raw dependant
 * locality, the raw parts replace the parsed ones. Each non-empty element is then passed through
 * KeyNormaliser.UpperSingleSpaced and KeyFilter.AlphanumericAndSpaces to fill the *PK properties.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Indexes;

namespace SydaVan.Core.PAF.Import
{
    /// <summary>
    /// All derived state is written by ParseAddress. GetElement reads ukCountry and stylingOptions,
    /// so both must be set before it is called; each constructor ensures this by calling
    /// ParseAddress last.
    /// </summary>
    public class BurstAddress 
    {
        /// <summary>
        /// The raw parts, stored as received. ParseAddress builds the compiled address from them
        /// and falls back to them when the parsed town does not match.
        /// </summary>
        internal string rawOutcode;
        internal string rawIncode;
        internal string rawBuildingNumber;
        internal string rawBuildingName;
        internal string rawSubBuildingName;
        /// <summary>
        /// Set only when the building number starts with '%': it holds the second piece returned by
        /// FieldValueSplitter.Split and is the source of SubBuildingName2PK.
        /// </summary>
        internal string splitRemainder;
        internal string rawOrganisationName;
        internal string rawDependantThroughfareName;
        internal string rawDependantThroughfareDescriptor;
        internal string rawThroughfareName;
        internal string rawThroughfareDescriptor;
        internal string rawDependantLocality;
        internal string rawPostTown;
        internal string rawPoBoxNumber;
        internal int householdCount;
        /// <summary>
        /// The parsed country object from the latest ParseAddress call. Both GetElement overloads
        /// and the pattern and rule properties read from it.
        /// </summary>
        internal UKCountry ukCountry;
        internal Styling stylingOptions;

        /// <summary>
        /// Building number e.g. '2' in '2 Heights Avenue'
        /// </summary>
        public string BuildingNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Building number primary key for pAF update
        /// </summary>
        public string BuildingNumberPK
        {
            get;
            set;
        }

        /// <summary>
        /// Building name les building number primary key for pAF update
        /// </summary>
        public string BuildingNamePK
        {
            get;
            set;
        }

        /// <summary>
        /// The raw building name as fetched
        /// </summary>
        public string OriginalBuildingName
        {
            get;
            set;
        }
        /// <summary>
        /// Building name e.g. 'Acacia' in 'Acacia Towers'
        /// </summary>
        public string SubBuildingName
        {
            get;
            set;
        }

        /// <summary>
        /// Sub building name being more than 1 para de identifier
        /// </summary>
        public string SubBuildingNameNoIdent
        {
            get;
            set;
        }

        /// <summary>
        /// Sub building name 2 e.g. 'Penthouse' in 'Acacia Towers, Penthouse Apartment'
        /// </summary>
        public string SubBuildingName2
        {
            get;
            set;
        }

        /// <summary>
        /// Sub building name primary key for PAF update
        /// </summary>
        public string SubBuildingNamePK
        {
            get;
            set;
        }

        /// <summary>
        /// Sub building name 2 primary key for PAF update
        /// </summary>
        public string SubBuildingName2PK
        {
            get;
            set;
        }

        /// <summary>
        /// Organisation name PK for PAF update
        /// </summary>
        public string OrganisationNamePK
        {
            get;
            set;
        }
        /// <summary>
        /// Dependant locality primary key for PAF update
        /// </summary>
        public string DependantLocalityPK
        {
            get;
            set;
        }
        /// <summary>
        /// Thoroughfare name primary key for PAF update
        /// </summary>
        public string TFarePK
        {
            get;
            set;
        }
        /// <summary>
        /// Thoroughfare descriptor 1 primary key for PAF update
        /// </summary>
        public string TFareDescPK
        {
            get;
            set;
        }

        /// <summary>
        /// Dependant thoroughfare name primary key for PAF update
        /// </summary>
        public string DependantThroughfarePK
        {
            get;
            set;
        }

        /// <summary>
        /// Post Town primary key for PAF update
        /// </summary>
        public string PostTownPK
        {
            get;
            set;
        }

        /// <summary>
        /// Outcode e.g. 'DA5'
        /// </summary>
        public string Outcode
        {
            get;
            set;
        }

        /// <summary>
        /// Incode e.g. '6GW'
        /// </summary>
        public string Incode
        {
            get;
            set;
        }

        /// <summary>
        /// PO Box number
        /// </summary>
        public string POBoxNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The result line in the DP report we're using e.g. "1,A,A,A" for "1, Dennis Road"
        /// </summary>
        public string TopPattern
        {
            get;
            set;
        }

        /// <summary>
        /// The second result line e.g. "#OTown,T,T,T" for #Otown, Test Town, Test County"
        /// </summary>
        public string BottomPattern
        {
            get;
            set;
        }

        /// <summary>
        /// Rule used that buyout matching preferred pattern top AN AA
        /// </summary>
        public string TopRule
        {
            get;
            set;
        }

        /// <summary>
        /// Rule used that buyout matching bottom O ADD+ #S
        /// </summary>
        public string BottomRule
        {
            get;
            set;
        }

        /// <summary>
        /// Reads each column by name from the reader's current row, so the reader must already be
        /// positioned on a row. On DBNull, ToString and Convert.ToString give an empty string, but
        /// Convert.ToInt32 on the household count throws.
        /// </summary>
        public BurstAddress(SQLiteDataReader r, Styling style)
        {
            this.rawOutcode = Convert.ToString(r[StringTable.Lookup(7343)]);
            this.rawIncode = Convert.ToString(r[StringTable.Lookup(7263)]);
            this.rawBuildingNumber = r[StringTable.Lookup(7218)].ToString();
            this.rawBuildingName = r[StringTable.Lookup(6757)].ToString();
            this.OriginalBuildingName = this.rawBuildingName;
            this.rawSubBuildingName = r[StringTable.Lookup(7058)].ToString();
            this.rawOrganisationName = r[StringTable.Lookup(6899)].ToString();
            this.rawDependantThroughfareName = r[StringTable.Lookup(6840)].ToString();
            this.rawDependantThroughfareDescriptor = r[StringTable.Lookup(7352)].ToString();
            this.rawThroughfareName = r[StringTable.Lookup(7617)].ToString();
            this.rawThroughfareDescriptor = r[StringTable.Lookup(7290)].ToString();
            this.rawDependantLocality = r[StringTable.Lookup(6685)].ToString();
            this.rawPostTown = r[StringTable.Lookup(7561)].ToString();
            this.rawPoBoxNumber = r[StringTable.Lookup(7557)].ToString();
            this.householdCount = Convert.ToInt32(r[StringTable.Lookup(7655)]);

            // A non-empty PO box number is wrapped in a format string from the string table, so
            // the compiled address carries it in that form. An empty one stays empty.
            if (!string.IsNullOrEmpty(rawPoBoxNumber))
            {
                this.rawPoBoxNumber = string.Format(StringTable.Lookup(7597), rawPoBoxNumber);
            }

            // Styling must be stored before ParseAddress runs, because the parser and every
            // GetElement call use it.
            this.stylingOptions = style;
            ParseAddress();
        }

        /// <summary>
        /// Takes the same raw parts directly. Unlike the reader constructor, it stores the PO box
        /// number as given, without formatting it.
        /// </summary>
        public BurstAddress(string outcode, string incode, string buildingNumber, string buildingName,
            string subBuildingName, string organisationName, string dependantThroughfareName,
            string dependantThroughfareDescriptor, string throughfareName, string throughfareDescriptor,
            string dependantLocality, string postTown, string poBoxNumber, int numberOfHouseholds, Styling style)
        {
            this.rawOutcode = outcode;
            this.rawIncode = incode;
            this.rawBuildingNumber = buildingNumber;
            this.rawBuildingName = buildingName;
            this.OriginalBuildingName = buildingName;
            this.rawSubBuildingName = subBuildingName;
            this.rawOrganisationName = organisationName;
            this.rawDependantThroughfareName = dependantThroughfareName;
            this.rawDependantThroughfareDescriptor = dependantThroughfareDescriptor;
            this.rawThroughfareName = throughfareName;
            this.rawThroughfareDescriptor = throughfareDescriptor;
            this.rawDependantLocality = dependantLocality;
            this.rawPostTown = postTown;
            this.rawPoBoxNumber = poBoxNumber;
            this.householdCount = numberOfHouseholds;
            this.stylingOptions = style;
            ParseAddress();
        }

        /// <summary>
        /// Turn match into a BurstAddress object     /// </summary>
        public void ParseAddress()
        {
            // Dependant locality is not passed here. It only affects the town check and its own
            // key below.
            string add = Functions.CompileAddress(rawOrganisationName, rawBuildingNumber, rawBuildingName, rawSubBuildingName, rawThroughfareName, rawThroughfareDescriptor, rawDependantThroughfareName, rawDependantThroughfareDescriptor, rawPostTown, rawPoBoxNumber, rawOutcode, rawIncode, false);

            // The cast assumes that the parser's country object for Countrys.UK is a UKCountry;
            // any other type makes the cast throw InvalidCastException.
            SydaVan.Core.Burst.Address.Burst x = new SydaVan.Core.Burst.Address.Burst(add, SydaVan.Core.Burst.Address.Country.Countrys.UK, this.stylingOptions);
            ukCountry = (UKCountry)x.Address.CountryObject;

            string regenericHouse = GetElement(UKCountry.UKElement.House);
            string regenericBuilding = GetElement(UKCountry.UKElement.Building);
            string regenericFlat = GetElement(UKCountry.UKElement.Flat);
            // The same element read with full set to false; it later becomes
            // SubBuildingNameNoIdent.
            string regenericBlockFlat = GetElement(UKCountry.UKElement.Flat, full: false);

            // The sub-building is looked up in the order Flat, then Block, then Floor. Each step
            // runs only while the full value is still empty, and it takes both values from the
            // same element so they stay paired.
            if (string.IsNullOrEmpty(regenericFlat))
            {
                regenericFlat = GetElement(UKCountry.UKElement.Block);
                regenericBlockFlat = GetElement(UKCountry.UKElement.Block, full: false);
            }

            if (string.IsNullOrEmpty(regenericFlat))
            {
                regenericFlat = GetElement(UKCountry.UKElement.Floor);
                regenericBlockFlat = GetElement(UKCountry.UKElement.Floor, full: false);
            }

            string regenericLargerFareBegin = GetElement(UKCountry.UKElement.QualTFare, full: false);
            string regenericLargerFareEnd = GetElement(UKCountry.UKSubElement.QualTFareIdentifier);
            string regenericCompanyName = GetElement(UKCountry.UKElement.Company);
            string regenericThoroughfareEnd = GetElement(UKCountry.UKElement.TFare, full: false);
            string regenericThoroughfareDescEnd = GetElement(UKCountry.UKSubElement.TFareIdentifier);
            string regenericDepLo = GetElement(UKCountry.UKElement.Town);
            string regenericPoBox = GetElement(UKCountry.UKElement.POBox);

            // When the parsed town equals neither the raw post town nor the raw dependant locality
            // after ToUpper, every regeneric value is replaced by its raw counterpart. For
            // example, a parsed 'TEST TOWN' against a raw post town of 'Test Town' keeps the
            // parsed values. rawPostTown and rawDependantLocality must be non-null here, or
            // ToUpper throws.
            if (regenericDepLo.Trim().ToUpper() != rawPostTown.ToUpper() && regenericDepLo.ToUpper() != rawDependantLocality.Trim().ToUpper())
            {
                regenericHouse = rawBuildingNumber;
                regenericBuilding = rawBuildingName;
                regenericFlat = rawSubBuildingName;
                regenericBlockFlat = rawSubBuildingName;
                regenericLargerFareBegin = rawDependantThroughfareName;
                regenericLargerFareEnd = rawDependantThroughfareDescriptor;
                regenericThoroughfareEnd = rawThroughfareName;
                regenericThoroughfareDescEnd = rawThroughfareDescriptor;
                regenericDepLo = rawPostTown;
                regenericCompanyName = rawOrganisationName;
                regenericPoBox = rawPoBoxNumber;
            }

            // Clears every key first, so a repeated call keeps no key from an earlier parse. Each
            // key stays null when its source is empty.
            BuildingNamePK = null;
            BuildingNumberPK = null;
            SubBuildingNamePK = null;
            SubBuildingName2PK = null;
            OrganisationNamePK = null;
            DependantLocalityPK = null;
            DependantThroughfarePK = null;
            TFarePK = null;
            TFareDescPK = null;
            PostTownPK = null;

            // SubBuildingName and SubBuildingNameNoIdent are assigned only here, so they keep any
            // earlier value when no sub-building is found.
            if (!string.IsNullOrEmpty(regenericFlat))
            {

                SubBuildingNamePK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(regenericFlat)); SubBuildingName = regenericFlat; SubBuildingNameNoIdent = regenericBlockFlat;
            }
            if (!string.IsNullOrEmpty(regenericBuilding))
            {

                BuildingNamePK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(regenericBuilding));
            }
            if (!string.IsNullOrEmpty(regenericCompanyName))
            {

                OrganisationNamePK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(regenericCompanyName));
            }


            // string.Join treats a null descriptor as empty, and TrimEnd removes the trailing
            // separator. For example, 'Mill' with an empty descriptor gives 'Mill', not 'Mill '.
            if (!string.IsNullOrEmpty(regenericLargerFareBegin))
            {

                DependantThroughfarePK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(string.Join(" ", regenericLargerFareBegin, regenericLargerFareEnd).TrimEnd()));
            }

            // The dependant locality key always comes from the raw field, never from the parser.
            if (!string.IsNullOrEmpty(rawDependantLocality))
            {

                DependantLocalityPK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(rawDependantLocality));
            }

            if (!string.IsNullOrEmpty(regenericThoroughfareEnd))
            {

                TFarePK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(regenericThoroughfareEnd));
            }
            if (!string.IsNullOrEmpty(regenericThoroughfareDescEnd))
            {

                TFareDescPK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(regenericThoroughfareDescEnd));
            }
            if (!string.IsNullOrEmpty(regenericThoroughfareEnd))
            {

                TFarePK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(regenericThoroughfareEnd));
            }
            if (!string.IsNullOrEmpty(regenericThoroughfareDescEnd))
            {

                TFareDescPK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(regenericThoroughfareDescEnd));
            }
            // regenericDepLo is the parsed town, or the raw post town after the fallback above.
            if (!string.IsNullOrEmpty(regenericDepLo))
            {

                PostTownPK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(regenericDepLo));
            }

            // A last fallback for when neither the parser nor the town fallback produced a
            // thoroughfare. The descriptor key is replaced only when the raw descriptor is
            // non-empty; otherwise it keeps any value set above.
            if (string.IsNullOrEmpty(TFarePK) && !string.IsNullOrEmpty(rawThroughfareName))
            {

                TFarePK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(rawThroughfareName));
                if (!string.IsNullOrEmpty(rawThroughfareDescriptor))
                {
                    TFareDescPK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(rawThroughfareDescriptor));
                }
            }

            // The same last fallback for the dependant thoroughfare, joined and trimmed as above.
            if (string.IsNullOrEmpty(DependantThroughfarePK) && !string.IsNullOrEmpty(rawDependantThroughfareName))
            {

                DependantThroughfarePK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(string.Join(" ", rawDependantThroughfareName, rawDependantThroughfareDescriptor).TrimEnd()));
            }

            // This is the parsed house element, or the raw building number after the town
            // fallback.
            BuildingNumber = regenericHouse;

            if (!string.IsNullOrEmpty(BuildingNumber))
            {
                this.BuildingNumberPK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(BuildingNumber));
            }

            // A building number starting with '%' is split by FieldValueSplitter, and its second
            // piece becomes the SubBuildingName2 key. BuildingNumberPK above is still built from
            // the whole value, and the split result must hold at least two items.
            if (BuildingNumber.FirstOrDefault() == '%')
            {
                string[] parts = FieldValueSplitter.Split(BuildingNumber, null, null);
                splitRemainder = parts[1];
                SubBuildingName2PK = KeyFilter.AlphanumericAndSpaces(KeyNormaliser.UpperSingleSpaced(splitRemainder));
            }

            // The postcode halves and the PO box are copied from the raw fields without parsing.
            // The patterns and rules are taken directly from the parser's country object.
            this.Outcode = rawOutcode;
            this.Incode = rawIncode;
            POBoxNumber = rawPoBoxNumber;
            TopPattern = ukCountry.TopPattern;
            BottomPattern = ukCountry.BottomPattern;
            TopRule = ukCountry.TopRule;
            BottomRule = ukCountry.BottomRule;
        }

        // The keys and parts as the interim table of the import reads them.
        public string TFare => TFarePK;
        public string DependentTFare => DependantThroughfarePK;
        public string Town => PostTownPK;
        public string Locality => DependantLocalityPK;
        public string Organisation => OrganisationNamePK;
        public string SubBuilding => SubBuildingNamePK;
        public string Building => BuildingNamePK;
        public string POBox => POBoxNumber;
        /// <summary>
        /// A null half counts as empty and the result is trimmed. For example, 'DA5' and '6GW' give
        /// 'DA5 6GW', and a missing incode gives just 'DA5'.
        /// </summary>
        public string PostCode => ((Outcode ?? "") + " " + (Incode ?? "")).Trim();
        public string Easting => SubBuildingName2PK;
        public string County => TopPattern;
        public string Country => BottomPattern;
        public string Region => TopRule;
        public string Northing => BottomRule;
        /// <summary>
        /// Forwards to GetElement; unlike GetElement, this overload has no default for full.
        /// </summary>
        public string TownLocality(UKCountry.UKElement ele, bool full) => GetElement(ele, full);
        public string TownLocality(UKCountry.UKSubElement ele) => GetElement(ele);

        /// <summary>
        /// Asks the parsed country object for one element, styled with stylingOptions. full is
        /// passed through unchanged; ParseAddress uses false for the short sub-building and
        /// thoroughfare parts.
        /// </summary>
        public string GetElement(UKCountry.UKElement ele, bool full = true)
        {
            return this.ukCountry.GetElementData(ele, stylingOptions, full);
        }

        /// <summary>
        /// Sub-elements, such as the thoroughfare identifiers, are read without a full flag.
        /// </summary>
        public string GetElement(UKCountry.UKSubElement ele)
        {
            return this.ukCountry.GetElementData(ele, stylingOptions);
        }
    }
}
