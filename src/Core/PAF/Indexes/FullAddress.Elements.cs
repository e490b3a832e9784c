/*
 * Turns the numeric element IDs stored on m_addressItem into address text through a set of
 * read-only properties. Each getter resolves its ID on first read, through AddressStrings,
 * PAFHeaderSection or one of the Static lookup tables, and keeps the text in a backing field so
 * that later reads skip the lookup. Caching is keyed on null, so a lookup that yields null runs
 * again on the next read. The three locality properties share a single cached m_localityItem,
 * which is loaded by whichever of them is read first. The alias properties return a new enumerator
 * or holder object, bound to this address, on every read.
 */
using NLog;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;
using SydaVan.LL.SortMessages;
using System;
using System.Collections.Generic;

namespace SydaVan.Core.PAF.Indexes
{
    public partial class FullAddress : IAddressScorable, IFullAddress
    {
        public string DepartmentName
        {
            get
            {
                // The OI record tuple is built once; when the item has no OI record, a tuple of
                // three nulls is stored instead, so the check is not repeated on later reads.
                if (this.OrganisationIndex == null)
                {
                    this.OrganisationIndex = this.m_addressItem.HasOIRecord() ? this.m_addressItem.GetOIRecord() : new Tuple<string, string, string>(null, null, null);
                }
                if (this.OrganisationIndex != null)
                {
                    // Item3 of the OI tuple is the department; with no OI record it is the null
                    // from the placeholder tuple.
                    return this.OrganisationIndex.Item3;
                }
                return null;
            }
        }
        public string SubBuildingName
        {
            get
            {
                // A LocalityType of zero or below means there is no sub-building name: null is
                // returned and nothing is cached.
                if (this.m_addressItem.LocalityType > 0 && this.m_SubBuildingName == null)
                {
                    this.m_SubBuildingName = this.m_addressItem.AddressStrings.SubBuildingName(this.m_addressItem.LocalityType);
                }
                return this.m_SubBuildingName;
            }
        }
        public string BuildingName
        {
            get
            {
                if (this.m_addressItem.BuildingNameType > 0 && this.m_BuildingName == null)
                {
                    this.m_BuildingName = this.m_addressItem.AddressStrings.BuildingName(this.m_addressItem.BuildingNameType);
                }
                return this.m_BuildingName;
            }
        }
        public string BuildingNumber
        {
            get
            {
                if (this.m_BuildingNum == null)
                {
                    // A zero building number is cached as an empty string rather than null, so the
                    // zero case is also resolved only once.
                    if ((int)this.m_addressItem.BuildingNumber != 0)
                    {
                        this.m_BuildingNum = this.m_addressItem.AddressStrings.Number(this.m_addressItem.BuildingNumber);
                    }
                    else
                    {
                        this.m_BuildingNum = "";
                    }
                }
                return this.m_BuildingNum;
            }
        }
        public string DependantThroughfare
        {
            get
            {
                if (this.m_addressItem.DependentThoroughfareOrDependant > 0 && this.m_DependantThroughfare == null)
                {
                    // The dependent thoroughfare text comes from PAFHeaderSection, while its
                    // descriptor below comes from AddressStrings.
                    this.m_DependantThroughfare = this.m_addressItem.PAFHeaderSection.DependantThroughfare(this.m_addressItem.DependentThoroughfareOrDependant);
                }
                return this.m_DependantThroughfare;
            }
        }
        public string DependantThroughfareDescriptor
        {
            get
            {
                if (this.m_addressItem.DependentDescriptorOrDoubleDependentLocalityID > 0 && this.m_DependantThroughfareDescriptor == null)
                {
                    this.m_DependantThroughfareDescriptor = this.m_addressItem.AddressStrings.ThroughfareDescriptor(this.m_addressItem.DependentDescriptorOrDoubleDependentLocalityID);
                }
                return this.m_DependantThroughfareDescriptor;
            }
        }
        public string Throughfare
        {
            get
            {
                if (this.m_addressItem.ThoroughfareOrMajorName > 0 && this.m_Throughfare == null)
                {
                    // This uses the same PAFHeaderSection.DependantThroughfare lookup as the
                    // dependent thoroughfare, keyed here by ThoroughfareOrMajorName.
                    this.m_Throughfare = this.m_addressItem.PAFHeaderSection.DependantThroughfare(this.m_addressItem.ThoroughfareOrMajorName);
                }
                return this.m_Throughfare;
            }
        }
        public string ThroughfareDescriptor
        {
            get
            {
                if (this.m_addressItem.ThorofareDescriptorOrMajorNameDescriptor > 0 && this.m_ThroughfareDescriptor == null)
                {
                    this.m_ThroughfareDescriptor = this.m_addressItem.AddressStrings.ThroughfareDescriptor(this.m_addressItem.ThorofareDescriptorOrMajorNameDescriptor);
                }
                return this.m_ThroughfareDescriptor;
            }
        }
        public IEnumerable<string> ThroughfareAlias
        {
            get
            {
                // A new enumerator is built on each read and bound to this address through
                // Address, so separate callers never share enumeration state.
                TfareNameEnumerator enumerator = new TfareNameEnumerator(-2);
                enumerator.Address = this;
                return enumerator;
            }
        }
        public IEnumerable<string> ThroughfareDescriptorAlias
        {
            get
            {
                LinesEnumerator enumerator = new LinesEnumerator(-2);
                enumerator.Address = this;
                return enumerator;
            }
        }
        public IEnumerable<string> PostTownLOCAlias
        {
            get
            {
                // The holder is linked back through its owner field rather than an Address
                // property, but like the enumerators it is created anew on each read.
                PostTownLocAliasHolder holder = new PostTownLocAliasHolder(-2);
                holder.owner = this;
                return holder;
            }
        }
        public IEnumerable<string> PostTownPNRREQAlias
        {
            get
            {
                PartsEnumerator enumerator = new PartsEnumerator(-2);
                enumerator.owner = this;
                return enumerator;
            }
        }
        public string ThroughfareFull
        {
            get
            {
                // string.Concat treats null parts as empty, so a missing part still leaves the
                // space: a null descriptor with thoroughfare "Mill" gives " Mill", and both null
                // give " ".
                return string.Concat(new string[]
                {
                    this.ThroughfareDescriptor,
                    " ",
                    this.Throughfare
                });
            }
        }
        public string DependantThroughfareFull
        {
            get
            {
                // Follows the same joining rule as ThroughfareFull, applied to the dependent
                // thoroughfare pair.
                return string.Concat(new string[]
                {
                    this.DependantThroughfareDescriptor,
                    " ",
                    this.DependantThroughfare
                });
            }
        }
        public string DoubleDependantLocality
        {
            get
            {
                string result;
                // An ID of zero means no locality row, and all three locality properties return
                // null in that case without touching m_localityItem.
                if (this.m_addressItem.DoubleDependentLocalityID == 0)
                {
                    result = null;
                }
                else
                {
                    if (this.m_localityItem == null)
                    {
                        // GetFirst takes the key as a one-element int array; the row found is
                        // cached in m_localityItem and reused by DependantLocality and PostTown.
                        this.m_localityItem = Static.LocalityLUP.GetFirst(new int[]
                        {
                            this.m_addressItem.DoubleDependentLocalityID
                        });
                    }
                    result = this.m_localityItem.DoubleDependantLocality;
                }
                return result;
            }
        }
        public string DependantLocality
        {
            get
            {
                string result;
                if (this.m_addressItem.DoubleDependentLocalityID == 0)
                {
                    result = null;
                }
                else
                {
                    if (this.m_localityItem == null)
                    {
                        this.m_localityItem = Static.LocalityLUP.GetFirst(new int[]
                        {
                            this.m_addressItem.DoubleDependentLocalityID
                        });
                    }
                    // A DependantLocalityID of zero or below leaves m_DependantLocality null; when
                    // no row is found, the ?.ToString() also yields null, so the lookup runs again
                    // on the next read.
                    if (this.m_localityItem.DependantLocalityID > 0 && this.m_DependantLocality == null)
                    {
                        this.m_DependantLocality = Static.DependantLocality.GetFirst(new int[]
                        {
                            this.m_localityItem.DependantLocalityID
                        })?.ToString();
                    }
                    result = this.m_DependantLocality;
                }
                return result;
            }
        }
        public string PostTown
        {
            get
            {
                string result;
                if (this.m_addressItem.DoubleDependentLocalityID == 0)
                {
                    result = null;
                }
                else
                {
                    if (this.m_localityItem == null)
                    {
                        this.m_localityItem = Static.LocalityLUP.GetFirst(new int[]
                        {
                            this.m_addressItem.DoubleDependentLocalityID
                        });
                    }
                    // Unlike DependantLocality, there is no guard on PostTownID here, so the
                    // lookup runs for any ID and its result is cached only when non-null.
                    if (this.m_PostTown == null)
                    {
                        this.m_PostTown = Static.PostTownIDLUP.GetFirst(new int[]
                        {
                            this.m_localityItem.PostTownID
                        })?.ToString();
                    }
                    result = this.m_PostTown;
                }
                return result;
            }
        }
        public string Outcode
        {
            get
            {
                // Outcode and Incode are copied from AddressStrings on first read and kept unless
                // the value copied was null.
                if (this.m_Outcode == null)
                {
                    this.m_Outcode = this.m_addressItem.AddressStrings.Outcode;
                }
                return this.m_Outcode;
            }
        }
        public string Incode
        {
            get
            {
                if (this.m_Incode == null)
                {
                    this.m_Incode = this.m_addressItem.AddressStrings.Incode;
                }
                return this.m_Incode;
            }
        }
        public string POBoxNumber
        {
            get
            {
                if (this.m_POBoxNumber == null)
                {
                    // The PO box text is formatted from the POBoxNumberIDLUP table and the item
                    // returned by GetPOBoxItem.
                    string poBoxNumber = PAFRecordOI.FormatPOBoxNumber(Static.POBoxNumberIDLUP, GetPOBoxItem());
                    if (poBoxNumber == null)
                    {
                        // A null result is replaced with an empty string, so the cache holds a
                        // non-null value and the formatting runs only once per address.
                        poBoxNumber = "";
                    }
                    this.m_POBoxNumber = poBoxNumber;
                }
                return this.m_POBoxNumber;
            }
        }
    }
}
