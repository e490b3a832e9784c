/*
 * Read-only view of an address broken into UK elements: organisation parts, premise parts (PO box,
 * block, flat, floor, building number, house range, building), thoroughfares, estates, localities,
 * town, area, county, postcode halves, province and country. Many elements are paired with a
 * matching noise property, and Extras, Drop and Unknown hold leftover text. ConcatIndicator and
 * CompleteRule describe the address as a whole.
 */
namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public interface IUKAddressRefomattable
    {
        bool ConcatIndicator { get; }
        /// <summary>
        /// Integer rule for the premise elements. The parameterless form works from the object's
        /// own values; the overloads take three supplied values named BN, SBN and BNum, either as
        /// plain strings or as AddressChunk values.
        /// </summary>
        int GetPremiseElemetRule();
        int GetPremiseElemetRule(string BN, string SBN, string BNum);
        int GetPremiseElemetRule(AddressChunk BN, AddressChunk SBN, AddressChunk BNum);
        string JobTitle { get; }
        string Department { get; }
        string Company { get; }
        string POBox { get; }
        string Block { get; }
        string Flat { get; }
        string Floor { get; }
        string BuildingNumber { get; }
        string HouseRange { get; }
        string QualifyingHouse { get; }
        string Building { get; }
        string ThroughfareWhole { get; }
        string DependantThroughfareWhole { get; }
        string EstateWhole { get; }
        string IndEstateWhole { get; }
        string DoubleDependantLocality { get; }
        string DDLocalityNoise { get; }
        string DependantLocality { get; }
        string DLocalityNoise { get; }
        string PostTown { get; }
        string TownNoise { get; }
        string Area { get; }
        string AreaNoise { get; }
        string County { get; }
        string CountyNoise { get; }
        string Outcode { get; }
        string Incode { get; }
        string ZIPNoise { get; }
        string Province { get; }
        string ProvinceNoise { get; }
        string Country { get; }
        string CountryNoise { get; }
        string Extras { get; }
        string Drop { get; }
        string Unknown { get; }
        string CompleteRule { get; }
    }
}
