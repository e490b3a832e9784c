/*
 * Splits an address into its parts and runs a weighted PAF search on them inside the constructor,
 * so a BurstFull instance already holds its matches once it is built. The field-based constructors
 * copy each part into the BurstBase fields first. When asked, they re-split the building,
 * sub-building, floor and block through BuildingInfo, and only then call GetPAFAddressWeighted.
 * The free-text and pre-burst constructors build a UK AddressBurst where needed and pass it to
 * GoBurst. GetPAFedAddress then reads the Results and Rejected that the search left behind.
 */
using System;
using SydaVan.Core.Burst.Address;
using static SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Debugging;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;
using AddressBurst = SydaVan.Core.Burst.Address.Burst;
using AddressStyle = SydaVan.Core.Burst.Address.Styling;

namespace SydaVan.Core.PAF
{
    public class BurstFull : BurstBase, IBurstFull
    {
        /// <summary>
        /// Takes the fields as given, without defaulting blanks. Outcode and Incode must not be
        /// null, because ToUpper is called on both.
        /// </summary>
        public BurstFull(string Organisation, string DepartmentName, string SubBuildingName, string BuildingName,
            string BuildingNumber, string DeptTFare, string DeptTFareDesc, string TFare, string TFareDesc,
            string DDLocality, string DLocality, string Town, string County, string Outcode, string Incode, string POBox,
            int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, bool reburstBuilding = false)
        {
            m_settings = settings;
            // This overload always uses the shared engine from Resources.Static.
            m_engine = Resources.Static.PAFEngine;
            m_organisation = Organisation;
            m_departmentName = DepartmentName;
            m_subBuildingName = SubBuildingName;
            m_buildingNameWhole = BuildingName;
            m_style = new AddressStyle(true);
            m_buildingNumber = BuildingNumber;

            // When reburstBuilding is true, BuildingInfo re-splits the number, name and
            // sub-building, using the thoroughfare and postcode for context. Its parts then
            // replace the raw values, including floor and block.
            if (reburstBuilding)
            {
                m_BuildingInput = new BuildingInfo(BuildingNumber, BuildingName, SubBuildingName, TFare, TFareDesc,
                    Outcode, Incode, m_style);
                // Keeps the raw sub-building text before m_subBuildingName is replaced by the
                // split-out name.
                m_subBuildingNameWhole = SubBuildingName;
                m_subBuildingName = m_BuildingInput.SubBuildingName;
                m_subBuildingIdentifier = m_BuildingInput.SubBuildingIdent;
                m_buildingNumber = m_BuildingInput.BuildingNumber;
                m_buildingNameWhole = m_BuildingInput.BuildingName;
                m_buildingNameIdentifier = m_BuildingInput.BuildingIdent;
                m_Floor = m_BuildingInput.Floor;
                m_FloorIdentifier = m_BuildingInput.FloorIdent;
                m_Block = m_BuildingInput.Block;
                m_BlockIdentifier = m_BuildingInput.BlockIdent;
            }

            m_deptTFare = DeptTFare;
            m_deptTFareDesc = DeptTFareDesc;
            m_tFare = TFare;
            m_tFareDesc = TFareDesc;
            m_dLocality = DLocality;
            m_dDLocality = DDLocality;
            m_town = Town;
            m_outcode = Outcode.ToUpper();
            m_incode = Incode.ToUpper();
            m_poBox = POBox;

            // A non-null stopwatch turns timing on. The search runs here, so every field above
            // must already be set.
            GetPAFAddressWeighted(sw != null, maxResults, sw, timeBreakDown);
        }

        /// <summary>
        /// Like the first overload, except that each text argument is passed through
        /// DefaultIfNullOrWhiteSpace before use. Here reburstBuilding defaults to true, and a
        /// caller can supply its own engine.
        /// </summary>
        public BurstFull(string Organisation, string DepartmentName, string SubBuildingName, string BuildingName,
           string BuildingNumber, string Floor, string FloorIdent, string Block, string BlockIdent, string DeptTFare, string DeptTFareDesc, string TFare, string TFareDesc,
           string DDLocality, string DLocality, string Town, string County, string Outcode, string Incode, string POBox,
           int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, bool reburstBuilding = true, PAFEngine pengine = null)
        {
            m_settings = settings;
            if (pengine == null)
            {
                m_engine = Resources.Static.PAFEngine;
            }
            else
            {
                m_engine = pengine;
            }

            m_organisation = Organisation.DefaultIfNullOrWhiteSpace();
            m_departmentName = DepartmentName.DefaultIfNullOrWhiteSpace();
            m_subBuildingName = SubBuildingName.DefaultIfNullOrWhiteSpace();

            // The whole sub-building text is recorded only when the defaulted value is not blank.
            if(!string.IsNullOrWhiteSpace(m_subBuildingName))
            {
                m_subBuildingNameWhole = m_subBuildingName;
            }

            // The building name is normalised and uppercased before BuildingInfo sees it, so the
            // split works on upper-case text.
            BuildingName = BuildingName.DefaultIfNullOrWhiteSpace().ToUpper();


            m_buildingNameWhole = BuildingName;
            m_buildingNumber = BuildingNumber.DefaultIfNullOrWhiteSpace();
            m_style = new AddressStyle(true);



            // Unlike the first overload, floor and block are not taken from BuildingInfo. They are
            // assigned from the explicit arguments further down.
            if (reburstBuilding)
            {
                m_BuildingInput = new BuildingInfo(m_buildingNumber, BuildingName, m_subBuildingName, TFare.DefaultIfNullOrWhiteSpace(), TFareDesc.DefaultIfNullOrWhiteSpace(), Outcode.DefaultIfNullOrWhiteSpace(), Incode.DefaultIfNullOrWhiteSpace(), m_style);
                m_subBuildingName = m_BuildingInput.SubBuildingName;
                m_buildingNumber = m_BuildingInput.BuildingNumber;
                // Uses the raw SubBuildingName argument, not the defaulted m_subBuildingName.
                m_subBuildingNameWhole = SubBuildingName;
                m_buildingNameWhole = m_BuildingInput.BuildingName;
                m_buildingNameIdentifier = m_BuildingInput.BuildingIdent;
                m_subBuildingIdentifier = m_BuildingInput.SubBuildingIdent;
            }

            m_Floor = Floor.DefaultIfNullOrWhiteSpace();
            m_FloorIdentifier = FloorIdent.DefaultIfNullOrWhiteSpace();
            m_Block = Block.DefaultIfNullOrWhiteSpace();
            m_BlockIdentifier = BlockIdent.DefaultIfNullOrWhiteSpace();
            m_deptTFare = DeptTFare.DefaultIfNullOrWhiteSpace();
            // Thoroughfare descriptions pass through CapitaliseRomanNumeral. Localities and town
            // go to title case, and the postcode halves go to upper case.
            m_deptTFareDesc = DeptTFareDesc.DefaultIfNullOrWhiteSpace().CapitaliseRomanNumeral();
            m_tFare = TFare.DefaultIfNullOrWhiteSpace();
            m_tFareDesc = TFareDesc.DefaultIfNullOrWhiteSpace().CapitaliseRomanNumeral();
            m_dLocality = DLocality.DefaultIfNullOrWhiteSpace().ToTitleCase();
            m_dDLocality = DDLocality.DefaultIfNullOrWhiteSpace().ToTitleCase();
            m_town = Town.DefaultIfNullOrWhiteSpace().ToTitleCase();
            m_outcode = Outcode.DefaultIfNullOrWhiteSpace().ToUpper();
            m_incode = Incode.DefaultIfNullOrWhiteSpace().ToUpper();
            m_poBox = POBox.DefaultIfNullOrWhiteSpace();


            // The search starts only after every field has been normalised.
            GetPAFAddressWeighted(sw != null, maxResults, sw, timeBreakDown);



            return;


        }
        /// <summary>
        /// Bursts the free text as a UK address, then hands the company name along with it to
        /// GoBurst.
        /// </summary>
        public BurstFull(string Company, string Address, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null)
        {
            m_style = new AddressStyle(true);
            AddressBurst burstAddress = new AddressBurst(Address, Countrys.UK, m_style);
            GoBurst(Company, burstAddress, maxResults, settings, sw, timeBreakDown, pengine);
            return;
        }
        public BurstFull(string Address, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null, bool debug = false)
        {
            // The debug flag is set before GoBurst so that it is already in place while the search
            // runs.
            this.m_debug = debug;
            m_style = new AddressStyle(true);
            AddressBurst burstAddress = new AddressBurst(Address, Countrys.UK, m_style);
            GoBurst(burstAddress, maxResults, settings, sw, timeBreakDown, pengine);
        }

        /// <summary>
        /// Skips the bursting step and searches with an AddressBurst the caller has already built.
        /// </summary>
        public BurstFull(AddressBurst BurstAddress, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null)
        {
            m_style = new AddressStyle(true);
            GoBurst(BurstAddress, maxResults, settings, sw, timeBreakDown, pengine);
        }

        /// <summary>The text of the last PAF address the match came near to.</summary>
        public string LastKnown { get; private set; }

        void LoadLastKnown(string lastKnown) { LastKnown = lastKnown; }

        /// <summary>
        /// Returns null when the result check fails. Even then, LastKnown is filled from the first
        /// result or from a matching rejected entry when one exists.
        /// </summary>
        public ReturnAddress GetPAFedAddress()
        {
            ReturnAddress decodedSinglePAF = null;
            // The index is first checked with m_Perc (50). When that check passes, the first
            // DomesticSub entry becomes the result, and its last known record is loaded.
            bool checkIndex = IsResultValid(m_Perc);
            if (checkIndex)
            {
                decodedSinglePAF = new ReturnAddress(Results[0], this, m_settings);
                LoadLastKnown(RetDADataFull.GetLastKnownFromAddress(decodedSinglePAF));
            }
            if (decodedSinglePAF == null)
            {
                // Fallback order: the first remaining result wins. A rejected entry is used only
                // when no results exist.
                if (Results != null && RetDADataFull.Count(Results) > 0)
                {
                    LoadLastKnown(RetDADataFull.GetLastKnownFromAddress(Results[0]));
                }
                else if (Rejected != null && RetDADataFull.Count(Rejected) > 0 && string.Compare(Rejected[0].ThroughfareFull, this.TFareFull) == 0 && string.Compare(Rejected[0].OrganisationName, this.OrganisationName) == 0)
                {
                    // Reached only when the first rejected entry's ThroughfareFull and
                    // OrganisationName both compare equal (string.Compare returns 0,
                    // case-sensitive) to this address's own values.
                    LoadLastKnown(RetDADataFull.GetLastKnownFromAddress(Rejected[0]));
                }
            }
            return decodedSinglePAF;
        }
    }
}
