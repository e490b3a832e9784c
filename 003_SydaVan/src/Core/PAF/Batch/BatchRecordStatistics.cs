/*
 * Serializable data shapes for a batch report, grouping job, process, contact, criteria, results
 * and per-record before/after data under BatchRecordStatistics. The beforeandafterdata constructor
 * compares a raw address record with the cleaned address it produces. It labels the record by
 * change state and adds one field pair per address part through mic, which skips pairs where both
 * sides are empty. Each field normalises both sides so that null or empty text becomes "". The
 * criteria constructor turns each flag into "true" or null, and address turns text into an array
 * of lines.
 */
using SydaVan.Core.Indexes;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;
using System.Collections.Generic;

namespace SydaVan.Core.PAF.Batch
{
    [System.Serializable]
    public class BatchRecordStatistics
    {
        public criteria criteria { get; set; }
        public JobDetails Job { get; set; }
        public process process { get; set; }
        public contact contact { get; set; }
        public BatchResults results { get; set; }
        public List<beforeandafterdata> beforeandafter { get; set; }
    }

    [System.Serializable]
    public class beforeandafterdata
    {
        public string URN { get; set; }
        public string category { get; set; }
        public List<field> fields { get; set; }

        public beforeandafterdata() { }

        /// <summary>
        /// The casts to AddressScorer throw InvalidCastException if either ChangeScore holds
        /// another type. When the raw record's MatchMethod is None, fields, URN and category all
        /// stay null.
        /// </summary>
        public beforeandafterdata(BurstFull addr, int id)
        {
            bool ChangeScoreMajors;
            bool ChangeScoreMinors;
            bool ChangeScoreAdded;
            string county;
            ReturnAddress a;
            AddressScorer score = (AddressScorer)addr.ChangeScore;

            if (score.MatchMethod != MatchMethod.None)
            {
                this.fields = new List<field>();
                this.URN = id.ToString();

                a = addr.GetCleanAddress();
                // The category is taken from the cleaned address's scorer, not from the raw
                // record's scorer tested above.
                score = (AddressScorer)a.ChangeScore;

                // The checks run in the order Major, Minor, Added. Any other ChangeState leaves
                // category null, while fields are still filled.
                ChangeScoreMajors = score.ChangeScoreMajors == ChangeState.Major;
                if (ChangeScoreMajors)
                {
                    this.category = "changed";
                }
                else
                {
                    ChangeScoreMinors = score.ChangeScoreMajors == ChangeState.Minor;
                    if (ChangeScoreMinors)
                    {
                        this.category = "reformatted";
                    }
                    else
                    {
                        ChangeScoreAdded = score.ChangeScoreMajors == ChangeState.Added;
                        if (ChangeScoreAdded)
                        {
                            this.category = "added";
                        }
                    }
                }

                // Each call's position sets the order of the pairs in fields. The left side is
                // rebuilt from the raw record and the right side is taken from the cleaned
                // address.
                mic(Organisation.Clean.Build(addr), a.Organisation);
                mic(Building.Clean.Build(addr), a.Building);
                mic(DependentLocality.Clean.Build(addr), a.DependentLocality);
                mic(SubBuilding.Clean.Build(addr, false), a.SubBuilding);

                // A null County becomes "", so the after text then starts with ", ".
                county = (a.County != null) ? a.County.ToString() : "";
                // County and postcode share one pair. Only the after side carries PostcodeSuffix.
                // Because the separators are literal, neither side is ever empty, so this pair is
                // always added. For example, with no county on either side the pair is (", " + raw
                // postcode, ", " + PostCode + ", " + PostcodeSuffix).
                mic($"{County.Clean.Build(addr)}, {PostCode.Clean.Build(addr)}",
                    $"{county}, {a.PostCode}, {a.PostcodeSuffix}");

                mic(Locality.Clean.Build(addr), a.Locality);
                mic(Country.Clean.Build(addr), a.Country);
            }
        }

        /// <summary>
        /// Adds a pair when at least one side has text, so a part that one side lacks still shows
        /// up. It relies on fields having been created first, which only happens inside the
        /// MatchMethod check.
        /// </summary>
        private void mic(string a, string b)
        {
            if ((a.IsNullOrEmpty() == false) || (b.IsNullOrEmpty() == false))
            {
                this.fields.Add(new field(a, b));
            }
        }
    }

    public class field
    {
        public string before { get; set; }
        public string after { get; set; }

        public field() { }

        /// <summary>
        /// Arguments are in before, after order, the same order mic passes them.
        /// </summary>
        public field(string Before, string After)
        {

            // A null or empty After is stored as "" rather than null. Other text passes through
            // Clean().
            string x = (After.IsNullOrEmpty() == false) ? After.Clean() : "";

            string y = (Before.IsNullOrEmpty() == false) ? Before.Clean() : "";

            this.after = x;
            this.before = y;
        }
    }

    public class criteria
    {
        public string postcodeenhancement { get; set; }
        public string adjustpartialmatches { get; set; }
        /// <summary>
        /// No constructor parameter sets retrywithoutboundonly, so it stays null unless assigned
        /// through the property.
        /// </summary>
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

        public criteria(bool PostcodeEnhancement, bool AdjustPartialMatches, bool Addbackcounties, bool Addressenhancement, bool Stricttopaddressmatching, bool Retainhousenames, bool Insertlondonlocations, bool Includecounties, bool Usetraditionalcounties, bool Breakoutworkingfarms, bool Addcompanies, bool Overwritecompanies, bool Removecompanies)
        {
            // A false flag becomes null rather than "false", so an unset option and an omitted one
            // look the same.
            this.postcodeenhancement = (PostcodeEnhancement == true) ? "true" : null;
            this.adjustpartialmatches = (AdjustPartialMatches == true) ? "true" : null;
            this.addbackcounties = (Addbackcounties == true) ? "true" : null;
            this.addressenhancement = (Addressenhancement == true) ? "true" : null;
            this.stricttopaddressmatching = (Stricttopaddressmatching == true) ? "true" : null;
            this.retainhousenames = (Retainhousenames == true) ? "true" : null;
            this.insertlondonlocations = (Insertlondonlocations == true) ? "true" : null;
            this.includecounties = (Includecounties == true) ? "true" : null;
            this.usetraditionalcounties = (Usetraditionalcounties == true) ? "true" : null;
            this.breakoutworkingfarms = (Breakoutworkingfarms == true) ? "true" : null;
            this.addcompanies = (Addcompanies == true) ? "true" : null;
            this.overwritecompanies = (Overwritecompanies == true) ? "true" : null;
            this.removecompanies = (Removecompanies == true) ? "true" : null;
        }
    }

    public class JobDetails
    {
        public string client { get; set; }
        public string Name { get; set; }

        public JobDetails() { }

        public JobDetails(string Client, string Name)
        {
            this.client = Client;
            this.Name = Name;
        }
    }

    public class process
    {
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
        public string Tel { get; set; }
        public string Fax { get; set; }
        public address address { get; set; }
        public string Www { get; set; }

        public contact() { }

        public contact(string Name, string Company, string Tel, string Fax, string Www, address Address)
        {
            this.Name = Name;
            this.company = Company;
            this.Tel = Tel;
            this.Fax = Fax;
            this.Www = Www;
            this.address = Address;
        }
    }

    public class address
    {
        public string[] Lines { get; set; }

        public address() { }

        public address(string Address)
        {
            // Splits on '\n' only, so "\r\n" input leaves a trailing '\r' on each line but the
            // last. A null Address throws NullReferenceException.
            this.Lines = Address.Split('\n');
        }

        public address(string[] Address)
        {
            // Stores the caller's array reference, so later changes to that array show through
            // Lines.
            this.Lines = Address;
        }

    }
}
