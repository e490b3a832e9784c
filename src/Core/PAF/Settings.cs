/*
 * Holds the tuning values for address matching: lookup weights with matching disregard flags,
 * scoring weights, a score threshold, a timeout, result limits and switches for company, county,
 * flat and building handling. Three constructors fill it: one from explicit values with defaults
 * for the later options, a longer one that chains to it and then adds the output flags and limits,
 * and one that loads a fixed default set. Each constructor that assigns weights clears weightCache
 * and rebuilds it through PopWeight, so the ordinal accessors see the values just set.
 */
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Indexes.SQLLite;
using System.Collections.Generic;
using System.Xml.Serialization;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF
	{
	public partial struct Settings : IPAFSettings
		{
		/// <summary>
		/// Holds the sorted weight entries built by PopWeight and stays null until built. Because
		/// it is a reference inside a struct, copies of a Settings share the same list.
		/// </summary>
		List<Triple<byte, bool, Weight>> weightCache;
		/// <summary>
		/// Number of entries PopWeight adds, two fixed plus six configured lookup weights; the
		/// ordinal accessors use it to count from the list's end.
		/// </summary>
		private const int SETTINGS_CACHE_COUNT = 8;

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
		public int MaxPostcodes { get; set; }
		public int MaxTFares { get; set; }
		public int MaxTowns { get; set; }
		public int MaxPhrases { get; set; }
		public MatchBuildings MatchBuildingMethod { get; set; }
		public bool IncludeUDPRN { get; set; }
		public bool IncludePostZone { get; set; }
		public int PAFVersion { get; set; }

		/// <summary>
		/// The chained :this() zeroes every member first, so the members this constructor does not
		/// assign, IncludeUDPRN, IncludePostZone and PAFVersion, start as false or 0.
		/// </summary>
		public Settings(byte postcodeWeight, byte tfareWeight, byte townWeight, byte organisationWeight, byte phraseWeight, byte buildinNumberWeight,
			bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard,
			byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight,
			int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, MatchBuildings matchBuilding = MatchBuildings.Exact,
			bool adjustPartialMatches = false, bool addBackCounties = false, bool retainHouseNames = false, bool addCompanies = true,
			bool overwriteCompanies = false, bool removeCompanies = false, bool matchFlatsOnlyOnMR = true, bool matchFlatsRegardless = false,
			int timeoutInMilliSeconds = 2000)
			:this()
			{
			this.PostcodeLUPWeight = postcodeWeight; this.TFareLUPWeight = tfareWeight; this.TownLUPWeight = townWeight; this.OrganisationLUPWeight = organisationWeight; this.PhraseLUPWeight = phraseWeight; this.BuildingNumberLUPWeight = buildinNumberWeight;
			this.PostcodeDisregard = postcodeDisregard; this.TFareDisregard = tfareDisregard; this.TownDisregard = townDisregard; this.OrganisationDisregard = organisationDisregard; this.PhraseDisregard = phraseDisregard; this.BuildingNumberDisregard = buildinNumberDisregard;
			this.OutcodeScoreWeight = outcodeScoreWeight; this.IncodeScoreWeight = incodeScoreWeight; this.TFareScoreWeight = tfareScoreWeight; this.TownScoreWeight = townScoreWeight; this.OrganisationScoringWeight = organisationScoreWeight; this.BuildingScoreNumberWeight = buildingScoreNumberWeight;
			this.WeightScoreThreshold = weightScoreThreshold;
			this.AdjustPostcode = adjustPostcode;
			this.RetryOutboundOnly = retryOutBoundOnly;
			this.MatchBuildingMethod = matchBuilding;
			this.AdjustPartialMatches = adjustPartialMatches;
			this.AddBackCounties = addBackCounties;
			this.RetainHouseNames = retainHouseNames;
			this.AddCompanies = addCompanies;
			this.OverwriteCompanies = overwriteCompanies;
			this.RemoveCompanies = removeCompanies;
			this.MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;
			this.MatchFlatsRegardless = matchFlatsRegardless;
			this.TimeoutInMilliSeconds = timeoutInMilliSeconds;
			// The result limits are zero in this form; the longer constructor overwrites them
			// after this body has run.
			this.MaxPostcodes = this.MaxTFares = this.MaxTowns = this.MaxPhrases = 0;
			// Clearing the cache before PopWeight forces the list to be built from the weights and
			// flags assigned above rather than reused.
			this.weightCache = null;
			this.PopWeight();
			}

		/// <summary>
		/// The batch settings' form: every value in the order the batch settings hand them on.
		/// </summary>
		public Settings(byte postcodeWeight, byte tfareWeight, byte townWeight, byte organisationWeight, byte phraseWeight, byte buildinNumberWeight,
			bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard,
			byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight,
			int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, MatchBuildings matchBuilding, int timeoutInMilliSeconds,
			bool adjustPartialMatches, bool addBackCounties, bool retainHouseNames, bool addCompanies, bool overwriteCompanies, bool removeCompanies,
			bool matchFlatsOnlyOnMR, bool matchFlatsRegardless, bool includeUDPRN, bool includePostZone, int maxPostcodes, int maxTFares, int maxTowns, int maxPhrases)
			: this(postcodeWeight, tfareWeight, townWeight, organisationWeight, phraseWeight, buildinNumberWeight,
				postcodeDisregard, tfareDisregard, townDisregard, organisationDisregard, phraseDisregard, buildinNumberDisregard,
				outcodeScoreWeight, incodeScoreWeight, tfareScoreWeight, townScoreWeight, organisationScoreWeight, buildingScoreNumberWeight,
				weightScoreThreshold, adjustPostcode, retryOutBoundOnly, matchBuilding, adjustPartialMatches, addBackCounties, retainHouseNames,
				addCompanies, overwriteCompanies, removeCompanies, matchFlatsOnlyOnMR, matchFlatsRegardless, timeoutInMilliSeconds)
			{
			// These assignments run after the chained constructor has already built weightCache,
			// and none of them feeds the cache, so no rebuild is needed; timeoutInMilliSeconds is
			// passed on last to match the chained constructor's parameter order.
			this.IncludeUDPRN = includeUDPRN;
			this.IncludePostZone = includePostZone;
			this.MaxPostcodes = maxPostcodes; this.MaxTFares = maxTFares; this.MaxTowns = maxTowns; this.MaxPhrases = maxPhrases;
			}

		/// <summary>
		/// With loadDefaults false, every member stays at its zero value and weightCache stays null
		/// until an ordinal accessor builds it from those zero weights.
		/// </summary>
		public Settings(bool loadDefaults)
			:this()
			{
			#region When loadDefaults is true load defaults else do nothing 
			if (loadDefaults)
				{
				this.PostcodeLUPWeight = 7; this.TFareLUPWeight = 6; this.TownLUPWeight = 5; this.OrganisationLUPWeight = 3; this.PhraseLUPWeight = 2; this.BuildingNumberLUPWeight = 4;
				this.MatchBuildingMethod = MatchBuildings.Exact;
				this.TimeoutInMilliSeconds = 2000;
				this.AdjustPostcode = true;
				this.WeightScoreThreshold = 50;
				// Some members are assigned more than once across these lines, and the last
				// assignment wins: PostcodeDisregard ends true, AdjustPostcode true and
				// AdjustPartialMatches false.
				this.PostcodeDisregard = this.AdjustPartialMatches = this.AddBackCounties = this.RetainHouseNames = this.RemoveCompanies = false;
				this.PostcodeDisregard = this.RetryOutboundOnly = this.AdjustPostcode = this.MatchFlatsOnlyOnMR = true;
				this.AdjustPartialMatches =  false;TFareDisregard = false;TownDisregard = false;
				// The default disregard flags end as true for Postcode, Organisation, Phrase and
				// BuildingNumber, and false for TFare and Town.
				this.OrganisationDisregard = this.PhraseDisregard = this.BuildingNumberDisregard = true;
				this.MaxPostcodes = this.MaxTFares = this.MaxTowns = this.MaxPhrases = 0;
				this.OutcodeScoreWeight = 3; this.IncodeScoreWeight = 1; this.TFareScoreWeight = 2; this.TownScoreWeight = 3; this.OrganisationScoringWeight = 1; this.BuildingScoreNumberWeight = 5;
				// The company defaults end with adding and overwriting on, and removal off from
				// the earlier line.
				this.AddCompanies = this.OverwriteCompanies = true;
				this.MatchFlatsRegardless = false;
				// Clearing and then rebuilding gives the list the First values 99, 98, 7, 6, 5, 3,
				// 2 and 4, in that order before sorting.
				this.weightCache = null;
				this.PopWeight();
				}
			#endregion
			}
		}
	}
