/*
 * Looks up a UK address by matching its parts or a free-text burst of it against the PAF engine,
 * and keeps the ranked candidates in m_results. The part-based constructors normalise the postcode
 * halves, pick the engine (the shared Static.PAFEngine unless one is passed in) and run
 * GetPAFAddressWeighted. The burst constructors hand off to GoBurst instead, and turn a
 * CountryException into countryFailed plus countryError. GetPAFAddressWeighted makes a first
 * matching pass and, when a postcode was recognised, up to two retries with other byte codes and
 * rule sets. Each retry runs only while IsResultValid rejects the list or ToLoose flags a lone hit
 * as loose.
 */
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Debugging;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Matching;
using static SydaVan.Core.Matching.MatchRules;
using Match = SydaVan.Core.Matching.Match;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;
using System;
using System.Collections.Generic;
namespace SydaVan.Core.PAF
{
    /// <summary>
    /// The burst base required for the Swift product.
    /// </summary>
    public partial class BurstBase : SydaVan.Core.PAF.Score.IAddressScorable
    {
        #region Code added for Book Generation

        /// <summary>
        /// Debugging flag
        /// </summary>
        protected bool m_debug = false;
        protected List<IField> m_topFields = null;
        protected List<IField> m_orgFields = null;
        protected List<IField> m_bnumFields = null;
        protected List<IField> m_subBuildingFields = null;
        protected List<IField> m_tfareFields = null;
        protected List<IField> m_townFields = null;
        protected List<IField> m_countyFields = null;

        private int lookupDepth = 8;
        protected internal bool m_dropOrg = false;
        protected internal bool m_timedOut = false;
        /// <summary>
        /// A new Match is built for every instance, from the MatchRules resource, when the object
        /// is created.
        /// </summary>
        protected internal Match m_matchEngine = new Match(SydaVan.Core.Matching.Resources.MatchRules);

        /// <summary>
        /// The building sub buildings post code split up
        /// </summary>
        protected internal BuildingInfo m_BuildingInput = null;

        protected internal string m_buildingNumber = null;
        protected internal string m_buildingRange = null;
        protected internal string m_postCode = null;
        protected UKCountry m_burstAddress = null;

        /// <summary>
        /// The m_prefer welsh.
        /// </summary>
        protected bool m_preferWelsh = false;

        /// <summary>
        /// Set only by the burst constructors when a CountryException is caught. Once set, ToLoose
        /// returns false for any input.
        /// </summary>
        private bool countryFailed = false;
        /// <summary>
        /// Refreshed from IsPostcode at the start of each GetPAFAddressWeighted run. It decides
        /// both the first rule set and whether the retry passes happen.
        /// </summary>
        private bool postcodeChecked = false;
        /// <summary>
        /// Holds the string-table message until a caught CountryException replaces it with that
        /// exception's text.
        /// </summary>
        private string countryError = StringTable.Lookup(19849);

        #endregion Code added for Book Generation

        #region Use Case 1

        private IncomingPostcodeState incomingPostcodeState = IncomingPostcodeState.Undefined;

        #endregion Use Case 1

        #region Use Case

        /// <summary>
        /// Array of the matching elements.
        /// </summary>
        private MatchElements[] matchElementTypes = new MatchElements[] {
                    MatchElements.Flat,
                    MatchElements.Block
                };

        #endregion Use Case

        #region Constructors

        /// <summary>
        /// Does no matching, so every field keeps its declared initial value.
        /// </summary>
        public BurstBase()
        {
        }

        /// <summary>
        /// use winforms engine field
        /// </summary>
        public BurstBase(string Outcode, string Incode, string Building, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false)
            : this(Outcode, Incode, Building, maxResults, settings, new Styling(), sw, timeBreakDown)
        {
        }

        /// <summary>
        /// Use winforms engine field
        /// </summary>
        public BurstBase(string Outcode, string Incode, string Building, int maxResults, Settings settings, Styling style, NanoStopwatch sw = null, bool timeBreakDown = false)
            : this(Outcode, Incode, Building, maxResults, settings, style, false, sw, timeBreakDown)
        {
        }

        /// <summary>
        /// Use winforms engine field
        /// </summary>
        public BurstBase(string Outcode, string Incode, string Building, int maxResults, Settings settings, Styling style, bool PreferWelsh, NanoStopwatch sw = null, bool timeBreakDown = false)
            : this(Outcode, Incode, null, Building, null, null, null, maxResults, settings, style, PreferWelsh, sw, timeBreakDown, false, null)
        {
        }

        /// <summary>
        /// Use Win Forms engine field
        /// </summary>
        public BurstBase(string Organisation, string BuildingName, string BuildingNumber, string TFare, string TFareDesc, string Town, string Outcode, string Incode, int maxResults, Settings settings, Styling style, NanoStopwatch sw = null, bool timeBreakDown = false)
        {
            // Unlike the parts constructor below, this one assigns neither m_style nor
            // m_preferWelsh, and it always uses the shared Static.PAFEngine.
            m_settings = settings;
            m_engine = Static.PAFEngine;
            // m_poBox is read here, before m_tFare, m_town and the postcode fields below are
            // assigned.
            m_matchableAddress = new MatchableAddress(Outcode, Incode, BuildingNumber, BuildingName, null, null, Organisation, this.m_poBox);
            m_tFare = TFare;
            m_tFareDesc = TFareDesc;
            m_town = Town;
            // The outcode has its spaces removed and is lower-cased, so "SW 1A " becomes "sw1a". A
            // null outcode stays null.
            m_outcode = (Outcode == null ? null : string.Copy(Outcode).Replace(" ", string.Empty).Trim().ToLowerInvariant());
            m_incode = (Incode == null ? null : string.Copy(Incode).Replace(" ", string.Empty).Trim().ToLowerInvariant());
            m_buildingNameWhole = (BuildingName == null ? null : string.Copy(BuildingName));
            m_buildingNumber = BuildingNumber;
            m_organisation = Organisation;
            m_subBuildingName = Organisation;
            // Passing sw != null as the debug flag means sw.Lap is only reached when a stopwatch
            // exists. The result list is kept through m_results rather than this return value.
            GetPAFAddressWeighted(sw != null, maxResults, sw, timeBreakDown);
        }

        /// <summary>
        /// Build from parts: with no engine passed in, the shared engine is used; dropOrg leaves the
        /// organisation out, as on a retry.
        /// </summary>
        public BurstBase(string Outcode, string Incode, string BuildingNumber, string BuildingName, string SubBuildingName, string Organisation, string POBox, int maxResults, Settings settings, Styling style, bool PreferWelsh, NanoStopwatch sw = null, bool timeBreakDown = false, bool dropOrg = false, PAFEngine pengine = null)
        {
            m_settings = settings;
            m_style = style;
            m_preferWelsh = PreferWelsh;
            m_dropOrg = dropOrg;
            // A null pengine falls back to the shared Static.PAFEngine.
            m_engine = pengine == null ? Static.PAFEngine : pengine;
            // When dropOrg is true, m_organisation is not assigned here. MatchableAddress then
            // receives whatever m_organisation already holds.
            if (!dropOrg)
                m_organisation = Organisation;
            m_poBox = POBox;
            // Built after the dropOrg check, so a dropped organisation never reaches the matchable
            // address.
            m_matchableAddress = new MatchableAddress(Outcode, Incode, BuildingNumber, BuildingName, SubBuildingName, null, m_organisation, this.m_poBox);
            m_outcode = (Outcode == null ? null : string.Copy(Outcode).Replace(" ", string.Empty).Trim().ToLowerInvariant());
            m_incode = (Incode == null ? null : string.Copy(Incode).Replace(" ", string.Empty).Trim().ToLowerInvariant());
            m_buildingNameWhole = (BuildingName == null ? null : string.Copy(BuildingName));
            m_buildingNumber = BuildingNumber;
            // Both the working sub-building name and the whole copy start from the same input
            // value.
            m_subBuildingName = m_subBuildingNameWhole = SubBuildingName;
            GetPAFAddressWeighted(sw != null, maxResults, sw, timeBreakDown);
        }

        /// <summary>
        /// Winforms engine field
        /// </summary>
        public BurstBase(string Organisation, Burst.Address.Burst burstAddress, int maxResults, Settings settings, Styling style, NanoStopwatch sw = null, bool timeBreakDown = false, bool dropOrg = false, PAFEngine pengine = null, bool debug = false)
        {
            // block is true when no engine was supplied, and only selects the shared engine.
            bool block = (pengine == null);
            m_engine = block ? Static.PAFEngine : pengine;
            // m_lite is set before GoBurst runs, so it stays true even if a CountryException ends
            // construction. In the free-text constructor it is set only after GoBurst succeeds.
            m_lite = true;

            m_debug = debug;
            m_dropOrg = dropOrg;

            try
            {
                GoBurst(Organisation, burstAddress, maxResults, settings, sw, timeBreakDown, m_engine);
            }
            catch (CountryException e)
            {
                // The failure is recorded instead of rethrown, so the object still gets built.
                // Later ToLoose calls then report false.
                countryFailed = true;

                countryError = e.ToString();
                return;
            }
        }

        /// <summary>
        /// winforms engine field
        /// </summary>
        public BurstBase(string address, int maxResults, Settings settings, Styling style, NanoStopwatch sw = null, bool timeBreakDown = false)
        {
            try
            {
                // The parse is inside the try, so a CountryException thrown while building the
                // Burst is caught as well.
                Burst.Address.Burst burstAddress = new Burst.Address.Burst(address, Country.Countrys.UK, style);

                // This overload gets a null engine and no organisation, and this constructor never
                // assigns m_engine itself.
                GoBurst(burstAddress, maxResults, settings, sw, timeBreakDown, null);

                m_lite = true;
            }
            catch (CountryException e)
            {
                countryFailed = true;

                countryError = e.ToString();
                return;
            }
        }

        #endregion Constructors

        #region Valid Address

        /// <summary>
        /// Ask if the burst item is a valid address, percentage matching defaults to 50
        /// </summary>
        /// <param name="perc"></param>
        /// <returns></returns>
        public bool IsResultValid(int perc = -1, List<FullAddress> results = null)
        {
            // -1 stands for "not given" and picks the instance's m_Perc.
            if (perc == -1)
                perc = m_Perc;

            // Without an explicit list, the results stored by the last successful weighted run are
            // judged.
            if (results == null)
                results = m_results;

            if (results == null || results.Count < 1)
                return false;

            // A single candidate is always accepted, since there is nothing to compare it with.
            if (results.Count == 1)
                return true;

            int first = results[0].Score.TotalScore;
            int second = results[1].Score.TotalScore;

            // This accepts the list when the top two scores tie or the first is below 60% of the
            // second, and either the first has the larger weighted total or the lower total score.
            // For example, first 40 and second 100 gives 40 < 60 and 40 < 100, so the list is
            // valid.
            if ((first == second || first < second * 0.6f)
                && (results[0].Score.WeightedTotal > results[1].Score.WeightedTotal || results[0].Score.TotalScore < results[1].Score.TotalScore))
                return true;

            // Otherwise the first score must be below perc percent of the second. For example,
            // first 80, second 100 and perc 50 gives 80 < 50, which is false.
            return first < second * (perc / 100f);
        }

        #endregion Valid Address

        #region Loosening

        #region New Rules

        public bool ToLoose(List<FullAddress> results, int buildLimit = 50, int orgLimit = 0)
        {
            // After a country failure, no list counts as loose.
            if (countryFailed)
                return false;

            if (results == null || results.Count < 1)
                return false;

            // Only a lone result is judged loose. Lists of two or more return false, and
            // IsResultValid handles those.
            if (results.Count != 1)
                return false;

            // The limits go straight to the result's own LooseMatch check. GetPAFAddressWeighted
            // passes 60 and 60.
            return results[0].LooseMatch(buildLimit, orgLimit);
        }

        #endregion New Rules

        #endregion Loosening

        #region Core Methods

        /// <summary>
        /// This method uses the weighting system and will always try to find at least one match.
        /// </summary>
        /// <param name="debug"></param>
        /// <param name="maxResults"></param>
        /// <param name="sw"></param>
        /// <param name="timeBreakDown"></param>
        /// <returns></returns>
        protected List<FullAddress> GetPAFAddressWeighted(bool debug, int maxResults, NanoStopwatch sw, bool timeBreakDown)
        {
            AddressCandidate[] tries;
            IStructuredSet matches;
            LDictionary<int, FullAddress> hittedAddresses;
            List<FullAddress> limitedL;
            RuleSet ruleSet;
            RuleSet ruleSet_Decimal;

            // The same eight candidate slots are passed to every pass below, so later passes work
            // on what earlier ones left in them.
            tries = new AddressCandidate[] {
                new AddressCandidate(), new AddressCandidate(), new AddressCandidate(), new AddressCandidate(),
                new AddressCandidate(), new AddressCandidate(), new AddressCandidate(), new AddressCandidate()
            };

            matches = null;
            hittedAddresses = null;
            limitedL = null;

            // The rejection lists are recreated on each run, so rejects from an earlier lookup do
            // not carry over.
            m_rejected = new List<FullAddress>();
            m_rejectedIDs = new OrderedSet();

            if (debug)
                sw.Lap(StringTable.Lookup(19867));

            DatabaseSettingsCheck.IsValidDatabase(DB.CurrentSettings);

            // The first pass uses the no-postcode rule set unless a postcode is recognised. The
            // merged rule set is used only by the Medium retry.
            postcodeChecked = IsPostcode();

            ruleSet = Static.ActivePositiveNOPCRuleSet;
            ruleSet_Decimal = Static.ActivePositiveMergedRuleSet;

            if (postcodeChecked)
                ruleSet = Static.ActivePositiveRuleSet;

            // matches, hittedAddresses and limitedL are passed by ref, so each pass can replace
            // them and the checks below see the latest pass's output.
            TryMatchAddresses(ByteCode.Maximum, tries, ref matches, ref hittedAddresses, ref limitedL, maxResults, ruleSet);

            if (postcodeChecked)
            {
                // A retry happens when the current list fails IsResultValid, or when its single
                // hit is too loose at limits 60/60.
                if (!IsResultValid(m_Perc, limitedL) || ToLoose(limitedL, 60, 60))
                    TryMatchAddresses(ByteCode.Medium, tries, ref matches, ref hittedAddresses, ref limitedL, maxResults, ruleSet_Decimal);

                // The NearMaximum pass goes back to the postcode rule set and is re-checked
                // against the Medium pass's output.
                if (!IsResultValid(m_Perc, limitedL) || ToLoose(limitedL, 60, 60))
                    TryMatchAddresses(ByteCode.NearMaximum, tries, ref matches, ref hittedAddresses, ref limitedL, maxResults, ruleSet);
            }

            // With no hits, a fresh empty list is returned and m_results keeps its previous value.
            if (hittedAddresses == null || hittedAddresses.Count == 0)
            {
                return new List<FullAddress>();
            }

            m_results = limitedL;

            return limitedL;
        }

        #endregion Core Methods
    }
}
