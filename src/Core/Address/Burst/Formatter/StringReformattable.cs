/*
 * Holds one UK address as plain strings given to the constructor and exposes them through the
 * IUKAddressRefomattable properties, so other code can read each part by name. Parts the
 * constructor does not take, such as county, country and the noise properties, come back as null.
 * GetPremiseElemetRule sorts the premise into one of seven numbered cases by which of
 * sub-building, building name and building number are present. The no-argument form reads those
 * three parts from this instance, while the other forms take them from the caller, either as
 * strings or as AddressChunk values whose Value is used.
 */
using SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.Address.Burst.Formatter
{
    public class StringReformattable : IUKAddressRefomattable
    {
        private string _Block;

        private string _Building;

        private string _Company;

        private string _CompleteRule;

        private bool _ConcatIndicator;

        private string _DDLocality;

        private string _Dependant_Locality;

        private string _Department;

        /// <summary>
        /// Set from the constructor's subBuilding argument, so the Flat property returns the
        /// sub-building, which GetPremiseElemetRule passes as SBN.
        /// </summary>
        private string _Flat;

        /// <summary>
        /// Set from the constructor's house argument and read back through BuildingNumber, which
        /// GetPremiseElemetRule passes as BNum.
        /// </summary>
        private string _House;

        private string _POBox;

        private string _DependantThrough;

        private string _SubBuilding;

        private string _Throughfare;

        private string _Town;

        /// <summary>
        /// First postcode part from zip_Part1, read back as Outcode; the second part, zip_Part2, is
        /// returned by Incode.
        /// </summary>
        private string _Zip_Part1;

        private string _Zip_Part2;

        public string Area
        {
            get
            {
                return null;
            }
        }

        public string AreaNoise
        {
            get
            {
                return null;
            }
        }

        public string Block
        {
            get
            {
                return this._Block;
            }
        }

        public string Building
        {
            get
            {
                return this._Building;
            }
        }

        public string Company
        {
            get
            {
                return this._Company;
            }
        }

        public string CompleteRule
        {
            get
            {
                return this._CompleteRule;
            }
        }

        public bool ConcatIndicator
        {
            get
            {
                return this._ConcatIndicator;
            }
        }

        public string Country
        {
            get
            {
                return null;
            }
        }

        public string CountryNoise
        {
            get
            {
                return null;
            }
        }

        public string County
        {
            get
            {
                return null;
            }
        }

        public string CountyNoise
        {
            get
            {
                return null;
            }
        }

        public string DoubleDependantLocality
        {
            get
            {
                return this._DDLocality;
            }
        }

        public string DDLocalityNoise
        {
            get
            {
                return null;
            }
        }

        public string DependantLocality
        {
            get
            {
                return this._Dependant_Locality;
            }
        }

        public string DLocalityNoise
        {
            get
            {
                return null;
            }
        }

        public string Department
        {
            get
            {
                return this._Department;
            }
        }

        public string Drop
        {
            get
            {
                return null;
            }
        }

        public string EstateWhole
        {
            get
            {
                return null;
            }
        }

        public string Extras
        {
            get
            {
                return null;
            }
        }

        public string Flat
        {
            get
            {
                return this._Flat;
            }
        }

        public string Floor
        {
            get
            {
                return null;
            }
        }

        public string BuildingNumber
        {
            get
            {
                return this._House;
            }
        }

        public string HouseRange
        {
            get
            {
                return null;
            }
        }

        public string IndEstateWhole
        {
            get
            {
                return null;
            }
        }

        public string JobTitle
        {
            get
            {
                return null;
            }
        }

        public string POBox
        {
            get
            {
                return this._POBox;
            }
        }

        public string Province
        {
            get
            {
                return null;
            }
        }

        public string ProvinceNoise
        {
            get
            {
                return null;
            }
        }

        public string DependantThroughfareWhole
        {
            get
            {
                return this._DependantThrough;
            }
        }

        public string QualifyingHouse
        {
            get
            {
                return null;
            }
        }

        public string ThroughfareWhole
        {
            get
            {
                return this._Throughfare;
            }
        }

        public string PostTown
        {
            get
            {
                return this._Town;
            }
        }

        public string TownNoise
        {
            get
            {
                return null;
            }
        }

        public string Unknown
        {
            get
            {
                return null;
            }
        }

        public string ZIPNoise
        {
            get
            {
                return null;
            }
        }

        public string Outcode
        {
            get
            {
                return this._Zip_Part1;
            }
        }

        public string Incode
        {
            get
            {
                return this._Zip_Part2;
            }
        }

        /// <summary>
        /// Works out the premise rule from the address's own parts
        /// </summary>
        /// <returns></returns>
        public int GetPremiseElemetRule()
        {
            // premise part, null when empty
            string premise = string.IsNullOrEmpty(this.Flat) ? null : this.Flat;

            // building part, null when empty
            string building = string.IsNullOrEmpty(this.Building) ? null : this.Building;

            // throughfare part, null when empty
            string throughfare = string.IsNullOrEmpty(this.BuildingNumber) ? null : this.BuildingNumber;

            // Arguments go in the order building name, sub-building, building number to match BN,
            // SBN, BNum, and the local named throughfare holds the BuildingNumber. Empty strings
            // were turned into null above because the string overload tests only for null, so an
            // empty Flat would otherwise count as present. For example Flat "2", Building empty
            // and BuildingNumber "10" become (null, "2", "10") and yield 5.
            return GetPremiseElemetRule(building, premise, throughfare);
        }

        /// <summary>
        /// Unwraps each AddressChunk to its Value, treating a null chunk as a missing part, then
        /// applies the same seven cases as the string overload. A chunk whose Value is an empty
        /// string is passed on unchanged, so it counts as present.
        /// </summary>
        public int GetPremiseElemetRule(AddressChunk BN, AddressChunk SBN, AddressChunk BNum)
        {
            StringReformattable stringReformattable = this;
            return stringReformattable.GetPremiseElemetRule(BN == null ? null : BN.Value, SBN == null ? null : SBN.Value, BNum == null ? null : BNum.Value);
        }

        /// <summary>
        /// Maps which of the three parts are non-null to a rule number from 1 to 7. Only null means
        /// absent, so an empty string counts as present; the checks run in order and the first
        /// match wins.
        /// </summary>
        public int GetPremiseElemetRule(string BN, string SBN, string BNum)
        {
            if ((SBN == null) && (BN == null) && (BNum == null))
            {
                return 1;
            }
            // Rules 2 to 4 cover addresses without a sub-building: number only, name only, then
            // both name and number.
            if ((SBN == null) && (BN == null) && (BNum != null))
            {
                return 2;
            }
            if ((SBN == null) && (BN != null) && (BNum == null))
            {
                return 3;
            }
            if ((SBN == null) && (BN != null) && (BNum != null))
            {
                return 4;
            }
            // With a sub-building present, 5 needs a number but no name and 6 a name but no
            // number.
            if ((SBN != null) && (BN == null) && (BNum != null))
            {
                return 5;
            }
            if ((SBN != null) && (BN != null) && (BNum == null))
            {
                return 6;
            }
            // Reached in two cases: all three parts present, or a sub-building alone with neither
            // building name nor building number. Example: ("Mill House", "Flat 1", "3") gives 7,
            // and so does (null, "Flat 1", null).
            return 7;
        }

        /// <summary>
        /// Stores each argument unchanged, nulls included, in its field without validating or
        /// trimming. Every property is get-only, so these values cannot change after construction.
        /// Note that subBuilding becomes Flat and house becomes BuildingNumber.
        /// </summary>
        public StringReformattable(string company, string department, string poBox, string subBuilding, string buildingName, string house, string dTFare, string tFare, string ddLocality, string dLocality, string town, string zip_Part1, string zip_Part2)
        {
            this._Company = company;
            this._Department = department;
            this._POBox = poBox;
            this._Flat = subBuilding;
            this._Building = buildingName;
            this._House = house;
            this._DependantThrough = dTFare;
            this._Throughfare = tFare;
            this._DDLocality = ddLocality;
            this._Dependant_Locality = dLocality;
            this._Town = town;
            this._Zip_Part1 = zip_Part1;
            this._Zip_Part2 = zip_Part2;
        }
    }
}
