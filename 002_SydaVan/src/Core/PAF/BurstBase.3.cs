/*
 * Exposes address fields as read-only properties, builds and caches an upper-case postcode from
 * its outward and inward parts, checks whether those parts have postcode-like lengths, and stores
 * the delivery point suffix in debugTextSecond.
 */
using SydaVan.Core.PAF.Score;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        public string IndEstateDescriptor => m_indEstateDesc;
        public string IndEstateFull => m_indEstateFull;
        public string DeptTFare => m_deptTFare;
        public string DeptTFareDesc => m_deptTFareDesc;
        public string DDLocality => m_dDLocality;
        public string DLocality => m_dLocality;
        public string Town => m_town;
        public string POBox => m_poBox;
        public string PostCode
        {
            get
            {
                if (m_postCode != null)
                    return m_postCode;
                // Built on first read, then cached. For example, outcode "ab1" and incode "2cd"
                // give "AB1 2CD". The cached value is returned from then on, even if either part
                // changes.
                m_postCode = $"{m_outcode} {m_incode}".ToUpper();
                return m_postCode;
            }
        }

        public string Outcode => m_outcode;

        public string Incode => m_incode;

        public bool IsPostcode()
        {
            // True only when the outcode has at least two characters and the incode exactly three.
            // A null part throws.
            var postCode = m_outcode.Length > 1 && m_incode.Length == 3;
            return postCode;
        }
        public string PAF_DeliveryPointSuffix
        {
            // Shares storage with debugTextSecond, so any write to that field changes this value
            // too.
            get => debugTextSecond;
            set => debugTextSecond = value;
        }
    }
}
