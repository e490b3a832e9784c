using System;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes
{
    /// <summary>
    /// The record as FullAddress reads it (IAddressItem): the same ids and codes under the names and
    /// types FullAddress uses. Counts and town data that this file does not hold read as absent.
    /// </summary>
    public partial class NewAddressItem
    {
        int IAddressItem.iAddressKey => AddressKey;
        /// <summary>
        /// Outcode id in the high 16 bits, incode id in the low bits; OutcodeID 3 and IncodeID 5
        /// give 3 * 65536 + 5 = 196613.
        /// </summary>
        int IAddressItem.iPostcodeKey => (OutcodeID << 16) + IncodeID;
        int IAddressItem.iRecordUniqueKey => ID;
        int IAddressItem.Index() => ID;
        /// <summary>
        /// All three checks guard the lookup; GetOIRecord below has none, so callers check
        /// HasOIRecord first.
        /// </summary>
        bool IAddressItem.HasOIRecord() => OrganisationKey > 0 && Static.OrganisationLUP != null && Static.OrganisationLUP.Contains(OrganisationKey);
        Tuple<string, string, string> IAddressItem.GetOIRecord() => Static.OrganisationLUP.Get(OrganisationKey);
        AddressStrings IAddressItem.AddressStrings => new AddressStrings(Outcode, Incode);
        AddressStrings IAddressItem.PAFHeaderSection => new AddressStrings(Outcode, Incode);
        int IAddressItem.LocalityType => SubBuildingNameID;
        int IAddressItem.BuildingNameType => BuildingNameID;
        int IAddressItem.DependentThoroughfareOrDependant => DependantThroughfareID;
        int IAddressItem.DependentDescriptorOrDoubleDependentLocalityID => DependantThroughfareDescriptorID;
        int IAddressItem.ThoroughfareOrMajorName => ThroughfareID;
        int IAddressItem.ThorofareDescriptorOrMajorNameDescriptor => ThroughfareDescriptorID;
        int IAddressItem.DoubleDependentLocalityID => LocalityKey;
        int IAddressItem.POBoxNumberID => POBoxNumberID;
        int IAddressItem.PostcodeHouseholdCount => NumberOfHouseholds;
        string IAddressItem.PostcodeType => PostCodeType;
        string IAddressItem.SmallUserOrganisationIndicator => SmallUSerOrganisationIndicator;
        int IAddressItem.Outcode => OutcodeID;
        int IAddressItem.Incode => IncodeID;
        int IAddressItem.PCHSCount => -1;
        int IAddressItem.PCOrgCount => -1;
        string IAddressItem.Organisation => string.Empty;
        string IAddressItem.PostTown => null;
        string IAddressItem.WelshFlag => " ";
        int IAddressItem.TownLOC => 0;
        int IAddressItem.PlaceKey => 0;
    }
}
