/*
 * Builds an address-lookup object from one of several inputs (outcode, incode and building text;
 * separate address parts; an already split address; or one whole address string) and then looks up
 * weighted matches for it. Each constructor stores a few fields and passes the rest of the setup
 * to a static helper, which receives this instance. GetPAFAddressWeighted runs one lookup pass
 * into eight shared result slots. When the outcode-only check holds, it runs up to two more
 * passes, and IsResultValid and ToLoose decide whether each extra pass is needed. A
 * CountryException during construction is caught rather than thrown, and it sets countryFailed and
 * countryErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Matching;
using SydaVan.Core.Matching.MatchRules;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes;
using SydaVan.Core.Address;

using SydaVan.Core.Text;
using SydaVan.Core.Indexes.LevenshteinEngine;
using SydaVan.Core.Data;
using SydaVan.Core.Debugging;

using NLog;

namespace SydaVan.Core.PAF{
	public partial class BurstBase : IAddressScorable {
		protected bool m_debug = false;
		protected List<IField> m_topFields = null;
		protected List<IField> m_orgFields = null;
		protected List<IField> m_bnumFields = null;
		protected List<IField> m_subBuildingFields = null;
		protected List<IField> m_tfareFields = null;
		protected List<IField> m_townFields = null;
		protected List<IField> m_countyFields = null;
		/// <summary>
		/// Fixed count of 8, which matches the eight AddressResult slots created in
		/// GetPAFAddressWeighted.
		/// </summary>
		private int candidateCount = 8;
		protected UKCountry m_burstAddress = null;
		protected internal bool m_dropOrg = false;
		protected internal bool m_timedOut = false;
		/// <summary>
		/// A new match engine is built for each instance from the shared match-rule resources.
		/// </summary>
		protected internal Match m_matchEngine = new Match(SydaVan.Core.Matching.Resources.MatchRules);

		#region Raw
		protected internal BuildingInfo m_BuildingInput = null;
		protected internal string m_buildingNumber = null;
		protected internal string m_buildingRange = null;
		protected internal string m_postCode = null;
		#endregion

		/// <summary>
		/// By default PAF only gives back Welsh Town / Locality Names
		/// </summary>
		protected bool m_preferWelsh = false; 
		private bool countryFailed = false;
		private bool outcodeOnly = false;
		/// <summary>
		/// Keeps its initial value unless a constructor catches a CountryException.
		/// </summary>
		private string countryErrorMessage = "XX";
		private IncomingPostcodeState incomingPostcodeState = IncomingPostcodeState.Undefined;
		/// <summary>
		/// Only flat and block elements are listed here.
		/// </summary>
		private MatchElements[] matchElementKinds = new MatchElements[] { MatchElements.Flat, MatchElements.Block };
		#region Constructors & Destructors

		//Build Manually Address
		public BurstBase() {
		}

		/// <summary>
		/// Supplies a default styling and turns off PreferWelsh before chaining to the fuller
		/// constructor.
		/// </summary>
		public BurstBase(string Outcode, string Incode, string Building, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false) :
			this(Outcode, Incode, Building, maxResults, settings, SharedInstanceHolder062.xlt(true), false, sw, timeBreakDown) { }

		public BurstBase(string Outcode, string Incode, string Building, int maxResults, Settings settings, Styling style, NanoStopwatch sw = null, bool timeBreakDown = false)
			: this(Outcode, Incode, Building, maxResults, settings, style, false, sw, timeBreakDown) { }

		//build manual string, build manual address
		public BurstBase(string Outcode, string Incode, string Building, int maxResults, Settings settings, Styling style, bool PreferWelsh, NanoStopwatch sw = null, bool timeBreakDown = false)
			: this(Outcode, Incode, null,
			Building, null, null, null, maxResults,
			settings, style, PreferWelsh, sw, timeBreakDown, false, null) { }

		//Build from parts
		public BurstBase(string Organisation, string BuildingName, string BuildingNumber, string TFare, string TFareDesc, string Town, string Outcode, string Incode, int maxResults, Settings settings, Styling style, NanoStopwatch sw = null, bool timeBreakDown = false) {

			// Unlike the burst-address constructors, this one does not catch CountryException, so
			// any such exception reaches the caller.
			m_settings = settings;
			m_engine = StaticHolder473.zyv();
			m_matchableAddress = StaticHolder475.zyz(Outcode, Incode, BuildingNumber, BuildingName, null, null, Organisation, StaticHolder480.zzj(this));
			m_tFare = TFare;
			m_tFareDesc = TFareDesc;
			m_town = Town;
			// Outcode and incode go through the same two conversions; the whole building name gets
			// only the outer one.
			m_outcode = InstanceHolder281.urg(InstanceHolder187.uka(Outcode));
			m_incode = InstanceHolder281.urg(InstanceHolder187.uka(Incode));
			m_buildingNameWhole = InstanceHolder281.urg(BuildingName);
			m_buildingNumber = BuildingNumber;
			m_organisation = Organisation;
			// The organisation string is stored both as the organisation and as the sub-building
			// name.
			m_subBuildingName = Organisation;

			// The timing flag passed here is true whenever a stopwatch is supplied.
			StaticHolder479.zzh(this, sw != null, maxResults, sw, timeBreakDown);
		}

		public BurstBase(string Organisation, SydaVan.Core.Burst.Address.Burst burstAddress, int maxResults, Settings settings, Styling style, NanoStopwatch sw = null, bool timeBreakDown = false, bool dropOrg = false, PAFEngine pengine = null, bool debug = false) {

			// Uses the caller's engine when one is given, so several instances can share it;
			// otherwise it fetches one the same way the parts constructor does.
			if (pengine == null) {
				m_engine = StaticHolder473.zyv();
			}
			else {
				m_engine = pengine;
			}

			m_lite = true;
			m_debug = debug;

			m_dropOrg = dropOrg;
			// If the helper throws CountryException, the object is still created, with
			// countryFailed set and the message kept for later.
			try {
				StaticHolder481.zzl(this, Organisation, burstAddress, maxResults, settings, sw, timeBreakDown, m_engine);
			}
			catch (CountryException ex) {
				countryFailed = true;
				countryErrorMessage = StaticHolder482.zzn(ex);
			}
		}

		public BurstBase(string address, int maxResults, Settings settings, Styling style, NanoStopwatch sw = null, bool timeBreakDown = false) {
			SydaVan.Core.Burst.Address.Burst burstAddress;
			try {
				// The address string is always split as a UK address. If that throws, m_lite stays
				// unset and the later setup is skipped.
				burstAddress = StaticHolder245.zhh(address, SydaVan.Core.Burst.Address.Country.Countrys.UK, style);
				m_lite = true;
				StaticHolder483.zzp(this, burstAddress, maxResults, settings, sw, timeBreakDown, null);
			}
			catch (CountryException ex) {
				countryFailed = true;
				countryErrorMessage = StaticHolder482.zzn(ex);
			}
		}
		#endregion
		/// <summary>
		/// Calculates whether the results are good enough.
		/// </summary>
		/// <param name="results">All matches for given fields out of files</param>
		/// <returns>Boolen</returns>
		public bool IsResultValid(int perc = -1, List<FullAddress> results = null) {
			// A perc of -1 means the instance's own m_Perc is used instead.
			if (perc == -1) perc = m_Perc;

			if (results == null) {
				results = StaticHolder468.zyl(this);
			}

			// Null or empty results are always invalid.
			if (results == null || results.Count < 1) {
				return false;
			}

			if (results.Count > 1) {

				// Only the first two results are compared, so the list is assumed to be ranked
				// best first.
				int nextScore = StaticHolder486.zzv(StaticHolder485.zzt(StaticHolder484.zzr(results, 1)));
				int highestScore = StaticHolder486.zzv(StaticHolder485.zzt(StaticHolder484.zzr(results, 0)));
				bool ambiguous = false;
				// The tie-break runs when the top two scores are equal or the top score is below
				// 60% of the next, e.g. 50 against 100.
				if (highestScore == nextScore || highestScore < nextScore * 0.6f) {
					// The result counts as ambiguous if the first result is higher than the second
					// on one secondary measure or lower on another.
					ambiguous = StaticHolder487.zzx(StaticHolder485.zzt(StaticHolder484.zzr(results, 0))) > StaticHolder487.zzx(StaticHolder485.zzt(StaticHolder484.zzr(results, 1)))
						|| StaticHolder488.zzz(StaticHolder485.zzt(StaticHolder484.zzr(results, 0))) < StaticHolder488.zzz(StaticHolder485.zzt(StaticHolder484.zzr(results, 1)));
				}

				if (ambiguous) return true;
				// Example with perc 90: top 80 and next 100 gives 80 < 90, so true; top 100 and
				// next 90 gives 100 < 81, so false.
				if (highestScore < nextScore * (perc / 100f)) return true;
				return false;
			}
			// A single result is always valid.
			return true;
		}

		/// <summary>
		/// Convert the results to Loose based on parameters that were passed
		/// </summary>
		/// <param name="results">Results to convert</param>
		/// <param name="buildLimit">wether the results are outside upper and lower limit of building number</param>
		/// <param name="orgLimit">wether the org name search is in acceptable range</param>
		/// <returns></returns>
		public bool ToLoose(List<FullAddress> results, int buildLimit = 50, int orgLimit = 0) {
			// When this static check holds, the method returns false whatever the results are.
			bool conv = StaticHolder489.aaab();
			if (conv) {
				conv = false;
			} else if (results != null) {
				if (results.Count >= 1) {
					// Only a single result can be loosened, and then only if the helper finds it
					// within the building and organisation limits.
					if (results.Count == 1) {
						bool isWithin = StaticHolder490.aaad(StaticHolder484.zzr(results, 0), buildLimit, orgLimit);
						conv = isWithin;
					} else {
						conv = false;
					}
				} else {
					conv = false;
				}
			} else {
				conv = false;
			}
			return conv;
		}

		protected List<FullAddress> GetPAFAddressWeighted(bool debug, int maxResults, NanoStopwatch sw, bool timeBreakDown) {
			// Eight result slots, each created separately; every lookup pass reuses the same
			// array.
			AddressResult[] resultSets = new AddressResult[] {
				StaticHolder491.aaaf(), StaticHolder491.aaaf(), StaticHolder491.aaaf(), StaticHolder491.aaaf(),
				StaticHolder491.aaaf(), StaticHolder491.aaaf(), StaticHolder491.aaaf(), StaticHolder491.aaaf()
			};
			IStructuredSet primarySuperset = null;
			LDictionary<int, FullAddress> scores = null;
			List<FullAddress> burstResults = null;

			m_rejected = StaticHolder492.aaah();

			/* Build 'bad' words that we do not want to see in match strings so that 
			 * we have a better chance of making better matches. */
			m_rejectedIDs = clw.yft();

			if (debug) {
				StaticHolder493.aaaj(sw, PayloadLoader.GetString(61766));
			}

			// This call must come before the outcode-only check and the lookup passes below.
			StaticHolder494.aaal(Resources.Database.Settings);

			outcodeOnly = StaticHolder495.aaan(this);
			var match = StaticHolder496.aaap();
			var looseMatch = StaticHolder497.aaar();

			if (outcodeOnly) {
				// In outcode-only mode, a different matcher replaces the default for the first and
				// third passes.
				match = StaticHolder498.aaat();
			}

			// The first pass uses mask 0b_1111_1111. primarySuperset, scores and burstResults are
			// passed by ref, so later passes see and replace what this pass left.
			StaticHolder499.aaav(this, (LookupCode)0b_1111_1111, resultSets, ref primarySuperset, ref scores, ref burstResults, maxResults, match);
			if (outcodeOnly) {
				// The second pass runs if the first results are invalid or can be loosened. It
				// uses the loose matcher and a mask with bit 2 cleared.
				if (IsResultValid(m_Perc, burstResults) == false || ToLoose(burstResults, 60, 60)) {
					StaticHolder499.aaav(this, (LookupCode)0b_1111_1011, resultSets, ref primarySuperset, ref scores, ref burstResults, maxResults, looseMatch);
				}

				// The third pass is checked the same way, using the second pass's results, and
				// uses a mask with only bit 4 set.
				if (IsResultValid(m_Perc, burstResults) == false || ToLoose(burstResults, 60, 60)) {
					StaticHolder499.aaav(this, (LookupCode)0b_0001_0000, resultSets, ref primarySuperset, ref scores, ref burstResults, maxResults, match);
				}
			}

			// Only when this check on scores returns false are the results stored in m_results;
			// otherwise a new list from the same helper used for m_rejected is returned, and
			// m_results is left unchanged.
			if (StaticHolder501.aaaz(scores) == false) {
				m_results = burstResults;
				return burstResults;
			}
			return StaticHolder492.aaah();
		}
	}
}
