/*
 * Stores one set of batch configuration values: byte weights, int limits and a timeout, boolean
 * flags and a building-match mode. Each value sits in its own private field behind a COM-visible
 * property. Instances are built in one of three ways: the full positional constructor, the
 * defaults constructor (directly or through the parameterless one), or an implicit conversion from
 * SydaVan.Core.PAF.Settings. Two implicit operators convert between this class and
 * SydaVan.Core.PAF.Settings, so either type can be passed where the other is expected without a
 * cast. No setter or constructor validates a value or adjusts one value based on another; ToString
 * only reads them.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace SydaVan.Core.PAF.Batch
{
	/// <summary>
	/// COM-visible, so COM clients can create and read it; they rely on the public parameterless
	/// constructor further down.
	/// </summary>
	[ComVisible(true)]
	public class Settings
	{
		/// <summary>
		/// These are the backing fields for the properties below, declared in the same order; the
		/// getter and setter of each property is the only link from a field to its meaning. The
		/// DebuggerBrowsable Never attribute hides them from debugger views so only the properties
		/// appear.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nry;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nrz;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nsa;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nsb;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nsc;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nsd;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nse;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nsf;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nsg;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nsh;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nsi;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte nsj;

		/// <summary>
		/// These two ints back WeightScoreThreshold and TimeoutInMilliSeconds.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int nsk;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int nsl;

		/// <summary>
		/// These bools back the six Disregard flags, then the company, flat and output switches, in
		/// property order.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsm;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsn;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nso;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsq;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsr;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nss;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nst;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsu;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsv;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsw;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsx;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsy;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nsz;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool nta;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool ntb;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool ntc;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool ntd;

		/// <summary>
		/// These ints back MaxPostcodes, MaxTFares, MaxTowns and MaxPhrases.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int nte;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int ntf;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int ntg;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int nth;

		/// <summary>
		/// Holds MatchBuildingMethod and starts at 0, which is not a named MatchBuildings member,
		/// until a constructor assigns it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Settings.MatchBuildings nti;

		/// <summary>
		/// Like every property here, the setter stores the value as given with no check, so a byte
		/// weight can be anything from 0 to 255, including 0.
		/// </summary>
		[ComVisible(true)]
		public byte PostcodeLUPWeight
		{
			get
			{
				return nry;
			}
			set
			{
				nry = value;
			}
		}

		[ComVisible(true)]
		public byte TFareLUPWeight
		{
			get
			{
				return nrz;
			}
			set
			{
				nrz = value;
			}
		}

		[ComVisible(true)]
		public byte TownLUPWeight
		{
			get
			{
				return nsa;
			}
			set
			{
				nsa = value;
			}
		}

		[ComVisible(true)]
		public byte OrganisationLUPWeight
		{
			get
			{
				return nsb;
			}
			set
			{
				nsb = value;
			}
		}

		[ComVisible(true)]
		public byte PhraseLUPWeight
		{
			get
			{
				return nsc;
			}
			set
			{
				nsc = value;
			}
		}

		[ComVisible(true)]
		public byte BuildingNumberLUPWeight
		{
			get
			{
				return nsd;
			}
			set
			{
				nsd = value;
			}
		}

		/// <summary>
		/// These six byte properties are the scoring weights, separate from the six lookup weights
		/// above. With defaults they are organisation 1, building number 5, thoroughfare 2, town 3,
		/// outcode 3 and incode 1, which add up to 15.
		/// </summary>
		[ComVisible(true)]
		public byte OrganisationScoringWeight
		{
			get
			{
				return nse;
			}
			set
			{
				nse = value;
			}
		}

		[ComVisible(true)]
		public byte BuildingScoreNumberWeight
		{
			get
			{
				return nsf;
			}
			set
			{
				nsf = value;
			}
		}

		[ComVisible(true)]
		public byte TFareScoreWeight
		{
			get
			{
				return nsg;
			}
			set
			{
				nsg = value;
			}
		}

		[ComVisible(true)]
		public byte TownScoreWeight
		{
			get
			{
				return nsh;
			}
			set
			{
				nsh = value;
			}
		}

		[ComVisible(true)]
		public byte OutcodeScoreWeight
		{
			get
			{
				return nsi;
			}
			set
			{
				nsi = value;
			}
		}

		[ComVisible(true)]
		public byte IncodeScoreWeight
		{
			get
			{
				return nsj;
			}
			set
			{
				nsj = value;
			}
		}

		/// <summary>
		/// It is an int with no bounds check, so zero and negative values are stored as given; the
		/// defaults set it to 50.
		/// </summary>
		[ComVisible(true)]
		public int WeightScoreThreshold
		{
			get
			{
				return nsk;
			}
			set
			{
				nsk = value;
			}
		}

		/// <summary>
		/// Both constructors that assign it default to 2000, that is, two seconds.
		/// </summary>
		[ComVisible(true)]
		public int TimeoutInMilliSeconds
		{
			get
			{
				return nsl;
			}
			set
			{
				nsl = value;
			}
		}

		/// <summary>
		/// There is one Disregard flag for each LUP weight category; the defaults turn it on for
		/// postcode, organisation, phrase and building number, and leave thoroughfare and town off.
		/// </summary>
		[ComVisible(true)]
		public bool PostcodeDisregard
		{
			get
			{
				return nsm;
			}
			set
			{
				nsm = value;
			}
		}

		[ComVisible(true)]
		public bool TFareDisregard
		{
			get
			{
				return nsn;
			}
			set
			{
				nsn = value;
			}
		}

		[ComVisible(true)]
		public bool TownDisregard
		{
			get
			{
				return nso;
			}
			set
			{
				nso = value;
			}
		}

		[ComVisible(true)]
		public bool OrganisationDisregard
		{
			get
			{
				return nsp;
			}
			set
			{
				nsp = value;
			}
		}

		[ComVisible(true)]
		public bool PhraseDisregard
		{
			get
			{
				return nsq;
			}
			set
			{
				nsq = value;
			}
		}

		[ComVisible(true)]
		public bool BuildingNumberDisregard
		{
			get
			{
				return nsr;
			}
			set
			{
				nsr = value;
			}
		}

		[ComVisible(true)]
		public bool AdjustPostcode
		{
			get
			{
				return nss;
			}
			set
			{
				nss = value;
			}
		}

		[ComVisible(true)]
		public bool RetryOutboundOnly
		{
			get
			{
				return nst;
			}
			set
			{
				nst = value;
			}
		}

		[ComVisible(true)]
		public bool AdjustPartialMatches
		{
			get
			{
				return nsu;
			}
			set
			{
				nsu = value;
			}
		}

		[ComVisible(true)]
		public bool AddBackCounties
		{
			get
			{
				return nsv;
			}
			set
			{
				nsv = value;
			}
		}

		[ComVisible(true)]
		public bool RetainHouseNames
		{
			get
			{
				return nsw;
			}
			set
			{
				nsw = value;
			}
		}

		[ComVisible(true)]
		public bool AddCompanies
		{
			get
			{
				return nsx;
			}
			set
			{
				nsx = value;
			}
		}

		[ComVisible(true)]
		public bool OverwriteCompanies
		{
			get
			{
				return nsy;
			}
			set
			{
				nsy = value;
			}
		}

		[ComVisible(true)]
		public bool RemoveCompanies
		{
			get
			{
				return nsz;
			}
			set
			{
				nsz = value;
			}
		}

		[ComVisible(true)]
		public bool MatchFlatsOnlyOnMR
		{
			get
			{
				return nta;
			}
			set
			{
				nta = value;
			}
		}

		[ComVisible(true)]
		public bool MatchFlatsRegardless
		{
			get
			{
				return ntb;
			}
			set
			{
				ntb = value;
			}
		}

		/// <summary>
		/// Among the constructors here, only the full constructor's optional includeUDPRN parameter
		/// sets this; the defaults path leaves it false.
		/// </summary>
		[ComVisible(true)]
		public bool IncludeUDPRN
		{
			get
			{
				return ntc;
			}
			set
			{
				ntc = value;
			}
		}

		/// <summary>
		/// No constructor here assigns this property, so it is false until a caller sets it.
		/// </summary>
		[ComVisible(true)]
		public bool IncludePostZone
		{
			get
			{
				return ntd;
			}
			set
			{
				ntd = value;
			}
		}

		/// <summary>
		/// MaxPostcodes, MaxTFares, MaxTowns and MaxPhrases have no constructor parameter; every
		/// constructor path that assigns values sets them to 0.
		/// </summary>
		[ComVisible(true)]
		public int MaxPostcodes
		{
			get
			{
				return nte;
			}
			set
			{
				nte = value;
			}
		}

		[ComVisible(true)]
		public int MaxTFares
		{
			get
			{
				return ntf;
			}
			set
			{
				ntf = value;
			}
		}

		[ComVisible(true)]
		public int MaxTowns
		{
			get
			{
				return ntg;
			}
			set
			{
				ntg = value;
			}
		}

		[ComVisible(true)]
		public int MaxPhrases
		{
			get
			{
				return nth;
			}
			set
			{
				nth = value;
			}
		}

		/// <summary>
		/// Because the conversion operator casts this by number, the chosen member's integer value
		/// is what reaches the other settings type.
		/// </summary>
		[ComVisible(true)]
		public Settings.MatchBuildings MatchBuildingMethod
		{
			get
			{
				return nti;
			}
			set
			{
				nti = value;
			}
		}

		/// <summary>
		/// Argument order differs from property order: the score weights come outcode, incode,
		/// thoroughfare, town, organisation, then building number, so positional callers must
		/// follow this list and not the property layout. Everything from matchBuildingMethod on is
		/// optional, with defaults of Exact, 2000 ms, addCompanies and matchFlatsOnlyOnMR true, and
		/// the rest false. The Max limits are always reset to 0, and IncludePostZone is left false.
		/// </summary>
		public Settings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildinNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, Settings.MatchBuildings matchBuildingMethod = Settings.MatchBuildings.Exact, int timeoutInMilliSeconds = 2000, bool adjustPartialMatches = false, bool addBackCounties = false, bool retainHouseNames = false, bool addCompanies = true, bool overwriteCompanies = false, bool removeCompanies = false, bool matchFlatsOnlyOnMR = true, bool matchFlatsRegardless = false, bool includeUDPRN = false)
		{
			MaxPostcodes = 0;
			MaxTFares = 0;
			MaxTowns = 0;
			MaxPhrases = 0;
			MatchBuildingMethod = matchBuildingMethod;
			PostcodeLUPWeight = postcodeLUPWeight;
			TFareLUPWeight = tfareLUPWeight;
			TownLUPWeight = townLUPWeight;
			OrganisationLUPWeight = organisationLUPWeight;
			PhraseLUPWeight = phraseLUPWeight;
			BuildingNumberLUPWeight = buildinNumberLUPWeight;
			PostcodeDisregard = postcodeDisregard;
			TFareDisregard = tfareDisregard;
			TownDisregard = townDisregard;
			OrganisationDisregard = organisationDisregard;
			PhraseDisregard = phraseDisregard;
			BuildingNumberDisregard = buildinNumberDisregard;
			OrganisationScoringWeight = organisationScoreWeight;
			BuildingScoreNumberWeight = buildingScoreNumberWeight;
			TFareScoreWeight = tfareScoreWeight;
			TownScoreWeight = townScoreWeight;
			OutcodeScoreWeight = outcodeScoreWeight;
			IncodeScoreWeight = incodeScoreWeight;
			WeightScoreThreshold = weightScoreThreshold;
			TimeoutInMilliSeconds = timeoutInMilliSeconds;
			AdjustPostcode = adjustPostcode;
			RetryOutboundOnly = retryOutBoundOnly;
			AdjustPartialMatches = adjustPartialMatches;
			AddBackCounties = addBackCounties;
			RetainHouseNames = retainHouseNames;
			AddCompanies = addCompanies;
			OverwriteCompanies = overwriteCompanies;
			RemoveCompanies = removeCompanies;
			MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;
			MatchFlatsRegardless = matchFlatsRegardless;
			IncludeUDPRN = includeUDPRN;
		}

		/// <summary>
		/// When loadDefaults is false nothing is assigned. Every byte and int stays 0, every flag
		/// stays false, and MatchBuildingMethod holds 0, which names no MatchBuildings member.
		/// </summary>
		public Settings(bool loadDefaults)
		{
			if (loadDefaults)
			{
				MaxPostcodes = 0;
				MaxTFares = 0;
				MaxTowns = 0;
				MaxPhrases = 0;
				MatchBuildingMethod = Settings.MatchBuildings.Exact;
				// The lookup weights rank the categories strictly: postcode 7, thoroughfare 6,
				// town 5, building number 4, organisation 3, phrase 2.
				PostcodeLUPWeight = 7;
				TFareLUPWeight = 6;
				TownLUPWeight = 5;
				OrganisationLUPWeight = 3;
				PhraseLUPWeight = 2;
				BuildingNumberLUPWeight = 4;
				PostcodeDisregard = true;
				TFareDisregard = false;
				TownDisregard = false;
				OrganisationDisregard = true;
				PhraseDisregard = true;
				BuildingNumberDisregard = true;
				OrganisationScoringWeight = 1;
				BuildingScoreNumberWeight = 5;
				TFareScoreWeight = 2;
				TownScoreWeight = 3;
				OutcodeScoreWeight = 3;
				IncodeScoreWeight = 1;
				// The threshold of 50 is stored independently of the score weights; nothing here
				// relates the two numbers.
				WeightScoreThreshold = 50;
				TimeoutInMilliSeconds = 2000;
				// These match the optional defaults of the full constructor. However,
				// MatchFlatsOnlyOnMR is not assigned here, so it stays false even though the full
				// constructor defaults it to true. MatchFlatsRegardless, IncludeUDPRN and
				// IncludePostZone also stay false.
				AdjustPartialMatches = false;
				AddBackCounties = false;
				RetainHouseNames = false;
				AddCompanies = true;
				OverwriteCompanies = false;
				RemoveCompanies = false;
				AdjustPostcode = true;
				RetryOutboundOnly = false;
			}
		}

		/// <summary>
		/// Chains to the defaults constructor with true, so new Settings() and COM creation both
		/// start from the populated defaults, never from the all-zero state.
		/// </summary>
		public Settings() : this(true)
		{
		}

		/// <summary>
		/// Being implicit, it runs on any assignment or argument where a SydaVan.Core.PAF.Settings
		/// is expected. A null argument throws NullReferenceException at the first property read.
		/// </summary>
		public static implicit operator SydaVan.Core.PAF.Settings(Settings i)
		{
			// The arguments follow this class's own full-constructor layout up to
			// RetryOutboundOnly. Some positions are filled by helper calls that take the whole
			// instance instead of reading a property directly. MatchBuildingMethod is cast to the
			// SQLLite MatchBuildings enum by integer value, and a literal 2000 is passed last.
			return new SydaVan.Core.PAF.Settings(i.PostcodeLUPWeight, i.TFareLUPWeight, i.TownLUPWeight, i.OrganisationLUPWeight, i.PhraseLUPWeight, i.BuildingNumberLUPWeight, i.PostcodeDisregard, i.TFareDisregard, i.TownDisregard, i.OrganisationDisregard, i.PhraseDisregard, i.BuildingNumberDisregard, i.OutcodeScoreWeight, i.IncodeScoreWeight, i.TFareScoreWeight, i.TownScoreWeight, i.OrganisationScoringWeight, i.BuildingScoreNumberWeight, i.WeightScoreThreshold, ffg.adry(i), i.RetryOutboundOnly, (SydaVan.Core.PAF.Indexes.SQLLite.MatchBuildings)i.MatchBuildingMethod, ffh.adsa(i), ffi.adsc(i), ffj.adse(i), ffk.adsg(i), ffl.adsi(i), ffm.adsk(i), i.MatchFlatsOnlyOnMR, i.IncludeUDPRN, 2000);
		}

		/// <summary>
		/// This is the reverse implicit conversion. It builds a new instance through
		/// SettingsFactory.adpq from values extracted by helper calls, so the result is a separate
		/// object from any earlier source instance.
		/// </summary>
		public static implicit operator Settings(SydaVan.Core.PAF.Settings i)
		{
			// Each helper receives the parameter by ref, which lets it replace the local i before
			// later arguments are evaluated, since C# evaluates them left to right. The
			// building-match value is cast back to this class's enum by number, and the final
			// argument is a literal false.
			return SettingsFactory.adpq(SingletonHolder150.aarv(ref i), SingletonHolder152.aarz(ref i), SingletonHolder153.aasb(ref i), SingletonHolder154.aasd(ref i), SingletonHolder155.aasf(ref i), SingletonHolder156.aash(ref i), SingletonHolder157.aasj(ref i), SingletonHolder159.aasn(ref i), SingletonHolder160.aasp(ref i), SingletonHolder161.aasr(ref i), SingletonHolder162.aast(ref i), SingletonHolder163.aasv(ref i), SingletonHolder164.aasx(ref i), SingletonHolder165.aasz(ref i), SingletonHolder166.aatb(ref i), SingletonHolder167.aatd(ref i), SingletonHolder168.aatf(ref i), SingletonHolder169.aath(ref i), StaticHolder568.aagd(ref i), StaticHolder510.aabr(ref i), StaticHolder518.aach(ref i), (Settings.MatchBuildings)SingletonHolder001.aagj(ref i), SingletonHolder035.aaiz(ref i), fog.aejw(ref i), SingletonHolder175.aatt(ref i), SingletonHolder176.aatv(ref i), SingletonHolder177.aatx(ref i), SingletonHolder178.aatz(ref i), SingletonHolder179.aaub(ref i), StaticHolder551.aaev(ref i), StaticHolder550.aaet(ref i), false);
		}

		/// <summary>
		/// Builds the text as a sequence of appended entries. Each entry pairs a string fetched by
		/// numeric id from PayloadLoader with a value read from this instance by a helper, and the
		/// helper call combines the two before appending.
		/// </summary>
		public override string ToString()
		{
			// Every entry below is appended to this one builder, in the order listed. That order
			// is not the property declaration order.
			StringBuilder stringBuilder = InstanceHolder220.umo();
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29679), foh.aejy(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(30711), OrganisationLupWeightToStringReader.aekc(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(30440), PhraseLupWeightToStringReader.aeke(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29685), fol.aekg(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29663), fom.aeki(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(30840), TFareDisregardToStringReader.aekk(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(30765), TownDisregardToStringReader.aekm(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29603), fop.aeko(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29569), foq.aekq(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29426), TimeoutReader.aeks(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29244), AdjustPostcodeReader.aeku(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32423), OverwriteCompaniesToStringReader.aekw(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32397), AddCompaniesToStringReader.aeky(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(30265), TownScoreWeightToStringReader.aela(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(31036), OutcodeScoreWeightToStringReader.aelc(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(25045), MatchBuildingMethodToStringReader.aele(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(25018), RetryOutboundOnlyToStringReader.aelg(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32404), BuildingScoreNumberToStringReader.aeli(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32382), TFareScoreWeightToStringReader.aelk(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(30101), PostcodeLupWeightToStringReader.aelm(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29865), PostcodeDisregardToStringReader.aelo(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(31602), BuildingNumberDisregardToStringReader.aelq(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32515), AdjustPartialMatchesToStringReader.aels(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32283), WeightScoreThresholdToStringReader.aelu(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(25071), AdjustPostcodeToStringReader.aelw(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(31694), MatchFlatsRegardlessToStringReader.aely(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(31640), IncludeUdprnToStringReader.aema(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32490), MaxTownsToStringReader.aemc(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32478), MaxPhrasesToStringReader.aeme(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(24934), BuildingNumberLupWeightToStringReader.aemg(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(24897), IncodeScoreWeightToStringReader.aemi(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(24972), RemoveCompaniesToStringReader.aemk(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(24983), MatchFlatsOnlyOnMRToStringReader.aemm(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32322), RetainHouseNamesToStringReader.aemo(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(32312), AddBackCountiesToStringReader.aemq(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29588), MaxPostcodesReader.aems(this)));
			StringBuilderAppender.aeka(stringBuilder, SingletonHolder0122.sbu(PayloadLoader.GetString(29541), MaxTFaresReader.aemu(this)));
			// Returns whatever SingletonHolder0662.sfz produces from the finished builder.
			return SingletonHolder0662.sfz(stringBuilder);
		}

		/// <summary>
		/// Its explicit values run from 1 to 4, so the field default of 0 is outside the named
		/// range. These numbers cross the conversion operators by cast, so renumbering a member
		/// changes which member the other type receives.
		/// </summary>
		[ComVisible(true)]
		public enum MatchBuildings
		{
			Exact = 1,
			OnetoOneA = 2,
			OneAtoOneB = 3,
			OnetoRange = 4
		}

		/// <summary>
		/// Its six members line up by name with the six LUP weight properties and the six Disregard
		/// flags, numbered 1 to 6 in that same order.
		/// </summary>
		[ComVisible(true)]
		public enum Weight
		{
			Postcode = 1,
			Tfare = 2,
			Town = 3,
			Organisation = 4,
			Pharse = 5,
			BuildingNumber = 6
		}
	}
}
