/*
 * Splits free-text company lines into an organisation name and a department name by running each
 * string through the UK address parser and reading back its Company and Department elements. The
 * constructors pass one or two strings to GetDept, which fills each name only while it is still
 * empty. If parsing yields neither name, the raw organisation text becomes the organisation.
 * ToString joins the two names with a string loaded by number.
 */
#region

using System.Text;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.PAF.Indexes;

#endregion

namespace SydaVan.Core.PAF
{
    public class CompanyInfo
    {
        private string CompanyName;

        public string OrganisationName
        {
            get => CompanyName;
            set => CompanyName = value;
        }

        private string DepartName;
        private Styling style;
        private UKCountry country;

        public string DepartmantName
        {
            get => DepartName;
            set => DepartName = value;
        }

        public string Outcode { get; set; }

        public string Incode { get; set; }

        public CompanyInfo(FullAddress addr, Styling style)
            : this(addr.OrganisationName, addr.DepartmentName, style)
        {
        }

        public CompanyInfo(string addr, Styling style)
        {
            // The style must be set before GetDept runs, because GetDept passes it to
            // GetElementData.
            this.style = style;
            this.GetDept(addr);

            if (string.IsNullOrEmpty(this.OrganisationName) && string.IsNullOrEmpty(this.DepartmantName))
            {
                this.OrganisationName = addr;
            }
        }

        public CompanyInfo(string OrgName, string DeptName, Styling style)
        {
            this.style = style;
            this.GetDept(OrgName);
            this.GetDept(DeptName);

            if (string.IsNullOrEmpty(this.OrganisationName) && string.IsNullOrEmpty(this.DepartmantName))
            {
                this.OrganisationName = OrgName;
            }

            // The department is stored exactly as passed in. This replaces any department GetDept
            // found, even when DeptName is empty.
            this.DepartmantName = DeptName;
        }
        
        private void GetDept(string d)
        {
            // Null or empty input leaves both names unchanged, so a missing department string is
            // simply skipped.
            if (string.IsNullOrEmpty(d))
            {
                return;
            }

            // Each call builds a fresh parser, so the field keeps only the parse of the last
            // string.
            this.country = new UKCountry();
            Paragraph vi = new Paragraph(d, "", SydaVan.Core.Burst.Address.Resources.SecondarySplit, SydaVan.Core.Burst.Address.Resources.Split, SydaVan.Core.Burst.Address.Resources.SplitKeep, SydaVan.Core.Burst.Address.Resources.SplitAttached, this.country);
            this.country.SetParagraph(vi);
            this.country.FindDBMatches(vi, null, false);

            // Only an empty name is filled. For example, if OrgName parses to a company, any
            // company found later in DeptName is ignored.
            if (string.IsNullOrEmpty(this.OrganisationName))
            {
                this.OrganisationName = this.country.GetElementData(UKCountry.UKElement.Company, this.style, false, -1, false);
            }

            if (string.IsNullOrEmpty(this.DepartmantName))
            {
                this.DepartmantName = this.country.GetElementData(UKCountry.UKElement.Department, this.style, false, -1, false);
            }
        }

        public override string ToString()
        {
            var _sb = new StringBuilder(50);
            
            _sb.Append(string.Format("{0}", this.OrganisationName));
            _sb.Append(PayloadLoader.GetString(53229));
            _sb.Append(string.Format("{0}", this.DepartmantName));
            
            return _sb.ToString();
        }
    }
}
