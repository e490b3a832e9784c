/*
 * Derives a delivery point suffix, its check digit and a combined barcode string for a UK address
 * by searching PAF indexes. Each constructor stores either a parsed burst address or separate
 * address parts, plus settings, styling and an index engine. It then calls bSetAddress to build
 * the PAFBurst search. GetDPS runs on demand from the DPS, CheckDigit and CBC properties: it
 * validates the postcode, takes the suffix from the search results and retries once through the
 * organisation path. Failing that, it falls back to a rejected candidate in the same postcode or
 * to a postcode default. The static check-digit methods need no instance and also serve the GetCBC
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.PAF.Indexes;
using static SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.PAF
{
    /// <summary>
    /// Creates the Delivery point Suffix
    /// </summary>
    public class DPSFinder
    {
        /// <summary>
        /// Outcome of the last GetDPS call. The shown code sets DirectMatch or LooseUnique for a
        /// found suffix, NoMatch when the search fails, and BestOfRestFullPC when a rejected
        /// candidate with the same postcode is used instead.
        /// </summary>
        public enum MatchState
        {
            DirectMatch = 0,
            LooseUnique = 1,
            MultiMatch = 2,
            NoMatch = 3,
            BadInputData = 4,
            BestOfRestFullPC = 5,
            BestOFRestOutcode = 6,
            BestOfRestPCMismatch = 7
        }

        Settings settings;

        Styling style;

        SydaVan.Core.Burst.Address.Burst burst;

        PAFEngine PAFIndices;

        /// <summary>
        /// Separate address parts used by the non-burst constructors. For a burst address only
        /// iOutcode and iIncode are filled, by bSetAddress from a UK country object, and GetDPS
        /// needs both before it searches.
        /// </summary>
        string iBuildingNo;
        string iBuildingName;
        string dprBuildingNameSubBuilding;
        string OrganisationName;
        string iOutcode;
        string iIncode;
        string iPOBox;

        /// <summary>
        /// Set by GetDPS when the search carries an organisation name; only then may several
        /// unresolved results trigger the organisation retry.
        /// </summary>
        bool bFull;

        bool _Debug = false;

        /// <summary>
        /// True for burst-based construction; the discrete-part constructors clear it so
        /// bSetAddress builds the search from the separate fields.
        /// </summary>
        bool bFromBurst = true;

        /// <summary>
        /// Each accessor runs GetDPS lazily. A missing or invalid postcode makes GetDPS return
        /// before marking completion, so those checks rerun on every access and the values stay
        /// null.
        /// </summary>
        public string DPS { get { if (!bDPSCBCComplete) GetDPS(); return dps; } }

        public string CheckDigit { get { if (!bDPSCBCComplete) GetDPS(); return strchkdig; } }

        public string CBC { get { if (!bDPSCBCComplete) GetDPS(); return strcbc; } }

        public MatchState MatchStatus { get; private set; }

        public BurstBase PAFBurst { get; private set; }

        /// <summary>
        /// True when the suffix came from the retry after bOrganisationDefault rebuilt the search;
        /// reset to false if that retry still finds nothing.
        /// </summary>
        public bool OrganisationDefaultDPS { get; private set; }

        public DPSFinder(string burstAddress, string Organisation = null, PAFEngine pengine = null) : this(new SydaVan.Core.Burst.Address.Burst(burstAddress, Countrys.UK, new Styling(true)), Organisation, pengine) { }

        /// <summary>
        /// The text is always parsed with a fresh Styling(true); the supplied style only reaches
        /// the PAF search.
        /// </summary>
        public DPSFinder(string burstAddress, string Organisation, Settings settings, Styling style, PAFEngine pengine = null, bool debug = false) : this(new SydaVan.Core.Burst.Address.Burst(burstAddress, Countrys.UK, new Styling(true)), Organisation, settings, style, pengine, debug) { }

        public DPSFinder(SydaVan.Core.Burst.Address.Burst burstAddress, string Organisation = null, PAFEngine pengine = null)
        {
            // Fixed default settings for callers that pass none; the building match method is then
            // switched from Exact to OnetoRange.
            this.settings = new Settings(7, 6, 5, 3, 0, 4, false, false, false, false, false, false, 3, 1, 2, 3, 1, 4, 20, true, true, MatchBuildings.Exact, false, false, false, true, false, false, true, false, 2000);

            this.settings.MatchBuildingMethod = MatchBuildings.OnetoRange;
            this.style = new Styling(true);

            if (!string.IsNullOrEmpty(Organisation))
            {
                OrganisationName = Organisation;
            }
            burst = burstAddress;
            if (pengine == null)
            {
                PAFIndices = Resources.Static.PAFEngine;
            }
            else
            {
                PAFIndices = pengine;
            }
            bSetAddress();
        }

        public DPSFinder(string Organisation, int? BuildingNo, string BuildingName, string SubBuildingName, string Outcode, string Incode, Settings settings, Styling style, PAFEngine pengine = null)
        {
            PAFIndices = pengine == null ? Resources.Static.PAFEngine : pengine;
            // A null building number stays null rather than becoming text; this overload takes no
            // PO box.
            iBuildingNo = BuildingNo.HasValue ? BuildingNo.ToString() : null;
            iBuildingName = BuildingName;
            dprBuildingNameSubBuilding = SubBuildingName;
            OrganisationName = Organisation;
            iOutcode = Outcode;
            iIncode = Incode;
            bFromBurst = false;
            this.settings = settings;
            this.style = style;
            bSetAddress();
        }

        public DPSFinder(string Organisation, string BuildingNo, string BuildingName, string SubBuildingName, string Outcode, string Incode, string POBox, Settings settings, Styling style, PAFEngine pengine = null)
        {
            iBuildingNo = BuildingNo;
            iBuildingName = BuildingName;
            dprBuildingNameSubBuilding = SubBuildingName;
            OrganisationName = Organisation;
            iOutcode = Outcode;
            iIncode = Incode;
            iPOBox = POBox;
            bFromBurst = false;
            this.settings = settings;
            this.style = style;
            PAFIndices = pengine == null ? Resources.Static.PAFEngine : pengine;
            bSetAddress();
        }

        public DPSFinder(SydaVan.Core.Burst.Address.Burst burstAddress, string Organisation, Settings settings, Styling style, PAFEngine pengine = null, bool debug = false)
        {
            if (pengine == null)
            {
                PAFIndices = Resources.Static.PAFEngine;
            }
            else
            {
                PAFIndices = pengine;
            }

            this.settings = settings;
            bool bOrg = string.IsNullOrEmpty(Organisation);
            if (!bOrg)
            {
                OrganisationName = Organisation;
            }
            burst = burstAddress;
            this.style = style;
            // The debug flag reaches the search only on the burst path of bSetAddress.
            _Debug = debug;
            bSetAddress();

        }

        /// <summary>
        /// Cached results of GetDPS; all three are null together when no suffix is found or a
        /// DPSFinderException is caught.
        /// </summary>
        string dps = null, strchkdig = null, strcbc = null;

        bool bDPSCBCComplete = false;

        public string GetDPS()
        {
            bool bOutCode, bIncode;
            bOutCode = string.IsNullOrEmpty(iOutcode);
            bIncode = string.IsNullOrEmpty(iIncode);
            if (bOutCode || bIncode)
            {
                return null;
            };

            // The format check comes before the cache test, so a bad postcode never marks the work
            // complete.
            bool bPerf = !Postcode.IsValid(iOutcode, iIncode);
            if (bPerf)
            {
                return null;
            };

            if (bDPSCBCComplete)
            {
                return dps;
            }
            // Marked before the search, so later calls return the cached dps even when this one
            // ended in the exception handler.
            bDPSCBCComplete = true;

            bFull = !string.IsNullOrEmpty(PAFBurst.OrganisationName);

            try
            {
                dps = exactFullAddressMatch(false);
                // exactFullAddressMatch has already tried the organisation retry before reporting
                // NoMatch, so what follows handles a search that failed both passes.
                if ((MatchStatus == MatchState.BadInputData) || (MatchStatus == MatchState.NoMatch))
                {
                    List<FullAddress> listAF = PAFBurst.Results;
                    // Only when the search kept an empty result list but rejected a candidate
                    // whose outcode and incode equal the input exactly (case-sensitive) is that
                    // first candidate moved into Results and its suffix used.
                    if ((listAF != null) && (listAF.Count() == 0) && (PAFBurst.Rejected.Count > 0)
                        && string.Compare(PAFBurst.Rejected[0].Outcode, iOutcode) == 0
                        && string.Compare(PAFBurst.Rejected[0].Incode, iIncode) == 0)
                    {
                        FullAddress first = PAFBurst.Rejected[0];
                        PAFBurst.Results.Add(first);
                        dps = PAFBurst.Rejected[0].DeliveryPointSuffix;
                        PAFBurst.Rejected.RemoveAt(0);
                        MatchStatus = MatchState.BestOfRestFullPC;
                    }
                    else
                    {
                        // Otherwise a postcode known to the index gets a default suffix while
                        // MatchStatus stays as it was; an unknown postcode leaves all three values
                        // null.
                        string pcDefault = getPostcodeDefaultDPS();
                        if (pcDefault != null)
                        {
                            dps = pcDefault;
                        }
                        else
                        {
                            dps = null;
                            strcbc = null;
                            strchkdig = null;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(dps))
                {
                    // The check digit covers outcode, incode and suffix, while the CBC starts with
                    // the search's PostCode as returned.
                    char check = GetCheckDigit(PAFBurst.Outcode + PAFBurst.Incode + dps);
                    strchkdig = check.ToString();
                    strcbc = PAFBurst.PostCode + dps + strchkdig;
                }
            }
            catch (DPSFinderException)
            {
                dps = null;
                strcbc = null;
                strchkdig = null;
            }
            return dps;
        }

        public static string GetCBC(string Postcode, string DPS, string CD)
        {

            // Returns null for an empty suffix; otherwise joins the postcode, with one looked-up
            // substring removed, the suffix and the supplied check digit between looked-up leading
            // and trailing strings.
            return string.IsNullOrEmpty(DPS) ? null : StringTable.Lookup(19977) + Postcode.Replace(StringTable.Lookup(19979), "") + DPS + CD + StringTable.Lookup(19991);
        }

        public static string GetCBC(string Postcode, string DPS)
        {
            // Spaces are removed so the result and its check digit cover only alphanumerics; "AB1
            // 2CD" with suffix "1A" becomes "AB12CD1A" followed by 'D'.
            if (Postcode.Contains(" "))
            {
                Postcode = Postcode.Replace(" ", "");
            }
            char check = GetCheckDigit(Postcode + DPS);
            return Postcode + DPS + check.ToString();
        }

        /// <summary>
        /// Each character value 0–35 is split into a row b/6 and a column b%6 of a six-by-six grid.
        /// Rows and columns (each plus one) are summed, and each sum less one is reduced modulo 6
        /// to pick a cell. For "AB12CD1A" the row sum is 15 and the column sum 26, so cell =
        /// 6*(14%6) + 25%6 = 13, giving 'D'.
        /// </summary>
        public static Char GetCheckDigit(string PCandDPS)
        {
            if (PCandDPS.Contains(' '))
            {
                PCandDPS = PCandDPS.Replace(" ", "");
            }
            byte[] bytes = s_CDAlgorithm_Barcode(PCandDPS);
            int rowSum = 0;
            int columnSum = 0;
            int index = 0;
            while (index < bytes.Length)
            {
                byte b = bytes[index];
                rowSum += (int)b / 6 + 1;
                columnSum += (int)b % 6 + 1;
                ++index;
            }
            int cell = 6 * ((rowSum - 1) % 6) + (columnSum - 1) % 6;
            return s_GetCheckDigit(cell);
        }

        private static byte[] s_CDAlgorithm_Barcode(string a)
        {
            // Upper-casing lets lowercase letters through. Digits map to 0–9 and A–Z to 10–35; any
            // other character, including non-ASCII ones that Encoding.ASCII turns into '?', throws
            // ArithmeticException.
            byte[] bytes = Encoding.ASCII.GetBytes(a.ToUpper());
            int index = 0;
            while (index < bytes.Length)
            {
                byte num = bytes[index];
                if (num >= 48 && num <= 57)
                {
                    bytes[index] = (byte)((uint)num - 48U);
                }
                else if (num >= 65 && num <= 90)
                {
                    bytes[index] = (byte)((uint)num - 55U);
                }
                else
                {
                    throw new ArithmeticException(StringTable.Lookup(20424));
                }
                ++index;
            }
            return bytes;
        }

        private static char s_GetCheckDigit(int I)
        {
            if (I > 128L)
            {
                throw new ArithmeticException("modulus algorithm cannot be applied");
            }
            // Cell values 0–9 become '0'–'9' and 10–35 become 'A'–'Z', the inverse of the
            // character mapping.
            return I >= 10 ? (char)(I + 55U) : (char)(I + 48U);
        }

        /// <summary>
        /// Called first with false. An empty result, or several unresolved results when bFull is
        /// set, recurses once with true, which lets bOrganisationDefault rebuild the search before
        /// the same tests run again.
        /// </summary>
        string exactFullAddressMatch(bool bUseSettings)
        {
            if (bUseSettings)
            {
                bOrganisationDefault();
            }
            List<FullAddress> results = PAFBurst.Results;
            if (results == null || results.Count == 0)
            {
                if (!bUseSettings)
                {
                    return exactFullAddressMatch(true);
                }
                OrganisationDefaultDPS = false;
                MatchStatus = MatchState.NoMatch;
                return null;
            }
            if (results.Count > 1)
            {
                // Several results count as a direct match only if the search reports them valid,
                // and then the first one's suffix is used.
                bool bResolved = PAFBurst.IsResultValid(-1, null);
                if (!bResolved)
                {
                    if (!bUseSettings && bFull)
                    {
                        return exactFullAddressMatch(true);
                    }
                    MatchStatus = MatchState.NoMatch;
                    OrganisationDefaultDPS = false;
                    return null;
                }
                MatchStatus = MatchState.DirectMatch;
                return PAFBurst.Results[0].DeliveryPointSuffix;
            }
            // A single result found only on the retry is reported as LooseUnique.
            MatchStatus = bUseSettings ? MatchState.LooseUnique : MatchState.DirectMatch;
            return PAFBurst.Results[0].DeliveryPointSuffix;
        }

        string getPostcodeDefaultDPS()
        {
            if (string.IsNullOrEmpty(iIncode) || string.IsNullOrEmpty(iOutcode))
            {
                return null;
            }
            // This uses the shared Resources.Static.PAFEngine index, not the PAFIndices passed to the
            // constructor.
            bool bExists = Resources.Static.PAFEngine.PostCodes.Contains(iOutcode, iIncode);
            if (bExists)
            {
                return StringTable.Lookup(20405);
            }
            return null;
        }

        /// <summary>
        /// Without an organisation name nothing is rebuilt, so the retry sees the same results as
        /// the first pass.
        /// </summary>
        bool bOrganisationDefault()
        {
            if (string.IsNullOrEmpty(PAFBurst.OrganisationName))
            {
                return false;
            }
            bSetAddress(true);
            OrganisationDefaultDPS = true;
            return true;
        }

        void bSetAddress(bool bRetry = false)
        {
            // A burst-based finder builds its search at construction and again only on retry.
            // Outcode and incode come from the country object only for UK addresses, so other
            // countries leave them null and GetDPS returns null.
            if (bFromBurst && (PAFBurst == null || bRetry))
            {
                PAFBurst = new BurstBase(OrganisationName, burst, 100, settings, style, null, false, bRetry, PAFIndices, _Debug);
                if (burst.CountryObject.CountryType == Countrys.UK)
                {
                    UKCountry country = (UKCountry)burst.CountryObject;
                    iOutcode = country.Outcode;
                    iIncode = country.Incode;
                }
            }
            else
            {
                // The discrete path builds a new search on every call, passing the retry flag but
                // not the debug flag.
                PAFBurst = new BurstBase(iOutcode, iIncode, iBuildingNo, iBuildingName, dprBuildingNameSubBuilding, OrganisationName, iPOBox, 100, settings, style, false, null, false, bRetry, PAFIndices);
            }
        }
    }
}
