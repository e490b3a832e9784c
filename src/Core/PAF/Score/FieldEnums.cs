namespace SydaVan.Core.PAF.Score
{
    /// <summary>The kind of an address field being scored.</summary>
    public enum FieldType
    {
        Undefined,
        None,
        Organisation,
        Department,
        POBox,
        SubBuildingName,
        SubBuildingIdent,
        BuildingName,
        BuildingIdent,
        BuildingNumber,
        BuildingRange,
        RangeIdent,
        UnitIdent,
        Floor,
        FloorIdent,
        Block,
        BlockIdent,
        DepTFare,
        DepTFareIdent,
        TFare,
        TfareIdent,
        Town,
        County,
        Postcode,
        Extras
    }

    /// <summary>The part of the address a field belongs to.</summary>
    public enum FieldCategory
    {
        Undefined,
        Top,
        Town,
        County,
        Postcode
    }

    /// <summary>How a part of the address changed against the PAF record.</summary>
    public enum ChangeState
    {
        Undefined,
        UnChanged,
        NotPresent,
        Trivial,
        Formatting,
        Added,
        Removed,
        Minor,
        Major
    }

    /// <summary>How the postcode changed against the PAF record.</summary>
    public enum PostcodeChangeState
    {
        Undefined,
        Perfect,
        Modifed,
        Added
    }
}
