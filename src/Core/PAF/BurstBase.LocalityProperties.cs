#define __GPC_SWIFTSORT_APPLICATION__

using SydaVan.LL;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.Indexes.Compression;
using System;
using System.Linq;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        #region Public Properties

        /// <summary>
        /// The estate and thoroughfare getters return their stored fields unchanged, with no
        /// trimming or null handling.
        /// </summary>
        public string IndEstateDescriptor
        {
            get
            {
                return m_indEstateDesc;
            }
        }

        public string IndEstateFull
        {
            get
            {
                return m_indEstateFull;
            }
        }

        public string DeptTFare
        {
            get
            {
                return m_deptTFare;
            }
        }

        public string DeptTFareDesc
        {
            get
            {
                return m_deptTFareDesc;
            }
        }

        public string DDLocality
        {
            get
            {
                return m_dDLocality;
            }
        }

        public string DLocality
        {
            get
            {
                return m_dLocality;
            }
        }

        public string Town
        {
            get
            {
                return m_town;
            }
        }

        public string POBox
        {
            get
            {
                return m_poBox;
            }
        }

        /// <summary>
        /// Full postcode joined from the outward and inward codes.
        /// </summary>
        public string PostCode
        {
            get
            {
                // A null result from PostcodeText.TrimToUpper leaves the cache empty, so the
                // concatenation runs again on the next read.
                if (m_postCode == null)
                {
                    // Built once on first read and cached; later changes to m_outcode or m_incode
                    // are not picked up. The single space separates the parts, so outcode "AB1"
                    // and incode "2CD" give "AB1 2CD" before PostcodeText.TrimToUpper is applied.
                    m_postCode = PostcodeText.TrimToUpper(String.Concat(m_outcode, " ", m_incode));
                }

                return m_postCode;
            }
        }

        public string Outcode
        {
            get
            {
                return m_outcode;
            }
        }

        public string Incode
        {
            get
            {
                return m_incode;
            }
        }

        /// <summary>
        /// What is returned for Delivery Point Suffix (DPS), will never contain the ranage of DPS that are in each outward code.
        /// </summary>
        /// <remarks>
        /// New search options, only give you single rows of data, as the DPS no longer comes back in the same Burst.
        /// As the purpose of Postcode, Startnumber and DPS is for rapid return, the only column used to match on is
        /// the first startnumber value. The PAF data is then already in DPS order. What this solution removes from us is
        /// a requirement to match the DPS of the postcode/startnumber to the one passed in by the user.
        /// </remarks>
        public string PAF_DeliveryPointSuffix { get => debugTextB; set => debugTextB = value; }

        #endregion // Public Properties

        /// <summary>
        /// Returns true only when both length rules hold.
        /// </summary>
        public bool IsPostcode()
        {
            // Checks lengths only, not characters: an outward code of at least two characters and
            // an inward code of exactly three. Throws if either code is null.
            var tempCheck = m_outcode.Length >= 2 && m_incode.Length == 3;

            if (!tempCheck)
            {
                return false;
            }

            return tempCheck;
        }
    }
}
