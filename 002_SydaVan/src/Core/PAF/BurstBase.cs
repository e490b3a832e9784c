/*
 * Holds the working state for bursting one address: the parsed address parts as strings, the
 * accepted and rejected candidate lists, settings and styling, and read-only properties that
 * expose them. The fields are protected internal, so the rest of the class and the assembly can
 * write them directly. Most properties only return a field. MatchStatus is worked out from the
 * result list each time it is read. IncomingPostcodeStatus is worked out once from the outcode and
 * incode and then cached.
 */
using System.Collections.Generic;
using System.Diagnostics;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : SydaVan.Core.PAF.Score.IAddressScorable
    {
        /// <summary>
        /// Percentage threshold passed to hKA by MatchStatus when there is more than one result.
        /// </summary>
        protected const int m_Perc = 50;
        /// <summary>
        /// True when either sub-building part is non-empty; it is false only when both are null or
        /// empty. It is evaluated on every read, so it follows later changes to those two fields.
        /// </summary>
        protected internal bool m_subBuildingInfoPresent {
            get {
                return !string.IsNullOrEmpty(m_subBuildingIdentifier) || !string.IsNullOrEmpty(m_subBuildingName);
            }
        }
        /// <summary>
        /// Can be null; MatchStatus treats null the same as an empty list.
        /// </summary>
        protected  List<FullAddress> m_results;
        protected  List<FullAddress> m_rejected;
        protected OrderedSet m_rejectedIDs;
        protected int m_maxResults;
        protected MatchableAddress m_matchableAddress;
        protected PAFEngine m_engine;
        protected internal bool m_lite;
        /// <summary>
        /// Returns m_timedOut as it stands; this partial does not write it.
        /// </summary>
        public bool TimedOut {
            get {
                return m_timedOut;
            }
        }
        protected Settings m_settings;
        #region Various internal variables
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
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string debugTextFirst;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string debugTextSecond;
        protected internal string m_outcode;
        protected internal string m_incode;
        protected internal string m_extras;
        protected internal string m_county;
        protected internal string m_poBox;
        #endregion

        protected Styling m_style;

        #region Public properties to retrieve results, rejected numbers and status.
        public UKCountry BurstAddress {
            get {
                return m_burstAddress;
            }
        }

        public List<FullAddress> Results {
            get {
                return m_results;
            }
        }

        public List<FullAddress> Rejected {
            get {
                return m_rejected;
            }
        }

        internal Match MatchEngine {
            get {
                return m_matchEngine;
            }
        }

        /// <summary>
        /// Returns countryFailed directly, so it is true exactly when that flag is set.
        /// </summary>
        public bool Overseas {
            get {
                return countryFailed;
        }
            }

        public string DeducedCountry {
            get {
                return countryErrorMessage;
            }
        }
        #endregion

        /// <summary>
        /// Null or empty results give None, and exactly one result gives Full. With more than one
        /// result, hKA(m_Perc) picks between Full and Partial; for example, three results give Full
        /// only if hKA(50) returns true. Because || short-circuits, hKA is not called when there is
        /// a single result.
        /// </summary>
        public MatchState MatchStatus {
            get {
                if (Results == null || Results.Count == 0)
                    return MatchState.None;
                // If we have multiple results we don't know yet. A full address always returns 1.
                if (Results.Count == 1 || hKA(m_Perc))
                    return MatchState.Full;
                return MatchState.Partial;
            }
        }

        public BurstBase.IncomingPostcodeState IncomingPostcodeStatus {
            get {
                // The state is worked out only while it is still Undefined. After the first read
                // the cached value stays, even if m_outcode or m_incode change later.
                if (incomingPostcodeState == BurstBase.IncomingPostcodeState.Undefined) {
                    // A missing outcode and incode together give None.
                    if (string.IsNullOrEmpty(m_outcode) && string.IsNullOrEmpty(m_incode)) {
                        incomingPostcodeState = BurstBase.IncomingPostcodeState.None;
                    } else if (string.IsNullOrEmpty(m_incode)) {
                        incomingPostcodeState = BurstBase.IncomingPostcodeState.OutboundOnly;
                    } else {
                        incomingPostcodeState = BurstBase.IncomingPostcodeState.Full;
                    }
                }
                return incomingPostcodeState;
            }
        }


        public Settings Settings {
            get {
                return m_settings;
            }
        }
    }
}
