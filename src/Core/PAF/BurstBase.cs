/*
 * Holds an address split into its parts (organisation, building, sub-building, floor, block,
 * thoroughfare, locality, town, county, PO box and the two postcode halves), together with the
 * lists of accepted and rejected candidate addresses and the settings and engines used to produce
 * them. Read-only properties expose this state. Two of them derive a value: MatchStatus classifies
 * the outcome from the size of the result list, and IncomingPostcodeStatus classifies the supplied
 * postcode from its outcode and incode. The fields are protected or protected internal, so other
 * code can set them; the properties only read them, except IncomingPostcodeStatus, which caches
 * what it works out.
 */
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Score;
using Match = SydaVan.Core.Matching.Match;
using System.Collections.Generic;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        #region Properties


        /// <summary>
        /// True when either the sub-building identifier or the sub-building name is non-empty per
        /// string.IsNullOrEmpty; false only when both are.
        /// </summary>
        protected internal bool m_subBuildingInfoPresent { get { return (!string.IsNullOrEmpty(this.m_subBuildingIdentifier) ||
                !string.IsNullOrEmpty(this.m_subBuildingName)); } }

        public bool TimedOut { get { return m_timedOut; } }

        internal Match MatchEngine { get { return m_matchEngine; } }

        /// <summary>
        /// Returns countryFailed as it stands, as DeducedCountry below does with countryError, so
        /// both reflect whatever those fields hold at the moment of reading.
        /// </summary>
        public bool Overseas { get { return countryFailed; } }

        /// <summary>
        /// Deduced country
        /// </summary>
        public string DeducedCountry { get { return countryError; } }

        /// <summary>
        /// Match Status
        /// </summary>
        public MatchState MatchStatus
        {
            // No results and a null list both report Unmatched, so callers can use it to detect a
            // failed lookup from this property.
            get
            {
                // The list comes through the Results property, and a null list leaves the count at
                // zero.
                var v_foundLength = Results;
                int v_noResults = 0;

                if (v_foundLength != null)
                {
                    v_noResults = Results.Count;
                }

                if (v_noResults == 0)
                {
                    return MatchState.Unmatched;
                }
                // A single result is Full whatever the validity check says, so IsResultValid is
                // only consulted for two or more results. With three results, for example, the
                // status is Full when IsResultValid(m_Perc, null) returns false and Partial when
                // it returns true.
                if (v_noResults == 1 || IsResultValid(m_Perc, null) == false)
                {
                    return MatchState.Full;
                }
                return MatchState.Partial;
            }
        }

        public IncomingPostcodeState IncomingPostcodeStatus
        {
            get
            {
                // The state is worked out once and stored in incomingPostcodeState. While that
                // field holds anything other than Undefined, the getter returns it without looking
                // at m_outcode or m_incode again, so later changes to those fields are not
                // reflected unless the field is set back to Undefined.
                if (incomingPostcodeState == IncomingPostcodeState.Undefined)
                {
                    if (string.IsNullOrEmpty(m_outcode) && string.IsNullOrEmpty(m_incode))
                    {
                        incomingPostcodeState = IncomingPostcodeState.None;
                    }
                    else
                    {
                        // This branch is reached only when at least one half is non-empty. An
                        // empty incode with an outcode such as "SW1A" gives OutboundOnly, while
                        // any non-empty incode gives Full, even if the outcode is empty.
                        if (string.IsNullOrEmpty(m_incode))
                        {
                            incomingPostcodeState = IncomingPostcodeState.OutboundOnly;
                        }
                        else
                        {
                            incomingPostcodeState = IncomingPostcodeState.Full;
                        }
                    }
                }
                return incomingPostcodeState;
            }
        }

        public Settings Settings
        {
            get
            {
                return this.m_settings;
            }
        }

        public UKCountry BurstAddress
        {
            get
            {
                return m_burstAddress;
            }
        }

        public List<SydaVan.Core.PAF.Indexes.FullAddress> Results
        {
            get
            {
                return m_results;
            }
        }

        public List<SydaVan.Core.PAF.Indexes.FullAddress> Rejected { get { return m_rejected; } }

        #endregion

        #region Aux data
        /// <summary>
        /// MatchStatus passes this as the first argument to IsResultValid. Being const, it is fixed
        /// at compile time for this class and any derived class.
        /// </summary>
        protected const int m_Perc = 50;
        protected List<SydaVan.Core.PAF.Indexes.FullAddress> m_results;
        protected List<SydaVan.Core.PAF.Indexes.FullAddress> m_rejected;
        protected OrderedSet m_rejectedIDs;
        protected  int m_maxResults;
        protected  MatchableAddress m_matchableAddress;
        protected  PAFEngine m_engine;
        protected internal bool m_lite;
        protected Settings m_settings;
        #endregion

        #region Burst Address Data

        protected internal string m_organisation;
        protected internal string m_departmentName;
        protected internal string m_buildingNameWhole;
        protected internal string m_buildingNameIdentifier;
        protected internal string m_buildingName;
        protected internal string m_subBuildingName;
        protected internal string m_subBuildingIdentifier;
        protected internal string m_subBuildingNameWhole;
        protected internal string m_Floor;
        protected internal string m_FloorIdentifier;
        protected internal string m_Block;
        protected internal string m_BlockIdentifier;
        protected internal string m_tFare;
        protected internal string m_tFareDesc;
        protected internal string m_tFareFull;
        protected internal string m_originalTFareDesc;
        protected internal string m_originalTown;
        protected internal string m_deptTFare;
        protected internal string m_deptTFareDesc;
        protected internal string m_deptTFareFull;
        protected internal string m_indEstate;
        protected internal string m_indEstateDesc;
        protected internal string m_indEstateFull;
        protected internal string m_dDLocality;
        protected internal string m_dLocality;
        protected internal string m_town;
        protected internal string m_outcode;
        protected internal string m_incode;
        protected internal string m_extras;
        protected internal string m_county;
        protected internal string m_poBox;
        protected Styling m_style;
        #endregion

        /// <summary>
        /// Both fields are hidden from debugger variable windows by DebuggerBrowsableState.Never,
        /// so inspecting an instance in the debugger will not list them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string buildingNameRaw;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string debugTextB;
    }

}
