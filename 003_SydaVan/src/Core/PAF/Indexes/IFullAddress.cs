namespace SydaVan.Core.PAF.Indexes
{
    /// <summary>
    /// A PAF address record as the burst reads it (FullAddress implements it).
    /// </summary>
    public interface IFullAddress
    {
        string ConcatenationType { get; }
        string OrganisationName { get; }
        string DepartmentName { get; }
        string SubBuildingName { get; }
        string BuildingName { get; }
        string BuildingNumber { get; }
        string Throughfare { get; }
        string ThroughfareDescriptor { get; }
        string DependantThroughfare { get; }
        string DependantThroughfareDescriptor { get; }
        string POBoxNumber { get; }
        string DoubleDependantLocality { get; }
        string DependantLocality { get; }
        string PostTown { get; }
        string PostCode { get; }
    }
}
