/*
 * Holds organisation and department text for a company address, with a styling choice and
 * Outcode/Incode values, and renders the two text values as one string. Each constructor stores
 * the style first, then passes its input strings to SingletonHolder helpers along with this
 * instance. When the values read back through SingletonHolder438.wuv and SingletonHolder439.wux
 * are both blank, the input is handed to SingletonHolder440.wuz as a fallback. SetFirstAddressLine
 * builds a UKCountry from a non-blank string and fills only the values that are still blank.
 * ToString reads the same two values back.
 */
using System.Linq;
using System.Text;


using SydaVan.Core;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.PAF; 

/// <summary>
/// Wrapper class for a Company  or Organisation address.
/// Allows for easy editing/parsing
/// </summary>

namespace SydaVan.Core.PAF

{
    public class CompanyInfo
    { 
        #region Fields
         
        string _OrganisationName;      
        string _DepartmantName;  
      
        /// <summary>
        /// Set before any helper runs, because SetFirstAddressLine passes it on when it builds the
        /// Company and Department lines.
        /// </summary>
        Styling _style;
        UKCountry _UKCountry;
        #endregion
        #region"Properties"

        public string OrganisationName
        {
            get { return _OrganisationName; }
            set { _OrganisationName = value; }
        }

        public string DepartmantName
        {
            get { return _DepartmantName; }
            set { _DepartmantName = value; }
        }
 

        public string Outcode { get; set; }

        public string Incode { get; set; }

        #endregion
        #region ViewModel 

        /// <summary>
        /// Derives two strings from addr through SingletonHolder435.wup and SingletonHolder436.wur
        /// and chains to the three-argument constructor, passing style unchanged.
        /// </summary>
        public CompanyInfo(Indexes.FullAddress addr, Styling style) : this(SingletonHolder435.wup(addr), SingletonHolder436.wur(addr), style)
        {

        }

        public CompanyInfo(string addr, Styling style)
        {
            _style = style;
            // The blank check below runs only after this call, so it sees whatever this call
            // stored.
            SingletonHolder437.wut(this, addr);

            if (string.IsNullOrWhiteSpace(SingletonHolder438.wuv(this)) && string.IsNullOrWhiteSpace(SingletonHolder439.wux(this)))
            {
                SingletonHolder440.wuz(this, addr);
            }
        }       

        public CompanyInfo(string OrgName, string DeptName, Styling style)
        {
            _style = style;
            SingletonHolder437.wut(this, OrgName);
            // The same helper is called again with DeptName, after the call with OrgName.
            SingletonHolder437.wut(this, DeptName);

            if (string.IsNullOrWhiteSpace(SingletonHolder438.wuv(this)) && string.IsNullOrWhiteSpace(SingletonHolder439.wux(this)))
            {
                SingletonHolder440.wuz(this, OrgName);
            }

            // Runs whether or not the fallback above ran.
            SingletonHolder441.wvb(this, DeptName);
        }
         

        void SetFirstAddressLine(string pc)
        {
            // For a null or whitespace input, nothing is built and _UKCountry keeps its previous
            // value.
            if (!string.IsNullOrWhiteSpace(pc))
            {
                _UKCountry = CountryFactory.tba();
                var Pc = are.tcg(pc, "", ara.tby(), arb.tca(), arc.tcc(), ard.tce(), _UKCountry); 

                SingletonHolder442.wvd(_UKCountry, Pc);
                SingletonHolder208.wdd(_UKCountry, Pc, false);

                //build CompanyNameLine
                if (string.IsNullOrWhiteSpace(SingletonHolder438.wuv(this)))
                {
                    // Only blank values are replaced, so text already set by a constructor is
                    // kept.
                    SingletonHolder440.wuz(this, SingletonHolder043.vql(_UKCountry, UKCountry.UKElement.Company, _style, false, -1, false));
                }
                //build DeptNameLine
                if (string.IsNullOrWhiteSpace(SingletonHolder439.wux(this)))
                {
                    SingletonHolder441.wvb(this, SingletonHolder043.vql(_UKCountry, UKCountry.UKElement.Department, _style, false, -1, false));
                }
            }
        }
        #endregion
        #region Overrides
        
        public override string ToString()
        {
            StringBuilder ab;
            string a;
            ab = StringBuilderFactory2.qti(50);
            // Reads the values back through the same holders the constructors use and tags them
            // with "C4 " and "D1 ".
            StringBuilderAppender.qss(ab, MessageFormatter2.FormatMessage("C4 ", SingletonHolder438.wuv(this)));
            StringBuilderAppender.qss(ab, StringTable.Lookup(20091));
            //D1
            StringBuilderAppender.qss(ab, MessageFormatter2.FormatMessage("D1 ", SingletonHolder439.wux(this)));
            a = BuilderText.qsw(ab);

            return a;

        }
        #endregion
    }
}
