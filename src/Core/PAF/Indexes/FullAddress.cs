/*
 * Wraps one indexed address item and derives its building details, company details, organisation
 * data and a composite key on demand, caching each result in a field after the first read.
 * BuildingInfo and CompanyInfo share one Styling object with CleansedUpper casing, created by
 * whichever of the two runs first. OrganisationKey and OrganisationName share one cached tuple,
 * looked up by AddressKey. m_SubBuildingInfoPresent reads the cached building info directly, so
 * BuildingInfo must be read before it.
 */
using SydaVan.Core.Address;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Indexes.Compression;
using System;
using System.Diagnostics;
using System.Linq;
using SydaVan.Core.PAF.Score;

namespace SydaVan.Core.PAF.Indexes
{
    [DebuggerDisplay("String value is {ToString()}")]
    public partial class FullAddress : IAddressScorable, IFullAddress
    {
        /// <summary>
        /// Anyone can read this, but only code in this assembly can set it.
        /// </summary>
        public string MatchPattern
        {
            get
            {
                return this.matchPatternValue;
            }
            internal set
            {
                this.matchPatternValue = value;
            }
        }

        public string MatchRule
        {
            get
            {
                return this.matchRuleValue;
            }
            internal set
            {
                this.matchRuleValue = value;
            }
        }

        public FullAddress.AliasInfo Alias
        {
            get
            {
                return this.m_alias;
            }
        }

        /// <summary>
        /// Built once and cached in m_buildingInfo, so later reads return the same object,
        /// including any number promotion done below.
        /// </summary>
        public BuildingInfo BuildingInfo
        {
            get
            {
                bool flag = this.m_buildingInfo == null;
                if (flag)
                {
                    // The formatter's reformatted output is stored in m_addr before BuildingInfo
                    // is built from this address.
                    SydaVan.Core.Address.Burst.Formatter.Formatter formatter = new SydaVan.Core.Address.Burst.Formatter.Formatter(this, FormatterSettingsHolder.FormatterSettings);
                    this.m_addr = formatter.Reformatted(true);
                    // The style is shared with CompanyInfo, and whichever getter runs first
                    // creates it.
                    bool flag2 = this.m_style == null;
                    if (flag2)
                    {
                        this.m_style = new SydaVan.Core.Burst.Address.Styling();
                        this.m_style.Casing = SydaVan.Core.Burst.Base.Styling.CasingType.CleansedUpper;
                    }
                    this.m_buildingInfo = new BuildingInfo(this, this.m_style);
                    // A number is promoted only when every name, number and ident field, and the
                    // organisation name, are null or empty.
                    bool flag3 = new string[]
                    {
                        this.m_buildingInfo.BuildingName,
                        this.m_buildingInfo.BuildingNumber,
                        this.m_buildingInfo.BuildingNumberRange,
                        this.m_buildingInfo.BuildingNumberSuffix,
                        this.OrganisationName,
                        this.m_buildingInfo.SubBuildingName,
                        this.m_buildingInfo.BuildingIdent,
                        this.m_buildingInfo.SubBuildingIdent
                    }.All(string.IsNullOrEmpty);
                    if (flag3)
                    {
                        // Promotion also needs text in iBuildingNumber and no '¬' character in the
                        // numeric identifiers.
                        bool flag4 = !string.IsNullOrEmpty(this.m_buildingInfo.iBuildingNumber) && !this.m_buildingInfo.BuildingDescriptionNumericIdentifiers.Contains('¬');
                        if (flag4)
                        {
                            // For example, iBuildingNumber "12" with an empty iSubBuildingNumber
                            // gives BuildingNumber "12" and clears the three building i-fields. If
                            // iSubBuildingNumber is "3", BuildingNumber becomes "3" and only the
                            // sub-building i-fields are cleared.
                            bool flag5 = string.IsNullOrEmpty(this.m_buildingInfo.iSubBuildingNumber);
                            if (flag5)
                            {
                                this.m_buildingInfo.BuildingNumber = this.m_buildingInfo.iBuildingNumber;
                                this.m_buildingInfo.BuildingNumberRange = this.m_buildingInfo.iBuildingNumberRange;
                                this.m_buildingInfo.BuildingNumberSuffix = this.m_buildingInfo.iBuildingNumberSuffix;
                                this.m_buildingInfo.iBuildingNumber = null;
                                this.m_buildingInfo.iBuildingNumberRange = null;
                                this.m_buildingInfo.iBuildingNumberSuffix = null;
                            }
                            else
                            {
                                this.m_buildingInfo.BuildingNumber = this.m_buildingInfo.iSubBuildingNumber;
                                this.m_buildingInfo.BuildingNumberRange = this.m_buildingInfo.iSubBuildingNumberRange;
                                this.m_buildingInfo.BuildingNumberSuffix = this.m_buildingInfo.iSubBuildingNumberSuffix;
                                this.m_buildingInfo.iSubBuildingNumber = null;
                                this.m_buildingInfo.iSubBuildingNumberRange = null;
                                this.m_buildingInfo.iSubBuildingNumberSuffix = null;
                            }
                        }
                    }
                }
                return this.m_buildingInfo;
            }
        }

        /// <summary>
        /// Returns the same cached instance through the interface, so it triggers the same one-time
        /// build.
        /// </summary>
        public IBuildingInfo iBuildingInfo
        {
            get
            {
                return this.BuildingInfo;
            }
        }

        /// <summary>
        /// Built once with the shared style and cached; it is not rebuilt if the style changes
        /// later.
        /// </summary>
        public CompanyInfo CompanyInfo
        {
            get
            {
                bool flag = this.m_companyInfo == null;
                if (flag)
                {
                    bool flag2 = this.m_style == null;
                    if (flag2)
                    {
                        this.m_style = new SydaVan.Core.Burst.Address.Styling();
                        this.m_style.Casing = SydaVan.Core.Burst.Base.Styling.CasingType.CleansedUpper;
                    }
                    this.m_companyInfo = new CompanyInfo(this, this.m_style);
                }
                return this.m_companyInfo;
            }
        }

        public IAddressScorer Score
        {
            get
            {
                return this.m_Score;
            }
        }

        public IAddressItem AddressItem
        {
            get
            {
                return this.m_addressItem;
            }
        }

        /// <summary>
        /// ID comes from iAddressKey, while AddressKey below comes from iPostcodeKey.
        /// </summary>
        public int ID
        {
            get
            {
                return this.m_addressItem.iAddressKey;
            }
        }

        public int AddressKey
        {
            get
            {
                return this.m_addressItem.iPostcodeKey;
            }
        }

        /// <summary>
        /// Joins three parts: the postcode key formatted with a format string from the string
        /// table, the organisation key right-aligned to eight characters, and iRecordUniqueKey.
        /// </summary>
        public string PAFKey
        {
            get
            {
                int key = this.m_addressItem.iPostcodeKey;
                string keyText = key.ToString(StringTable.Lookup(20873));
                string organisationKey = this.OrganisationKey;
                // A null key becomes eight spaces after padding. A key longer than eight
                // characters is kept whole, so the total length can vary.
                if (organisationKey == null)
                {
                    organisationKey = "";
                }
                return keyText + organisationKey.PadLeft(8) + this.m_addressItem.iRecordUniqueKey;
            }
        }

        public string OrganisationKey
        {
            get
            {
                bool flag = this.OrganisationIndex == null;
                if (flag)
                {
                    // A missing entry is cached as a tuple of three nulls, so addresses with no
                    // organisation don't repeat the lookup.
                    this.OrganisationIndex = Resources.Static.OrganisationLUP.Contains(this.AddressKey) ? Resources.Static.OrganisationLUP.Get(this.AddressKey) : new Tuple<string, string, string>(null, null, null);
                }
                // Handles the case where Get itself returned null.
                bool flag2 = this.OrganisationIndex == null;
                string result;
                if (flag2)
                {
                    result = null;
                }
                else
                {
                    result = this.OrganisationIndex.Item1;
                }
                return result;
            }
        }

        public string OrganisationName
        {
            get
            {
                bool flag = this.OrganisationIndex == null;
                if (flag)
                {
                    // Uses the same cache as OrganisationKey, so whichever of the two runs first
                    // fills it for both. Item2 holds the name.
                    this.OrganisationIndex = Resources.Static.OrganisationLUP.Contains(this.AddressKey) ? Resources.Static.OrganisationLUP.Get(this.AddressKey) : new Tuple<string, string, string>(null, null, null);
                }
                bool flag2 = this.OrganisationIndex == null;
                string result;
                if (flag2)
                {
                    result = null;
                }
                else
                {
                    result = this.OrganisationIndex.Item2;
                }
                return result;
            }
        }

        /// <summary>
        /// Reads the field directly rather than the BuildingInfo property, so it throws a
        /// NullReferenceException until BuildingInfo has been read.
        /// </summary>
        protected internal bool m_SubBuildingInfoPresent
        {
            get
            {
                return this.m_buildingInfo.SubBuildingInfoPresent;
            }
        }

        /// <summary>
        /// Backs Score. Derived classes and code in this assembly can assign it.
        /// </summary>
        protected internal IAddressScorer m_Score;

        protected BuildingInfo m_buildingInfo;

        protected CompanyInfo m_companyInfo;

        protected SydaVan.Core.Burst.Address.Styling m_style;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string matchPatternValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string matchRuleValue;
    }
}
