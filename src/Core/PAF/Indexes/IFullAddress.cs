namespace SydaVan.Core.PAF.Indexes
{
    /// <summary>
    /// A PAF address as its readers (burst, formatter, matching) see it: the members of FullAddress.
    /// </summary>
    public interface IFullAddress
    {
        int ID { get; }
        /// <summary>
        /// In FullAddress this returns the postcode key; ID returns the address key.
        /// </summary>
        int AddressKey { get; }
        string OrganisationKey { get; }
        string OrganisationName { get; }
        string DepartmentName { get; }
        string POBoxNumber { get; }
        string SubBuildingName { get; }
        string BuildingName { get; }
        string BuildingNumber { get; }
        string DependantThroughfare { get; }
        string DependantThroughfareDescriptor { get; }
        string DependantThroughfareFull { get; }
        string Throughfare { get; }
        string ThroughfareDescriptor { get; }
        string ThroughfareFull { get; }
        string DoubleDependantLocality { get; }
        string DependantLocality { get; }
        string PostTown { get; }
        string PostCode { get; }
        string Outcode { get; }
        string Incode { get; }
        string PostCodeType { get; }
        string ConcatenationType { get; }
        string DeliveryPointSuffix { get; }
        string SmallUSerOrganisationIndicator { get; }
        /// <summary>
        /// Nullable, so callers must handle the case where no count is given.
        /// </summary>
        int? NumberOfHouseholds { get; }
        /// <summary>
        /// In FullAddress the first read runs the formatter and the building parse, and the result
        /// is then cached.
        /// </summary>
        IBuildingInfo iBuildingInfo { get; }
        System.Collections.Generic.IEnumerable<string> ThroughfareAlias { get; }
        System.Collections.Generic.IEnumerable<string> ThroughfareDescriptorAlias { get; }
        System.Collections.Generic.IEnumerable<string> PostTownLOCAlias { get; }
        System.Collections.Generic.IEnumerable<string> PostTownPNRREQAlias { get; }
    }
}
