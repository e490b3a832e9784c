/*
 * Holds a batch run's report as plain data objects: the options used, job, processing run, contact
 * details, results and a before-and-after view of each changed record. beforeandafterdata compares
 * an input address with its matched address from the same BurstFull, files the record under a
 * change category and keeps one field pair per address part that has text on either side. field
 * and criteria turn missing or false input into fixed strings. Each class has a public
 * parameterless constructor, which XmlSerializer needs in order to rebuild a type.
 */
using SydaVan.Core.Address.Burst;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Score;
using SydaVan.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SydaVan.Core.PAF.Batch
{
    [Serializable()]
    public class BatchRecordStatistics
    {
        public criteria criteria { get; set; }
        public JobInfo Job { get; set; }
        public process process { get; set; }
        public contact contact { get; set; }
        public BatchResults results { get; set; }
        /// <summary>
        /// One entry per reported record, each built by the BurstFull constructor of
        /// beforeandafterdata.
        /// </summary>
        public List<beforeandafterdata> beforeandafter { get; set; }
    }

    [Serializable]
    public class beforeandafterdata
    {
        public string URN { get; set; }
        public string category { get; set; }
        public List<field> fields { get; set; }

        public beforeandafterdata() { }

        /// <summary>
        /// When addr has no Results, nothing is set, so fields, URN and category all stay null.
        /// </summary>
        public beforeandafterdata(BurstFull addr, int id)
        {
            if (addr.Results.Count != 0)
            {
                this.fields = new List<field>();
                this.URN = id.ToString();
                ReturnAddress a = addr.GetPAFedAddress();
                AddressScorer s = (AddressScorer)a.Score;

                // Major maps to "A", Minor to "B" and Added to "C". Any other ChangeState leaves
                // category null.
                if (s.AddressChanged == ChangeState.Major)
                {
                    this.category = "A";
                }
                else if (s.AddressChanged == ChangeState.Minor)
                {
                    this.category = "B";
                }
                else if (s.AddressChanged == ChangeState.Added)
                {
                    this.category = "C";
                }

                // Each Save pairs an input part with its matched counterpart, in this order. Pairs
                // that are blank on both sides are dropped, so list positions do not identify a
                // part.
                Save(addr.OrganisationName, a.OrganisationName);
                Save(addr.DepartmentName, a.DepartmentName);
                Save(addr.BuildingNumber, a.BuildingNumber);
                Save(addr.BuildingName, a.BuildingName);

                // A missing postcode becomes "" so it can sit in the joined string below.
                string postCode;
                if (a.PostCode != null)
                {
                    postCode = Trim.Safe(a.PostCode);
                }
                else
                {
                    postCode = "";
                }

                // Thoroughfare and dependant locality are compared as one line, and the matched
                // side is prefixed with the postcode. For example, "High Street" and "Northgate"
                // against postcode "AB1 2CD" give "High Street Northgate" before and "AB1 2CD High
                // Street Northgate" after. string.Join treats a null part as empty, so a missing
                // part still leaves its separating space.
                Save(string.Join(" ", new string[] { addr.TFareFull, addr.DLocality }),
                     string.Join(" ", new string[] { postCode, a.ThroughfareFull, a.DependantLocality }));
                Save(addr.m_county, a.County);
                Save(addr.Town, a.PostTown);
            }
        }

        /// <summary>
        /// Must run only after fields has been created, as the BurstFull constructor does. A null
        /// result from Trim.Safe counts as blank and is stored as "".
        /// </summary>
        private void Save(string Before, string After)
        {
            if (Trim.Safe(Before) == null && Trim.Safe(After) == null)
            {
                return;
            }

            string A = "";
            if (Trim.Safe(After) != null)
            {
                A = Trim.Safe(After);
            }

            string B = "";
            if (Trim.Safe(Before) != null)
            {
                B = Trim.Safe(Before);
            }

            // The field constructor applies the same null-to-"" rule again, so field values are
            // never null however a field is built.
            this.fields.Add(new field(B,A));
        }
    }

    public class field
    {
        public string before { get; set; }
        public string after { get; set; }

        public field() { }

        /// <summary>
        /// Keeps the trimmed text, or "" where Trim.Safe gives null, for both sides.
        /// </summary>
        public field(string Before, string After)
        {
            if (Trim.Safe(After) != null)
            {
                this.after = Trim.Safe(After);
            }
            else
            {
                this.after = "";
            }

            if (Trim.Safe(Before) != null)
            {
                this.before = Trim.Safe(Before);
            }
            else
            {
                this.before = "";
            }
        }
    }

    public class criteria
    {
        public string postcodeenhancement { get; set; }
        public string adjustpartialmatches { get; set; }
        public string retrywithoutboundonly { get; set; }
        public string addbackcounties { get; set; }
        public string addressenhancement { get; set; }
        public string stricttopaddressmatching { get; set; }
        public string retainhousenames { get; set; }
        public string insertlondonlocations { get; set; }
        public string includecounties { get; set; }
        public string usetraditionalcounties { get; set; }
        public string breakoutworkingfarms { get; set; }
        public string addcompanies { get; set; }
        public string overwritecompanies { get; set; }
        public string removecompanies { get; set; }

        public criteria() { }

        /// <summary>
        /// true becomes "Yes" and false becomes null. XmlSerializer leaves out null string
        /// properties by default, so only the options that are switched on appear.
        /// retrywithoutboundonly has no parameter here and stays null unless it is set later.
        /// </summary>
        public criteria(bool PostcodeEnhancement, bool AdjustPartialMatches, bool Addbackcounties,
                       bool Addressenhancement, bool Stricttopaddressmatching, bool Retainhousenames, bool Insertlondonlocations,
                       bool Includecounties, bool Usetraditionalcounties, bool Breakoutworkingfarms, bool Addcompanies,
                       bool Overwritecompanies, bool Removecompanies)
        {
            this.postcodeenhancement = PostcodeEnhancement ? "Yes" : null;
            this.adjustpartialmatches = AdjustPartialMatches ? "Yes" : null;
            this.addbackcounties = Addbackcounties ? "Yes" : null;
            this.addressenhancement = Addressenhancement ? "Yes" : null;
            this.stricttopaddressmatching = Stricttopaddressmatching ? "Yes" : null;
            this.retainhousenames = Retainhousenames ? "Yes" : null;
            this.insertlondonlocations = Insertlondonlocations ? "Yes" : null;
            this.includecounties = Includecounties ? "Yes" : null;
            this.usetraditionalcounties = Usetraditionalcounties ? "Yes" : null;
            this.breakoutworkingfarms = Breakoutworkingfarms ? "Yes" : null;
            this.addcompanies = Addcompanies ? "Yes" : null;
            this.overwritecompanies = Overwritecompanies ? "Yes" : null;
            this.removecompanies = Removecompanies ? "Yes" : null;
        }
    }

    public class JobInfo
    {
        public string client { get; set; }
        public string Name { get; set; }

        public JobInfo() { }

        public JobInfo(string Client, string Name)
        {
            this.client = Client;
            this.Name = Name;
        }
    }

    public class process
    {
        /// <summary>
        /// Stored exactly as passed in, with no date parsing or formatting.
        /// </summary>
        public string Date { get; set; }
        public string version { get; set; }

        public process() { }

        public process(string Date, string Version)
        {
            this.Date = Date;
            this.version = Version;
        }
    }

    public class contact
    {
        public string Name { get; set; }
        public string company { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public address address { get; set; }
        public string Website { get; set; }

        public contact() { }

        /// <summary>
        /// The short parameter names Tel and Www feed Telephone and Website.
        /// </summary>
        public contact(string Name, string Company, string Tel, string Fax, string Www, address Address)
        {
            this.Name = Name;
            this.company = Company;
            this.Telephone = Tel;
            this.Fax = Fax;
            this.Website = Www;
            this.address = Address;
        }
    }

    public class address
    {
        public string[] Lines { get; set; }

        public address() { }

        public address(string[] Address)
        {
            this.Lines = Address;
        }

        /// <summary>
        /// Splits only on '\n', so "Unit 1\nHigh St" gives two lines. With "\r\n" endings, each
        /// line but the last keeps a trailing '\r'. A null string throws NullReferenceException.
        /// </summary>
        public address(string Address)
        {
            this.Lines = Address.Split('\n');
        }
    }
}
