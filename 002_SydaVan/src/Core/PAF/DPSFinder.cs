/*
 * Looks up a delivery-point value for one address and builds its check digit and barcode string
 * from it. Constructors take either a burst address or separate address parts, and then build a
 * BurstBase holding the candidate matches. The first read of DPS, CheckDigit or CBC runs GetDPS
 * once and caches all three. If the first matching pass finds nothing, it can rebuild the burst in
 * organisation-default mode and try again. If that also fails, it falls back to a matching
 * postcode entry or a postcode default. MatchStatus, PAFBurst and OrganisationDefaultDPS do not
 * start a lookup, so read them after DPS.
 */
using System;
using System.Linq;
using System.Text;

using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Indexes.SQLLite;
using AddressBurst = SydaVan.Core.Burst.Address.Burst;

namespace SydaVan.Core.PAF {

    public class DPSFinder {

		#region Enums
		public enum MatchState
		{
			DirectMatch = 0,
			LooseUnique = 1,	// Unique on loose criteria and accepted
			MultiMatch = 2,
			NoMatch = 3,
			BadInputData = 4,
			BestOfRestFullPC = 5,		// Returned Best Of Rest and matched full post code
			BestOFRestOutcode = 6,
			BestOfRestPCMismatch = 7
		}
		#endregion

		#region Private Members
		/// <summary>
		/// Set once per constructor; InitMyVars passes it into every BurstBase it builds.
		/// </summary>
		private Settings _searchSettings;
		private Styling _Style;
		private AddressBurst _burstAddress;
		private PAFEngine _PAF;

		private string _BuildingNo;
		private string _BuildingName;
		private string _SubBuilding;
		private string _Organisation;
		private string _Outcode;
		private string _Incode;
		private string _POBox;

		private string _DPS = null;
		/// <summary>
		/// Set before matching starts, so a lookup that ends in an exception is not retried on
		/// later property reads.
		/// </summary>
		private bool _lookupDone = false;
		private string _CD = null;
		private bool _debug = false;
		private string _CBC = null;

		private bool _PAFHasOrgDefault;

		/// <summary>
		/// True selects the burst-address path in InitMyVars, which also takes the outcode and
		/// incode from the burst's UK country. Only the constructors that take separate address
		/// parts set it to false.
		/// </summary>
		private bool _Stylise = true;

		private MatchState _Match;

		/// <summary>
		/// Holds the candidate matches. CheckOrganisationDefault can replace it partway through a
		/// lookup.
		/// </summary>
		private BurstBase _PAFBurst = null;
		private bool _OrgDefaultDPS = false;
		#endregion

		#region Public Properties
		public string DPS
		{
			get
			{
				if (!_lookupDone)
				{
					GetDPS();
				}
				return _DPS;
			}
		}

		public string CheckDigit
		{
			get
			{
				if (!_lookupDone)
				{
					GetDPS();
				}
				return _CD;
			}
		}

		public string CBC
		{
			get
			{
				if (!_lookupDone)
				{
					GetDPS();
				}
				return _CBC;
			}
		}

		/// <summary>
		/// Does not trigger a lookup, so it reflects the last completed GetDPS run.
		/// </summary>
		public MatchState MatchStatus
		{
			get
			{
				return _Match;
			}
		}

		public BurstBase PAFBurst
		{
			get
			{
				return _PAFBurst;
			}
		}

		public bool OrganisationDefaultDPS
		{
			get
			{
				return _OrgDefaultDPS;
			}
		}
		#endregion

		#region Constructors
		public DPSFinder(string burstAddress, string Organisation = null, Indexes.SQLLite.PAFEngine pengine = null) : this(new AddressBurst(burstAddress, Countrys.UK, new Styling(true)), Organisation, pengine)
		{

		}

		public DPSFinder(string burstAddress, string Organisation, Settings settings, Styling style, PAFEngine pengine = null, bool debug = false) : this(new AddressBurst(burstAddress, Countrys.UK, new Styling(true)), Organisation, settings, style, pengine, debug)
		{
		}

		public DPSFinder(AddressBurst burstAddress, string Organisation = null, PAFEngine pengine = null)
		{
			_Style = new Styling(true);
			// When the caller gives no settings, this fixed set is used, with building matching
			// then switched from Exact to OnetoRange.
			_searchSettings = new Settings(7, 6, 5, 3, 0, 4, false, false, false, false, false, false, 3, 1, 2, 3, 1, 4, 20, true, true, MatchBuildings.Exact, false, false, false, true, false, false, true, false, 2000);
			_searchSettings.BuildingMatching = MatchBuildings.OnetoRange;

			if (!string.IsNullOrWhiteSpace(Organisation))
			{
				_Organisation = Organisation;
			}

			_burstAddress = burstAddress;

			_PAF = pengine == null ? Indexes.SQLLite.PAFEngine.SQLLitePAFEngine() : pengine;

			InitMyVars(false);
		}
		

		public DPSFinder(string Organisation, int? BuildingNo, string BuildingName, string SubBuildingName, string Outcode, string Incode, Settings settings, Styling style, PAFEngine pengine = null)
		{
			if(pengine == null)
            {
				_PAF = PAFEngine.SQLLitePAFEngine();
            }
            else
            {
				_PAF = pengine;
            }

			// A null building number stays null; otherwise it is stored as its decimal string.
			_BuildingNo = BuildingNo?.ToString() ?? null;
			_BuildingName = BuildingName;
			_SubBuilding = SubBuildingName;
			_Organisation = Organisation;
			_Outcode = Outcode;
			_Incode = Incode;
			_searchSettings = settings;
			_Stylise = false;
			_Style = style;

			InitMyVars(false);
		}

		public DPSFinder(string Organisation, string BuildingNo, string BuildingName, string SubBuildingName, string Outcode, string Incode, string POBox, Settings settings, Styling style, PAFEngine pengine = null)
		{
			if (pengine == null)
			{
				_PAF = PAFEngine.SQLLitePAFEngine();
			}
			else
			{
				_PAF = pengine;
			}

			_searchSettings = settings;
			_Organisation = Organisation;
			_BuildingName = BuildingName;
			_Stylise = false;
			_Style = style;
			_Outcode = Outcode;
			_Incode = Incode;
			_BuildingNo = BuildingNo;
			_SubBuilding = SubBuildingName;
			_POBox = POBox;

			InitMyVars(false);
		}

		public DPSFinder(AddressBurst burstAddress, string Organisation, Settings settings, Styling style, PAFEngine pengine = null, bool debug = false)
		{
			if(pengine == null)
			{
				_PAF = PAFEngine.SQLLitePAFEngine();
			}
			else
			{
				_PAF = pengine;
			}

			_searchSettings = settings;
			_Style = style;

			if (!string.IsNullOrWhiteSpace(Organisation))
			{
				_Organisation = Organisation;
			}

			_debug = debug;
			_burstAddress = burstAddress;
			InitMyVars(false);

		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Returns the nearest match to the provided address data.
		/// Troubleshooting tip: A null result may mean an invalid part-postcode was passed.
		/// </summary>
		public string GetDPS()
		{
			// These early returns leave _lookupDone false, so every later property read repeats
			// the postcode check. For a non-UK burst address the codes stay null and the result is
			// always null.
			if (string.IsNullOrWhiteSpace(_Outcode) || string.IsNullOrWhiteSpace(_Incode))
			{
				return null;
			}

			if (!PAFUtility.ValidPostcode(_Outcode, _Incode))
			{
				return null;
			}

			if (_lookupDone)
			{
				return _DPS;
			}

			_lookupDone = true;
			// Recorded from the first burst, before any retry can replace it; the private GetDPS
			// reads it to decide whether a failed multi-match is worth retrying.
			_PAFHasOrgDefault = !string.IsNullOrWhiteSpace(_PAFBurst.OrganisationDefault);

			try
			{
				_DPS = GetDPS(false);

				if (_Match == MatchState.BadInputData || _Match == MatchState.NoMatch)
				{
					var allMatches = _PAFBurst.MatchingAddresses;
					// Used only when no address matched and the first candidate postcode equals
					// both input codes. That entry is moved from the postcode list into
					// MatchingAddresses, and its DPS becomes the result.
					if (allMatches != null && allMatches.Count == 0 &&
						_PAFBurst.GetMatchingPostcodes().Count > 0 &&
						string.Compare(_PAFBurst.GetMatchingPostcodes()[0].Outcode, _Outcode) == 0 &&
						string.Compare(_PAFBurst.GetMatchingPostcodes()[0].Incode, _Incode) == 0)
					{
						var bestMatch = _PAFBurst.GetMatchingPostcodes()[0];
						_PAFBurst.MatchingAddresses.Add(bestMatch);
						_DPS = _PAFBurst.GetMatchingPostcodes()[0].DPS;
						_PAFBurst.GetMatchingPostcodes().RemoveAt(0);
						_Match = MatchState.BestOfRestFullPC;
					}
					else
					{
						// Otherwise the postcode default applies. _Match stays NoMatch here, even
						// when a default DPS is returned.
						var defaultDPS = PostcodeDefaultDPS();
						if (defaultDPS != null)
						{
							_DPS = defaultDPS;
						}
						else
						{
							_CBC = null;
							_CD = null;
							_DPS = null;
						}
					}
				}

				if (!string.IsNullOrWhiteSpace(_DPS))
				{
					// The check digit is computed over the burst's outcode, incode and DPS joined
					// without spaces. The barcode string reuses that digit.
					_CD = GetCheckDigit(_PAFBurst.Outcode + _PAFBurst.Incode + _DPS).ToString();
					_CBC = GetCBC(_PAFBurst.Postcode, _DPS, _CD);
				}
			}
			catch (DPSFinderException)
			{
				// PCplusDPSbytearray and DigitToChar throw this exception. All three outputs are
				// cleared together so they never disagree.
				_CBC = null;
				_CD = null;
				_DPS = null;
			}

			return _DPS;
		}

		/// <summary>
		/// Returns the CBC information for a given Postcode and DPS.
		/// </summary>
		public static string GetCBC(string Postcode, string DPS, string CD)
		{
			if (!string.IsNullOrWhiteSpace(DPS))
			{
				// Spaces are removed from the postcode only. For example, ("A1 2BC", "1A", "X")
				// gives "#A12BC1AX#". Postcode must not be null.
				return "#" + Postcode.Replace(" ", "") + DPS + CD + "#";
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Derives the check digit itself. Postcode must be non-null and may contain spaces.
		/// </summary>
		public static string GetCBC(string Postcode, string DPS)
		{
			Postcode = Postcode.Replace(" ", "");
			var CD = GetCheckDigit(Postcode + DPS);
			return GetCBC(Postcode, DPS, CD.ToString());
		}

		/// <summary>
		/// Calculates the correct check-digit for a given postcode and DPS.
		/// </summary>
		public static char GetCheckDigit(string PCandDPS)
		{
			if (PCandDPS.Contains(' '))
				PCandDPS = PCandDPS.Replace(" ", "");

			// Calculate Check-Digit
			var PCplusDPSarry = PCplusDPSbytearray(PCandDPS);

			int i = 0;
			int gridx = 0;
			int gridy = 0;

			while (i < PCplusDPSarry.Length)
			{
				byte digit = PCplusDPSarry[i];

				// Each value 0–35 is a cell in a 6×6 grid: row v/6 and column v%6. The one-based
				// row and column are summed separately over all characters.
				gridy += digit / 6 + 1;
				gridx += digit % 6 + 1;
				i++;
			}

			// Example "A1": A=10 gives row 2, column 5, and 1 gives row 1, column 2. So gridy=3
			// and gridx=7, and pos=(2%6)*6+(6%6)=12, which is 'C'.
			int pos = ((gridy - 1) % 6) * 6 + (gridx - 1) % 6;

			return DigitToChar(pos);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// For a given postcode+DPS string, returns a byte array that represents each digit or text within it (as defined in the method below).
		/// </summary>
		private static byte[] PCplusDPSbytearray(string PCandDPS)
		{
			// The input is upper-cased first, so lower-case letters are accepted. Any other
			// character, including a non-ASCII byte from UTF-8, throws DPSFinderException.
			byte[] b = Encoding.UTF8.GetBytes(PCandDPS.ToUpper());

			for (int pos = 0; pos < b.Length; ++pos)
			{
				var c = b[pos];

				if (c >= '0' && c <= '9')
				{
					b[pos] = (byte)(c - '0');
				}
				else if (c >= 'A' && c <= 'Z')
				{
					b[pos] = (byte)(c + 10 - 'A');
				}
				else
				{
					throw new DPSFinderException("Invalid   #PC_plus_DPS  string");
				}
			}

			return b;
		}

		/// <summary>
		/// Calculates the character to represent the check digit value (0-35), according to the PAF spec.
		/// </summary>
		private static char DigitToChar(int digit)
		{
			if (digit > 128)
			{
				throw new DPSFinderException("Digit not within corrrect range - Check Digit failed.");
			}
			// 0–9 map to '0'–'9', and 10–35 map to 'A'–'Z'.
			return (digit < 10 ? (char)(digit + '0') : (char)(digit + 'A' - 10));
		}

		/// <summary>
		/// A pass with retry=false uses the current burst. When nothing matches, or several matches
		/// can't be resolved and an organisation default exists, it recurses once with retry=true.
		/// That pass first tries to rebuild the burst in organisation-default mode. A single match
		/// on the first pass is a DirectMatch; on the retry it is LooseUnique.
		/// </summary>
		private string GetDPS(bool retry)
		{
			if (retry)
			{
				CheckOrganisationDefault();
			}

			var matchingAddresses = _PAFBurst.MatchingAddresses;
			if (matchingAddresses == null || _PAFBurst.MatchingAddresses.Count == 0)
			{
				if (!retry)
				{
					return GetDPS(true);
				}

				// The flag set by CheckOrganisationDefault is cleared here, so
				// OrganisationDefaultDPS is true only when the retry produced a result.
				_OrgDefaultDPS = false;
				_Match = MatchState.NoMatch;
				return null;
			}

			if (_PAFBurst.MatchingAddresses.Count > 1)
			{
				// With several candidates, the result depends on ResolveMatches. If it succeeds,
				// the first remaining entry's DPS is taken as a DirectMatch.
				if (!_PAFBurst.ResolveMatches(-1, null))
				{
					if (!retry && _PAFHasOrgDefault)
					{
						return GetDPS(true);
					}

					_Match = MatchState.NoMatch;
					_OrgDefaultDPS = false;
					return null;
				}

				_Match = MatchState.DirectMatch;
				return _PAFBurst.MatchingAddresses[0].DPS;
			}

			if (retry)
			{
				if (_PAFBurst.MatchingAddresses.Count > 1)
				{
					_Match = MatchState.NoMatch;
				}
				else if (_PAFBurst.MatchingAddresses.Count == 1)
				{
					_Match = MatchState.LooseUnique;
				}
				else if (_PAFBurst.MatchingAddresses.Count == 0)
				{
					_Match = MatchState.NoMatch;
				}
			}
			else
			{
				if (_PAFBurst.MatchingAddresses.Count > 1)
				{
					_Match = MatchState.NoMatch;
				}
				else if (_PAFBurst.MatchingAddresses.Count == 1)
				{
					_Match = MatchState.DirectMatch;
				}
			}

			return _PAFBurst.MatchingAddresses[0].DPS;

		} // Returns DPS

		private string PostcodeDefaultDPS()
		{
			// Requires both codes and an existing entry in the postcode index of a newly obtained
			// SQLite engine, not the injected _PAF. If either is missing, it returns null.
			if (string.IsNullOrWhiteSpace(_Incode) || string.IsNullOrWhiteSpace(_Outcode))
			{
				return null;
			}

			if (!PAFEngine.SQLLitePAFEngine().PostcodeIndex.Exists(_Outcode, _Incode))
			{
				return null;
			}

			return PayloadLoader.GetString(53070);
		}

		private bool CheckOrganisationDefault()
		{
			// When the burst has no organisation default, it returns false and leaves the burst
			// unchanged, so the retry re-reads the same matches.
			if (string.IsNullOrWhiteSpace(_PAFBurst.OrganisationDefault))
			{
				return false;
			}

			InitMyVars(true);
			_OrgDefaultDPS = true;
			return true;
		}

		private void InitMyVars(bool organisationDefault = false)
		{
			// The burst-address path runs only on the first build or on a requested
			// organisation-default rebuild. The part-based path builds a new BurstBase on every
			// call.
			if (_Stylise && (_PAFBurst == null || organisationDefault))
			{
				_PAFBurst = new BurstBase(_Organisation, _burstAddress, 100, _searchSettings, _Style, null, false, organisationDefault, _PAF, _debug);

				if (_burstAddress.Country.CountryType == Countrys.UK)
				{
					var ukCountry = (UKCountry)_burstAddress.Country;
					_Outcode = ukCountry.Outcode;
					_Incode = ukCountry.Incode;
				}
			}
			else
			{
				_PAFBurst = new BurstBase(_Outcode, _Incode, _BuildingNo, _BuildingName, _SubBuilding, _Organisation, _POBox, 100, _searchSettings, _Style, false, null, false, organisationDefault, _PAF);
			}
		}
		#endregion
	}
}
