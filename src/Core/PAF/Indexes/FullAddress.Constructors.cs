/*
 * Holds the state of an address built from one record: cached text parts, field lists and lookup
 * results, with constructors, pass-through record properties, a loose-match test and a flat text
 * form. The first constructor stores only the record and the alias flag, and the copy constructor
 * takes over another instance's cached texts, lists and lookups. The postcode-level properties
 * read the record on each access, LooseMatch combines the record's postcode counts with whether a
 * score has been set, and ToString joins the formatted parts and ends with the UDPRN.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using SydaVan.Core.Burst;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;
using System.Collections.Generic;
using SydaVan.LL;

namespace SydaVan.Core.PAF.Indexes
{
    public partial class FullAddress : IAddressScorable, IFullAddress
    {
 
        protected internal int m_RMTopFieldCount = 0;
        protected IAddressItem m_addressItem = null;
        protected internal List<Field> m_buildingFields = null;
        protected List<IField> m_topFields = null;
        protected List<IField> m_townFields = null;
        protected List<IField> m_countyFields = null;
        protected List<IField> m_bnameOrgFields = null;
        protected List<IField> m_bnumFields = null;
        protected List<IField> m_tfareFields = null;
        protected List<IField> m_subBuildingFields = null;

        protected Tuple<String, String, String> OrganisationIndex = null;

        protected LocalityLookup.PAFLocalityItem m_localityItem = null;
        protected String m_SubBuildingName = null;
        protected String m_BuildingName = null;
        protected String m_DependantThroughfare = null;
        protected String m_BuildingNum = null;
        protected String m_DependantThroughfareDescriptor = null;
        protected String m_Throughfare = null;
        protected String m_ThroughfareDescriptor = null;
        protected String m_DependantLocality = null;
        protected String m_PostTown = null;
        protected String m_Outcode = null;
        protected String m_Incode = null;
        protected String m_POBoxNumber = null;
        protected bool m_incAlias = false;
        protected string m_addr = null;

        protected AliasInfo m_alias = null;

        /// <summary>
        /// Reads an address record: its texts are resolved from the record's ids when first read.
        /// </summary>
        public FullAddress(IAddressItem item, bool incAlias = true, bool lite = false)
        {
            m_addressItem = item;
            m_incAlias = incAlias;
        }

        /// <summary>
        /// Computed through the UDPRN helper on every read, not stored on the instance.
        /// </summary>
        public int UDPRN => PAF.UDPRN.GetUDPRN(this);

        /// <summary>
        /// Returns the record's PO box id, not the box number text kept in m_POBoxNumber.
        /// </summary>
        int GetPOBoxItem() => this.m_addressItem.POBoxNumberID;

        /// <summary>The building number and the ends of its range, as numbers.</summary>
        internal BuildingNumbers.Parts Numbers => BuildingNumbers.GetParts(this.BuildingNumber, this.BuildingInfo.BuildingNumberRange);
        internal string BuildingNumberSuffix => this.BuildingInfo.BuildingNumberSuffix;
        /// <summary>
        /// The number read from the sub-building name, or 0 when the helper finds none.
        /// </summary>
        internal int SubBuildingNumber => BuildingNumbers.GetBuildingNumber(this.SubBuildingName) ?? 0;
        /// <summary>
        /// Reference fields are assigned, not cloned, so both instances share the same field lists,
        /// alias info, locality item and organisation tuple; a change made to a list through one is
        /// seen through the other. The alias flag is taken from the source instance.
        /// </summary>
        public FullAddress(FullAddress fa, bool incAlias = true, bool lite = false)
        {
            m_SubBuildingName = fa.m_SubBuildingName;
            m_BuildingName = fa.m_BuildingName;
            m_DependantThroughfare = fa.m_DependantThroughfare;
            m_BuildingNum = fa.m_BuildingNum;
            m_DependantThroughfareDescriptor = fa.m_DependantThroughfareDescriptor;
            m_Throughfare = fa.m_Throughfare;
            m_ThroughfareDescriptor = fa.m_ThroughfareDescriptor;
            m_DependantLocality = fa.m_DependantLocality;
            m_PostTown = fa.m_PostTown;
            m_Outcode = fa.m_Outcode;
            m_Incode = fa.m_Incode;
            m_POBoxNumber = fa.m_POBoxNumber;
            m_style = fa.m_style;
            m_incAlias = fa.m_incAlias;
            m_addr = fa.m_addr;
            m_alias = fa.m_alias;
            m_buildingFields = fa.m_buildingFields;
            m_topFields = fa.m_topFields;
            m_townFields = fa.m_townFields;
            m_addressItem = fa.m_addressItem;
            m_localityItem = fa.m_localityItem;
            OrganisationIndex = fa.OrganisationIndex;
            m_buildingInfo = fa.m_buildingInfo;
            m_companyInfo = fa.m_companyInfo;
        }
    
        public string PostCode
        {
            get
            {
                // Outcode and incode joined by a single space; a null part formats as empty, so
                // the space is still written.
                return string.Format("{0} {1}", this.Outcode, this.Incode);
            }

        }
        /// <summary>
        /// This property and the four after it read the record directly each time, with nothing
        /// cached.
        /// </summary>
        public int? NumberOfHouseholds
        {
            get
            {
                return m_addressItem.PostcodeHouseholdCount;
            }
        }
        public string PostCodeType
        {
            get
            {
                return m_addressItem.PostcodeType;
            }
        }

        public string ConcatenationType
        {
            get {
                return m_addressItem.ConcatenationType;
            }

        }
        public string DeliveryPointSuffix
        {
            get
            {
                return m_addressItem.DeliveryPointSuffix;
            }

        }
        public string SmallUSerOrganisationIndicator
        {
            get
            {
                return m_addressItem.SmallUserOrganisationIndicator;
            }

        }

        public bool LooseMatch()
        {
            // An org limit of -1 switches off the organisation-count branch, so this overload can
            // pass only on the household count (or the unknown-postcode case) once a score exists.
            return LooseMatch(50, -1);
        }
        /// <summary>
        /// Either limit set to -1 disables its test, and a count of -1 on the record means it is
        /// not known. The limits are checked only when a score has been set; with no score they are
        /// taken as met.
        /// </summary>
        public bool LooseMatch(int buildingLimit, int orgLimit)
        {
            bool withinLimits = true;
            if (this.m_Score != null)
            {
                // Both postcode halves at -1 pass outright, before any count is looked at.
                if ((this.m_addressItem.Outcode == -1)
                    && (this.m_addressItem.Incode == -1))
                {
                    withinLimits = true;
                }
                else if ((buildingLimit != -1)
                    && (this.m_addressItem.PCHSCount != -1)
                    && (this.m_addressItem.PCHSCount < buildingLimit))
                {
                    withinLimits = true;
                }
                else if ((orgLimit != -1)
                    && (this.m_addressItem.PCOrgCount != -1))
                {
                    withinLimits = this.m_addressItem.PCOrgCount < orgLimit;
                }
                else
                {
                    withinLimits = false;
                }
            }
            if (withinLimits == false)
            {
                return false;
            }
            // Even when the limits are met, an organisation text that contains '¬' fails the
            // match.
            if (this.m_addressItem.Organisation.Contains('¬') == true)
            {
                return false;
            }

            return true;
        }
        public override string ToString()
        {
            string Value = null;
            {
                // The UDPRN is read before the concatenation and becomes the last item of the
                // result.
                int udprn = this.UDPRN;
                // The order of parts here fixes the layout of the text: organisation, department,
                // sub-building, building name, number, dependent thoroughfare, thoroughfare, post
                // town, outcode, incode, a string table entry, then the UDPRN.
                Value = String.Concat(new string[] {
                  PAFUtilities.InnerLargeUDPRecordFormat(this, this.OrganisationName),
                  PAFUtilities.InnerLargeUDPRecordFormat(this, this.DepartmentName),
                  PAFUtilities.InnerLargeUDPRecordFormat(this, m_SubBuildingName),
                  PAFUtilities.InnerLargeUDPRecordFormat(this, this.BuildingName),
                  PAFUtilities.InnerLargeUDPRecordFormat(this, this.BuildingNumber),
                  PAFUtilities.InnerLargeUDPRecordFormat(this, this.DependantThroughfare),
                  PAFUtilities.InnerLargeUDPRecordFormat(this, this.Throughfare),
                  PAFUtilities.InnerLargeUDPRecordFormat(this, this.PostTown),
                  PAFUtilities.InnerLargeUDPRecordFormat(this, this.Outcode),
                  PAFUtilities.InnerLargeUDPRecordFormat(this, this.Incode),
                  StringTable.Lookup(21455),
                  udprn.ToString()
                  });
            }

            return Value;

        }
       
    }
}
