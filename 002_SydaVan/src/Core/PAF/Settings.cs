/*
 * Holds the tuning for one matching run: lookup weights and disregard flags for six parts
 * (postcode, tfare, town, organisation, phrase, building number), scoring weights, a score
 * threshold, a timeout and a set of on/off switches. Both constructors assign these values and
 * then build a private eight-entry list. That list pairs each lookup weight with its disregard
 * flag and its part, adds two fixed entries weighted 99 and 98, and is sorted with Triple's
 * default ordering. The ordinal accessors read the list from its end and build it first if it is
 * missing. The list is built only once, so property changes made after that do not reach it.
 */
using System;
using System.Collections.Generic;
using DataDiagnostics = System.Diagnostics;

using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Burst.Address;

namespace SydaVan.Core.PAF
{
    /// <summary>
    /// Because this is a struct, copies taken after the list exists share one list reference. A
    /// copy taken before the list is built builds its own on first use. On a readonly field the
    /// lazy build lands on a defensive copy and is repeated on each call.
    /// </summary>
    public struct Settings : IPAFSettings
    {

        /// <summary>
        /// Each entry holds the weight in First, the disregard flag in Second and the part in
        /// Third.
        /// </summary>
        private List<Triple<byte, bool, Weight>> _mOrchestionWeights;
        /// <summary>
        /// This is used only as the list capacity. The accessors hard-code 8 - 1 as the last index,
        /// so the two must stay in step.
        /// </summary>
        private const int mOrchestationWeightsCount = 8;


        public byte PostcodeLUPWeight { get; set; }
        public byte TFareLUPWeight { get; set; }
        public byte TownLUPWeight { get; set; }
        public byte OrganisationLUPWeight { get; set; }
        public byte PhraseLUPWeight { get; set; }
        public byte BuildingNumberLUPWeight { get; set; }

        public byte OrganisationScoringWeight { get; set; }
        public byte BuildingScoreNumberWeight { get; set; }
        public byte TFareScoreWeight { get; set; }
        public byte TownScoreWeight { get; set; }
        public byte OutcodeScoreWeight { get; set; }
        public byte IncodeScoreWeight { get; set; }

        public int WeightScoreThreshold { get; set; }
        public int TimeoutInMilliSeconds { get; set; }

        public bool PostcodeDisregard { get; set; }
        public bool TFareDisregard { get; set; }
        public bool TownDisregard { get; set; }
        public bool OrganisationDisregard { get; set; }
        public bool PhraseDisregard { get; set; }
        public bool BuildingNumberDisregard { get; set; }

        public bool AdjustPostcode { get; set; }
        public bool AdjustPartialMatches { get; set; }
        public bool RetryOutboundOnly { get; set; }
        public bool AddBackCounties { get; set; }
        public bool RetainHouseNames { get; set; }

        public bool AddCompanies { get; set; }
        public bool OverwriteCompanies { get; set; }
        public bool RemoveCompanies { get; set; }


        public bool MatchFlatsOnlyOnMR { get; set; }
        public bool MatchFlatsRegardless { get; set; }
        /// <summary>
        /// Neither constructor takes these values. Both set them to zero, so only the setters
        /// change them.
        /// </summary>
        public int MaxPostcodes { get; set; }
        public int MaxTFares { get; set; }
        public int MaxTowns { get; set; }
        public int MaxPhrases { get; set; }
        public MatchBuildings MatchBuildingMethod { get; set; }


        /// <summary>
        /// Each argument goes straight into its matching property. Note that overwriteCompanies
        /// defaults to false here, while the loadDefaults constructor sets it to true.
        /// </summary>
        public Settings(
            byte postcodeWeight
            , byte tfareWeight
            , byte townWeight
            , byte organisationWeight
            , byte phraseWeight
            , byte buildinNumberWeight
            , bool postcodeDisregard
            , bool tfareDisregard
            , bool townDisregard
            , bool organisationDisregard
            , bool phraseDisregard
            , bool buildinNumberDisregard
            , byte outcodeScoreWeight
            , byte incodeScoreWeight
            , byte tfareScoreWeight
            , byte townScoreWeight
            , byte organisationScoreWeight
            , byte buildingScoreNumberWeight
            , int weightScoreThreshold
            , bool adjustPostcode
            , bool retryOutBoundOnly
            , MatchBuildings matchBuilding = MatchBuildings.Exact
            , bool adjustPartialMatches = false
            , bool addBackCounties = false
            , bool retainHouseNames = false
            , bool addCompanies = true
            , bool overwriteCompanies = false
            , bool removeCompanies = false
            , bool matchFlatsOnlyOnMR = true
            , bool matchFlatsRegardless = false
            , int timeoutInMilliSeconds = 2000
        )
        {
            // A struct constructor must definitely assign every field before it uses this. Zeroing
            // the whole struct first lets the auto-property setters below be called.
            this = new Settings();
            this.PostcodeLUPWeight = postcodeWeight;
            this.TFareLUPWeight = tfareWeight;
            this.TownLUPWeight = townWeight;
            this.OrganisationLUPWeight = organisationWeight;
            this.PhraseLUPWeight = phraseWeight;
            this.BuildingNumberLUPWeight = buildinNumberWeight;

            this.PostcodeDisregard = postcodeDisregard;
            this.TFareDisregard = tfareDisregard;
            this.TownDisregard = townDisregard;
            this.OrganisationDisregard = organisationDisregard;
            this.PhraseDisregard = phraseDisregard;
            this.BuildingNumberDisregard = buildinNumberDisregard;

            this.OutcodeScoreWeight = outcodeScoreWeight;
            this.IncodeScoreWeight = incodeScoreWeight;
            this.TFareScoreWeight = tfareScoreWeight;
            this.TownScoreWeight = townScoreWeight;
            this.OrganisationScoringWeight = organisationScoreWeight;
            this.BuildingScoreNumberWeight = buildingScoreNumberWeight;
            this.WeightScoreThreshold = weightScoreThreshold;

            this.AdjustPostcode = adjustPostcode;
            this.AdjustPartialMatches = adjustPartialMatches;
            this.RetryOutboundOnly = retryOutBoundOnly;
            this.AddBackCounties = addBackCounties;
            this.RetainHouseNames = retainHouseNames;

            this.AddCompanies = addCompanies;
            this.OverwriteCompanies = overwriteCompanies;
            this.RemoveCompanies = removeCompanies;

            this.MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;
            this.MatchFlatsRegardless = matchFlatsRegardless;
            this.MatchBuildingMethod = matchBuilding;
            this.MaxPostcodes = this.MaxTFares = this.MaxTowns =
                this.MaxPhrases = 0;
            // Clearing the list guarantees that SetOrchestrationWeights rebuilds it. It must run
            // after the weight and disregard assignments, because it copies their current values.
            this._mOrchestionWeights = null;
            this.TimeoutInMilliSeconds = timeoutInMilliSeconds;
            this.SetOrchestrationWeights();
        }
        /// <summary>
        /// With loadDefaults false, every weight, flag and timeout stays zero or false and the list
        /// stays null. The first accessor call then builds the list with all six configurable
        /// weights at zero.
        /// </summary>
        public Settings(bool loadDefaults)
        {
            this = new Settings();
            if (loadDefaults)
            {
                // With these values the eight list weights are 99, 98, 7 (postcode), 6 (tfare), 5
                // (town), 4 (building number), 3 (organisation) and 2 (phrase). They are all
                // distinct and none is zero.
                this.PostcodeLUPWeight = 7;
                this.TFareLUPWeight = 6;
                this.TownLUPWeight = 5;
                this.OrganisationLUPWeight = 3;
                this.PhraseLUPWeight = 2;
                this.BuildingNumberLUPWeight = 4;

                this.PostcodeDisregard = true;
                this.TFareDisregard = false;
                this.TownDisregard = false;
                this.OrganisationDisregard = true;
                this.PhraseDisregard = true;
                this.BuildingNumberDisregard = true;

                this.OutcodeScoreWeight = 3;
                this.IncodeScoreWeight = 1;
                this.TFareScoreWeight = 2;
                this.TownScoreWeight = 3;
                this.OrganisationScoringWeight = 1;
                this.BuildingScoreNumberWeight = 5;
                this.WeightScoreThreshold = 50;

                this.AdjustPostcode = true;
                this.AdjustPartialMatches = false;
                this.RetryOutboundOnly = true;
                this.AddBackCounties = false;
                this.RetainHouseNames = false;

                this.AddCompanies = true;
                this.OverwriteCompanies = true;
                this.RemoveCompanies = false;
                this.MatchFlatsOnlyOnMR = true;
                this.MatchFlatsRegardless = false;
                this.MatchBuildingMethod = MatchBuildings.Exact;
                this.MaxPostcodes = this.MaxTFares = this.MaxTowns =
                    this.MaxPhrases = 0;
                this._mOrchestionWeights = null;
                this.TimeoutInMilliSeconds = 2000;
                this.SetOrchestrationWeights();
            }

        }

        private void SetOrchestrationWeights()
        {
            // The list is rebuilt only when it is null or empty. An existing list is kept even if
            // the weight properties have changed since it was built.
            if (this._mOrchestionWeights == null || this._mOrchestionWeights.Count == 0)
            {
                this._mOrchestionWeights = new List<Triple<byte, bool, Weight>>(mOrchestationWeightsCount);
                // The two fixed entries always have disregard set to true, whatever the properties
                // hold.
                this._mOrchestionWeights.Add(new Triple<byte, bool, Weight>(99, true, Weight.POPostcode));
                this._mOrchestionWeights.Add(new Triple<byte, bool, Weight>(98, true, Weight.POTown));
                this._mOrchestionWeights.Add(new Triple<byte, bool, Weight>(this.PostcodeLUPWeight, this.PostcodeDisregard, Weight.Postcode));
                this._mOrchestionWeights.Add(new Triple<byte, bool, Weight>(this.TFareLUPWeight, this.TFareDisregard, Weight.Tfare));
                this._mOrchestionWeights.Add(new Triple<byte, bool, Weight>(this.TownLUPWeight, this.TownDisregard, Weight.Town));
                this._mOrchestionWeights.Add(new Triple<byte, bool, Weight>(this.OrganisationLUPWeight, this.OrganisationDisregard, Weight.Organisation));
                this._mOrchestionWeights.Add(new Triple<byte, bool, Weight>(this.PhraseLUPWeight, this.PhraseDisregard, Weight.Phrase));
                this._mOrchestionWeights.Add(new Triple<byte, bool, Weight>(this.BuildingNumberLUPWeight, this.BuildingNumberDisregard, Weight.BuildingNumber));
                // The final order depends entirely on Triple's default comparison. The accessors
                // below rely on that order through their reversed index.
                this._mOrchestionWeights.Sort();
            }
        }

        /// <summary>
        /// An ord of 0 reads index 7, the last entry after sorting, and an ord of 7 reads index 0.
        /// Any ord outside 0 to 7 gives a negative or too-large index, and the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Weight GetWeightAtOrd(int ord)
        {
            this.SetOrchestrationWeights();
            Weight w = this._mOrchestionWeights[(8 - 1) - ord].Third;
            return w;
        }

        /// <summary>
        /// This uses the same reversed mapping as GetWeightAtOrd, so the same ord returns the
        /// disregard flag of the same entry.
        /// </summary>
        public bool GetDisregradableAtOrd(int ord)
        {
            this.SetOrchestrationWeights();
            bool b = this._mOrchestionWeights[(8 - 1) - ord].Second;
            return b;
        }
        /// <summary>
        /// Returns true when the entry at that ord has weight zero. With loaded defaults this never
        /// happens for ords 0 to 7. With loadDefaults false, the six configurable entries all have
        /// weight zero, so six of the eight ords return true.
        /// </summary>
        public bool StopAtOrg(int ord)
        {
            this.SetOrchestrationWeights();
            bool b = false;
            if (this._mOrchestionWeights[(8 - 1) - ord].First == 0)
            {
                b = true;
            }
            return b;
        }

        /// <summary>
        /// When PostcodeDisregard is set, any two strings match. Otherwise string.Compare does a
        /// culture-sensitive, case-sensitive comparison. For example, "AB" and "ab" do not match,
        /// and two null strings do match.
        /// </summary>
        internal bool MatchStrings(string a, string b)
        {
            return
                    this.PostcodeDisregard
                    || string.Compare(a, b) == 0;

        }

    }
}
