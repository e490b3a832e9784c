namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    /// <summary>
    /// The lookups the engine ranks by weight. The first six carry the numbers of the batch
    /// settings' Weight, which is cast to this one.
    /// </summary>
    public enum Weight
    {
        Postcode = 1,
        Tfare,
        Town,
        Organisation,
        Phrase,
        BuildingNumber,
        POPostcode,
        POTown
    }

    /// <summary>
    /// How buildings are matched; the numbers are those of the batch settings' MatchBuildings.
    /// </summary>
    public enum MatchBuildings
    {
        Exact = 1,
        OnetoOneA,
        OneAtoOneB,
        OnetoRange
    }
}
