/*
 * Exposes the address parts held in this partial class's fields as read-only properties for its
 * IAddressScorable role. The one writable member and the one method are the exceptions: a settable
 * raw building number, and a sub-building name that can be returned cleaned.
 */
using System;
using System.Linq;

using SydaVan.Core.Burst.Address;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.Burst.Address.Loader;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.PAF.Expressions;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        public string OrganisationName { get { return m_organisation; } }
        public string DepartmentName { get { return m_departmentName; } }
        public string BuildingNumber { get { return m_buildingNumber; } }

        /// <summary>
        /// Unlike the neighbouring read-only properties, this can be set, and it reads and writes
        /// debugTextFirst rather than m_buildingNumber.
        /// </summary>
        public string BuildingNumberRaw { get { return debugTextFirst; } set { debugTextFirst = value; } }



        public string SubBuildingName(bool clean = false)
        {
            // Cleaning applies only to non-blank names shorter than six characters; longer or
            // blank names come back unchanged.
            if (clean && m_subBuildingName.IsNotNullOrWhiteSpace() && (m_subBuildingName.Length < 6))
            {
                char c = m_subBuildingName.FirstOrDefault();
                // Only a name starting with '%' has FieldSubs.separatorChars trimmed from both
                // ends; otherwise it is returned as stored.
                if (c == '%') { return m_subBuildingName.Trim(FieldSubs.separatorChars); }
                else { return m_subBuildingName; }
            }
            else { return m_subBuildingName; }
        }



        public string BuildingNameWhole { get { return m_buildingNameWhole; } }
        public string BuildingName { get { return m_buildingName; } }
        public string BuildingIdent { get { return m_buildingNameIdentifier; } }
        public string SubBuildingIdentifier { get { return m_subBuildingIdentifier; } }


        #region "Commercial an Industrial"
        public string TFare { get { return m_tFare; } }
        public string TFareDescriptor { get { return m_tFareDesc; } }
        public string TFareFull { get { return m_tFareFull; } }
        public string IndEstate { get { return m_indEstate; } }

        #endregion



    }

}
