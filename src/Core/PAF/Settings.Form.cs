using SydaVan.Core.PAF.Indexes.SQLLite;

namespace SydaVan.Core.PAF
{
    /// <summary>
    /// The settings under the names the PAF settings control reads and writes them. The control
    /// builds a Settings with the full constructor, so each name is paired with the parameter in
    /// its place there; the four counts, five options and the last number that it sets afterwards
    /// are paired in the order the struct declares them.
    /// </summary>
    public partial struct Settings
    {
        /// <summary>
        /// Threshold1 to 6 are the six lookup weights in constructor order: postcode, thoroughfare,
        /// town, organisation, phrase, building number. Setting them after construction does not
        /// change a cache that is already filled.
        /// </summary>
        public byte Threshold1 { get => PostcodeLUPWeight; set => PostcodeLUPWeight = value; }
        public byte Threshold2 { get => TFareLUPWeight; set => TFareLUPWeight = value; }
        public byte Threshold3 { get => TownLUPWeight; set => TownLUPWeight = value; }
        public byte Threshold4 { get => OrganisationLUPWeight; set => OrganisationLUPWeight = value; }
        public byte Threshold5 { get => PhraseLUPWeight; set => PhraseLUPWeight = value; }
        public byte Threshold6 { get => BuildingNumberLUPWeight; set => BuildingNumberLUPWeight = value; }
        /// <summary>
        /// The Enabled flags are the matching Disregard flags, in the same order, and likewise do
        /// not reach a filled cache.
        /// </summary>
        public bool Threshold1Enabled { get => PostcodeDisregard; set => PostcodeDisregard = value; }
        public bool Threshold2Enabled { get => TFareDisregard; set => TFareDisregard = value; }
        public bool Threshold3Enabled { get => TownDisregard; set => TownDisregard = value; }
        public bool Threshold4Enabled { get => OrganisationDisregard; set => OrganisationDisregard = value; }
        public bool Threshold5Enabled { get => PhraseDisregard; set => PhraseDisregard = value; }
        public bool Threshold6Enabled { get => BuildingNumberDisregard; set => BuildingNumberDisregard = value; }
        /// <summary>
        /// These six are the score weights in constructor order: outcode, incode, thoroughfare,
        /// town, organisation, building number.
        /// </summary>
        public byte CarrierRouteNoMoveMin { get => OutcodeScoreWeight; set => OutcodeScoreWeight = value; }
        public byte Segment9Score { get => IncodeScoreWeight; set => IncodeScoreWeight = value; }
        public byte CarrierRouteLimitedMajorMin { get => TFareScoreWeight; set => TFareScoreWeight = value; }
        public byte CarrierRouteLimitedMinorMin { get => TownScoreWeight; set => TownScoreWeight = value; }
        public byte CarrierRouteLimitedLowMajorMin { get => OrganisationScoringWeight; set => OrganisationScoringWeight = value; }
        public byte ESeriaMin { get => BuildingScoreNumberWeight; set => BuildingScoreNumberWeight = value; }
        public int OffsetSegmentOne { get => WeightScoreThreshold; set => WeightScoreThreshold = value; }
        public bool UseSQLDB { get => AdjustPostcode; set => AdjustPostcode = value; }
        public bool AutoWriteSQLDB { get => RetryOutboundOnly; set => RetryOutboundOnly = value; }
        public MatchBuildings CompareBuildings { get => MatchBuildingMethod; set => MatchBuildingMethod = value; }
        public int iteration_minor { get => MaxPostcodes; set => MaxPostcodes = value; }
        public int iteration_created { get => MaxTFares; set => MaxTFares = value; }
        public int iteration_major { get => MaxTowns; set => MaxTowns = value; }
        public int iteration_number { get => MaxPhrases; set => MaxPhrases = value; }
        public bool Option1 { get => AddBackCounties; set => AddBackCounties = value; }
        public bool Option2 { get => RetainHouseNames; set => RetainHouseNames = value; }
        public bool Option3 { get => AddCompanies; set => AddCompanies = value; }
        public bool Option4 { get => OverwriteCompanies; set => OverwriteCompanies = value; }
        public bool Option5 { get => RemoveCompanies; set => RemoveCompanies = value; }
        /// <summary>
        /// Holds the timeout in milliseconds, 2000 in both default paths.
        /// </summary>
        public int AltERODMinMult { get => TimeoutInMilliSeconds; set => TimeoutInMilliSeconds = value; }
    }
}
