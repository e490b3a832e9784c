/*
 * Holds the parts of a UK address given to the constructor and exposes them through the
 * IUKAddressRefomattable properties, while several properties return default. The premise rule
 * methods turn the presence or absence of sub-building, building name and building number into a
 * code from 1 to 7. The parameterless overload reads the stored values, turns empty strings into
 * null and passes them to the string overload. The AddressChunk overload passes each chunk's Text
 * to the same string overload.
 */
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.Address.Burst.Formatter
{
    /// <summary>
    /// The string re-formattable class should only be used in the validation of a Burst
    /// it's use perform the most basic of reformatting - justification of components
    /// </summary>
    public class StringReformattable : IUKAddressRefomattable
    {
        private string _Blocks;
        private string _buildingName;
        private string _company;
        private string _department;
        private bool _indicator;
        private string _dependantLocality;
        private string _dlocality;
        private string _doubleDependantLocality;
        private string _dThroughfare;
        private string _estateWithIndicator;
        private string _house;
        private string _postCode_Part1;
        private string _postCode_Part2;
        private string _poBox;
        private string _subBuilding;
        private string _tlocality;

        /// <summary>
        /// Parameter names do not match the properties: tFare is returned by ThroughfareWhole, town
        /// by PostTown, and zip_Part1 and zip_Part2 by Outcode and Incode. ddLocality comes before
        /// dLocality, so callers must pass the double dependant locality first.
        /// </summary>
        public StringReformattable(string company, string department, string poBox, string subBuilding,
            string buildingName, string house, string dTFare, string tFare, string ddLocality, string dLocality,
            string town, string zip_Part1, string zip_Part2)
        {
            _company = company;
            _department = department;
            _buildingName = buildingName;
            _house = house;
            _dThroughfare = dTFare;
            _tlocality = tFare;
            _dependantLocality = dLocality;
            _doubleDependantLocality = ddLocality;
            _dlocality = town;
            _postCode_Part1 = zip_Part1;
            _postCode_Part2 = zip_Part2;
            _poBox = poBox;
            _subBuilding = subBuilding;
        }


        /// <summary>
        /// Area and every other property that reads no field return default, which for string is
        /// null, so callers must treat them as absent.
        /// </summary>
        public string Area { get { return default; } }

        public string AreaNoise { get { return default; } }

        public string Block { get { return _Blocks; } }

        public string Building { get { return _buildingName; } }

        public string Company { get { return _company; } }

        public string CompleteRule { get { return _estateWithIndicator; } }

        public bool ConcatIndicator { get { return _indicator; } }

        public string Country { get { return default; } }

        public string CountryNoise { get { return default; } }

        public string County { get { return default; } }

        public string CountyNoise { get { return default; } }

        public string DoubleDependantLocality { get { return _doubleDependantLocality; } }

        public string DDLocalityNoise { get { return default; } }

        public string DependantLocality { get { return _dependantLocality; } }

        public string DLocalityNoise { get { return default; } }

        public string Department { get { return _department; } }

        public string Drop { get { return default; } }

        public string EstateWhole { get { return default; } }

        public string Extras { get { return default; } }

        /// <summary>
        /// Flat returns the subBuilding constructor argument and BuildingNumber returns house; the
        /// parameterless GetPremiseElemetRule reads both together with Building.
        /// </summary>
        public string Flat { get { return _subBuilding; } }

        public string Floor { get { return default; } }

        public string BuildingNumber { get { return _house; } }

        public string HouseRange { get { return default; } }

        public string IndEstateWhole { get { return default; } }

        public string JobTitle { get { return default; } }

        public string POBox { get { return _poBox; } }

        public string Province { get { return default; } }

        public string ProvinceNoise { get { return default; } }

        public string DependantThroughfareWhole { get { return _dThroughfare; } }

        public string QualifyingHouse { get { return default; } }

        public string ThroughfareWhole { get { return _tlocality; } }

        public string PostTown { get { return _dlocality; } }

        public string TownNoise { get { return default; } }

        public string Unknown { get { return default; } }

        public string ZIPNoise { get { return default; } }

        public string Outcode { get { return _postCode_Part1; } }

        public string Incode { get { return _postCode_Part2; } }


        /// <summary>
        /// This function is used in the verification of a burst
        /// </summary>
        /// <returns></returns>
        public int GetPremiseElemetRule()
        {
            // Empty strings become null because the string overload tests only for null. With Flat
            // "", Building "Rose Cottage" and BuildingNumber "12", the call receives ("Rose
            // Cottage", null, "12") and returns 4. Note the argument order is building name,
            // sub-building, number.
            string subBuilding = string.IsNullOrEmpty(Flat) ? null : Flat;
            string building = string.IsNullOrEmpty(Building) ? null : Building;
            string buildingNumber = string.IsNullOrEmpty(BuildingNumber) ? null : BuildingNumber;
            return GetPremiseElemetRule(building, subBuilding, buildingNumber);
        }

        /// <summary>
        /// A null chunk gives a null text, but a chunk whose Text is empty is passed on unchanged
        /// and counts as present, because this overload has no empty-to-null step.
        /// </summary>
        public int GetPremiseElemetRule(AddressChunk BN, AddressChunk SBN, AddressChunk BNum)
            => GetPremiseElemetRule(
                BN?.Text,
                SBN?.Text,
                BNum?.Text);

        /// <summary>
        /// With none present the code is 1, number only 2, building name only 3, building name and
        /// number 4, sub-building and number 5, sub-building and building name 6. Code 7 covers
        /// both a sub-building alone and all three present, so callers cannot tell those two cases
        /// apart.
        /// </summary>
        public int GetPremiseElemetRule(string BN, string SBN, string BNum) =>
                    SBN == null && BN == null && BNum == null                           ? 1
                    : SBN == null && BN == null && BNum != null                         ? 2
                    : SBN == null && BN != null && BNum == null                         ? 3
                    : SBN == null && BN != null && BNum != null                         ? 4
                    : SBN != null && BN == null && BNum != null                         ? 5
                    : SBN != null && BN != null && BNum == null                         ? 6
                    : 7;
    }
}
