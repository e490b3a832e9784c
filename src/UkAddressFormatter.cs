/*
 * Adapts one full address record to the reformatting interface by reading the wrapped record on
 * every property access, with no caching. Fields that the record does not carry come back as null.
 * The premise rule has three overloads: the parameterless one turns the record's own building
 * name, number and flat into strings, the chunk overload takes each chunk's value, and both pass
 * to the string overload. That overload encodes which of the three parts are present as a code
 * from 1 to 7.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.PAF.Indexes;

internal class UkAddressFormatter : IUKAddressRefomattable
{
    private IFullAddress address = null;

    public UkAddressFormatter (IFullAddress address)
    {
        this.address = address;
    }

    #region IUKAddressRefomattable
    public bool ConcatIndicator
    {
        // This is a regex search, not an equality check, so any value containing the digit 1, such
        // as "10", sets the indicator.
        get { return Regex.IsMatch(address.ConcatenationType, "1"); }
    }

    public int GetPremiseElemetRule()
    {
        // Empty strings become null because the string overload only tests for null. Without this
        // step, an empty building number would count as present.
        string primSec = String.IsNullOrEmpty(BuildingNumber) ? null : BuildingNumber;
        string primFir = String.IsNullOrEmpty(Building) ? null : Building;
        string primThr = String.IsNullOrEmpty(Flat) ? null : Flat;

        // The argument order is building name first, number second and flat third. This differs
        // from the order of the locals above.
        return GetPremiseElemetRule(primFir, primSec, primThr);
    }

    public int GetPremiseElemetRule(AddressChunk primFir, AddressChunk primSec, AddressChunk primThr)
    {
        // A null chunk gives null. A chunk whose Value is an empty string keeps that string and
        // counts as present.
        string primFirVal = primFir?.Value;
        string primSecVal = primSec?.Value;
        string primThrVal = primThr?.Value;

        return GetPremiseElemetRule(primFirVal, primSecVal, primThrVal);
    }

    public int GetPremiseElemetRule(string primFirVal, string primSecVal, string primThrVal)
    {
        // 7 is the result when no branch below matches. That happens with a number alone, or with
        // all three parts present.
        int mapping = 7;

        if (primSecVal == null && primFirVal == null && primThrVal == null)
            mapping = 1;

        if (primSecVal == null && primFirVal == null && primThrVal != null)
            mapping = 2;

        // Example: a building name "Rose Cottage" with no number and no flat gives 3.
        if (primSecVal == null && primFirVal != null && primThrVal == null)
            mapping = 3;

        if (primSecVal == null && primFirVal != null && primThrVal != null)
            mapping = 4;

        // Example: number "12" with flat "Flat 2" and no building name gives 5.
        if (primSecVal != null && primFirVal == null && primThrVal != null)
            mapping = 5;

        if (primSecVal != null && primFirVal != null && primThrVal == null)
            mapping = 6;

        return mapping;
    }
    #endregion

    #region IUKAddressRefomattable PropertyHandlers
    public string JobTitle
    {
        get { return null; }
    }

    public string Department
    {
        get { return address.DepartmentName; }
    }

    public string Company
    {
        get { return address.OrganisationName; }
    }

    public string POBox
    {
        get { return address.POBoxNumber; }
    }

    public string Block
    {
        get { return null; }
    }

    public string Flat
    {
        get { return address.SubBuildingName; }
    }

    public string Floor
    {
        get { return null; }
    }

    public string BuildingNumber
    {
        get { return address.BuildingNumber; }
    }

    public string HouseRange
    {
        get { return null; }
    }

    public string QualifyingHouse
    {
        get { return null; }
    }

    public string Building
    {
        get { return address.BuildingName; }
    }

    public string ThroughfareWhole
    {
        // String.Join writes a null descriptor as empty, and Trim then removes the dangling space.
        // If both parts are null, the result is an empty string, not null.
        get { return String.Join(" ", new [] { address.Throughfare, address.ThroughfareDescriptor }).Trim(); }
    }

    public string DependantThroughfareWhole
    {
        get { return String.Join(" ", new[] { address.DependantThroughfare, address.DependantThroughfareDescriptor }).Trim(); }
    }

    public string EstateWhole
    {
        get { return null; }
    }

    public string IndEstateWhole
    {
        get { return null; }
    }

    public string DoubleDependantLocality
    {
        get { return address.DoubleDependantLocality; }
    }

    public string DDLocalityNoise
    {
        get { return null; }
    }

    public string DependantLocality
    {
        get { return address.DependantLocality; }
    }

    public string DLocalityNoise
    {
        get { return null; }
    }

    public string PostTown
    {
        get { return address.PostTown; }
    }

    public string TownNoise
    {
        get { return null; }
    }

    public string Area
    {
        get { return null; }
    }

    public string AreaNoise
    {
        get { return null; }
    }

    public string County
    {
        get { return null; }
    }

    public string CountyNoise
    {
        get { return null; }
    }

    public string Outcode
    {
        get { return address.Outcode; }
    }

    public string Incode
    {
        get { return address.Incode; }
    }

    public string ZIPNoise
    {
        get { return null; }
    }

    public string Province
    {
        get { return null; }
    }

    public string ProvinceNoise
    {
        get { return null; }
    }

    public string Country
    {
        get { return null; }
    }

    public string CountryNoise
    {
        get { return null; }
    }

    public string Extras
    {
        get { return null; }
    }

    public string Drop
    {
        get { return null; }
    }

    public string Unknown
    {
        get { return null; }
    }

    /// <summary>
    /// Reading this property always throws. Callers must not touch it on this formatter.
    /// </summary>
    public string CompleteRule { get => throw new NotSupportedException(); }
    #endregion
}
