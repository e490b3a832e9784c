/*
 * Holds one set of address-matching options as COM-visible properties: byte weights for lookup and
 * for scoring, per-part disregard flags, postcode, county, house-name, company and flat handling
 * flags, count limits and a building-match method. Three constructors fill it. One takes nearly
 * every value as a parameter, one either loads a fixed default set or leaves everything at zero
 * and false, and the parameterless one loads the defaults. Implicit conversions copy the settings
 * to and from SydaVan.Core.PAF.Settings, so either type can be passed where the other is expected.
 * ToString renders most settings as one name-value line each.
 */
using System.Runtime.InteropServices;

namespace SydaVan.Core.PAF.Batch
{
	/// <summary>
	/// Each property reads and writes its backing field with no validation, so any byte, int or
	/// enum value is stored as given, including numbers outside the named enum members.
	/// </summary>
	[ComVisible(true)]
	public class Settings
	{
		/// <summary>
		/// Numbering starts at 1, so the members run from Postcode 1 to BuildingNumber 6, and the
		/// default value 0 names no member.
		/// </summary>
		[ComVisible(true)]
		public enum Weight
		{
			Postcode = 1,
			Tfare,
			Town,
			Organisation,
			Pharse,
			BuildingNumber
		}

		/// <summary>
		/// Members run Exact 1, OnetoOneA 2, OneAtoOneB 3 and OnetoRange 4. Both conversion
		/// operators cast this enum to and from SydaVan.Core.PAF.Indexes.SQLLite.MatchBuildings by
		/// underlying number, so adding or renumbering a member here changes which member the other
		/// side receives.
		/// </summary>
		[ComVisible(true)]
		public enum MatchBuildings
		{
			Exact = 1,
			OnetoOneA,
			OneAtoOneB,
			OnetoRange
		}

		/// <summary>
		/// Lookup weights, one per address part, each limited by the byte type to 0 through 255.
		/// </summary>
		private byte postcodeLUPWeight;
		private byte tfareLUPWeight;
		private byte townLUPWeight;
		private byte organisationLUPWeight;
		private byte phraseLUPWeight;
		private byte buildingNumberLUPWeight;
		/// <summary>
		/// Scoring weights: the postcode is scored as two separate parts, outcode and incode, each
		/// with its own weight.
		/// </summary>
		private byte organisationScoringWeight;
		private byte buildingScoreNumberWeight;
		private byte tfareScoreWeight;
		private byte townScoreWeight;
		private byte outcodeScoreWeight;
		private byte incodeScoreWeight;
		/// <summary>
		/// Declared as int rather than byte, so the threshold is not capped at 255. The default set
		/// uses 50.
		/// </summary>
		private int weightScoreThreshold;
		/// <summary>
		/// Both loading constructors use 2000 when no other value is given.
		/// </summary>
		private int timeoutInMilliSeconds;
		/// <summary>
		/// Disregard flags, one for each address part that also has a lookup weight above.
		/// </summary>
		private bool postcodeDisregard;
		private bool tfareDisregard;
		private bool townDisregard;
		private bool organisationDisregard;
		private bool phraseDisregard;
		private bool buildingNumberDisregard;
		private bool adjustPostcode;
		private bool retryOutboundOnly;
		private bool adjustPartialMatches;
		private bool addBackCounties;
		private bool retainHouseNames;
		private bool addCompanies;
		private bool overwriteCompanies;
		private bool removeCompanies;
		private bool matchFlatsOnlyOnMR;
		private bool matchFlatsRegardless;
		private bool includeUDPRN;
		/// <summary>
		/// No constructor parameter sets this. It is written only through its property, which
		/// includes the conversion from SydaVan.Core.PAF.Settings, and otherwise stays false.
		/// </summary>
		private bool includePostZone;
		/// <summary>
		/// Both loading constructors set these limits to 0. The conversion from
		/// SydaVan.Core.PAF.Settings does not carry them back, so a round trip through that type
		/// resets them to 0.
		/// </summary>
		private int maxPostcodes;
		private int maxTFares;
		private int maxTowns;
		private int maxPhrases;
		/// <summary>
		/// Holds 0 when the defaults are not loaded, and no MatchBuildings member has that value.
		/// </summary>
		private SydaVan.Core.PAF.Batch.Settings.MatchBuildings matchBuildingMethod;

		[ComVisible(true)]
		public byte PostcodeLUPWeight
		{
			get
			{
				return this.postcodeLUPWeight;
			}
			set
			{
				this.postcodeLUPWeight = value;
			}
		}

		[ComVisible(true)]
		public byte TFareLUPWeight
		{
			get
			{
				return this.tfareLUPWeight;
			}
			set
			{
				this.tfareLUPWeight = value;
			}
		}

		[ComVisible(true)]
		public byte TownLUPWeight
		{
			get
			{
				return this.townLUPWeight;
			}
			set
			{
				this.townLUPWeight = value;
			}
		}

		[ComVisible(true)]
		public byte OrganisationLUPWeight
		{
			get
			{
				return this.organisationLUPWeight;
			}
			set
			{
				this.organisationLUPWeight = value;
			}
		}

		[ComVisible(true)]
		public byte PhraseLUPWeight
		{
			get
			{
				return this.phraseLUPWeight;
			}
			set
			{
				this.phraseLUPWeight = value;
			}
		}

		[ComVisible(true)]
		public byte BuildingNumberLUPWeight
		{
			get
			{
				return this.buildingNumberLUPWeight;
			}
			set
			{
				this.buildingNumberLUPWeight = value;
			}
		}

		[ComVisible(true)]
		public byte OrganisationScoringWeight
		{
			get
			{
				return this.organisationScoringWeight;
			}
			set
			{
				this.organisationScoringWeight = value;
			}
		}

		[ComVisible(true)]
		public byte BuildingScoreNumberWeight
		{
			get
			{
				return this.buildingScoreNumberWeight;
			}
			set
			{
				this.buildingScoreNumberWeight = value;
			}
		}

		[ComVisible(true)]
		public byte TFareScoreWeight
		{
			get
			{
				return this.tfareScoreWeight;
			}
			set
			{
				this.tfareScoreWeight = value;
			}
		}

		[ComVisible(true)]
		public byte TownScoreWeight
		{
			get
			{
				return this.townScoreWeight;
			}
			set
			{
				this.townScoreWeight = value;
			}
		}

		[ComVisible(true)]
		public byte OutcodeScoreWeight
		{
			get
			{
				return this.outcodeScoreWeight;
			}
			set
			{
				this.outcodeScoreWeight = value;
			}
		}

		[ComVisible(true)]
		public byte IncodeScoreWeight
		{
			get
			{
				return this.incodeScoreWeight;
			}
			set
			{
				this.incodeScoreWeight = value;
			}
		}

		[ComVisible(true)]
		public int WeightScoreThreshold
		{
			get
			{
				return this.weightScoreThreshold;
			}
			set
			{
				this.weightScoreThreshold = value;
			}
		}

		[ComVisible(true)]
		public int TimeoutInMilliSeconds
		{
			get
			{
				return this.timeoutInMilliSeconds;
			}
			set
			{
				this.timeoutInMilliSeconds = value;
			}
		}

		[ComVisible(true)]
		public bool PostcodeDisregard
		{
			get
			{
				return this.postcodeDisregard;
			}
			set
			{
				this.postcodeDisregard = value;
			}
		}

		[ComVisible(true)]
		public bool TFareDisregard
		{
			get
			{
				return this.tfareDisregard;
			}
			set
			{
				this.tfareDisregard = value;
			}
		}

		[ComVisible(true)]
		public bool TownDisregard
		{
			get
			{
				return this.townDisregard;
			}
			set
			{
				this.townDisregard = value;
			}
		}

		[ComVisible(true)]
		public bool OrganisationDisregard
		{
			get
			{
				return this.organisationDisregard;
			}
			set
			{
				this.organisationDisregard = value;
			}
		}

		[ComVisible(true)]
		public bool PhraseDisregard
		{
			get
			{
				return this.phraseDisregard;
			}
			set
			{
				this.phraseDisregard = value;
			}
		}

		[ComVisible(true)]
		public bool BuildingNumberDisregard
		{
			get
			{
				return this.buildingNumberDisregard;
			}
			set
			{
				this.buildingNumberDisregard = value;
			}
		}

		[ComVisible(true)]
		public bool AdjustPostcode
		{
			get
			{
				return this.adjustPostcode;
			}
			set
			{
				this.adjustPostcode = value;
			}
		}

		[ComVisible(true)]
		public bool RetryOutboundOnly
		{
			get
			{
				return this.retryOutboundOnly;
			}
			set
			{
				this.retryOutboundOnly = value;
			}
		}

		[ComVisible(true)]
		public bool AdjustPartialMatches
		{
			get
			{
				return this.adjustPartialMatches;
			}
			set
			{
				this.adjustPartialMatches = value;
			}
		}

		[ComVisible(true)]
		public bool AddBackCounties
		{
			get
			{
				return this.addBackCounties;
			}
			set
			{
				this.addBackCounties = value;
			}
		}

		[ComVisible(true)]
		public bool RetainHouseNames
		{
			get
			{
				return this.retainHouseNames;
			}
			set
			{
				this.retainHouseNames = value;
			}
		}

		[ComVisible(true)]
		public bool AddCompanies
		{
			get
			{
				return this.addCompanies;
			}
			set
			{
				this.addCompanies = value;
			}
		}

		[ComVisible(true)]
		public bool OverwriteCompanies
		{
			get
			{
				return this.overwriteCompanies;
			}
			set
			{
				this.overwriteCompanies = value;
			}
		}

		[ComVisible(true)]
		public bool RemoveCompanies
		{
			get
			{
				return this.removeCompanies;
			}
			set
			{
				this.removeCompanies = value;
			}
		}

		[ComVisible(true)]
		public bool MatchFlatsOnlyOnMR
		{
			get
			{
				return this.matchFlatsOnlyOnMR;
			}
			set
			{
				this.matchFlatsOnlyOnMR = value;
			}
		}

		[ComVisible(true)]
		public bool MatchFlatsRegardless
		{
			get
			{
				return this.matchFlatsRegardless;
			}
			set
			{
				this.matchFlatsRegardless = value;
			}
		}

		[ComVisible(true)]
		public bool IncludeUDPRN
		{
			get
			{
				return this.includeUDPRN;
			}
			set
			{
				this.includeUDPRN = value;
			}
		}

		[ComVisible(true)]
		public bool IncludePostZone
		{
			get
			{
				return this.includePostZone;
			}
			set
			{
				this.includePostZone = value;
			}
		}

		[ComVisible(true)]
		public int MaxPostcodes
		{
			get
			{
				return this.maxPostcodes;
			}
			set
			{
				this.maxPostcodes = value;
			}
		}

		[ComVisible(true)]
		public int MaxTFares
		{
			get
			{
				return this.maxTFares;
			}
			set
			{
				this.maxTFares = value;
			}
		}

		[ComVisible(true)]
		public int MaxTowns
		{
			get
			{
				return this.maxTowns;
			}
			set
			{
				this.maxTowns = value;
			}
		}

		[ComVisible(true)]
		public int MaxPhrases
		{
			get
			{
				return this.maxPhrases;
			}
			set
			{
				this.maxPhrases = value;
			}
		}

		/// <summary>
		/// The setter accepts any MatchBuildings value, including casts of numbers outside 1 to 4.
		/// </summary>
		[ComVisible(true)]
		public SydaVan.Core.PAF.Batch.Settings.MatchBuildings MatchBuildingMethod
		{
			get
			{
				return this.matchBuildingMethod;
			}
			set
			{
				this.matchBuildingMethod = value;
			}
		}

		/// <summary>
		/// Callers pass arguments by position, so this order must be kept: lookup weights, then
		/// disregard flags, then the score weights as outcode, incode, TFare, town, organisation
		/// and building number. It differs from the field order. The optional tail supplies Exact,
		/// 2000 ms, company adding on and MatchFlatsOnlyOnMR on. IncludePostZone has no parameter
		/// and stays false.
		/// </summary>
		public Settings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildinNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, SydaVan.Core.PAF.Batch.Settings.MatchBuildings matchBuildingMethod = SydaVan.Core.PAF.Batch.Settings.MatchBuildings.Exact, int timeoutInMilliSeconds = 2000, bool adjustPartialMatches = false, bool addBackCounties = false, bool retainHouseNames = false, bool addCompanies = true, bool overwriteCompanies = false, bool removeCompanies = false, bool matchFlatsOnlyOnMR = true, bool matchFlatsRegardless = false, bool includeUDPRN = false)
		{
			this.PostcodeLUPWeight = postcodeLUPWeight;
			this.TFareLUPWeight = tfareLUPWeight;
			this.TownLUPWeight = townLUPWeight;
			this.OrganisationLUPWeight = organisationLUPWeight;
			this.PhraseLUPWeight = phraseLUPWeight;
			this.BuildingNumberLUPWeight = buildinNumberLUPWeight;
			this.OutcodeScoreWeight = outcodeScoreWeight;
			this.IncodeScoreWeight = incodeScoreWeight;
			this.TFareScoreWeight = tfareScoreWeight;
			this.TownScoreWeight = townScoreWeight;
			this.OrganisationScoringWeight = organisationScoreWeight;
			this.BuildingScoreNumberWeight = buildingScoreNumberWeight;
			this.WeightScoreThreshold = weightScoreThreshold;
			this.PostcodeDisregard = postcodeDisregard;
			this.TFareDisregard = tfareDisregard;
			this.TownDisregard = townDisregard;
			this.OrganisationDisregard = organisationDisregard;
			this.PhraseDisregard = phraseDisregard;
			this.BuildingNumberDisregard = buildinNumberDisregard;
			this.AdjustPostcode = adjustPostcode;
			this.RetryOutboundOnly = retryOutBoundOnly;
			this.TimeoutInMilliSeconds = timeoutInMilliSeconds;
			this.MatchBuildingMethod = matchBuildingMethod;
			this.AdjustPartialMatches = adjustPartialMatches;
			this.AddBackCounties = addBackCounties;
			this.RetainHouseNames = retainHouseNames;
			this.AddCompanies = addCompanies;
			this.OverwriteCompanies = overwriteCompanies;
			this.RemoveCompanies = removeCompanies;
			this.MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;
			this.MatchFlatsRegardless = matchFlatsRegardless;
			this.IncludeUDPRN = includeUDPRN;
			// The limits have no parameters and are always reset to 0 here, whatever the caller
			// passes elsewhere.
			this.MaxPostcodes = 0;
			this.MaxTFares = 0;
			this.MaxTowns = 0;
			this.MaxPhrases = 0;
		}

		/// <summary>
		/// With loadDefaults false no property is assigned, so every weight, flag, threshold,
		/// timeout and limit stays 0 or false, and MatchBuildingMethod is 0.
		/// </summary>
		public Settings(bool loadDefaults)
		{
			if (loadDefaults)
			{
				// Lookup weights descend from Postcode 7 through TFare 6, Town 5, BuildingNumber 4
				// and Organisation 3 to Phrase 2.
				this.PostcodeLUPWeight = 7;
				this.TFareLUPWeight = 6;
				this.TownLUPWeight = 5;
				this.OrganisationLUPWeight = 3;
				this.PhraseLUPWeight = 2;
				this.BuildingNumberLUPWeight = 4;
				// Score weights sum to 3 + 1 + 2 + 3 + 1 + 5 = 15, with building number weighted
				// highest at 5.
				this.OutcodeScoreWeight = 3;
				this.IncodeScoreWeight = 1;
				this.TFareScoreWeight = 2;
				this.TownScoreWeight = 3;
				this.OrganisationScoringWeight = 1;
				this.BuildingScoreNumberWeight = 5;
				this.WeightScoreThreshold = 50;
				// Only TFare and Town have their disregard flag off. Postcode, organisation,
				// phrase and building number are set to be disregarded.
				this.PostcodeDisregard = true;
				this.TFareDisregard = false;
				this.TownDisregard = false;
				this.OrganisationDisregard = true;
				this.PhraseDisregard = true;
				this.BuildingNumberDisregard = true;
				this.AdjustPostcode = true;
				this.RetryOutboundOnly = false;
				this.AdjustPartialMatches = false;
				this.MatchBuildingMethod = SydaVan.Core.PAF.Batch.Settings.MatchBuildings.Exact;
				this.TimeoutInMilliSeconds = 2000;
				this.AddBackCounties = false;
				this.RetainHouseNames = false;
				this.AddCompanies = true;
				this.OverwriteCompanies = false;
				this.RemoveCompanies = false;
				// MatchFlatsOnlyOnMR, MatchFlatsRegardless, IncludeUDPRN and IncludePostZone are
				// not assigned in this block, so they stay false. The long constructor's default
				// for matchFlatsOnlyOnMR is true, so the two constructors disagree on that flag.
				this.MaxPostcodes = 0;
				this.MaxTFares = 0;
				this.MaxTowns = 0;
				this.MaxPhrases = 0;
			}
		}

		/// <summary>
		/// Chains to Settings(true), so new Settings() gives the same values as Settings(true). COM
		/// clients create instances through a public parameterless constructor, so they also start
		/// from the loaded defaults.
		/// </summary>
		public Settings()
			: this(true)
		{
		}

		/// <summary>
		/// Passes every value, including IncludePostZone and the four Max limits, by position to
		/// the SydaVan.Core.PAF.Settings constructor, so this argument order must track that
		/// constructor's parameter list. The byte, bool and int casts leave their values unchanged.
		/// Only the enum cast maps between types, by number: Exact (1) arrives as the SQLLite
		/// member numbered 1.
		/// </summary>
		public static implicit operator SydaVan.Core.PAF.Settings(SydaVan.Core.PAF.Batch.Settings i)
		{
			return new SydaVan.Core.PAF.Settings((byte)i.PostcodeLUPWeight, (byte)i.TFareLUPWeight, (byte)i.TownLUPWeight, (byte)i.OrganisationLUPWeight, (byte)i.PhraseLUPWeight, (byte)i.BuildingNumberLUPWeight, (bool)i.PostcodeDisregard, (bool)i.TFareDisregard, (bool)i.TownDisregard, (bool)i.OrganisationDisregard, (bool)i.PhraseDisregard, (bool)i.BuildingNumberDisregard, (byte)i.OutcodeScoreWeight, (byte)i.IncodeScoreWeight, (byte)i.TFareScoreWeight, (byte)i.TownScoreWeight, (byte)i.OrganisationScoringWeight, (byte)i.BuildingScoreNumberWeight, (int)i.WeightScoreThreshold, (bool)i.AdjustPostcode,
			(bool)i.RetryOutboundOnly, (SydaVan.Core.PAF.Indexes.SQLLite.MatchBuildings)i.MatchBuildingMethod, (int)i.TimeoutInMilliSeconds, (bool)i.AdjustPartialMatches, (bool)i.AddBackCounties, (bool)i.RetainHouseNames, (bool)i.AddCompanies, (bool)i.OverwriteCompanies, (bool)i.RemoveCompanies, (bool)i.MatchFlatsOnlyOnMR, (bool)i.MatchFlatsRegardless, (bool)i.IncludeUDPRN, (bool)i.IncludePostZone, (int)i.MaxPostcodes, (int)i.MaxTFares, (int)i.MaxTowns, (int)i.MaxPhrases);
		}

		/// <summary>
		/// Builds the result through the long constructor, which has no IncludePostZone parameter,
		/// so the object initializer sets that property after construction. MaxPostcodes,
		/// MaxTFares, MaxTowns and MaxPhrases are not copied and come back as 0, because that
		/// constructor resets them.
		/// </summary>
		public static implicit operator SydaVan.Core.PAF.Batch.Settings(SydaVan.Core.PAF.Settings i)
		{
			return new SydaVan.Core.PAF.Batch.Settings(i.PostcodeLUPWeight, i.TFareLUPWeight, i.TownLUPWeight, i.OrganisationLUPWeight, i.PhraseLUPWeight, i.BuildingNumberLUPWeight, i.PostcodeDisregard, i.TFareDisregard, i.TownDisregard, i.OrganisationDisregard, i.PhraseDisregard, i.BuildingNumberDisregard, i.OutcodeScoreWeight, i.IncodeScoreWeight, i.TFareScoreWeight, i.TownScoreWeight, i.OrganisationScoringWeight, i.BuildingScoreNumberWeight, i.WeightScoreThreshold, i.AdjustPostcode, i.RetryOutboundOnly, (SydaVan.Core.PAF.Batch.Settings.MatchBuildings)i.MatchBuildingMethod, i.TimeoutInMilliSeconds, i.AdjustPartialMatches, i.AddBackCounties, i.RetainHouseNames, i.AddCompanies, i.OverwriteCompanies, i.RemoveCompanies, i.MatchFlatsOnlyOnMR, i.MatchFlatsRegardless, i.IncludeUDPRN) { IncludePostZone = i.IncludePostZone };
		}

		/// <summary>
		/// Writes one "Name: value" line per setting in a fixed order, with each line ending in
		/// CRLF. Enum values print by member name and bools as True or False. A default instance
		/// therefore starts with "PostcodeLUPWeight: 7" and shows "MatchBuildingMethod: Exact".
		/// IncludePostZone and the four Max limits are not written.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append(string.Format("PostcodeLUPWeight: {0}\r\n", this.PostcodeLUPWeight));
			stringBuilder.Append(string.Format("TFareLUPWeight: {0}\r\n", this.TFareLUPWeight));
			stringBuilder.Append(string.Format("TownLUPWeight: {0}\r\n", this.TownLUPWeight));
			stringBuilder.Append(string.Format("OrganisationLUPWeight: {0}\r\n", this.OrganisationLUPWeight));
			stringBuilder.Append(string.Format("PhraseLUPWeight: {0}\r\n", this.PhraseLUPWeight));
			stringBuilder.Append(string.Format("BuildingNumberLUPWeight: {0}\r\n", this.BuildingNumberLUPWeight));
			stringBuilder.Append(string.Format("OutcodeScoreWeight: {0}\r\n", this.OutcodeScoreWeight));
			stringBuilder.Append(string.Format("IncodeScoreWeight: {0}\r\n", this.IncodeScoreWeight));
			stringBuilder.Append(string.Format("TFareScoreWeight: {0}\r\n", this.TFareScoreWeight));
			stringBuilder.Append(string.Format("TownScoreWeight: {0}\r\n", this.TownScoreWeight));
			stringBuilder.Append(string.Format("OrganisationScoringWeight: {0}\r\n", this.OrganisationScoringWeight));
			stringBuilder.Append(string.Format("BuildingScoreNumberWeight: {0}\r\n", this.BuildingScoreNumberWeight));
			stringBuilder.Append(string.Format("WeightScoreThreshold: {0}\r\n", this.WeightScoreThreshold));
			stringBuilder.Append(string.Format("PostcodeDisregard: {0}\r\n", this.PostcodeDisregard));
			stringBuilder.Append(string.Format("TFareDisregard: {0}\r\n", this.TFareDisregard));
			stringBuilder.Append(string.Format("TownDisregard: {0}\r\n", this.TownDisregard));
			stringBuilder.Append(string.Format("OrganisationDisregard: {0}\r\n", this.OrganisationDisregard));
			stringBuilder.Append(string.Format("PhraseDisregard: {0}\r\n", this.PhraseDisregard));
			stringBuilder.Append(string.Format("BuildingNumberDisregard: {0}\r\n", this.BuildingNumberDisregard));
			stringBuilder.Append(string.Format("AdjustPostcode: {0}\r\n", this.AdjustPostcode));
			stringBuilder.Append(string.Format("RetryOutboundOnly: {0}\r\n", this.RetryOutboundOnly));
			stringBuilder.Append(string.Format("AdjustPartialMatches: {0}\r\n", this.AdjustPartialMatches));
			// A MatchBuildingMethod of 0, as left by Settings(false), prints as the number 0
			// because no member has that value.
			stringBuilder.Append(string.Format("MatchBuildingMethod: {0}\r\n", this.MatchBuildingMethod));
			stringBuilder.Append(string.Format("TimeoutInMilliSeconds: {0}\r\n", this.TimeoutInMilliSeconds));
			stringBuilder.Append(string.Format("AddBackCounties: {0}\r\n", this.AddBackCounties));
			stringBuilder.Append(string.Format("RetainHouseNames: {0}\r\n", this.RetainHouseNames));
			stringBuilder.Append(string.Format("AddCompanies: {0}\r\n", this.AddCompanies));
			stringBuilder.Append(string.Format("OverwriteCompanies: {0}\r\n", this.OverwriteCompanies));
			stringBuilder.Append(string.Format("RemoveCompanies: {0}\r\n", this.RemoveCompanies));
			stringBuilder.Append(string.Format("MatchFlatsOnlyOnMR: {0}\r\n", this.MatchFlatsOnlyOnMR));
			stringBuilder.Append(string.Format("MatchFlatsRegardless: {0}\r\n", this.MatchFlatsRegardless));
			stringBuilder.Append(string.Format("IncludeUDPRN: {0}\r\n", this.IncludeUDPRN));
			// The last line also ends in CRLF, so the returned text finishes with a line break.
			return stringBuilder.ToString();
		}
	}
}
