/*
 * Takes a UK address, either as separate fields or as one free-text string with or without a
 * company, stores it in the inherited parameter fields and then runs the base class search for
 * candidate matches. The two field-based constructors cleanse or re-split the values and call
 * GetAllPossibilities themselves. The string and Burst constructors hand a parsed Burst to
 * InitialiseFull instead. GetPAFedAddress reads the results afterwards: it converts the first best
 * address into a ReturnAddress, or returns null and records the most relevant exception message.
 */
using SydaVan.Core.Burst.Address;
using static SydaVan.Core.Burst.Address.Country;
using SydaVan.Core;
using System;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Debugging;

namespace SydaVan.Core.PAF
{
    public class BurstFull : BurstBase, IBurstFull
    {
        /// <summary>
        /// Stores the arguments mostly as given. Only Outcode and Incode are trimmed and
        /// uppercased, so both must be non-null. Floor and block fields are filled only when
        /// reburstBuilding is true.
        /// </summary>
        public BurstFull(string Organisation, string DepartmentName, string SubBuildingName, string BuildingName, string BuildingNumber, string DeptTFare, string DeptTFareDesc, string TFare, string TFareDesc, string DDLocality, string DLocality, string Town, string County, string Outcode, string Incode, string POBox, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, bool reburstBuilding = false)
            : base()
        {
            m_settings = settings;
            m_engine = new PAFEngine();
            m_organisation = Organisation;
            m_departmentName = DepartmentName;
            m_subBuildingName = SubBuildingName;
            m_buildingNameWhole = BuildingName;
            m_style = StyleFactory.Options(true);
            m_buildingNumber = BuildingNumber;
            // The raw building values were assigned first so they survive when reburstBuilding is
            // false. This branch overwrites them with parts split out of a BuildingInput built
            // from the same raw values.
            if (reburstBuilding)
            {
                m_BuildingInput = BuildingInput.CreateBuildingInput(BuildingNumber, BuildingName, SubBuildingName, TFare, TFareDesc, Outcode, Incode, m_style, false);
                // Keeps the unsplit sub-building text before m_subBuildingName is replaced by the
                // extracted name.
                m_subBuildingNameWhole = SubBuildingName;
                m_subBuildingName = SydaVan.Core.Burst.Address.Parameters.Properties.SubBuildingName.GetSubBuildingName(m_BuildingInput);
                m_subBuildingIdentifier = SydaVan.Core.Burst.Address.Parameters.Properties.SubBuildingIdentifier.GetIdentifier(m_BuildingInput);
                m_buildingNumber = SydaVan.Core.Burst.Address.Parameters.Properties.BuildingNumber.GetBuildingNumber(m_BuildingInput);
                m_buildingNameWhole = SydaVan.Core.Burst.Address.Parameters.Properties.BuildingNameWhole.GetBuildingNameWhole(m_BuildingInput);
                m_buildingNameIdentifier = SydaVan.Core.Burst.Address.Parameters.Properties.BuildingNameIdentifier.GetIdentifier(m_BuildingInput);
                m_Floor = FloorName.GetFloorName(m_BuildingInput);
                m_FloorIdentifier = SydaVan.Core.Burst.Address.Parameters.Properties.FloorIdentifier.GetIdentifier(m_BuildingInput);
                m_Block = BlockName.GetBlockName(m_BuildingInput);
                m_BlockIdentifier = SydaVan.Core.Burst.Address.Parameters.Properties.BlockIdentifier.GetIdentifier(m_BuildingInput);
            }
            m_deptTFare = DeptTFare;
            m_deptTFareDesc = DeptTFareDesc;
            m_tFare = TFare;
            m_tFareDesc = TFareDesc;
            m_dLocality = DLocality;
            m_dDLocality = DDLocality;
            m_town = Town;
            m_outcode = Outcode.Trim().ToUpper();
            m_incode = Incode.Trim().ToUpper();
            m_poBox = POBox;
            // Timing is switched on only when a stopwatch is passed, so sw == null runs the search
            // untimed.
            this.GetAllPossibilities(sw != null, maxResults, sw, timeBreakDown);
        }

        /// <summary>
        /// Every text argument goes through CleanseParameter, so the BuildingInput below is built
        /// from cleansed values. Floor and block come from explicit arguments and are assigned
        /// after the reburst block, so they are never taken from the split. A caller can pass an
        /// existing PAFEngine to share it instead of creating one per instance.
        /// </summary>
        public BurstFull(string Organisation, string DepartmentName, string SubBuildingName, string BuildingName, string BuildingNumber, string Floor, string FloorIdent, string Block, string BlockIdent, string DeptTFare, string DeptTFareDesc, string TFare, string TFareDesc, string DDLocality, string DLocality, string Town, string County, string Outcode, string Incode, string POBox, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, bool reburstBuilding = true, PAFEngine pengine = null)
            : base()
        {
            m_settings = settings;
            if (pengine == null)
            {
                m_engine = new PAFEngine();
            }
            else
            {
                m_engine = pengine;
            }

            m_organisation = Organisation.CleanseParameter();
            m_departmentName = DepartmentName.CleanseParameter();
            m_subBuildingName = SubBuildingName.CleanseParameter();
            // The whole sub-building value is set here only for a non-empty cleansed name,
            // otherwise it keeps its inherited value.
            if (m_subBuildingName.IsEmpty() == false)
            {
                m_subBuildingNameWhole = m_subBuildingName;
            }
            // The building name is uppercased after cleansing, so the whole building name and the
            // BuildingInput both get the uppercase form.
            BuildingName = BuildingName.CleanseParameter().ToUpper();
            m_buildingNameWhole = BuildingName;
            m_buildingNumber = BuildingNumber.CleanseParameter();

            m_style = StyleFactory.Options(true);
            if (reburstBuilding)
            {
                m_BuildingInput = BuildingInput.CreateBuildingInput(m_buildingNumber, BuildingName, m_subBuildingName, TFare.CleanseParameter(), TFareDesc.CleanseParameter(), Outcode.CleanseParameter(), Incode.CleanseParameter(), m_style, false);
                // Unlike the non-reburst path, this stores the uncleansed SubBuildingName argument
                // as the whole value, replacing the cleansed one set above.
                m_subBuildingNameWhole = SubBuildingName;
                m_subBuildingName = SydaVan.Core.Burst.Address.Parameters.Properties.SubBuildingName.GetSubBuildingName(m_BuildingInput);
                m_subBuildingIdentifier = SydaVan.Core.Burst.Address.Parameters.Properties.SubBuildingIdentifier.GetIdentifier(m_BuildingInput);
                m_buildingNumber = SydaVan.Core.Burst.Address.Parameters.Properties.BuildingNumber.GetBuildingNumber(m_BuildingInput);
                m_buildingNameWhole = SydaVan.Core.Burst.Address.Parameters.Properties.BuildingNameWhole.GetBuildingNameWhole(m_BuildingInput);
                
                m_buildingNameIdentifier = SydaVan.Core.Burst.Address.Parameters.Properties.BuildingNameIdentifier.GetIdentifier(m_BuildingInput);
            }
            m_Floor = Floor.CleanseParameter();
            m_FloorIdentifier = FloorIdent.CleanseParameter();
            m_Block = Block.CleanseParameter();
            m_BlockIdentifier = BlockIdent.CleanseParameter();
            m_deptTFare = DeptTFare.CleanseParameter();
            // Department and main thoroughfare descriptors go through ScrubOff with the District
            // filter. The locality and town fields below use the PostTown filter.
            m_deptTFareDesc = DeptTFareDesc.CleanseParameter().ScrubOff(Filth.District);
            m_tFare = TFare.CleanseParameter();
            m_tFareDesc = TFareDesc.CleanseParameter().ScrubOff(Filth.District);
            m_dLocality = DLocality.CleanseParameter().ScrubOff(Filth.PostTown);
            m_dDLocality = DDLocality.CleanseParameter().ScrubOff(Filth.PostTown);
            m_town = Town.CleanseParameter().ScrubOff(Filth.PostTown);
            m_outcode = Outcode.CleanseParameter().ToUpper();
            m_incode = Incode.CleanseParameter().ToUpper();
            m_poBox = POBox.CleanseParameter();
            this.GetAllPossibilities(sw != null, maxResults, sw, timeBreakDown);
        }

        /// <summary>
        /// Parses the free-text address as a UK Burst with the same style options, then passes the
        /// company separately to InitialiseFull.
        /// </summary>
        public BurstFull(string Company, string Address, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null)
        {
            m_style = StyleFactory.Options(true);
            var Address1 = new SydaVan.Core.Burst.Address.Burst(Address, Countrys.UK, m_style);
            this.InitialiseFull(Company, Address1, maxResults, settings, sw, timeBreakDown, pengine);
        }

        /// <summary>
        /// The debug flag is stored before parsing, so it is already set when InitialiseFull runs.
        /// </summary>
        public BurstFull(string Address, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null, bool debug = false)
        {
            m_debug = debug;
            m_style = StyleFactory.Options(true);
            var Address1 = new SydaVan.Core.Burst.Address.Burst(Address, Countrys.UK, m_style);
            this.InitialiseFull(Address1, maxResults, settings, sw, timeBreakDown, pengine);
        }

        /// <summary>
        /// Skips parsing and uses the given Burst directly, still setting the style first like the
        /// other constructors.
        /// </summary>
        public BurstFull(SydaVan.Core.Burst.Address.Burst BurstAddress, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null)
        {
            m_style = StyleFactory.Options(true);
            this.InitialiseFull(BurstAddress, maxResults, settings, sw, timeBreakDown, pengine);
        }

        /// <summary>
        /// Returns null whenever HasBestMatch(50, null) fails. The caller then learns why only
        /// through the exception messages added here.
        /// </summary>
        public ReturnAddress GetPAFedAddress()
        {
            ReturnAddress returnAddress = null;
            // On success only the first best address is converted, and its own exception message
            // is carried over too.
            if (this.HasBestMatch(50, null))
            {
                returnAddress = this.BestAddresses[0].ToReturnAddress(this, m_settings);
                this.AddExceptionMessage(returnAddress.ExceptionMessage);
            }
            if (returnAddress == null)
            {
                // Fallback message order: the first best address if any exist. Otherwise the first
                // best-match address, but only when its organisation and department equal the
                // original ones exactly under string.Compare (case-sensitive). For example, "ACME
                // LTD" against "Acme Ltd" adds no message.
                if (this.BestAddresses != null && this.BestAddresses.Count > 0)
                {
                    this.AddExceptionMessage(this.BestAddresses[0].ExceptionMessage);
                }
                else if (this.GetBestMatchAddresses() != null && this.GetBestMatchAddresses().Count > 0 && string.Compare(this.GetBestMatchAddresses()[0].OrganisationName, this.OriginalOrganisation) == 0 && string.Compare(this.GetBestMatchAddresses()[0].DepartmentName, this.OriginalDepartment) == 0)
                {
                    this.AddExceptionMessage(this.GetBestMatchAddresses()[0].ExceptionMessage);
                }
            }
            // Null unless the best-match check above succeeded.
            return returnAddress;
        }
    }
}
