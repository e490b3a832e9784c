using System;

namespace SydaVan.Core.PAF.Indexes
{
    /// <summary>
    /// One address record read from the PAF address files (NewAddressItem and the file items): the
    /// ids and codes that FullAddress resolves into its texts.
    /// </summary>
    public interface IAddressItem
    {
        int ID { get; }
        int iAddressKey { get; }
        /// <summary>
        /// FullAddress.AddressKey returns this value, and the organisation lookup is keyed on it.
        /// </summary>
        int iPostcodeKey { get; }
        int iRecordUniqueKey { get; }
        int Index();
        bool HasOIRecord();
        Tuple<string, string, string> GetOIRecord();
        AddressStrings AddressStrings { get; }
        AddressStrings PAFHeaderSection { get; }
        int LocalityType { get; }
        int BuildingNameType { get; }
        /// <summary>
        /// Held as ushort, so a building number ranges from 0 to 65535.
        /// </summary>
        ushort BuildingNumber { get; }
        int DependentThoroughfareOrDependant { get; }
        int DependentDescriptorOrDoubleDependentLocalityID { get; }
        int ThoroughfareOrMajorName { get; }
        int ThorofareDescriptorOrMajorNameDescriptor { get; }
        int DoubleDependentLocalityID { get; }
        int POBoxNumberID { get; }
        int PostcodeHouseholdCount { get; }
        string PostcodeType { get; }
        string ConcatenationType { get; }
        string DeliveryPointSuffix { get; }
        string SmallUserOrganisationIndicator { get; }
        int Outcode { get; }
        int Incode { get; }
        int PCHSCount { get; }
        int PCOrgCount { get; }
        string Organisation { get; }
        string PostTown { get; }
        string WelshFlag { get; }
        int TownLOC { get; }
        int PlaceKey { get; }
    }
}
