/*
 * Exposes the premise parts of an address (organisation, department, building number and name,
 * sub-building, thoroughfare, industrial estate) as read-only values from the class's backing
 * fields, for use through IAddressScorable. BuildingNumberRaw is the only member here that can be
 * set. SubBuildingName can optionally return a cleaned form of short sub-building names that begin
 * with '%'.
 */
using System;
using System.Linq;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF
{
    using SydaVan.Core.Address;
    using SydaVan.Core.PAF.Score;
    using System;

    public partial class BurstBase : IAddressScorable
    {
        public string OrganisationName
        {
            get { return m_organisation; }
        }

        public string DepartmentName
        {
            get { return m_departmentName; }
        }

        public string BuildingNumber
        {
            get { return m_buildingNumber; }
        }

        private string buildingNumberRaw;

        /// <summary>
        /// The setter stores any value, including null, without validation, and nothing here
        /// derives it from BuildingNumber.
        /// </summary>
        public string BuildingNumberRaw
        {
            get { return buildingNumberRaw; }
            set { buildingNumberRaw = value; }
        }

        /// <summary>
        /// Returns the Sub building Name. 
        /// If the clean argument is true and the sub building name is shorter than 6 chars and starts with '%', the separators are stripped from it.
        /// </summary>
        public string SubBuildingName(bool clean = false)
        {
            // Without cleaning, the stored value is returned unchanged, even when it is null.
            if (!clean)
                return m_subBuildingName;

            bool b = !String.IsNullOrEmpty(m_subBuildingName) && m_subBuildingName.Length < 6;
            if (b)
            {
                char c = m_subBuildingName[0];
                bool secondct = c == '%';
                // A short name that does not start with '%' falls through and is returned
                // unchanged.
                if (secondct)
                    return SeparatorStripper.Strip(m_subBuildingName, FieldSubs.separatorChars);
            }

            return m_subBuildingName;
        }

        public string BuildingNameWhole
        {
            get { return m_buildingNameWhole; }
        }

        public string BuildingName
        {
            get { return m_buildingName; }
        }

        public string BuildingIdent
        {
            get { return m_buildingNameIdentifier; }
        }

        public string SubBuildingIdentifier
        {
            get { return m_subBuildingIdentifier; }
        }

        public string TFare
        {
            get { return m_tFare; }
        }

        public string TFareDescriptor
        {
            get { return m_tFareDesc; }
        }

        public string TFareFull
        {
            get { return m_tFareFull; }
        }

        public string IndEstate
        {
            get { return m_indEstate; }
        }
    }
}
