/*
 * Numbers fifteen address parts from 0 for Organisation to 14 for POBox, with separate entries for
 * names and their descriptors.
 */
namespace SydaVan.Core.Matching
{
    public enum MatchElements
    {
        Organisation = 0,
        Flat = 1,
        Block = 2,
        House = 3,
        BuildingName = 4,
        BuildingNameDescriptor = 5,
        Throughfare = 6,
        ThroughfareDescriptor = 7,
        QualTfare = 8,
        QualTfareDesc = 9,
        DependantLocality = 10,
        PostTown = 11,
        Outcode = 12,
        Incode = 13,
        POBox = 14,
    }
}
