/*
 * Contract for the premise and street details of one address: organisation whole, pattern and
 * rule, the thoroughfare and qualifying thoroughfare with their descriptor, ident and whole forms,
 * and the industrial estate. It also covers the building number in raw, plain and range forms,
 * building and sub-building names with idents, floor and block with idents, extras, outcode and
 * incode. Most members can be set; the organisation, pattern, rule, estate and
 * SubBuildingInfoPresent members are read-only.
 */
namespace SydaVan.Core.PAF
{
    public interface IBuildingInfo
    {
        string OrganisationWhole { get; }
        string Pattern { get; }
        string Rule { get; }
        string Throughfare { get; set; }
        string ThroughfareDescriptor { get; set; }
        string ThroughfareWhole { get; set; }
        string QualTfare { get; set; }
        string QualTfareIdent { get; set; }
        string QualTfareWhole { get; set; }
        string IndEstate { get; }
        string IndEstateIdent { get; }
        string IndustrialEstateWhole { get; }
        string BuildingNumberRaw { get; set; }
        string BuildingNumber { get; set; }
        string BuildingIdent { get; set; }
        string BuildingNumberRange { get; set; }
        string BuildingNameWhole { get; set; }
        string BuildingName { get; set; }
        string SubBuildingName { get; set; }
        string SubBuildingIdent { get; set; }
        string SubBuildingNameWhole { get; set; }
        string Floor { get; set; }
        string FloorIdent { get; set; }
        string Block { get; set; }
        string BlockIdent { get; set; }
        string Extras { get; set; }
        string BottomExtras { get; set; }
        string Outcode { get; set; }
        string Incode { get; set; }
        bool SubBuildingInfoPresent { get; }
    }
}
